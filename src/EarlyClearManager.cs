/*
 * Tracks a per-chapter speed-clear challenge and grants its rewards. Progress lives in a stored
 * string with one character per chapter at index chapter minus one, and the code treats them as
 * '0' ready to start, '1' running, '2' finished normally and '3' finished fast.
 * ChallengeStart_EarlyClear moves a chapter from '0' to '1' and stores a deadline taken from the
 * CSV day count. A finish path then checks the deadline with CheckTimeLimit_EarlyClear and records
 * the result through SetFinishData_EarlyClearingBonus, which grants the still and profile rewards
 * through AppManager. Two stored chapter numbers act as one-shot signals, one for the start and
 * one for the end of a challenge, and are consumed by the GameStart and GameEndView checks. Text
 * for the UI comes from the "EarlyClearData" CSV.
 */
using UnityEngine;
using System;


public class EarlyClearManager : ExtendedPrefabScript
{
	/// <summary>
	/// Set after the first load so repeated InitData calls do not reload the CSV; DeleteData clears
	/// it.
	/// </summary>
	bool bDataInitFlg;
	void Start()
	{
		// Start loads the data too, so the manager works even when nobody calls InitData.
		InitData();
	}

	/// <summary>
	/// 初期化
	/// </summary>
	public void InitData()
	{
		// The CSV list must be set before CsvData_Load, which reads whatever names it holds.
		if( false == bDataInitFlg ) {
			CsvNameList = new string[] { "EarlyClearData" };
			CsvData_Load();

			bDataInitFlg = true;
		}
	}
	/// <summary>
	/// データ・オブジェクトの削除
	/// </summary>
	public void DeleteData()
	{
		// After this, the next InitData call reloads the CSV.
		CsvData_DictionaryClear();

		bDataInitFlg = false;
	}


	/// <summary>
	/// 挑戦中チャプターの有無をチェック ※チャプター番号は返却時は「+1」されてます
	/// </summary>
	/// <returns>-1:非挑戦中 -1以外はチャプター番号</returns>
	public int Check_ChallengeChapterNo()
	{
		// Returns the first running chapter: for "2210", index 2 holds '1', so the result is 3; it
		// is -1 when nothing is running or the string is empty.
		int iRetChapter = -1;
		string sEarlyClearingChapterComp = PPManager.instance.GetString("EarlyClearing.ChapterComp", string.Empty);

		for ( int i = 0 ; i < sEarlyClearingChapterComp.Length ; i ++ )
		{
			if ( 0 == sEarlyClearingChapterComp[i].CompareTo( '1' ) )
			{
				iRetChapter = (i + 1);
				break;
			}
		}
		return iRetChapter;
	}


	/// <summary>
	/// 特定のステージクリア時に報酬を管理する変数を更新しているかをチェックする
	/// </summary>
	/// <param name="mCsvName"></param>
	/// <param name="mChapterNo"></param>
	/// <param name="mTargetCsvName"></param>
	/// <param name="mDataUpdate"></param>
	/// <returns></returns>
	public bool SkipEarlyClearBonus(string mCsvName, int mChapterNo, string mTargetCsvName, bool mDataUpdate)
	{
		// True only when the stage name equals the target, the chapter is running ('1') and its
		// deadline has not passed; any other stage returns false before the stored string is read.
		bool bSkip = false;
		int iIdx = (mChapterNo - 1);

		if( string.IsNullOrEmpty(mCsvName) || 0 != mCsvName.CompareTo( mTargetCsvName ) )
		{
			return bSkip;
		}

		string sEarlyClearingChapterComp = PPManager.instance.GetString("EarlyClearing.ChapterComp", string.Empty);
		if( 0 == sEarlyClearingChapterComp[iIdx].CompareTo('1') && CheckTimeLimit_EarlyClear()){
			bSkip = true;
		}

		// Finished chapters ('2' or '3') return false here, without any update.
		if( 0 == sEarlyClearingChapterComp[iIdx].CompareTo('2') || 0 == sEarlyClearingChapterComp[iIdx].CompareTo('3') )
		{
			return false;
		}
		// With mDataUpdate set, a running chapter is recorded as a normal clear, granting the '1'
		// reward and leaving the deadline stored; the ticket flow passes false, so it only reads.
		if(mDataUpdate)
		{
			if( 0 == sEarlyClearingChapterComp[iIdx].CompareTo('1') )
			{
				SetFinishData_EarlyClearingBonus( mChapterNo, false, false );	// 通常クリア扱いにする
			}
		}
		return bSkip;
	}

