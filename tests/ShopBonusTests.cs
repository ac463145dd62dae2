// The paid shop and the store, the time server's day change, the daily gacha, the login, video and
// seasonal bonuses, the present missions, the chapter-clear share and the early-clear challenge: each
// job driven from its entry through the real scene managers, popups and app managers on the stand-in
// engine, with the local time server standing in for the NTP server and the store answering unpaid
// unless a test switches it to paid.
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.SceneManagement;
using Store;
using Xunit;
using static Build;
using static EndingsGalleryScenes;

/// <summary>
/// xUnit builds a new instance for each test, so the constructor below runs before every test and
/// Dispose after it. Tests share only static state: the player prefs, the store switches, the share
/// sheet and the managers' instances, which is why the constructor and Dispose reset the parts that
/// would leak.
/// </summary>
public class ShopBonusTests : World
{
	readonly Servers.NtpServer ntp;

	public ShopBonusTests()
	{
		// Each test gets its own time server; the time test checks its Answered count to prove the
		// day came from this server and not from the local clock.
		ntp = StartTimeServer();
		// The session pay date is static and outlives a test. A stale value left by an earlier
		// test could make the first day check of this one open the return-to-title dialog instead
		// of handing out the day's bonus.
		GlobalData.stSessionTicketPayDate = string.Empty;
		// Tests read the share sheet with Single(), so it must start empty; one leftover share
		// would make that call throw.
		ShareSheet.Shared.Clear();
		// Registers the title and home scenes so Load("Home") works and the gacha refresh can end
		// with ActiveScene == "Title".
		TitleHomeScenes.Register();
	}

	public override void Dispose()
	{
		// Paid is static: a test that switches the store to paid would otherwise leave later tests
		// buying for real.
		AppStore.Paid = false;
		// The unpaid shop test asserts the exact request list, so requests from earlier tests must
		// not remain.
		AppStore.Requests.Clear();
		base.Dispose();
	}

	static void Load(string scene)
	{
		// Loads synchronously; the single step afterwards lets the new scene's objects run their
		// first frame before any lookup.
		SceneManager.LoadNow(scene);
		Player.Step();
		// Only the home scene needs a longer wait, because its UI is not ready after one frame.
		if (scene == "Home") WaitForHome();
	}

	/// <summary>Asks the time server for the day, as the title does, and waits for the answer.</summary>
	static void SyncDay()
	{
		// Sends the request over UDP; the result arrives asynchronously, so GetDataComplete is
		// false until the server answers.
		HotelTimeManager.instance.SyncDate();
		// WaitWithServer returns false if the answer never comes, which fails the test here rather
		// than in a later, less obvious assertion.
		Assert.True(WaitWithServer(() => HotelTimeManager.instance.GetDataComplete));
	}

	/// <summary>Makes the next sync a new day that follows the last one (the ticket pay time has passed).</summary>
	static void NextDay() => PlayerPrefs.SetString("Ntp.iTicketPayData", DateTime.Now.AddHours(-1).ToString());

	/// <summary>
	/// The current coin total as the coin manager reports it, which also drives the header's coin
	/// label.
	/// </summary>
	static int Coins => AppManager.instance.GC_CoinManager.GetCoinQty();
	/// <summary>
	/// Three counts. In these tests index 0 holds the free tickets the login refills (2 becomes 5),
	/// and index 1 holds the bonus tickets that rewards add and the header shows as "+n".
	/// </summary>
	static int[] Tickets => AppManager.instance.GC_TicketManager.GetTicketQty();
	/// <summary>
	/// The gacha's third prize kind is read straight from this pref, so a draw that pays it shows
	/// up here and not in coins or tickets.
	/// </summary>
	static int Bells => PlayerPrefs.GetInt("MyRoom_HaveItemNo");

	// ---- the store and the time server ----------------------------------------------------

	[Fact]
	public void AnUnpaidStoreGrantsNothingAndAPaidPurchaseGrantsItsProductOnce()
	{
		// Failure codes and successful purchase events are collected in order, so each step can
		// check exactly what the store reported.
		var failures = new System.Collections.Generic.List<IAPErrorCallBack>();
		var bought = new System.Collections.Generic.List<string>();
		PurchaseManager.Instance.FailureCallbacks = failures.Add;
		PurchaseManager.Instance.AddEventCallback((id, price, currency, transaction) => bought.Add(id + " " + price + " " + currency));

		// Unpaid store: the purchase fails with one PURCHASE_FAILED code, the ticket counts at
		// indexes 1 and 2 stay zero, no purchase event fires, and the used-a-product flag stays
		// unset.
		PurchaseManager.Instance.BuyProductID("tasohote_storyticket_5_tc");
		Assert.Equal(new[] { IAPErrorCallBack.PURCHASE_FAILED }, failures);
		Assert.Equal(new[] { 0, 0 }, Tickets.Skip(1));
		Assert.Empty(bought);
		Assert.Equal(0, PlayerPrefs.GetInt("Purchased.Usedaproduct"));

		// From here the store answers paid, until Dispose resets it.
		AppStore.Paid = true;
		PurchaseManager.Instance.BuyProductID("tasohote_storyticket_5_tc");
		Assert.Equal(5, PlayerPrefs.GetInt("Ticket.Purchase"));
		// The event carries the id, the store's price and its currency joined by spaces, so a
		// 5-ticket pack reads as "… 600 JPY".
		Assert.Equal(new[] { "tasohote_storyticket_5_tc 600 JPY" }, bought);
		Assert.Equal(1, PlayerPrefs.GetInt("Purchased.Usedaproduct"));

		// the special set holds the special story, the raising power and the answers
		PurchaseManager.Instance.BuyProductID("tasohote_specialset_tc");
		// One product sets four separate purchase flags; each is checked so that a missing one
		// fails the test.
		Assert.Equal(new[] { 1, 1, 1, 1 }, new[] { "SpecialSet", "SpecialStory", "IkuseiPower", "SeeAnswer" }.Select(k => PlayerPrefs.GetInt("Purchased." + k)));

		// offline the store reports the network
		Application.internetReachability = NetworkReachability.NotReachable;
		PurchaseManager.Instance.BuyProductID("tasohote_coin_1_tc");
		Assert.Equal(IAPErrorCallBack.NET_FLAT, failures.Last());
		Assert.Equal(5, PlayerPrefs.GetInt("Ticket.Purchase"));
		Assert.Equal(0, Coins);
	}

