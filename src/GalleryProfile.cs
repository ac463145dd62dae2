/*
 * The gallery's profile tab (prefab Gallery/GalleryProfile). Each thumbnail is named after a
 * character tag of AppManager's profile table, and its state is that character's digit in
 * Gallery.Profile: '0' not met yet (dimmed), '1' met (the unlock button shows), '2' open.
 * The tab's CSV (CsvNameList[0]) has one row per character tag: 1 name, 2 profile text,
 * 3 the early-clear chapter whose bonus the profile is, 4 the coin price.
 * Tapping an open profile shows its page. Tapping another shows the early-clear lock panel
 * (EarlyClearBonus_GalleryProfile) for its chapter: view 1 before the chapter is challenged,
 * 2 while it is (stage and time limit), 3 once the challenge is over, 4 once no chapter is left
 * to challenge. The unlock button opens PopUp_ProfileOpen at the row's price; once the true ending
 * is read, when bought through BuyCoinEvent, every met profile of that chapter opens and
 * PopUp_ContentsOpen announces it (before it, as the popup says, nothing is bought).
 */
using UnityEngine;

public class GalleryProfile : GalleryContentsManager
{
	[SerializeField] private GameObject[] goProfile_Thumbnail;
	[SerializeField] private EarlyClearBonus_GalleryProfile GC_EarlyClearBonus;
	[SerializeField] private GameObject goProfileView;

	int ViewProfileChapter = -1;
	string ViewProfileName;

	/***********************************

	 Mono

	 ***********************************/
	private void Start()
	{
		GetClass_SM_Gallery();
		CsvData_Load();

		goProfileView.SetActive(false);
		GC_EarlyClearBonus.EarlyClearView(0);

		// サムネイルを設定
		RefreshProfileThumbnail();
	}

	// サムネイルの表示更新
	private void RefreshProfileThumbnail()
	{
		string PPdataList = PPManager.instance.GetString("Gallery.Profile", string.Empty);
		for (int i = 0; i < goProfile_Thumbnail.Length; i++) {
			int PPIndex = AppManager.instance.GetProfilePrefsIndex(goProfile_Thumbnail[i].name);
			if (-1 == PPIndex) { continue; }
			ProfileSetting(i, PPdataList[PPIndex]);
		}
	}

	public void ProfileSetting(int mObjIndex, char mPPdata)
	{
		GameObject goThumbnail = goProfile_Thumbnail[mObjIndex];

		// [0]未登場は薄く
		goThumbnail.GetComponent<UISprite>().color =
				(0 == (mPPdata.CompareTo('0'))) ? (new Color32(255, 255, 255, 130)) : (new Color32(255, 255, 255, 255));
		// [2]解放済みは専用サムネイル
		goThumbnail.GetComponent<UISprite>().spriteName =
				(0 == (mPPdata.CompareTo('2'))) ? GetProfileThumbnailSpriteName(goThumbnail.name) : "button_gallary_profile_noprofile";
		// [1]登場済み・解放未はボタン
		goThumbnail.transform.Find("Btn_UnLock").gameObject.SetActive(0 == (mPPdata.CompareTo('1')));
	}

	private string GetProfileThumbnailSpriteName(string mProfileName)
	{
		return "button_gallary_profile_" + mProfileName;
	}

	private char GetProfileData(string mProfileName)
	{
		string PPdataList = PPManager.instance.GetString("Gallery.Profile", string.Empty);
		return PPdataList[AppManager.instance.GetProfilePrefsIndex(mProfileName)];
	}

	private int GetEarlyClearChapterNo(string mProfileName)
	{
		return int.Parse(CsvData_Get(0, mProfileName, 3, false));
	}

	// 早解きの状況からロック表示を選ぶ
	private int GetEarlyClearViewNo(int mChapterNo)
	{
		if (!AppManager.instance.GC_EarlyClearManager.GetFlg_EarlyClearBonus) {
			return 4;												// 早解き対象のチャプターなし
		}
		string sEarlyClearingChapterComp = PPManager.instance.GetString("EarlyClearing.ChapterComp", string.Empty);
		switch (sEarlyClearingChapterComp[mChapterNo - 1]) {
		case '0': return 1;											// 未挑戦
		case '1': return 2;											// 挑戦中
		default:  return 3;											// 挑戦済み
		}
	}