	/// <summary>
	/// チャレンジモード中のチャプター名取得
	/// </summary>
	/// <returns></returns>
	public string GetText_EarlyClearChapter()
	{
		int iChallengeChapterNo = Check_ChallengeChapterNo();
		string sTimeLimit = PPManager.instance.GetString("EarlyClearing.TimeLimit", string.Empty);

		string sRetText;
		// Text for a chapter is shown only when both a running chapter and a stored deadline
		// exist; otherwise the "NoChallenge" row is used.
		if( -1 != iChallengeChapterNo && false == string.IsNullOrEmpty(sTimeLimit) )
		{
			// The CSV key is built from the chapter number with a custom numeric format, and
			// column 1 holds the display text.
			sRetText = CsvData_Get( 0, iChallengeChapterNo.ToString("EarlyClearChapter00"), 1, true );
		}
		else
		{
			sRetText = CsvData_Get( 0, "NoChallenge", 1, true );
		}
		return sRetText;
	}
	/// <summary>
	/// チャレンジモード中の制限時間取得
	/// </summary>
	/// <returns></returns>
	public string GetText_EarlyClearTime()
	{
		int iChallengeChapterNo = Check_ChallengeChapterNo();
		string sTimeLimit = PPManager.instance.GetString("EarlyClearing.TimeLimit", string.Empty);

		string sRetText;
		if( -1 != iChallengeChapterNo && false == string.IsNullOrEmpty(sTimeLimit) )
		{
			// Within the deadline the stored time is parsed and shown as "MM/dd HH:mm"; past it,
			// the "TimeLimitOver" row is shown.
			if( CheckTimeLimit_EarlyClear() )
			{
				sRetText = DateTime.Parse(sTimeLimit).ToString("MM/dd HH:mm");
			}
			else
			{
				sRetText = CsvData_Get( 0, "TimeLimitOver", 1, true );
			}
		}
		else
		{
			sRetText = CsvData_Get( 0, "NoChallenge", 1, true );
		}
		return sRetText;
	}

	/// 現在チャレンジ中のチャプター表示用テキスト
	public string GetText_CurrentStage { get { return CsvData_Get( 0, "Text_CurrentStage", 1, true ) + GetText_EarlyClearChapter(); } }

	/// 制限時間表示用テキスト
	public string GetText_TimeLimit { get { return CsvData_Get( 0, "Text_TimeLimit", 1, true ) + GetText_EarlyClearTime(); } }

	/// <summary>
	/// プレゼント画面用のチャプター名を取得
	/// </summary>
	/// <param name="mChapterNo"></param>
	/// <returns></returns>
	public string GetText_ChapterNoText(int mChapterNo)
	{
		// Uses the same key format and column as the running-chapter text, but for any given
		// chapter.
		return CsvData_Get(0, mChapterNo.ToString("EarlyClearChapter00"), 1, true);
	}

	/// <summary>
	/// 早解きボーナスの取得フラグ
	/// </summary>
	/// <returns></returns>
	public bool GetFlg_EarlyClearBonus
	{
		get
		{
			string sEarlyClearingChapterComp = PPManager.instance.GetString("EarlyClearing.ChapterComp", string.Empty);
			// True while any chapter is still '0' or '1', so some bonus can still be earned; an
			// empty stored string gives false.
			if( 0 <= sEarlyClearingChapterComp.IndexOf('0') || 0 <= sEarlyClearingChapterComp.IndexOf('1') )
			{
				return true;
			}
			return false;
		}
	}