	[Fact]
	public void EachTicketAndCoinProductGrantsTheNumberTheShopListsItWith()
	{
		AppStore.Paid = true;
		// Skip(1) drops the header row. Each remaining row is split on commas, with no quoting, so
		// a field that contains a comma would shift the columns.
		string[] rows = File.ReadAllLines(Path.Combine(Resources.Folder, "Csv/JP/PaidShop.csv")).Skip(1).ToArray();
		// Column 0 picks the kind: "1" rows are ticket products and "2" rows are coin products;
		// every other row is ignored.
		foreach (string[] row in rows.Select(r => r.Split(',')).Where(r => r[0] == "1" || r[0] == "2"))
		{
			// The first run of digits in column 3 is the listed amount, so text like "コイン 100枚"
			// lists 100.
			int listed = int.Parse(Regex.Match(row[3], @"\d+").Value);
			// The purchase is measured as the change in the kind's purchased total, so grants from
			// earlier rows in the loop do not matter.
			int before = row[0] == "1" ? PlayerPrefs.GetInt("Ticket.Purchase") : AppManager.instance.GC_CoinManager.GetCoinQty_Purchase();
			PurchaseManager.Instance.BuyProductID(row[1]);
			int after = row[0] == "1" ? PlayerPrefs.GetInt("Ticket.Purchase") : AppManager.instance.GC_CoinManager.GetCoinQty_Purchase();
			// A product that grants nothing gives a change of 0, and the message names its id
			// along with both numbers.
			Assert.True(listed == after - before, row[1] + ": listed " + listed + ", granted " + (after - before));
		}
	}

	[Fact]
	public void TheTimeComesFromTheLocalServerAndTheLoginBonusTurnsOnOnceADay()
	{
		SyncDay();
		// Answered >= 1 proves the request reached this server; the next check proves the server's
		// time is within a minute of the machine's.
		Assert.True(ntp.Answered >= 1);
		Assert.True(Math.Abs((HotelTimeManager.instance.DateTime - DateTime.Now).TotalMinutes) < 1);
		// First sync on a fresh save: the login bonus is due and the streak starts at day 1.
		Assert.Equal((1, 1), (PlayerPrefs.GetInt("Ntp.bIsGetLoginBonus"), PlayerPrefs.GetInt("Ntp.iLoginBonusDay")));
		// The campaign calendar and the video bonus also start at day 1 with their flag set.
		Assert.Equal((1, 1, 1), (PlayerPrefs.GetInt("Ntp.iCampaignDay"), PlayerPrefs.GetInt("Ntp.bIsGetAdsLoginBonus"), PlayerPrefs.GetInt("Ntp.iLoginBonusAdsDay")));

		// taken; the same day does not give it again
		PlayerPrefs.SetInt("Ntp.bIsGetLoginBonus", 0);
		SyncDay();
		// Same day: the flag the test cleared stays 0 and the streak does not move.
		Assert.Equal((0, 1), (PlayerPrefs.GetInt("Ntp.bIsGetLoginBonus"), PlayerPrefs.GetInt("Ntp.iLoginBonusDay")));

		// the next day: on again, the streak goes on
		NextDay();
		SyncDay();
		// NextDay put the pay time an hour back, so this sync counts as a new day: the flag is set
		// again, and the streak and the campaign day each go from 1 to 2.
		Assert.Equal((1, 2), (PlayerPrefs.GetInt("Ntp.bIsGetLoginBonus"), PlayerPrefs.GetInt("Ntp.iLoginBonusDay")));
		Assert.Equal(2, PlayerPrefs.GetInt("Ntp.iCampaignDay"));
		Assert.Empty(Exceptions());
	}

	// ---- the paid shop ----------------------------------------------------------------------

	const string Shop = "UI Root/PopUp_PaidShop/";
	const string ShopView = Shop + "PopUpBase/ShopView/";
	const string Confirm = Shop + "PopUp_ShopConfirm/PopUpBase/";

	/// <summary>
	/// Transform enumerates its children in hierarchy order, so the cells come back in the order
	/// the shop lists them. transform.Find also reaches inactive tabs, but GameObject.Find on
	/// ShopView needs the shop to be open.
	/// </summary>
	static GameObject[] Cells(string tab) => GameObject.Find(ShopView).transform.Find(tab + "/Scroll/Grid").Cast<Transform>().Select(t => t.gameObject).ToArray();
	/// <summary>
	/// GameObject.Find only returns active objects, so this lists the tabs whose list is currently
	/// visible.
	/// </summary>
	static string[] Shown() => new[] { "Ticket", "Coin", "Other" }.Where(list => GameObject.Find(ShopView + list) != null).ToArray();
	static string[] Titles(string tab) => Cells(tab).Select(c => c.transform.Find("Label_Title").GetComponent<UILabel>().text).ToArray();
	/// <summary>
	/// Single throws if no cell, or more than one cell, carries the title, which catches duplicate
	/// rows.
	/// </summary>
	static GameObject Cell(string tab, string title) => Cells(tab).Single(c => c.transform.Find("Label_Title").GetComponent<UILabel>().text == title);

	static void Buy(string tab, string title)
	{
		// Switches to the tab first, so the cell's buy button is active when the tap is sent.
		Tap(ShopView + "Tab_" + tab);
		// UICamera.Tap returns false when the button cannot take the tap; the message names the
		// product.
		Assert.True(UICamera.Tap(Cell(tab, title).transform.Find("ButtonBuy").gameObject), title + " cannot be bought");
		// One frame lets the purchase result and the header refresh run.
		Player.Step();
	}

	/// <summary>Opens the shop from the header and accepts the terms, once the time is known.</summary>
	void OpenShop()
	{
		SyncDay();
		PlayerPrefs.SetInt("Ntp.bIsGetLoginBonus", 0);		// the day's calendar was seen
		Load("Home");
		Tap("UI Root/TopObj/Common_header/button_header_shop");
		// On a first visit the terms confirmation opens instead of the shop, and the shop's base
		// is not there yet.
		Assert.Null(GameObject.Find(Shop + "PopUpBase"));
		// Yes without the checkbox ticked leaves the confirmation open.
		Tap(Confirm + "Btn_Yes");
		Assert.NotNull(GameObject.Find(Confirm));
		Tap(Confirm + "CheckBox");
		Tap(Confirm + "Btn_Yes");
		// The shop shows a loading view until the store's prices arrive; the wait ends when that
		// view has gone and the lists are shown.
		Assert.True(WaitWithServer(() => GameObject.Find(Shop + "LoadingView") == null && GameObject.Find(ShopView) != null));
		// Half a second of play before the test reads the lists.
		Player.Run(0.5f);
	}

