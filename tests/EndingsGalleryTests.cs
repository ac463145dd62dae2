// The endings, the special stories and the gallery: each job driven from its entry through the
// real scene managers, the prefabs' scripts and the app's managers on the stand-in engine, with the
// time server on this machine.
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using static Build;
using static EndingsGalleryScenes;

public class EndingsGalleryTests : World
{
	/// <summary>
	/// Every test starts the time server and registers the title, home, endings and gallery scenes
	/// before loading the scene it drives.
	/// </summary>
	public EndingsGalleryTests()
	{
		StartTimeServer();
		TitleHomeScenes.Register();
		RegisterEndingsGallery();
		// the stage-clear hub is the story's: here only its arrival counts (its time request would outlive these tests' scene changes)
		SceneManager.Register("LoadForGame", () => Build.SceneUI());
	}

	public override void Dispose()
	{
		// Resetting the store's paid flag keeps the purchase allowed in the special-story test
		// from reaching any test that runs after it.
		Store.AppStore.Paid = false;
		base.Dispose();
	}

	[Fact]
	public void TheOtherEndingRollsTheStaffToItsSongOffersThePolicyAndInquiryThenGoesHome()
	{
		SceneManager.LoadNow("AnotherEnd");
		Player.Step();
		Assert.Equal("おわり\n\n遊んでくれてありがとう。", Text("UI Root/MiddleObj/StaffRoll/Label"));
		// The ending's song is not played when the scene opens but within the first 2.1 s.
		Assert.Equal(0, Played("kanekono"));
		Player.Run(2.1f);
		Assert.Equal(1, Played("kanekono"));

		Tap("UI Root/TopObj/btn_PrivacyPolicy");
		// The privacy-policy button opens SocialManager's URL and no other.
		Assert.Equal(new[] { SocialManager.PrivacyPolicyURL }, Application.OpenedURLs);

		Tap("UI Root/TopObj/btn_inquiry");
		// The inquiry button opens the hoge(Clone) popup, and its close button removes it.
		Tap("UI Root/MiddleObj/hoge(Clone)/Window/Btn_Close");
		Assert.Null(GameObject.Find("UI Root/MiddleObj/hoge(Clone)"));

		Tap("UI Root/BottomObj/btn_MyPage");
		Assert.True(Player.RunUntil(() => ActiveScene == "Home", 3f));
		// My page goes home through the Load scene.
		Assert.Equal(new[] { "AnotherEnd", "Load", "Home" }, SceneManager.History);
		Assert.Empty(Exceptions());
	}

	[Fact]
	public void TheTrueEndingRollsItsCreditsSavesTheFirstClearAndOffersSkipOnlyAfterIt()
	{
		// what the opening saved when the story began
		PlayerPrefs.SetString("FirstStartGame", System.DateTime.Now.AddHours(-50).ToString());
		// The analytics flag starts as "000"; the first clear turns its first character to '1',
		// giving "100" below.
		PlayerPrefs.SetString("UnityAnalyticsSaveFlg", "000");
		SceneManager.LoadNow("TrueEnd");
		Player.Step();
		// On a first viewing TrueEnd.FirstClear is not saved yet and the skip button stays hidden.
		Assert.False(Obj("UI Root/TopObj/btn_Skip").activeSelf);
		Assert.Equal("おわり\n\n遊んでくれてありがとう。", Text("UI Root/MiddleObj/uilStaffRoll"));
		Player.Run(0.2f);
		Assert.Equal(1, Played("endingT"));

		Player.Run(6f, 0.5f);
		Assert.Equal("gallary_profile_neko1", Find<UITexture>("UI Root/MiddleObj/uitFullBodyChara").mainTexture.name);
		Assert.True(Player.RunUntil(() => GameObject.Find("UI Root/MiddleObj/goStaffRoll") != null, 120f, 0.5f));
		Assert.Equal(("still16", "still20"), (Find<UITexture>("UI Root/MiddleObj/uitStillImg1").mainTexture.name, Find<UITexture>("UI Root/MiddleObj/uitStillImg2").mainTexture.name));
		Assert.Equal(0, Played("title_full"));
		Player.Run(3f, 0.5f);
		Assert.Equal(1, Played("title_full"));
		// After the title song the first clear is still unsaved; it is saved only once the scene
		// has moved to LoadForGame.
		Assert.Equal(0, PlayerPrefs.GetInt("TrueEnd.FirstClear"));

		Assert.True(Player.RunUntil(() => ActiveScene == "LoadForGame", 120f, 0.5f));
		Assert.Equal(1, PlayerPrefs.GetInt("TrueEnd.FirstClear"));
		Assert.Equal("100", PlayerPrefs.GetString("UnityAnalyticsSaveFlg"));

		// A second showing: with the first clear saved, skip is offered and leads straight to
		// LoadForGame, and the history shows every move went through Load.
		SceneLoadManager.Instance.LoadScene_TrueEnd(0.5f);
		Assert.True(Player.RunUntil(() => ActiveScene == "TrueEnd", 3f));
		Player.Step();
		Tap("UI Root/TopObj/btn_Skip");
		Assert.True(Player.RunUntil(() => ActiveScene == "LoadForGame", 3f));
		Assert.Equal(new[] { "TrueEnd", "Load", "LoadForGame", "Load", "TrueEnd", "Load", "LoadForGame" }, SceneManager.History);
		Assert.Empty(Exceptions());
	}

