// The data files: every table the jobs read, loaded through the game's own loaders, answers each
// key its readers ask, and every stage script keeps the rules StageBase plays it by.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using MyLibCSV;
using UnityEngine;
using Xunit;

public class DataTests : World
{
	// Grid tables (ExtendedMonoBehaviour.LoadCSV, row 0 skipped): the keys their readers look up in column 0 with
	// CSVMethod._GetTextData_Row (CsvData_Get of the popups and scenes, DialogViewManager.GetText, the managers) and
	// the columns they read. "key" reads column 1, "key:2,3" columns 2 and 3, '#' a column parsed as a number;
	// "{1-8}" / "{01-08}" stand for numbered keys, "{stage}" for every main stage.
	static readonly Dictionary<string, string> GridKeys = new Dictionary<string, string>
	{
		// LvUpSNS, MissionLvArrival, LvUpResult, SharePresentGet, MovieADConfirm, MyRoomItemShop, MyRoomGallery
		["MyRoom"] = "LvUpSNSIndex LvUpSNSText MissionLvArrivalIndex MissionLvArrivalMain GetCoinNum50 GetPresentCoinText50 GetTicketNum1 " +
			"GetPresentTicketText1 GetStillNum GetPresentStillText SharePresentGetCoin100 MovieADConfirmIndex MovieADConfirmMain ItemIndex " +
			"ItemInfo ItemBuyBtn ItemUse ItemHave ItemBuyNoChoice BuyComp Btn_Buy BuyPriceIndex Unit Alert_LackCoin Alert_MaxNoOver " +
			"MainTabName SecondTabName Lv{1-10}Name Lv{1-10}DetailInfo Help{1-5}Name Help{1-5}DetailInfo",
		["Inquiry"] = "InquiryTitle MainText CautionText MainBtn",
		["SpecialStory"] = "SpecialStoryTitle StoryTitle{1-8} Help_SpecialStoryIndex Help_SpecialStoryMain",	// SM_SpecialStory, Help_SpecialStoryCtrl
		["StaffRoll"] = "Staff",						// SM_TrueEnd, SM_AnotherEnd
		["OP"] = "op_{01-03}",
		["ComonData"] = "Game_ItemSelect",				// ItemSelect
		// AppQuitDialog, CheckInternetDialog, DownloadCheckDialog, ReturnTitleViewController (DialogViewManager)
		["DialogView"] = "confirm_Title confirm_Title_04 confirm_Info_01 confirm_Info_03 confirm_Info_04 confirm_Info_05 Attention_01",
		["Present"] = "Item{01-02}:1,2,3",				// PresentView
		["StageSelect"] = "ChapterTitle_{01-08}:1,2# Title_StageCount Popup_Yomikaesi_03",
		["ChapterTitle"] = "{1-8}_0:1,2 SS{0-8}:1,2 0_0:1,2",	// SM_ChapterTitle: a chapter's first stage, a side story, neither
		["StageNameList"] = "{stage}",					// StageDataManager.GetStageName
		["EarlyClearData"] = "EarlyClearChapter{01-08}:1,2# NoChallenge TimeLimitOver Text_CurrentStage Text_TimeLimit Gallery_Profile",
		["EarlyClearProfile"] = "EarlyClearChapter{01-08}",	// PopUp_ProfileOpen / PopUp_StillOpen, CsvNameList[1]
		["Gallery_Still"] = "op:1#,2,3,4# still{01-37}:1#,2,3,4# still99:1#,2,3,4#",	// AppManager (slot), GalleryStill
		["Gallery"] = "BGM_Confirn:1,2# Popup_FaceChange:2",	// GalleryBGM / GalleryStill, CsvNameList[1]
		["GalleryBGM"] = "MainText:2,3,4 MainText2:2,3,4 DefaultText:2,3,4 " +
			"title:1,2,3,4 title_full:1,2,3,4 bar:1,2,3,4 battle:1,2,3,4 kowai:1,2,3,4 kankan:1,2,3,4 mission_start:1,2,3,4 " +
			"gameover:1,2,3,4 gameover2:1,2,3,4 kanekono:1,2,3,4 endingT:1,2,3,4",
		["GalleryProfile"] = "Neko:1,2,3#,4# Atori:1,2,3#,4# manager:1,2,3#,4# Hotelman:1,2,3#,4# Ruri:1,2,3#,4# Ando:1,2,3#,4# " +
			"Osoto:1,2,3#,4# Kiriko:1,2,3#,4# Takahashi:1,2,3#,4# Nagai:1,2,3#,4# Kaneko:1,2,3#,4#",	// AppManager's profile tags
		["BackgroundData"] = "bg_gambler{1-3}:1,2 bg_couple1_4_14",	// the backgrounds the stage classes name
		// the popups' own tables (CsvNameList[0] named after the class)
		["PopUp_AppQuit"] = "confirm_Title confirm_Info_03",
		["PopUp_Smple"] = "confirm_Title confirm_Info_03",
		["PopUp_BGMOpen"] = "Popup_Title_BGM Popup_BGMInfo Popup_Contents_Open",
		["PopUp_BGMRock"] = "Popup_Title_BGM Popup_BGMInfo_Rock",
		["PopUp_CacheClear"] = "PopUp_CacheClear:1,2,3",
		["PopUp_ConfirmToHome"] = "ComfirmHomeTitle ComfirmHome",
		["PopUp_ContentsOpen"] = "Common_Title Open_Readback:2 Open_Profile:2 Open_Still:2 Open_BGM:2",
		["PopUp_DontEnoughCoin"] = "DontEnoughCoin:1,2",
		["PopUp_EarlyClear"] = "Status_Title Status_Info Status_StageData1 Status_StageData2 ClearList_Title ClearList_Bonus{01-08}:1,2 " +
			"Help_Title Help_Info Help_Info2 Help_still:1,2 Help_Gallery:1,2",
		["PopUp_EarlyClearMini"] = "Popup01_Title Popup01_Bonus{01-08}:1,2 Popup02_SkipChapter Popup02_Title Popup04_Title Popup04_Info",
		["PopUp_GachaRefresh"] = "Gacha_Refresh:1,2",
		["PopUp_Info01"] = "Gacha_Info01:1,2",
		["PopUp_Info02"] = "Gacha_Info02:1,2",
		["PopUp_Mission"] = "Mission_Challenge Mission_Attention Mission_Complete",
		["PopUp_OpeningConfirn"] = "Popup_Still_Opening_Confirn:1,2",
		["PopUp_Present"] = "PopUp_Present_Title Item{01-03}:1,2,3",
		["PopUp_ProfileOpen"] = "Popup_Title_EarlyClear Popup_ProfileInfo_EarlyClear Popup_ProfileInfo_EarlyClear2 Popup_Contents_Open",
		["PopUp_ReturnTitle"] = "ReturnTitle:1,2",
		["PopUp_ReviewView"] = "Review_Title Review_Main_1 Review_Main_2 Review_ThankYou",
		["PopUp_SpecialStorySampleEnd"] = "SpecialStoryTitle PopUp_SpecialStorySampleEnd",
		["PopUp_StageCompSNSshare"] = "MissionInfo:1,2 CompInfo:2 ShareTextStage{1-8}:1,2",
		["PopUp_StillOpen"] = "Popup_Title_EarlyClear Popup_StillInfo_EarlyClear Popup_Title_Still Popup_StillInfo Popup_Contents_Open",
		["PopUp_Ticket"] = "Title Attention_Tutorial Attention_ReadBack:1,2 NextStage NextStage_Free NextStage_Restart Info_Restart " +
			"RestartStageTitle Info_DontEnoughTicket Info_RestartDestroyed FreeTicketAddTiime",
		["PopUp_TrueEndClearInfo"] = "Popup_Title Popup_Info_{1-4}:2",
		["Popup_HomeReturn"] = "Popup_HomeReturn:1,2,3",
		["Popup_HomeStageSelectRock"] = "Popup_HomeStageSelectRock:1,2",
		["Hint_SpecialStory7Ctrl"] = "Hint_SpecialStory7Index Hint_SpecialStory7Main",
	};