	[Fact]
	public void TheShopListsItsTabsWithPricesAndBuysOnlyWhenThePurchaseIsPaid()
	{
		// Installed four days ago at 14:00, so the five-day sale below ends tomorrow at 14:00.
		DateTime installed = DateTime.Now.Date.AddDays(-4).AddHours(14);
		PlayerPrefs.SetString("Ntp.iFirstInstallTimer", installed.ToString());
		OpenShop();
		// Accepting the terms is saved, so later visits skip the confirmation.
		Assert.True(PlayerPrefs.GetInt("Shop.iConfirmTerms") == 1);
		Assert.Equal(2, Played("button"));		// the header's shop button and the terms' yes
		// the ticket list alone, then each tab its own; every row with the store's price, the help only on the special rows
		Assert.Equal(new[] { "Ticket" }, Shown());
		// Nine ticket rows, the sale and beginner rows first.
		Assert.Equal(new[] { "チケット 期間限定", "チケット はじめて", "チケット 1枚", "チケット 5枚", "チケット 10枚", "チケット 20枚", "チケット 30枚", "チケット 50枚", "チケット 80枚" }, Titles("Ticket"));
		Tap(ShopView + "Tab_Coin");
		Assert.Equal(new[] { "Coin" }, Shown());
		// Nine coin rows, counted here before a purchase removes the time-sale row.
		Assert.Equal(9, Titles("Coin").Length);
		Tap(ShopView + "Tab_Other");
		Assert.Equal(new[] { "Other" }, Shown());
		Assert.Equal(new[] { "特典セット", "特別編", "育成パワー", "答えを見る" }, Titles("Other"));
		Tap(ShopView + "Tab_Ticket");
		Assert.Equal(new[] { "Ticket" }, Shown());
		Assert.Equal("¥120", Cell("Ticket", "チケット 1枚").transform.Find("ButtonBuy/Label_Price").GetComponent<UILabel>().text);
		Assert.Equal("¥1,100", Cell("Coin", "コイン 特大").transform.Find("ButtonBuy/Label_Price").GetComponent<UILabel>().text);
		GameObject[] rows = Cells("Ticket").Concat(Cells("Coin")).Concat(Cells("Other")).ToArray();
		// 22 = 9 ticket + 9 coin + 4 other rows; every row shows a store price in yen.
		Assert.Equal(22, rows.Count(c => c.transform.Find("ButtonBuy/Label_Price").GetComponent<UILabel>().text.StartsWith("¥")));
		Assert.Equal(new[] { "特典セット", "特別編" }, rows.Where(c => c.transform.Find("Helper").gameObject.activeSelf).Select(c => c.transform.Find("Label_Title").GetComponent<UILabel>().text));
		// the time sale ends five days after the first start, at the 24-hour clock's hour
		GameObject sale = Cell("Coin", "コイン 期間限定");
		Assert.Equal(installed.AddDays(5).ToString("yyyy/MM/dd") + " 14:00", sale.transform.Find("Label_Timer").GetComponent<UILabel>().text);
		Assert.Equal("shop_timesale", sale.transform.Find("Type").GetComponent<UISprite>().spriteName);
		Assert.Equal("shop_biginer", Cell("Coin", "コイン はじめて1").transform.Find("Type").GetComponent<UISprite>().spriteName);
		// While the shop is open the header's shop button is hidden, and GameObject.Find returns
		// null for it.
		Assert.Null(GameObject.Find("UI Root/TopObj/Common_header/button_header_shop"));

		// unpaid: nothing, and the header stays
		Buy("Coin", "コイン 小");
		// Exactly one request with the product's id reached the store, and the failure left no
		// loading view behind.
		Assert.Equal(new[] { "tasohote_coin_1_tc" }, AppStore.Requests);
		Assert.Null(GameObject.Find(Shop + "LoadingView"));
		Assert.Equal((0, "0"), (Coins, Text("UI Root/TopObj/Common_header/header_coin/Label_CoinCount")));

		// paid: the coins, the header, and the sale leaves the list
		AppStore.Paid = true;
		Buy("Coin", "コイン 期間限定");
		// The time-sale coins: 1000 coins, and the header label follows.
		Assert.Equal((1000, "1000"), (Coins, Text("UI Root/TopObj/Common_header/header_coin/Label_CoinCount")));
		// The limited-time flag becomes 1 on purchase; the expiry test below shows 2 for a sale
		// whose window has passed.
		Assert.Equal(1, PlayerPrefs.GetInt("Purchased.LimitedTimeCoin"));
		Assert.DoesNotContain("コイン 期間限定", Titles("Coin"));
		// Nine rows minus the sold sale gives 8.
		Assert.Equal(8, Titles("Coin").Length);
		Buy("Ticket", "チケット 5枚");
		Assert.Equal("+5", Text("UI Root/TopObj/Common_header/header_ticket/header_ticket_frame/Label_TicketCount"));

		// bought once: sold out
		Buy("Other", "特別編");
		GameObject story = Cell("Other", "特別編");
		// A once-only product keeps its row after the purchase, with the buy button hidden and the
		// sold-out mark shown.
		Assert.False(story.transform.Find("ButtonBuy").gameObject.activeSelf);
		Assert.True(story.transform.Find("SoldOut").gameObject.activeSelf);

		Tap(Shop + "PopUpBase/Btn_Close");
		Assert.Null(GameObject.Find(Shop));
		// With the shop closed the header button is back, with its time-sale badge, because the
		// ticket sale is still inside its five days.
		Assert.NotNull(GameObject.Find("UI Root/TopObj/Common_header/button_header_shop/home_timesale"));
		Assert.Empty(Exceptions());
	}

	[Fact]
	public void AfterFiveDaysTheSaleIsGoneAndOfflineTheShopOnlyShowsTheInternetPopup()
	{
		SyncDay();
		// Installed six days ago, so both five-day sales have ended.
		PlayerPrefs.SetString("Ntp.iFirstInstallTimer", DateTime.Now.Date.AddDays(-6).AddHours(12).ToString());
		PlayerPrefs.SetInt("Shop.iConfirmTerms", 1);
		// The first beginner coin pack is already bought, so the second one takes its place at the
		// top of the coin list.
		PlayerPrefs.SetInt("Purchased.BeginnerCoinA", 1);
		PlayerPrefs.SetInt("Ntp.bIsGetLoginBonus", 0);		// the day's calendar was seen
		Load("Home");
		Tap("UI Root/TopObj/Common_header/button_header_shop");
		Assert.True(WaitWithServer(() => GameObject.Find(ShopView) != null && GameObject.Find(Shop + "LoadingView") == null));
		// Opening the shop marks both ended sales with 2, the same flag a purchase sets to 1.
		Assert.Equal((2, 2), (PlayerPrefs.GetInt("Purchased.LimitedTimeTicker"), PlayerPrefs.GetInt("Purchased.LimitedTimeCoin")));
		Tap(Shop + "PopUpBase/Btn_Close");
		Tap("UI Root/TopObj/Common_header/button_header_shop");
		// The beginner pack and then the small pack lead the list, with no time-sale row before
		// them.
		Assert.Equal(new[] { "コイン はじめて2", "コイン 小" }, Titles("Coin").Take(2));
		Assert.DoesNotContain("チケット 期間限定", Titles("Ticket"));
		Tap(Shop + "PopUpBase/Btn_Close");
		// With no sale running, the header shows no time-sale badge.
		Assert.Null(GameObject.Find("UI Root/TopObj/Common_header/button_header_shop/home_timesale"));

		Application.internetReachability = NetworkReachability.NotReachable;
		Tap("UI Root/TopObj/Common_header/button_header_shop");
		// Offline the shop never opens; only the internet dialog appears.
		Assert.Null(GameObject.Find(Shop));
		Assert.Equal("通信できませんでした。\nもう一度お試しください。", Text("UI Root/CheckInternetDialog(Clone)/Sprite_Popup/confirmData/confirm_Info"));
		Assert.Empty(Exceptions());
	}

