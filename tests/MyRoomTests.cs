// MyRoom, the cat-raising room: each job driven from its entry (the scene's Start, a tap on the food,
// the cat, a coin, a menu or popup button) through SM_MyRoom, the prefabs' scripts and the app's
// managers on the stand-in engine, with the ad stand-in and the time server on this machine.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using static Build;
using static EndingsGalleryScenes;
using static MyRoomScenes;
using static MyRoomScene;

/// <summary>
/// Drives each MyRoom job from the player's entry point (opening the scene, tapping the food, the
/// cat, a coin, or a menu or popup button) and checks the saved preferences, labels, sounds and
/// objects that result. xUnit builds a new instance for each test, so the constructor's server
/// start, analytics clearing and scene registration come before every test. Most tests seed
/// PlayerPrefs through Save and then call Open, which loads the scene and runs its first frames.
/// After that, time moves only through Player.Run, RunUntil and Step, so every timing asserted is
/// in simulated seconds.
/// </summary>
public class MyRoomTests : World
{
	public MyRoomTests()
	{
		// The time server answers the waits made with WaitWithServer: the climb-time analytics
		// event and the paid shop's opening tab.
		StartTimeServer();
		// Cleared so that Single and Contains on the sent events see only this test's events.
		UnityEngine.Analytics.Analytics.Sent.Clear();
		MyRoomScenes.Register();
	}

	// ---- helpers ----------------------------------------------------------------------------------

	const string Room = "UI Root/BottomObj/", Popups = "UI Root/MiddleObj/";

	static int Coins => AppManager.instance.GC_CoinManager.GetCoinQty();
	static int Exp => PlayerPrefs.GetInt("Game.Exp");
	static int Level => PlayerPrefs.GetInt("MyRoom_CharaLv");
	/// <summary>
	/// Sums the three saved food slots, so a test can compare the food in the room with what is
	/// kept without caring which kind was eaten.
	/// </summary>
	static int FoodSaved => PlayerPrefs.GetInt("Food1") + PlayerPrefs.GetInt("Food2") + PlayerPrefs.GetInt("Food3");

	/// <summary>A player who has seen the help: the level, the EXP and the food left in the room.</summary>
	static void Save(int level, int exp, int food1 = 0, int food2 = 0, int food3 = 0)
	{
		// With the help marked as seen, no help panel covers the room; the under-the-help test
		// clears this again to show that the panel blocks taps on food.
		PlayerPrefs.SetInt("MyRoom_HelpViewed", 1);
		PlayerPrefs.SetInt("MyRoom_CharaLv", level);
		PlayerPrefs.SetInt("Game.Exp", exp);
		PlayerPrefs.SetInt("Food1", food1);
		PlayerPrefs.SetInt("Food2", food2);
		PlayerPrefs.SetInt("Food3", food3);
	}

	/// <summary>
	/// The exceptions are joined into the failure message so that a failing test shows what was
	/// thrown.
	/// </summary>
	static void NoExceptions() => Assert.True(Exceptions().Length == 0, string.Join("\n", Exceptions()));

	/// <summary>
	/// CoinUpdate takes a difference, so passing target minus held sets the total. For example,
	/// with 40 held, SetCoins(100) adds 60.
	/// </summary>
	static void SetCoins(int coins) => AppManager.instance.GC_CoinManager.CoinUpdate(coins - Coins);

	static bool Exists(string path) => GameObject.Find(path) != null;

	/// <summary>Taps the object at the path and runs no frame (what a voice does is seen before it ends).</summary>
	static void Press(string path) => Assert.True(UICamera.Tap(GameObject.Find(path)));

	/// <summary>Taps the food and runs frames until the cat has walked to it and eaten it.</summary>
	static void Feed(MyRoomLib.ObjFoodType food)
	{
		// The object is captured before the tap because eating destroys it. Unity's == then
		// reports the destroyed object as null, which is what the wait below looks for.
		GameObject go = food.goObj;
		Assert.True(UICamera.Tap(go));
		// Five simulated seconds cover both the walk and the meal. RunUntil returns false if the
		// food is still there by then.
		Assert.True(Player.RunUntil(() => go == null, 5f));
	}

	// ---- raise the cat ----------------------------------------------------------------------------