	// Tables read by header (CSVReader via MyExtensions.LoadCSVToListDictionary): the columns each row must hold.
	static readonly Dictionary<string, string> ListColumns = new Dictionary<string, string>
	{
		["HowToPlay"] = "Title Detail",
		["QandA"] = "Tag Question Answer",							// QAViewController, QandAView.Call_AnswerView
		["CampaignPeriod"] = "Start End",							// HotelTimeManager.CheckCampaignPeriod
		["PaidShop"] = "Tab StoreID Title Detail Image BeginnerORLimit",	// ShopViewController
		["StageAnswer"] = "StageTag Title Answer",					// StageDataManager.AnswerButtonCheck, PopUp_Answers
		["TalkMenu"] = "Index# Ans1 Ans2 Ans3 Ans4",				// StageBase.splitTalkMenuText
		["gacha"] = "Image Text SE ImageBall",						// GachaViewController, paired row by row with GachaData
	};

	// Key/text tables (MyExtensions.LoadCSVToDictionary).
	static readonly Dictionary<string, string> TextKeys = new Dictionary<string, string>
	{
		["LoginBonus"] = "Text{1-4} loginbornus{1-6}",		// LoginViewController, AdsLoginViewController
		["SpecialBonus"] = "bornus{1-6}",					// CampaignViewController, ShogatsuBonusViewController
	};