	[Fact]
	public void TheEndCreditsFastForwardAndSkipOnlyForAPlayerWhoHasSeenThem()
	{
		SceneManager.LoadNow("EndCredits");
		Player.Run(0.7f);
		Assert.Equal(1, Played("a_endroll"));
		Am_EndCreditsAm credits = Find<Am_EndCreditsAm>("UI Root/MiddleObj/EndCredits");
		// Asking for the skip before the credits were ever seen does nothing: 30 s later the scene
		// is still EndCredits and Common.EndCredits is 0.
		credits.AnimationSkipFlg(true);
		Player.Run(30f, 0.5f);
		Assert.Equal("EndCredits", ActiveScene);
		Assert.Equal(0, PlayerPrefs.GetInt("Common.EndCredits"));
		credits.AnimationSkipFlg(false);
		// With the skip off, the credits run their whole length and only then save
		// Common.EndCredits as 1.
		Assert.True(Player.RunUntil(() => ActiveScene == "LoadForGame", 32f, 0.5f));
		Assert.Equal(1, PlayerPrefs.GetInt("Common.EndCredits"));

		SceneLoadManager.Instance.LoadScene_EndCredits(0.5f);
		Assert.True(Player.RunUntil(() => ActiveScene == "EndCredits", 3f));
		Player.Run(1f);
		// Once the credits have been seen, the same skip flag ends the scene within 3 s.
		Find<Am_EndCreditsAm>("UI Root/MiddleObj/EndCredits").AnimationSkipFlg(true);
		Assert.True(Player.RunUntil(() => ActiveScene == "LoadForGame", 3f));

		SceneLoadManager.Instance.LoadScene_EndCredits(0.5f);
		Assert.True(Player.RunUntil(() => ActiveScene == "EndCredits", 3f));
		Player.Run(1f);
		Tap("UI Root/TopObj/SkipPanel/btn_Skip");
		// The skip button blocks taps while the scene changes, and LoadForGame follows within 1.5
		// s.
		Assert.True(Blocked());
		Assert.True(Player.RunUntil(() => ActiveScene == "LoadForGame", 1.5f));
		Assert.Empty(Exceptions());
	}

	/// <summary>
	/// Body holds the open tab's content; Tabs holds the three tab buttons.
	/// </summary>
	const string Body = "UI Root/MiddleObj/Body/", Tabs = "UI Root/MiddleObj/Header/HeaderBtnS/";

	[Fact]
	public void TheGalleryOpensOnProfilesKeepsMusicLockedUntilTheTrueEndAndGivesTheCatStillAtLevelTen()
	{
		// Character level 10 is what gives the cat still, whose slot 38 of Gallery.Still reads '2'
		// once the gallery has opened.
		PlayerPrefs.SetInt("MyRoom_CharaLv", 10);
		SceneManager.LoadNow("Gallery");
		Player.Run(0.1f);
		Assert.Equal('2', PlayerPrefs.GetString("Gallery.Still")[38]);
		Assert.NotNull(GameObject.Find(Body + "GalleryProfile(Clone)"));
		// The gallery opens on profiles: the open tab's sprite ends in 1 and the others' in 2.
		Assert.Equal(new[] { "button_gallary_profile1", "button_gallary_still2", "button_gallary_bgm2" },
			new[] { "profile", "still", "bgm" }.Select(tab => Find<UISprite>(Tabs + "button_gallary_" + tab).spriteName));
		Assert.True(Playing("bar"));
		// The bar music plays and no button sound is played while the gallery opens.
		Assert.Equal(0, Played("button"));

		Assert.True(Obj(Tabs + "button_gallary_bgm/rock_icon").activeSelf);
		// Before the true end the music tab shows its lock, and a tap on it shows the locked popup
		// while the profile tab stays open.
		Tap(Tabs + "button_gallary_bgm");
		Assert.Equal("まだひらいていません。", Text("UI Root/MiddleObj/PopUp_BGMRock(Clone)/PopUpBase/Label/confirm_Info"));
		Assert.NotNull(GameObject.Find(Body + "GalleryProfile(Clone)"));
		// The popup is given 0.3 s to grow in before its close button is tapped, as a player would
		// wait.
		Player.Run(0.3f);
		Tap("UI Root/MiddleObj/PopUp_BGMRock(Clone)/PopUpBase/Btn_Close");

		Tap(Tabs + "button_gallary_still");
		// One more frame lets the profile tab be removed once the still tab has replaced it.
		Player.Step();
		Assert.Null(GameObject.Find(Body + "GalleryProfile(Clone)"));
		Assert.NotNull(GameObject.Find(Body + "GalleryStill(Clone)"));
		Assert.True(Find<BoxCollider>(Body + "GalleryStill(Clone)/Thumbnails/still99").enabled);

		// With the same save as the true-end steps, leaving for Home and coming back makes the
		// gallery read it again: the lock is gone, the music tab opens and the bar music stops
		// within 2 s.
		PPManager.instance.SetStringArrayPrefs(PPKey.Stage_Comp(8), 24, "2");
		Tap("UI Root/TopObj/btn_Home");
		Assert.True(Player.RunUntil(() => ActiveScene == "Home", 3f));
		SceneLoadManager.Instance.LoadScene_Gallery(0.5f);
		Assert.True(Player.RunUntil(() => ActiveScene == "Gallery", 3f));
		Player.Step();
		Assert.False(Obj(Tabs + "button_gallary_bgm/rock_icon").activeSelf);
		Tap(Tabs + "button_gallary_bgm");
		Player.Run(2f);
		Assert.NotNull(GameObject.Find(Body + "GalleryBGM(Clone)"));
		Assert.False(Playing("bar"));
		Assert.Empty(Exceptions());
	}

