/*
 * Reads and writes the player's experience total through PPManager under the Game.Exp key,
 * clamping negatives to zero when updating and offering a range check before a change.
 */
using UnityEngine;

public class ExpManager : MonoBehaviour {

	//EXPクラス
	private const int MAX_POSSESSOIN_EXP = 9999999;

	//経験値MAX、MINチェック
	public bool CheckPossessoinExp_MinAndMax(int mCheckExpCount)
	{
		int mExp = PPManager.instance.GetInt (PPKey.Game_Exp,0);
		mExp += mCheckExpCount;

		// For example a stored 9999990 plus 20 gives 10000010, above the 9999999 cap, so the check
		// returns false.
		if (0 > mExp || MAX_POSSESSOIN_EXP < mExp) return false;

		return true;
	
	}
	
	public void ExpUpdate(int mUpdateCount) {
		int mExp = PPManager.instance.GetInt(PPKey.Game_Exp, 0);
		mExp += mUpdateCount;

		// Only the lower bound is enforced here; a total above the cap is still saved.
		if (mExp < 0) {
			Debug.Log ("mExp(マイナス値): " + mExp);
			mExp = 0;
		}
		PPManager.instance.SetInt (PPKey.Game_Exp, mExp, true);
        Debug.Log ("ExpUpdate Exp >> " + mExp);

        
    }

	[System.Diagnostics.Conditional ("UNITY_EDITOR")]
	[System.Diagnostics.Conditional ("DEVELOPMENT_BUILD")]
	[System.Diagnostics.Conditional ("UNITY_STANDALONE")]
	public void Debug_SetExpUpdate(int mCount) {
		PPManager.instance.SetInt (PPKey.Game_Exp, mCount, true);
        Debug.Log ("Debug_SetExpUpdate Exp >> " + mCount);
    }

	public int GetExp() {
        int mExp = PPManager.instance.GetInt(PPKey.Game_Exp, 0);

        return mExp;
	}

    
    // チェック処理
    [System.Diagnostics.Conditional("UNITY_EDITOR")]
    [System.Diagnostics.Conditional("DEVELOPMENT_BUILD")]
    private void CheckIllegaloperation(int mExp, int mUpdateCount = 0)
    {
    }

}