	/// <summary>
	/// ゲームスタート時のみに呼ばれる処理
	/// 早解きモードを開始させたい場合、この関数を呼び出さないとダメです
	/// </summary>
	/// <param name="mChallengeChapterNo"></param>
	public void ChallengeStart_EarlyClear( int mChallengeChapterNo )
	{
		int iIdx = (mChallengeChapterNo - 1);
		string sEarlyClearingChapterComp = PPManager.instance.GetString("EarlyClearing.ChapterComp", string.Empty);
		// Only a chapter at '0' can start; a running or finished chapter is left unchanged, and no
		// deadline is stored for it.
		if( 0 != sEarlyClearingChapterComp[iIdx].CompareTo('0') ){
			return;
		}

		// Marks the chapter running and records its number as the one-shot start signal read by
		// ChallengeStart_EarlyCleaGameStart.
		PPManager.instance.SetStringArrayPrefs( "EarlyClearing.ChapterComp", iIdx, "1" );
		PPManager.instance.SetInt( "EarlyClearing.CompChapterGameStaet", mChallengeChapterNo, true);

		try
		{
			// Column 2 of the row "EarlyClearChapter" plus a two-digit number, e.g.
			// "EarlyClearChapter03" for chapter 3, is read as a day count and added to the current
			// time to give the deadline.
			string sTimeLimit = CsvData_Get( 0, "EarlyClearChapter" + mChallengeChapterNo.ToString("00"), 2, true );	// 制限時間（日数） csv
			DateTime kTimeLimit = HotelTimeManager.instance.DateTime.AddDays(double.Parse(sTimeLimit));					// 日数を加算した日付
			PPManager.instance.SetString("EarlyClearing.TimeLimit", kTimeLimit.ToString(), true);
		}
		catch(Exception ex)
		{
			// A parse or lookup failure is logged and reported, while the chapter stays marked '1'
			// without a deadline; CheckTimeLimit_EarlyClear treats a missing deadline as not
			// expired.
			Debug.Log(MyDebug.LogColor.Red("ChallengeStart_EarlyClear Exception ex" + ex) );
			SetUnityAnalytics("ERROR Exception", "ChallengeStart_EarlyClear-0001", 1);
		}
	}

	/// <summary>
	/// ゲームシーンに切り替わるタイミングで今回の対象チャプターなのか確認する
	/// </summary>
	/// <param name="iChallengeChapter"></param>
	/// <returns></returns>
	public bool ChallengeStart_EarlyCleaGameStart( int iChallengeChapter )
	{
		// Consumes the start signal: a matching chapter resets it to 0, so only the first check
		// after starting returns true.
		if( iChallengeChapter == PPManager.instance.GetInt( "EarlyClearing.CompChapterGameStaet", 0 ) )
		{
			PPManager.instance.SetInt( "EarlyClearing.CompChapterGameStaet", 0, true );
			return true;
		}
		return false;
	}

	/// <summary>
	/// ステージクリア時に早解きチェック
	/// </summary>
	/// <param name="mStageCsv"></param>
	/// <returns></returns>
	public bool ChallengeFinish_EarlyClear_DoubleCheck(string mStageCsv)
	{
		bool bEarlyClearComp = false;
		// Each final stage of chapters 1 to 7 counts as complete only once the first stage of the
		// next chapter is open; at most one of these names can match.
		if( 0 == mStageCsv.CompareTo("1_5") )		// 1章のストーリーが完結する最後のステージ
		{
			bEarlyClearComp = StageDataManager.instance.GetTagetStageOpenFlg("2_0");	// 2章のはじめのステージはプレイ可能か
		}
		if( 0 == mStageCsv.CompareTo("2_19") )		// 2章のストーリーが完結する最後のステージ
		{
			bEarlyClearComp = StageDataManager.instance.GetTagetStageOpenFlg("3_0");	// 3章のはじめのステージはプレイ可能か
		}
		if( 0 == mStageCsv.CompareTo("3_18") )		// 3章のストーリーが完結する最後のステージ
		{
			bEarlyClearComp = StageDataManager.instance.GetTagetStageOpenFlg("4_0");	// 4章のはじめのステージはプレイ可能か
		}
		if( 0 == mStageCsv.CompareTo("4_42") )		// 4章のストーリーが完結する最後のステージ
		{
			bEarlyClearComp = StageDataManager.instance.GetTagetStageOpenFlg("5_0");	// 5章のはじめのステージはプレイ可能か
		}
		if( 0 == mStageCsv.CompareTo("5_37") )		// 5章のストーリーが完結する最後のステージ
		{
			bEarlyClearComp = StageDataManager.instance.GetTagetStageOpenFlg("6_0");	// 6章のはじめのステージはプレイ可能か
		}
		if( 0 == mStageCsv.CompareTo("6_17") )		// 6章のストーリーが完結する最後のステージ
		{
			bEarlyClearComp = StageDataManager.instance.GetTagetStageOpenFlg("7_0");	// 7章のはじめのステージはプレイ可能か
		}
		if( 0 == mStageCsv.CompareTo("7_31") )		// 7章のストーリーが完結する最後のステージ
		{
			bEarlyClearComp = StageDataManager.instance.GetTagetStageOpenFlg("8_0");	// 8章のはじめのステージはプレイ可能か
		}
		if( 0 == mStageCsv.CompareTo("8_24") )
		{
			// Chapter 8 completion is decided by AppManager's true-route check instead of a
			// next-chapter stage.
			bEarlyClearComp = AppManager.instance.CheckEndFlg_Stage8_TrueRoute();	// 8章のストーリーが完結する最後のステージ
		}


		if( bEarlyClearComp )
		{
			// For a stage marked complete, the chapter number comes from StageDataManager rather
			// than the running-challenge state.
			int iChapterNo = StageDataManager.instance.GetChapterNo( mStageCsv );
			
			// 第2章だけは特殊条件なので除外する
			// （第2章が通常クリア済み）の場合のみ報酬変更する
			if( 0 == mStageCsv.CompareTo( "2_19" ) )
			{
				int iIdx = (iChapterNo - 1);
				string sEarlyClearingChapterComp = PPManager.instance.GetString("EarlyClearing.ChapterComp", string.Empty);
				// Chapter 2 is only upgraded from '2' to '3', which grants the fast reward and
				// raises the end signal; any other state is left unchanged and true is still
				// returned.
				if( 0 == sEarlyClearingChapterComp[iIdx].CompareTo('2') )
				{
					// 通常クリア＆第2章特殊条件をクリアしていたら報酬＆クリア情報を変更させる！
					MyLib.MyMethod.StringChangeArray( ref sEarlyClearingChapterComp, iIdx, '3' );
					PPManager.instance.SetString( "EarlyClearing.ChapterComp", sEarlyClearingChapterComp, true);
					GerEarlyClearBonus(iChapterNo, '2');
					PPManager.instance.SetInt( "EarlyClearing.CompChapterGameEnd", iChapterNo, true);
				}
				return bEarlyClearComp;
			}

			// Passes true as the fast result and false for TimeReset, so a chapter not yet at '2'
			// or '3' is stored as '3' with its fast reward, and the deadline is kept.
			SetFinishData_EarlyClearingBonus( iChapterNo, bEarlyClearComp, false );
		}
		return bEarlyClearComp;
	}