	[Fact]
	public void AFirstVisitShowsTheHelpAndTenFoodsAndTheCatEatsTheFoodTappedForExpAndACoin()
	{
		// Nothing was saved, so this is a first visit: level 1 with 0 EXP, and the help opens.
		SM_MyRoom room = Open();
		NoExceptions();
		Assert.Equal(1, Played("ikusei1"));
		Assert.Equal(1, Level);
		Assert.Equal("01", room.uilLV.text);
		Assert.Equal("0/10", room.uilExp.text);

		// the first visit's help: five pages, then close
		string help = Popups + "HelpPanel(Clone)/";
		Assert.Equal("myroom_help1", Find<UISprite>(help + "Img").spriteName);
		Assert.False(Find<BoxCollider>(help + "Btn_Back").enabled);
		// Four Next taps go from page 1 to page 5. Back's collider is off on the first page and
		// Next's on the last.
		for (int i = 0; i < 4; i++) Tap(help + "Btn_Next");
		Assert.Equal("myroom_help5", Find<UISprite>(help + "Img").spriteName);
		Assert.False(Find<BoxCollider>(help + "Btn_Next").enabled);
		Tap(help + "Btn_Close");
		Assert.Null(GameObject.Find(help));
		Assert.Equal(1, PlayerPrefs.GetInt("MyRoom_HelpViewed"));

		// ten foods wait in the room, and are kept
		Assert.Equal(10, room.listFoodAppear.Count);
		// All ten first-visit foods are written to prefs as soon as they appear.
		Assert.Equal(10, FoodSaved);
		// By 1.1 s each of the ten foods has played its sound once.
		Player.Run(1.1f);
		Assert.Equal(10, Played("mokumoku"));

		// the cat walks to the food tapped and eats it: its EXP, and a coin to tap
		MyRoomLib.ObjFoodType food = room.listFoodAppear.First(f => f.iFoodType == 2);
		int coins = Coins;
		Feed(food);
		Assert.Equal(1, Played("trash2"));
		Assert.Equal(1, Played("souzi1"));
		Assert.Equal(3, Exp);
		Assert.Equal("3/10", room.uilExp.text);
		Assert.Equal(9, FoodSaved);
		// The coin's sound comes a frame after the meal ends, so one step is run before checking
		// it.
		Player.Step();
		Assert.Equal(1, Played("coin1"));
		Tap(Room + "Coin(Clone)");
		Assert.Equal(coins + 1, Coins);
		Assert.Equal((coins + 1).ToString(), Text("UI Root/TopObj/Common_header/header_coin/Label_CoinCount"));

		// the cat talks when tapped
		Assert.True(Player.RunUntil(() => room.E_CharaState != MyRoomLib.EnumCharaState.Eat, 3f));
		Press(Room + "Chara1(Clone)/ImgChara");
		string serif = room.uisImgSerif.spriteName;
		Assert.StartsWith("neko1_serif", serif);
		Assert.True(room.goImgSerif.activeSelf);
		// The voice's name reuses the suffix of the speech sprite after neko1_serif, so the line
		// shown and the line heard match.
		Assert.Equal(1, Played("neko_i_1_serif_" + serif.Substring("neko1_serif".Length)));
		NoExceptions();
	}

	[Fact]
	public void UnderTheHelpAFoodTakesNoTapAndStaysUneaten()
	{
		// Food is saved, but the help flag is then reset to 0, so the help panel opens over the
		// room.
		Save(1, 0, food2: 2);
		PlayerPrefs.SetInt("MyRoom_HelpViewed", 0);
		SM_MyRoom room = Open();
		int foods = FoodSaved;
		Assert.NotNull(GameObject.Find(Popups + "HelpPanel(Clone)"));
		// The panel takes the tap, so the food gets none, and three seconds later no EXP has been
		// gained and no food has gone.
		Assert.False(UICamera.Tap(room.listFoodAppear[0].goObj));
		Player.Run(3f);
		Assert.Equal(0, Exp);
		Assert.Equal(foods, FoodSaved);
		NoExceptions();
	}

	[Fact]
	public void FoodLeftAndFoodGrownWhileTheGameWasClosedAreInTheRoomAndMoreComesOverTime()
	{
		Save(2, 12, food1: 2);
		// The last appearance is set 3.5 food intervals back. The 2 saved foods plus 3 whole
		// intervals give 5 on opening.
		PlayerPrefs.SetString("LastFoorAppearTime", (DateTime.Now.Ticks - TimeSpan.FromSeconds(3.5 * FoodTime).Ticks).ToString());
		SM_MyRoom room = Open();
		Assert.Equal(5, room.listFoodAppear.Count);
		Assert.Equal(5, FoodSaved);
		Assert.All(room.listFoodAppear, f => Assert.Equal(room.goBottomObj.transform, f.goObj.transform.parent));

		// The leftover half interval is not carried over: the next food comes about one full
		// FoodTime after opening, between FoodTime - 0.5 and FoodTime + 0.5.
		Player.Run(FoodTime - 0.5f);
		Assert.Equal(5, room.listFoodAppear.Count);
		Player.Run(1f);
		Assert.Equal(6, room.listFoodAppear.Count);
		Assert.Equal(6, FoodSaved);
		// A new food resets the saved appearance time to now, which is checked as within a minute.
		Assert.True(DateTime.Now.Ticks - long.Parse(PlayerPrefs.GetString("LastFoorAppearTime")) < TimeSpan.FromMinutes(1).Ticks);
		NoExceptions();
	}

