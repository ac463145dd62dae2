/*
 * Drives one stage-select button from saved progress: Start sets the title and clickability, then
 * the early-clear icon, then the mission and hint icons. Clicks pass this button's stage name to
 * the scene's SM_StageSelect, which is looked up by tag on every access.
 */
using UnityEngine;
using System.Reflection;

public class StageButtton : MonoBehaviour
{

	[SerializeField]
	string pCsvName;


	[SerializeField]
	int pChapterNo;


	[SerializeField]
	int pStageNo;


	[SerializeField]
	public UILabel uilTitle;


	[SerializeField]
	GameObject goIconMission;


	[SerializeField]
	GameObject goIconHint;


	[SerializeField]
	bool pTrueRootEnd;


	[SerializeField]
	bool bMissionFlg;


	[SerializeField]
	bool bHintFlg;


	[SerializeField]
	string sHintString;

	/// <summary>
	/// This is set only by StageDataSetting and mirrors the BoxCollider state, so a locked stage
	/// takes no clicks.
	/// </summary>
	bool BtnClickFlg;

	public string Get_CsvName
	{
		get { return pCsvName; }
	}

	public int Get_ChapterNo
	{
		get { return pChapterNo; }
	}
	public int Get_StageNo
	{
		get { return pStageNo; }
	}
	public bool Get_TrueRootEnd
	{
		get { return pTrueRootEnd; }
	}



	SM_StageSelect GC_SM_StageSelect
	{
		get
		{
			GameObject obj = GameObject.FindGameObjectWithTag ("SceneManager");
			return obj.GetComponent<SM_StageSelect> ();
		}
	}

	void Start ()
	{
		StageDataSetting ();
		CheckEarlyClearFlg ();
		UpdateIconView ();
	}

	public void click_StageButtton ()
	{
		Debug.Log("[Debug] " + this.GetType().FullName + " : " + MethodBase.GetCurrentMethod().Name);

		// Action 1 is the stage tap and 2 is the mission tap, and both pass the same stage name.
		GC_SM_StageSelect.StageButtonAction (1, pCsvName);
	}

	// ミッションボタン.
	public void click_MissionButtton ()
	{
		Debug.Log("[Debug] " + this.GetType().FullName + " : " + MethodBase.GetCurrentMethod().Name);

		GC_SM_StageSelect.StageButtonAction (2, pCsvName);
	}

	// ヒントボタン.
	public void click_HintButtton ()
	{
		Debug.Log("[Debug] " + this.GetType().FullName + " : " + MethodBase.GetCurrentMethod().Name);

		GC_SM_StageSelect.ShowHint (sHintString);
	}

	// 真ルートの早期クリアフラグがあればアイコン表示
	void CheckEarlyClearFlg ()
	{
		string strEarlyClearFlg = PPManager.instance.GetString ("EarlyClearing.ChapterComp", string.Empty);
		if (Get_TrueRootEnd) 
		{
			
			// Chapters are one-based while the string is zero-based, so chapter 3 reads character
			// 2; the string must reach that index.
			if (strEarlyClearFlg [pChapterNo - 1].CompareTo ('1') == 0) 
			{
				transform.Find ("icon_EarlyClearFlg").gameObject.SetActive (true);
			}
			else
			{
				transform.Find ("icon_EarlyClearFlg").gameObject.SetActive (false);
			}
		} 
	}


	public void UpdateIconView ()
	{

		// 現在のチャプター
		string TrueOpenList = PPManager.instance.GetString ("Stage.OpenChapter", string.Empty);
		// Only a '2' at the chapter's position turns on the normal hint icon.
		bool bChapterFlg = TrueOpenList [pChapterNo - 1].CompareTo ('2') == 0 ? true : false;

		// ミッションアイコンの出現処理
		if (bMissionFlg) {
			// A result of -1 hides the mission icon, and any other value shows it.
			bool IconViewFlg = StageDataManager.instance.CheckMissionChallenge (pCsvName) == -1 ? false : true;
			goIconMission.SetActive (IconViewFlg);
		} else {
			goIconMission.SetActive (false);
		}

		// ヒントアイコンの出現処理
		if (bHintFlg) {
			Debug.Log ("--- bHintFlg : " + bHintFlg + " ---");
			// STAGE 8-9をクリアしているか否かで活性非活性設定する.
			if (pCsvName.CompareTo ("8_10") == 0) {
				goIconHint.SetActive (AppManager.instance.CheckEndFlg_Stage8_TrueRoute ());
			} else {
				goIconHint.SetActive (bChapterFlg);
			}
		} else {
			goIconHint.SetActive (false);
		}
	}
		
	public void StageDataSetting ()
	{
		string stageClearFlg = PPManager.instance.GetString (PPKey.Stage_Comp (pChapterNo), string.Empty);
		string buff = uilTitle.text;
		// pStageNo indexes directly here: '0' locks the button with placeholder text, '1' tints
		// the title, and any other character just enables it.
		if (stageClearFlg [pStageNo].CompareTo ('0') == 0) {
			uilTitle.text = GlobalData.stNotOpenText;
			BtnClickFlg = false;

		} else {
			if (stageClearFlg [pStageNo].CompareTo ('1') == 0) {
				uilTitle.color = new Color32 (0xff, 0xc8, 0x54, 0xff);
			}
			BtnClickFlg = true;
		}

		gameObject.GetComponent<BoxCollider> ().enabled = BtnClickFlg;
	}

}