	/// <summary>
	/// 高速クリアクリアでステージを終了
	/// </summary>
	/// <param name="mChallengeChapterNo"></param>
	public bool ChallengeFinish_EarlyClear(int mChallengeChapterNo)
	{
		bool bEarlyClear = false;

		try
		{
			// Acts only when the given chapter is the running one; otherwise nothing is written
			// and false is returned.
			if( mChallengeChapterNo == Check_ChallengeChapterNo() )
			{
				// The deadline decides between fast and normal, and the default TimeReset then
				// clears the stored deadline.
				bEarlyClear = CheckTimeLimit_EarlyClear();
				SetFinishData_EarlyClearingBonus( mChallengeChapterNo, bEarlyClear );
			}
		}
		catch(Exception ex)
		{
			// Errors are logged and reported; the result is whatever was computed before the
			// exception.
			Debug.Log(MyDebug.LogColor.Red("ChallengeFinish_EarlyClear Exception ex" + ex) );
			SetUnityAnalytics("ERROR Exception", "ChallengeFinish_EarlyClear-0001", 1);
		}

		return bEarlyClear;
	}


	/// <summary>
	/// クリア情報を記録・更新する
	/// </summary>
	/// <param name="mChallengeChapterNo"></param>
	/// <param name="mEarlyClear"></param>
	/// <param name="TimeReset"></param>
	private void SetFinishData_EarlyClearingBonus(int mChallengeChapterNo, bool mEarlyClear, bool TimeReset = true)
	{
		int iIdx = (mChallengeChapterNo - 1);

		// -1, the value for no running chapter, is ignored; any other number must be within the
		// stored string or indexing fails.
		if( -1 != mChallengeChapterNo )
		{
			string sEarlyClearingChapterComp = PPManager.instance.GetString("EarlyClearing.ChapterComp", string.Empty);
			// Finished chapters are never rewarded twice.
			if( 0 == sEarlyClearingChapterComp[iIdx].CompareTo('2') || 0 == sEarlyClearingChapterComp[iIdx].CompareTo('3')  )
			{
				return;
			}

			//----------
			// カウントされているかどうかに関係なく、早解きの条件を満たしていれば報酬を渡す
			// 早解き報酬を渡す系統の処理は、ここで管理することで
			// "結果的に完結"する部分への報酬付与がされず、回収できない状態になることを防ぐ
			//----------
			if( mEarlyClear )
			{
				// The reward is granted before the state character changes, so it is given even
				// when the chapter was '0' and never counted as running.
				GerEarlyClearBonus(mChallengeChapterNo, '2');	// 早解きでクリア
			}
			else
			{
				GerEarlyClearBonus(mChallengeChapterNo, '1');	// 通常クリア
			}

			//----------
			// ステージカウントがされているかどうか
			//----------
			if( TimeReset )
			{
				PPManager.instance.SetString("EarlyClearing.TimeLimit", string.Empty, true);	// 制限時間リセット
			}
			// The state becomes '3' for a fast clear and '2' otherwise, and the end signal is set
			// to the chapter only for a fast clear, which later drives the end-of-challenge popup.
			MyLib.MyMethod.StringChangeArray( ref sEarlyClearingChapterComp, iIdx, (mEarlyClear?'3':'2') );
			PPManager.instance.SetString("EarlyClearing.ChapterComp", sEarlyClearingChapterComp, true);	// チャレンジ状態更新
			PPManager.instance.SetInt( "EarlyClearing.CompChapterGameEnd",
										mEarlyClear ? mChallengeChapterNo : 0,		// 高速クリア報酬条件を達成していたら、着火判定をさせたい
										true
									);
		}
	}