	static int Coins => AppManager.instance.GC_CoinManager.GetCoinQty();

	/// <summary>
	/// Waits for the result popup to grow in, closes it, then runs a frame so it is removed before
	/// the next tap.
	/// </summary>
	static void CloseContentsOpen()
	{
		Player.Run(0.3f);
		Tap("UI Root/PopUp_ContentsOpen(Clone)/PopUpBase/Btn_Close");
		Player.Step();
	}

	[Fact]
	public void AStillSeenInTheStoryOpensForCoinsThenShowsFullWithZoomAndFaceChange()
	{
		// A slot reads '1' when its still was seen in the story and '2' once opened; still05
		// starts seen, with 10 coins.
		AppManager.instance.SetStillData("still05", '1');
		AppManager.instance.SaveStillData();
		AppManager.instance.GC_CoinManager.CoinUpdate(10);
		SceneManager.LoadNow("Gallery");
		Player.Step();
		Tap(Tabs + "button_gallary_still");
		Player.Step();
		string tab = Body + "GalleryStill(Clone)/", seen = tab + "Thumbnails/still05", locked = tab + "Thumbnails/still07";
		// The seen still shows its own sprite and an unlock button, but its collider stays off
		// until it is opened.
		Assert.Equal(("button_gallary_still05", true, false),
			(Find<UISprite>(seen).spriteName, Obj(seen + "/Btn_UnLock").activeSelf, Find<BoxCollider>(seen).enabled));
		// The never-seen still07 shows the placeholder sprite at alpha 130 and offers no unlock.
		Assert.Equal(("button_gallary_still_nostill", false, (byte)130),
			(Find<UISprite>(locked).spriteName, Obj(locked + "/Btn_UnLock").activeSelf, ((Color32)Find<UISprite>(locked).color).a));

		// too few coins: the shortfall popup, whose button opens the shop
		Tap(seen + "/Btn_UnLock");
		Player.Run(0.3f);
		string open = "UI Root/MiddleObj/PopUp_StillOpen(Clone)/PopUpBase/";
		Assert.Equal("コイン30枚でひらきますか？", Text(open + "Label/ContentsOpen"));
		Tap(open + "Btn_Buy");
		Player.Run(0.3f);
		string shortfall = "UI Root/MiddleObj/PopUp_DontEnoughCoin(Clone)/PopUpBase/";
		// The still costs 30 coins and 10 are held, so 30 − 10 = 20 are short; neither the coins
		// nor the slot change.
		Assert.Equal("コインが20枚足りません。", Text(shortfall + "Label/confirm_Info"));
		Assert.Equal((10, '1'), (Coins, PlayerPrefs.GetString("Gallery.Still")[5]));
		Tap(shortfall + "Btn_Shop");
		Assert.NotNull(GameObject.Find("UI Root/PopUp_PaidShop"));
		Tap("UI Root/PopUp_PaidShop/PopUp_ShopConfirm/PopUpBase/Btn_Close");
		Assert.Null(GameObject.Find("UI Root/PopUp_PaidShop"));

		AppManager.instance.GC_CoinManager.CoinUpdate(100);
		Tap(seen + "/Btn_UnLock");
		Player.Run(0.3f);
		Tap(open + "Btn_Buy");
		// 10 + 100 = 110 coins, less the 30 paid, leave 80, and slot 5 becomes '2'.
		Assert.Equal((80, '2'), (Coins, PlayerPrefs.GetString("Gallery.Still")[5]));
		Assert.Equal("スチルがひらきました。", Text("UI Root/PopUp_ContentsOpen(Clone)/PopUpBase/Info_Img/Label"));
		Assert.Equal("button_gallary_still05", Find<UISprite>("UI Root/PopUp_ContentsOpen(Clone)/PopUpBase/Info_Img/Still").spriteName);
		Assert.False(Obj(seen + "/Btn_UnLock").activeSelf);
		CloseContentsOpen();

		// the full view: its faces in turn, zoomed in and out, closed
		Tap(seen);
		string view = tab + "StillManager_Gallery/";
		Assert.Equal(("still05", "タップで切り替え"), (Find<UITexture>(view + "StillPanel/Img1").mainTexture.name, Text(view + "UI/Label_TapChange")));
		Tap(view + "StillPanel/BtnNextStill");
		// Each tap of BtnNextStill moves to the next face, still05 to still05_2 and back to
		// still05, so this still has two.
		Assert.Equal("still05_2", Find<UITexture>(view + "StillPanel/Img1").mainTexture.name);
		Tap(view + "StillPanel/BtnNextStill");
		Assert.Equal("still05", Find<UITexture>(view + "StillPanel/Img1").mainTexture.name);
		Tap(view + "UI/BtnZoomIn");
		// While the zoom runs, all three buttons are hidden; after 0.6 s only zoom-out is back,
		// and zooming out restores zoom-in and close.
		Assert.Equal((false, false, false), (Obj(view + "UI/BtnZoomIn").activeSelf, Obj(view + "UI/BtnZoomOut").activeSelf, Obj(view + "UI/BtnClose").activeSelf));
		Player.Run(0.6f);
		Assert.True(Obj(view + "UI/BtnZoomOut").activeSelf);
		Tap(view + "UI/BtnZoomOut");
		Player.Run(0.6f);
		Assert.Equal((true, true), (Obj(view + "UI/BtnZoomIn").activeSelf, Obj(view + "UI/BtnClose").activeSelf));
		Tap(view + "UI/BtnClose");
		// Closing deactivates the full view rather than removing it.
		Assert.False(Obj(view).activeSelf);
		Assert.Empty(Exceptions());
	}

