/*
 * Drives the lobby master-key zoom using the chapter and stage held in GlobalData. Outside chapter
 * 7 stage 11 it removes the digit colliders so the lock can't be used. A click shows one talk
 * before that stage, another after it, and during it calls Stage7_11Callback.
 */
using UnityEngine;

public class bg_lobby_zmmasterkeyController : MonoBehaviour {
	public System.Action Stage7_11Callback;

	private void Start () {
		GameObject mLockBox = gameObject.FindChild ("bg_lobby_zmmasterkey");

		int iChapter = GlobalData.iChallengeChapter;
		int iStageCountOfTheChapter = GlobalData.iChallengeStgNum;

		if (iChapter != 7 || iStageCountOfTheChapter != 11) {
			foreach ( GameObject mKeyLockBox in mLockBox.GetComponent<BoxLockController>().oArrayNumber){
				NGUITools.DestroyBoxCollider(mKeyLockBox);
			}
		}

		UIEventListener.Get(mLockBox).onClick = delegate(GameObject sender){
			// For example, chapter 7 stage 10 shows SA, while chapter 8 stage 1, or chapter 7
			// stage 12, shows SA2.
			if(iChapter < 7 ||(iChapter == 7 && iStageCountOfTheChapter < 11))
			{
				StageBase mStg = GameObject.FindGameObjectWithTag("SceneManager").GetComponent<StageBase>();
				mStg.ShowTalk("SA_bg_lobby_zmmasterkey");
			}
			else if(iChapter > 7 ||(iChapter == 7 && iStageCountOfTheChapter > 11))
			{
				StageBase mStg = GameObject.FindGameObjectWithTag("SceneManager").GetComponent<StageBase>();
				mStg.ShowTalk("SA2_bg_lobby_zmmasterkey");
			}
			else if(iChapter == 7 && iStageCountOfTheChapter == 11 )
			{
				// In the shown code the callback is set only by Stg_7_11's zoom setup, so it is
				// null-checked before it is called.
				if (Stage7_11Callback != null)
				{
					Stage7_11Callback();
				}
			}
		};
	}
}
