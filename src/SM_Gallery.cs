/*
 * Runs the gallery screen. On start it unlocks one still when a stored room level is reached,
 * locks the music tab until the true ending flag is set, and opens the profile or story-image tab.
 * Each header tap swaps the body prefab under goParentBody, restacks the three header buttons, and
 * switches between the looping gallery track and the listening room. A stored content price
 * becomes the coin shortfall shown in a popup that leads to the shop.
 */
using UnityEngine;

public class SM_Gallery : CommonSceneManager {

	/// <summary>
	/// Sound name of the looping gallery track; BGMCellController compares against it so it does
	/// not destroy this track.
	/// </summary>
	public static string GalleryMainBGM = "bar";

	[SerializeField]
	public CsvManager GC_CsvManager;
	[SerializeField]
	private UISprite[] uis_HeaderBtnS;
	private const int MAX_HeaderButtonDepth = 10;
	[SerializeField]
	private GameObject goParentBody;
	[SerializeField]
	private TweenAlpha twaParentBody;
	private bool TrueEndComplete;

	private GameObject goCreateStage;
	/// <summary>
	/// Starts at -1 so the first click_headerButton call is never skipped as a repeat.
	/// </summary>
	private int iSelectHeaderNo = -1;	//ヘッダーボタンタッチ状態記憶
	private bool ButtonSEon;			//ボタンSE再生制御用
	/// <summary>
	/// The last tab actually opened. It starts at 0 and decides whether leaving tab 2 must rewind
	/// the main track and make it loop again.
	/// </summary>
	private int iOldIndex;				//イメージタブ再生用

	//消費コイン保存用
	private GameObject goGalleryData;

	private int iPrice;



	void Start () {
		checkMyRoomOpenStill ();

		AudioManager.instance.Set_PlayVoiceChangeVolume (true, 0f);

		TrueEndComplete = AppManager.instance.CheckEndFlg_Stage8_TrueRoute ();
		goMiddleObj.transform.Find ("Header/HeaderBtnS/button_gallary_bgm/rock_icon").gameObject.SetActive (! TrueEndComplete);

		//ButtonSE再生制御用
		ButtonSEon = false;

		Debug.Log ("SceneLoadManager.Instance.GetBeforeSceneName >> " + SceneLoadManager.Instance.GetBeforeSceneName);
		// The first tab is chosen while ButtonSEon is false, so it plays no button sound. Arriving
		// from the OP scene opens the story-image tab; any other scene opens the profile tab.
		if (SceneLoadManager.Instance.GetBeforeSceneName.CompareTo ("OP") == 0) {
			Debug.Log ("click_headerButton 1");
			click_headerButton (1);
		} else {
			Debug.Log ("click_headerButton 0");
			click_headerButton (0);
		}

		ButtonSEon = true;

		GC_CsvManager.CsvData_Load ();

		AppManager.instance.AnalyticsData_GalleryComplete ();
	}

	private void checkMyRoomOpenStill ()
	{
		if (!PPManager.instance.HasKey ("MyRoom_CharaLv")) {
			return;
		}
		string p_params = "still99";
		int iStage = PPManager.instance.GetInt ("MyRoom_CharaLv", 0);
		int iGetIndex = AppManager.instance.GetStillPrefsIndex (p_params);
		string pp_data = PPManager.instance.getStringArrayData ("Gallery.Still", iGetIndex);
		// The still99 entry is set to '2' and saved only when the level equals 10 and the entry is
		// not already '2', so the save happens once.
		if (iStage == MAX_HeaderButtonDepth && pp_data.CompareTo ("2") != 0) {
			AppManager.instance.SetStillData (p_params, '2');
			AppManager.instance.SaveStillData ();
		}
	}
	/// <summary>
	/// ヘッダー機能index
	/// 0:プロフィール
	/// 1:ストーリーイメージ
	/// 2:BGM試聴
	/// </summary>
	public void click_headerButton(int mIndex){
		
		//最後触ったと同じだったら処理返す
		if (iSelectHeaderNo == mIndex) {
			return;
		}


		//ボタンSE
		if (ButtonSEon == true)	//表示
			AudioManager.instance._Play ("button");
		// The locked music tab only shows the popup and returns before iSelectHeaderNo changes, so
		// tapping it again shows the popup again.
		if (mIndex == 2 && !TrueEndComplete) {
			OpenPopUp_BGMRock ();
			return;
		}
		//BGM再生
		if (mIndex == 2) {
			//試聴機能時
			AudioManager.instance._StopBGM (1.5f);
		} else {
			// When coming back from the listening room, the main track is rewound and set to loop,
			// because the cells change the play position and looping of the tracks they play.
			if (iOldIndex == 2) {
				AudioManager.instance._StopBGM ();
				AudioManager.instance.ChangeSound_PlayPosition (GalleryMainBGM, 0f);
				AudioManager.instance.ChangeSoundLoopFlg (GalleryMainBGM, true);
			}
			AudioManager.instance._PlayBGM (GalleryMainBGM, "no", 1f);
		}
		iOldIndex = mIndex;

		const int iMAXDEPTH = MAX_HeaderButtonDepth;
		iSelectHeaderNo = mIndex;
		//色替え
		uis_HeaderBtnS [0].spriteName = (mIndex == 0) ? "button_gallary_profile1" : "button_gallary_profile2";
		uis_HeaderBtnS [1].spriteName = (mIndex == 1) ? "button_gallary_still1" : "button_gallary_still2";
		uis_HeaderBtnS [2].spriteName = (mIndex == 2) ? "button_gallary_bgm1" : "button_gallary_bgm2";
		for (int i = 0; i < uis_HeaderBtnS.Length; i++) {
			uis_HeaderBtnS [i].MakePixelPerfect ();
		}


		// The selected button gets depth 10, and depths fall by one outward on both sides. For
		// mIndex 1 the buttons get 9, 10, 9; for mIndex 0 they get 10, 9, 8. The selected tab is
		// drawn on top.
		int iMAXDEPTHNO = iMAXDEPTH;
		//奥行き基準
		for(int i = mIndex; i < uis_HeaderBtnS.Length; i++) {
			uis_HeaderBtnS [i].depth = iMAXDEPTHNO--;
		}

		iMAXDEPTHNO = iMAXDEPTH;
		for(int i = mIndex; i >= 0; i--) {
			uis_HeaderBtnS [i].depth = iMAXDEPTHNO--;
		}
		ChangeBodyData (mIndex);
	}