	/***********************************

	 EventListener

	 ***********************************/
	public void click_Btn_ProfileThumbnail(int mIndex)
	{
		AudioManager.instance._Play("button");

		string ProfileName = goProfile_Thumbnail[mIndex].name;
		if (0 == GetProfileData(ProfileName).CompareTo('2')) {
			// プロフィール表示
			TextData_SetLabel(goProfileView.transform, "Label_Name", CsvData_Get(0, ProfileName, 1));
			TextData_SetLabel(goProfileView.transform, "Label_Profile", CsvData_Get(0, ProfileName, 2));
			goProfileView.SetActive(true);
		}
		else {
			// 早解き特典の案内
			int iChapterNo = GetEarlyClearChapterNo(ProfileName);
			GC_EarlyClearBonus.SetLockText(AppManager.instance.GC_EarlyClearManager.GetText_ChapterNoText(iChapterNo));
			GC_EarlyClearBonus.EarlyClearView(GetEarlyClearViewNo(iChapterNo));
		}
	}

	public void click_Btn_CloseProfileView()
	{
		AudioManager.instance._Play("cancel");
		goProfileView.SetActive(false);
	}

	public void click_Btn_CloseEarlyClear()
	{
		AudioManager.instance._Play("cancel");
		GC_EarlyClearBonus.EarlyClearView(0);
	}

	public void click_Btn_UnLock(int mIndex)
	{
		ViewProfileName = goProfile_Thumbnail[mIndex].name;
		ViewProfileChapter = GetEarlyClearChapterNo(ViewProfileName);
		string Price = CsvData_Get(0, ViewProfileName, 4, true);

		GameObject instObj = null;
		RayBlock.instance.RayBlockActive(true);
		AudioManager.instance._Play("button");
		GC_SM_Gallery.Common_header_Frontt();
		GlobalData.PopUpView = true;					// 広告邪魔にならないようにポップアップ中はConvertがかかる
		GC_SM_Gallery.Set_ViewContentsPrice = Price;
		GC_SM_Gallery.InstantiateObj("PopUpView/PopUp_ProfileOpen", InstPos.Middle, ref instObj);
		PopUp_ProfileOpen obj = instObj.GetComponent<PopUp_ProfileOpen>();
		obj.ViewDialog(ViewProfileChapter, Price);
		// 本編を最後まで読むまでは（ポップアップのとおり）買えない
		obj.AddEventCallback(mBuyFlg => BuyCoinEvent(mBuyFlg && AppManager.instance.CheckEndFlg_Stage8_TrueRoute()), true);
		instObj = null;
		RayBlock.instance.RayBlockActive(false);
	}

	protected override void Vi_BuyCoin(bool mBuyFlg)
	{
		// 購入可能の場合、同じチャプターの登場済みプロフィールを解放
		if (mBuyFlg) {
			for (int i = 0; i < goProfile_Thumbnail.Length; i++) {
				string ProfileName = goProfile_Thumbnail[i].name;
				if (GetEarlyClearChapterNo(ProfileName) == ViewProfileChapter && 0 == GetProfileData(ProfileName).CompareTo('1')) {
					AppManager.instance.SaveProfileData(ProfileName, string.Empty, '2');
				}
			}
			RefreshProfileThumbnail();
		}
		GC_SM_Gallery.Common_header_Default();

		// 解放ポップアップ
		if (mBuyFlg) {
			PopUp_ContentsOpen obj = GC_SM_Gallery.CreatePopup<PopUp_ContentsOpen>("PopUp_ContentsOpen", InstPos.UIRoot);
			obj.ViewDialog(enumOpenType.Profile, GetProfileThumbnailSpriteName(ViewProfileName));
			obj = null;
		}
		ViewProfileName = string.Empty;
		ViewProfileChapter = -1;
		GlobalData.PopUpView = false;					// 広告邪魔にならないようにポップアップ中はConvertがかかる
	}
}
