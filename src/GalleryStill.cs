/*
 * Drives a gallery grid of still thumbnails whose state comes from one saved string,
 * "Gallery.Still", read one character per still: '0' locked, '1' viewable but not unlocked, '2'
 * unlocked. Start loads the CSV data and refreshes every thumbnail. StillSetting then picks each
 * thumbnail's collider, tint, sprite and overlay buttons from that character and the still's CSV
 * type. Tapping a thumbnail opens StillManager_Gallery, which cycles through several images when
 * the CSV lists more than one. Tapping an unlock button records the chosen still in fields and
 * opens a purchase popup; on a successful purchase, Vi_BuyCoin writes '2', refreshes that one
 * thumbnail and clears those fields.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GalleryStill : GalleryContentsManager
{
	/// <summary>
	/// Each thumbnail's GameObject name is the key used for CSV rows, prefs slots and sprite names.
	/// </summary>
	[SerializeField] private GameObject[] goStill_Thumbnail;
	[SerializeField] private StillManager_Gallery GC_StillManager;
	public GameObject oButtonNextStill;

	/// <summary>
	/// These three fields are set by click_Btn_UnLock and read by Vi_BuyCoin, which resets the name
	/// and index to empty and -1 afterwards.
	/// </summary>
	int PPIndex_ViewStill;
	string ViewStillName;
	string ThumbnailSpriteName;

	/***********************************

	 Mono

	 ***********************************/
	private void Start()
	{
		GetClass_SM_Gallery();
		CsvData_Load();

		// サムネイルを設定
		RefreshStillThumbnail("ALL");
	}
	
	// サムネイルの表示更新
	private void RefreshStillThumbnail(string mStillName = "ALL")
	{
		string	PPdataList = PPManager.instance.GetString( "Gallery.Still", string.Empty );
		int		PPIndex = -1;
		// In "ALL" mode, character i drives thumbnail i, so the saved string must not be longer
		// than goStill_Thumbnail.
		if (0 == (mStillName.CompareTo("ALL"))) {
			// 全件に反映
			for (int i = 0; i < PPdataList.Length; i++) {
				StillSetting(i, PPdataList[i]);
			}
		}
		else {
			// 個別に反映
			for (int i = 0; i < goStill_Thumbnail.Length; i++) {
				if (0 == (goStill_Thumbnail[i].name.CompareTo(mStillName))) {
					// In single mode the prefs slot is looked up by name; -1 means the still has
					// no slot and nothing changes.
					PPIndex = AppManager.instance.GetStillPrefsIndex(goStill_Thumbnail[i].name);
					if (-1 == PPIndex) { break; }
					StillSetting(i, PPdataList[PPIndex]);
					break;
				}
			}
		}
	}

	/// <summary>
	/// The box collider is enabled only for '2', so only unlocked thumbnails react to taps.
	/// </summary>
	public void StillSetting(int mObjIndex, char mPPdata)
	{
		string	StillName	= goStill_Thumbnail[mObjIndex].name;
		string	StillType	= GetStillType(StillName);
		// MyRoom stills stay at full opacity even when locked and use the MyRoomLock overlay
		// instead.
		bool	bMyRoom		= (0 <= StillType.IndexOf("MyRoom"));								
		if (0 <= StillType.IndexOf("EarlyClear")) {
			goStill_Thumbnail[mObjIndex].transform.Find("EarlyClear").gameObject.SetActive(false);
		}											// 早出し特典の場合、Early文字は非表示

		// Collider isTrigger
		goStill_Thumbnail[mObjIndex].GetComponent<BoxCollider>().enabled = (0 == (mPPdata.CompareTo('2'))) ? (true) : (false);

		// thumbnail image color
		if(bMyRoom){// MyRoom
			goStill_Thumbnail[mObjIndex].GetComponent<UISprite>().color = new Color32( 255, 255, 255, 255 );
		}
		else{
			// Locked stills that are not MyRoom are drawn at alpha 130 of 255.
			goStill_Thumbnail[mObjIndex].GetComponent<UISprite>().color =
					(0 == (mPPdata.CompareTo('0'))) ? (new Color32( 255, 255, 255, 130 )) : (new Color32( 255, 255, 255, 255 ));
		}

		if (0 == (mPPdata.CompareTo('0'))) {				// [0]ロック中
			goStill_Thumbnail[mObjIndex].transform.Find("Btn_UnLock").gameObject.SetActive(false);
			StillThumbnail_Change(mObjIndex, StillName, StillType);
			if (bMyRoom) {
				goStill_Thumbnail[mObjIndex].transform.Find("MyRoomLock").gameObject.SetActive(true);
			}
		}
		else if (0 == (mPPdata.CompareTo('1'))) {			// [1]閲覧可能、解放未
			if (0 <= StillType.IndexOf("EarlyClear")) {		// 早出し特典前提
				StillThumbnail_Change(mObjIndex, StillName, StillType);
				// A result of 1 hides the unlock button and shows the EarlyClear mark; any other
				// value shows the unlock button.
				if (1 == GetEarlyClearData( StillType )) {	// 終了データにアクセス
					goStill_Thumbnail[mObjIndex].transform.Find("Btn_UnLock").gameObject.SetActive(false);
					goStill_Thumbnail[mObjIndex].transform.Find("EarlyClear").gameObject.SetActive(true);
				}
				else {
					goStill_Thumbnail[mObjIndex].transform.Find("Btn_UnLock").gameObject.SetActive(true);
				}
			}
			else {											// 閲覧のみ×Btn
				// Viewable normal stills already show their own thumbnail (open flag true), next
				// to the unlock button.
				StillThumbnail_Change(mObjIndex, StillName, StillType, true);
				goStill_Thumbnail[mObjIndex].transform.Find("Btn_UnLock").gameObject.SetActive(true);
			}
		}
		else if (0 == (mPPdata.CompareTo('2'))) {			// [2]解放済み
			goStill_Thumbnail[mObjIndex].transform.Find("Btn_UnLock").gameObject.SetActive(false);
			StillThumbnail_Change(mObjIndex, StillName, StillType, true);
			if (bMyRoom) {
				goStill_Thumbnail[mObjIndex].transform.Find("MyRoomLock").gameObject.SetActive(false);
			}
		}
	}

	private	string GetStillType(string mStillName)
	{
		// The type is column 2 of the still's row in CSV table 0; an empty value becomes
		// "default", so the IndexOf checks never see null.
		string	stillType = CsvData_Get(0, mStillName, 2);
		if (string.IsNullOrEmpty(stillType)) {
			stillType = "default";
		}
		return stillType;
	}

	private string GetStillThumbnailSpriteName(string mStillName)
	{
		// For example, "still05" gives "button_gallary_still05".
		return "button_gallary_" + mStillName;
	}

	// なければ空の背景を設定
	/* @param mOpenFlg　true…解放済みかつ専用サムネイルの場合 */
	public void StillThumbnail_Change(int mIndex, string mStillName, string mStillType, bool mOpenFlg = false)
	{
		mStillType = GetStillType( mStillName );

		// OPEN済みの場合で、専用サムネイルが設定されている場合
		string thumbnail = string.Empty;
		if( mOpenFlg ){
			thumbnail = GetStillThumbnailSpriteName(mStillName);
		}
		// 早出し特典無／MyRoom
		else if (0 <= mStillType.IndexOf("EarlyClear") ||
				 0 <= mStillType.IndexOf("Special") ||
				 0 <= mStillType.IndexOf("MyRoom")){
			thumbnail = "button_gallary_still_earlystill_nostill";	// 早出し特典	
		}
		else {
			thumbnail = "button_gallary_still_nostill";				// 通常
		}
		goStill_Thumbnail[mIndex].GetComponent<UISprite>().spriteName = thumbnail;
	}

	int GetEarlyClearData( string mStillType )
	{
		string PPdataList = PPManager.instance.GetString( "EarlyClearing.ChapterComp", string.Empty );
		return 0;
	}

	string[] GetStillImageNameList(string mStillName)
	{
		// Column 3 holds '@'-separated image names; "a@b@c" gives three images, and an empty cell
		// gives one empty entry, which takes the single-image branch.
		return CsvData_Get(0, mStillName, 3, false).Split('@');
	}

	/***********************************

	 EventListener

	 ***********************************/
	public void click_Btn_StillThumbnail( int mIndex ) {
		AudioManager.instance._Play("button");

		// Index 0 does not open a still; it asks whether to play the opening.
		if (mIndex != 0) {
			string[] StillImageNameList = GetStillImageNameList(goStill_Thumbnail[mIndex].name);

			GC_StillManager.StillManager_Active(true);
			if (StillImageNameList.Length > 1)
			{
				GC_StillManager.OpenStill(StillImageNameList[0]);
				CsvData_SetLabel("StillManager_Gallery/UI/Label_TapChange", 1, "Popup_FaceChange", 2);
				// EventListener の設定
				Queue q = new Queue(StillImageNameList);
				q.Enqueue(q.Dequeue());
				 
				 
				// Assigning onClick replaces any earlier handler, so only the newest queue is
				// used; click_Btn_CloseStillView removes the listener again.
				UIEventListener.Get( oButtonNextStill ).onClick = (GameObject sender) => {
					if( q.Count > 0 ){
						object obj = q.Dequeue();
						q.Enqueue(obj);
						GC_StillManager.OpenStill(obj.ToString());
					}
				};
			}
			else
			{
				GC_StillManager.OpenStill(goStill_Thumbnail[mIndex].name);
				// With one image there is nothing to cycle, so the tap-change hint is cleared.
				TextData_SetLabel("StillManager_Gallery/UI/Label_TapChange", string.Empty);
			}
		}
		else {
			// 部屋用　ID200固定　専用ポップアップ
			PopUp_OpeningConfirn	obj = GC_SM_Gallery.CreatePopup<PopUp_OpeningConfirn>("PopUp_OpeningConfirn", InstPos.Middle);
			obj.AddEventCallback( StillOpeningSettng, true );
			obj.ViewDialog();
			obj = null;
		}
	}

	private void StillOpeningSettng( bool mOpPlay )
	{
		// True fades the BGM over 0.5 s and loads the opening scene; false does nothing.
		if( mOpPlay ){
			AudioManager.instance._StopBGM( 0.5f );
			SingletonMB<SceneLoadManager>.Instance.LoadScene_OP( 0.5f );
		}
		else{
		}
	}
	
	public void click_Btn_UnLock( int mIndex ) {

		ViewStillName	= goStill_Thumbnail[mIndex].name;
		PPIndex_ViewStill	= AppManager.instance.GetStillPrefsIndex(ViewStillName);
		string	stillType = GetStillType( ViewStillName );
		ThumbnailSpriteName = GetStillThumbnailSpriteName(ViewStillName);
		string Price	= CsvData_Get(0, ViewStillName, 4, true);

		GameObject instObj = null;
		// Stills with no prefs slot open no popup, although the selection fields have already been
		// overwritten.
		if (-1 == PPIndex_ViewStill)
		{
			return;
		}

		// Ray blocking stays on only while the popup is being built.
		RayBlock.instance.RayBlockActive( true );
		AudioManager.instance._Play("button");
		GC_SM_Gallery.Common_header_Frontt();
		GlobalData.PopUpView = true;					// 広告邪魔にならないようにポップアップ中はConvertがかかる
		GC_SM_Gallery.Set_ViewContentsPrice = Price;
		GC_SM_Gallery.InstantiateObj("PopUpView/PopUp_StillOpen", InstPos.Middle, ref instObj);
		PopUp_StillOpen obj = instObj.GetComponent<PopUp_StillOpen>();
		obj.ViewDialog( ThumbnailSpriteName, stillType, Price );
		obj.AddEventCallback( BuyCoinEvent, true );	// viewボタン有効
		instObj	= null;
		RayBlock.instance.RayBlockActive( false );
	}

	protected override void  Vi_BuyCoin( bool mBuyFlg ){
		// 購入可能の場合
		if( mBuyFlg ){
			// Marks the slot as unlocked ('2'), then refreshes only that thumbnail by name.
			PPManager.instance.SetStringArrayPrefs( "Gallery.Still", PPIndex_ViewStill, "2" );
			RefreshStillThumbnail(ViewStillName);
		}
		else{
		}
		GC_SM_Gallery.Common_header_Default();

		// それぞれのポップアップを発生させる
		if( mBuyFlg ){
			PopUp_ContentsOpen	obj = GC_SM_Gallery.CreatePopup<PopUp_ContentsOpen>("PopUp_ContentsOpen", InstPos.UIRoot );
			obj.ViewDialog( enumOpenType.Still, ThumbnailSpriteName );
			obj = null;
		}
		// Clears the selection so a later callback cannot reuse stale values.
		ViewStillName		= string.Empty;
		PPIndex_ViewStill	= -1;
		GlobalData.PopUpView = false;					// 広告邪魔にならないようにポップアップ中はConvertがかかる
	}
	
	public void click_Btn_CloseStillView(){
		GC_StillManager.StillManager_Active(false);
		AudioManager.instance._Play("cancel");

		// Removing the listener drops the cycling closure and its queue; the next multi-image open
		// adds a new one through UIEventListener.Get.
		if (null != oButtonNextStill.GetComponent<UIEventListener>()) {
			NGUITools.DestroyImmediate(oButtonNextStill.GetComponent<UIEventListener>());
		}
		Resources.UnloadUnusedAssets();

	}

}