	[Fact]
	public void TheAnimatedStillsOpenInTheFullViewAndStillFourteenPlaysItsClipThrough()
	{
		AppManager.instance.SetStillData("still02", '2');
		AppManager.instance.SetStillData("still14", '2');
		// Both animated stills are saved as '2', so their thumbnails open the full view without a
		// purchase.
		AppManager.instance.SaveStillData();
		SceneManager.LoadNow("Gallery");
		Player.Step();
		Tap(Tabs + "button_gallary_still");
		Player.Step();
		string tab = Body + "GalleryStill(Clone)/", ex = tab + "StillManager_Gallery/ExStillPanel/ExStillObj/";
		Tap(tab + "Thumbnails/still14");
		Player.Step();
		Assert.True(Find<still14_anime>(ex + "still14_anime(Clone)").AnimationisPlaying);
		Player.Run(5.5f);
		// Still 14's clip plays when the still is opened and has ended within 5.5 s.
		Assert.False(Find<still14_anime>(ex + "still14_anime(Clone)").AnimationisPlaying);
		Tap(tab + "StillManager_Gallery/UI/BtnClose");
		Tap(tab + "Thumbnails/still02");
		Player.Step();
		// Opening still02 after still14 leaves only still02's clip under ExStillObj.
		Assert.Equal(new[] { "still02_anime(Clone)" }, Obj(ex.TrimEnd('/')).transform.Cast<Transform>().Select(t => t.name));
		Assert.Empty(Exceptions());
	}