	// ---- the daily gacha --------------------------------------------------------------------

	const string HomeUI = "UI Root/MiddleObj/HomeAnimatio_UI/";
	const string Gacha = "UI Root/MiddleObj/GachaView/";
	const string Machine = Gacha + "GachaMainView/";
	const string Prize = Gacha + "GachaResultView/PopupResult/";

	/// <summary>Whether taps reach the scene (TapNG turns the camera off while an animation runs).</summary>
	static bool Tappable() => Find<UICamera>("UI Root/Camera").enabled;

	static void OpenGacha()
	{
		// The sync sets the day's login bonus, so the home scene plays its intro and then the
		// calendars.
		SyncDay();
		Load("Home");
		// the home's intro, whose end gives the day's login bonus; its calendars are closed first
		Assert.True(Player.RunUntil(() => GameObject.Find(Login) != null, 3f));
		Player.Run(2f);
		// The calendars close in this order: campaign, its result, then the video bonus. Each tap
		// needs the previous popup gone.
		Tap(Login + "Main/Sprite_BG_Campaign/Button_OK");
		Tap(Login + "Result/Button_OK");
		Tap(AdsLogin + "Main/Sprite_BG_AdsLogin/Button_OK");
		Tap(HomeUI + "ButtonS_1/button_gacha");
		Assert.True(WaitWithServer(() => GameObject.Find(Machine) != null && Tappable()));
	}

	[Fact]
	public void TheGachaGivesThreeDrawsAHalfDayTheSecondAndThirdAfterAVideoEachPayingThePrizeShown()
	{
		OpenGacha();
		Assert.Equal("gacha", AudioManager.instance.PlayBGMName);
		// The machine's sign follows the server's hour: before 12 it shows the morning sprite,
		// from 12 the afternoon one.
		Assert.Equal("gacha_pop" + (HotelTimeManager.instance.DateTime.Hour < 12 ? "am" : "pm"), Find<UISprite>(Machine + "AMPM").spriteName);
		for (int draw = 1; draw <= 3; draw++)
		{
			Assert.Equal("gacha_button_main", Find<UISprite>(Machine + "Button_Play").spriteName);
			// Snapshot of the three prize kinds before the draw, so the change can be attributed
			// to the draw alone.
			int[] before = { Coins, Tickets[1], Bells };
			Tap(Machine + "Button_Play");
			Assert.True(WaitWithServer(() => GameObject.Find(Prize) != null && Tappable()), "draw " + draw);
			int[] got = { Coins - before[0], Tickets[1] - before[1], Bells - before[2] };
			GameObject value = GameObject.Find(Prize + "Label_Value");
			// A draw pays at most one kind.
			Assert.True(got.Count(n => n != 0) <= 1);
			// The prize label shows the amount gained. When no label exists the draw paid nothing
			// and every change is 0. For example, a 50-coin prize gives changes {50, 0, 0}, whose
			// Max is 50 and matches a label of "50".
			Assert.Equal(value == null ? "0" : value.GetComponent<UILabel>().text, got.Max().ToString());
			Assert.Equal(Coins.ToString(), Text("UI Root/TopObj/Common_header/header_coin/Label_CoinCount"));
			if (draw < 3)
			{
				// The video button counts the draws left: two after the first draw, one after the
				// second.
				Assert.Equal(draw == 1 ? "gacha_twomore" : "gacha_onemore", Find<UISprite>(Prize + "Button_WatchAds/Sprite").spriteName);
				// Watching the video both closes the prize and unlocks the next draw, so two draws
				// take two videos.
				Tap(Prize + "Button_WatchAds");
				Assert.Null(GameObject.Find(Prize));
			}
			else
			{
				Assert.Null(GameObject.Find(Prize + "Button_WatchAds"));
				Tap(Prize + "Button_Close");
				// A second of play for the result to close before the machine's state is read.
				Player.Run(1f);
			}
		}
		Assert.Equal(2, TelvovoAdsManagerController.Instance.MoviesPlayed);
		// After the third draw the status waits for the next half day, the play button is gone and
		// the home no longer flags the gacha.
		Assert.Equal((int)GlobalData.GachaStatus.NextTime, PlayerPrefs.GetInt("Gacha.Status"));
		Assert.Null(GameObject.Find(Machine + "Button_Play"));
		Assert.False(HotelTimeManager.instance.isShowGacha);

		// the odds
		Tap(Machine + "Button_Info01");
		Assert.Equal("くじは午前と午後にそれぞれ3回ひけます。2回目と3回目は動画を見るとひけます。", Text(Machine + "PopUp_Info01/PopUpBase/Label/confirm_Info"));
		Tap(Machine + "PopUp_Info01/PopUpBase/Btn_Close");
		Tap(Machine + "Button_Info02");
		// Five odds labels, read in the order Label0 to Label4.
		Assert.Equal(new[] { "10", "1", "1", "50", "3" }, Enumerable.Range(0, 5).Select(i => Text(Machine + "PopUp_Info02/PopUpBase/Odds/Label" + i)));
		Tap(Machine + "PopUp_Info02/PopUpBase/Btn_Close");

		Tap(Machine + "Button_Close");
		// Closing plays out over two seconds; then the machine is gone and the home music is back.
		Player.Run(2f);
		Assert.Null(GameObject.Find(Machine));
		Assert.Equal("title", AudioManager.instance.PlayBGMName);
		Assert.Empty(Exceptions());
	}