	[Fact]
	public void EatingUpToTheNextLevelPlaysTheEvolutionPays50CoinsAndAsksForAShare()
	{
		// A type 1 food gives 1 EXP, so 9 + 1 = 10 reaches level 2, whose label then reads 10 of
		// 25.
		Save(1, 9, food1: 1);
		SM_MyRoom room = Open();
		int coins = Coins;
		Feed(room.listFoodAppear[0]);
		Assert.Equal(2, Level);
		Assert.True(room.bLvUp);
		Assert.Equal("02", room.uilLV.text);
		Assert.Equal("10/25", room.uilExp.text);

		// the cat flashes into its next form, the room changes, then the result with its reward
		Assert.True(Player.RunUntil(() => Played("sinka1") == 1, 3f));
		string result = Popups + "LvUpResult(Clone)/";
		Assert.True(Player.RunUntil(() => Exists(result), 8f));
		// One frame after the result appears, sinka2 has played and the room has swapped to the
		// level 2 cat and background.
		Player.Step();
		Assert.Equal(1, Played("sinka2"));
		Assert.True(Exists(Room + "Chara2(Clone)"));
		Assert.False(Exists(Room + "Chara1(Clone)"));
		Assert.True(Exists(Room + "Bg2(Clone)"));
		Assert.Equal("levelup_title2", Find<UISprite>(result + "Index").spriteName);
		// The 50 coins are already paid when the result opens, before its After page shows.
		Assert.Equal(coins + 50, Coins);
		Assert.True(Player.RunUntil(() => Exists(result + "After"), 2f));
		Assert.Equal("×50", Text(result + "After/Label_Num"));
		Assert.Equal("コインを50枚もらいました。", Text(result + "After/Label_Text"));
		Assert.Equal("coin", Find<UISprite>(result + "After/Present").spriteName);

		// closing it gives the room back and offers the share
		Tap(result + "After/Btn_Close");
		Assert.False(Exists(result));
		Assert.False(room.bLvUp);
		Assert.Equal("レベルが上がりました。", Text(Popups + "LvUpSNS(Clone)/Label_Main"));
		NoExceptions();
	}

	[Fact]
	public void TheFifthLevelPaysATicket()
	{
		// 69 + 1 = 70 reaches level 5, whose reward is one ticket rather than coins.
		Save(4, 69, food1: 1);
		SM_MyRoom room = Open();
		int tickets = AppManager.instance.GC_TicketManager.GetTicketQty()[1];
		Feed(room.listFoodAppear[0]);
		Assert.True(Player.RunUntil(() => Exists(Popups + "LvUpResult(Clone)/After"), 10f));
		Assert.Equal(tickets + 1, AppManager.instance.GC_TicketManager.GetTicketQty()[1]);
		Assert.Equal("チケットを1枚もらいました。", Text(Popups + "LvUpResult(Clone)/After/Label_Text"));
		Assert.Equal("ticket", Find<UISprite>(Popups + "LvUpResult(Clone)/After/Present").spriteName);
		NoExceptions();
	}

	[Fact]
	public void TheTopLevelGivesTheStillAndTheRaisingPowerForFreeAndAMealThereGivesNoExp()
	{
		// First start is set 5 hours back and the analytics flags to 000, so reaching the top
		// level sends the climb time once.
		PlayerPrefs.SetString("FirstStartGame", DateTime.Now.AddHours(-5).ToString());
		PlayerPrefs.SetString("UnityAnalyticsSaveFlg", "000");
		// 319 + 1 = 320 reaches level 10, where the EXP label reads MAX LV.
		Save(9, 319, food1: 2);
		SM_MyRoom room = Open();
		Assert.True(room.goFooter_CoinsetBtn.activeSelf);
		Assert.True(room.goFooter_PointsetBtn.activeSelf);
		Feed(room.listFoodAppear[0]);
		Assert.Equal(10, Level);
		Assert.Equal("MAX LV", room.uilExp.text);
		// The top level grants the raising power and marks the grant as free, which takes the
		// point-set button off the footer.
		Assert.Equal(1, PlayerPrefs.GetInt("Purchased.IkuseiPower"));
		Assert.Equal(1, PlayerPrefs.GetInt("MyRoom_IkuseiPowerFakeBuy"));
		Assert.False(room.goFooter_PointsetBtn.activeSelf);

		// the time server's answer times the climb from the opening
		Assert.True(WaitWithServer(() => PlayerPrefs.GetString("UnityAnalyticsSaveFlg") == "002"));
		var climb = UnityEngine.Analytics.Analytics.Sent.Single(e => e.name == "ClearTime");
		Assert.Equal(5, climb.data["OPtoLevel10"]);

		Assert.True(Player.RunUntil(() => Exists(Popups + "LvUpResult(Clone)"), 8f));
		Player.Step();
		// The character at index 38 of the saved still string becomes '2' once the level 10 result
		// shows.
		Assert.Equal('2', PlayerPrefs.GetString("Gallery.Still")[38]);
		Assert.Equal("スチルがひらきました。", Text(Popups + "LvUpResult(Clone)/After/Label_Text"));
		Player.Run(1.6f);
		Tap(Popups + "LvUpResult(Clone)/After/Btn_Close");
		GameObject aura = room.goChara.transform.Find("CFXM3_MagicAura").gameObject;
		// The aura stays off through the result and comes on only when the share offer is closed.
		Assert.False(aura.activeSelf);
		Tap(Popups + "LvUpSNS(Clone)/Btn_Close");
		Assert.True(aura.activeSelf);

		Feed(room.listFoodAppear[0]);
		// A meal at level 10 adds nothing: EXP stays at the 320 reached.
		Assert.Equal(320, Exp);
		NoExceptions();
	}