	[Fact]
	public void TheFirstStillSlotReplaysTheOpeningAndTheOpeningComesBackToTheStills()
	{
		// what the opening saved when it was first seen
		AppManager.instance.SetStillData("op", '1');
		// The opening's slot is the first of Gallery.Still, marked seen along with the saved movie
		// flag.
		AppManager.instance.SaveStillData();
		PPManager.instance.SetBool("Movie.OpeningSawitonce", true);
		SceneManager.LoadNow("Gallery");
		Player.Step();
		Tap(Tabs + "button_gallary_still");
		Player.Step();
		string op = Body + "GalleryStill(Clone)/Thumbnails/op";
		// Its collider stays off until the slot is bought; the purchase sets character 0 to '2'.
		Assert.False(Find<BoxCollider>(op).enabled);
		Tap(op + "/Btn_UnLock");
		Player.Run(0.3f);
		Tap("UI Root/MiddleObj/PopUp_StillOpen(Clone)/PopUpBase/Btn_Buy");
		Assert.Equal('2', PlayerPrefs.GetString("Gallery.Still")[0]);
		CloseContentsOpen();

		Tap(op);
		Player.Run(0.3f);
		Assert.Equal("オープニングを見ますか？", Text("UI Root/MiddleObj/PopUp_OpeningConfirn(Clone)/PopUpBase/Label/confirm_Info"));
		Tap("UI Root/MiddleObj/PopUp_OpeningConfirn(Clone)/PopUpBase/Btn_Yes");
		Assert.True(Player.RunUntil(() => ActiveScene == "OP", 3f));
		Player.Step();
		Tap("UI Root/TopObj/btn_Skip");
		// Yes on the confirmation plays the opening, and its skip returns to the gallery with the
		// still tab open.
		Assert.True(Player.RunUntil(() => ActiveScene == "Gallery", 3f));
		Player.Step();
		Assert.NotNull(GameObject.Find(Body + "GalleryStill(Clone)"));
		Assert.Empty(Exceptions());
	}

	[Fact]
	public void AProfileMetInTheStoryOpensForCoinsOnlyAfterTheTrueEndWithItsChapterAndTheOthersShowTheirEarlyClearLock()
	{
		// met in the story: the stages that introduce the manager and Ando (both chapter 2's bonus)
		AppManager.instance.SaveProfileData(string.Empty, "1_3", '1');
		AppManager.instance.SaveProfileData(string.Empty, "2_14", '1');
		AppManager.instance.GC_CoinManager.CoinUpdate(100);
		SceneManager.LoadNow("Gallery");
		Player.Run(0.1f);
		string tab = Body + "GalleryProfile(Clone)/", met = tab + "Thumbnails/manager", neko = tab + "Thumbnails/Neko";
		// The met manager shows the no-profile sprite at full alpha with an unlock button; the
		// unmet Neko shows alpha 130 and none.
		Assert.Equal(("button_gallary_profile_noprofile", true, (byte)255),
			(Find<UISprite>(met).spriteName, Obj(met + "/Btn_UnLock").activeSelf, ((Color32)Find<UISprite>(met).color).a));
		Assert.Equal((false, (byte)130), (Obj(neko + "/Btn_UnLock").activeSelf, ((Color32)Find<UISprite>(neko).color).a));

		// not open: the early-clear panel for its chapter, here not yet challenged
		string panel = tab + "EarlyClearBonus/LockEarlyClear/";
		Tap(neko);
		// A closed profile's tap shows the early-clear panel for its chapter in its first view,
		// and the panel's close button hides it.
		Assert.Equal(("第1章", true, false), (Text(panel + "Label_Lock"), Obj(panel + "View1").activeSelf, Obj(panel + "View4").activeSelf));
		Tap(panel + "Btn_Close");
		Assert.False(Obj(panel.TrimEnd('/')).activeSelf);

		Tap(met + "/Btn_UnLock");
		Player.Run(0.3f);
		string open = "UI Root/MiddleObj/PopUp_ProfileOpen(Clone)/PopUpBase/Label/";
		Assert.Equal(("マネージャーとアンドウのプロフィールは早解き特典です。", "本編を最後まで読むとコインでひらけます。", "コイン50枚でひらきますか？"),
			(Text(open + "confirm_Info"), Text(open + "confirm_Info2"), Text(open + "ContentsOpen")));
		// before the true ending, as the popup says, nothing is bought; after it, the chapter's met profiles are
		Tap("UI Root/MiddleObj/PopUp_ProfileOpen(Clone)/PopUpBase/Btn_Buy");
		Player.Run(0.5f);
		// Before the true end the buy takes no coins, slot 2 stays '1' and no result popup opens.
		Assert.Equal((100, '1'), (Coins, PlayerPrefs.GetString("Gallery.Profile")[2]));
		Assert.Null(GameObject.Find("UI Root/PopUp_ContentsOpen(Clone)"));
		PPManager.instance.SetStringArrayPrefs(PPKey.Stage_Comp(8), 24, "2");
		Tap(met + "/Btn_UnLock");
		Player.Run(0.3f);
		// After the true end the popup's second line is empty.
		Assert.Equal("", Text(open + "confirm_Info2"));
		Tap("UI Root/MiddleObj/PopUp_ProfileOpen(Clone)/PopUpBase/Btn_Buy");
		string profiles = PlayerPrefs.GetString("Gallery.Profile");
		// The buy takes 50 of the 100 coins and opens both met profiles, slots 2 and 5, while slot
		// 0, never met, stays '0'.
		Assert.Equal((50, '2', '2', '0'), (Coins, profiles[2], profiles[5], profiles[0]));
		Assert.Equal("button_gallary_profile_manager", Find<UISprite>("UI Root/PopUp_ContentsOpen(Clone)/PopUpBase/Info_Img/Profile").spriteName);
		Assert.Equal("button_gallary_profile_manager", Find<UISprite>(met).spriteName);
		CloseContentsOpen();

		Tap(met);
		Assert.Equal(("マネージャー", "宿を切り盛りする人。"), (Text(tab + "ProfileView/Label_Name"), Text(tab + "ProfileView/Label_Profile")));
		Tap(tab + "ProfileView/Btn_Close");

		// every chapter's challenge over: no chapter left, the fourth view
		PlayerPrefs.SetString("EarlyClearing.ChapterComp", "22222222");
		Tap(neko);
		Assert.Equal((true, "早解きでひらきます"), (Obj(panel + "View4").activeSelf, Text(panel + "View4/Label_Text")));
		Assert.Empty(Exceptions());
	}