	[Fact]
	public void AHalfDayPassedWhileTheGachaIsOpenRenewsItThroughTheTitle()
	{
		OpenGacha();
		// A last draw time a day back makes the next tap find the half day changed.
		PlayerPrefs.SetString("Gacha.LastTimeGacha", DateTime.Now.AddDays(-1).ToString());
		var before = (Coins, Tickets[1]);
		Tap(Machine + "Button_Play");
		Assert.True(WaitWithServer(() => GameObject.Find(Machine + "PopUp_GachaRefresh") != null));
		Assert.Equal("くじが新しくなりました。", Text(Machine + "PopUp_GachaRefresh/PopUpBase/Label/confirm_Info"));
		// The refresh pays nothing: coins and bonus tickets are unchanged.
		Assert.Equal(before, (Coins, Tickets[1]));
		Tap(Machine + "PopUp_GachaRefresh/PopUpBase/Btn_Yes");
		// Accepting the refresh returns to the title within three seconds, where the day is
		// fetched again.
		Assert.True(Player.RunUntil(() => ActiveScene == "Title", 3f));
		Assert.Empty(Exceptions());
	}

	// ---- the login, video and seasonal bonuses ----------------------------------------------

	const string Login = "UI Root/MiddleObj/LoginBonus/";
	const string AdsLogin = "UI Root/MiddleObj/AdsLoginBonus/";
	const string Seasonal = "UI Root/MiddleObj/ShogatsuBonus/";

	/// <summary>
	/// Looks the scene manager up by its tag on each use, so it always finds the current scene's
	/// instance after a reload.
	/// </summary>
	static SM_Home Home => GameObject.FindWithTag("SceneManager").GetComponent<SM_Home>();

	[Fact]
	public void OnceADayTheLoginCalendarGivesTheDaysRewardAndRefillsTheFreeTickets()
	{
		// A campaign day of -1 keeps the first sync from starting the campaign, so this test sees
		// the login calendar.
		PlayerPrefs.SetInt("Ntp.iCampaignDay", -1);
		SyncDay();
		// Day 3 plus the new day below makes this sync's reward the day-4 one.
		PlayerPrefs.SetInt("Ntp.iLoginBonusDay", 3);
		NextDay();
		SyncDay();
		// Two free tickets left, so the refill to 5 is visible.
		PlayerPrefs.SetInt("Ticket.Free", 2);
		Load("Home");

		// At the end of the animation the reward is paid at once: the flag is cleared, free
		// tickets go from 2 to 5, and one bonus ticket and 100 coins are added.
		Home.OnHomeAnimationFinish();		// the home animation's end (its UnityEvent)
		Assert.Equal(0, PlayerPrefs.GetInt("Ntp.bIsGetLoginBonus"));
		Assert.Equal((5, 1, 100), (Tickets[0], Tickets[1], Coins));
		Assert.Equal("ログインボーナス", Text(Login + "Main/Sprite_BG_Login/Label_Title"));
		Transform days = GameObject.Find(Login + "Main/Sprite_BG_Login/Days").transform;
		bool Stamped(int day) => days.Find("Day" + day + "/LoginBonusCell/Sprite_Get").gameObject.activeSelf;
		// Days 1 to 3 are already stamped; day 4 gets its stamp through the animation that runs
		// next.
		Assert.Equal(new[] { true, true, true, false, false }, Enumerable.Range(1, 5).Select(Stamped));
		Assert.Equal("loginbornus4", Find<UISprite>(Login + "Main/Sprite_BG_Login/Days/Day4").spriteName);
		// A second and a half of play for the stamp, which plays the pin sound once.
		Player.Run(1.5f);
		Assert.True(Stamped(4));
		Assert.Equal(1, Played("pin"));

		Tap(Login + "Main/Sprite_BG_Login/Button_OK");
		Assert.Equal("4日目\nコイン100枚とチケット1枚", Text(Login + "Result/Sprite_BG/Label_Detail"));
		Assert.Equal(("+1", "100"), (Text("UI Root/TopObj/Common_header/header_ticket/header_ticket_frame/Label_TicketCount"), Text("UI Root/TopObj/Common_header/header_coin/Label_CoinCount")));
		Tap(Login + "Result/Button_OK");
		Assert.Null(GameObject.Find(Login));
		// Closing the login result opens the video bonus calendar.
		Assert.NotNull(GameObject.Find(AdsLogin));		// then the video bonus

		// a second visit the same day: nothing more
		Load("Home");
		Home.OnHomeAnimationFinish();
		// A same-day visit only waits for the home's ray block to lift; no calendar opens and no
		// counts change.
		Assert.True(WaitWithServer(() => GameObject.Find("UI Root/MiddleObj/HomeRayBlock") == null));
		Assert.Null(GameObject.Find(Login));
		Assert.Equal((5, 1, 100), (Tickets[0], Tickets[1], Coins));
		Assert.Empty(Exceptions());
	}

	[Fact]
	public void TheCampaignCalendarRunsItsSevenDaysThenGivesWayToTheLoginCalendar()
	{
		SyncDay();
		// Day 6 plus a new day makes this sync the campaign's seventh and last day.
		PlayerPrefs.SetInt("Ntp.iCampaignDay", 6);
		NextDay();
		SyncDay();
		Load("Home");
		Home.OnHomeAnimationFinish();
		Assert.Equal("キャンペーン", Text(Login + "Main/Sprite_BG_Campaign/Label_Title"));
		Assert.Null(GameObject.Find(Login + "Main/Sprite_BG_Login"));
		// The campaign's last day pays 5 bonus tickets and sets the campaign day back to -1.
		Assert.Equal(5, Tickets[1]);
		Assert.Equal(-1, PlayerPrefs.GetInt("Ntp.iCampaignDay"));

		NextDay();
		SyncDay();
		// Once ended, the campaign stays at -1 on later days, and the login calendar takes its
		// place.
		Assert.Equal(-1, PlayerPrefs.GetInt("Ntp.iCampaignDay"));
		Load("Home");
		Home.OnHomeAnimationFinish();
		Assert.NotNull(GameObject.Find(Login + "Main/Sprite_BG_Login"));
		Assert.Empty(Exceptions());
	}