	[Fact]
	public void TheRaisingPowerBoughtDoublesTheExpOfAMealAndPutsTheRadioInTheRoom()
	{
		// With the power bought, a type 1 food gives 2 instead of 1: 10 becomes 12. The single
		// floating label shows +2 with its Bonus mark.
		PlayerPrefs.SetInt("Purchased.IkuseiPower", 1);
		Save(2, 10, food1: 1);
		SM_MyRoom room = Open();
		Assert.True(Exists(Room + "OnRadio(Clone)"));
		// Owning the power hides the point-set button from the start, and the radio is placed in
		// the room.
		Assert.False(room.goFooter_PointsetBtn.activeSelf);
		Feed(room.listFoodAppear[0]);
		Assert.Equal(12, Exp);
		UILabel added = room.goChara.GetComponentsInChildren<UILabel>().Single();
		Assert.Equal("+2", added.text);
		Assert.True(added.transform.Find("Bonus").gameObject.activeSelf);
		NoExceptions();
	}

	[Fact]
	public void TheHomeButtonAsksFirstAndGoesHomeOnYes()
	{
		Save(1, 3);
		Open();
		string popup = Popups + "PopUp_ConfirmToHome(Clone)/PopUpBase/";
		Tap("UI Root/TopObj/btn_Home");
		Assert.Equal("ホームに戻りますか？", Text(popup + "Label/confirm_Info"));
		Tap(popup + "Btn_No");
		Assert.False(Exists(popup));
		// No closes the popup and keeps the scene.
		Assert.Equal("MyRoom", ActiveScene);

		Tap("UI Root/TopObj/btn_Home");
		Tap(popup + "Btn_Yes");
		Assert.True(Player.RunUntil(() => ActiveScene == "Home", 3f));
		// Yes passes through the Load scene before Home.
		Assert.Equal(new[] { "MyRoom", "Load", "Home" }, SceneManager.History);
		NoExceptions();
	}

	[Fact]
	public void AFooterShopButtonOpensThePaidShopAtItsTabAndWhatWasBoughtThereShowsInTheRoom()
	{
		Prefabs.RegisterShopBonus();
		// Terms are accepted and the install was a day ago, so the point-set button opens the shop
		// itself.
		PlayerPrefs.SetInt("Shop.iConfirmTerms", 1);
		PlayerPrefs.SetString("Ntp.iFirstInstallTimer", DateTime.Now.AddDays(-1).ToString());
		Save(2, 12);
		SM_MyRoom room = Open();
		Assert.True(room.goFooter_PointsetBtn.activeSelf);
		Tap(Room + "Footer/btn_Pointset");
		// WaitWithServer runs frames while the server answers, until the Other tab is the one that
		// starts active.
		Assert.True(WaitWithServer(() => Find<UIToggle>("UI Root/PopUp_PaidShop/PopUpBase/ShopView/Tab_Other").startsActive));

		// the raising power bought in the shop: closing it takes its button off the footer and puts the radio in
		PlayerPrefs.SetInt("Purchased.IkuseiPower", 1);
		// The shop's close rereads the purchase, so setting the pref while the shop is open stands
		// for a buy made there.
		Tap("UI Root/PopUp_PaidShop/PopUpBase/Btn_Close");
		Assert.False(Exists("UI Root/PopUp_PaidShop"));
		Assert.False(room.goFooter_PointsetBtn.activeSelf);
		Assert.True(room.goFooter_CoinsetBtn.activeSelf);
		Assert.True(Exists(Room + "OnRadio(Clone)"));
		NoExceptions();
	}

	// ---- the bells and the helper -----------------------------------------------------------------

