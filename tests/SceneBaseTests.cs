// The scene base and the game's helpers: MainSceneManager's prefab placement and its ticket/day check
// against the local time server, the save's digit strings, and the weighted draw.
using System;
using System.Collections.Generic;
using Stopwatch = System.Diagnostics.Stopwatch;
using System.Threading;
using UnityEngine;
using Xunit;

public class SceneBaseTests : World
{
	readonly MainSceneManager sm;

	public SceneBaseTests()
	{
		new GameObject("PPManager").AddComponent<PPManager>();
		sm = new GameObject("SceneManager") { tag = "SceneManager" }.AddComponent<MainSceneManager>();
		sm.goUIRootObj = new GameObject("UI Root");
		sm.goTopObj = Anchor("Top");
		sm.goMiddleObj = Anchor("Middle");
		sm.goBottomObj = Anchor("Bottom");
	}

	GameObject Anchor(string name)
	{
		var go = new GameObject(name) { tag = name };
		go.transform.SetParent(sm.goUIRootObj.transform, false);
		return go;
	}

	[Fact]
	public void InstantiateObjHangsTheResourcesPrefabUnderTheAnchorInstPosNames()
	{
		Resources.RegisterPrefab("Common/OverRay", () =>
		{
			var go = new GameObject("OverRay", typeof(UISprite));
			go.transform.localPosition = new Vector3(0f, 40f, 0f);
			go.transform.localScale = new Vector3(2f, 2f, 1f);
			return go;
		});

		var placed = new Dictionary<InstPos, GameObject>();
		foreach (InstPos pos in new[] { InstPos.UIRoot, InstPos.Top, InstPos.Middle, InstPos.Bottom })
		{
			GameObject go = null;
			sm.InstantiateObj("Common/OverRay", pos, ref go);
			placed[pos] = go;
		}
		Assert.Same(sm.goUIRootObj.transform, placed[InstPos.UIRoot].transform.parent);
		Assert.Same(sm.goTopObj.transform, placed[InstPos.Top].transform.parent);
		Assert.Same(sm.goMiddleObj.transform, placed[InstPos.Middle].transform.parent);
		Assert.Same(sm.goBottomObj.transform, placed[InstPos.Bottom].transform.parent);
		// a copy of the prefab at its own position, at scale one; the prefab itself stays out of the scene
		Assert.Equal("OverRay(Clone)", placed[InstPos.Top].name);
		Assert.NotNull(placed[InstPos.Top].GetComponent<UISprite>());
		Assert.Equal(new Vector3(0f, 40f, 0f), placed[InstPos.Top].transform.localPosition);
		Assert.Equal(Vector3.one, placed[InstPos.Top].transform.localScale);

		GameObject atPos = null;
		sm.InstantiateObj("Common/OverRay", InstPos.Bottom, ref atPos, new Vector3(0f, -324f, 0f));
		Assert.Equal(new Vector3(0f, -324f, 0f), atPos.transform.localPosition);
		sm.InstantiateObj("Common/OverRay", InstPos.Middle);
		Assert.Equal(2, sm.goMiddleObj.transform.childCount);
		Assert.Equal(6, GameObject.FindObjectsOfType<UISprite>().Length);
	}

	// ---- the ticket / day check (CheckTicket) against the local time server ----

	/// <summary>The time server stand-in, the time manager that asks it, and the saved state of a player
	/// who installed days ago (at noon) and whose last ticket payment time is the latest 5:00 gone by.</summary>
	(Servers.NtpServer server, HotelTimeManager time, DateTime payDate) TimeServerAndAPlayerDueTheirTickets()
	{
		var server = Servers.NtpServer.Start();
		NtpTimeManager.NtpHost = server.Host;
		NtpTimeManager.NtpPort = server.Port;
		GlobalData.stSessionTicketPayDate = string.Empty;
		var time = new GameObject("HotelTimeManager").AddComponent<HotelTimeManager>();

		DateTime now = DateTime.Now;
		DateTime pay = now.Date.AddHours(5);
		if (now < pay) pay = pay.AddDays(-1);
		PlayerPrefs.SetString("Ntp.iFirstInstallTimer", now.Date.AddDays(-3).AddHours(12).ToString());
		PlayerPrefs.SetInt("Ntp.iBeforeDay", pay.AddDays(-1).Day);
		PlayerPrefs.SetString("Ntp.iTicketPayData", pay.ToString());
		PlayerPrefs.SetInt("Ntp.iLoginBonusDay", 2);
		return (server, time, pay);
	}

	/// <summary>Runs CheckTicket until the time server has answered (real time: the answer comes over UDP).</summary>
	void CheckTicketAndWait(HotelTimeManager time)
	{
		sm.CheckTicket();
		var clock = Stopwatch.StartNew();
		while (!time.GetDataComplete && clock.ElapsedMilliseconds < 10000)
		{
			Player.Step();
			Thread.Sleep(1);
		}
		Assert.True(time.GetDataComplete, "the time server did not answer");
		Player.Step();
	}