	[Fact]
	public void TheMusicRoomPlaysFiveSecondPreviewsUntilBoughtThenWholeTracksWithSeek()
	{
		PPManager.instance.SetStringArrayPrefs(PPKey.Stage_Comp(8), 24, "2");
		AppManager.instance.GC_CoinManager.CoinUpdate(150);
		SceneManager.LoadNow("Gallery");
		Player.Step();
		Tap(Tabs + "button_gallary_bgm");
		Player.Step();
		string tab = Body + "GalleryBGM(Clone)/", title = tab + "Confirm/ViewParent/BGMList/title/";
		Assert.Equal("コインで音楽室をひらけます", Text(tab + "BGM_RockFrame/BGM_Confirn"));
		Assert.Equal(("タイトル", "曲名：？？？\n場面：？？？\n長さ：？？？"), (Text(title + "Label_Title"), Text(title + "Label_Info")));

		// locked: a 5-second preview
		Tap(title + "Btn_Play");
		// Locked, the track plays as a 5-second preview: played once, "0:05" on its label and the
		// playing sprite.
		Assert.Equal((1, "0:05", "gallary_bgm_play1"), (Played("title"), Text(title + "Label_Time"), Find<UISprite>(title + "Btn_Play").spriteName));
		Player.Run(4f);
		Assert.True(Obj(title + "Rhythm").activeSelf);
		Player.Run(6f);
		// By 10 s the preview has ended: the rhythm is hidden, the time cleared, the sprite back
		// to play2, and AudioManager's title child removed.
		Assert.Equal((false, "", "gallary_bgm_play2"), (Obj(title + "Rhythm").activeSelf, Text(title + "Label_Time"), Find<UISprite>(title + "Btn_Play").spriteName));
		Assert.Null(AudioManager.instance.transform.Find("title"));

		Tap(tab + "BGM_RockFrame/Btn_UnLock");
		Player.Run(0.3f);
		Assert.Equal("コイン100枚でひらきますか？", Text("UI Root/MiddleObj/PopUp_BGMOpen(Clone)/PopUpBase/Label/ContentsOpen"));
		Tap("UI Root/MiddleObj/PopUp_BGMOpen(Clone)/PopUpBase/Btn_Buy");
		// The music room costs 100 coins, so 150 − 100 = 50 remain; Gallery.BGM becomes 1 and the
		// lock frame is hidden.
		Assert.Equal((50, 1, false), (Coins, PlayerPrefs.GetInt("Gallery.BGM"), Obj(tab + "BGM_RockFrame").activeSelf));
		Assert.Equal("音楽室がひらきました。", Text("UI Root/PopUp_ContentsOpen(Clone)/PopUpBase/Info_text/Label"));
		CloseContentsOpen();

		// open: every track of the table, whole (a blank clip lasts 3 seconds), a seek to its middle, played to its end
		string song = tab + "BGMObtaining/ViewParent/BGMList/endingT/";
		Assert.Equal("曲名：エンディング\n場面：ゲームの中で\n長さ：短め", Text(song + "Label_Info"));
		Tap(song + "Btn_Play");
		Assert.Equal((true, "0:03"), (Playing("endingT"), Text(song + "Label_Time")));
		Player.Run(1f);
		BGMCellController cell = Find<BGMCellController>(song.TrimEnd('/'));
		cell.sliderPress();
		Find<UISlider>(song + "Slider").value = 0.5f;
		cell.sliderOnChange();
		// The clip lasts 3 s, so the slider at 0.5 seeks to about 0.5 × 3 = 1.5 s; 1 s later it
		// still plays, and by about 4 s it has ended.
		Assert.InRange(AudioManager.instance.transform.Find("endingT").GetComponent<AudioSource>().time, 1.4f, 1.6f);
		Player.Run(1f);
		Assert.True(Playing("endingT"));
		Player.Run(1.5f);
		Assert.Equal((false, "", "gallary_bgm_play2"), (Playing("endingT"), Text(song + "Label_Time"), Find<UISprite>(song + "Btn_Play").spriteName));
		Assert.Empty(Exceptions());
	}