	[Fact]
	public void BellsAreBoughtWithCoinsWithinTheCoinsHeldAndTheMostBellsThatCanBeHeld()
	{
		// 100 coins at 30 a bell; the most bells that can be held limits how many are bought.
		Save(5, 72);
		SetCoins(100);
		Open();
		string shop = Popups + "ItemShop(Clone)/";
		Tap(Room + "Menu/btn_Menu");
		Tap(Room + "Menu/btn_Item");
		Assert.Equal("アイテム", Text(shop + "uilIndex"));
		Assert.Equal("0", Text(shop + "UI_Defo/Label_HaveNo"));
		Assert.False(Find<BoxCollider>(shop + "UI_Defo/Btn_Use").enabled);

		Tap(shop + "UI_Defo/Btn_PreBuy");
		// The buy page opens at one bell, priced 30.
		Assert.Equal("30", Text(shop + "UI_Buy/Label_Price"));
		Tap(shop + "UI_Buy/Btn_Plus");
		Tap(shop + "UI_Buy/Btn_Plus");
		// Two pluses reach 3, past what may be held here, so the text says no more can be held and
		// Plus turns off.
		Assert.Equal("3", Text(shop + "UI_Buy/Label_BuyNo"));
		Assert.Equal("これ以上は持てません。", Text(shop + "UI_Buy/Label_Choice"));
		Assert.False(Find<BoxCollider>(shop + "UI_Buy/Btn_Plus").enabled);
		Tap(shop + "UI_Buy/Btn_Minus");
		// Back to two bells costs 60, and buying leaves 100 - 60 = 40.
		Assert.Equal("60", Text(shop + "UI_Buy/Label_Price"));
		Tap(shop + "UI_Buy/Btn_Buy");
		Assert.Equal(40, Coins);
		Assert.Equal(2, PlayerPrefs.GetInt("MyRoom_HaveItemNo"));
		Assert.Equal("2", Text(shop + "UI_Defo/Label_HaveNo"));
		Assert.Equal("40", Text("UI Root/TopObj/Common_header/header_coin/Label_CoinCount"));
		Assert.Equal("買いました。", Text(shop + "UI_BuyComp/Label"));
		Tap(shop + "Btn_Close");
		Assert.False(Exists(shop));

		// too few coins, then too many bells: the buy button is off and says why
		Tap(Room + "Menu/btn_Item");
		Tap(shop + "UI_Defo/Btn_PreBuy");
		Tap(shop + "UI_Buy/Btn_Plus");
		// With 40 coins, two more bells would cost 60, so the text says coins are short and Buy is
		// off.
		Assert.Equal("コインが足りません。", Text(shop + "UI_Buy/Label_Choice"));
		Assert.False(Find<BoxCollider>(shop + "UI_Buy/Btn_Buy").enabled);
		// With 1000 coins, Minus and then Plus return to two. Two held plus two is over the limit,
		// so Buy stays off and the count stays 2.
		SetCoins(1000);
		Tap(shop + "UI_Buy/Btn_Minus");
		Tap(shop + "UI_Buy/Btn_Plus");
		Assert.Equal("これ以上は持てません。", Text(shop + "UI_Buy/Label_Choice"));
		Assert.False(Find<BoxCollider>(shop + "UI_Buy/Btn_Buy").enabled);
		Assert.Equal(2, PlayerPrefs.GetInt("MyRoom_HaveItemNo"));

		// one bell held: the most that can be bought is two, three is off
		PlayerPrefs.SetInt("MyRoom_HaveItemNo", 1);
		// This close leaves the shop open, since PreBuy is tapped next without reopening it.
		Tap(shop + "Btn_Close");
		Tap(shop + "UI_Defo/Btn_PreBuy");
		Tap(shop + "UI_Buy/Btn_Plus");
		Tap(shop + "UI_Buy/Btn_Plus");
		Assert.Equal("3", Text(shop + "UI_Buy/Label_BuyNo"));
		// With one held, three more are off. Two more are allowed and bring the held count to 3.
		Assert.False(Find<BoxCollider>(shop + "UI_Buy/Btn_Buy").enabled);
		Tap(shop + "UI_Buy/Btn_Minus");
		Tap(shop + "UI_Buy/Btn_Buy");
		Assert.Equal(3, PlayerPrefs.GetInt("MyRoom_HaveItemNo"));
		Tap(shop + "Btn_Close");
		// the most bells held: the buy page opens with its buy button off
		Tap(Room + "Menu/btn_Item");
		Tap(shop + "UI_Defo/Btn_PreBuy");
		Assert.Equal("これ以上は持てません。", Text(shop + "UI_Buy/Label_Choice"));
		Assert.False(Find<BoxCollider>(shop + "UI_Buy/Btn_Buy").enabled);
		NoExceptions();
	}