	/// <summary>
	/// 制限時間を過ぎていないかをチェックする
	/// </summary>
	/// <returns></returns>
	public bool CheckTimeLimit_EarlyClear()
	{
		string sTimeLimit = PPManager.instance.GetString("EarlyClearing.TimeLimit", string.Empty);
		// A missing deadline counts as still within time.
		if( string.IsNullOrEmpty(sTimeLimit) ) {
			return true;
		}

		DateTime kNow =  HotelTimeManager.instance.DateTime;			// 現在時刻
		DateTime kTimeLimit = DateTime.Parse(sTimeLimit);
		// Expired only when the deadline is strictly earlier than the time manager's current time.
		if( kTimeLimit < kNow )
		{
			return false;
		}
		return true;
	}


	/// <summary>
	/// チャレンジ中のチャプターで間違いないか、同時にフラグも消します
	/// </summary>
	/// <param name="mChallengeChapterNo"></param>
	/// <returns></returns>
	public bool ChallengeFinish_EarlyCleaGameStartView(int mChallengeChapterNo)
	{
		// Checks the end signal without clearing it, so it can be checked again later.
		bool bChallenge = ChallengeFinishData(mChallengeChapterNo, false);
		return bChallenge;
	}
	/// <summary>
	/// チャレンジ中のチャプターで間違いないか、同時にフラグも消します
	/// </summary>
	/// <param name="mChallengeChapterNo"></param>
	/// <returns></returns>
	public bool ChallengeFinish_EarlyClearGameEndView(int mChallengeChapterNo)
	{
		// Checks and clears the end signal, so only the first caller gets true.
		return ChallengeFinishData(mChallengeChapterNo, true);
	}

	/// <summary>
	/// データがあるかどうかをチェックする（データ削除用の引数 を設けてます）
	/// </summary>
	/// <param name="mChallengeChapterNo"></param>
	/// <param name="mDataClear"></param>
	/// <returns></returns>
	private bool ChallengeFinishData(int mChallengeChapterNo, bool mDataClear)
	{
		// The stored value is the chapter recorded on a fast finish, or 0, so a 0 argument matches
		// whenever no signal is set.
		int iChallengeChapter = PPManager.instance.GetInt( "EarlyClearing.CompChapterGameEnd", 0 );
		bool bChallenge = (iChallengeChapter == mChallengeChapterNo );

		if( bChallenge && mDataClear )
		{
			PPManager.instance.SetInt( "EarlyClearing.CompChapterGameEnd", 0, true );
		}
		return bChallenge;
	}


	/// <summary>
	/// 早解きのポップアップ生成
	/// </summary>
	/// <param name="ViewNo">0:チャレンジスタート,1:ゲーム終了時</param>
	public void CreatePopUp_EarlyClear(int ViewNo)
	{
		GameObject goPopUp = null;
		// The popup is parented under the fixed object path "UI Root/MiddleObj", which must exist
		// in the scene.
		Transform UIMiddleObj = GameObject.Find ("UI Root/MiddleObj").transform;
		RayBlock.instance.RayBlockActive(true);
		AudioManager.instance._Play("button");

		goPopUp = MyLib.MyMethod.setInstantiate ("PopUpView/PopUp_EarlyClear");
		goPopUp.transform.parent = UIMiddleObj;
		// Scale is reset after reparenting so the prefab appears at its authored size under the
		// new parent.
		goPopUp.transform.localScale = Vector3.one;
		
		PopUp_EarlyClear script = goPopUp.GetComponent<PopUp_EarlyClear> ();
		script.ViewDialog (ViewNo);

		UIMiddleObj = null;
		goPopUp = null;
		RayBlock.instance.RayBlockActive(false);
	}