	// GlobalData's reward tables (row 0 names the columns, read through CSVReader.ReadFromArray) and the text table
	// whose "<prefix><n>" the views look up for each row's reward.
	static readonly (string name, Func<string[,]> load, string columns, string text)[] Rewards =
	{
		("LoginData", () => GlobalData.mLoginData, "day# ticketvalue# coinvalue# bellvalue#", "LoginBonus:loginbornus"),
		("LoginDataWithAds", () => GlobalData.mLoginDataWithAds, "day# ticketvalue# coinvalue# bellvalue#", "LoginBonus:loginbornus"),
		("CampaignData", () => GlobalData.mCampaignData, "day# ticketvalue# coinvalue# bellvalue#", "LoginBonus:loginbornus"),
		("ShogatsuBonus", () => GlobalData.mShogatsuBonus, "day# ticketvalue# coinvalue# bellvalue#", "SpecialBonus:bornus"),
		("GachaData", () => GlobalData.mGachaData, "Index# Percent# CoinValue# TicketValue# BellValue#", null),
	};

	// The product ids in the order ShopViewController removes rows by position (0, 1, 9, 10, 11).
	const string ShopIds = "storyticket_limitedtime storyticket_beginner storyticket_1 storyticket_5 storyticket_10 storyticket_20 " +
		"storyticket_30 storyticket_50 storyticket_80 coin_limitedtime coin_beginner_1 coin_beginner_2 coin_1 coin_2 coin_3 coin_4 " +
		"coin_5 coin_6 specialset specialstory ikuseipower answer_movieskip";

	static readonly List<string> Stages = Enumerable.Range(1, 8)
		.SelectMany(c => Enumerable.Range(0, PPKey.MAX_DATA_StageCount(c)).Select(s => c + "_" + s)).ToList();

	// The stage scripts' columns StageBase reads by number.
	const int Name = 1, Bg = 8, Question = 11, FileQuestion = 12, Command = 13, NextCommand = 14;

	// NextCommand codes that end the talk instead of naming a Command (StageBase.CheckTextNextType): next stage,
	// side story cleared, another / true ending, game over.
	static readonly string[] EndCodes = { "CSV", "Sc", "SS", "AE", "TE", "GE" };

	/// <summary>A scene's CsvManager with the table names its prefab would set.</summary>
	class Tables : CsvManager
	{
		public Tables Load(IEnumerable<string> names) { CsvNameList = names.ToArray(); CsvData_Load(); return this; }
	}

	readonly List<string> faults = new List<string>();
	readonly AppManager app = new GameObject("AppManager").AddComponent<AppManager>();