	[Fact]
	public void ABellRingsInAHelperWhoWalksByForBonusExpAndJoinsTheDiary()
	{
		// Level 5 at 72 EXP with two bells. The viewed string marks only the first four cats, so
		// the diary's new mark starts off.
		Save(5, 72);
		PlayerPrefs.SetInt("MyRoom_HaveItemNo", 2);
		PlayerPrefs.SetString("MyRoom_GalleryMainCharaViewed", "111100000");
		SM_MyRoom room = Open();
		Assert.False(room.goGalleryNewIcon.activeSelf);
		Tap(Room + "Menu/btn_Menu");
		Tap(Room + "Menu/btn_Item");
		Tap(Popups + "ItemShop(Clone)/UI_Defo/Btn_Use");
		Assert.False(Exists(Popups + "ItemShop(Clone)"));
		Assert.Equal(1, Played("ikusei2"));
		int no = room.iHelpCharaNo;
		// Using a bell sets the helper's entry, at index no - 1, to 1, and that lights the diary's
		// new mark in the room.
		Assert.Equal("1", PPManager.instance.getStringArrayData("MyRoom_HelpCharaDone", no - 1));
		Assert.True(room.goGalleryNewIcon.activeSelf);

		// the bell's effect, then the helper's cut-in with their voice
		Assert.True(Player.RunUntil(() => Exists(Popups + "CutIn_1(Clone)"), 3f));
		// The voice is picked by helper number, 1 to 4.
		Assert.Equal(1, Played(new[] { "atori_i_01", "ruri_i_01", "menou_i_01", "shihainin_i_01" }[no - 1]));

		// the helper walks the room, the gauge fills with the bonus, and the bell is used up
		Assert.True(Player.RunUntil(() => Exists(Room + "HelpChara(Clone)"), 5f, 0.1f));
		Assert.Equal(new[] { "atori", "ruri", "menou", "shihainin" }[no - 1] + "Move_1",
			Find<UISprite>(Room + "HelpChara(Clone)/ImgChara").spriteName);
		Assert.True(Player.RunUntil(() => !Exists(Room + "HelpChara(Clone)"), 15f, 0.1f));
		// The helper's walk ends with its bonus added and one bell used.
		Assert.Equal(72 + HelperExp, Exp);
		Assert.Equal(1, PlayerPrefs.GetInt("MyRoom_HaveItemNo"));
		// Level 5's gauge spans 70 to 100, so its fill is (72 + HelperExp - 70) / 30.
		Assert.Equal((72f + HelperExp - 70f) / 30f, room.uisExpGauge.fillAmount, 3);
		Assert.False(room.bHelpCharaNow);
		// The item button comes back about two seconds after the helper leaves.
		Player.Run(2.1f, 0.1f);
		Assert.True(room.bcMenuBtn_Item.enabled);

		// the second bell is cut short by its skip, drawn above what covers the room meanwhile:
		// the cut-in goes at once and the bonus is given, here lifting the cat a level
		Tap(Room + "Menu/btn_Item");
		Tap(Popups + "ItemShop(Clone)/UI_Defo/Btn_Use");
		Assert.True(Player.RunUntil(() => Exists(Room + "Btn_AnimSkip(Clone)"), 2f));
		// The skip button covers the room, so the cat's image takes no tap while it shows.
		Assert.False(UICamera.Takes(GameObject.Find(Room + "Chara5(Clone)/ImgChara")));
		Tap(Room + "Btn_AnimSkip(Clone)");
		Assert.False(Exists(Room + "Btn_AnimSkip(Clone)"));
		Assert.False(Exists(Popups + "CutIn_1(Clone)"));
		// Skipping drops the cut-in but still pays the bonus, which lifts the cat to level 6 and
		// uses the last bell.
		Assert.True(Player.RunUntil(() => Exp == 72 + 2 * HelperExp, 6f, 0.1f));
		Assert.Equal(6, Level);
		Assert.True(Player.RunUntil(() => Exists(Popups + "LvUpResult(Clone)/After"), 10f, 0.1f));
		Assert.Equal(0, PlayerPrefs.GetInt("MyRoom_HaveItemNo"));
		Tap(Popups + "LvUpResult(Clone)/After/Btn_Close");
		Tap(Popups + "LvUpSNS(Clone)/Btn_Close");
		Player.Run(2.1f, 0.1f);
		Assert.True(room.bcMenuBtn_Item.enabled);
		NoExceptions();
	}

	// ---- the diary ------------------------------------------------------------------------------------