	[Fact]
	public void WatchingTheVideoGivesTodaysExtraRewardOnce()
	{
		SyncDay();
		PlayerPrefs.SetInt("Ntp.bIsGetLoginBonus", 0);		// the day's calendar was seen
		Load("Home");
		Tap("UI Root/BottomObj/Footer/buttonLeft/button_bonus");
		// The result's text is already set while that part is hidden; transform.Find reaches it
		// where GameObject.Find would not.
		Assert.Equal("動画視聴1日目\nコイン50枚", GameObject.Find(AdsLogin).transform.Find("Result/Sprite_BG/Label_Detail").GetComponent<UILabel>().text);
		// offline the video fails: OK still closes the calendar, and nothing is given
		Application.internetReachability = NetworkReachability.NotReachable;
		Tap(AdsLogin + "Main/Sprite_BG_AdsLogin/Button_Ads");
		Tap(AdsLogin + "Main/Sprite_BG_AdsLogin/Button_OK");
		Assert.Null(GameObject.Find(AdsLogin));
		// The failed video paid no coins and left the video bonus still due (flag 1).
		Assert.Equal((0, 1), (Coins, PlayerPrefs.GetInt("Ntp.bIsGetAdsLoginBonus")));
		Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		Tap("UI Root/BottomObj/Footer/buttonLeft/button_bonus");
		Tap(AdsLogin + "Main/Sprite_BG_AdsLogin/Button_Ads");
		Assert.Equal(1, TelvovoAdsManagerController.Instance.MoviesPlayed);
		// The reward, 50 coins, is paid as soon as the video ends, before the stamp or the result
		// is shown.
		Assert.Equal(50, Coins);
		Assert.Equal(0, PlayerPrefs.GetInt("Ntp.bIsGetAdsLoginBonus"));
		Assert.Null(GameObject.Find(AdsLogin + "Main/Sprite_BG_AdsLogin/Button_Ads"));
		Player.Run(1.5f);
		Tap(AdsLogin + "Main/Sprite_BG_AdsLogin/Button_OK");
		Tap(AdsLogin + "Result/Button_OK");
		Assert.Null(GameObject.Find(AdsLogin));
		// With the day's video bonus taken, the footer button loses its badge.
		Assert.Null(GameObject.Find("UI Root/BottomObj/Footer/buttonLeft/button_bonus/button_present_count"));

		Tap("UI Root/BottomObj/Footer/buttonLeft/button_bonus");
		Assert.NotNull(GameObject.Find(AdsLogin + "Main/Sprite_BG_AdsLogin/Label_Completed"));
		Assert.Null(GameObject.Find(AdsLogin + "Main/Sprite_BG_AdsLogin/Button_Ads"));
		Tap(AdsLogin + "Main/Sprite_BG_AdsLogin/Button_OK");
		Assert.Null(GameObject.Find(AdsLogin));
		// Reopening after completion plays no video and pays nothing.
		Assert.Equal((50, 1), (Coins, TelvovoAdsManagerController.Instance.MoviesPlayed));
		Assert.Empty(Exceptions());
	}

	[Fact]
	public void ASyncInsideTheEventsWindowStartsItsBannerWhichGivesItsRewardOnce()
	{
		SyncDay();
		// the time server's date, inside the window of CampaignPeriod, on a new day
		HotelTimeManager.instance.SaveCurrentDate(new DateTime(2027, 1, 1, 9, 0, 0));
		HotelTimeManager.instance.UserLogin(true, false);
		Assert.Equal(1, PlayerPrefs.GetInt("Campaign.CPDuringTheEvent"));
		PlayerPrefs.SetInt("Ntp.bIsGetLoginBonus", 0);		// the day's calendar was seen
		Load("Home");
		// The banner opens with a badge while its reward is unclaimed.
		Assert.NotNull(GameObject.Find("UI Root/MiddleObj/ShogatsuBonusBanner/button_present_count"));
		Assert.NotNull(GameObject.Find("UI Root/MiddleObj/whiteday_ikusei_txt"));
		Tap("UI Root/MiddleObj/ShogatsuBonusBanner");
		Assert.Equal("チケット3枚", GameObject.Find(Seasonal).transform.Find("Result/Sprite_BG/Label_Detail").GetComponent<UILabel>().text);
		Tap(Seasonal + "Main/Sprite_BG/Button");
		// The banner's reward, 3 bonus tickets, is paid on the tap.
		Assert.Equal(3, Tickets[1]);
		Tap(Seasonal + "Result/Button_Close");
		Assert.Null(GameObject.Find(Seasonal));
		Assert.Null(GameObject.Find("UI Root/MiddleObj/ShogatsuBonusBanner/button_present_count"));

		Tap("UI Root/MiddleObj/ShogatsuBonusBanner");
		Assert.Null(GameObject.Find(Seasonal + "Main/Sprite_BG/Button"));
		// Once claimed, the banner shows a button that cannot be tapped.
		Assert.NotNull(GameObject.Find(Seasonal + "Main/Sprite_BG/Button_NoTap"));
		Tap(Seasonal + "Main/Sprite_BG/Button_Close");
		NextDay();
		SyncDay();
		// A later day's sync leaves the claim flag at 2 (taken) and pays no second reward.
		Assert.Equal(2, PlayerPrefs.GetInt("Ntp.bIsGetWhiteDayAnd15kDLBonus"));
		Assert.Equal(3, Tickets[1]);

		// 16 January lies outside the window, so the home scene shows no banner.
		HotelTimeManager.instance.SaveCurrentDate(new DateTime(2027, 1, 16, 9, 0, 0));
		Load("Home");
		Assert.Null(GameObject.Find("UI Root/MiddleObj/ShogatsuBonusBanner"));
		Assert.Empty(Exceptions());
	}

	// ---- the present missions ---------------------------------------------------------------

	/// <summary>The player comes back to the game from another app (Unity tells every object).</summary>
	static void ResumeApp()
	{
		// Takes a fixed array of objects first, so handlers that create or destroy objects cannot
		// change the list during the loop. DontRequireReceiver lets objects without the handler
		// ignore the message.
		foreach (GameObject go in UnityEngine.Object.FindObjectsOfType<Transform>().Select(t => t.gameObject).ToArray())
			go.SendMessage("OnApplicationPause", false, SendMessageOptions.DontRequireReceiver);
		Player.Step();
	}