	#region ボディ変

	public void ChangeBodyData(int mIndex){
		//中身部分を入れ替える
		twaParentBody.StopAllCoroutines ();
		// Rewinding the alpha tween before swapping the body lets PlayForward fade each new tab in
		// from the start.
		twaParentBody.ResetToBeginning ();

		// Only one body instance exists at a time; the previous tab's object is destroyed before
		// the next one is loaded.
		if (null != goGalleryData) {
			Destroy (goGalleryData);
			goGalleryData = null;
		}
		switch (mIndex) {
		case 0:
			goGalleryData = (GameObject)Instantiate (AbdlManager.Instance.Load_GameObject ("gallery","Gallery/GalleryProfile"));
			break;
		case 1:
			goGalleryData = (GameObject)Instantiate (AbdlManager.Instance.Load_GameObject ("gallery","Gallery/GalleryStill"));
			break;
		case 2:
			goGalleryData = (GameObject)Instantiate (AbdlManager.Instance.Load_GameObject ("gallery","Gallery/GalleryBGM"));
			break;
		}

		goGalleryData.transform.parent = goParentBody.transform;
		goGalleryData.transform.localPosition = Vector3.zero;
		goGalleryData.transform.localScale = Vector3.one;

		//挙動開始
		twaParentBody.PlayForward ();
	}

	#endregion


	/// <summary>
	/// Opens the BGM lock popup.
	/// </summary>
	public void OpenPopUp_BGMRock(){
		GameObject goPopUp = null;
		RayBlock.instance.RayBlockActive(true);
		InstantiateObj("PopUpView/PopUp_BGMRock", InstPos.Middle, ref goPopUp);
		PopUp_BGMRock psc_PopUp_DontEnoughCoin = goPopUp.GetComponent<PopUp_BGMRock>();
		psc_PopUp_DontEnoughCoin.ViewDialog();
		goPopUp = null;
		RayBlock.instance.RayBlockActive(false);
	}



	#region movepage_button

	/// <summary>
	/// Clicks the move home.
	/// </summary>
	public void click_MoveHome() {
		Debug.Log ("[Debug] " + this.GetType ().FullName + " : " + System.Reflection.MethodBase.GetCurrentMethod ().Name);
		AudioManager.instance._Play ("button");
		SceneLoadManager.Instance.LoadScene_Home (0.5f);
	}

	#endregion	

	#region SetPrice

	public string Set_ViewContentsPrice {
		set {
			iPrice = int.Parse (value);
		}
	}
	public int Get_ViewContentsPrice {
		get {
			return iPrice;
		}
	}
	#endregion


	#region PopUp_DontEnoughCoin

	public void CreatePopup_DontEnoughCoin(){
		GameObject goPopUp = null;
		RayBlock.instance.RayBlockActive(true);
		// The shortfall shown in the popup; a price of 300 with 120 coins gives 180.
		int iCost = iPrice - AppManager.instance.GC_CoinManager.GetCoinQty();
		AudioManager.instance._Play ("button");
		GC_Common_header.Setting_HeaderObj (3);
		InstantiateObj("PopUpView/PopUp_DontEnoughCoin", InstPos.Middle, ref goPopUp);
		PopUp_DontEnoughCoin psc_PopUp_DontEnoughCoin = goPopUp.GetComponent<PopUp_DontEnoughCoin>();
		psc_PopUp_DontEnoughCoin.ViewDialog(iCost.ToString());
		psc_PopUp_DontEnoughCoin.AddEventCallback(this.DontEnoughCoinEvent, true);
		goPopUp = null;
		// The price is cleared after one use, so it must be set again before the next popup.
		iPrice = 0;
		RayBlock.instance.RayBlockActive(false);
	}
	void DontEnoughCoinEvent(bool mShopOpenFlg){
		if (mShopOpenFlg == true) {
			//ペイドショップの表示
			CreatePaidShop_Coin();
		} else {
			//フォーカスをギャラリーヘッダーに戻す
			GC_Common_header.AutoHeadeSetting();
		}
	}

	#endregion
}
