/*
 * Manages stage progress using stage tags of the form "chapter_stage", such as "3_12". It parses
 * these tags, matches them against fixed tags for story events, and keeps a mission slot state
 * held in a persisted character string. Start and clear handlers write the per-chapter completion
 * strings, the chapter-open string and the "Playing.*" keys, and share the current stage through
 * GlobalData between the start and clear calls. The persisted strings are indexed by stage or
 * chapter number, and each character holds '0', '1' or '2'. InitStageDataManager must run first,
 * because it loads the CSV tables, publishes the instance and computes the mission slots.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using com.adjust.sdk;

public class StageDataManager : ExtendedMonoBehaviour
{
    /// <summary>
    /// Stays null until the first InitStageDataManager call, and later calls do not replace it.
    /// </summary>
    private static StageDataManager StageDataManagerInstance = null;

    public static StageDataManager instance
    {
        get
        {
            return StageDataManagerInstance;
        }
    }

    //外部参照--------------------------------------------//
    //-----------------------------------------------//
    private bool bDataInitFlg = false;
    /// <summary>
    /// Each row is read at the mission slot index plus one, with column 0 holding the mission's
    /// stage tag and column 1 its point value.
    /// </summary>
    private string[,] stStageMissionList = null;
    /// <summary>
    /// Column 0 holds a stage tag and column 1 its display name.
    /// </summary>
    private string[,] stStageNameList = null;

    public bool TutorialEndFlg { get { return p_bTutorialEndFlg; } }
    private bool p_bTutorialEndFlg = false;

    public void InitStageDataManager()
    {
        if (bDataInitFlg == false)
        {
            stStageMissionList = LoadCSV("Mission_Data", true);
            stStageNameList = LoadCSV("StageNameList", true);
            bDataInitFlg = true;
        }
        if (StageDataManagerInstance == null)
        {
            StageDataManagerInstance = this;
        }

        // Runs on every init call, so the mission slots always reflect the string currently saved
        // in "Game.StageMission".
        GetStageMissionChallengeIndex();
    }

    /// <summary>
    /// Get the display name of the stage.
    /// </summary>
    /// <returns>The stage name.</returns>
    /// <param name="mStageCsv">M stage no.</param>
    public string GetStageName(string mStageCsv)
    {
        // Returns an empty string for a null or empty tag, or when no row matches. The first
        // matching row wins.
        string strStageName = string.Empty;
        if (string.IsNullOrEmpty(mStageCsv) == true)
        {
            return strStageName;
        }

        for (int i = 0; i < stStageNameList.GetLength(0); i++)
        {
            //ステージ番号チェック
            if (mStageCsv.CompareTo(stStageNameList[i, 0]) == 0)
            {
                strStageName = stStageNameList[i, 1];
                break;
            }
        }

        return strStageName;
    }

    /// <summary>
    /// 指定したステージタグからチャプター番号とステージ番号が格納された配列で返します。
    /// </summary>
    /// <returns>The chapter and stage no.</returns>
    /// <param name="mStageCsv">M stage no.</param>
    public int[] GetChapterAndStageNo(string mStageCsv)
    {
        // "3_12" gives {3, 12}, a tag without '_' gives {-1, -1}, and "1_2_3" gives {1, 2}. A part
        // that is not a number makes int.Parse throw.
        int[] iStageNo = new int[] { -1, -1 };
        if (0 <= mStageCsv.IndexOf('_'))
        {
            string[] stStageNo = mStageCsv.Split('_');
            iStageNo[0] = int.Parse(stStageNo[0]);
            iStageNo[1] = int.Parse(stStageNo[1]);
        }

        return iStageNo;
    }

    public int GetChapterNo(string mStageCsv)
    {
        return StageCsvNameSplit(mStageCsv, 0);
    }

    public int GetStageNo(string mStageCsv)
    {
        return StageCsvNameSplit(mStageCsv, 1);
    }

    private int StageCsvNameSplit(string mStageCsv, int mIndex)
    {
        // An index of 0 returns the chapter and 1 returns the stage, so a malformed tag gives -1.
        int[] iStageNo = GetChapterAndStageNo(mStageCsv);
        return iStageNo[mIndex];
    }

    /// <summary>
    /// タスタの突破フラグを判定します。
    /// </summary>
    /// <returns><c>true</c>, if clear event was staged, <c>false</c> otherwise.</returns>
    /// <param name="mStageCsv">M stage no.</param>
    public bool StageClearEvent(string mStageCsv)
    {
        //イベント終了判定
        //  チャプター番号_ステージ番号 として定義を行う
        if (mStageCsv.CompareTo("1_5") == 0) return true;
        // Returns true for eight fixed tags, one for each of chapters 1 to 8, and false for any
        // other tag. An empty tag reaches the logging branch below.
        if (mStageCsv.CompareTo("2_19") == 0) return true;
        if (mStageCsv.CompareTo("3_18") == 0) return true;
        if (mStageCsv.CompareTo("4_42") == 0) return true;
        if (mStageCsv.CompareTo("5_37") == 0) return true;
        if (mStageCsv.CompareTo("6_17") == 0) return true;
        if (mStageCsv.CompareTo("7_31") == 0) return true;
        if (mStageCsv.CompareTo("8_24") == 0) return true;

        //===== ERROR処理 =====//
        if (string.IsNullOrEmpty(mStageCsv) == true)
        {
            // Logs the error and sends an analytics event, and then still returns false.
            Debug.Log(MyDebug.LogColor.Red("ERROR:StageClearEvent-0001"));
            SetUnityAnalytics("ERROR", "StageClearEvent-0001", 1);
        }

        return false;
    }

    /// <summary>
    /// Holds the last result of StageStartEvent and is read back through Get_StageStartEvent.
    /// </summary>
    private bool StageStartEventFlg = false;

    //ストーリー開始判定メソッド
    public bool StageStartEvent(string mStageCsv)
    {
        // Reset on every call so the flag reflects only this tag. Only the chapter-opening tags
        // "1_0" to "8_0" set it.
        StageStartEventFlg = false;
        if (mStageCsv.CompareTo("1_0") == 0) StageStartEventFlg = true;
        if (mStageCsv.CompareTo("2_0") == 0) StageStartEventFlg = true;
        if (mStageCsv.CompareTo("3_0") == 0) StageStartEventFlg = true;
        if (mStageCsv.CompareTo("4_0") == 0) StageStartEventFlg = true;
        if (mStageCsv.CompareTo("5_0") == 0) StageStartEventFlg = true;
        if (mStageCsv.CompareTo("6_0") == 0) StageStartEventFlg = true;
        if (mStageCsv.CompareTo("7_0") == 0) StageStartEventFlg = true;
        if (mStageCsv.CompareTo("8_0") == 0) StageStartEventFlg = true;

        //===== ERROR処理 =====//
        if (string.IsNullOrEmpty(mStageCsv) == true)
        {
            Debug.Log(MyDebug.LogColor.Red("ERROR:StageStartEvent-0001"));
            SetUnityAnalytics("ERROR", "StageStartEvent-0001", 1);
        }

        return StageStartEventFlg;
    }

    /// <summary>
    /// Returns the last computed result without checking again.
    /// </summary>
    public bool Get_StageStartEvent
    {
        get { return StageStartEventFlg; }
    }

    //有料保証ストーリー開始判定メソッド
    public bool FirstStageCheck(string mStageCsv)
    {
        // True only for "1_0"; null and empty return false.
        if (string.IsNullOrEmpty(mStageCsv) == false)
        {
            if (mStageCsv.CompareTo("1_0") == 0)
            {
                return true;
            }
        }
        return false;
    }

    //有料保証ストーリー開始判定メソッド
    public bool StageCheck_Target(string mStageCsv, string mTargetStage)
    {
        // Exact comparison against any given target tag; a null or empty tag returns false.
        if (string.IsNullOrEmpty(mStageCsv) == false)
        {
            if (mStageCsv.CompareTo(mTargetStage) == 0)
            {
                return true;
            }
        }
        return false;
    }


    //SideStory用
    public bool FirstStageEndCheck(string mStageCsv)
    {
        // True only for "1_5", which is also the chapter 1 tag in StageClearEvent.
        if (string.IsNullOrEmpty(mStageCsv) == false)
        {
            if (mStageCsv.CompareTo("1_5") == 0)
            {
                return true;
            }
        }
        return false;
    }

    //トゥルーエンディング用
    public bool TrueEndStageCheck(string mStageCsv)
    {
        // True only for "8_24".
        if (string.IsNullOrEmpty(mStageCsv) == false)
        {
            if (mStageCsv.CompareTo("8_24") == 0)
            {
                return true;
            }
        }
        return false;

    }

    //=========================================================================================================//
    //
    //
    //  ミッションシステムに使用する汎用的なメソッド
    //
    //
    //==========================================================================================================//

    private void ResetChallengeMissionIndexData()
    {
        // A value of -1 means "no slot" for both indexes, which the *_MissionFlg properties test.
        This_StageMissionIndex = -1;
        Next_StageMissionIndex = -1;
    }

    private void SetChallengeMissionIndexData(int mIndex, int mPPLength)
    {
        // The post-increment stores the original index, after which mIndex points at the next
        // slot. Index 2 with a length of 5 gives This 2 and Next 3, while index 4 with a length of
        // 5 gives This 4 and Next -1.
        This_StageMissionIndex = mIndex++;

        if (mIndex < mPPLength)
        {
            Next_StageMissionIndex = mIndex;
        }
        else
        {
            Next_StageMissionIndex = -1;
        }
    }

    private void GetStageMissionChallengeIndex()
    {
        // The scan runs left to right and skips '2' characters. A '1' becomes the current mission,
        // with the next slot after it. A '0' found before any '1' leaves no current mission and
        // marks that locked slot as next. "2210" gives This 2 and Next 3; "2200" gives This -1 and
        // Next 2; an empty or all-'2' string leaves both at -1.
        string mStageMissionText = PPManager.instance.GetString("Game.StageMission", string.Empty);
        int Mission_PP_Length = mStageMissionText.Length;
        ResetChallengeMissionIndexData();

        for (int Mission_Index = 0; Mission_Index < Mission_PP_Length; Mission_Index++)
        {
            if (mStageMissionText[Mission_Index].CompareTo('1') == 0)
            {
                //今回戦うメッセージ
                //今回戦うミッションのインデックスを格納して、1つ進んだトコをロックなしで格納

                SetChallengeMissionIndexData(Mission_Index, Mission_PP_Length);
                break;
            }
            else if (mStageMissionText[Mission_Index].CompareTo('0') == 0)
            {
                //ロック中データ
                //今回戦う欄は無し（今戦える物は無い）
                //ロックデータを格納する
                This_StageMissionIndex = -1;
                Next_StageMissionIndex = Mission_Index;
                break;
            }
        }
    }

    private int This_StageMissionIndex = -1;
    private int Next_StageMissionIndex = -1;

    //-----------------------------------------//
    //ミッションの状態管理
    //-----------------------------------------//
    public bool This_MissionFlg
    {
        //戦える物があったらture
        get { return 0 <= This_StageMissionIndex ? true : false; }
    }

    /// <summary>
    /// True when a following slot exists, whether it is locked or is the one after the current
    /// mission.
    /// </summary>
    public bool Next_MissionFlg
    {
        get { return 0 <= Next_StageMissionIndex ? true : false; }
    }

    //-----------------------------------------//
    //Private Get Data Index
    //-----------------------------------------//
    private int GetCsvIndex_ThisStageMissionIndex
    {
        // Turns a slot index into a row of stStageMissionList, so slot 0 reads row 1.
        get { return This_StageMissionIndex + 1; }
    }

    private int GetCsvIndex_NextStageMissionIndex
    {
        get { return Next_StageMissionIndex + 1; }
    }

    //-----------------------------------------//
    //ミッションで使用するCSVの情報
    //ミッションのTagと獲得できるポイントを取得
    //-----------------------------------------//
    public string This_MissionCSVName
    {
        get
        {
            // Returns an empty string or -1 when there is no matching slot. The point value is
            // parsed from column 1 with int.Parse.
            if (This_MissionFlg == true)
            {
                return stStageMissionList[GetCsvIndex_ThisStageMissionIndex, 0];
            }
            return string.Empty;
        }

    }

    public int This_MissionPoint
    {
        get
        {
            if (This_MissionFlg == true)
            {
                return int.Parse(stStageMissionList[GetCsvIndex_ThisStageMissionIndex, 1]);
            }
            return -1;
        }
    }

    public string Next_MissionCSVName
    {
        get
        {
            if (Next_MissionFlg == true)
            {
                return stStageMissionList[GetCsvIndex_NextStageMissionIndex, 0];
            }
            return string.Empty;
        }
    }

    public int Next_MissionPoint
    {
        get
        {
            if (Next_MissionFlg == true)
            {
                return int.Parse(stStageMissionList[GetCsvIndex_NextStageMissionIndex, 1]);
            }
            return -1;
        }
    }

    //戦えるミッションなら1.ロックがかかってるミッションなら2.どちらでもない場合は-1を返す
    public int CheckMissionChallenge(string mStageCsv)
    {
        //チャレンジ中のミッションか
        if (This_MissionFlg == true)
        {
            // Returns 1 when the tag matches the current mission, 2 when it matches the next slot,
            // and -1 otherwise.
            if (This_MissionCSVName.CompareTo(mStageCsv) == 0)
            {
                return 1;
            }
        }
        //ロック中のミッションか
        if (Next_MissionFlg == true)
        {
            if (Next_MissionCSVName.CompareTo(mStageCsv) == 0)
            {
                return 2;
            }
        }
        return -1;
    }

    //ミッション挑戦中のメッセージか判定します。（チャレンジ中HIT）→1、階層アンロックチャースター中HIT→2、どちらにも違えばfalse
    public bool MissionChallenge(string mStageCsv)
    {
        int iMissionNo = CheckMissionChallenge(mStageCsv);
        //今挑戦してるか？
        if (iMissionNo == 1)
        {
            return true;
        }

        //階層ミッションのアンロックチェックスター
        if (Next_MissionFlg == true)
        {
            // A match on the next slot returns true in every case, but unlocks the slot only when
            // there is no current mission and its character is '0'. With "220" and slot 2's tag,
            // '1' is written and the slots become This 2 and Next -1. The length was read before
            // the write, and the write does not change it.
            if (Next_MissionCSVName.CompareTo(mStageCsv) == 0)
            {
                string mStageMissionText = PPManager.instance.GetString("Game.StageMission", string.Empty);
                int Mission_PP_Length = mStageMissionText.Length;
                if (This_MissionFlg == false)
                {
                    if (mStageMissionText[Next_StageMissionIndex].CompareTo('0') == 0)
                    {
                        //新規解除ミッション
                        PPManager.instance.SetStringArrayPrefs("Game.StageMission", Next_StageMissionIndex, "1");
                        SetChallengeMissionIndexData(Next_StageMissionIndex, Mission_PP_Length);
                    }
                }
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Set when the mission scene is loaded and cleared by MissionComplete. It lets MissionComplete
    /// record a clear only after a launch.
    /// </summary>
    private bool MissionFlg = false;
    public bool bMissionChallengeFlg { get { return MissionFlg; } }

    //MissionRoomの遷移を行う。
    public void MissionChallengeAnimationPlay()
    {
        // Needs a current mission whose stage is already open, meaning its character is not '0'.
        // Otherwise the method only logs an error and loads nothing.
        if (This_MissionFlg == true)
        {
            //挑戦する前に次のステージデータが存在しているかを抜いておく（不正解禁防止）
            if (GetTagetStageOpenFlg(This_MissionCSVName) == true)
            {
                //===== 通常 =====//
                MissionFlg = true;
                SingletonMB<SceneLoadManager>.Instance.LoadScene_Mission(0.5f);
                return;
            }
        }

        Debug.LogError("Error MissionChallengeAnimationPlay");
    }

    //ミッションクリア
    public void MissionComplete()
    {
        if (MissionFlg == true)
        {
            if (This_MissionFlg == true)
            {
                // Marks the slot '2' and drops the current index. Next_StageMissionIndex is left
                // as it is until the next InitStageDataManager recomputes it.
                PPManager.instance.SetStringArrayPrefs("Game.StageMission", This_StageMissionIndex, "2");
                //挑戦してたミッションは消しておく
                This_StageMissionIndex = -1;
            }
        }
        // Reset whether or not a clear was recorded.
        MissionFlg = false;
    }


    //===============================================//

    public bool GetSkipLoadForGameScene()
    {
        string mStagePP = PPManager.instance.GetString(PPKey.Stage_Comp(1), string.Empty);
        // Reads character 5 of chapter 1's string and returns false when that stage is cleared
        // ('2'), true otherwise.
        return ((0 == mStagePP[5].CompareTo('2')) ? false : true);
    }

    public bool GetTutorialClearFlg()
    {
        string mStagePP = PPManager.instance.GetString(PPKey.Stage_Comp(2), string.Empty);

        // Same test as above, applied to character 5 of chapter 2's string.
        return ((0 == mStagePP[5].CompareTo('2')) ? false : true);
    }

    /// <summary>
    /// ステージタグのクリアステータスを取得します。
    /// </summary>
    /// <returns><c>true</c>, if target stage clear flag was gotten, <c>false</c> otherwise.</returns>
    /// <param name="mCsvName">M stage no.</param>
    public bool GetTagetStageClearFlg(string mCsvName)
    {
        int iChapterNo = GetChapterNo(mCsvName);
        int iStageNo = GetStageNo(mCsvName);
        string mStagePP = PPManager.instance.GetString(PPKey.Stage_Comp(iChapterNo), string.Empty);

        // True only for '2'. For example, "4_7" reads character 7 of chapter 4's string.
        return ((0 == mStagePP[iStageNo].CompareTo('2')) ? true : false);
    }

    //-----------------------------------------//
    //チャプター開放ステータスの確認
    //-----------------------------------------//

    /// <summary>
    /// ストーリーの一時解放読み返し専用判定
    /// </summary>
    /// <returns><c>true</c>, if target stage open read back flag was gotten, <c>false</c> otherwise.</returns>
    /// <param name="mCsvName">M stage no.</param>
    public bool GetTagetStageOpenReadBackFlg(string mCsvName)
    {
        //次のチャプターを開いているか判定
        int iChapterNo = GetChapterNo(mCsvName) - 1;

        string mText = PPManager.instance.GetString("Stage.OpenChapter", string.Empty);

        // "Stage.OpenChapter" is indexed by chapter minus one, so "3_0" reads character 2. Only
        // '2' counts here.
        return ((0 == mText[iChapterNo].CompareTo('2')) ? true : false);
    }

    /// <summary>
    /// 指定したステージタグが開放済みなのか判定を行います
    /// </summary>
    /// <returns><c>true</c>, if target stage open flag was gotten, <c>false</c> otherwise.</returns>
    /// <param name="mCsvName">M stage no.</param>
    public bool GetTagetStageOpenFlg(string mCsvName)
    {
        int iChapterNo = GetChapterNo(mCsvName);
        int iStageNo = GetStageNo(mCsvName);
        string mStagePP = PPManager.instance.GetString(PPKey.Stage_Comp(iChapterNo), string.Empty);

        // Any character other than '0' counts as open, so both '1' and '2' return true.
        return ((0 == mStagePP[iStageNo].CompareTo('0')) ? false : true);
    }

    /// <summary>
    /// ステージ開始セットメソッド
    /// </summary>
    /// <param name="mCsvName">M CSV name.</param>
    public void MainStory_StartSetting(string mCsvName, int mDeleteTicketCount)
    {
        try
        {
            // An empty tag sets an error code and the None mode and returns before anything is
            // saved. Any exception thrown later does the same in the catch block.
            if (string.IsNullOrEmpty(mCsvName) == true)
            {
                GlobalData.stErrorCode = "PlayingText 0";
                AppManager.instance.AppGameMode = enumGameMode.None;
                return;
            }
            AppManager.instance.AppGameMode = enumGameMode.MainStory;

            //開始時はロック状態にしておく
            PPManager.instance.SetString("Playing.CsvName", mCsvName, false);
            PPManager.instance.SetString("Playing.CompleteCsvName", string.Empty, false);  //山札リセット
            PPManager.instance.SetString("Playing.NextCsvName", string.Empty, false);
            PPManager.instance.SAVE();

            //チャレンジデータ保存
            GlobalData.sPlayingCsvName = mCsvName;
            int[] iStageNo = GetChapterAndStageNo(mCsvName);
            GlobalData.iChallengeChapter = iStageNo[0];
            GlobalData.iChallengeStgNum = iStageNo[1];

            //DEBUG LOGS
            DEBUG_CSVLoadLog(mCsvName);

            //チケット消費(初回はスキップ)
            if (0 != mDeleteTicketCount)
            {
                // A count of 0 skips the ticket; any other value removes exactly one ticket.
                AppManager.instance.GC_TicketManager.DeleteTicket();
            }

            //早期クリアボーナス
            if (StageStartEvent(mCsvName) == true)
            {
                //ポップアップで受け取ったかどうか
                if (AppManager.instance.GC_EarlyClearManager.SkipEarlyClearBonus(mCsvName, 2, "3_0", true))
                {
                    Debug.Log(MyDebug.LogColor.Yellow("ChapterNo2 EarlyClearBonus Skip !!!!!"));
                }
                else if (AppManager.instance.GC_EarlyClearManager.SkipEarlyClearBonus(mCsvName, 4, "5_0", true))
                {
                    Debug.Log(MyDebug.LogColor.Yellow("ChapterNo4 EarlyClearBonus Skip !!!!!"));
                }
                else if (AppManager.instance.GC_EarlyClearManager.SkipEarlyClearBonus(mCsvName, 5, "6_0", true))
                {
                    Debug.Log(MyDebug.LogColor.Yellow("ChapterNo5 EarlyClearBonus Skip !!!!!"));
                }

                // Runs after the skip chain, whatever its outcome. Only the first
                // SkipEarlyClearBonus call that returns true stops the calls after it.
                AppManager.instance.GC_EarlyClearManager.ChallengeStart_EarlyClear(GlobalData.iChallengeChapter);
            }

            if (StageClearEvent(mCsvName) == true)
            {
                // Chapter-end tags close the early-clear challenge for the chapter, and the tag is
                // checked a second time.
                AppManager.instance.GC_EarlyClearManager.ChallengeFinish_EarlyClear(GlobalData.iChallengeChapter);
                AppManager.instance.GC_EarlyClearManager.ChallengeFinish_EarlyClear_DoubleCheck(mCsvName);
            }

        }
        catch (Exception e)
        {
            Debug.Log("[[ERROE StageStartSetting ]] Examine >> " + e);
            GlobalData.stErrorCode = "PlayingSave -1";
            AppManager.instance.AppGameMode = enumGameMode.None;
        }
    }

    /// <summary>
    /// ストーリー終了時のセッティングを行います
    /// </summary>
    /// <param name="mNextCsvName">M next CSV name.</param>
    public void MainStory_ClearSetting(string mNextCsvName = "")
    {
        try
        {
            // Reads the tag persisted when the stage started, not the GlobalData copy, and stops
            // with an error code if that tag is empty.
            string mCsvName = PPManager.instance.GetString("Playing.CsvName", string.Empty);
            if (string.IsNullOrEmpty(mCsvName) == true)
            {
                GlobalData.stErrorCode = "PlayingText 0";
                AppManager.instance.AppGameMode = enumGameMode.None;
                return;
            }

            //adjustイベント発火処理
            if (mNextCsvName == "2_0" && AppManager.instance.CheckEndFlg_Stage1_TrueRoute() == false)
            {
                //2章突入イベント
                AdjustEvent mAdjustEvent = new AdjustEvent("ADJUST_EVENT_TOKEN_CHAPTER2");
                Adjust.trackEvent(mAdjustEvent);
            }

            // Chapter entry events are sent to Adjust only when the next tag opens that chapter
            // and the matching true-route flag is false.
            if (mNextCsvName == "3_0" && AppManager.instance.CheckEndFlg_Stage2_TrueRoute() == false)
            {
                //3章突入イベント
                AdjustEvent mAdjustEvent = new AdjustEvent("ADJUST_EVENT_TOKEN_CHAPTER3");
                Adjust.trackEvent(mAdjustEvent);
            }

            //ステージ状態フラグをセーブ
            Save_StgComp(mCsvName, "2");
            // Save_StgComp only overwrites '0' or '1', so a cleared stage never goes back to '1'.
            // An empty next tag is skipped.
            Save_StgComp(mNextCsvName, "1");

            //次へ進むステージが空文字だったらチャプターロックを付与
            Save_OpenChapter(mNextCsvName);

            // The stage being played is emptied, and the finished and next tags are recorded
            // before one explicit SAVE.
            PPManager.instance.SetString("Playing.CsvName", string.Empty, false);
            PPManager.instance.SetString("Playing.CompleteCsvName", mCsvName, false);
            PPManager.instance.SetString("Playing.NextCsvName", mNextCsvName, false);
            PPManager.instance.SAVE();

            //プロフィール・ギャラリーの解放データ保存
            AppManager.instance.SaveProfileData(string.Empty, mCsvName, '1');
            AppManager.instance.SaveStillData();
            Save_TitleAnimation1PlayerPrefs(mCsvName);

            //共通
            GlobalData.sPlayingCsvName = string.Empty; ;
            // -1 marks that no main story stage is in progress.
            GlobalData.iChallengeChapter = -1;
            GlobalData.iChallengeStgNum = -1;

            //チュートリアルスタートステージならそれ以降のStory1を読めるようにする
            if (PPManager.instance.GetInt("TutorialEnd.Stage1", 0) == 0)
            {
                // Happens only once: when "1_5" is cleared while "TutorialEnd.Stage1" is still 0,
                // it saves 1 and raises TutorialEndFlg.
                if (instance.FirstStageEndCheck(mCsvName))
                {
                    PPManager.instance.SetInt("TutorialEnd.Stage1", 1, mAutoSave: true);
                    p_bTutorialEndFlg = true;
                }
            }
        }
        catch (Exception e)
        {
            Debug.Log("[[ERROE StageClearSetting ]] Examine >> " + e);
            // Unlike the start handlers, this failure path does not reset the game mode.
            GlobalData.stErrorCode = "PlayingSave -1";
        }
    }

    /// <summary>
    /// When true, SideStory_ClearSetting does not record a completion.
    /// </summary>
    private bool bTryReadingFlg = false;
    public bool bLookTryReading = false;

    /// <summary>
    /// ストーリー開始時に状態を変更する
    /// </summary>
    /// <param name="mCsvName">M CSV name.</param>
    public void SideStory_StartSetting(string mCsvName, bool mTryReadingFlg = false)
    {
        try
        {
            if (string.IsNullOrEmpty(mCsvName) == true)
            {
                GlobalData.stErrorCode = "PlayingText 0";
                AppManager.instance.AppGameMode = enumGameMode.None;
                return;
            }

            bTryReadingFlg = mTryReadingFlg;
            bLookTryReading = mTryReadingFlg;
            AppManager.instance.AppGameMode = enumGameMode.SideStory;
            //DEBUG LOGS
            GlobalData.sPlayingShortStoryName = mCsvName;
            GlobalData.iChallengeChapter = 99;
            // Chapter 99 marks a side story, and the stage number is the single digit at character
            // index 2 of the tag. A non-digit there makes Parse throw, which the catch block
            // handles.
            GlobalData.iChallengeStgNum = int.Parse(mCsvName[2].ToString());
            DEBUG_CSVLoadLog(mCsvName);

        }
        catch (Exception e)
        {
            Debug.Log("[[ERROE StageStartSetting ]] Examine >> " + e);
            GlobalData.stErrorCode = "PlayingSave -1";
            AppManager.instance.AppGameMode = enumGameMode.None;
        }

    }

    /// <summary>
    /// SideStoryの終了後に状態を変更する
    /// </summary>
    public void SideStory_ClearSetting()
    {
        try
        {
            int PPindex = GlobalData.iChallengeStgNum - 1;

            Debug.Log("SideStory_ClearSetting");
            Debug.Log("sPlayingShortStoryName >> " + GlobalData.sPlayingShortStoryName);
            Debug.Log("PPindex >> " + PPindex);

            if (bTryReadingFlg == false)
            {
                // Stages 1 to 5 write to index stage - 1 + 1, so stage 3 writes index 3. Stage 6
                // writes index 5 + 2 = 7. Any other number writes nothing.
                switch (GlobalData.iChallengeStgNum)
                {
                    case 1:
                    case 2:
                    case 3:
                    case 4:
                    case 5:
                        PPindex = PPindex + 1;
                        PPManager.instance.SetStringArrayPrefs("SpecialStory_Comp", PPindex, "1");
                        break;
                    case 6:
                        PPindex = PPindex + 2;
                        PPManager.instance.SetStringArrayPrefs("SpecialStory_Comp", PPindex, "1");
                        break;
                }
            }

            // The globals are reset even in try-reading mode.
            GlobalData.sPlayingShortStoryName = string.Empty;
            GlobalData.iChallengeChapter = -1;
            GlobalData.iChallengeStgNum = -1;

        }
        catch (Exception e)
        {
            Debug.Log("[[ERROE StageClearSetting ]] Examine >> " + e);
            GlobalData.stErrorCode = "PlayingSave -1";
        }
    }


    //DEBUGLOGの集約メソッド
    private void DEBUG_CSVLoadLog(string mCsvName)
    {
        Debug.Log("----- LOAD CSV DATA START -----");
        Debug.Log("Play CsvName >> " + mCsvName);
        Debug.Log("ChallengeChapter >> " + GlobalData.iChallengeChapter);
        Debug.Log("ChallengeStgNum >> " + GlobalData.iChallengeStgNum);
        Debug.Log("----- LOAD CSV DATA END -----");
    }

    private void Save_StgComp(string mCsvName, string SaveData)
    {
        if (string.IsNullOrEmpty(mCsvName) == true)
        {
            return;
        }

        int[] iStageNo = GetChapterAndStageNo(mCsvName);
        //セーブ
        string mUseKey = PPKey.Stage_Comp(iStageNo[0]);
        string Stg_CompText = PPManager.instance.GetString(mUseKey, string.Empty);
        int index = iStageNo[1]; //ステージ状態格納場所
        // Only '0' or '1' may be replaced, which keeps a '2' (cleared) in place.
        if (Stg_CompText[index].CompareTo('0') == 0 || Stg_CompText[index].CompareTo('1') == 0)
        {
            PPManager.instance.SetStringArrayPrefs(mUseKey, index, SaveData);
        }
    }

    private void Save_OpenChapter(string mCsvName)
    {
        if (string.IsNullOrEmpty(mCsvName) == true)
        {
            return;
        }

        string Stg_OpenText = PPManager.instance.GetString("Stage.OpenChapter", string.Empty);
        int index = GetChapterNo(mCsvName) - 1; // STAGEから判定したチャプター番号で格納
        // Only a '0' is raised to '1', so chapters already at '1' or '2' stay unchanged. For
        // example, "3_0" updates character 2.
        if (Stg_OpenText[index].CompareTo('0') == 0)
        {
            MyLib.MyMethod.StringChangeArray(ref Stg_OpenText, index, '1');
            PPManager.instance.SetString("Stage.OpenChapter", Stg_OpenText, mAutoSave: true);
        }
    }

    private void GameEndeingData(int mIndex)
    {

        string mEndingKey = "BadEnd1";

        AppManager.instance.SetUnityAnalytics("GameEndingComp", mEndingKey, 0);

    }

    public bool EndingTicketNoConsumption(string mCsvName)
    {
        string[] EndingTicketNoConsumptionList = new string[]{
            "2_22",
            "2_21",
            "3_19",
            "3_20",
            "4_43",
            "4_30",
            "4_35",
            "5_38",
            "7_22",
        };

        //バッドエンド中のチケット消費防止
        foreach (string mEndCsvName in EndingTicketNoConsumptionList)
        {
            // Exact match against the fixed list; any tag not in it returns false.
            if (mEndCsvName.CompareTo(mCsvName) == 0)
            {
                return true;
            }
        }

        return false;
    }

    //タップアニメーションの演出を行うメソッド=============================================================//
    public void Save_TitleAnimation1PlayerPrefs(string mCsvName)
    {
        // INDEXの順番とタイトルのアニメーション順番が一致
        string[] escapeUseCheckList = new string[] {
            "1_5",
            "2_19",
            "3_18",
            "4_42",
            "5_37",
            "7_31",
            "8_24",
            "8_17",
                            };

        // Position i in the list is the same as character i of "Title.Animation", and only the
        // first match is updated from '0' to '1'.
        string mAnimationReadOutText = PPManager.instance.GetString("Title.Animation", string.Empty); //PPから読み込み

        for (int i = 0; i < escapeUseCheckList.Length; i++)
        {
            if (escapeUseCheckList[i].CompareTo(mCsvName) == 0)
            {
                if (mAnimationReadOutText[i].CompareTo('0') == 0)
                {
                    MyLib.MyMethod.StringChangeArray(ref mAnimationReadOutText, i, '1');
                    PPManager.instance.SetString("Title.Animation", mAnimationReadOutText, mAutoSave: true);
                }
                break;
            }
        }

        //===== TrueEndStoryAnimation =====//
        if (MyLib.MyMethod.CheckStrAryData(mAnimationReadOutText, '1') == 8)
        {
            // Runs when CheckStrAryData reports 8 for '1' and slot 8 is still '0'. Any '0' or '1'
            // left in the chapter 1 to 8 completion strings stops the method with no change;
            // otherwise slot 8 is set to '1'.
            if (mAnimationReadOutText[8].CompareTo('0') == 0)
            {
                for (int mSourceAry = 0; mSourceAry < 8; mSourceAry++)
                {
                    string mCSVCheckText = PPManager.instance.GetString(PPKey.Stage_Comp(mSourceAry + 1), string.Empty);
                    if (0 <= mCSVCheckText.IndexOf('0')
                    || 0 <= mCSVCheckText.IndexOf('1'))
                    {
                        return;
                    }

                }
                //イベント用PP生成生成
                MyLib.MyMethod.StringChangeArray(ref mAnimationReadOutText, 8, '1');
                PPManager.instance.SetString("Title.Animation", mAnimationReadOutText, mAutoSave: true);
            }
        }
    }

    //=====================================================================//
    //STAGE攻略
    //=====================================================================//
    public List<Dictionary<string, string>> AnswerDict { get { return mAnswerDict; } }
    /// <summary>
    /// The same list instance is cleared and refilled on each AnswerButtonCheck, and AnswerDict
    /// exposes it.
    /// </summary>
    List<Dictionary<string, string>> mAnswerDict = new List<Dictionary<string, string>>();
    public bool AnswerButtonCheck()
    {
        // 現在のStage取得
        string mCurrentStage = PPManager.instance.GetString("Playing.CsvName", string.Empty);

        // CSV取得
        List<Dictionary<string, string>> rows = MyExtensions.LoadCSVToListDictionary("StageAnswer");

        // List初期化
        mAnswerDict.Clear();

        // 当該Stageの項目を取得する
        rows.ForEach((item) =>
        {
            // Keeps only the rows whose "StageTag" equals the persisted "Playing.CsvName". The
            // method returns true when at least one such row exists.
            if (item["StageTag"] == mCurrentStage)
            {
                mAnswerDict.Add(item);
            }
        });

        return mAnswerDict.Count > 0 ? true : false;
    }
}