	[Fact]
	public void TheDiaryShowsTheCatsUpToTheLevelAndTheHelpersWhoCameWithTheirVoicesAndNewMarks()
	{
		// Level 4 with only the second helper done, and no cat viewed yet, so the diary's mark is
		// on.
		Save(4, 30);
		PlayerPrefs.SetString("MyRoom_HelpCharaDone", "0100");
		SM_MyRoom room = Open();
		Assert.True(room.goGalleryNewIcon.activeSelf);
		Tap(Room + "Menu/btn_Menu");
		Tap(Room + "Menu/btn_Diary");
		string diary = Popups + "Gallery(Clone)/", cats = diary + "Defo/Tab1/", helpers = diary + "Defo/Tab2/";
		Player.Step();
		Assert.Equal("図鑑", Text(diary + "Label_Index"));
		// The cats up to level 4 show their icons with new marks. Level 5's icon takes no tap.
		for (int lv = 2; lv <= 4; lv++)
		{
			Assert.Equal("diary_neko" + lv + "_0", Find<UISprite>(cats + "Icon" + lv).spriteName);
			Assert.True(Exists(cats + "Icon" + lv + "/New"));
		}
		Assert.False(Find<BoxCollider>(cats + "Icon5").enabled);
		Assert.True(Exists(diary + "Defo/Btn_Tab1/New"));
		Assert.True(Exists(diary + "Defo/Btn_Tab2/New"));

		// a cat's page: its name, text and voice; its "new" mark goes
		Tap(cats + "Icon3");
		Assert.Equal("レベル3", Text(diary + "Label_Index"));
		Assert.Equal("レベル3の姿。", Text(diary + "Detail/Label_Info"));
		Assert.Equal("neko3Move_1", Find<UISprite>(diary + "Detail/CharaImg").spriteName);
		// Viewing level 3 sets the second character of the viewed string.
		Assert.Equal("010000000", PlayerPrefs.GetString("MyRoom_GalleryMainCharaViewed"));
		Press(diary + "Detail/Btn_Voice");
		Assert.Equal("neko3_00", Find<UISprite>(diary + "Detail/CharaImg").spriteName);
		// Exactly one level-3 voice clip has played.
		Assert.Single(AudioManager.instance.transform.Cast<Transform>(), t => t.name.StartsWith("neko_i_3_serif_") && Played(t.name) == 1);
		Tap(diary + "Btn_Close");
		Assert.False(Exists(cats + "Icon3/New"));

		// the helper who came: its page, and its mark
		Tap(diary + "Defo/Btn_Tab2");
		Assert.Equal("手伝い", Text(diary + "Label_Index"));
		Assert.Equal("diary_ruri1_2", Find<UISprite>(helpers + "Icon2").spriteName);
		// Helper 1 never came, so its icon takes no tap. Helper 2's page has no voice button.
		Assert.False(Find<BoxCollider>(helpers + "Icon1").enabled);
		Tap(helpers + "Icon2");
		Assert.Equal("手伝い2", Text(diary + "Label_Index"));
		Assert.Equal("手伝いに来てくれた2人目。", Text(diary + "Detail/Label_Info"));
		Assert.False(Exists(diary + "Detail/Btn_Voice"));
		Tap(diary + "Btn_Close");
		Assert.False(Exists(diary + "Defo/Btn_Tab2/New"));

		// when every one is seen, the diary's mark in the room goes too
		Tap(diary + "Defo/Btn_Tab1");
		// Viewing levels 2 and 4 as well leaves nothing unseen, so the room's diary mark goes off.
		foreach (int lv in new[] { 2, 4 })
		{
			Tap(cats + "Icon" + lv);
			Tap(diary + "Btn_Close");
		}
		Assert.False(room.goGalleryNewIcon.activeSelf);
		Tap(diary + "Btn_Close");
		Assert.False(Exists(diary));
		NoExceptions();
	}

	// ---- the present box and the fever -----------------------------------------------------------

	/// <summary>Opens the room of a player who has seen the help, and waits for the first present box.</summary>
	SM_MyRoom OpenTillThePresentBox()
	{
		Save(2, 12);
		SM_MyRoom room = Open();
		Assert.False(Exists("UI Root/TopObj/MovieADBox(Clone)"));
		// The first present box appears within 21 simulated seconds of opening.
		Assert.True(Player.RunUntil(() => Exists("UI Root/TopObj/MovieADBox(Clone)"), 21f, 0.1f));
		Tap("UI Root/TopObj/MovieADBox(Clone)");
		Assert.Equal("動画を見てごほうびをもらいますか？", Text(Popups + "MoviADConfirm(Clone)/Label_Main"));
		return room;
	}