	const string StoryButton = "UI Root/MiddleObj/HomeAnimatio_UI/ButtonS_2/button_story", Help = "UI Root/MiddleObj/Help_SpecialStory(Clone)/PopUpBase/";

	/// <summary>Back to Home through the Load scene, as a scene's move there does.</summary>
	static void GoHome()
	{
		// Counts the history so the wait below needs exactly two more entries, Load and Home.
		int loaded = SceneManager.History.Count;
		PlayerPrefs.SetInt("Ntp.bIsGetLoginBonus", 0);		// the day's calendar was seen
		SceneLoadManager.Instance.LoadScene_Home(0.5f);
		Assert.True(Player.RunUntil(() => SceneManager.History.Count == loaded + 2, 3f));
		WaitForHome();
	}

	[Fact]
	public void TheSpecialStoriesStayClosedUntilTheTrueEndingAndTheirPurchaseAndTheTrialEndsAtTheShop()
	{
		SceneManager.LoadNow("Home");
		WaitForHome();
		// Before the true end the story button is locked, and its help popup disables the trial
		// and shows About.
		Assert.True(Obj(StoryButton + "/img_rock_icon").activeSelf);
		Tap(StoryButton);
		Assert.Equal(("特別編について", false, true), (Text(Help + "Label_Title"), Find<BoxCollider>(Help + "Btn_sample").enabled, Obj(Help + "About").activeSelf));
		Tap(Help + "Btn_Close");
		Assert.Null(GameObject.Find(Help));

		// the true ending read: still closed, but the trial opens
		PPManager.instance.SetStringArrayPrefs(PPKey.Stage_Comp(8), 24, "2");
		GoHome();
		Assert.True(Obj(StoryButton + "/img_rock_icon").activeSelf);
		Tap(StoryButton);
		// After the true end the button stays locked, but the trial and shop buttons work and
		// About is hidden.
		Assert.Equal((true, true, false), (Find<BoxCollider>(Help + "Btn_sample").enabled, Find<BoxCollider>(Help + "Btn_shop").enabled, Obj(Help + "About").activeSelf));
		Tap(Help + "Btn_sample");
		Assert.True(Player.RunUntil(() => ActiveScene == "ChapterTitle", 3f));
		// The trial starts SS3 as a trial reading in side-story mode.
		Assert.Equal(("SS3", true, enumGameMode.SideStory), (GlobalData.sPlayingShortStoryName, StageDataManager.instance.bLookTryReading, AppManager.instance.AppGameMode));

		// the trial read, the story goes home: the trial's end points to the shop's special tab
		GoHome();
		Assert.Equal("ためし読みはここまでです。", Text("UI Root/MiddleObj/PopUp_SpecialStorySampleEnd(Clone)/PopUpBase/Label/confirm_Info"));
		Player.Run(0.3f);
		Tap("UI Root/MiddleObj/PopUp_SpecialStorySampleEnd(Clone)/PopUpBase/Btn_Shop");
		const string shop = "UI Root/PopUp_PaidShop/";
		Tap(shop + "PopUp_ShopConfirm/PopUpBase/CheckBox");
		// The shop's confirmation takes Yes only after its check box is ticked.
		Tap(shop + "PopUp_ShopConfirm/PopUpBase/Btn_Yes");
		Assert.True(WaitWithServer(() => Find<UIToggle>(shop + "PopUpBase/ShopView/Tab_Other").startsActive));
		Tap(shop + "PopUpBase/ShopView/Tab_Other");
		// Single finds the one item in the Other grid titled 特別編 and throws if there is none or
		// more than one.
		GameObject buy = GameObject.Find(shop + "PopUpBase/ShopView/Other/Scroll/Grid").transform.Cast<Transform>()
			.Single(c => c.Find("Label_Title").GetComponent<UILabel>().text == "特別編").Find("ButtonBuy").gameObject;

		// the store unpaid: nothing bought; paid: the special stories are
		Assert.True(UICamera.Tap(buy));
		// The tap is taken either way, but only with the store paid is the purchase recorded.
		Assert.Equal(0, PlayerPrefs.GetInt("Purchased.SpecialStory"));
		Store.AppStore.Paid = true;
		Assert.True(UICamera.Tap(buy));
		Assert.Equal(1, PlayerPrefs.GetInt("Purchased.SpecialStory"));
		Tap(shop + "PopUpBase/Btn_Close");
		GoHome();
		// Once purchased, the lock is gone and the button enters the special-story scene.
		Assert.False(Obj(StoryButton + "/img_rock_icon").activeSelf);
		Tap(StoryButton);
		Assert.True(Player.RunUntil(() => ActiveScene == "SpecialStory", 3f));
		Assert.Empty(Exceptions());
	}