	/// <summary>
	/// チャプター毎の早解きボーナス対象スチルはオープンされているか確認する
	/// </summary>
	/// <param name="ChapterNo"></param>
	/// <returns></returns>
	public bool CheckOpenStill_EarlyClearBonus( int ChapterNo )
	{
		bool bCompFlg = false;	// 指定チャプターは達成していない
		int iStillPrefsIndex = -1;

		// Chapters 1 to 8 map in order to "still30" through "still37"; any other chapter leaves
		// the index at -1 and returns false.
		switch(ChapterNo)
		{
			case 1: { iStillPrefsIndex = AppManager.instance.GetStillPrefsIndex("still30"); break; }
			case 2: { iStillPrefsIndex = AppManager.instance.GetStillPrefsIndex("still31"); break; }
			case 3: { iStillPrefsIndex = AppManager.instance.GetStillPrefsIndex("still32"); break; }
			case 4: { iStillPrefsIndex = AppManager.instance.GetStillPrefsIndex("still33"); break; }
			case 5: { iStillPrefsIndex = AppManager.instance.GetStillPrefsIndex("still34"); break; }
			case 6: { iStillPrefsIndex = AppManager.instance.GetStillPrefsIndex("still35"); break; }
			case 7: { iStillPrefsIndex = AppManager.instance.GetStillPrefsIndex("still36"); break; }
			case 8: { iStillPrefsIndex = AppManager.instance.GetStillPrefsIndex("still37"); break; }
		}

		if( -1 < iStillPrefsIndex )
		{
			string sGalleryStillStatus = PPManager.instance.GetString("Gallery.Still", string.Empty);
			// Reads the gallery string at that still's index, e.g. chapter 3 looks up "still32".
			bCompFlg = (0 == sGalleryStillStatus[iStillPrefsIndex].CompareTo('2'));	// これでスチルの獲得
		}
		return bCompFlg;
	}
	/// <summary>
	/// チャプター毎の早解きボーナス
	/// </summary>
	/// <param name="ChapterNo"></param>
	/// <param name="SaveData"></param>
	public void GerEarlyClearBonus( int ChapterNo, char SaveData )
	{
		// SaveData is written into the still and profile entries of the chapter; this class passes
		// '2' for a fast clear and '1' for a normal one.
		switch(ChapterNo)
		{
			case 1:
			{
				AppManager.instance.SetStillData("still30", SaveData);
				AppManager.instance.SaveProfileData("Neko", string.Empty, SaveData);
				break;
			}


			case 2:
			{
				AppManager.instance.SetStillData("still31", SaveData);
				AppManager.instance.SaveProfileData("manager", string.Empty, SaveData);
				AppManager.instance.SaveProfileData("Ando", string.Empty, SaveData);
				break;
			}


			case 3:
			{
				AppManager.instance.SetStillData("still32", SaveData);
				AppManager.instance.SaveProfileData("Osoto", string.Empty, SaveData);
				break;
			}


			case 4:
			{
				AppManager.instance.SetStillData("still33", SaveData);
				AppManager.instance.SaveProfileData("Takahashi", string.Empty, SaveData);
				AppManager.instance.SaveProfileData("Nagai", string.Empty, SaveData);
				break;
			}


			case 5:
			{
				AppManager.instance.SetStillData("still34", SaveData);
				AppManager.instance.SaveProfileData("Kiriko", string.Empty, SaveData);
				AppManager.instance.SaveProfileData("Kaneko", string.Empty, SaveData);
				break;
			}


			case 6:
			{
				AppManager.instance.SetStillData("still35", SaveData);
				AppManager.instance.SaveProfileData("Ruri", string.Empty, SaveData);
				break;
			}


			case 7:
			{
				AppManager.instance.SetStillData("still36", SaveData);
				AppManager.instance.SaveProfileData("Hotelman", string.Empty, SaveData);
				break;
			}


			case 8:
			{
				AppManager.instance.SetStillData("still37", SaveData);
				AppManager.instance.SaveProfileData("Atori", string.Empty, SaveData);
				break;
			}
		}

		// Saved once after the switch, even when the chapter number matched no case.
		AppManager.instance.SaveStillData();
	}
}