	[Fact]
	public void EachPresentMissionGivesItsRewardOnce()
	{
		const string Present = "UI Root/MiddleObj/PopUp_Present(Clone)/PopUpBase/";
		Load("Home");
		Tap(HomeUI + "ButtonS_1/button_present");
		Assert.Equal("プレゼント", Text(Present + "Label/confirm_Title"));

		// follow: the official page opens; the ticket comes when the player is back
		Tap(Present + "MainView/ButtonFollow");
		Assert.Equal("フォローするとチケットがもらえます。", Text(Present + "ConfirmInfo/Label"));
		Tap(Present + "ConfirmInfo/ButtonConfirm");
		// Follow opens the official page and pays nothing yet.
		Assert.Equal(new[] { SocialManager.OfficialSnsURL }, Application.OpenedURLs);
		// One digit per mission, follow first. The digit goes 0 → 1 when the page opens and 1 → 2
		// when the ticket is paid on return.
		Assert.Equal((0, "100"), (Tickets[1], PlayerPrefs.GetString("Common.PresentMission")));
		ResumeApp();
		Assert.Equal((1, "200"), (Tickets[1], PlayerPrefs.GetString("Common.PresentMission")));
		Assert.Equal("チケットを受け取りました。", Text(Present + "Result/LabelResult"));
		Tap(Present + "Btn_Close");
		// The badge counts the missions still open: two after follow.
		Assert.Equal("2", Text(HomeUI + "ButtonS_1/button_present/button_present_count/Label_Count"));

		// share: through the share sheet
		Tap(Present + "MainView/ButtonShare");
		Tap(Present + "ConfirmInfo/ButtonConfirm");
		Assert.Equal(SocialManager.ShareText, ShareSheet.Shared.Single().text);
		// Share pays on the spot: its digit goes straight to 2 and one more ticket is added.
		Assert.Equal((2, "220"), (Tickets[1], PlayerPrefs.GetString("Common.PresentMission")));
		Tap(Present + "Btn_Close");

		// the campaign item: tickets and coins
		Tap(Present + "MainView/ButtonCampaign");
		Tap(Present + "ConfirmInfo/ButtonConfirm");
		Assert.Equal("presentcampaign_3", Find<UISprite>(Present + "Result/Item").spriteName);
		// The campaign item pays 10 tickets and 1000 coins: 2 + 10 = 12 tickets, and all three
		// digits now read 2.
		Assert.Equal((12, 1000, "222"), (Tickets[1], Coins, PlayerPrefs.GetString("Common.PresentMission")));
		Tap(Present + "Btn_Close");

		// each once
		foreach (string mission in new[] { "Follow", "Share", "Campaign" })
		{
			Assert.NotNull(GameObject.Find(Present + "MainView/Sprite_" + mission + "Mark"));
			Tap(Present + "MainView/Button" + mission);
			// A finished mission shows its mark, and tapping it opens no confirmation.
			Assert.Null(GameObject.Find(Present + "ConfirmInfo"));
		}
		ResumeApp();
		// A second return to the app pays nothing more.
		Assert.Equal((12, 1000), (Tickets[1], Coins));
		Tap(Present + "Btn_Close");
		Assert.Null(GameObject.Find(Present));
		Assert.Null(GameObject.Find(HomeUI + "ButtonS_1/button_present/button_present_count"));
		Assert.Equal("+12", Text("UI Root/TopObj/Common_header/header_ticket/header_ticket_frame/Label_TicketCount"));
		Assert.Empty(Exceptions());
	}

	// ---- the chapter-clear share ------------------------------------------------------------

	const string SharePopup = "UI Root/MiddleObj/PopUp_StageCompSNSshare(Clone)/PopUpBase/";

	static void ClearChapter(string lastStage, string next)
	{
		// The chapter's last stage and the next stage tell the load scene which chapter was
		// cleared.
		PlayerPrefs.SetString("Playing.CompleteCsvName", lastStage);
		PlayerPrefs.SetString("Playing.NextCsvName", next);
		Load("LoadForGame");
	}

	[Fact]
	public void SharingAClearedChapterPays100CoinsOnce()
	{
		// The first clear of chapter 1 offers the share popup.
		ClearChapter("1_5", "2_0");
		Assert.Equal("第1章をシェアするとコインが100枚もらえます。", Text(SharePopup + "Common/confirm_Info"));
		Tap(SharePopup + "Common/Btn_Share");
		Assert.Equal("第1章を読み終えました。", ShareSheet.Shared.Single().text);
		Assert.Equal(100, Coins);
		// The first character of the share string belongs to chapter 1; 2 means its coins were
		// paid.
		Assert.Equal('2', PlayerPrefs.GetString("Common.StageCompSNSshare")[0]);
		Assert.Null(GameObject.Find(SharePopup + "Common/Btn_Share"));
		Assert.Equal("コインを100枚受け取りました。", Text(SharePopup + "Common/confirm_Comp"));
		Tap(SharePopup + "Btn_Close");
		Assert.Null(GameObject.Find(SharePopup));
		// Closing the share popup goes on to the ticket popup.
		Assert.True(WaitWithServer(() => GameObject.Find("UI Root/MiddleObj/PopUp_Ticket(Clone)") != null));

		ClearChapter("1_5", "2_0");
		// With the digit at 2, a second clear of the chapter shows no share popup.
		Assert.Null(GameObject.Find(SharePopup));
		Assert.Equal(100, Coins);
		Assert.Empty(Exceptions());
	}

	// ---- the early-clear challenge ----------------------------------------------------------

	const string EarlyPopup = "UI Root/MiddleObj/PopUp_EarlyClear(Clone)/PopUpBase/";
	const string Mini = "UI Root/MiddleObj/PopUp_EarlyClearMini(Clone)/PopUpBase/";

	static void StartStage(string stage) => StageDataManager.instance.MainStory_StartSetting(stage, 0);
	/// <summary>
	/// Gallery strings hold one character per still or profile, located through the app manager's
	/// index lookup. In these tests '1' means viewable only and '2' means fully open.
	/// </summary>
	static char Still(string still) => PlayerPrefs.GetString("Gallery.Still")[AppManager.instance.GetStillPrefsIndex(still)];
	static char Profile(string chara) => PlayerPrefs.GetString("Gallery.Profile")[AppManager.instance.GetProfilePrefsIndex(chara)];