	[Fact]
	public void EveryTableAnswersEachKeyItsReadersAsk()
	{
		Tables tables = new GameObject("CsvManager").AddComponent<Tables>().Load(GridKeys.Keys);
		foreach (var (table, spec) in GridKeys)
			foreach (var (key, column, number) in Spec(spec))
			{
				string value = null;
				try { value = tables.CsvData_Get(table, key, column); }
				catch (IndexOutOfRangeException) { faults.Add($"{table}: no {key} (column {column})"); continue; }
				Value($"{table} {key}[{column}]", value, number);
			}

		var lists = ListColumns.Keys.ToDictionary(t => t, MyExtensions.LoadCSVToListDictionary);
		foreach (var (table, columns) in ListColumns) Columns(table, lists[table], columns);
		var texts = TextKeys.Keys.ToDictionary(t => t, MyExtensions.LoadCSVToDictionary);
		foreach (var (table, spec) in TextKeys)
			foreach (var (key, _, _) in Spec(spec))
				if (!texts[table].ContainsKey(key)) faults.Add($"{table}: no {key}");

		foreach (var (name, load, columns, text) in Rewards)
		{
			var rows = CSVReader.ReadFromArray(load());
			Columns(name, rows, columns);
			if (text == null) continue;
			string[] textKey = text.Split(':');
			for (int i = 0; i < rows.Count; i++)
			{
				// The views pair the day sprites with the rows in order, and the campaign ends on the table's last day.
				if (rows[i]["day"] != (i + 1).ToString()) faults.Add($"{name}: row {i + 1} is day {rows[i]["day"]}");
				string key = textKey[1] + RewardImage(rows[i]);
				if (!texts[textKey[0]].ContainsKey(key)) faults.Add($"{name}: day {i + 1} gives no {textKey[0]} text ({key})");
			}
		}
		if (lists["gacha"].Count < GlobalData.mGachaData.GetLength(0) - 1) faults.Add("gacha: fewer rows than GachaData");
		var ids = lists["PaidShop"].Select(r => r["StoreID"]);
		if (!ids.SequenceEqual(ShopIds.Split(' ').Select(id => "tasohote_" + id + "_tc"))) faults.Add("PaidShop: products " + string.Join(" ", ids));
		// splitTalkMenuText(n) for every n a stage class asks; an answer is "<5-letter command>_<label>".
		foreach (int n in Enumerable.Range(1, 56).Where(n => !lists["TalkMenu"].Any(r => r["Index"] == n.ToString()))) faults.Add($"TalkMenu: no Index {n}");
		foreach (var r in lists["TalkMenu"])
			foreach (string ans in new[] { r["Ans1"], r["Ans2"], r["Ans3"], r["Ans4"] }.Where(a => a != "" && (a.Length < 6 || a[5] != '_')))
				faults.Add($"TalkMenu {r["Index"]}: answer {ans}");

		// StageDataManager reads row 1 + a mission's slot in the 9 of Game.StageMission: a stage and its points.
		string[,] missions = app.LoadCSV("Mission_Data");
		if (missions.GetLength(0) < 10) faults.Add("Mission_Data: fewer than 9 missions");
		for (int i = 1; i < missions.GetLength(0); i++)
			if (!Stages.Contains(missions[i, 0]) || !int.TryParse(missions[i, 1], out _)) faults.Add($"Mission_Data: row {i}");
		// AppManager.LoadStillPrefsIndex: column 1 is the still's own slot in the 39 of Gallery.Still.
		string[,] still = app.LoadCSV("Gallery_Still");
		var slots = Enumerable.Range(1, still.GetLength(0) - 1).Select(i => int.TryParse(still[i, 1], out int n) ? n : -1).ToList();
		if (slots.Any(n => n < 0 || n >= 39) || slots.Distinct().Count() != slots.Count) faults.Add("Gallery_Still: slots " + string.Join(" ", slots));

		// Every table in the language folder is one a reader here names, and the stage tables are the stage test's.
		var known = new HashSet<string>(GridKeys.Keys.Concat(ListColumns.Keys).Concat(TextKeys.Keys).Concat(Rewards.Select(r => r.name))
			.Concat(new[] { "Mission_Data", "TalkCommon", "CharaData", "ItemHave", "CharaExplain", "ItemExplain" }));
		foreach (string file in Directory.GetFiles(Path.Combine(Resources.Folder, GlobalData.GetCSVResource())))
			if (!known.Contains(Path.GetFileNameWithoutExtension(file))) faults.Add("no reader for " + Path.GetFileName(file));

		Assert.True(faults.Count == 0, string.Join("\n", faults));
		Assert.Empty(Exceptions());
	}