	const string Stories = "UI Root/MiddleObj/";

	[Fact]
	public void EachSpecialStoryClearOpensTheNextAndStorySevenWaitsForTheOtherEndingWithItsHint()
	{
		PPManager.instance.SetStringArrayPrefs(PPKey.Stage_Comp(8), 24, "2");
		PlayerPrefs.SetInt("Purchased.SpecialSet", 1);
		SceneManager.LoadNow("SpecialStory");
		Player.Step();
		Assert.Equal(("特別編", "特別編 その1", "特別編 その8"), (Text(Stories + "Label_Title"), Text(Stories + "Story1/Label"), Text(Stories + "Story8/Label")));
		// With the true end read and the set purchased, only story 1 can be tapped and shows no
		// lock.
		Assert.Equal(new[] { true, false, false, false, false, false, false, false },
			Enumerable.Range(1, 8).Select(i => Find<BoxCollider>(Stories + "Story" + i).enabled));
		Assert.Equal((false, true), (Obj(Stories + "Story1/Lock").activeSelf, Obj(Stories + "Story2/Lock").activeSelf));
		Tap(Stories + "Story7Hint");
		Player.Run(0.3f);
		Assert.Equal("もうひとつの結末を見るとひらきます。", Text(Stories + "Hint_SpecialStory7(Clone)/PopUpBase/Label/confirm_Info"));
		Tap(Stories + "Hint_SpecialStory7(Clone)/PopUpBase/Btn_Close");

		Tap(Stories + "Story1");
		Assert.True(Player.RunUntil(() => ActiveScene == "ChapterTitle", 3f));
		Assert.Equal(("SS1", false), (GlobalData.sPlayingShortStoryName, StageDataManager.instance.bLookTryReading));
		// the story's clear of SS1 and of SS6 (which skips the seventh)
		StageDataManager.instance.SideStory_ClearSetting();
		StageDataManager.instance.SideStory_StartSetting("SS6");
		StageDataManager.instance.SideStory_ClearSetting();
		// Clearing SS1 opens story 2 and clearing SS6 opens story 8, skipping 7: "11000001".
		Assert.Equal("11000001", PlayerPrefs.GetString("SpecialStory_Comp"));

		// the other ending read: story 7 opens and its hint goes
		PPManager.instance.SetStringArrayPrefs(PPKey.Stage_Comp(8), 17, "2");
		SceneLoadManager.Instance.LoadScene_SpecialStory(0.5f);
		Assert.True(Player.RunUntil(() => ActiveScene == "SpecialStory", 3f));
		Player.Step();
		// With the other ending read, story 7 opens too, so stories 1, 2, 7 and 8 can be tapped.
		Assert.Equal(new[] { true, true, false, false, false, false, true, true },
			Enumerable.Range(1, 8).Select(i => Find<BoxCollider>(Stories + "Story" + i).enabled));
		Assert.False(Obj(Stories + "Story7Hint").activeSelf);
		Tap(Stories + "Story7");
		Assert.True(Player.RunUntil(() => ActiveScene == "ChapterTitle", 3f));
		Assert.Equal("SS7", GlobalData.sPlayingShortStoryName);
		Assert.Empty(Exceptions());
	}

	[Fact]
	public void TheGallerysSavesNeverLowerAnOpenSlotAndFindTheirSlotsByTagAndStage()
	{
		// a still event's name carries its tag; an open still stays open when seen again
		AppManager.instance.SetStillData("still05_endingT", '2');
		AppManager.instance.SetStillData("no_such_still", '1');
		AppManager.instance.SaveStillData();
		AppManager.instance.SetStillData("still05", '1');
		AppManager.instance.SetStillData("still06", '1');
		AppManager.instance.SaveStillData();
		Assert.Equal("0000021", PlayerPrefs.GetString("Gallery.Still").Substring(0, 7));

		// a stage meets everyone it names; an open profile stays open
		AppManager.instance.SaveProfileData("Takahashi", string.Empty, '2');
		AppManager.instance.SaveProfileData(string.Empty, "4_31", '1');
		AppManager.instance.SaveProfileData(string.Empty, "9_99", '1');
		// A name and a stage each mark the profiles they meet, and the open '2' is not lowered by
		// a later '1'.
		Assert.Equal("00000000210", PlayerPrefs.GetString("Gallery.Profile"));
	}
}