	[Fact]
	public void AChapterClearedInTimeOpensItsStillAndProfileFully()
	{
		SyncDay();
		// Every chapter's share is marked as done, so the share popup does not come between the
		// clear and the early-clear popup.
		PlayerPrefs.SetString("Common.StageCompSNSshare", "22222222");
		StartStage("1_0");
		// One digit per chapter: starting chapter 1's first stage sets its digit to 1 and the
		// deadline to seven days on.
		Assert.Equal("10000000", PlayerPrefs.GetString("EarlyClearing.ChapterComp"));
		DateTime limit = DateTime.Parse(PlayerPrefs.GetString("EarlyClearing.TimeLimit"));
		Assert.True(Math.Abs((limit - DateTime.Now.AddDays(7)).TotalMinutes) < 1);

		PlayerPrefs.SetInt("Ntp.bIsGetLoginBonus", 0);		// the day's calendar was seen
		Load("Home");
		const string Panel = "UI Root/MiddleObj/EarlyClearBonus/";
		Assert.Equal("挑戦中の章：第1章", Text(Panel + "Label_NowStage"));
		Assert.Equal("期限：" + limit.ToString("MM/dd HH:mm"), Text(Panel + "Label_TimeLimit"));
		// A chapter that has not yet been cleared early fades its icon to 0.3 alpha.
		Assert.Equal(0.3f, Find<TweenAlpha>("UI Root/MiddleObj/EarlyClearIconList/Icon0").to);
		Tap(Panel + "Btn_Status");
		Assert.Equal("挑戦中の章：第1章", Text(EarlyPopup + "StatusBase/EarlyClear/Status_StageData1"));
		Assert.Equal("期限内です。", Text(EarlyPopup + "StatusBase/EarlyClear/Status_StageData2"));
		Assert.Equal("第1章\nスチルとプロフィール", Text(EarlyPopup + "StatusBase/EarlyClear/ClearList_Bonus"));
		Tap(EarlyPopup + "Btn_ClearList");
		Assert.Equal("第8章\nスチルとプロフィール", Text(EarlyPopup + "ClearListBase/EarlyClearLabelList/ClearList_Bonus_08"));
		Assert.Null(GameObject.Find(EarlyPopup + "StatusBase"));
		Tap(EarlyPopup + "Btn_Help");
		Assert.Equal("章をはじめると期限が決まります。", Text(EarlyPopup + "HelpBase/confirm_Info"));
		// The first close leaves the help and returns to the status view; the second closes the
		// popup.
		Tap(EarlyPopup + "Btn_Close");
		Assert.NotNull(GameObject.Find(EarlyPopup + "StatusBase"));
		Tap(EarlyPopup + "Btn_Close");
		Assert.Null(GameObject.Find(EarlyPopup));

		// the chapter's last stage, in time
		StartStage("1_5");
		// Starting the last stage before the deadline sets the digit to 3 and fully opens the
		// chapter's still and profile.
		Assert.Equal("30000000", PlayerPrefs.GetString("EarlyClearing.ChapterComp"));
		Assert.Equal(('2', '2'), (Still("still30"), Profile("Neko")));
		ClearChapter("1_5", "2_0");
		Assert.Equal("早解き達成", Text(Mini + "Label/confirm_Title"));
		Assert.Equal(("第1章のスチル", "第1章のプロフィール"), (Text(Mini + "Info01/Label_Bonus1"), Text(Mini + "Info01/Label_Bonus2")));
		Assert.Equal("still30", Find<UITexture>(Mini + "Info01/Still_earlystill").mainTexture.name);
		Assert.Equal("profile6", Find<UITexture>(Mini + "Info01/Profile1/profile1").mainTexture.name);
		Tap(Mini + "Btn_Close");
		Assert.Null(GameObject.Find(Mini));
		// Clearing a second time shows no early-clear popup.
		ClearChapter("1_5", "2_0");
		Assert.Null(GameObject.Find(Mini));

		Load("Home");
		Assert.NotNull(GameObject.Find("UI Root/MiddleObj/EarlyClearIconList/Icon0/earlycrear_crear"));
		// With no challenge running, the panel shows no current chapter.
		Assert.Equal("挑戦中の章：なし", Text(Panel + "Label_NowStage"));
		Assert.Empty(Exceptions());
	}

	[Fact]
	public void AChapterClearedLateOpensItsStillAndProfileOnlyForViewing()
	{
		SyncDay();
		StartStage("1_0");
		// A deadline a minute ago makes the challenge late.
		PlayerPrefs.SetString("EarlyClearing.TimeLimit", DateTime.Now.AddMinutes(-1).ToString());
		Load("Home");
		Assert.Equal("期限：期限切れ", Text("UI Root/MiddleObj/EarlyClearBonus/Label_TimeLimit"));

		StartStage("1_5");
		// Starting the last stage late sets the digit to 2, opens the still and profile for
		// viewing only, and clears the deadline.
		Assert.Equal("20000000", PlayerPrefs.GetString("EarlyClearing.ChapterComp"));
		Assert.Equal(('1', '1'), (Still("still30"), Profile("Neko")));
		Assert.Equal("", PlayerPrefs.GetString("EarlyClearing.TimeLimit"));
		ClearChapter("1_5", "2_0");
		// A late clear skips the early-clear popup; the share popup opens instead.
		Assert.Null(GameObject.Find(Mini));
		Assert.NotNull(GameObject.Find(SharePopup));
		Load("Home");
		// A chapter cleared late greys its icon to 150 out of 255.
		Assert.Equal(new Color32(150, 150, 150, 255), (Color32)Find<UISprite>("UI Root/MiddleObj/EarlyClearIconList/Icon0").color);
		Assert.Empty(Exceptions());
	}

	[Fact]
	public void Chapter2OpensInFullWhenItsLastStageIsClearedAfterThePlayerWentOnToChapter3InTime()
	{
		SyncDay();
		PlayerPrefs.SetString("EarlyClearing.ChapterComp", "20000000");
		StartStage("2_0");
		// Chapter 1 is already done (2), and starting chapter 2 begins its challenge (1).
		Assert.Equal("21000000", PlayerPrefs.GetString("EarlyClearing.ChapterComp"));

		// going on to 3_0 in time: chapter 2's challenge ends as a normal clear
		PlayerPrefs.SetString("Playing.CsvName", "");
		PlayerPrefs.SetString("Playing.NextCsvName", "3_0");
		PlayerPrefs.SetInt("Ntp.bIsGetLoginBonus", 0);		// the day's calendar was seen
		Load("Home");
		Tap(HomeUI + "ButtonS_1/button_start");
		Assert.True(WaitWithServer(() => GameObject.Find(Mini) != null));
		Assert.Equal("第2章の早解きは終わりました。\n第3章へ進みますか？", Text(Mini + "Info02/Label_Info"));
		Tap(Mini + "Info02/Btn_Next");
		Assert.NotNull(GameObject.Find("UI Root/MiddleObj/PopUp_Ticket(Clone)"));
		StartStage("3_0");
		// Going on to chapter 3 ends chapter 2's challenge as 2 and starts chapter 3's as 1;
		// chapter 2's still is open for viewing only.
		Assert.Equal("22100000", PlayerPrefs.GetString("EarlyClearing.ChapterComp"));
		Assert.Equal('1', Still("still31"));

		// chapter 2's last stage, read once 3_0 is open: the bonus in full
		PlayerPrefs.SetString("Stage03_Comp", "1" + PlayerPrefs.GetString("Stage03_Comp").Substring(1));
		StartStage("2_19");
		// Chapter 2's digit goes from 2 to 3, its still and both profiles open fully, and the
		// game-end chapter count reads 2.
		Assert.Equal("23100000", PlayerPrefs.GetString("EarlyClearing.ChapterComp"));
		Assert.Equal(('2', '2', '2'), (Still("still31"), Profile("manager"), Profile("Ando")));
		Assert.Equal(2, PlayerPrefs.GetInt("EarlyClearing.CompChapterGameEnd"));
		Assert.Empty(Exceptions());
	}
}