	[Fact]
	public void EveryStageScriptKeepsTheRulesStageBasePlaysItBy()
	{
		string[,] chara = app.LoadCSV("CharaData"), bg = app.LoadCSV("BackgroundData"), items = app.LoadCSV("ItemExplain");
		string[,] itemHave = app.LoadCSV("ItemHave"), charaExplain = app.LoadCSV("CharaExplain", false);
		var scripts = Stages.Select(s => (s, enumGameMode.MainStory)).Concat(Enumerable.Range(1, 8).Select(n => ("SS" + n, enumGameMode.SideStory)));
		foreach (var (name, mode) in scripts)
		{
			// StageBase.Load_AdvCsvData on a stage left asleep: the script and TalkCommon, their Commands listed.
			app.AppGameMode = mode;
			GameObject go = new GameObject(name);
			go.SetActive(false);
			StageBase stage = go.AddComponent<StageBase>();
			try { stage.Load_AdvCsvData(name); }
			catch (Exception e) { faults.Add($"{name}: {e.GetType().Name} {e.Message}"); continue; }
			string[,] adv = stage.AdvCsvData;
			if (name == "1_0") Rows("TalkCommon", stage.AdvCsvDataCommon, chara, bg);
			if (!Rows(name, adv, chara, bg) || adv.GetLength(0) < 2) continue;

			// FirstActionSetting starts at row 1's Command.
			if (adv[1, Command] == "" || stage.GetAdvCommandListIndex(adv[1, Command]) < 0) faults.Add($"{name}: row 1 has no Command");
			int last = adv.GetLength(0) - 1;
			if (!adv[last, Command].StartsWith("EN") && !adv[last, Command].StartsWith("SE") && adv[last, NextCommand] == "" && adv[last, Question] == "")
				faults.Add($"{name}: the last row does not end the talk");
			for (int i = 1; i < adv.GetLength(0); i++)
			{
				string next = adv[i, NextCommand];
				// A Teiji row's NextCommand answers the item shown; a choice's lists the Commands its answers go on to.
				if (next == "" || adv[i, FileQuestion] != "") continue;
				if (adv[i, Question] != "")
				{
					foreach (string answer in next.Split('-').Where(a => stage.GetAdvCommandListIndex(a) < 0)) faults.Add($"{name} row {i}: answer {answer} is no Command");
					continue;
				}
				// An item code hands the item to the player.
				if (next.StartsWith("IG"))
				{
					if (Row(items, Regex.Replace(next, "^IG(BG_|ZMBG_|_)", "")) < 0) faults.Add($"{name} row {i}: ItemExplain has no {next}");
					continue;
				}
				string end = EndCodes.FirstOrDefault(next.StartsWith);
				if (end == null && stage.GetAdvCommandListIndex(next) < 0) faults.Add($"{name} row {i}: NextCommand {next} is no Command");
				if (end != null && adv[i, Command] == "") faults.Add($"{name} row {i}: {next} on a row without a Command");
				if (end == "CSV" && (mode != enumGameMode.MainStory || !Stages.Contains(next.Substring(3)))) faults.Add($"{name} row {i}: no stage {next}");
				if (end == "SS" && mode != enumGameMode.SideStory) faults.Add($"{name} row {i}: {next} in the main story");
			}

			if (mode != enumGameMode.MainStory) continue;
			// setItemHaveData / setCharaHaveData read the stage's row, 15 items and 16 characters.
			int have = Row(itemHave, name), known = Row(charaExplain, name);
			if (have < 0 || itemHave.GetLength(1) < 16 || Enumerable.Range(1, 15).Any(j => itemHave[have, j] == null)) faults.Add($"ItemHave: row {name}");
			else foreach (int j in Enumerable.Range(1, 15).Where(j => itemHave[have, j] != "" && Row(items, itemHave[have, j]) < 0))
				faults.Add($"ItemHave {name}: ItemExplain has no {itemHave[have, j]}");
			if (known < 0 || charaExplain.GetLength(1) < 17 || Enumerable.Range(1, 16).Any(j => charaExplain[known, j] == null)) faults.Add($"CharaExplain: row {name}");
		}
		if (Enumerable.Range(1, 16).Any(j => charaExplain[0, j] == null || charaExplain[1, j] == null)) faults.Add("CharaExplain: the character and name rows");
		// ItemManager shows columns 1-4 of the item zoomed.
		for (int i = 1; i < items.GetLength(0); i++)
			if (Enumerable.Range(1, 4).Any(j => items[i, j] == null)) faults.Add($"ItemExplain: row {items[i, 0]}");

		Assert.True(faults.Count == 0, string.Join("\n", faults));
	}