	[Fact]
	public void ThePresentBoxVideoStartsTheFeverWithFasterFoodFor21Seconds()
	{
		SM_MyRoom room = OpenTillThePresentBox();
		int food = room.listFoodAppear.Count;
		Tap(Popups + "MoviADConfirm(Clone)/Btn_Yes");
		Assert.Equal(1, TelvovoAdsManagerController.Instance.MoviesPlayed);
		Assert.False(Exists(Popups + "MoviADConfirm(Clone)"));
		Assert.True(room.bNowFeverFlg);
		Assert.Contains(UnityEngine.Analytics.Analytics.Sent, e => e.name == "HotelMovieAd" && e.data.ContainsKey("PresentBoxMovieShowFinished"));

		// After 4.1 s of fever, two more foods have come. The remaining time shows 16, and the
		// same whole number is saved as FeverRestTime.
		Player.Run(4.1f, 0.1f);
		Assert.Equal(food + 2, room.listFoodAppear.Count);
		Assert.Equal("16", Text(Room + "FeaverTimeRemain(Clone)/Label"));
		Assert.Equal(16, (int)PlayerPrefs.GetFloat("FeverRestTime"));

		// After 21.1 s in all, the fever ends, its timer goes away and the saved rest time is 0.
		Player.Run(17f, 0.1f);
		Assert.False(room.bNowFeverFlg);
		Assert.False(Exists(Room + "FeaverTimeRemain(Clone)"));
		Assert.Equal(0f, PlayerPrefs.GetFloat("FeverRestTime"));
		food = room.listFoodAppear.Count;
		// With the fever over, no food comes in the next 4 seconds.
		Player.Run(4f, 0.1f);
		Assert.Equal(food, room.listFoodAppear.Count);
		NoExceptions();
	}

	[Fact]
	public void AVideoThatFailsClosesTheOfferWithoutAFever()
	{
		SM_MyRoom room = OpenTillThePresentBox();
		// With no network the video fails. The offer still closes, no fever starts, and bPopUpFlg
		// is cleared so the room takes taps again.
		Application.internetReachability = NetworkReachability.NotReachable;
		Tap(Popups + "MoviADConfirm(Clone)/Btn_Yes");
		Assert.False(Exists(Popups + "MoviADConfirm(Clone)"));
		Assert.False(room.bNowFeverFlg);
		Assert.False(Exists(Room + "FeaverTimeRemain(Clone)"));
		Assert.False(room.bPopUpFlg);
		NoExceptions();
	}

	// ---- the level-up share and the mission notice ---------------------------------------------------

	[Fact]
	public void SharingALevelUpPays100CoinsAsItsNoticeSays()
	{
		Save(3, 30);
		SM_MyRoom room = Open();
		int coins = Coins;
		ShareSheet.Shared.Clear();
		// Opens the share offer directly, without a level-up.
		room.ctrlPopUpLvUpSNS(true);
		Player.Step();
		Tap(Popups + "LvUpSNS(Clone)/Btn_Share");
		Assert.Equal("myroom_share-02.jpg", ShareSheet.Shared.Single().image);
		Assert.Equal(coins + 100, Coins);
		// Sharing at level 3 saves 2 under that level's key and pays 100 coins, as the notice
		// says.
		Assert.Equal(2, PlayerPrefs.GetInt("MyRoom_LvUpAfterSNS_3"));
		Assert.False(Exists(Popups + "LvUpSNS(Clone)"));
		Assert.Equal("お知らせ", Text(Popups + "SharePresentGet(Clone)/Label_Index"));
		Assert.Equal("コインを100枚もらいました。", Text(Popups + "SharePresentGet(Clone)/Label_Main"));
		Tap(Popups + "SharePresentGet(Clone)/Btn_Close");
		Assert.False(Exists(Popups + "SharePresentGet(Clone)"));
		NoExceptions();
	}

	[Fact]
	public void ReachingTheMissionsPointsWithoutALevelUpShowsTheMissionNotice()
	{
		Save(4, 29, food1: 1);
		PlayerPrefs.SetString("Game.StageMission", "1000000000");
		// The stage data is reloaded so that it reads the mission string just saved.
		AppManager.instance.InitStageDataManager();
		SM_MyRoom room = Open();
		// The next mission needs 30 points. 29 + 1 reaches it, while level 5 needs 70, so no
		// level-up comes.
		Assert.Equal("30", room.uilNextMissionPt.text);
		Assert.True(room.goMissionObj.activeSelf);
		Feed(room.listFoodAppear[0]);
		Assert.Equal(4, Level);
		Assert.Equal(1, Played("get"));
		// The notice opens a frame after the meal.
		Player.Step();
		Assert.Equal("ミッションに必要なポイントに届きました。", Text(Popups + "MissionLvArrival(Clone)/Label_Main"));
		Tap(Popups + "MissionLvArrival(Clone)/Btn_Close");
		Assert.False(Exists(Popups + "MissionLvArrival(Clone)"));
		Assert.False(room.bPopUpFlg);
		// Story prefabs are registered before the status mission tap, which opens the mission
		// popup.
		Prefabs.RegisterStory();
		Tap("UI Root/TopObj/Status/Mission");
		Assert.NotNull(UnityEngine.Object.FindObjectOfType<PopUp_Mission>());
		NoExceptions();
	}
}