	[Fact]
	public void CheckTicketPastThePaymentTimeGivesTheDaysBonusOnceAndASameDayCheckNothing()
	{
		var (server, time, pay) = TimeServerAndAPlayerDueTheirTickets();
		using (server)
		{
			CheckTicketAndWait(time);
			// the day's login bonus (Home turns the flag into the free tickets), the next day of the run,
			// and the next payment time, a day on
			Assert.Equal(1, PlayerPrefs.GetInt("Ntp.bIsGetLoginBonus"));
			Assert.Equal(3, PlayerPrefs.GetInt("Ntp.iLoginBonusDay"));
			Assert.Equal(pay.AddDays(1).ToString(), PlayerPrefs.GetString("Ntp.iTicketPayData"));
			Assert.Equal(pay.AddDays(1).ToString(), GlobalData.stSessionTicketPayDate);

			// Home has given the bonus; the same day's next check hands out nothing and opens no dialog
			PlayerPrefs.SetInt("Ntp.bIsGetLoginBonus", 0);
			CheckTicketAndWait(time);
			Assert.Equal(0, PlayerPrefs.GetInt("Ntp.bIsGetLoginBonus"));
			Assert.Equal(3, PlayerPrefs.GetInt("Ntp.iLoginBonusDay"));
			Assert.Equal(pay.AddDays(1).ToString(), PlayerPrefs.GetString("Ntp.iTicketPayData"));
			Assert.Equal(0, sm.goUIRootObj.GetComponentsInChildren<ReturnTitleViewController>(true).Length);
			Assert.Empty(Exceptions());
		}
	}

	[Fact]
	public void CheckTicketThatFindsTheDayChangedSinceTheTitleOpensTheReturnToTitleDialog()
	{
		var (server, time, pay) = TimeServerAndAPlayerDueTheirTickets();
		using (server)
		{
			new GameObject("AppManager").AddComponent<AppManager>().enabled = false;	// the CSV loader the dialog reads its text with
			Resources.RegisterPrefab("PopUpView/ReturnTitleDialog", () =>
			{
				var go = new GameObject("ReturnTitleDialog");
				var popup = new GameObject("Sprite_Popup");
				popup.transform.SetParent(go.transform, false);
				TweenScale grow = popup.AddComponent<TweenScale>();
				grow.from = Vector3.zero;
				grow.duration = 0.3f;
				foreach (string path in new[] { "confirmData/confirm_Title", "confirmData/confirm_Info", "Attention" })
				{
					Transform parent = popup.transform;
					foreach (string name in path.Split('/'))
					{
						Transform t = parent.Find(name) ?? new GameObject(name).transform;
						t.SetParent(parent, false);
						parent = t;
					}
					parent.gameObject.AddComponent<UILabel>();
				}
				go.AddComponent<ReturnTitleViewController>();
				return go;
			});
			// the title fixed this play's day before the payment time went by
			GlobalData.stSessionTicketPayDate = pay.ToString();

			CheckTicketAndWait(time);
			ReturnTitleViewController dialog = sm.goUIRootObj.GetComponentInChildren<ReturnTitleViewController>();
			Assert.NotNull(dialog);
			Assert.Equal("タイトルに戻りますか？", dialog.transform.Find("Sprite_Popup/confirmData/confirm_Info").GetComponent<UILabel>().text);
			Transform shown = dialog.transform.Find("Sprite_Popup");
			Assert.True(shown.localScale.x < 0.5f);
			Player.Run(0.5f);
			Assert.Equal(Vector3.one, shown.localScale);
			Assert.Equal(1, PlayerPrefs.GetInt("Ntp.bIsGetLoginBonus"));
			Assert.Empty(Exceptions());
		}
	}

	// ---- the save's digit strings and the weighted draw ----

	[Fact]
	public void AnEndingStageMarksItsTitleAnimationDigitAndTheEighthMarksTheTrueEnd()
	{
		StageDataManager stages = new GameObject("StageDataManager").AddComponent<StageDataManager>();
		PlayerPrefs.SetString("Title.Animation", "000000000");

		stages.Save_TitleAnimation1PlayerPrefs("2_19");
		Assert.Equal("010000000", PlayerPrefs.GetString("Title.Animation"));
		stages.Save_TitleAnimation1PlayerPrefs("2_19");
		stages.Save_TitleAnimation1PlayerPrefs("6_1");		// not an ending
		Assert.Equal("010000000", PlayerPrefs.GetString("Title.Animation"));

		PlayerPrefs.SetString("Title.Animation", "011111110");
		stages.Save_TitleAnimation1PlayerPrefs("1_5");
		Assert.Equal("111111111", PlayerPrefs.GetString("Title.Animation"));
	}

	[Fact]
	public void WeightedRandomDrawsEachEntryInProportionToItsWeightAndNeverAZeroOne()
	{
		var table = new Dictionary<int, int> { { 0, 60 }, { 1, 0 }, { 2, 30 }, { 3, 10 } };
		var counts = new int[4];
		for (int i = 0; i < 10000; i++)
		{
			KeyValuePair<int, int> drawn = WeightedRandom.GetWeightedRandom(table);
			Assert.Equal(table[drawn.Key], drawn.Value);
			counts[drawn.Key]++;
		}
		Assert.Equal(0, counts[1]);
		Assert.InRange(counts[0], 5800, 6200);
		Assert.InRange(counts[2], 2800, 3200);
		Assert.InRange(counts[3], 850, 1150);
	}
}