	// Every row holds StageBase's 16 cells; a speaker (one digit padded to two) is a CharaData row with its name and
	// colours; a background is a BackgroundData row whose file (column 2) is itself a row (setBg, then setObjBaseBg).
	// False when a row is short, so that the rules that read its cells are not asked.
	bool Rows(string name, string[,] adv, string[,] chara, string[,] bg)
	{
		bool whole = true;
		if (adv.GetLength(1) != 16) { faults.Add($"{name}: {adv.GetLength(1)} columns"); return false; }
		for (int i = 1; i < adv.GetLength(0); i++)
		{
			if (Enumerable.Range(0, adv.GetLength(1)).Any(j => adv[i, j] == null)) { faults.Add($"{name} row {i}: fewer than 16 cells"); whole = false; continue; }
			string speaker = adv[i, Name].Length == 1 ? "0" + adv[i, Name] : adv[i, Name];
			int c = speaker == "" ? 0 : Row(chara, speaker);
			if (c < 0 || (c > 0 && (chara.GetLength(1) < 5 || chara[c, 2] == null || chara[c, 3] == null || chara[c, 4] == null)))
				faults.Add($"{name} row {i}: CharaData has no speaker {speaker}");
			int b = adv[i, Bg] == "" ? 0 : Row(bg, adv[i, Bg]);
			if (b < 0 || (b > 0 && Row(bg, bg[b, 2]) < 0)) faults.Add($"{name} row {i}: BackgroundData has no {adv[i, Bg]}");
		}
		return whole;
	}

	void Columns(string table, List<Dictionary<string, string>> rows, string columns)
	{
		if (rows.Count == 0) faults.Add($"{table}: no rows");
		for (int i = 0; i < rows.Count; i++)
			foreach (string column in columns.Split(' '))
				Value($"{table} row {i + 1} {column.TrimEnd('#')}", rows[i].TryGetValue(column.TrimEnd('#'), out string v) ? v : null, column.EndsWith("#"));
	}

	void Value(string where, string value, bool number)
	{
		if (value == null) faults.Add(where + ": missing");
		else if (number && !int.TryParse(value, out _)) faults.Add($"{where}: {value} is no number");
	}

	static int Row(string[,] grid, string key) => CSVMethod._GetIndex_Row(ref grid, key, 0);

	// LoginViewController / CampaignViewController.ConvertToImageString: ticket 1, coin 2, bell 3, ticket+coin 4,
	// ticket+bell 5, bell+coin 6; none or all three give no picture and no text.
	static string RewardImage(Dictionary<string, string> row)
	{
		int bits = (row["ticketvalue"] != "0" ? 1 : 0) | (row["coinvalue"] != "0" ? 2 : 0) | (row["bellvalue"] != "0" ? 4 : 0);
		return new[] { "", "1", "2", "4", "3", "5", "6", "" }[bits];
	}

	// "key:1,2#" tokens with "{a-b}" and "{stage}" expanded -> (key, column, parsed as a number).
	static IEnumerable<(string key, int column, bool number)> Spec(string spec)
	{
		foreach (string token in spec.Split(' ', StringSplitOptions.RemoveEmptyEntries))
		{
			string[] parts = token.Split(':');
			string[] columns = parts.Length > 1 ? parts[1].Split(',') : new[] { "1" };
			Match m = Regex.Match(parts[0], @"\{(\d+)-(\d+)\}");
			IEnumerable<string> keys = parts[0] == "{stage}" ? Stages
				: !m.Success ? new[] { parts[0] }
				: Enumerable.Range(int.Parse(m.Groups[1].Value), int.Parse(m.Groups[2].Value) - int.Parse(m.Groups[1].Value) + 1)
					.Select(n => parts[0].Replace(m.Value, n.ToString(new string('0', m.Groups[1].Value.Length))));
			foreach (string key in keys)
				foreach (string column in columns)
					yield return (key, int.Parse(column.TrimEnd('#')), column.EndsWith("#"));
		}
	}
}
