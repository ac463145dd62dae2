/*
 * Runs an adventure stage from scenario CSV tables. It loads the stage's table and a shared
 * TalkCommon table, maps each command tag to its row, and reads each row's columns for the line,
 * speaker, sprites, sounds, background, still, choice, prompt, next command and damage. Control
 * enters through Start, InitGameData and FirstAction, then StartTalk and ctrAdvTalk show one row
 * and CheckTextNextType decides how it continues; each tap reaches TapEvent, which moves on
 * through NextAdvTalk, opens a choice, picks up an item, ends the talk or ends the stage. Between
 * talks the player uses the search, file and move menus, zoomed backgrounds and enlarged items,
 * and tapped objects start "SA_" talks. State is shared through many fields and GC_GameManager
 * flags, and TapNG/TapOK bracket each transition to block and then restore input. Derived stage
 * classes customise it through the vir_ hooks.
 */
using UnityEngine;
using System.Collections;
using System.Linq;
using System.Collections.Generic;
using MyLibCSV;


/// <summary>
/// アドベンチャーのシーン専用。
/// スーパークラス。シーンからMonoBehaviourを直接継承せずに、クラスを派生して使う
/// </summary>
public class StageBase : MonoBehaviour
{
    #region CSVDataに関してのインデックス用定数
    /// <summary>
    /// Column numbers within each scenario row of AdvCsvData and AdvCsvDataCommon. Row 0 of every
    /// table is skipped by the loaders, so scenario data starts at row 1 and FirstActionSetting
    /// reads row 1 as the stage's opening row.
    /// </summary>
    protected const int Index_Serif = 0;
    protected const int Index_Name = 1;
    protected const int Index_Stand = 2;
    protected const int Index_Face = 3;
    protected const int Index_Event = 4;
    protected const int Index_SE = 5;
    protected const int Index_BGM = 6;
    protected const int Index_Voice = 7;
    protected const int Index_Bg = 8;
    /// <summary>
    /// Fade cell: its first three characters are parsed as seconds, and the whole text is appended
    /// to "Effect/FadeInOut" to pick the fade prefab, so "1.5b" waits 1.5 s per half and loads
    /// FadeInOut1.5b.
    /// </summary>
    protected const int Index_FadeTime = 9;
    protected const int Index_Illust = 10;
    /// <summary>
    /// Choice cell, split on '-': a one-digit answer count, optionally followed by a tag to jump to
    /// once every answer has been picked, then up to four answer texts, each of which may end in a
    /// {parameter}; CreateAnswerText takes it apart.
    /// </summary>
    protected const int Index_Question = 11;
    /// <summary>
    /// A non-empty cell makes the row a Teiji row. Its first character picks the item tab ('i') or
    /// the character tab ('p'), and the text from index 2 on is shown as the prompt.
    /// </summary>
    protected const int Index_FileQuestion = 12;
    /// <summary>
    /// Tag keyed by Load_AdvCsvData into AdvCommandList; rows without one are reached only by
    /// stepping from the row above.
    /// </summary>
    protected const int Index_Command = 13;
    /// <summary>
    /// Tag of the row to continue with. Its prefix also decides the end type in CheckTextNextType,
    /// and on a choice row it holds one '-'-separated tag per answer.
    /// </summary>
    protected const int Index_NextCommand = 14;
    /// <summary>
    /// Number parsed as a float that setDamageGuage subtracts from the visible gauge, or that the
    /// "miss" and "clear" effects apply to the gauges.
    /// </summary>
    protected const int Index_Damage = 15;
    #endregion

    /// <summary>
    /// Row currently shown, in AdvCsvData or, while bTalkCommon is set, in AdvCsvDataCommon; it
    /// becomes -1 after a lookup that fails in both tables.
    /// </summary>
    protected int AdvtalkIndex;

    /// <summary>
    /// Command and next-command cells of the current row, refreshed by ctrAdvTalk and read by
    /// CheckTextNextType and TapEvent; picking an answer overwrites stNextCommand with that
    /// answer's branch.
    /// </summary>
    public string stCommand = string.Empty;
    public string stNextCommand = string.Empty;
    /// <summary>
    /// Damage cell of the current Teiji or choice row; the "miss", "clear" and "clear2" effects
    /// consume it and reset it to empty.
    /// </summary>
    public string stDamageCommand = string.Empty;
    /// <summary>
    /// Backing field of AutoMode. AutoModeBefore keeps the mode setAutoModeOff switched away from
    /// so that setAutoMode can bring it back after a menu or popup.
    /// </summary>
    enumTextAutoMode emAutoMode;
    enumTextAutoMode AutoModeBefore;
    /// <summary>
    /// How the current row continues, set by CheckTextNextType and switched on by ctrAdvTalk,
    /// TapEvent, Call_TextSkip, Call_TextAuto and the Answer methods.
    /// </summary>
    protected enumTextNextType NextType;
    
    protected SM_Game GC_GameManager;
    string nl = System.Environment.NewLine;

    /// <summary>
    /// One slot for the current fade or flash instance; startEffect and the fade coroutines destroy
    /// the previous one before filling it, and Call_TapEvent_Auto does not advance while it is set.
    /// </summary>
    protected GameObject goEffect = null;
    protected GameObject goKaisouEffect = null;

    /// <summary>
    /// Sound names gathered while the scenario loads; setAudio registers them with the audio
    /// manager and then empties the lists.
    /// </summary>
    List<string> listSoundBGM = new List<string>();
    List<string> listSoundSE = new List<string>();
    /// <summary>
    /// Speaker-plus-line entries added by setBackLog on every shown row; makeBakcLogText trims the
    /// list to the last 10 before building the log text.
    /// </summary>
    List<string> listStrBackLog = new List<string>();

    protected string strQuestionText = string.Empty;
    protected string strQuestionCommond = string.Empty;
    /// <summary>
    /// Next command of the current Teiji row, saved when the Teiji prompt opens.
    /// </summary>
    protected string strFileTeijiCommond = string.Empty;
    
    /// <summary>
    /// Typing component fetched lazily by initTalk and set to null by End_TalkDataReset, so code
    /// that runs between those two calls may use it directly.
    /// </summary>
    TypingText ttTypingText;
    
    protected string strTalkingChara;
    protected string strStandChara;

    /// <summary>
    /// True while a standing character has been set up on its background by setStandChara; moveView
    /// clears it when leaving the place.
    /// </summary>
    protected bool bCharaStandBg;
    /// <summary>
    /// Blocks a second answer tap while the chosen answer animates; chkQuestion clears it each time
    /// a choice menu opens.
    /// </summary>
    protected bool AnswerReply = false;

    protected string stPlayerName = string.Empty;
    protected string stDefaultPlayerName = string.Empty;

    /// <summary>
    /// When true, FirstAction leaves the first row's event out of SetKaisou.
    /// </summary>
    protected bool bFastKaisouSkip = false;
    protected string KaisouCommond = string.Empty;
    protected string JisinCommond = string.Empty;

    /// <summary>
    /// Set true whenever an effect, prompt or popup takes over input, and cleared by every TapOK.
    /// </summary>
    bool TapEventDelegate;
    /// <summary>
    /// One-shot flags set together by ArchiveGetSkip: the next ctrAdvTalk skips writing its line
    /// and advances at once, and the next setAdvTalkParam_Sound skips its SE; each is cleared when
    /// used.
    /// </summary>
    protected bool TextSkip;
    protected bool SESkip;
    /// <summary>
    /// Command tag to row index, for the stage table and for the TalkCommon table respectively.
    /// </summary>
    public Dictionary<string, int> AdvCommandList = new Dictionary<string, int>();
    public Dictionary<string, int> AdvCommandListCommon = new Dictionary<string, int>();

    /// <summary>
    /// Table ctrAdvTalk reads rows from. It is pointed at the common table while bTalkCommon is set
    /// and put back from strAdvCsvDataTmp for stage rows, so all reads by AdvtalkIndex hit the
    /// table that index belongs to.
    /// </summary>
    [HideInInspector]
    public string[,] AdvCsvData;
    [HideInInspector]
    public string[,] AdvCsvDataCommon;

    /// <summary>
    /// Character rows keyed by id in column 0; column 2 is the display name, and columns 3 and 4
    /// are hex colours for the line label and its outline.
    /// </summary>
    [HideInInspector]
    public string[,] CharaData;
    /// <summary>
    /// Background rows keyed by tag in column 0; column 1 is the place name shown and column 2 the
    /// prefab file name.
    /// </summary>
    [HideInInspector]
    public string[,] BackgroundData;

    /// <summary>
    /// Talk menu rows as dictionaries with "Index" and "Ans1" to "Ans4" keys, read by
    /// splitTalkMenuText.
    /// </summary>
    [HideInInspector]
    public List<Dictionary<string, string>> mTalkMenuDataCSV;
    /// <summary>
    /// One row per stage keyed "chapter_stage" in column 0, with the starting item names from
    /// column 1 on.
    /// </summary>
    [HideInInspector]
    public string[,] ItemHave;

    UITexture uitBackground;
    UITexture uitBackgroundOver;
    public GameObject goBackground;
    /// <summary>
    /// Tag last applied by setBg; passing the same tag again does not rebuild the background.
    /// scMoveView clears it after a move so the next tag is applied fresh.
    /// </summary>
    string strBeforeBg = string.Empty;

    protected GameObject goQuestionMenu;
    protected GameObject goTalkMenu;
    /// <summary>
    /// Last tag found by either command lookup; Load_AnswerData builds the saved-answer key from
    /// it, so it must still hold the choice row's tag when the choice opens.
    /// </summary>
    protected string SelectCommandName = string.Empty;
    /// <summary>
    /// True from the start of ctrAdvTalk until the talk ends; menus, overlay depth and item
    /// handling all branch on it.
    /// </summary>
    public bool bTalkingFlg = false;

    /// <summary>
    /// Set when the hidden gauge rounds to 0. The next TapEvent then starts scGameOver instead of
    /// advancing, and chkQuestion and the stop cases of ctrAdvTalk return early.
    /// </summary>
    protected bool bGameOver;
    /// <summary>
    /// Still currently shown, so setStill ignores a repeated name.
    /// </summary>
    protected string strStillNameTmp = string.Empty;

    protected GameObject goBgZm;
    protected GameObject goZmCommon;
    /// <summary>
    /// While true, setQuestionAns_DataSet leaves the tap indicator hidden after an answer.
    /// </summary>
    protected bool ItemSelectFlg = false;
    protected GameObject goOpeningText;
    /// <summary>
    /// Pending flags consumed by chkKaisou to end the sepia state or to start or end the
    /// OldfilmEffectGameAsyu effect.
    /// </summary>
    protected bool bKaisouEndFlg;
    protected bool bKaisouAsyuEndFlg;
    protected bool bkaisouAsyuStartFlg;

    public ItemManager GC_ItemManager;

    /// <summary>
    /// Tag of the row that opened the current talk, or of the last non-empty next command; passed
    /// to the vir_ end, select and item-get hooks so derived classes know which talk is running.
    /// </summary>
    public string strCommonNowStartTag;
    /// <summary>
    /// False until the first row of a talk is shown; reset when a talk ends, stops at a choice or
    /// leaves for an item pick-up.
    /// </summary>
    bool bFirstRow;
    public bool bFirstTalkFlg;
    /// <summary>
    /// Places turned into move buttons by setMakeMoveBtn, each loaded from "MoveBtn/" + place.
    /// </summary>
    public List<string> listStrMovePossiblePlace = new List<string>();

    /// <summary>
    /// When set, the end of a talk only unlocks the file button instead of reopening the menus;
    /// bSearchMenuLockBtnOn additionally ungreys the footer.
    /// </summary>
    public bool bSearchMenuLock = false;
    public bool bSearchMenuLockBtnOn = false;

    protected string strChara1TalkStatus;
    protected string strChara2TalkStatus;

    /// <summary>
    /// Counters for derived classes; InitDaiyaruCounter resets the four public ones each time the
    /// zoomed background closes.
    /// </summary>
    protected int iDaiyaruCounterFive = 0;
    public int iDaiyaruCounterFour = 0;
    public int iDaiyaruCounterThree = 0;
    public int iDaiyaruCounterTwo = 0;
    public int iDaiyaruCounterOne = 0;

    /// <summary>
    /// When a derived class sets this during vir_InitGameData, InitGameData enables input instead
    /// of starting the opening talk.
    /// </summary>
    protected bool bTansakuMode = false;

    protected string stTempStillData = string.Empty;
    string stTempGalleryCharacter;

    //アンサー用
    public Dictionary<string, string> AnswerKey = new Dictionary<string, string>();
    /// <summary>
    /// Tag passed to FirstAction; StartTalk starts the talk from it after the opening wait and any
    /// early-clear popups.
    /// </summary>
    string FirstCommandName = string.Empty;

    /// <summary>
    /// Seconds scFirstAction waits before the opening talk or popups.
    /// </summary>
    float StartFade;

    /// <summary>
    /// True once a lookup fell back to the common table; stepping on with an empty next command
    /// then stays in that table. An End row and resetAllTalkNonTag clear it.
    /// </summary>
    public bool bTalkCommon;
    /// <summary>
    /// Set when neither table knows the tag; ctrAdvTalk then closes the talk without showing a row
    /// and clears it.
    /// </summary>
    bool bNoTagStopTalk;
    public bool bTeijiFlg;
    public bool bTeijiFlgAtBg;
    /// <summary>
    /// Reference to the stage table, kept aside while AdvCsvData points at the common table.
    /// </summary>
    string[,] strAdvCsvDataTmp;
    /// <summary>
    /// Re-entry guard for TapEvent: a call arriving while another is in progress returns without
    /// doing anything.
    /// </summary>
    bool bTapTalking;
    bool bFirstShowNo;

    /// <summary>
    /// Stage names whose "fJINMON_" gauge value savePowerAllKaifuku sets back to 1.0 after a game
    /// over.
    /// </summary>
    List<string> listKaifukuStage = new List<string>
    {
        "2_12",
        "2_13",
        "2_14",
        "2_15",

        "3_7",
        "3_10",
        "3_11",

        "4_11",
        "4_27",
        "4_28",
        "4_29",
        "4_32",
        "4_33",
        "4_34",

        "7_16",
        "7_17",
        "7_18",
        "7_21",

        "8_20"
    };

    /// <summary>
    /// Command of the first choice row reached; TapEvent compares stNextCommand against it to
    /// detect a return to that choice.
    /// </summary>
    string strQuestionNow = string.Empty;

    //=================================================
    // サウンド関係変数
    //=================================================
    //BGM、ボイスの一時停止用
    string SaveTemporarilyBGM = string.Empty;
    /// <summary>
    /// BGM chosen while skipping is parked in SaveTemporarilyBGM and played later by SkipOption;
    /// for voices the name is only recorded.
    /// </summary>
    string SaveTemporarilyVOICE = string.Empty;
    
    //アサーション
    protected string[] AnswerNextCommond = new string[4];
    /// <summary>
    /// strAnswerTextSplit holds the answer count followed by the answer texts, AnswerNextCommond
    /// one next tag per answer, and AnswerParameter the {…} suffix cut from each answer, all filled
    /// by CreateAnswerText.
    /// </summary>
    protected string[] strAnswerTextSplit = new string[5];
    protected string[] AnswerParameter = new string[4];
    /// <summary>
    /// Answered flags of the open choice as read by Load_AnswerData, one character per answer, '1'
    /// once picked.
    /// </summary>
    protected string sAnswerTempData = string.Empty;
    protected string sAnswerSelectCommandName = string.Empty;
    /// <summary>
    /// Tag to jump to once every answer of the choice has been picked; strAnserFlg tracks which
    /// were picked in this play, one '0' or '1' per answer.
    /// </summary>
    string strCompQuestionChoice;
    string strAnserFlg = string.Empty;
    //==================================================
    // アーカイブ 関係
    //==================================================
    string[] EarlyClearStillName = { "still30", "still31", "still32", "still33", "still34", "still35", "still36", "still37" };

    string stOpenStillBase = string.Empty;
    /// <summary>
    /// Cached "Archive.Card" prefs string, one character per card; ArchiveGetCheck loads it on
    /// first use and marks new cards in it.
    /// </summary>
    string stData_Archive_Card = string.Empty;

    /// <summary>
    /// Card number found by the last ArchiveGetCheck, shown by ArchiveGetView.
    /// </summary>
    int ArchiveNo;

    int iQuestionNum;
    


    public GameObject goBg;
    protected string strNowBg = string.Empty;

    /// <summary>
    /// Scratch references. twpTmp is reused as-is by setTwp, setTwpFooter and setTwpItem while it
    /// is non-null, so tmpNull must clear it before a tween on another object.
    /// </summary>
    GameObject goTmp;
    GameObject goZmBg;

    TweenPosition twpTmp;
    TweenColor twcTmp;

    //=====
    public string strSelectItemName = string.Empty;

    //=====

    bool bMoveMenuOpen = false;
    /// <summary>
    /// Slot of the last move button placed by setMoveBtnPos; setMakeMoveBtn resets it to 0 after
    /// making all buttons so the next menu starts at slot 1.
    /// </summary>
    int iCounter = 0;

    /// <summary>
    /// Lock so that a second move or view change cannot start while one is running.
    /// </summary>
    protected bool bMoveViewBtn = false;

    bool bCharaNoStand = false;

    /// <summary>
    /// ファイル画面開いているか。
    /// </summary>
    public bool bFileMenuOpen = false;
    /// <summary>
    /// bFileMenuPush and bSearchMenuPush record which menu the player came from, so the end of a
    /// talk or an item view can reopen that one.
    /// </summary>
    public bool bSearchMenuOpen = false;
    bool bItemSelectMode = false;
    bool bFirstDetailClick = false;
    public bool bFileMenuPush = false;
    public bool bSearchMenuPush = false;


    /// <summary>
    /// Set by the tag-only scMoveAndTalk so that the next scMoveView greys the footer.
    /// </summary>
    bool bMoveAndTalk = false;
    /// <summary>
    /// Character last shown standing; menus and talks show it again when they close.
    /// </summary>
    string strStandCharaBefore = string.Empty;
    protected string strStandBgName = string.Empty;
    bool bFristStand = false;

    /// <summary>
    /// listStrChara and listStrItem fill the file menu tabs; listStrGetItem holds items already
    /// taken, which keeps them hidden on backgrounds and zoom views.
    /// </summary>
    public List<string> listStrChara = new List<string>();
    public List<string> listStrItem = new List<string>();
    public List<string> listStrGetItem = new List<string>();
    /// <summary>
    /// Every FileQuestion text of the stage in row order; setTeijiItem passes the 1-based position
    /// of the current prompt to the derived class.
    /// </summary>
    public List<string> listStrTeijiQuestion = new List<string>();
    /// <summary>
    /// Prefs keys that saveItem writes as 1 (got) or 0 (not got) when the stage ends through a "Sc"
    /// or "CSV" next command.
    /// </summary>
    public List<string> listStrGetItemSave = new List<string>();
    public List<string> listStrNonGetItemSave = new List<string>();
    /// <summary>
    /// Candidate tags tried in order when a TeijiTansaku tag has no direct entry.
    /// </summary>
    public List<string> listStrTemplateTag = new List<string>();

    GameObject goItem;

    /// <summary>
    /// FileQuestion text of the Teiji prompt now open.
    /// </summary>
    string strCommonTeijiText;

    /// <summary>
    /// Per-character talk flags, one '0' or '1' per talk; vir_SelectTalkMenuAuto sets positions and
    /// vir_chkCommentAuto counts the ones.
    /// </summary>
    protected string strAtoriTalkFlg = "0000";
    protected string strOsotoTalkFlg = "0000";
    protected string strSihaininTalkFlg = "0000";
    protected string strMenouTalkFlg = "0000";
    protected string strRuriTalkFlg = "0000";
    protected string strToruTalkFlg = "0000";
    protected string strKyokoTalkFlg = "0000";
    protected string strKirikoTalkFlg = "0000";

    /// <summary>
    /// True while the talk menu flow is active, so the end of a talk returns to the talk menu
    /// instead of the search menu.
    /// </summary>
    protected bool bTalkMenuOpen = false;

    /// <summary>
    /// Entries shown in the current talk menu, and those already chosen, which get a check mark
    /// when the menu is rebuilt.
    /// </summary>
    protected List<string> listTalkMenu = new List<string>();
    protected List<string> listTalkMenuTalked = new List<string>();

    string strBeforeQuestion;

    /// <summary>
    /// itemを渡した際にテキストを進めないように
    /// </summary>
    public bool bCloseNonText = false;

    /// <summary>
    /// Icon currently highlighted in the file menu.
    /// </summary>
    protected GameObject goSelectItem;
    /// <summary>
    /// True while an item picked up is shown enlarged; it also greys the file button in
    /// ctrlFooterGray.
    /// </summary>
    protected bool bCtrlGetItem = false;
    /// <summary>
    /// Set by ctrlGetItemBg so ctrlGetItem hides the item on the background; bNonDeleteItemBgZm
    /// keeps it on the zoom view. Both are cleared after each pick-up.
    /// </summary>
    protected bool bDeleteItemBg = false;

    public string strGetItemName = string.Empty;
    protected bool bNonDeleteItemBgZm = false;

    /// <summary>
    /// When set, ctrlFooterGray(false) leaves the move or search button greyed.
    /// </summary>
    protected bool bMoveInPossible = false;
    protected bool bSerchInPossible = false;

    bool bCtrlAction = false;

    /// <summary>
    /// True while an item picked up during a talk is shown, so the close button resumes that talk.
    /// </summary>
    protected bool bTalkingItemGet = false;

    /// <summary>
    /// Keeps End_TalkDataReset from stopping the SE for one talk end; set by the "tansaku" effect.
    /// </summary>
    protected bool bSELeave = false;

    /// <summary>
    /// Overlay depth saved by SetOverRayDepth_90 and SetOverRayDepth_60 for
    /// SetOverRayDepth_BeforeDepth; it has one slot, so a second save overwrites the first.
    /// </summary>
    int iBeforeDepth = 60;

    bool bChkPower = false;
    /// <summary>
    /// Makes scGameOver start only once however many taps arrive after game over.
    /// </summary>
    bool bGameOverStarted = false;

    /// <summary>
    /// Star animation popup shown by chkEndFlgAnimation and destroyed by closeEndFlgPopUp.
    /// </summary>
    GameObject goEndFlgPopUp;
    //=================================================

    enumTextAutoMode AutoMode
    {
        get { return emAutoMode; }
        // Any assignment made while the mode is Skip first re-enables input through TapOK, so
        // leaving skip also unblocks the taps it had blocked.
        set
        {
            if (emAutoMode == enumTextAutoMode.Skip)
            {
                TapOK();
            }
            emAutoMode = value;
        }
    }

    public bool isCharaStand
    {
        get { return bCharaStandBg; }
    }

    /// <summary>
    /// Each Destroy_ helper destroys its instance only when present and nulls the field, so later
    /// null checks see it gone.
    /// </summary>
    protected void Destroy_goEffect()
    {
        if (null != goEffect)
        {
            Destroy(goEffect);
            goEffect = null;
        }
    }

    protected void Destroy_goKaisouEffect()
    {
        if (null != goKaisouEffect)
        {
            Destroy(goKaisouEffect);
            goKaisouEffect = null;
        }
    }

    protected void Destroy_goBgZm()
    {
        if (null != goBgZm)
        {
            Destroy(goBgZm);
            goBgZm = null;
        }
    }

    protected void Destroy_goZmCommon()
    {
        if (null != goZmCommon)
        {
            Destroy(goZmCommon);
            goZmCommon = null;
        }
    }

    void setAllNotActive(bool bShow)
    {
        RayBlock.instance.RayBlockActive(bShow);
    }

    //=================================================

    public void TapNG()
    {
        // Blocks every tap by disabling the event handling of both the game and UI cameras; TapOK
        // undoes it.
        GC_GameManager.goCameraGame.GetComponent<UICamera>().enabled = false;
        GC_GameManager.goCameraUI.GetComponent<UICamera>().enabled = false;
    }

    public void TapOK()
    {
        // Also clears TapEventDelegate, so each path that re-enables input resets it.
        GC_GameManager.goCameraGame.GetComponent<UICamera>().enabled = true;
        GC_GameManager.goCameraUI.GetComponent<UICamera>().enabled = true;
        TapEventDelegate = false;
    }

    public void TapNGOnlyGame()
    {
        // Blocks taps on the game camera but keeps the UI camera live, used while menus are open.
        GC_GameManager.goCameraGame.GetComponent<UICamera>().enabled = false;
        GC_GameManager.goCameraUI.GetComponent<UICamera>().enabled = true;
    }

    public void TapOKOnlyUI()
    {
        // Enables UI taps without touching the game camera.
        GC_GameManager.goCameraUI.GetComponent<UICamera>().enabled = true;
    }

    /// <summary>
    /// StageBaseのStart()でコールされる予定
    /// </summary>
    protected virtual void vir_Awake()
    {
    }

    /// <summary>
    /// Empty hooks overridden by a derived stage: vir_Start runs last in Start, vir_InitGameData
    /// after the scenario and audio are loaded, vir_InitSaveData after answer state is reset.
    /// </summary>
    protected virtual void vir_Start()
    {
    }

    protected virtual void vir_InitGameData()
    {
    }

    protected virtual void vir_InitSaveData()
    {
    }

    protected virtual void vir_FinishSaveData()
    {
    }

    /// <summary>
    /// Called by ctrAdvTalk with the command of each row that has one, before the next type is
    /// decided.
    /// </summary>
    protected virtual void vir_InitCtrAdvTalk(string mSearchCommand)
    {
    }

    /// <summary>
    /// Called by TapEvent for each row with a command, before it acts on NextType.
    /// </summary>
    protected virtual void vir_TapOption(string mCommand)
    {
    }

    protected virtual void vir_EndTalkOption(string mCommand)
    {
    }

    /// <summary>
    /// Returning true at a choice row stops TapEvent from opening the choice menu; input is
    /// re-enabled and the talk stays on that row.
    /// </summary>
    protected virtual bool vir_SelectTalkOption(string mCommand)
    {
        return false;
    }

    protected virtual void vir_AnswerParameter(string mNextCommond)
    {
    }

    protected virtual void vir_ResetBgZmOpt()
    {
    }

    /// <summary>
    /// スチルが出ているときの処理
    /// </summary>
    protected virtual void vir_ChangeData(string strCommand)
    {
    }

    /// <summary>
    /// Called after a row with no fade or background change has been shown.
    /// </summary>
    protected virtual void vir_NextTalk(string strTargetCommand)
    {
    }

    void Awake()
    {
        // GC_GameManager must be fetched before ResetTalkCommon_Label, which writes its labels;
        // the SM_Game component is expected on this same object.
        GC_GameManager = gameObject.GetComponent<SM_Game>();
        ResetTalkCommon_Label();
        vir_Awake();
        Debug.Log("Awake");
    }

    void Start()
    {
        // Input stays blocked from here until the opening talk, a popup or bTansakuMode calls
        // TapOK.
        TapNG();
        GC_ItemManager = GameObject.Find("SceneManager").GetComponent<ItemManager>();
        // In error mode nothing is loaded and the error code is written to the main label instead.
        if (AppManager.instance.AppGameMode != enumGameMode.Error)
        {
            //リダイレクトのため、Csvを外部で読み込み変更出来るように追加
            CharaData = AppManager.instance.LoadCSV("CharaData");
            BackgroundData = AppManager.instance.LoadCSV("BackgroundData");
            mTalkMenuDataCSV = MyExtensions.LoadCSVToListDictionary("TalkMenu");
            ItemHave = AppManager.instance.LoadCSV("ItemHave");
            InitGameData();
        }
        else
        {
            GC_GameManager.uilFullLabel.text = GlobalData.stErrorCode;
        }
        vir_Start();
    }

    /// <summary>
    /// InitGameData()関数
    /// </summary>
    void InitGameData()
    {
        // Global flags for credits, the BGM name and continuous play are reset before any stage
        // data is read.
        GlobalData.bMoveEndCreditsFlg = false;
        GlobalData.strBGMName = string.Empty;
        GlobalData.bContinuousGame = false;
        string mCsvName = string.Empty;
        // The scenario name comes from the main-story or side-story global; any other mode leaves
        // it empty.
        switch (AppManager.instance.AppGameMode)
        {
            case enumGameMode.MainStory:
                mCsvName = GlobalData.sPlayingCsvName;
                AudioManager.instance.Set_PlayVoiceChangeVolume(false, 0.5f);
                break;
            case enumGameMode.SideStory:
                mCsvName = GlobalData.sPlayingShortStoryName;
                AudioManager.instance.Set_PlayVoiceChangeVolume(true, 0.5f);
                break;
        }
        // Answer state is reset first; the item and character lists are only filled for the main
        // story.
        InitSaveData();
        if(AppManager.instance.AppGameMode != enumGameMode.SideStory)
        {
            setItemHaveData();
            setCharaHaveData();
        }
        // Loading the scenario also gathers its BGM and SE names, so setAudio must follow it.
        Load_AdvCsvData(mCsvName);
        setAudio();
        ItemSelectFlg = false;
        vir_InitGameData();


        // Unless a derived class set bTansakuMode, the opening row is shown; otherwise the player
        // starts with input enabled.
        if (bTansakuMode == false)
        {
            FirstActionSetting();
        }
        else
        {
            TapOK();
        }
    }

    //制限のある、ストーリー毎で書き換える部分を継承して書き換え

    public void setItemHaveData()
    {
        // Reads the stage's row keyed "chapter_stage", e.g. chapter 2 stage 13 looks up "2_13",
        // and adds item names from column 1 up to the first empty cell or column 15.
        if (AppManager.instance.AppGameMode == enumGameMode.SideStory)
            return;

        string mChapterStg = GlobalData.iChallengeChapter.ToString() + "_" + GlobalData.iChallengeStgNum.ToString();
        int i = CSVMethod._GetIndex_Row(ref ItemHave, mChapterStg, 0);
        for (int j = 1; j < 16; j++)
        {
            if (ItemHave[i, j] == string.Empty)
            {
                break;
            }
            listStrItem.Add(ItemHave[i, j]);
        }
    }

    //今現在のstageでのアクティブキャラを、キャラ表示欄のみ、取得。
    //行を全てアクティブキャラとして、配列に入れる
    public void setCharaHaveData()
    {
        // Unlike the item scan, empty cells are skipped rather than ending the loop; each
        // non-empty cell among columns 1 to 16 adds that column's header name from row 0.
        string strCsvNum = GlobalData.iChallengeChapter.ToString() + "_" + GlobalData.iChallengeStgNum.ToString();
        int i = CSVMethod._GetIndex_Row(ref GC_ItemManager.CharaExplain, strCsvNum, 0);

        for (int j = 1; j < 17; j++)
        {
            if (GC_ItemManager.CharaExplain[i, j] == string.Empty)
            {
                continue;
            }
            listStrChara.Add(GC_ItemManager.CharaExplain[0, j].ToString());
        }
    }


    protected virtual void FirstActionSetting()
    {
        // bSearchMenuPush makes the end of the opening talk reopen the search menu; the talk
        // starts from the command of the first data row.
        bSearchMenuPush = true;
        string strTemp = string.Empty;
        FirstAction(AdvCsvData[1, Index_Command] + strTemp);
    }

    protected virtual void vir_setAudio()
    {
    }

    void setAudio()
    {
        // Clears every loaded sound, registers the BGM and SE names gathered from the scenario,
        // then a fixed set of effects this class plays itself, before the derived hook adds its
        // own.
        AudioManager.instance._ALLSoundDestroy(false);
        foreach (string MusicName in listSoundBGM)
        {
            AudioManager.instance._SetData_BGM(MusicName, 1.0f, true, false);
        }
        listSoundBGM.Clear();
        foreach (string SEName in listSoundSE)
        {
            AudioManager.instance._SetData_SE(SEName, 1.0f, false, false);
        }
        listSoundSE.Clear();
        AudioManager.instance._SetData_SE("get", 1.0f, false, false);
        AudioManager.instance._SetData_SE("zoom", 1.0f, false, false);
        AudioManager.instance._SetData_SE("idou", 1.0f, false, false);
        AudioManager.instance._SetData_SE("pera", 1.0f, false, false);
        AudioManager.instance._SetData_SE("walk", 1.0f, false, false);
        AudioManager.instance._SetData_SE("tansaku", 1.0f, false, false);
        AudioManager.instance._SetData_SE("kacha", 1.0f, false, false);
        AudioManager.instance._SetData_SE("gan", 1.0f, false, false);
        AudioManager.instance._SetData_SE("pan2", 1.0f, false, false);
        AudioManager.instance._SetData_SE("zinmon", 1.0f, false, false);
        AudioManager.instance._SetData_SE("miss", 1.0f, false, false);
        vir_setAudio();
    }

    /// <summary>
    /// Key for one choice's answered flags, e.g. "Playing.Answer.2_13.Q01" for scenario 2_13 and
    /// choice tag Q01; it follows sAnswerSelectCommandName, so that field must be set before the
    /// key is used.
    /// </summary>
    protected string PrefsAnswerKey
    {
        get
        {
            return "Playing.Answer" + "." + GlobalData.sPlayingCsvName + "." + sAnswerSelectCommandName;
        }
    }

    void InitSaveData()
    {
        AnswerKey.Clear();
        vir_InitSaveData();
    }

    void FinishSaveData()
    {
        // Derived data first, then stills, then the prefs save, so SAVE runs after both the hook
        // and SaveStillData.
        vir_FinishSaveData();
        AppManager.instance.SaveStillData();
        PPManager.instance.SAVE();
    }

    protected virtual void NextStageData(string mNextCommond)
    {
        // Overridable entry for recording stage completion; the default passes straight to
        // SetNextStageData.
        SetNextStageData(mNextCommond);
    }

    protected void SetNextStageData(string NextCsvName)
    {
        // In the main story a "CSV" prefix is stripped, so "CSV2_14" becomes "2_14"; the side
        // story ignores the name. Save data is flushed afterwards in every mode.
        switch (AppManager.instance.AppGameMode)
        {
            case enumGameMode.MainStory:
                if (NextCsvName.StartsWith("CSV"))
                {
                    NextCsvName = NextCsvName.Replace("CSV", string.Empty);
                }
                StageDataManager.instance.MainStory_ClearSetting(NextCsvName);
                break;
            case enumGameMode.SideStory:
                StageDataManager.instance.SideStory_ClearSetting();
                break;
        }
        FinishSaveData();
    }

    //================================================================

    /// <summary>
    /// 次のcsvから、始めてよい背景だけ始めに作っておく
    /// </summary>
    /// <param name="mCommandName"></param>
    protected void FirstAction(string mCommandName)
    {
        // Builds the first row's scene before the talk starts. The fade cell's first three
        // characters give the delay, e.g. "0.5b" waits 0.5 s; an empty cell uses
        // GlobalData.fFastTypingWait.
        FirstCommandName = mCommandName;
        Debug.Log("FirstAction mCommandName >>" + mCommandName);
        int Index = GetAdvCommandListIndex(mCommandName);

        string bg = AdvCsvData[Index, Index_Bg];
        string Event = AdvCsvData[Index, Index_Event];
        string stIllust = AdvCsvData[Index, Index_Illust];
        string stFadeTime = AdvCsvData[Index, Index_FadeTime];

        setBg(bg);

        if (!string.IsNullOrEmpty(stFadeTime))
        {
            StartFade = System.Convert.ToSingle(stFadeTime.Substring(0, 3));
        }
        else
        {
            StartFade = GlobalData.fFastTypingWait;
        }

        if (!string.IsNullOrEmpty(stIllust))
        {
            setStill(stIllust);
        }

        // Any non-empty event goes to SetKaisou, which acts only on "sk" and "ek" but clears
        // KaisouCommond either way.
        if (bFastKaisouSkip == false && string.IsNullOrEmpty(Event) == false)
        {
            SetKaisou(Event);
        }

        // "z" starts the long camera shake through SetJisin.
        if (Event == "z")
        {
            SetJisin(Event);
        }
        StartCoroutine(scFirstAction());
    }

    /// <summary>
    /// After the delay, a stage-start or stage-end early-clear popup may take over and call
    /// StartTalk from its callback; the talk starts here only when neither shows. GameStart is
    /// checked first, so when it shows a popup GameEnd is not evaluated and bEarlyCleaFlg keeps its
    /// earlier value.
    /// </summary>
    IEnumerator scFirstAction()
    {
        yield return new WaitForSeconds(StartFade);
        if (EarlyCleaCheck_GameStart() || EarlyCleaCheck_GameEnd())
        {
            TapOK();
        }
        else
        {
            StartTalk();
        }
    }

    protected virtual void StartTalk()
    {
        // Looks the tag up (index -1) and shows its row, then enables input.
        ctrAdvTalk(FirstCommandName, -1);
        TapOK();
    }

    /// <summary>
    /// 早期クリア判定
    /// </summary>
    bool pbEarlyCleaFlg;
    /// <summary>
    /// Read by setStill to allow this chapter's early-clear still.
    /// </summary>
    protected bool bEarlyCleaFlg { get { return pbEarlyCleaFlg; } }
    bool EarlyCleaCheck_GameEnd()
    {
        // Only on a stage with an end event. Returns true and shows the finish popup when the
        // manager allows it; otherwise sets the flag without a popup when the chapter's character
        // in "EarlyClearing.ChapterComp" is '3' or the bonus still is open. Returns false when no
        // popup is shown so the caller starts the talk.
        if (StageDataManager.instance.StageClearEvent(GlobalData.sPlayingCsvName))
        {
            string mCleaCheckText = PPManager.instance.GetString("EarlyClearing.ChapterComp", string.Empty);
            // Chapters are 1-based, so chapter 2 reads character index 1.
            int IndexHereChapter = GlobalData.iChallengeChapter - 1;

            if (AppManager.instance.GC_EarlyClearManager.ChallengeFinish_EarlyCleaGameStartView(GlobalData.iChallengeChapter))
            {
                PopUp_EarlyClearMini GC_ECMini = GC_GameManager.CreatePopup<PopUp_EarlyClearMini>("PopUp_EarlyClearMini", InstPos.Middle);
                GC_ECMini.ViewDialog(2, GlobalData.iChallengeChapter);
                GC_ECMini.AddEventCallback(StartTalk);
                GC_ECMini = null;
                pbEarlyCleaFlg = true;
                return true;
            }
            else if (mCleaCheckText[IndexHereChapter].CompareTo('3') == 0 || AppManager.instance.GC_EarlyClearManager.CheckOpenStill_EarlyClearBonus(GlobalData.iChallengeChapter))
            {
                pbEarlyCleaFlg = true;
                return false;
            }
        }
        pbEarlyCleaFlg = false;
        return false;
    }

    bool EarlyCleaCheck_GameStart()
    {
        if (StageDataManager.instance.StageStartEvent(GlobalData.sPlayingCsvName))
        {
            // Before the tutorial flag is set the early-clear popup comes first and its callback
            // then tries the stage-start popup; after that the stage-start popup is tried
            // directly.
            if (PPManager.instance.GetInt("TutorialEnd.Stage1", 0) == 0)
            {
                AudioManager.instance._Play("button");
                PopUp_EarlyClear PUEC = GC_GameManager.CreatePopup<PopUp_EarlyClear>("PopUp_EarlyClear", InstPos.Middle);
                PUEC.AddEventCallback(Event_PopUp_EarlyClear);
                PUEC.ViewDialog(2);
                PUEC = null;
                return true;
            }
            return CreatePopUp_EarlyClear_StageStart();
        }
        return false;
    }

    void Event_PopUp_EarlyClear(bool mflg)
    {
        // If no stage-start popup appears the talk must start here, since no other callback will
        // call StartTalk.
        if (CreatePopUp_EarlyClear_StageStart()) { } else StartTalk();
    }

    bool CreatePopUp_EarlyClear_StageStart()
    {
        // Shows the stage-start popup, whose callback starts the talk, and plays "get" after
        // registering it; returns false when the manager does not allow the popup.
        if (AppManager.instance.GC_EarlyClearManager.ChallengeStart_EarlyCleaGameStart(GlobalData.iChallengeChapter))
        {
            PopUp_EarlyClear_StageStart PU = GC_GameManager.CreatePopup<PopUp_EarlyClear_StageStart>("PopUp_EarlyClear_StageStart", InstPos.Middle);

            
            PU.ViewDialog(0);
            PU.AddEventCallback(StartTalk);
            PU = null;
            AudioManager.instance._SetData_SE("get", 1f, false, false);
            AudioManager.instance._Play("get");
            return true;

            
        }
        return false;
        
    }

    /// <summary>
    /// 会話用GameObjectの生成
    /// </summary>
    void initTalk()
    {
        // The typer is reactivated and reset to normal speed only when End_TalkDataReset cleared
        // it, so this runs once per talk.
        if (ttTypingText == null)
        {
            GC_GameManager.goTyperText.SetActive(true);
            ttTypingText = GC_GameManager.goTyperText.GetComponent<TypingText>();
            setTextSpeedChange(string.Empty,0f);
        }
        if (GC_GameManager.goTalkCommon.activeSelf == false)
        {
            GC_GameManager.goTalkCommon.SetActive(true);
        }
        // Restores both file bar tabs, which setTeijiUIOn may have hidden for a Teiji prompt.
        if (GC_GameManager.goFileMenu.transform.Find("fileBar/item").gameObject.activeSelf == false ||
            GC_GameManager.goFileMenu.transform.Find("fileBar/chara").gameObject.activeSelf == false)
        {
            GC_GameManager.goFileMenu.transform.Find("fileBar/item").gameObject.SetActive(true);
            GC_GameManager.goFileMenu.transform.Find("fileBar/item/on").gameObject.SetActive(true);
            GC_GameManager.goFileMenu.transform.Find("fileBar/chara").gameObject.SetActive(true);
        }
    }

    public void setTalkSpeedBtn(bool bFlg)
    {
        if (bFlg == true)
        {
            // Enabled shows the talk speed button lit and tappable; disabled dims it and turns off
            // its collider.
            GC_GameManager.goMiddleBtn.transform.Find("bt_TalkSpeedMenu").GetComponent<UISprite>().color = new Color32(255, 255, 255, 255);
            GC_GameManager.goMiddleBtn.transform.Find("bt_TalkSpeedMenu").GetComponent<BoxCollider>().enabled = true;
        }
        else
        {
            GC_GameManager.goMiddleBtn.transform.Find("bt_TalkSpeedMenu").GetComponent<UISprite>().color = new Color32(113, 113, 113, 120);
            GC_GameManager.goMiddleBtn.transform.Find("bt_TalkSpeedMenu").GetComponent<BoxCollider>().enabled = false;
        }
    }

    /// <summary>
    /// 会話時にタップされると、次の会話へ移行するボタンの表示切替
    /// </summary>
    /// <param name="flg"></param>
    public void TextNextTap(bool flg)
    {
        GC_GameManager.goTap.SetActive(flg);
    }

    /// <summary>
    /// [AdvCsvData]にCsvを読み込ませる
    /// </summary>
    /// <param name="mCsvName">CsvName</param>
    public void Load_AdvCsvData(string mCsvName)
    {
        // The scenario path gets a folder prefix by mode, e.g. "2_13" in the main story becomes
        // "MainStory/2_13".
        switch(AppManager.instance.AppGameMode)
        {
            case enumGameMode.MainStory:
                mCsvName = "MainStory/" + mCsvName;
                break;
            case enumGameMode.SideStory:
                mCsvName = "SubStory/" + mCsvName;
                break;
        }
        AdvCsvData = AppManager.instance.LoadCSV(mCsvName);
        // Kept so ctrAdvTalk can point AdvCsvData back at the stage table after common rows.
        strAdvCsvDataTmp = AdvCsvData;
        
        AdvCsvDataCommon = AppManager.instance.LoadCSV("TalkCommon");
        string CommandKey = string.Empty;
        string StartCommandKeyName = string.Empty;
        string strTmp = string.Empty;
        int iNextCounter = 0;

        AdvCommandList.Clear();
        listSoundBGM.Clear();
        listSoundSE.Clear();

        // A command starting with 'S' or 'T' opens a block; a two-character 'E' command is keyed
        // with that block's tag appended, so "EN" after "S01" becomes "ENS01" and each block has
        // its own end key. Other commands are keyed as written. Dictionary.Add throws on a
        // repeated key, so keys must be unique in each table.
        for (int i = 1; i < AdvCsvData.GetLength(0); i++)
        {
            strTmp = AdvCsvData[i, Index_Command];

            if (strTmp != null && strTmp.Length != 0)
            {
                if (strTmp.StartsWith("S") || strTmp.StartsWith("T"))
                {
                    StartCommandKeyName = strTmp;
                    CommandKey = strTmp;
                }
                else if (strTmp.StartsWith("E"))
                {
                    if (strTmp.Length == 2)
                    {
                        CommandKey = strTmp + StartCommandKeyName;
                    }
                    else
                    {
                        CommandKey = strTmp;
                    }
                }
                else
                {
                    CommandKey = strTmp;
                }
                AdvCommandList.Add(CommandKey, i);
            }
            // Every row, tagged or not, contributes its sounds and FileQuestion text.
            AddSoundDataName(AdvCsvData[i, Index_BGM], AdvCsvData[i, Index_SE]);
            AddTeijiQuetion(AdvCsvData[i, Index_FileQuestion]);
        }
        makeCommonTextList(iNextCounter);
    }

    /// <summary>
    /// Same keying as the stage table, for TalkCommon rows, without gathering sounds or prompts.
    /// </summary>
    void makeCommonTextList(int iNextCounter)
    {
        string CommandKey = string.Empty;
        string StartCommandKeyName = string.Empty;
        string strTmp = string.Empty;

        for (int i = 1; i < AdvCsvDataCommon.GetLength(0); i++)
        {
            strTmp = AdvCsvDataCommon[i, Index_Command];

            if (strTmp != null && strTmp.Length != 0)
            {
                if (strTmp.StartsWith("S") || strTmp.StartsWith("T"))
                {
                    StartCommandKeyName = strTmp;
                    CommandKey = strTmp;
                }
                else if (strTmp.StartsWith("E"))
                {
                    if (strTmp.Length == 2)
                    {
                        CommandKey = strTmp + StartCommandKeyName;
                    }
                    else
                    {
                        CommandKey = strTmp;
                    }
                }
                else
                {
                    CommandKey = strTmp;
                }
                AdvCommandListCommon.Add(CommandKey, i);
            }
        }
    }

    void AddSoundDataName(string mBGM, string mSE)
    {
        // Skips empty cells, the stop marker "no" and names already listed, so each sound is
        // registered once.
        if (mBGM != string.Empty
            && mBGM != "no"
            && listSoundBGM.Contains(mBGM) == false)
        {
            Debug.Log("AddBGM >> " + mBGM);
            listSoundBGM.Add(mBGM);
        }
        if (mSE != string.Empty
            && mSE != "no"
            && listSoundSE.Contains(mSE) == false)
        {
            Debug.Log("AddSE >> " + mSE);
            listSoundSE.Add(mSE);
        }
    }

    void AddTeijiQuetion(string strQuestion)
    {
        // Keeps row order and repeats, so IndexOf later finds the first occurrence of a prompt.
        if (strQuestion != string.Empty)
        {
            listStrTeijiQuestion.Add(strQuestion);
        }
    }

    /// <summary>
    /// Dictionary list から　csv指定の Key＝＞value(行) を返します
    /// </summary>
    /// <param name="mCommandName">key名称</param>
    /// <returns></returns>
    public int GetAdvCommandListIndex(string mCommandName)
    {
        // Exact tag first; every successful lookup also records the found tag in
        // SelectCommandName.
        if (AdvCommandList.ContainsKey(mCommandName))
        {
            Debug.Log("GetAdvCommandListIndex mCommandName >> " + mCommandName);
            SelectCommandName = mCommandName;
            return AdvCommandList[mCommandName];
        }
        else
        {
            //general 系はネーム部分に、item名が入っているので、item名_で検索にかける
            if (mCommandName.Contains("TeijiTansaku"))
            {
                if (mCommandName.StartsWith("EN"))
                {
                    mCommandName = "EN" + mCommandName;
                }
                // TeijiTansaku tags fall back to templates. With tag "TeijiTansaku-05-key" and
                // selected icon "key2(Clone)" the item is "key", and the candidates tried in order
                // are the tag, "EN" + tag, "TeijiTansaku-05-Wrong" and "ENTeijiTansaku-05-Wrong".
                listStrTemplateTag.Clear();
                string strItem = strSelectItemName.Replace("(Clone)", string.Empty);
                strItem = chkEndString(strItem);
                listStrTemplateTag.Add(mCommandName);
                listStrTemplateTag.Add("EN" + mCommandName);

                listStrTemplateTag.Add(mCommandName.Replace(strItem, string.Empty) + "Wrong");
                listStrTemplateTag.Add("EN" + mCommandName.Replace(strItem, string.Empty) + "Wrong");

                foreach (string tag in listStrTemplateTag)
                {
                    if (AdvCommandList.ContainsKey(tag))
                    {
                        Debug.Log("GetAdvCommandListIndex mCommandName >> " + tag);
                        SelectCommandName = tag;
                        return AdvCommandList[tag];
                    }
                }
            }
            else
            {
                // Other missing tags are retried with "SA_" replaced by "SE_", e.g. "SA_door"
                // becomes "SE_door".
                mCommandName = mCommandName.Replace("SA_", "SE_");
            }

            if (AdvCommandList.ContainsKey(mCommandName))
            {
                Debug.Log("GetAdvCommandListIndex mCommandName >> " + mCommandName);
                SelectCommandName = mCommandName;
                return AdvCommandList[mCommandName];
            }
        }
        // -1 tells Add_AdvtalkIndex to try the common table.
        Debug.Log("Dont Keys >> " + mCommandName);
        return -1;
    }

    public int GetAdvCommandListIndexCommon(string mCommandName)
    {
        // Same lookup as GetAdvCommandListIndex, against AdvCommandListCommon.
        if (AdvCommandListCommon.ContainsKey(mCommandName))
        {
            Debug.Log("GetAdvCommandListIndex mCommandName >> " + mCommandName);
            SelectCommandName = mCommandName;
            return AdvCommandListCommon[mCommandName];
        }
        else
        {
            //general 系はネーム部分に、item名が入っているので、item名_で検索にかける
            if (mCommandName.Contains("TeijiTansaku"))
            {
                if (mCommandName.StartsWith("EN"))
                {
                    mCommandName = "EN" + mCommandName;
                }
                listStrTemplateTag.Clear();
                string strItem = strSelectItemName.Replace("(Clone)", string.Empty);
                strItem = chkEndString(strItem);
                listStrTemplateTag.Add(mCommandName);
                listStrTemplateTag.Add("EN" + mCommandName);

                listStrTemplateTag.Add(mCommandName.Replace(strItem, string.Empty) + "Wrong");
                listStrTemplateTag.Add("EN" + mCommandName.Replace(strItem, string.Empty) + "Wrong");

                foreach (string tag in listStrTemplateTag)
                {
                    if (AdvCommandListCommon.ContainsKey(tag))
                    {
                        Debug.Log("GetAdvCommandListIndex mCommandName >> " + tag);
                        SelectCommandName = tag;
                        return AdvCommandListCommon[tag];
                    }
                }
            }
            else
            {
                mCommandName = mCommandName.Replace("SA_", "SE_");
            }

            if (AdvCommandListCommon.ContainsKey(mCommandName))
            {
                Debug.Log("GetAdvCommandListIndex mCommandName >> " + mCommandName);
                SelectCommandName = mCommandName;
                return AdvCommandListCommon[mCommandName];
            }
        }
        Debug.Log("Dont Keys >> " + mCommandName);
        return -1;
    }

    /// <summary>
    /// 次のテキストの種類を判定する
    /// </summary>
    /// <param name="mAdvIndex"></param>
    void CheckTextNextType(int mAdvIndex)
    {
        // Order matters: a FileQuestion cell beats a Question cell, and both beat the next-command
        // prefixes; with none of them the row is Next.
        NextType = enumTextNextType.Next;
        if (AdvCsvData[mAdvIndex, Index_FileQuestion].Length != 0)
        {
            NextType = enumTextNextType.Teiji;
            setTeijiUIOn(AdvCsvData[mAdvIndex, Index_FileQuestion]);
        }
        else if (AdvCsvData[mAdvIndex, Index_Question].Length != 0)
        {
            NextType = enumTextNextType.Select;
        }
        else if(stCommand.Length != 0 && stNextCommand.Length != 0)
        {
            // "Sc" or "CSV" ends the stage and writes the item flags; "SS" ends it without them.
            if (stNextCommand.StartsWith("Sc") || stNextCommand.StartsWith("CSV"))
            {
                NextType = enumTextNextType.StageEnd;
                saveItem();
                return;
            }
            if(stNextCommand.StartsWith("SS"))
            {
                NextType = enumTextNextType.StageEnd;
                return;
            }
            //アイテム取得で、出てきた、選択肢アイテムを配置するとエンド
            if (stNextCommand.StartsWith("IG") && stCommand.StartsWith("SE"))
            {
                // An item pick-up after an "SE" row ends the talk; after other rows "IG" stays
                // Next, and TapEvent handles the pick-up before it looks at NextType.
                NextType = enumTextNextType.End;
            }
            else if (stNextCommand.StartsWith("AE"))
            {
                NextType = enumTextNextType.AnotherEnd;
                return;
            }
            else if (stNextCommand.StartsWith("TE"))
            {
                NextType = enumTextNextType.TrueEnd;
                return;
            }
            else if (stNextCommand.StartsWith("GEA"))
            {
                // "GEA" is tested before "GE" because it also starts with "GE". Game over starts
                // as soon as the row is shown, with scene "2" for "GEA" and "1" for "GE".
                NextType = enumTextNextType.BadEnd;
                StartCoroutine(scStartGameOver("2", 3f));
                return;
            }
            else if (stNextCommand.StartsWith("GE"))
            {
                NextType = enumTextNextType.BadEnd;
                StartCoroutine(scStartGameOver("1", 3f));
                return;
            }
            else
            {
                NextType = enumTextNextType.Next;
            }
        }
        else if (stCommand.StartsWith("EN") || stCommand.StartsWith("SE"))
        {
            // Without both command cells, an "EN" or "SE" row ends the talk.
            NextType = enumTextNextType.End;
        }
    }

    /// <summary>
    /// No.取得
    /// </summary>
    /// <param name="No"></param>
    /// <returns></returns>
    public string GetCharaName(string No)
    {
        // An empty id gives an empty name; otherwise column 2 of the row whose column 0 matches.
        if (No == string.Empty)
        {
            return string.Empty;
        }
        int no = CSVMethod._GetIndex_Row(ref CharaData, No, 0);
        return CharaData[no, 2];
    }

    /// <summary>
    /// トークのラベルに入っている情報を取り除く
    /// 置き換えは、ただ消したいので、string.Empty仕様
    /// </summary>
    public void ResetTalkCommon_Label()
    {
        // Clears both labels and makes their outlines fully transparent.
        GC_GameManager.UilNameRabel.text = string.Empty;
        GC_GameManager.UilNameRabel.color = new Color32(255, 255, 255, 255);
        GC_GameManager.UilNameRabel.effectColor = new Color32(0, 0, 0, 0);

        GC_GameManager.uilFullLabel.text = string.Empty;
        GC_GameManager.uilFullLabel.color = new Color32(255, 255, 255, 255);
        GC_GameManager.uilFullLabel.effectColor = new Color32(0, 0, 0, 0);
    }

    protected void Add_AdvtalkIndex(string mCommand)
    {
        // A tag jumps to its row; an empty tag steps to the next row of the current table. If the
        // stage table lacks the tag, the common table is tried and bTalkCommon set; if both fail,
        // bNoTagStopTalk makes ctrAdvTalk close the talk.
        if (mCommand.Length != 0)
        {
            AdvtalkIndex = GetAdvCommandListIndex(mCommand);
        }
        else
        {
            AdvtalkIndex++;
        }
        if (AdvtalkIndex == -1)
        {
            bTalkCommon = true;
            AdvtalkIndex = GetAdvCommandListIndexCommon(mCommand);
        }

        if (AdvtalkIndex == -1)
        {
            bNoTagStopTalk = true;
        }
    }

    protected virtual void vir_setTeijiOpt()
    {
    }

    string GetAdvSerif()
    {
        string strSerif = string.Empty;
        if (bTalkCommon == false)
        {
            // Line text comes from whichever table AdvtalkIndex belongs to.
            strSerif = AdvCsvData[AdvtalkIndex, Index_Serif];
        }
        else
        {
            strSerif = AdvCsvDataCommon[AdvtalkIndex, Index_Serif];
        }
        return strSerif;
    }

    /// <summary>
    /// Adventure内 メインメソッドのクラス
    /// Csvを見ながらトークを進行していく
    /// </summary>
    /// <param name="mSearchCommand"></param>
    public void ctrAdvTalk(string mSearchCommand, int SelectIndex = -1)
    {
        // Shows one row: finds it, switches tables, decides the next type, applies sprites, sounds
        // and effects, writes the line and starts typing or auto mode. A call while the typer is
        // still animating is ignored.
        initTalk();
        setTalkSpeedBtn(true);
        if (ttTypingText.bAnimeStatus)
        {
            return;
        }

        // The overlay hides unless a scroll still or a zoomed background needs it.
        if (!GC_GameManager.GC_StillManager.goScrollStill.transform.Find("Scroll View").gameObject.activeSelf && !GC_GameManager.bZmBgSelect)
        {
            GC_GameManager.goOverRay.SetActive(false);
        }

        GC_GameManager.goCharacterPosition.SetActive(true);
        GC_GameManager.goComment.SetActive(false);
        bTalkingFlg = true;
        // Talks close the search menu and grey the footer for their whole length.
        closeFooterMenu(new string[] { "Search", string.Empty });
        ctrlFooterGray(true);

        // A negative SelectIndex means look up by tag; otherwise the index is used as the row
        // directly.
        if (0 > SelectIndex)
        {
            Add_AdvtalkIndex(mSearchCommand);
        }
        else
        {
            AdvtalkIndex = SelectIndex;
        }

        if (bNoTagStopTalk)
        {
            // Closes the talk the same way an End row would, so the menus come back.
            resetAllTalkNonTag();
            bNoTagStopTalk = false;
            return;
        }

        // AdvCsvData is pointed at the common table for common rows so that every later read by
        // row index in this class uses the same table as AdvtalkIndex.
        if (bTalkCommon == false)
        {
            AdvCsvData = strAdvCsvDataTmp;
            stCommand = AdvCsvData[AdvtalkIndex, Index_Command];
        }
        else
        {
            AdvCsvData = AdvCsvDataCommon;
            stCommand = AdvCsvDataCommon[AdvtalkIndex, Index_Command];
        }

        string strSerif = GetAdvSerif();

        #region comまとめの為のタグ取得
        // The first row of a talk records its command as the talk's start tag for the end and
        // select hooks.
        if (bFirstRow == false)
        {
            strCommonNowStartTag = stCommand;
            bFirstRow = true;
            bFirstTalkFlg = true;
        }
        else if (bFirstRow == true)
        {
            bFirstTalkFlg = false;
        }
        #endregion

        stNextCommand = AdvCsvData[AdvtalkIndex, Index_NextCommand];
        if (stCommand.Length != 0)
        {
            vir_InitCtrAdvTalk(stCommand);
        }
        CheckTextNextType(AdvtalkIndex);
        // Rows that stop the flow turn auto mode and the talk speed button off and, except at a
        // choice, grey the file button; a Teiji row instead opens the file menu with the damage
        // applied and the standing body ready to receive an item.
        switch (NextType)
        {

            case enumTextNextType.None:
            case enumTextNextType.Select:
            case enumTextNextType.End:
            case enumTextNextType.StageEnd:
                // After game over only the pending scGameOver continues, so nothing more is set up
                // for the row.
                if (bGameOver == true)
                {
                    return;
                }
                setAutoModeOff();

                //属性変わる可能性のある値を初期化する。
                if (NextType != enumTextNextType.Select)
                {
                    setFileBtnGray();
                }
                setTalkSpeedBtn(false);
                bFirstRow = false;
                break;
            case enumTextNextType.Teiji:

                setAutoModeOff();

                // The damage is applied at once through setDamageGuage, so a Teiji row's damage
                // cell must hold a number.
                stDamageCommand = AdvCsvData[AdvtalkIndex, Index_Damage];
                bTeijiFlg = true;
                openFooterMenu(new string[] { "File", string.Empty });
                setDamageGuage();
                SetupItemTeijiCharaButton();
                vir_setTeijiOpt();
                strFileTeijiCommond = stNextCommand;
                break;
            default:
                break;
        }

        //Skip中は、セリフを表示しない
        if (AutoMode != enumTextAutoMode.Skip)
        {
            // Outside skip, the speaker, sprites, sounds, event and line are applied; in skip only
            // the still changes, which still records its archive unlock.
            setAdvTalkParam(AdvtalkIndex);
            setEffect(AdvCsvData[AdvtalkIndex, Index_Event]);

            //TextSkip時には、別関数で文字表示をスキップすることもあるので、その際は行わない
            if (TextSkip == false)
            {
                setMessageText(strSerif);
            }
        }
        else
        {
            setStill(AdvCsvData[AdvtalkIndex, Index_Illust]);
        }

        // TextSkip advances at once without a backlog entry; otherwise the line is logged and the
        // auto mode decides how typing starts.
        if (TextSkip)
        {
            TextSkip = false;
            TapEvent();
        }
        else
        {
            #region バックログ
            setBackLog(strSerif);
            #endregion

            //Auto処理
            switch (AutoMode)
            {
                // Skip advances immediately; the auto modes type with waits and move on by
                // themselves; manual mode types unless a Teiji prompt is up.
                case enumTextAutoMode.Skip:
                    TapEvent();
                    break;
                case enumTextAutoMode.Auto:
                    ttTypingText.NoWait = false;
                    ttTypingText.textshow();
                    break;
                case enumTextAutoMode.Auto2:
                    ttTypingText.NoWait = false;
                    ttTypingText.textshow();
                    break;
                default:
                    // Resets the typing speed to normal before manual typing.
                    Call_TextAuto(0);
                    ttTypingText.NoWait = false;
                    if (bTeijiFlg == false)
                    {
                        GC_GameManager.goTalkCommon.SetActive(true);
                        ttTypingText.textshow();
                    }
                    break;
            }
        }
    }

    void saveItem()
    {
        // Writes 0 for each key in listStrNonGetItemSave, then 1 for each in listStrGetItemSave,
        // so a key in both ends as 1.
        if (listStrNonGetItemSave.Count != 0)
        {
            foreach (string strItemSaveData in listStrNonGetItemSave)
            {
                PPManager.instance.SetInt(strItemSaveData, 0);
            }
        }
        if (listStrGetItemSave.Count != 0)
        {
            foreach (string strItemSaveData in listStrGetItemSave)
            {
                PPManager.instance.SetInt(strItemSaveData, 1);
            }
        }
    }

    void setDamageGuage()
    {
        // Subtracts the damage from the visible gauge and rounds it, e.g. 0.8 - 0.25 gives 0.55,
        // then checks the hidden gauge for game over.
        float fPower = GC_GameManager.goEXP.GetComponent<UISprite>().fillAmount;
        fPower -= (float.Parse(stDamageCommand));
        GC_GameManager.goEXP.GetComponent<UISprite>().fillAmount = setMarumeProccese(fPower);

        setChkPower();
    }


    IEnumerator scChkPower()
    {
        // Blocks input, hides the talk and waits 1 s; chapters 2, 3 and 5 then load the game
        // scene, other chapters stop there.
        float fPower = GC_GameManager.goEXPhide.GetComponent<UISprite>().fillAmount;
        fPower = setMarumeProccese(fPower);

        TapNG();
        GC_GameManager.goTalkCommon.SetActive(false);
        yield return new WaitForSeconds(1.0f);

        if (GlobalData.iChallengeChapter == 2)
        {
            bChkPower = true;
            StartCoroutine(scGoToEnding(2, 32));
        }
        else if (GlobalData.iChallengeChapter == 3)
        {
            bChkPower = true;
            StartCoroutine(scGoToEnding(3, 25));
        }
        else if (GlobalData.iChallengeChapter == 5)
        {
            bChkPower = true;
            StartCoroutine(scGoToEnding(5, 16));
        }
    }

    protected IEnumerator scGoToEnding(int iChapterNum, int iStgNum)
    {
        yield return new WaitForSeconds(0.1f);
        SingletonMB<SceneLoadManager>.Instance.LoadScene_Game(0.5f);
    }

    void setChkPower()
    {

        // Checks the hidden gauge, not the visible one; a rounded value of exactly 0 sets
        // bGameOver, which TapEvent acts on at the next tap.
        if (bGameOver)
        {
            return;
        }
        float fPower = GC_GameManager.goEXPhide.GetComponent<UISprite>().fillAmount;
        fPower = setMarumeProccese(fPower);
        if (fPower == 0)
        {
            bGameOver = true;
        }
    }

    void setMessageText(string mText)
    {
        // Replaces the text only while typing is idle, so a line in progress is not cut off.
        if (!ttTypingText.bAnimeStatus)
        {
            //last clear
            GC_GameManager.uilFullLabel.text = string.Empty;
            ttTypingText.strMessageText = mText;
        }
    }

    void setAdvTalkParam(int miTalkNo)
    {
        setAdvTalkParam_Character(miTalkNo);
        setAdvTalkParam_Sound(miTalkNo);
    }

    void setAdvTalkParam_Character(int miTalkNo)
    {
        // Face and stand columns pick the sprites, the name column the label and colours.
        GC_GameManager.C_CharacterManager.InitViewCharacter(AdvCsvData[miTalkNo, Index_Face], AdvCsvData[miTalkNo, Index_Stand], true);
        setNameLabelandColor(AdvCsvData[miTalkNo, Index_Name]);
        SaveCharacterView(AdvCsvData[miTalkNo, Index_Stand]);
    }

    void setAdvTalkParam_Sound(int miTalkNo)
    {

        // SESkip drops this row's SE once, used together with TextSkip.
        if (SESkip)
        {
            SESkip = false;
        }
        else
        {
            setSE(AdvCsvData[miTalkNo, Index_SE]);
        }
        setBGM(AdvCsvData[miTalkNo, Index_BGM]);
        setVoice(AdvCsvData[miTalkNo, Index_Voice]);
    }

    #region TapEvent
    //Textを1文字ずつ表示している場合は、textをスキップする。完成している場合は、次のトークへ移行する
    public void Call_TapEvent()
    {
        //AutoMode中は、外からのコールを防ぐ。テキスト出力が完了したのを検知して移行する
        if (ttTypingText == null || AutoMode == enumTextAutoMode.Auto || AutoMode == enumTextAutoMode.Auto2)
        {
            // Auto modes advance by themselves when typing finishes, so outside taps are ignored.
            return;
        }

        // A tap during typing switches to fast speed to finish the line; a tap on a finished line
        // advances.
        if (ttTypingText.bAnimeStatus)
        {
            setTextSpeedChange("Fast",0f);
        }
        else
        {
            TapEvent();
        }
    }

    void Call_TapEvent_Auto()
    {
        // Auto mode advances only when the tap indicator is up, input is not blocked and no effect
        // is playing; otherwise control returns to the typer through
        // Call_AutoMode_ComebackProcessing.
        if (GC_GameManager.goTap.activeSelf && !RayBlock.instance.RayBlockActive() && goEffect == null)
        {
            TapEvent();
        }
        else
        {
            ttTypingText.Call_AutoMode_ComebackProcessing();
        }
    }
    #endregion

    #region ゲームオーバー処理

    string chkGameOverCSV()
    {
        // Maps the stage being played to the stage a game over restarts from, e.g. "2_12" gives
        // "2_21" and "4_33" gives "4_35"; other stages give an empty name.
        switch (GlobalData.sPlayingCsvName)
        {
            case "2_11":
            case "2_12":
            case "2_13":
            case "2_15":
                return "2_21";
            case "3_7":
                return "3_19";
            case "3_10":
            case "3_11":
                return "3_20";
            case "4_10":
            case "4_11":
                return "4_43";
            case "4_27":
            case "4_28":
            case "4_29":
                return "4_30";
            case "4_32":
            case "4_33":
            case "4_34":
                return "4_35";
            case "7_15":
            case "7_16":
            case "7_17":
            case "7_18":
            case "7_21":
                return "7_22";
        }
        return string.Empty;
    }

    void savePowerAllKaifuku()
    {

        foreach (string strTargetStg in listKaifukuStage)
        {
            // Each listed stage's gauge value is set to full, e.g. key "fJINMON_2_12" becomes 1.0.
            PPManager.instance.SetFloat("fJINMON_" + strTargetStg, 1.0f);
        }
    }

    IEnumerator scGameOver()
    {
        // Fades out, waits 1 s, records the restart stage, refills the listed gauges, clears the
        // backgrounds and hands over to ContinuousGame with the restart name.
        string strTargetCSV = chkGameOverCSV();
        goEffect = MyLib.MyMethod.setInstantiate("Effect/FadeInOut1.0b");
        MyLib.MyMethod.setParrent(ref goEffect, ref GC_GameManager.goBottomObj_Fade);
        yield return new WaitForSeconds(1.0f);
        NextStageData(strTargetCSV);
        savePowerAllKaifuku();
        Resetbg();
        resetBgZm(string.Empty);
        GC_GameManager.ContinuousGame(strTargetCSV);
    }

    IEnumerator scStartAnotherEnding()
    {
        // Records completion with an empty name, then loads the ending scene after 2 s;
        // scStartTrueEnding does the same with 3 s.
        TapNG();
        NextStageData(string.Empty);
        yield return new WaitForSeconds(2.0f);
        SingletonMB<SceneLoadManager>.Instance.LoadScene_AnotherEnd(2.0f);
    }

    IEnumerator scStartTrueEnding()
    {
        TapNG();
        NextStageData(string.Empty);
        yield return new WaitForSeconds(3.0f);
        SingletonMB<SceneLoadManager>.Instance.LoadScene_TrueEnd(3f);
    }

    protected IEnumerator scStartGameOver(string strTargetEnd, float fWaitTime)
    {
        // Started from CheckTextNextType as soon as a GE row is shown. "1" loads the first
        // game-over scene and any other value the second, each with fWaitTime.
        TapNG();
        NextStageData(string.Empty);
        yield return new WaitForSeconds(1.0f);

        if (strTargetEnd == "1")
        {
            SingletonMB<SceneLoadManager>.Instance.LoadScene_GameOver(fWaitTime);
        }
        else
        {
            SingletonMB<SceneLoadManager>.Instance.LoadScene_GameOver2(fWaitTime);
        }
    }
    #endregion


    void TapEvent()
    {
        // A tap after game over starts scGameOver once and does nothing else.
        if(bGameOver)
        {
            if (bGameOverStarted)
            {
                return;
            }
            bGameOverStarted = true;
            StartCoroutine("scGameOver");
            return;
        }
        // A nested or repeated call returns while this one is still in progress; the flag is
        // cleared when the tap has been handled.
        if(bTapTalking == true)
        {
            return;
        }
        bTapTalking = true;

        // Input is blocked while the tap is handled and re-enabled at the end unless the search
        // menu is open.
        TapNG();
        string strSerif = GetAdvSerif();
        string strFadeTime = AdvCsvData[AdvtalkIndex, Index_FadeTime];
        string strQuestion = AdvCsvData[AdvtalkIndex, Index_Question];
        string strBGM = AdvCsvData[AdvtalkIndex, Index_BGM];

        #region アイテム取得
        // A next command starting with "IG" leaves the talk and shows the item; the item close
        // button later runs the follow-up talk.
        if (stNextCommand.Length != 0 && stNextCommand.StartsWith("IG"))
        {
            setAutoModeOff();
            setTalkSpeedBtn(false);
            Call_TextAuto(0);
            TapOK();
            bFirstRow = false;
            //トークから分離
            initTalk();
            End_TalkDataReset();
            TapItemGet(stNextCommand);
            vir_TapItemGet(strCommonNowStartTag);
            bTapTalking = false;
            return;
        }
        #endregion

        if (stCommand.Length != 0)
        {
            vir_TapOption(stCommand);
        }

        switch (NextType)
        {
            case enumTextNextType.Next:
                //ここからアンサーステージ用
                if (stNextCommand == strQuestionNow && strAnswerTextSplit[0] != null)
                {
                    // At a return to the first choice, once the number of picked answers equals
                    // the answer count, the flow goes to the completion tag instead, e.g. count
                    // "3" with flags "111". The flags are then cleared so a later choice starts
                    // fresh.
                    if (strAnserFlg.Where(c => c == '1').Count() == int.Parse(strAnswerTextSplit[0]))
                    {
                        //全ての選択肢を選んだ場合は、Next先を変更
                        stNextCommand = strCompQuestionChoice;
                        strCommonNowStartTag = stNextCommand;
                        strAnserFlg = string.Empty;
                    }
                }
                //ここまでアンサーステージ用
                NextAdvTalk(stNextCommand);
                break;
            case enumTextNextType.Select:
                bFirstRow = false;

                // Assigning None while skipping also re-enables input through the AutoMode setter.
                AutoMode = enumTextAutoMode.None;

                if (strQuestionNow == string.Empty)
                {
                    strQuestionNow = stCommand;
                }

                // A derived class can take over the choice row here before the menu is built.
                if (vir_SelectTalkOption(strCommonNowStartTag))
                {
                    bTapTalking = false;
                    TapOK();
                    return;
                }
                chkQuestion(strQuestion, strSerif, stCommand, stNextCommand);

                // A choice row's damage is applied when the menu opens, and only when the cell is
                // set.
                stDamageCommand = AdvCsvData[AdvtalkIndex, Index_Damage];
                if (stDamageCommand != string.Empty)
                {
                    setDamageGuage();
                }
                break;
            case enumTextNextType.End:
                // Ends the talk, then returns the player to where they came from: the talk menu,
                // the file menu with the character standing again, or the search menu.
                setAutoModeOff();
                bFirstRow = false;
                bTalkCommon = false;
                bTalkingFlg = false;

                initTalk();
                setTalkSpeedBtn(false);
                if (GC_GameManager.goFooter.transform.Find("SettingMenu").gameObject.activeSelf)
                {
                    GC_GameManager.goFooter.GetComponent<Am_Footer>().WindowClose();
                }
                End_TalkDataReset();
                vir_EndTalkOption(strCommonNowStartTag);

                // With bSearchMenuLock the menus are left closed and only the file button is
                // unlocked.
                if (bSearchMenuLock)
                {
                    bSearchMenuLock = false;
                    bSearchMenuPush = false;
                    setFileBtnGrayOff();
                    if (bSearchMenuLockBtnOn)
                    {
                        ctrlFooterGray(false);
                        bSearchMenuLockBtnOn = false;
                    }
                    bTapTalking = false;
                }
                else
                {
                    ctrlFooterGray(false);
                    GC_GameManager.goCharacterPosition.SetActive(false);
                    if (bTalkMenuOpen)
                    {
                        setStandChara(strStandCharaBefore);
                        setTalkMenu();
                    }
                    else if (bFileMenuPush)
                    {
                        if (bCharaStandBg)
                        {
                            setStandChara(strStandCharaBefore);
                        }
                        openFooterMenu(new string[] { "File", string.Empty });
                    }
                    else
                    {
                        openFooterMenu(new string[] { "Search", string.Empty });
                    }
                    break;
                }
                break;

            case enumTextNextType.StageEnd:
                // Applies the row's BGM, closes the talk, saves the power gauge when it is shown,
                // records the next stage and loads the next scene for the mode.
                TapNG();
                setBGM(strBGM);
                End_TalkDataReset();
                vir_EndTalkOption(strCommonNowStartTag);
                if (GC_GameManager.goPowerGauge.activeSelf)
                {
                    setSavePower();
                }

                if (string.IsNullOrEmpty(stNextCommand))
                {
                    // Without a next command the stage cannot continue; the log names the scenario
                    // and AdvtalkIndex + 1, and input is re-enabled.
                    Debug.LogError(" Dont stNextCommand Tag CsvName >> " + GlobalData.sPlayingCsvName + "   AdvtalkIndex >> " + (AdvtalkIndex + 1));
                    TapOK();
                    return;
                }
                // chkSeamlessStg must run before the scene choice, since it sets
                // GlobalData.bContinuousGame read just below.
                chkSeamlessStg();
                NextStageData(stNextCommand);

                if (AppManager.instance.AppGameMode == enumGameMode.MainStory)
                {

                    // Continuous play fades and continues in this scene; otherwise the stage-clear
                    // scene loads.
                    if (GlobalData.bContinuousGame)
                    {
                        StartCoroutine("scGameContinuousGameOnFade");
                    }
                    else
                    {
                        SingletonMB<SceneLoadManager>.Instance.LoadScene_StageClear(0.5f);
                    }
                }
                else if (AppManager.instance.AppGameMode == enumGameMode.SideStory)
                {
                    // A side story leads to the special story when its flag is open, otherwise
                    // home.
                    if (AppManager.instance.CheckFlg_SpecialStoryOpne())
                    {
                        SingletonMB<SceneLoadManager>.Instance.LoadScene_SpecialStory(2f);
                    }
                    else
                    {
                        SingletonMB<SceneLoadManager>.Instance.LoadScene_Home(0.5f);
                    }
                }
                else
                {
                    SingletonMB<SceneLoadManager>.Instance.LoadScene_Home(0.5f);
                }
                break;
            case enumTextNextType.AnotherEnd:
                StartCoroutine("scStartAnotherEnding");
                break;
            case enumTextNextType.TrueEnd:
                StartCoroutine("scStartTrueEnding");
                break;
            default:
                break;
        }
        if (bSearchMenuOpen == false)
        {
            TapOK();
        }

        bTapTalking = false;
    }

    IEnumerator scGameContinuousGameOnFade()
    {
        // Fades, waits 1 s behind it, clears the backgrounds and hands over to
        // ContinuousGameOnFade.
        setFileBtnGrayOff();
        goEffect = MyLib.MyMethod.setInstantiate("Effect/FadeInOut1.0b");
        MyLib.MyMethod.setParrent(ref goEffect, ref GC_GameManager.goBottomObj_Fade);
        yield return new WaitForSeconds(1.0f);
        Resetbg();
        resetBgZm(string.Empty);
        GC_GameManager.ContinuousGameOnFade();
    }

    //1_5 本編を続けて遊べるのは、チュートリアルクリア時のみ
    void chkSeamlessStg()
    {
        // For stages 1_0 to 1_4 continuous play is switched on, and for 1_5 off, in both cases
        // only once the tutorial is cleared.
        switch (GlobalData.sPlayingCsvName)
        {
            case "1_0":
            case "1_1":
            case "1_2":
            case "1_3":
            case "1_4":
                if (StageDataManager.instance.GetTutorialClearFlg())
                {
                    GlobalData.bContinuousGame = true;
                }
                break;
            case "1_5":
                if (StageDataManager.instance.GetTutorialClearFlg())
                {
                    GlobalData.bContinuousGame = false;
                }
                break;
            default:
                break;
        }
    }
    void setAutoModeOff()
    {
        // Saves the current mode, then turns auto off and resets the text speed; setAutoMode
        // restores the saved mode.
        AutoModeBefore = AutoMode;
        AutoMode = enumTextAutoMode.None;
        Call_TextAuto(0);
    }

    void setAutoMode()
    {
        AutoMode = AutoModeBefore;
    }

    void returnAutoMode()
    {
        // Reapplies speed 1 or 2 for a restored auto mode; any other mode, Skip included, becomes
        // None.
        if (AutoMode == enumTextAutoMode.Auto)
        {
            Call_TextAuto(1);
        }
        else if (AutoMode == enumTextAutoMode.Auto2)
        {
            Call_TextAuto(2);
        }
        else
        {
            AutoMode = enumTextAutoMode.None;
        }
    }

    void resetAllTalkNonTag()
    {
        // Used when a tag is missing from both tables: closes the talk like an End row and returns
        // to the talk menu or the search menu.
        bFirstRow = false;
        bTalkCommon = false;
        bTalkingFlg = false;
        initTalk();
        TapOK();
        //トークから分離
        End_TalkDataReset();
        ctrlFooterGray(false);
        GC_GameManager.goCharacterPosition.SetActive(false);
        if (bTalkMenuOpen)
        {
            setStandChara(strStandCharaBefore);
            setTalkMenu();
        }
        else
        {
            openFooterMenu(new string[] { "Search", string.Empty });
        }
    }

    #region TapItemGet

    /// <summary>
    /// トーク中のアイテム取得。背景、拡大背景、その他から取得先を振り分ける
    /// </summary>
    /// <param name="strTargetItem"></param>
    void TapItemGet(string strTargetItem)
    {
        // The prefix picks where the item comes from: "IGBG_key" takes "key" from the background,
        // "IGZMBG_key" from the zoom view, "IG_key" from neither. An open scroll still closes so
        // the item can be seen.
        bTalkingItemGet = true;
        bTalkingFlg = false;
        if (strTargetItem.StartsWith("IGBG_"))
        {
            strTargetItem = strTargetItem.Replace("IGBG_", string.Empty);
            ctrlGetItemBg(strTargetItem);
        }
        else if (strTargetItem.StartsWith("IGZMBG_"))
        {
            strTargetItem = strTargetItem.Replace("IGZMBG_", string.Empty);
            ctrlGetItemZmBg(strTargetItem);
        }
        else
        {
            strTargetItem = strTargetItem.Replace("IG_", string.Empty);
            ctrlGetItem(strTargetItem);
        }
        if (GC_GameManager.GC_StillManager.goScrollStill.transform.Find("Scroll View").gameObject.activeSelf)
        {
            GC_GameManager.GC_StillManager.closeScrollStill();
        }
    }

    protected virtual void vir_TapItemGet(string strTargetTag)
    {
    }
    #endregion

    void resetAllTalk()
    {
        // Clears the typer's text and animation state so the next talk starts clean.
        bTalkingFlg = false;
        ttTypingText.strMessageText = string.Empty;
        ttTypingText.strViewText = string.Empty;
        ttTypingText.iTextQLen = 0;
        ttTypingText.bAnimeStatus = false;
        ttTypingText.bAnimeStatusFirstLoad = false;
        ttTypingText.bHighSpeed = false;
        ttTypingText.bNormalSpeed = false;
        ttTypingText.bAnimeStart = false;
    }

    public void End_TalkDataReset()
    {
        // Stops typing and hides the talk UI; ttTypingText is nulled so the next initTalk
        // reactivates it. The SE stops unless bSELeave was set, and that flag is cleared for the
        // next talk.
        AutoMode = enumTextAutoMode.None;
        resetAllTalk();
        GC_GameManager.goTyperText.SetActive(false);
        ttTypingText = null;
        bTalkingFlg = false;
        GC_GameManager.goTalkCommon.SetActive(false);
        if (bSELeave == false)
        {
            AudioManager.instance._Stop(enumSoundType.SE, 0.3f);
        }
        bSELeave = false;
        // Frees assets released by the talk.
        Resources.UnloadUnusedAssets();

    }

    #region Next Talk

    public int getNextAdvtalkIndex(string mNextCommand)
    {
        // A tag is looked up in the stage table; an empty tag gives the following row.
        int iNext = -1;
        if (mNextCommand.Length != 0)
        {
            iNext = GetAdvCommandListIndex(mNextCommand);
        }
        else
        {
            iNext = 1 + AdvtalkIndex;
        }
        return iNext;
    }

    /// <summary>
    /// Moves to the next row. Background, still and event come from that row, the fade time from
    /// the row being left unless CustommFadeTime is given. "EN" and empty tags keep the current
    /// start tag.
    /// </summary>
    public void NextAdvTalk(string mNextCommand, string CustommFadeTime = "")
    {
        if (mNextCommand != "EN" && mNextCommand != string.Empty)
        strCommonNowStartTag = mNextCommand;
        int iNext = getNextAdvtalkIndex(mNextCommand);
        string strLoadBg = AdvCsvData[iNext, Index_Bg];
        string stIllust = AdvCsvData[iNext, Index_Illust];
        string stFadeTime = AdvCsvData[AdvtalkIndex, Index_FadeTime];
        if (string.IsNullOrEmpty(CustommFadeTime) == false)
            stFadeTime = CustommFadeTime;

        //エフェクト処理前に初期化処理
        if (string.IsNullOrEmpty(KaisouCommond))
        {
            // Pending sepia and shake commands are read from the next row's event so ChangeData
            // can apply them behind the fade; "ze" also contains "z", so both shake commands are
            // caught.
            string strEvent = AdvCsvData[iNext, Index_Event];
            if (strEvent.Contains("sk") || strEvent.Contains("ek"))
            {
                KaisouCommond = strEvent;
            }
        }

        if (string.IsNullOrEmpty(JisinCommond))
        {
            string strEvent = AdvCsvData[iNext, Index_Event];
            if (strEvent.Contains("z") || strEvent.Contains("ze"))
            {
                JisinCommond = AdvCsvData[iNext, Index_Event];
            }
        }

        // Skip changes the scene at once; a fade cell fades; a background change without a fade
        // uses "1.5b", or "1.5w" when both a sepia and a shake command are pending; otherwise only
        // the still changes.
        if (AutoMode == enumTextAutoMode.Skip)
        {
            ChangeData(iNext, strLoadBg, stIllust);
            ctrAdvTalk(mNextCommand);
        }
        else if (string.IsNullOrEmpty(stFadeTime) == false)
        {
            StartCoroutine(scMoveAndTalk(iNext, strLoadBg, stIllust, mNextCommand, stFadeTime));
        }
        else if(string.IsNullOrEmpty(strLoadBg) == false)
        {
            if (string.IsNullOrEmpty(KaisouCommond) || string.IsNullOrEmpty(JisinCommond))
            {
                StartCoroutine(scMoveAndTalk(iNext, strLoadBg, stIllust, mNextCommand, "1.5b"));
            }
            else
            {
                StartCoroutine(scMoveAndTalk(iNext, strLoadBg, stIllust, mNextCommand, "1.5w"));
            }
        }
        else
        {
            setStill(stIllust);
            ctrAdvTalk(mNextCommand);
            vir_NextTalk(stCommand);
        }
    }

    protected IEnumerator scMoveAndTalk(int mNextIndex, string mLoadBg, string mIllust, string mNextCommand, string strFadeType)
    {
        // Input is blocked for the whole transition: wait the fade time, swap the scene while
        // covered, wait again, then show the row. "okiru" uses the camera effect for 1 s each way;
        // other types parse their first three characters, "1.5b" gives 1.5 s.
        RayBlock.instance.RayBlockActive(true);
        Destroy_goEffect();
        float FadeTime;
        if(strFadeType == "okiru")
        {
            ImagEffectManagerForUICamera.Instance.VACAOnePlay(1.0f, TapOK, 1.0f);
            FadeTime = 1.0f;
        }
        else
        {
            goEffect = MyLib.MyMethod.setInstantiate("Effect/FadeInOut" + strFadeType);
            MyLib.MyMethod.setParrent(ref goEffect, ref GC_GameManager.goBottomObj_Fade);
            FadeTime = float.Parse(strFadeType.Substring(0, 3));
        }
        yield return new WaitForSeconds(FadeTime);
        ChangeData(mNextIndex, mLoadBg, mIllust);
        if (strFadeType == "okiru")
        {
            ImagEffectManagerForUICamera.Instance.VACAOnePlayReverse(1.0f, TapOK, 1.0f);
        }
        vir_MoveAutoTalkOpt(stCommand);
        yield return new WaitForSeconds(FadeTime);
        ctrAdvTalk(mNextCommand);
        RayBlock.instance.RayBlockActive(false);
    }

    protected IEnumerator scMoveAndTalk(string mLoadBg, string mNextCommand, string strFadeType)
    {
        // Background-only version for callers that have a tag but no row index.
        RayBlock.instance.RayBlockActive(true);
        Destroy_goEffect();
        goEffect = MyLib.MyMethod.setInstantiate("Effect/FadeInOut" + strFadeType);
        MyLib.MyMethod.setParrent(ref goEffect, ref GC_GameManager.goBottomObj_Fade);
        float FadeTime = float.Parse(strFadeType.Substring(0, 3));
        yield return new WaitForSeconds(FadeTime);
        ChangeData(mLoadBg);
        yield return new WaitForSeconds(FadeTime);
        ctrAdvTalk(mNextCommand);
        RayBlock.instance.RayBlockActive(false);
    }

	protected void ChangeData(int mNextIndex, string mLoadBg, string mIllust)
    {
        // Applies a row's scene while the fade covers it. The typer must exist, since its text is
        // hidden here; pending sepia and shake commands are applied and cleared at the end.
        if (string.IsNullOrEmpty(mLoadBg) == false)
        {
            setBg(mLoadBg);
        }
        vir_ChangeData(stCommand);        
        ttTypingText.HideTextView();
        ResetTalkCommon_Label();

        setStill(mIllust);

        setAdvTalkParam_Character(mNextIndex);

        SetKaisou(KaisouCommond);
        SetJisin(JisinCommond);
    }
    protected void ChangeData(string mLoadBg)
    {
        // Background and label only, for the tag-only fade.
        if (string.IsNullOrEmpty(mLoadBg) == false)
        {
            setBg(mLoadBg);
        }
        vir_ChangeData(stCommand);
        ResetTalkCommon_Label();
    }

    string chkNameChange(string strTargetBgName, string strTargetFileName)
    {
        // For "bg_osoto" files on stages 3_1 to 3_3 the place name comes from BackgroundData rows
        // 64 to 66 instead; everything else keeps the name given.
        if (strTargetFileName.Contains("bg_osoto") == false)
        {
            return strTargetBgName;
        }
        if (GlobalData.sPlayingCsvName == "3_1"
            || GlobalData.sPlayingCsvName == "3_2"
            || GlobalData.sPlayingCsvName == "3_3")
        {
            switch (strTargetFileName)
            {
                case "bg_osoto1":
                    strTargetBgName = BackgroundData[64, 1];
                    break;
                case "bg_osoto2":
                    strTargetBgName = BackgroundData[65, 1];
                    break;
                case "bg_osoto3":
                    strTargetBgName = BackgroundData[66, 1];
                    break;
            }
            return strTargetBgName;
        }
        else
        {
            return strTargetBgName;
        }
    }

    protected virtual void vir_setSameBg(string strTarget)
    {
    }

    /// <summary>
    /// 背景画像表示
    /// </summary>
    /// <param name="SearchTag">Name[0]</param>
    protected void setBg(string SearchTag)
    {
        // An empty or repeated tag only calls vir_setSameBg. Otherwise the old background is
        // destroyed before the lookup, so a tag missing from BackgroundData leaves no background
        // and is only logged.
        if (SearchTag.Length == 0 || SearchTag == strBeforeBg)
        {
            vir_setSameBg(SearchTag);
            return;
        }
        Resetbg();
        strNowBg = SearchTag;
        try
        {
            int i = CSVMethod._GetIndex_Row(ref BackgroundData, SearchTag, 0);
            GC_GameManager.UilPlaceNameRabel.text = chkNameChange(BackgroundData[i, 1], BackgroundData[i, 2]);
            string strTargetFileName = BackgroundData[i, 2];
            // Recorded only after the lookup succeeds, so a failed tag is tried again next time.
            strBeforeBg = SearchTag;

            if (null == goBackground)
            {
                setObjBaseBg(strTargetFileName);
            }
            else
            {
                setObjOpteBg(strTargetFileName);
            }

        }
        catch (System.Exception)
        {
            Debug.Log("存在しない背景？ >> " + SearchTag);
        }
    }


    /// <summary>
    /// Parameter "{3}" plays animation 3; '*' becomes a minus sign, so "{*1}" gives -1. Taps and
    /// auto mode stay off until closeEndFlgPopUp runs.
    /// </summary>
    protected void chkEndFlgAnimation(string mAnswerParam)
    {
        if (mAnswerParam == string.Empty || mAnswerParam == null)
        { return; }
        mAnswerParam = mAnswerParam.Replace("{", string.Empty);
        mAnswerParam = mAnswerParam.Replace("}", string.Empty);

        if (mAnswerParam.Contains("*"))
        {
            mAnswerParam = mAnswerParam.Replace("*", "-");
        }

        TapEventDelegate = true;
        TapNG();
        setAutoModeOff();
        //====
        goEndFlgPopUp = MyLib.MyMethod.setInstantiate("Effect/EndFlg");
        MyLib.MyMethod.setParrent(ref goEndFlgPopUp, ref GC_GameManager.goMiddleObj_UI);
        GC_GameManager.bZmBgSelect = true;
        GC_GameManager.goOverRay.SetActive(true);
        GC_GameManager.goOverRay.GetComponent<UISprite>().depth = 90;
        goEndFlgPopUp.GetComponent<EndFlg>().AddEventCallback(closeEndFlgPopUp);
        goEndFlgPopUp.GetComponent<EndFlg>().Play_StarAnimation(int.Parse(mAnswerParam));
    }

    void closeEndFlgPopUp()
    {
        // Restores the auto mode saved when the popup opened, then re-enables input.
        setAutoMode();
        returnAutoMode();
        GC_GameManager.bZmBgSelect = false;
        GC_GameManager.goOverRay.SetActive(false);
        GC_GameManager.goOverRay.GetComponent<UISprite>().depth = 90;
        Destroy(goEndFlgPopUp);
        goEndFlgPopUp = null;
        TapOK();
    }

    protected void Resetbg()
    {
        if (null != goBackground)
        {
            Destroy(goBackground);
            goBackground = null;
        }
    }
    #endregion

    #region TextSpeed Option

    /// <summary>
    /// An empty name means normal speed, "Castam" takes the given interval, and unknown names or
    /// null change nothing.
    /// </summary>
    void setTextSpeedChange(string strTextSpeed, float CastamSpeedText = 0.0f)
    {
        if (strTextSpeed != null)
        {
            switch (strTextSpeed)
            {
                case "Fast":
                    ttTypingText.fIntervalQ = ttTypingText.fFastSpeedText;
                    break;

                case "high":
                    ttTypingText.fIntervalQ = ttTypingText.fHighSpeedText;
                    break;

                case "low":
                    ttTypingText.fIntervalQ = ttTypingText.fLowSpeedText;
                    break;

                case "Castam":
                    ttTypingText.fIntervalQ = CastamSpeedText;
                    break;

                case "":
                    ttTypingText.fIntervalQ = ttTypingText.fNormalSpeedText;
                    break;
                default:
                    break;
            }
        }
    }
    #endregion

    public void Call_TextSkip()
    {
        // Only from manual mode and only for rows that carry on (Next, Teiji or BadEnd). Skip
        // starts by showing the whole line at once and tapping.
        if (AutoMode != enumTextAutoMode.None)
        {
            return;
        }
        switch (NextType)
        {
            case enumTextNextType.None:
            case enumTextNextType.Select:
            case enumTextNextType.End:
            case enumTextNextType.StageEnd:
            case enumTextNextType.AnotherEnd:
            case enumTextNextType.TrueEnd:
                break;

            default:
                AudioManager.instance._Play("button");
                AutoMode = enumTextAutoMode.Skip;
                ttTypingText.NoWait = true;
                ttTypingText.textshow();
                Call_TapEvent();
                break;
        }
    }

    /// <summary>
    /// ボタンタップ型
    /// AutoModeを解除する
    /// </summary>
    public void btn_CancelAutoMode_Click()
    {
        // Ignored on the first row of a talk. Clearing AutoModeBefore means a later setAutoMode
        // cannot bring auto back.
        if (bFirstTalkFlg)
        {
            return;
        }
        if (!ttTypingText.bAnimeStatus)
        {
            TapNG();
        }
        AutoModeBefore = enumTextAutoMode.None;
        setFileBtnGrayOff();
        Call_TextAuto(0);
        AudioManager.instance._Play("cancel");
        TapOK();
    }
    


    /// <summary>
    /// 0 = off 1 ～　ボタン押された数に応じて速度を変える
    /// </summary>
    public void Call_TextAuto(int mSpeed)
    {
        // Ignored while skipping. 0 turns auto off; 1 and 2 start the two auto modes with
        // intervals 0.022 and 0.017; 9 only sets a 0.001 interval and a debug label, leaving
        // AutoMode unchanged. Auto does not start on None, End or StageEnd rows.
        if (AutoMode == enumTextAutoMode.Skip)
        {
            return;
        }
        if (mSpeed == 0)
        {
            ttTypingText.AutoSpeed = 0;
            setTextSpeedChange(string.Empty, 0f);
            AutoMode = enumTextAutoMode.None;
            GC_GameManager.goFooter.GetComponent<Am_Footer>().ChangeAutoMode(0);
            return;
        }

        switch (NextType)
        {
            case enumTextNextType.None:
            case enumTextNextType.End:
            case enumTextNextType.StageEnd:
                break;

            default:
                AudioManager.instance._Play("button");
                if (mSpeed != 9)
                {
                    GC_GameManager.goFooter.GetComponent<Am_Footer>().ChangeAutoMode(mSpeed);
                    GC_GameManager.goFooter.GetComponent<Am_Footer>().MenuOpenFlg = false;
                }

                ttTypingText.AutoSpeed = mSpeed;
                if (mSpeed == 1)
                {
                    AutoMode = enumTextAutoMode.Auto;
                    setTextSpeedChange("Castam", 0.022f);
                }
                else if (mSpeed == 2)
                {
                    AutoMode = enumTextAutoMode.Auto2;
                    setTextSpeedChange("Castam", 0.017f);
                }
                else if(mSpeed == 9)
                {
                    GameObject.Find("UI Root/UIPanel_UI/TopUI/DebugGame/AutoDebug/Text").transform.GetComponent<UILabel>().text = "Auto Stop";
                    setTextSpeedChange("Castam", 0.001f);
                }
                setFileBtnGray();
                break;
        }
    }

    protected void setFileBtnGray()
    {
        // Greys the file button and disables its collider; setFileBtnGrayOff undoes both.
        GC_GameManager.goFileBtn.GetComponent<UISprite>().color = new Color32(70, 70, 70, 255);
        GC_GameManager.goFileBtn.GetComponent<BoxCollider>().enabled = false;
    }

    protected void setFileBtnGrayOff()
    {
        GC_GameManager.goFileBtn.GetComponent<UISprite>().color = new Color32(255, 255, 255, 255);
        GC_GameManager.goFileBtn.GetComponent<BoxCollider>().enabled = true;
    }

    /// <summary>
    /// エフェクト処理
    /// </summary>
    /// <param name="strEffectName"></param>
    protected void setEffect(string strEffectName)
    {
        // "sk", "ek", "z" and "ze" only store a pending command for the next scene change. The
        // blur and camera effects block taps and pass TapOK to the effect to re-enable input.
        if (string.IsNullOrEmpty(strEffectName)) { return; }
        Debug.Log("strEffectName >> " + strEffectName);
        switch (strEffectName)
        {
            case "f":
                startEffect("FlashOne");
                break;
            case "rf":
                startEffect("RedFlashOne");
                break;
            case "q":
                startQuake();
                break;
            case "qrf":
                startQuake();
                startEffect("RedFlashOne");
                break;
            case "qf":
                startQuake();
                startEffect("FlashOne");
                break;
            case "sk":
                KaisouCommond = "sk";
                Debug.Log("KaisouCommond >> " + KaisouCommond);
                break;
            case "ek":
                KaisouCommond = "ek";
                Debug.Log("KaisouCommond >> " + KaisouCommond);
                break;
            case "z":
                JisinCommond = "z";
                Debug.Log("JisinCommond >> " + JisinCommond);
                break;
            case "ze":
                JisinCommond = "ze";
                Debug.Log("JisinCommond >> " + JisinCommond);
                break;
            case "swk":
                bkaisouAsyuStartFlg = true;
                break;
            case "ewk":
                bKaisouAsyuEndFlg = true;
                break;

            // "miss" lowers the hidden gauge by the damage, which can trigger game over; "clear"
            // and "clear2" raise the visible gauge. Each needs a number in stDamageCommand and
            // clears it.
            case "miss":
                startEffect("Miss");
                setSE("miss");
                GC_GameManager.goEXPhide.GetComponent<UISprite>().fillAmount -= float.Parse(stDamageCommand);
                setChkPower();
                stDamageCommand = string.Empty;
                break;
            case "clear":
                startEffect("Good");
                setSE("get");
                GC_GameManager.goEXP.GetComponent<UISprite>().fillAmount += float.Parse(stDamageCommand);
                stDamageCommand = string.Empty;
                break;
            case "clear2":
                GC_GameManager.goEXP.GetComponent<UISprite>().fillAmount += float.Parse(stDamageCommand);
                stDamageCommand = string.Empty;
                break;
            case "tukitukeru":
                startEffect("Ban");
                setSE("pan2");
                break;
            case "b":
                TapNG();
                TapEventDelegate = true;
                ImagEffectManager.Instance.BlurPing(0.5f, TapOK, 1.0f);
                break;
            case "b2":
                TapNG();
                TapEventDelegate = true;
                ImagEffectManager.Instance.BlurOnePlay(0.5f, TapOK, 1.0f);
                break;
            case "bE":
                TapNG();
                TapEventDelegate = true;
                ImagEffectManager.Instance.BlurOnePlayReverse(0.5f, TapOK, 1.0f);
                break;
            case "vs":
                TapNG();
                TapEventDelegate = true;
                ImagEffectManager.Instance.VACAOnePlay(0.5f, TapOK, 1.0f, 0.538f);
                break;
            case "ve":
                TapNG();
                TapEventDelegate = true;
                ImagEffectManager.Instance.VACAOnePlayReverse(0.5f, TapOK, 1.0f, 0.538f);
                break;
            case "nemuru":
                TapNG();
                TapEventDelegate = true;
                ImagEffectManager.Instance.VACAOnePlay(2.0f, TapOK, 1.0f, 1);
                break;
            case "okiru":
                TapNG();
                TapEventDelegate = true;
                ImagEffectManager.Instance.VACAOnePlayReverse(1.5f, TapOK, 1.0f, 1);
                break;
            // "zinmon" shows the power gauge and advances by itself after 3.5 s; "tansaku" keeps
            // the SE past the talk end and advances after 0.5 s.
            case "zinmon":
                AudioManager.instance._Play("zinmon");
                startEffect("jinmonStartEffect");
                GC_GameManager.goPowerGauge.SetActive(true);
                StartCoroutine("scTimeLagTapForJinmon");
                break;
            case "tansaku":
                AudioManager.instance._Play("tansaku");
                bSELeave = true;
                startEffect("tansakuStartEffect");
                StartCoroutine("scTimeLagTap");
                break;
        }
    }

    IEnumerator scTimeLagTapForJinmon()
    {
        TapNG();
        yield return new WaitForSeconds(3.5f);
        TapEvent();
    }

    IEnumerator scTimeLagTap()
    {
        TapNG();
        yield return new WaitForSeconds(0.5f);
        TapEvent();
    }

    protected void SetKaisou(string strEffectName)
    {
        // Applies a pending sepia command and clears it; names other than "sk" and "ek" only clear
        // it.
        Debug.Log("SetKaisou Start >> " + strEffectName);
        if (string.IsNullOrEmpty(strEffectName)) { return; }

        switch (strEffectName)
        {
            case "sk":
                KaisouView_1(true);
                break;
            case "ek":
                KaisouView_1(false);
                break;
        }
        KaisouCommond = string.Empty;
    }

    protected void SetJisin(string strEffectName)
    {
        // "z" starts a 9999 s shake that lasts until "ze" calls stopQuake; the command is cleared
        // after use.
        Debug.Log("SetJisin Start >> " + strEffectName);
        if (string.IsNullOrEmpty(strEffectName)) { return; }

        switch (strEffectName)
        {
            case "z":
                JisinView_1(true);
                break;
            case "ze":
                JisinView_1(false);
                break;
        }
        JisinCommond = string.Empty;
    }

    /// <summary>
    /// 一番上のパネルにエフェクトをオンする際にも使える汎用
    /// </summary>
    void startEffect(string strFlashName)
    {
        // Replaces any current effect with "Effect/" + name on the middle UI layer.
        Destroy_goEffect();
        goEffect = MyLib.MyMethod.setInstantiate("Effect/" + strFlashName);
        MyLib.MyMethod.setParrent(ref goEffect, ref GC_GameManager.goMiddleObj_UI);
    }

    void startQuake()
    {
        GameObject goCam = GameObject.Find("Camera");
        iTween.ShakePosition(goCam, iTween.Hash("x", 0.02f, "time", 0.5f));
        goCam = null;
    }

    void stopQuake()
    {
        // Stops the shake and puts the camera back at its local origin.
        GameObject goCam = GameObject.Find("Camera");
        iTween.Stop(goCam, "shake");
        goCam.transform.localPosition = new Vector3(0, 0, 0);
        goCam = null;
    }

    void startQuake(float fStart, float fTime)
    {
        GameObject goCam = GameObject.Find("Camera");
        iTween.ShakePosition(goCam, iTween.Hash("x", fStart, "time", (fTime)));
        goCam = null;
    }

    protected void KaisouView_1(bool mViewFlg)
    {
        Debug.Log("KaisouView_1 >> " + mViewFlg);
        ImagEffectManager.Instance.SepiaToneEnable = mViewFlg;
    }

    protected void JisinView_1(bool mViewFlg)
    {
        Debug.Log("JisinView_1 >> " + mViewFlg);
        if (mViewFlg)
        {
            startQuake(0.01f, 9999);
        }
        else
        {
            stopQuake();
        }
    }

    void setKaisouAsyuStart()
    {
        Destroy_goKaisouEffect();
        goKaisouEffect = MyLib.MyMethod.setInstantiate("Effect/" + "OldfilmEffectGameAsyu");
        MyLib.MyMethod.setParrent(ref goKaisouEffect, ref GC_GameManager.goBottomObj);
    }

    void chkKaisou()
    {
        // Handles one pending flag per call, checking end-asyu, then start-asyu, then end.
        if (bKaisouAsyuEndFlg)
        {
            Destroy_goKaisouEffect();
            bKaisouAsyuEndFlg = false;
            return;
        }
        else if (bkaisouAsyuStartFlg)
        {
            setKaisouAsyuStart();
            bkaisouAsyuStartFlg = false;
            return;
        }
        else if (bKaisouEndFlg)
        {
            Destroy_goKaisouEffect();
            bKaisouEndFlg = false;
            return;
        }
    }

    /// <summary>
    /// skip時のBGM変更の音だけする現象を改善
    /// </summary>
    public void SkipOption()
    {
        // Plays the BGM that setBGM deferred during skip, then forgets it.
        if (!string.IsNullOrEmpty(SaveTemporarilyBGM))
        {
            setBGM(SaveTemporarilyBGM);
            SaveTemporarilyBGM = string.Empty;
        }
    }

    protected void setSE(string strSEName)
    {
        // Silent while skipping; empty and "select" are ignored; "no" stops the current SE.
        if (AutoMode == enumTextAutoMode.Skip)
        {
            return;
        }

        if (string.IsNullOrEmpty(strSEName) || strSEName.CompareTo("select") == 0)
        {
            return;
        }

        if (strSEName.CompareTo("no") != 0)
        {
            if (AudioManager.instance._Play_Check(strSEName, 0.2f))
            {
            }
        }
        else
        {
            AudioManager.instance._Stop(enumSoundType.SE, 0.3f);
        }
    }

    protected void setVoice(string strVoiceName)
    {
        // Voices play even while skipping; the name is also recorded then.
        if (string.IsNullOrEmpty(strVoiceName))
        {
            return;
        }
        AudioManager.instance._PlayVoice(strVoiceName,0.1f);
        if (AutoMode == enumTextAutoMode.Skip)
        {
            SaveTemporarilyVOICE = strVoiceName;
            return;
        }
    }

    protected void setBGM(string strBGMName)
    {
        // Ignored when empty or already playing. While skipping the name is parked for SkipOption.
        // "no" stops the BGM; any other name stops the current one and plays the new one.
        if (string.IsNullOrEmpty(strBGMName))
        {
            return;
        }

        if (strBGMName.CompareTo(AudioManager.instance.PlayBGMName) == 0)
        {
            return;
        }

        if (AutoMode == enumTextAutoMode.Skip)
        {
            SaveTemporarilyBGM = strBGMName;
            return;
        }

        if (strBGMName.CompareTo("no") != 0)
        {
            AudioManager.instance._StopBGM(0.5f);
            AudioManager.instance._PlayBGM(strBGMName, "no", 0.5f);
            if (AudioManager.instance.ReturnSoundDataCheck(strBGMName) == false)
            {
            }
        }
        else
        {
            AudioManager.instance._StopBGM(0.5f);
        }
    }

    void setMoveSE(string strFadeTime)
    {
        // Maps fade codes "2.7", "2.8" and "2.9" to movement sounds.
        switch (strFadeTime)
        {
            case "2.7":
                AudioManager.instance._Play("dash");
                break;
            case "2.8":
                AudioManager.instance._Play("walk");
                break;
            case "2.9":
                AudioManager.instance._Play("walk2");
                break;
        }
    }

    #region ItemSelect
    /// <summary>
    /// ItemSelect
    /// </summary>
    protected void OpenSelectGameItem()
    {
        // Hides the tap indicator until Call_SelectGameItem restores it.
        ItemSelectFlg = true;
        TextNextTap(false);
        GameObject goSelectBg = MyLib.MyMethod.setInstantiate("Game/ItemSelect");
        MyLib.MyMethod.setParrent(ref goSelectBg, ref GC_GameManager.goBottomObj_UI);
    }

    /// <summary>
    /// アイテム選択時（ゲーム前）のタップ
    /// </summary>
    /// <param name="mItemNo"></param>
    public void Call_SelectGameItem(int mItemNo)
    {
        Debug.Log("Select Item >> " + mItemNo);
        vir_SelectGameItem(mItemNo);
        TextNextTap(true);
    }

    protected virtual void vir_SelectGameItem(int mItemNo)
    {
    }
    #endregion

    protected virtual void vir_MoveAutoTalkOpt(string strNextCommand)
    {
    }
    #region Answer

    protected virtual void Load_AnswerData()
    {
        // Sets sAnswerSelectCommandName first because PrefsAnswerKey is built from it. Saved prefs
        // take precedence over flags kept in AnswerKey during this session; with neither, all four
        // answers start unpicked.
        sAnswerSelectCommandName = SelectCommandName;
        if (PPManager.instance.HasKey(PrefsAnswerKey))
        {
            sAnswerTempData = PPManager.instance.GetString(PrefsAnswerKey, "0000");
        }
        else if (AnswerKey.ContainsKey(PrefsAnswerKey))
        {
            sAnswerTempData = AnswerKey[PrefsAnswerKey];
        }
        else
        {
            sAnswerTempData = "0000";
        }
    }

    protected virtual void Save_AnswerData(int mNo, char mData = '1')
    {
        // mNo is 1-based: answer 2 on "0000" gives "0100". Flags are stored in AnswerKey,
        // replacing any earlier entry; an out-of-range number is caught and logged.
        mNo -= 1;
        try
        {
            char[] arrTemp = sAnswerTempData.ToCharArray();
            arrTemp[mNo] = mData;
            sAnswerTempData = new string(arrTemp);
            if (AnswerKey.ContainsKey(PrefsAnswerKey))
            {
                AnswerKey.Remove(PrefsAnswerKey);
            }
            AnswerKey.Add(PrefsAnswerKey, sAnswerTempData);
        }
        catch (System.Exception e)
        {
            Debug.Log(MyDebug.LogColor.Red("ERROR [ Answer_Check ] Exception >> " + e));
            Debug.Log(MyDebug.LogColor.Red("sAnswerTempData >> " + sAnswerTempData));
        }
    }

    protected virtual bool Answer_Check(int mNo)
    {
        // 1-based; true only for '1', false for any other character or an out-of-range number.
        mNo -= 1;
        try
        {
            if (sAnswerTempData[mNo] == '1')
            {
                return true;
            }
            else if (sAnswerTempData[mNo] == '0')
            {
                return false;
            }
        }
        catch (System.Exception e)
        {
            Debug.Log("ERROR [ Answer_Check ] Exception >> " + e);
        }
        return false;
    }

    /// <summary>
    /// Question
    /// </summary>
    void chkQuestion(string strQuestion, string mQuestionText, string mQuestionCommond, string mNextCommond)
    {
        // One choice menu at a time; none after game over or without choice text.
        if (goQuestionMenu != null)
        {
            return;
        }
        if (bGameOver || strQuestion.Length == 0)
        {
            //ゲームオーバー現象から救済
            return;
        }

        GC_GameManager.goOverRay.SetActive(true);
        GC_GameManager.goOverRay.GetComponent<UISprite>().depth = 90;
        TextNextTap(false);
        AnswerReply = false;
        // Flags are loaded before the bars are built, since Set_AnswerBar checks them.
        Load_AnswerData();
        goQuestionMenu = MyLib.MyMethod.setInstantiate("Game/QuestionMenu");
        MyLib.MyMethod.setParrent(ref goQuestionMenu, ref GC_GameManager.goBottomObj_UI);
        setFileBtnGrayOff();
        for (int i = 0; i < AnswerNextCommond.Length; i++)
        {
            AnswerNextCommond[i] = string.Empty;
        }
        for (int i = 0; i < strAnswerTextSplit.Length; i++)
        {
            strAnswerTextSplit[i] = string.Empty;
        }
        for (int i = 0; i < AnswerParameter.Length; i++)
        {
            AnswerParameter[i] = string.Empty;
        }

        CreateAnswerText(strQuestion, mNextCommond);
        AnswerText_View();

        strQuestionText = mQuestionText;
        strQuestionCommond = mQuestionCommond;

        GC_GameManager.goTalkCommon.SetActive(true);
        GC_GameManager.uilFullLabel.text = mQuestionText;
        TapOK();
    }

    protected virtual void CreateAnswerText(string mAnswer, string mNextCommond)
    {
        // For cell "3Q09-Yes-No-Wait{2}" the count is "3" and "Q09" becomes the completion tag,
        // and "Wait{2}" yields text "Wait" with AnswerParameter[2] = "{2}". The count takes one
        // digit only, and strAnserFlg is created as "000" the first time and kept afterwards.
        strAnswerTextSplit = mAnswer.Split('-');

        //先頭の選択肢数の後ろに、全選択後の遷移先が付いている場合は切り分ける
        if (strAnswerTextSplit[0].Length > 1)
        {
            strCompQuestionChoice = strAnswerTextSplit[0].Remove(0, 1);
            strAnswerTextSplit[0] = strAnswerTextSplit[0].Remove(1);
        }
        if (strAnserFlg == string.Empty)
        {
            strAnserFlg = new string('0', int.Parse(strAnswerTextSplit[0]));
        }

        // Next tags are split the same way, one per answer in order.
        AnswerNextCommond = mNextCommond.Split('-');

        for (int i = 1; i < strAnswerTextSplit.Length; i++)
        {
            int iIndex = strAnswerTextSplit[i].IndexOf("{");

            if (0 <= iIndex)
            {
                AnswerParameter[i - 1] = strAnswerTextSplit[i].Substring(iIndex);
                strAnswerTextSplit[i] = strAnswerTextSplit[i].Remove(iIndex);
            }
        }
    }

    void AnswerText_View()
    {
        // Counts "1" to "4" fill that many bars and clear the rest; any other count leaves the
        // bars untouched.
        Debug.Log("======Set_AnswerBar======");
        switch (strAnswerTextSplit[0].ToString())
        {
            case "1":
                Set_AnswerBar(1, strAnswerTextSplit[1], AnswerParameter[0]);
                Set_AnswerBar(2, string.Empty, string.Empty);
                Set_AnswerBar(3, string.Empty, string.Empty);
                Set_AnswerBar(4, string.Empty, string.Empty);
                break;
            case "2":
                Set_AnswerBar(1, strAnswerTextSplit[1], AnswerParameter[0]);
                Set_AnswerBar(2, strAnswerTextSplit[2], AnswerParameter[1]);
                Set_AnswerBar(3, string.Empty, string.Empty);
                Set_AnswerBar(4, string.Empty, string.Empty);
                break;
            case "3":
                Set_AnswerBar(1, strAnswerTextSplit[1], AnswerParameter[0]);
                Set_AnswerBar(2, strAnswerTextSplit[2], AnswerParameter[1]);
                Set_AnswerBar(3, strAnswerTextSplit[3], AnswerParameter[2]);
                Set_AnswerBar(4, string.Empty, string.Empty);
                break;
            case "4":
                Set_AnswerBar(1, strAnswerTextSplit[1], AnswerParameter[0]);
                Set_AnswerBar(2, strAnswerTextSplit[2], AnswerParameter[1]);
                Set_AnswerBar(3, strAnswerTextSplit[3], AnswerParameter[2]);
                Set_AnswerBar(4, strAnswerTextSplit[4], AnswerParameter[3]);
                break;
        }
        Debug.Log("======Set_AnswerBar======");
    }

    protected virtual void Set_AnswerBar(int mNo, string mAnswerText, string mParameter)
    {
        // Empty text hides the bar. Answered bars show a check mark; unanswered ones get the
        // "play_select_box" sprite.
        string[] arrAnsName = new string[] { "Ans1", "Ans2", "Ans3", "Ans4" };
        GameObject goAnswer = goQuestionMenu.transform.Find(arrAnsName[mNo - 1]).gameObject;
        goAnswer.transform.Find("QuestionText").GetComponent<UILabel>().text = mAnswerText;
        if (mAnswerText.Length != 0)
        {
            goAnswer.SetActive(true);
            if (Answer_Check(mNo))
            {
                goAnswer.transform.Find("chk").gameObject.SetActive(true);
                if (mParameter.Length != 0)
                {
                }
            }
            else
            {
                goAnswer.GetComponent<UISprite>().spriteName = "play_select_box";
            }
        }
        else
        {
            goAnswer.SetActive(false);
        }
    }

    protected virtual void vir_setQuestionAns(string strNo)
    {
    }

    /// <summary>
    /// QuestionMenu
    /// </summary>
    /// <param name="strNo"></param>
    public void setQuestionAns(string strNo)
    {
        // AnswerReply stops a second tap; the bar flashes, then IE_setQuestionAns fades the menu
        // and applies the answer.
        if (AnswerReply)
        {
            return;
        }
        AnswerReply = true;
        AudioManager.instance._Play("get");
        TapNG();

        goQuestionMenu.transform.Find("Ans" + strNo).gameObject.GetComponent<TweenColor>().enabled = true;
        vir_setQuestionAns(strNo);
        StartCoroutine(IE_setQuestionAns(strNo));
    }

    IEnumerator IE_setQuestionAns(string strNo)
    {
        // 0.7 s for the flash and a 0.8 s fade, then the overlay drops to depth 60 and the answer
        // is applied.
        float mfduration = 0.8f;
        yield return new WaitForSeconds(0.7f);
        goQuestionMenu.GetComponent<TweenAlpha>().duration = mfduration;
        goQuestionMenu.GetComponent<TweenAlpha>().enabled = true;
        yield return new WaitForSeconds(mfduration);
        if (bFileMenuOpen)
        {
            closeFooterMenu(new string[] { "File", string.Empty });
        }
        setFileBtnGrayOff();
        GC_GameManager.goOverRay.SetActive(false);
        GC_GameManager.goOverRay.GetComponent<UISprite>().depth = 60;
        setQuestionAns_DataSet(strNo);
    }

    void setQuestionAns_DataSet(string strNo)
    {
        // Closes any zoom without sound, destroys the menu and restores auto mode before running
        // the answer, so the next row sees the right mode.
        if (goBgZm != null)
        {
            resetBgZm("SoundOff");
        }
        goQuestionMenu.GetComponent<TweenAlpha>().StopAllCoroutines();
        Destroy(goQuestionMenu);
        goQuestionMenu = null;
        setAutoMode();
        returnAutoMode();
        GC_GameManager.goTalkCommon.SetActive(true);
        switch (strNo)
        {
            case "1":
                Answer1();
                break;
            case "2":
                Answer2();
                break;
            case "3":
                Answer3();
                break;
            case "4":
                Answer4();
                break;
        }
        if (ItemSelectFlg == false)
        {
            TextNextTap(true);
        }
    }

    protected virtual void Answer1()
    {
        // Marks answer 1 in strAnserFlg and the saved flags, follows its next tag and plays its
        // end-flag animation if it has a parameter. After a Next or Select row the next row is
        // shown; otherwise TapEvent handles the row's end. Answer2 to Answer4 do the same for
        // their positions.
        Debug.Log("Answer1 >> " + AnswerNextCommond[0]);
        if (strAnserFlg.Substring(0, 1) == "0")
        {
            strAnserFlg = strAnserFlg.Remove(0, 1);
            strAnserFlg = strAnserFlg.Insert(0, "1");
        }
        Save_AnswerData(1);
        strQuestionText = string.Empty;
        stNextCommand = AnswerNextCommond[0];
        vir_AnswerParameter(AnswerNextCommond[0]);
        chkEndFlgAnimation(AnswerParameter[0]);
        if (NextType == enumTextNextType.Next || NextType == enumTextNextType.Select)
        {
            NextAdvTalk(stNextCommand);
        }
        else
        {
            TapEvent();
        }
    }

    protected virtual void Answer2()
    {
        Debug.Log("Answer2 >> " + AnswerNextCommond[1]);

        if (strAnserFlg.Substring(1, 1) == "0")
        {
            strAnserFlg = strAnserFlg.Remove(1, 1);
            strAnserFlg = strAnserFlg.Insert(1, "1");
        }
        Save_AnswerData(2);
        strQuestionText = string.Empty;
        stNextCommand = AnswerNextCommond[1];
        vir_AnswerParameter(AnswerNextCommond[1]);
        chkEndFlgAnimation(AnswerParameter[1]);
        if (NextType == enumTextNextType.Next || NextType == enumTextNextType.Select)
        {
            NextAdvTalk(stNextCommand);
        }
        else
        {
            TapEvent();
        }
    }

    protected virtual void Answer3()
    {
        Debug.Log("Answer3 >> " + AnswerNextCommond[2]);
        if (strAnserFlg.Substring(2, 1) == "0")
        {
            strAnserFlg = strAnserFlg.Remove(2, 1);
            strAnserFlg = strAnserFlg.Insert(2, "1");
        }
        Save_AnswerData(3);
        strQuestionText = string.Empty;
        stNextCommand = AnswerNextCommond[2];
        vir_AnswerParameter(AnswerNextCommond[2]);
        chkEndFlgAnimation(AnswerParameter[2]);
        if (NextType == enumTextNextType.Next || NextType == enumTextNextType.Select)
        {
            NextAdvTalk(stNextCommand);
        }
        else
        {
            TapEvent();
        }
    }

    protected virtual void Answer4()
    {
        Debug.Log("Answer4 >> " + AnswerNextCommond[3]);

        if (strAnserFlg.Substring(3, 1) == "0")
        {
            strAnserFlg = strAnserFlg.Remove(3, 1);
            strAnserFlg = strAnserFlg.Insert(3, "1");
        }
        Save_AnswerData(4);
        strQuestionText = string.Empty;
        stNextCommand = AnswerNextCommond[3];
        vir_AnswerParameter(AnswerNextCommond[3]);
        chkEndFlgAnimation(AnswerParameter[3]);
        if (NextType == enumTextNextType.Next || NextType == enumTextNextType.Select)
        {
            NextAdvTalk(stNextCommand);
        }
        else
        {
            TapEvent();
        }
    }
    #endregion

    #region stillDraw
    /// <summary>
    /// スチルの表示
    /// </summary>
    /// <param name="strStillName"></param>
    protected void setStill(string strStillName)
    {
        // Names containing "still" are recorded for the archive with unlock style '1' in the main
        // story, '2' in a side story not read as a trial, '0' otherwise. In the main story the
        // chapter's early-clear still, e.g. "still31" in chapter 2, shows only once bEarlyCleaFlg
        // is set.
        if (strStillName == strStillNameTmp)
        {
            return;
        }
        if (string.IsNullOrEmpty(strStillName))
        {
            resetStill();
            return;
        }

        if (0 <= strStillName.IndexOf("still"))
        {
            char fUnlockStyle = '0';
            //archive
            if (AppManager.instance.AppGameMode == enumGameMode.MainStory)
            {
                // Chapter 0 or below falls back to index 0.
                int iRevCh = 0 < GlobalData.iChallengeChapter ? GlobalData.iChallengeChapter - 1 : 0;
                if (0 <= strStillName.IndexOf(EarlyClearStillName[iRevCh]) && bEarlyCleaFlg == false)
                {
                    resetStill();
                    return;
                }
                fUnlockStyle = '1';
            }
            else if (AppManager.instance.AppGameMode == enumGameMode.SideStory && StageDataManager.instance.bLookTryReading == false)
            {
                fUnlockStyle = '2';
            }
            AppManager.instance.SetStillData(strStillName, fUnlockStyle);
        }

        GC_GameManager.goOverRay.GetComponent<UISprite>().depth = 90;
        // "bg_" names go onto the overlay background texture; other stills open in the still
        // viewer with the overlay raised, except while skipping.
        if (strStillName.StartsWith("bg_"))
        {
            uitBackgroundOver.mainTexture = GC_GameManager.GC_StillManager.LoadStillImage(strStillName);
        }
        else
        {
            ChangeViewStill(strStillName);
            if (AutoMode != enumTextAutoMode.Skip)
            {
                GC_GameManager.goOverRay.SetActive(true);
            }
        }
        strStillNameTmp = strStillName;
    }

    protected void resetStill()
    {
        // The overlay stays when a zoomed background still needs it.
        strStillNameTmp = string.Empty;
        GC_GameManager.goOverRay.GetComponent<UISprite>().depth = 60;
        GC_GameManager.GC_StillManager.closeStill();
        GC_GameManager.GC_StillManager.closeScrollStill();

        if (!GC_GameManager.bZmBgSelect)
        {
            GC_GameManager.goOverRay.SetActive(false);
        }
    }

    protected void ChangeViewStill(string strStillName)
    {
        // The still viewer is not opened while skipping.
        stOpenStillBase = string.Empty;
        if (AutoMode != enumTextAutoMode.Skip)
        {
            GC_GameManager.GC_StillManager.OpenStill(strStillName);
        }
    }

    #endregion

    #region BackGround ZOOM

    /// <summary>
    /// 拡大背景の表示
    /// </summary>
    /// <param name="strZoomName"></param>
    protected void setBgZm(string strZoomName)
    {
        // Opens only while the search or file menu is up. The zoom prefab comes from the "zoombg"
        // bundle, items already taken are hidden, and the move arrow is hidden while zoomed.
        if (GC_GameManager.goSearchMenu.activeSelf == false && bFileMenuOpen == false)
        {
            return;
        }
        Destroy_goBgZm();
        AudioManager.instance._Play("zoom");
        bSearchMenuPush = true;
        bFileMenuPush = false;
        setMiddleObj("ZoomBg/" + strZoomName, ref goBgZm);
        chkBgZmOnItem();
        GC_GameManager.goOverRay.SetActive(true);
        GC_GameManager.goOverRay.GetComponent<UISprite>().depth = 60;
        GC_GameManager.bZmBgSelect = true;
        if (GC_GameManager.goSearchMenu.transform.Find("allow").gameObject.activeSelf)
        {
            GC_GameManager.goSearchMenu.transform.Find("allow").gameObject.SetActive(false);
        }
        vir_setBgZmOpt(strZoomName);
    }

    protected virtual void vir_setBgZmOpt(string strZoomName)
    {
        
    }

    public void resetBgZm(string strSound = "")
    {
        // "SoundOn" plays the cancel sound. The arrow comes back when chkAllow allows it, and the
        // overlay hides only when search is the current source.
        if (strSound == "SoundOn")
        {
            AudioManager.instance._Play("cancel");
        }
        Destroy_goBgZm();
        if (chkAllow())
        {
            GC_GameManager.goSearchMenu.transform.Find("allow").gameObject.SetActive(true);
        }
        else
        {
            GC_GameManager.goSearchMenu.transform.Find("allow").gameObject.SetActive(false);
        }
        if (bSearchMenuPush)
        {
            GC_GameManager.goOverRay.SetActive(false);
        }
        GC_GameManager.bZmBgSelect = false;
        InitDaiyaruCounter();
        vir_ResetBgZmOpt();
    }

    protected void setPopUp(string[] strTargetPop)
    {
        
        // Only the first element is used, as the prefab name under "Common/".
        Destroy_goZmCommon();

        goZmCommon = MyLib.MyMethod.setInstantiate("Common/" + strTargetPop[0]);
        MyLib.MyMethod.setParrent(ref goZmCommon, ref GC_GameManager.goMiddleObj_UI);
    }

    void resetPopUp()
    {
        AudioManager.instance._Play("cancel");
        Destroy_goZmCommon();
    }

    #endregion

    protected void setNameLabelandColor(string strCharaNum)
    {
        GC_GameManager.goNamePlate.SetActive(true);
        // One-digit ids are padded, "5" becomes "05". An empty id shows no name and fixed
        // narration colours. Otherwise the line label uses the character's hex colours from
        // CharaData columns 3 and 4, stored without '#'; a bad value keeps white text with a black
        // outline.
        if (strCharaNum.Length == 1)
        {
            strCharaNum = strCharaNum.Insert(0, "0");
        }
        GC_GameManager.UilNameRabel.text = GetCharaName(strCharaNum);

        if (strCharaNum == string.Empty)
        {
            SetFullLabelColor(new Color32(143, 246, 255, 255), new Color32(0, 0, 0, 255));
            return;
        }

        int i = CSVMethod._GetIndex_Row(ref CharaData, strCharaNum, 0);
        string hexColor = CharaData[i, 3];
        string hexColorEf = CharaData[i, 4];

        Color mClFullLabel = new Color32(255, 255, 255, 255);
        Color mClFullLabelEf = new Color32(0, 0, 0, 255);
        if (!string.IsNullOrEmpty(hexColor))
        {
            if (!ColorUtility.TryParseHtmlString("#" + hexColor, out mClFullLabel))
            {
                Debug.Log("Don't Change FullLabel_hexColor >> " + hexColor);
            }
        }
        if (!string.IsNullOrEmpty(hexColorEf))
        {
            if (!ColorUtility.TryParseHtmlString("#" + hexColorEf, out mClFullLabelEf))
            {
                Debug.Log("Don't Change FullLabelEf_hexColor >> #" + hexColorEf);
            }
        }

        SetFullLabelColor(mClFullLabel, mClFullLabelEf);
        GC_GameManager.UilNameRabel.color = new Color32(255, 255, 255, 255);
        GC_GameManager.UilNameRabel.effectColor = new Color32(0, 0, 0, 255);
    }

    protected void SetFullLabelColor(Color mClFullLabel, Color mClFullLabelEf)
    {
        GC_GameManager.uilFullLabel.color = mClFullLabel;
        GC_GameManager.uilFullLabel.effectColor = mClFullLabelEf;
    }

    void SaveCharacterView(string strCharaNum)
    {
    }

    protected void SaveFaceChangeOpen()
    {
        // Each cNeverTEnd1 to 6 scenario opens its own gallery slot, and cNormalEnd opens slots 0
        // and 7 to 11; Index_Illust and Index_Question are used here for their values 10 and 11.
        if (string.IsNullOrEmpty(GlobalData.sPlayingCsvName))
        {
            return;
        }

        if (GlobalData.sPlayingCsvName.CompareTo("cNeverTEnd1") == 0)
        {
            GalleryCharacter_FaceChangeOpen(1);
        }
        if (GlobalData.sPlayingCsvName.CompareTo("cNeverTEnd2") == 0)
        {
            GalleryCharacter_FaceChangeOpen(2);
        }
        if (GlobalData.sPlayingCsvName.CompareTo("cNeverTEnd3") == 0)
        {
            GalleryCharacter_FaceChangeOpen(3);
        }
        if (GlobalData.sPlayingCsvName.CompareTo("cNeverTEnd4") == 0)
        {
            GalleryCharacter_FaceChangeOpen(4);
        }
        if (GlobalData.sPlayingCsvName.CompareTo("cNeverTEnd5") == 0)
        {
            GalleryCharacter_FaceChangeOpen(5);
        }
        if (GlobalData.sPlayingCsvName.CompareTo("cNeverTEnd6") == 0)
        {
            GalleryCharacter_FaceChangeOpen(6);
        }
        if (GlobalData.sPlayingCsvName.CompareTo("cNormalEnd") == 0)
        {
            GalleryCharacter_FaceChangeOpen(0);
            GalleryCharacter_FaceChangeOpen(7);
            GalleryCharacter_FaceChangeOpen(8);
            GalleryCharacter_FaceChangeOpen(9);
            GalleryCharacter_FaceChangeOpen(Index_Illust);
            GalleryCharacter_FaceChangeOpen(Index_Question);
        }
    }

    void GalleryCharacter_FaceChangeOpen(int mIndex)
    {
        // Turns '1' at the slot into '2'; other values stay.
        if (stTempGalleryCharacter[mIndex].CompareTo('1') == 0)
        {
            MyLib.MyMethod.StringChangeArray(ref stTempGalleryCharacter, mIndex, '2');
        }
    }

    #region backLog
    void setBackLog(string strBackLogText)
    {
        // Each entry is the current speaker name, a line break and the line, with '@' turned into
        // line breaks.
        listStrBackLog.Add(GC_GameManager.UilNameRabel.text + "\r\n" + strBackLogText.ToString().Replace('@', '\n'));
    }

    public void openBackLog()
    {
        AudioManager.instance._Play("button");
        GC_GameManager.goBackLog.SetActive(true);
        GC_GameManager.GC_StillManager.goMoveStillBtn.transform.Find("zoomBtn").gameObject.SetActive(false);
        GC_GameManager.goBackLog.transform.Find("Scroll View").GetComponent<UIScrollView>().ResetPosition();
        makeBakcLogText();
    }

    private void closeBackLog()
    {
        AudioManager.instance._Play("cancel");
        GC_GameManager.uilBackLog.text = string.Empty;
        GC_GameManager.GC_StillManager.goMoveStillBtn.transform.Find("zoomBtn").gameObject.SetActive(true);
        GC_GameManager.goBackLog.SetActive(false);
    }

    void makeBakcLogText()
    {
        // Keeps only the last 10 entries, then appends each with a separator line; closeBackLog
        // empties the label again.
        removeBackLogText();
        foreach (string mTextBackLog in listStrBackLog)
        {
            GC_GameManager.uilBackLog.text += "\r\n-----------------------------------\r\n";
            GC_GameManager.uilBackLog.text += mTextBackLog;
        }
    }

    public void removeBackLogText()
    {
        while (listStrBackLog.Count > 10)
        {
            listStrBackLog.RemoveAt(0);
        }
    }
    #endregion

    float setMarumeProccese(float fTargetNum)
    {
        // Rounds to two decimals when the printed value is longer than three characters: 0.456
        // becomes 0.46, while 0.5 stays as it is.
        if (fTargetNum.ToString().Length > 3)
        {
            float fTemp = fTargetNum;
            double dTemp = (float)fTemp;
            double digit = System.Math.Round(dTemp, 2);
            fTargetNum = (float)digit;
            return fTargetNum;
        }
        return fTargetNum;
    }

    protected bool TrueEndRootFlg()
    {
        // True when character 0 or 1 is '1' and character 2 is '1', e.g. "011" gives true and
        // "110" false.
        string strRootData = PPManager.instance.GetString("Root.ConditionsTrueEnd", string.Empty);

        bool bFrg = false;
        if (strRootData[0] == '1' || strRootData[1] == '1')
        {
            if (strRootData[2] == '1')
            {
                bFrg = true;
            }
        }
        return bFrg;
    }

    int GetArchiveNo(string mCommand)
    {
        // "Gi1" to "Gi6" map to 1 to 6, "Ac1" to "Ac9" to 7 to 15; anything else gives -1.
        if (mCommand.CompareTo("Gi1") == 0)
        {
            return 1;
        }
        if (mCommand.CompareTo("Gi2") == 0)
        {
            return 2;
        }
        if (mCommand.CompareTo("Gi3") == 0)
        {
            return 3;
        }
        if (mCommand.CompareTo("Gi4") == 0)
        {
            return 4;
        }
        if (mCommand.CompareTo("Gi5") == 0)
        {
            return 5;
        }
        if (mCommand.CompareTo("Gi6") == 0)
        {
            return 6;
        }
        if (mCommand.CompareTo("Ac1") == 0)
        {
            return 7;
        }
        if (mCommand.CompareTo("Ac2") == 0)
        {
            return 8;
        }
        if (mCommand.CompareTo("Ac3") == 0)
        {
            return 9;
        }
        if (mCommand.CompareTo("Ac4") == 0)
        {
            return 10;
        }
        if (mCommand.CompareTo("Ac5") == 0)
        {
            return 11;
        }
        if (mCommand.CompareTo("Ac6") == 0)
        {
            return 12;
        }
        if (mCommand.CompareTo("Ac7") == 0)
        {
            return 13;
        }
        if (mCommand.CompareTo("Ac8") == 0)
        {
            return 14;
        }
        if (mCommand.CompareTo("Ac9") == 0)
        {
            return 15;
        }
        return -1;
    }

    protected bool ArchiveGetCheck(string mCommand)
    {
        // Returns true when the card was already owned. Otherwise it marks it in the cached string
        // and returns false, e.g. "Ac2" is card 8 and sets index 7.
        ArchiveNo = GetArchiveNo(mCommand);
        int iLength = ArchiveNo - 1;
        bool bArchiveGetFlg = false;
        if (0 > ArchiveNo || 0 > iLength)
        {
            return bArchiveGetFlg;
        }
        if (stData_Archive_Card.Length == 0)
        {
            stData_Archive_Card = PPManager.instance.GetString("Archive.Card", string.Empty);
        }
        if (stData_Archive_Card[iLength].CompareTo('1') == 0)
        {
            bArchiveGetFlg = true;
        }
        else
        {
            MyLib.MyMethod.StringChangeArray(ref stData_Archive_Card, iLength, '1');
            bArchiveGetFlg = false;
        }
        return bArchiveGetFlg;
    }

    protected void ArchiveGetView()
    {
        // Card 8 plays "Archive-8"; ArchiveNo comes from the last ArchiveGetCheck.
        string stArch = "Archive-" + ArchiveNo.ToString("0");
        TapNG();
        GC_GameManager.GC_Am_archive.ArchiveGetAnimationStart(stArch);
    }

    protected void ArchiveGetSkip()
    {
        // Makes the next row advance at once without showing its line or playing its SE.
        TextSkip = true;
        SESkip = true;
    }

    #region BgObjectUse
    /// <summary>
    /// 背景を生成する処理
    /// </summary>
    protected virtual void setObjBaseBg(string strTarget)
    {
        // Instantiates "Bg/" + name from the "bg" bundle on the bottom layer, then lets the
        // derived class set up the background's objects.
        int i = CSVMethod._GetIndex_Row(ref BackgroundData, strTarget, 0);
        GC_GameManager.UilPlaceNameRabel.text = chkNameChange(BackgroundData[i, 1], BackgroundData[i, 2]);
        setBottomObj("Bg/" + strTarget, ref goBackground);
        setObjOpteBg(strTarget);
    }

    protected virtual void setObjBaseBg1()
    {
    }

    protected virtual void setObjOpteBg(string strTargetBg)
    {
    }

    /// <summary>
    /// 移動の背景のぱたーん。
    /// </summary>
    /// <param name="strTargetBg"></param>
    protected void setObjBg(string strTargetBg)
    {
        // Used by moves: the old background is destroyed and the new one built without the setBg
        // lookup.
        if (strNowBg == string.Empty || strNowBg == null)
        {
            strNowBg = strTargetBg;
        }

        Destroy(goBackground);
        goBackground = null;

        setObjBaseBg(strTargetBg);
    }
    #endregion

    /// <summary>
    /// フッターメニューを開く
    /// </summary>
    public void openFooterMenu(string[] strArrArgs)
    {
        // Arguments are the menu name and an optional "SoundOn". Footer and middle buttons hide,
        // the reset button shows except during a Teiji prompt, and tmpNull clears cached tweens
        // first.
        TapNG();
        tmpNull();
        strSelectItemName = string.Empty;
        GC_GameManager.goFooter.SetActive(false);
        GC_GameManager.goMiddleBtn.SetActive(false);
        if (bTeijiFlg == false)
        {
            GC_GameManager.goMenuReset.SetActive(true);
        }
        switch (strArrArgs[0])
        {
            case "File":
                // Files become the return menu unless search was the source; with a standing
                // character, tapping the body presents the selected item.
                if (bSearchMenuPush == false)
                {
                    bFileMenuPush = true;
                }
                if (bCharaStandBg)
                {
                    SetupItemTeijiAtBg();
                }
                if (strArrArgs[1] == "SoundOn")
                {
                    AudioManager.instance._Play("pera");
                }
                if (bTalkingFlg == true || strQuestionText != string.Empty)
                {
                    GC_GameManager.goTalkCommon.SetActive(false);
                }
                StartCoroutine("scFileMenuOpen");
                break;
            case "Search":
                bSearchMenuPush = true;
                if (strArrArgs[1] == "SoundOn")
                {
                    AudioManager.instance._Play("button");
                }
                StartCoroutine("scSearchMenuOpen");
                break;
            case "Move":
                // The body's click listener is replaced by the item-present one while the move
                // menu is open.
                if (bCharaStandBg)
                {
                    NGUITools.Destroy(GC_GameManager.goCharacterPosition.transform.Find("FullBody").gameObject.GetComponent<UIEventListener>());
                    SetupItemTeijiAtBg();
                }
                if (strArrArgs[1] == "SoundOn")
                {
                    AudioManager.instance._Play("button");
                }
                StartCoroutine("scMoveOpen");
                break;
            case "Menu":
                if (strArrArgs[1] == "SoundOn")
                {
                }

                StartCoroutine("scMenuOpen");
                break;
        }
    }

    string convertNowBg(string strTarget)
    {
        // Variants map to the first view of a place, e.g. "bg_idol3" gives "bg_idol1", so the
        // current place's move button can be found.
        if (strNowBg == "bg_gambler2" || strNowBg == "bg_gambler3")
        {
            strTarget = "bg_gambler1";
        }
        else if (strNowBg == "bg_couple2" || strNowBg == "bg_couple3")
        {
            strTarget = "bg_couple1";
        }
        else if (strNowBg == "bg_osoto2" || strNowBg == "bg_osoto3")
        {
            strTarget = "bg_osoto1";
        }
        else if (strNowBg == "bg_manager2")
        {
            strTarget = "bg_manager1";
        }
        else if (strNowBg == "bg_idol2" || strNowBg == "bg_idol3")
        {
            strTarget = "bg_idol1";
        }
        return strTarget;
    }

    IEnumerator scMoveOpen()
    {
        // Builds the buttons, slides the menu in and greys the current place, marking it after 0.3
        // s.
        bMoveMenuOpen = true;

        setMakeMoveBtn();

        GC_GameManager.goMoveMenu.SetActive(true);

        SetupMiddleResetButton();
        GC_GameManager.goMoveMenu.transform.Find("MoveMenu/SelectBtns/Scroll View").gameObject.GetComponent<UIScrollView>().ResetPosition();
        setTwp(GC_GameManager.goMoveMenu.transform.Find("MoveMenu").gameObject, "normal");

        string strPlaceBtnName = "button_floor_" + convertNowBg(strNowBg) + "(Clone)";
        if (null != GameObject.Find(strPlaceBtnName))
        {
            GameObject.Find(strPlaceBtnName).transform.Find("gray").gameObject.SetActive(true);
            yield return new WaitForSeconds(0.3f);
            GameObject.Find(strPlaceBtnName).transform.Find("NowPlace").gameObject.SetActive(true);
        }

        TapOKOnlyUI();
        tmpNull();
    }

    void setMakeMoveBtn()
    {
        // Each place gets a button in the next grid slot; the counter then restarts for the next
        // opening.
        foreach(string strPlace in listStrMovePossiblePlace)
        {
            setMoveBtnObj("MoveBtn/" + strPlace);
        }
        iCounter = 0;
    }

    protected void setMoveBtnObj(string strPrefabPath)
    {
        goTmp = MyLib.MyMethod.setInstantiate(strPrefabPath);
        MyLib.MyMethod.setParrent(ref goTmp, ref GC_GameManager.goMoveScrollBtn);
        setMoveBtnPos(goTmp);
    }

    protected void tmpNull()
    {
        goTmp = null;
        twpTmp = null;
        twcTmp = null;
    }

    void setTwp(GameObject goTarget, string strType = "normal")
    {
        // "normal" slides from y -380 to 84.5 in 0.5 s, "reverse" from -84.5 down to -380 in 0.2
        // s. A non-null twpTmp is used as it is, so callers clear it with tmpNull before targeting
        // another object.
        if (twpTmp == null)
        {
            twpTmp = goTarget.GetComponent<TweenPosition>();
            twpTmp.enabled = true;
        }
        if (strType == "reverse")
        {
            twpTmp.duration = 0.2f;
            twpTmp.from.x = 0f;
            twpTmp.from.y = -84.5f;
            twpTmp.to.x = 0f;
            twpTmp.to.y = -380f;
        }
        else
        {
            twpTmp.duration = 0.5f;
            twpTmp.from.x = 0f;
            twpTmp.from.y = -380f;
            twpTmp.to.x = 0f;
            twpTmp.to.y = 84.5f;
        }
        twpTmp.ResetToBeginning();
        twpTmp.enabled = true;
    }

    void setMoveBtnPos(GameObject goTargetBtn)
    {
        // Two columns at x -139 and 139 with rows stepping down: button 1 at (-139, 0), 2 at (139,
        // 0), 3 at (-139, -151.23). Counts past 14 fall to (0, 0, 0).
        float transform_x = 0f;
        float transform_y = 0f;
        float transform_z = 0f;
        iCounter++;
        switch (iCounter)
        {
            case 1:
                transform_x = -139f;
                transform_y = 0f;
                transform_z = 0f;
                break;
            case 2:
                transform_x = 139f;
                transform_y = 0f;
                transform_z = 0f;
                break;
            case 3:
                transform_x = -139f;
                transform_y = -151.23f;
                transform_z = 0f;
                break;
            case 4:
                transform_x = 139f;
                transform_y = -151.23f;
                transform_z = 0f;
                break;
            case 5:
                transform_x = -139f;
                transform_y = -300f;
                transform_z = 0f;
                break;
            case 6:
                transform_x = 139f;
                transform_y = -300f;
                transform_z = 0f;
                break;
            case 7:
                transform_x = -139f;
                transform_y = -450f;
                transform_z = 0f;
                break;
            case 8:
                transform_x = 139f;
                transform_y = -450f;
                transform_z = 0f;
                break;
            case 9:
                transform_x = -139f;
                transform_y = -600f;
                transform_z = 0f;
                break;
            case 10:
                transform_x = 139f;
                transform_y = -600f;
                transform_z = 0f;
                break;
            case 11:
                transform_x = -139f;
                transform_y = -750f;
                transform_z = 0f;
                break;
            case 12:
                transform_x = 139f;
                transform_y = -750f;
                transform_z = 0f;
                break;
            case 13:
                transform_x = -139f;
                transform_y = -900f;
                transform_z = 0f;
                break;
            case 14:
                transform_x = 139f;
                transform_y = -900f;
                transform_z = 0f;
                break;
        }
        Vector3 v3Pos = new Vector3(transform_x, transform_y, transform_z);
        MyLib.MyMethod.setLocalPosition(ref goTargetBtn, v3Pos);
    }

    protected void moveView(string strTarget)
    {
        // The derived hook can cancel the move; bMoveViewBtn blocks a second move until
        // isCloseMoveMenu releases it.
        if (vir_MoveViewBefore())
        {
            return;
        }

        if (bMoveViewBtn)
        {
            return;
        }
        bMoveViewBtn = true;
        StartCoroutine("scMoveView", strTarget);
    }

    IEnumerator scMoveView(string strTarget)
    {
        // Sound and button flash, then a 1 s fade during which the menu slides away, any standing
        // character is cleared and the new background is built. Input ends game-blocked unless a
        // character is standing there.
        TapNG();
        Destroy_goEffect();
        yield return new WaitForSeconds(0.2f);
        AudioManager.instance._Play("walk");
        setTweenColor(GameObject.Find("button_floor_" + strTarget + "(Clone)"));
        yield return new WaitForSeconds(0.5f);
        goEffect = MyLib.MyMethod.setInstantiate("Effect/FadeInOut1.0b");
        MyLib.MyMethod.setParrent(ref goEffect, ref GC_GameManager.goMiddleObj_UI);
        setTwp(GC_GameManager.goMoveMenu.transform.Find("MoveMenu").gameObject, "reverse");
        GC_GameManager.goMenuReset.SetActive(false);
        yield return new WaitForSeconds(1.0f);
        if (bCharaStandBg)
        {
            resetStandChara();
            bCharaStandBg = false;
        }
        isCloseMoveMenu(false);
        strNowBg = strTarget;
        setObjBg(strTarget);
        vir_MoveViewAfter();
        GC_GameManager.goFooter.SetActive(true);
        GC_GameManager.goMiddleBtn.SetActive(true);
        if (bMoveAndTalk)
        {
            ctrlFooterGray(true);
        }
        // Cleared so the next setBg call with a tag is not mistaken for a repeat.
        strBeforeBg = string.Empty;
        bMoveAndTalk = false;
        if (bCharaStandBg)
        {
            TapOK();
        }
        else
        {
            TapNGOnlyGame();
        }
    }

    protected virtual void changeView()
    {
        // A 0.3 s fade; the derived class swaps the sprite after 0.2 s and the lock is released.
        if (vir_MoveViewBefore())
        {
            return;
        }

        if (bMoveViewBtn)
        {
            return;
        }
        bMoveViewBtn = true;
        AudioManager.instance._Play("idou");
        StartCoroutine("scChangeView");
    }

    IEnumerator scChangeView()
    {
        goEffect = MyLib.MyMethod.setInstantiate("Effect/FadeInOut0.3b");
        MyLib.MyMethod.setParrent(ref goEffect, ref GC_GameManager.goMiddleObj_UI);
        yield return new WaitForSeconds(0.2f);
        vir_setBgSprite();
        vir_MoveViewAfter();
        bMoveViewBtn = false;
    }

    public void changeViewObj(string strRightOrLeft)
    {
        // Any zoom and item view close before the lock check, so they close even when the change
        // is refused.
        if (goBgZm != null)
        {
            Destroy(goBgZm);
            goBgZm = null;
        }

        if (GC_GameManager.bZmItemSelect)
        {
            destroyZmItem();
        }

        GC_GameManager.goOverRay.SetActive(false);
        if (vir_MoveViewBefore())
        {
            return;
        }

        if (bMoveViewBtn)
        {
            return;
        }
        bMoveViewBtn = true;
        AudioManager.instance._Play("idou");
        StartCoroutine("scChangeViewObj", strRightOrLeft);
    }

    IEnumerator scChangeViewObj(string strRightOrLeft)
    {
        goEffect = MyLib.MyMethod.setInstantiate("Effect/FadeInOut0.3b");
        MyLib.MyMethod.setParrent(ref goEffect, ref GC_GameManager.goMiddleObj_UI);
        yield return new WaitForSeconds(0.2f);
        vir_setBgObj(strRightOrLeft);
        vir_MoveViewAfter();
        bMoveViewBtn = false;
    }

    void setTwpFooter(GameObject goTarget, string strType = "normal")
    {
        // "reverse" raises the footer from -647.11 to -502 in 0.5 s, "normal" lowers it in 0.2 s.
        if (twpTmp == null)
        {
            twpTmp = goTarget.GetComponent<TweenPosition>();
            twpTmp.enabled = true;
        }
        if (strType == "reverse")
        {
            twpTmp.duration = 0.5f;
            twpTmp.from.x = 0f;
            twpTmp.from.y = -647.11f;
            twpTmp.to.x = 0f;
            twpTmp.to.y = -502f;
        }
        else
        {
            twpTmp.duration = 0.2f;
            twpTmp.from.x = 0f;
            twpTmp.from.y = -502f;
            twpTmp.to.x = 0f;
            twpTmp.to.y = -647.11f;
        }
        twpTmp.ResetToBeginning();
        twpTmp.enabled = true;
    }

    void setTweenColor(GameObject goTarget)
    {
        // Starts the colour tween on the tapped move button.
        twcTmp = goTarget.GetComponent<TweenColor>();
        twcTmp.enabled = true;
    }

    bool isCloseMoveMenu(bool bSoundOn = true)
    {
        // Returns whether the move menu was open; closing destroys the "MoveBtn" buttons and
        // releases bMoveViewBtn.
        if (bSoundOn)
        {
            AudioManager.instance._Play("cancel");
        }
        if (bMoveMenuOpen)
        {
            GC_GameManager.goOverRay.GetComponent<UISprite>().depth = 60;
            MyLib.MyMethod.setDestroyTag("MoveBtn");
            GC_GameManager.goOverRay.SetActive(false);
            GC_GameManager.goMoveMenu.SetActive(false);
            GC_GameManager.goMoveMenu.transform.Find("MoveMenu/SelectBtns/Scroll View").gameObject.GetComponent<UIScrollView>().ResetPosition();
            bMoveViewBtn = false;
            bMoveMenuOpen = false;
            return true;
        }
        return false;
    }

    /// <summary>
    /// フッターメニューを閉じる
    /// </summary>
    public void closeFooterMenu(params string[] strArrArgs)
    {
        // Arguments as for openFooterMenu. The footer comes back and any item view closes, then
        // each menu restores the standing character or blocks game taps.
        if (strArrArgs[1] == "SoundOn")
        {
            AudioManager.instance._Play("cancel");
        }

        initFooterMenu();

        GC_GameManager.bItemSelect = false;

        if (GC_GameManager.bZmItemSelect)
        {
            destroyZmItem();
        }

        switch (strArrArgs[0])
        {
            case "File":
                if (bCharaStandBg)
                {
                    setUpStandChara();
                }
                else
                {
                    TapNGOnlyGame();
                }
                isCloseFileMenu();
                break;
            case "Search":
                // Closing search also closes a zoomed background when not talking, and toggles the
                // view-change button on backgrounds "3", "5", "11" and "19".
                isCloseSearchMenu();
                chkChangeViewBtn();
                if (GC_GameManager.goFooter.GetComponent<Am_Footer>().MenuOpen)
                {
                    GC_GameManager.goFooter.GetComponent<Am_Footer>().WindowClose();
                }
                if (bCharaStandBg && !bTalkingFlg)
                {
                    resetStandChara();
                    setStandChara(strStandCharaBefore);
                }
                else
                {
                    TapNGOnlyGame();
                }
                if (GC_GameManager.bZmBgSelect && !bTalkingFlg)
                {
                    GC_GameManager.goOverRay.SetActive(false);
                    GC_GameManager.goOverRay.GetComponent<UISprite>().depth = 60;
                    Destroy(goBgZm);
                    goBgZm = null;
                    GC_GameManager.bZmBgSelect = false;
                    resetBgZmOpt();
                }
                resetSerchOpt();
                break;
            case "Move":
                if (bCharaStandBg)
                {
                    TapOK();
                    setUpStandChara();
                }
                else
                {
                    TapNGOnlyGame();
                }
                isCloseMoveMenu(true);
                break;
            default:
                break;
        }
        tmpNull();
    }

    void initFooterMenu()
    {
        GC_GameManager.goFooter.SetActive(true);
        GC_GameManager.goMiddleBtn.SetActive(true);
        GC_GameManager.goMenuReset.SetActive(false);
    }

    public void isCloseFileMenu()
    {
        // During a choice the overlay stays raised for the question; in other talks it hides
        // unless a zoom is open.
        if (bTalkingFlg == true)
        {
            GC_GameManager.goTalkCommon.SetActive(true);
            if (strQuestionText != string.Empty)
            {
                GC_GameManager.goOverRay.GetComponent<UISprite>().depth = 90;
                GC_GameManager.goFileMenu.SetActive(false);
                GC_GameManager.uilJinmonQuestion.text = string.Empty;
                bFileMenuOpen = false;
            }
            else
            {
                if (!GC_GameManager.bZmBgSelect)
                {
                    GC_GameManager.goOverRay.SetActive(false);
                }
                if (bFileMenuOpen)
                {
                    GC_GameManager.goFileMenu.SetActive(false);
                    GC_GameManager.uilJinmonQuestion.text = string.Empty;
                    bFileMenuOpen = false;
                    GC_GameManager.goOverRay.GetComponent<UISprite>().depth = 60;
                }
            }
        }
        else
        {
            if (bFileMenuOpen)
            {
                GC_GameManager.goFileMenu.SetActive(false);
                GC_GameManager.uilJinmonQuestion.text = string.Empty;
                if (!GC_GameManager.bZmBgSelect)
                {
                    GC_GameManager.goOverRay.SetActive(false);
                }
                bFileMenuOpen = false;
            }
        }

    }

    /// <summary>
    /// Closes the enlarged item view. Outside a talk or during Teiji the overlay drops to 60,
    /// during other talks it rises to 90, and a choice menu hidden for the view comes back. With
    /// bCloseNonText the menu the player came from reopens instead of a talk.
    /// </summary>
    public void destroyZmItem()
    {
        //zmItemClear
        AudioManager.instance._Play("cancel");
        if (bTeijiFlg)
        {
            GC_GameManager.goTeiji.SetActive(true);
        }

        GC_GameManager.goItemBack.transform.Find("item").gameObject.SetActive(false);
        GC_GameManager.goItemBack.transform.Find("chara").gameObject.SetActive(false);
        GC_GameManager.goItemBack.transform.Find("detail").gameObject.SetActive(false);
        GC_GameManager.goItemBack.transform.Find("kirikae").gameObject.SetActive(false);

        GC_GameManager.goItemBack.SetActive(false);

        if (chkAllow())
        {
            GC_GameManager.goSearchMenu.transform.Find("allow").gameObject.SetActive(true);
        }
        else
        {
            GC_GameManager.goSearchMenu.transform.Find("allow").gameObject.SetActive(false);
        }
        MyLib.MyMethod.setOffTag("ItemSelect");
        if (bCtrlGetItem)
        {
            ctrlFooterGray(false);
            bCtrlGetItem = false;
        }

        if (GC_GameManager.bZmBgSelect || GC_GameManager.bZmItemSelect)
        {
            if (bTalkingFlg == false || bTeijiFlg == true)
            {
                GC_GameManager.goOverRay.GetComponent<UISprite>().depth = 60;
            }
            else if (bTalkingFlg == true && bTeijiFlg == false)
            {
                GC_GameManager.goOverRay.GetComponent<UISprite>().depth = 90;
            }
        }
        if (!bTalkingFlg && bSearchMenuOpen && !GC_GameManager.bZmBgSelect)
        {
            GC_GameManager.goOverRay.SetActive(false);
        }
        if (goQuestionMenu != null)
        {
            goQuestionMenu.SetActive(true);
        }
        if (GC_GameManager.bItemSelect)
        {
            goSelectItem.transform.Find("select").gameObject.SetActive(false);
        }

        GC_GameManager.bItemSelect = false;
        GC_GameManager.bZmItemSelect = false;
        GC_GameManager.bItemSelectMode = false;
        strSelectItemName = string.Empty;
        bFirstDetailClick = false;

        destroyZmItemOpt();

        if (bCloseNonText)
        {
            if (bFileMenuPush && !bTalkingFlg)
            {
                openFooterMenu(new string[] { "File", string.Empty });
                bCloseNonText = false;
            }
            else if (bSearchMenuPush && !bTalkingFlg)
            {
                openFooterMenu(new string[] { "Search", string.Empty });
                bCloseNonText = false;
            }
        }
    }

    protected void InitDaiyaruCounter()
    {
        iDaiyaruCounterOne = 0;
        iDaiyaruCounterTwo = 0;
        iDaiyaruCounterThree = 0;
        iDaiyaruCounterFour = 0;
    }

    bool isCloseSearchMenu()
    {
        // Search opens over the file panel, so both are closed together.
        if (bSearchMenuOpen)
        {
            GC_GameManager.goFileMenu.SetActive(false);
            GC_GameManager.goSearchMenu.SetActive(false);
            bSearchMenuOpen = false;
            bFileMenuOpen = false;
            GC_GameManager.bFileMenuItem = false;
            return true;
        }
        return false;
    }

    void chkChangeViewBtn()
    {
        switch(strNowBg)
        {
            case "3":
            case "5":
            case "19":
            case "11":
                if(goBg.transform.Find("changeView").gameObject.activeSelf)
                {
                    goBg.transform.Find("changeView").gameObject.SetActive(false);
                }
                else
                {
                    goBg.transform.Find("changeView").gameObject.SetActive(true);
                }
                break;
        }
    }
    #region StadChara
    /// <summary>
    /// キャラクターと、立ち絵を表示する背景を設定
    /// </summary>
    /// <param name="strCharaName"></param>
    /// <param name="strStandBg"></param>
    protected void setStandCharaAllConfig(string strCharaName, string strStandBg)
    {
        // Must be set before setStandChara, which shows the character only on this background.
        strStandBgName = strStandBg;
        setStandChara(strCharaName);
    }
    
    protected void resetStandChara()
    {
        GC_GameManager.goCharacterPosition.SetActive(false);
    }
    /// <summary>
    /// 選択人物のみ表示するメソッド
    /// 今表示しているキャラ画像を記録し、背景変更時にもう一度表示する
    /// </summary>
    /// <param name="strCharaNum"></param>
    protected virtual void setStandChara(string strCharaNum)
    {
        // Acts only when the current background is the standing background. With search open it
        // just records the character for later.
        if (goBackground.name != strStandBgName + "(Clone)")
        {
            return;
        }
        
        if (bSearchMenuOpen)
        {
            strStandCharaBefore = strCharaNum;
            bCharaStandBg = true;
            return;
        }
        GC_GameManager.goCharacterPosition.SetActive(true);
        strStandCharaBefore = strCharaNum;
        setFullBody(strCharaNum);
        bCharaStandBg = true;
        if (!bTalkingFlg)
        {
            if (vir_chkComment(strStandCharaBefore))
            {
                
                GC_GameManager.goComment.SetActive(false);
            }
            else
            {
                GC_GameManager.goComment.SetActive(true);
            }
        }

        // The footer stays greyed in auto modes.
        if (AutoMode == enumTextAutoMode.Auto || AutoMode == enumTextAutoMode.Auto2)
        {
            return;
        }
        ctrlFooterGray(false);
    }

    void setFullBody(string strTargetNum)
    {
        GC_GameManager.goCharacterPosition.SetActive(true);
        // The body shows face "01" and a tap on it opens the talk menu.
        GC_GameManager.goCharacterPosition.transform.Find("FullBody").gameObject.GetComponent<CharacterInstanceManager>().InitViewCharacter("01", strTargetNum, true);
        setUpStandChara();
    }
    #endregion

    protected virtual void resetBgZmOpt()
    {
    }

    protected virtual void resetSerchOpt()
    {
    }

    protected virtual void destroyZmItemOpt()
    {
    }

    protected GameObject setBottomObj(string strPrefabPath, ref GameObject goObj)
    {
        // Loads the prefab from the "bg" bundle and parents it to the bottom layer.
        var strTes = strPrefabPath;
        goObj = Instantiate(AbdlManager.Instance.Load_GameObject("bg", strTes));
        MyLib.MyMethod.setParrent(ref goObj, ref GC_GameManager.goBottomObj);
        return goObj;
    }

    protected GameObject setMiddleObj(string strPrefabPath, ref GameObject goObj)
    {
        var strTes = strPrefabPath;
        goObj = Instantiate(AbdlManager.Instance.Load_GameObject("zoombg", strTes));
        MyLib.MyMethod.setParrent(ref goObj, ref GC_GameManager.goMiddleObj);
        return goObj;
    }

    #region FileMenu

    IEnumerator scFileMenuOpen()
    {
        // Shows the tab used last. The overlay is at 60 outside talks and 90 in talks outside
        // Teiji, and taps return after 0.5 s.
        if (bTalkingFlg == false)
        {
            GC_GameManager.goOverRay.GetComponent<UISprite>().depth = 60;
        }
        GC_GameManager.goFooter.SetActive(false);
        bFileMenuOpen = true;
        GC_GameManager.goFileMenu.SetActive(true);
        SetupMiddleResetButton();
        GC_GameManager.goFileMenu.transform.Find("fileBar").gameObject.SetActive(true);
        GC_GameManager.goFileMenu.transform.Find("fileBar/chara").gameObject.GetComponent<UISprite>().color = new Color32(255, 255, 255, 255);
        GC_GameManager.goFileMenu.transform.Find("fileBar/chara").gameObject.GetComponent<BoxCollider>().enabled = true;
        setTwpItem();
        GC_GameManager.goOverRay.SetActive(true);
        if (GC_GameManager.bFileMenuChara)
        {
            setFileChara();
        }
        else
        {
            GC_GameManager.bFileMenuItem = true;
            setFileItem();
        }

        if (bTeijiFlg == false && bTalkingFlg == true)
        {
            GC_GameManager.goOverRay.GetComponent<UISprite>().depth = 90;
        }
        yield return new WaitForSeconds(0.5f);
        TapOK();
        GC_GameManager.bItemSelect = false;
    }

    void setTwpItem()
    {
        // Replays the file menu's tween from its start.
        if (twpTmp == null)
        {
            twpTmp = GC_GameManager.goFileMenu.GetComponent<TweenPosition>();
        }
        twpTmp.ResetToBeginning();
        twpTmp.enabled = true;
    }

    /// <summary>
    /// 所持したキャラ分生成するスクリプト
    /// </summary>
    protected void setCharaBox()
    {
        // Both icon tags are cleared first so switching tabs does not stack icons. Icon i goes to
        // ItemManager.v3ArrIconPositions[i], so the list cannot be longer than that array.
        MyLib.MyMethod.setDestroyTag("ItemIcon");
        MyLib.MyMethod.setDestroyTag("CharaIcon");
        for (int i = 0; i < listStrChara.Count; i++)
        {
            setItem(listStrChara[i].ToString(), i);
        }
    }

    /// <summary>
    /// 所持したItem分生成するスクリプト
    /// </summary>
    protected void setItemBox()
    {
        MyLib.MyMethod.setDestroyTag("ItemIcon");
        MyLib.MyMethod.setDestroyTag("CharaIcon");
        for (int i = 0; i < listStrItem.Count; i++)
        {
            setItem(listStrItem[i].ToString(), i);
        }
    }

    protected void setItem(string iconName, int iconNum)
    {
        Vector3 v = new Vector3(ItemManager.v3ArrIconPositions[iconNum].x, ItemManager.v3ArrIconPositions[iconNum].y, ItemManager.v3ArrIconPositions[iconNum].z);

        goItem = MyLib.MyMethod.setInstantiate("icon/" + iconName);
        MyLib.MyMethod.setParrent(ref goItem, ref GC_GameManager.goFileMenu);
        MyLib.MyMethod.setLocalPosition(ref goItem, v);
        MyLib.MyMethod.setLocalScale(ref goItem, Vector3.one);
    }

    void setTeijiUIOn(string strTeijiText)
    {
        // "i…" prompts show only the item tab, "p…" only the character tab; the text from index 2
        // on is the question.
        strCommonTeijiText = strTeijiText;
        GC_GameManager.goTeiji.SetActive(true);
        GC_GameManager.goTeiji.GetComponent<TweenAlpha>().ResetToBeginning();
        GC_GameManager.goTeiji.GetComponent<TweenAlpha>().PlayForward();
        GC_GameManager.goTeiji.transform.Find("JinmonQuestion").gameObject.GetComponent<UILabel>().text = strTeijiText.Remove(0, 2);

        if (strTeijiText.StartsWith("i"))
        {
            GC_GameManager.goFileMenu.transform.Find("fileBar/item").gameObject.SetActive(true);
            GC_GameManager.goFileMenu.transform.Find("fileBar/item/on").gameObject.SetActive(true);
            GC_GameManager.goFileMenu.transform.Find("fileBar/chara").gameObject.SetActive(false);
            setFileItem();
        }
        else if (strTeijiText.StartsWith("p"))
        {
            GC_GameManager.goFileMenu.transform.Find("fileBar/item").gameObject.SetActive(false);
            GC_GameManager.goFileMenu.transform.Find("fileBar/chara").gameObject.SetActive(true);
            GC_GameManager.goFileMenu.transform.Find("fileBar/chara/on").gameObject.SetActive(true);
            setFileChara();
        }
        TapEventDelegate = true;
    }

    /// <summary>
    /// クラスでオーバーライドして利用
    /// </summary>
    /// <param name="strTargetSelectItem"></param>
    protected virtual void vir_setTeijiItem(string strTargetSelectItem)
    {
    }

    protected virtual void vir_setTeijiItem(string strTargetSelectItem, int iQuestionNum)
    {
    }

    protected virtual bool vir_MoveViewBefore()
    {
        return false;
    }

    protected virtual void vir_MoveViewAfter()
    {
    }

    protected virtual void vir_setBgSprite()
    {
    }

    protected virtual void vir_setBgObj(string strRightOrLeft)
    {
    }

    void SetupItemTeijiCharaButton()
    {
        // Tapping the body presents the selected item to the open Teiji prompt.
        UIEventListener.Get(GC_GameManager.goCharacterPosition.transform.Find("FullBody").gameObject).onClick = (GO =>
        {
            setTeijiItem();
            return;
        });
    }

    void SetupItemTeijiAtBg()
    {
        UIEventListener.Get(GC_GameManager.goCharacterPosition.transform.Find("FullBody").gameObject).onClick = (GO =>
        {
            setTeijiItemAtBg();
            return;
        });
    }

    public void test(GameObject test)
    {
        setTeijiItem();
    }

    void setUpStandChara()
    {
        UIEventListener.Get(GC_GameManager.goCharacterPosition.transform.Find("FullBody").gameObject).onClick = (GO =>
        {
            setTalkMenu();
            return;
        });
    }

    protected virtual bool vir_chkComment(string strTargetChara)
    {
        return false;
    }

    protected virtual string setStatusChage(string strTargetStatus, int iTargetNum)
    {
        // Sets a 1-based position to '1' if it was '0', e.g. position 3 of "0000" gives "0010";
        // null or empty starts from "0000".
        if (strTargetStatus == string.Empty || strTargetStatus == null)
        {
            strTargetStatus = "0000";
        }
        string str = strTargetStatus.Substring((iTargetNum - 1), 1);

        if (str == "0")
        {
            strTargetStatus = strTargetStatus.Remove(iTargetNum - 1, 1);
            strTargetStatus = strTargetStatus.Insert(iTargetNum - 1, "1");
        }
        return strTargetStatus;
    }

    protected string setStatusChage(string strTargetStatus, int iTargetNum, string strChangeNum)
    {
        // Writes any text at a 1-based position; null or empty starts from nine zeros.
        if (strTargetStatus == string.Empty || strTargetStatus == null)
        {
            strTargetStatus = "000000000";
        }
        strTargetStatus = strTargetStatus.Remove(iTargetNum - 1, 1);
        strTargetStatus = strTargetStatus.Insert(iTargetNum - 1, strChangeNum);
        return strTargetStatus;
    }

    protected string setStatusChage(string strTargetStatus, int iTargetNum, string strChangeNum, int iLength)
    {
        // As above, with null or empty starting as iLength zeros.
        if (strTargetStatus == string.Empty || strTargetStatus == null)
        {
            strTargetStatus = new string('0', iLength);
        }
        strTargetStatus = strTargetStatus.Remove(iTargetNum - 1, 1);
        strTargetStatus = strTargetStatus.Insert(iTargetNum - 1, strChangeNum);
        return strTargetStatus;
    }

    void setTalkMenu()
    {
        // Not while the file menu is open or a talk runs. bTalkMenuOpen is set before the
        // existing-menu check so the end of a talk returns here.
        if (bFileMenuOpen || bTalkingFlg)
        {
            return;
        }

        bTalkMenuOpen = true;

        if (goTalkMenu != null)
        {
            return;
        }
        AudioManager.instance._Play("button");
        if (vir_chkComment(strStandCharaBefore))
        {

            GC_GameManager.goComment.SetActive(false);
        }
        else
        {
            GC_GameManager.goComment.SetActive(true);
        }
        GC_GameManager.goMiddleBtn.SetActive(false);
        GC_GameManager.goFooter.SetActive(false);
        GC_GameManager.goMenuReset.SetActive(true);
        SetupMiddleResetButton();
        goTalkMenu = MyLib.MyMethod.setInstantiate("Common/TalkMenu");
        vir_makeTalkMenu(strStandCharaBefore);
        MyLib.MyMethod.setParrent(ref goTalkMenu, ref GC_GameManager.goBottomObj_UI);
    }

    protected void splitTalkMenuText(int iTargetRow)
    {
        // Takes Ans1 to Ans4 of the row with the given Index, then drops empty and repeated
        // entries.
        listTalkMenu.Clear();
        foreach (Dictionary<string, string> dicRow in mTalkMenuDataCSV)
        {
            if (int.Parse(dicRow["Index"]) == iTargetRow)
            {
                listTalkMenu.Add(dicRow["Ans1"]);
                listTalkMenu.Add(dicRow["Ans2"]);
                listTalkMenu.Add(dicRow["Ans3"]);
                listTalkMenu.Add(dicRow["Ans4"]);
                break;
            }
        }
        listTalkMenu = listTalkMenu.Where(s => !string.IsNullOrEmpty(s)).Distinct().ToList();
        splitTalkMenuCommand();
    }

    protected void splitTalkMenuCommand()
    {
        // Each entry is a five-character command, one separator character and the label: "T0101
        // Hello" gives command "T0101" and label "Hello". Slots Talk1, Talk2 and on are filled in
        // order; stItemCommand is declared inside the loop so each button keeps its own command.
        int iCounter = 1;
        foreach (string strMenuText in listTalkMenu)
        {
            string strMenu = strMenuText;
            string stItemCommand = strMenuText.Remove(5);

            strMenu = strMenu.Remove(0, 6);
            goTalkMenu.transform.Find("Talk" + iCounter).gameObject.SetActive(true);
            if (chkTalked(strMenuText))
            {
                goTalkMenu.transform.Find("Talk" + iCounter + "/chk").gameObject.SetActive(true);
            }
            goTalkMenu.transform.Find("Talk" + iCounter + "/uilTalk").gameObject.GetComponent<UILabel>().text = strMenu;
            UIEventListener.Get(goTalkMenu.transform.Find("Talk" + iCounter).gameObject).onClick = (GO =>
            {
                selectTalkMenu(stItemCommand);
                return;
            });
            iCounter++;
        }
        iCounter = 0;
    }

    bool chkTalked(string item)
    {
        if (listTalkMenuTalked.Contains(item))
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    void selectTalkMenu(string strCommand)
    {
        // Marks the entry containing the command as talked, closes the menu and starts that talk.
        AudioManager.instance._Play("button");

        string item = listTalkMenu.Find(x => x.Contains(strCommand));
        if (!listTalkMenuTalked.Contains(item))
        {
            listTalkMenuTalked.Add(item);
        }
        Destroy(goTalkMenu);
        goTalkMenu = null;
        ctrAdvTalk(strCommand);
        vir_SelectTalkMenu(strCommand);
    }

    protected virtual void vir_SelectTalkMenu(string strCommand)
    {
    }

    protected virtual void vir_makeTalkMenu(string strTargetChara)
    {
    }

    void setTeijiItem()
    {
        // Needs a selected icon. The question number is the 1-based position of the prompt in
        // listStrTeijiQuestion, or 0 when absent.
        string strItem = strSelectItemName.Replace("(Clone)", string.Empty);

        if (strItem == string.Empty)
        {
            return;
        }

        bTeijiFlg = false;
        GC_GameManager.goTeiji.SetActive(false);
        setAutoMode();
        returnAutoMode();
        vir_setTeijiItem(strItem, listStrTeijiQuestion.IndexOf(strCommonTeijiText) + 1);
        strBeforeQuestion = strItem;
    }

    void setTeijiItemAtBg()
    {
        // Strips a trailing digit from the item and passes the standing body's texture name as the
        // character.
        string strItem = strSelectItemName.Replace("(Clone)", string.Empty);

        if (strItem == string.Empty)
        {
            return;
        }
        strItem = chkEndString(strItem);
        bTeijiFlg = false;
        GC_GameManager.goTeiji.SetActive(false);
        vir_setTeijiItemAtBg(GC_GameManager.goCharacterPosition.transform.Find("FullBody/Body").gameObject.GetComponent<UITexture>().mainTexture.name, strItem);
    }

    string chkEndString(string strTarget)
    {
        // "key3" becomes "key"; only one trailing digit is removed.
        int iNum = 0;
        string str = strTarget.Substring(strTarget.Length - 1);
        bool bCheck = int.TryParse(str, out iNum);
        if (bCheck)
        {
            strTarget = strTarget.Remove(strTarget.Length - 1);
        }
        return strTarget;
    }

    protected virtual void vir_setTeijiItemAtBg(string strTargetChara, string strTargetItem)
    {
        // Default: runs "TeijiTansaku-<chara>-<item>", which GetAdvCommandListIndex falls back to
        // the Wrong tags when missing.
        string strTargetCommand = "TeijiTansaku-" + strTargetChara + "-" + strTargetItem;
        closeFooterMenu(new string[] { "File", string.Empty });
        ctrAdvTalk(strTargetCommand);
    }

    void SetupMiddleResetButton()
    {
        // The reset button closes whichever of search, file, move or talk menu is active, checked
        // in that order.
        UIEventListener.Get(GC_GameManager.goMenuReset).onClick = (GO =>
        {
            if (GC_GameManager.goSearchMenu.activeSelf)
            {
                bSearchMenuPush = false;
                closeFooterMenu(new string[] { "Search", "SoundOn" });
            }
            else if (GC_GameManager.goFileMenu.activeSelf)
            {
                if (bTalkingFlg == false)
                {
                    bFileMenuPush = false;
                }
                else if (bTalkingFlg == true)
                {
                    setAutoMode();
                }
                closeFooterMenu(new string[] { "File", "SoundOn" });
            }
            else if (GC_GameManager.goMoveMenu.activeSelf)
            {
                closeFooterMenu(new string[] { "Move", "SoundOn" });
            }
            else if (goTalkMenu != null && goTalkMenu.activeSelf)
            {
                closeTalkMenu();
            }

            return;
        });
    }

    void closeTalkMenu()
    {
        // Brings the footer back and shows the standing character again.
        AudioManager.instance._Play("cancel");
        GC_GameManager.goMiddleBtn.SetActive(true);
        GC_GameManager.goFooter.SetActive(true);
        GC_GameManager.goMenuReset.SetActive(false);
        Destroy(goTalkMenu);
        goTalkMenu = null;
        bTalkMenuOpen = false;
        setStandChara(strStandCharaBefore);
    }

    protected int convertCharaToIndex(string strStageTag)
    {
        switch (strStageTag)
        {
        }
        return 0;
    }

    #endregion

    void SetupItemCloseButton()
    {
        // Close button after an item view: from search it closes search and runs "SA_" + item;
        // during a talk it runs that talk and restores auto; from the file menu it closes files
        // first. With bCloseNonText or no pick-up it only closes the view.
        Debug.Log("bCtrlGetItem:" + bCtrlGetItem);
        Debug.Log("bTalkingItemGet:" + bTalkingItemGet);
        Debug.Log("bCloseNonText:" + bCloseNonText);

        UIEventListener.Get(GC_GameManager.goZmItemColseBtn).onClick = (GO =>
        {
            if (bCtrlGetItem && bSearchMenuOpen && !bCloseNonText)
            {
                closeFooterMenu(new string[] { "Search", "SoundOn" });
                ctrAdvTalk("SA_" + strGetItemName);
            }
            else if (bCtrlGetItem && bTalkingItemGet && !bCloseNonText)
            {
                ctrAdvTalk("SA_" + strGetItemName);
                if (bTalkingFlg)
                {
                    setAutoMode();
                    returnAutoMode();
                }
                bTalkingItemGet = false;
                if (GC_GameManager.goOverRay.activeSelf)
                {
                    GC_GameManager.goOverRay.GetComponent<UISprite>().depth = 60;
                }
            }
            else if (bCtrlGetItem && !bSearchMenuOpen && !bCloseNonText)
            {
                closeFooterMenu(new string[] { "File", "SoundOn" });
                ctrAdvTalk("SA_" + strGetItemName);
            }
            else
            {
                destroyZmItem();
            }
            return;
        });
    }

    void setFileCharaBtn()
    {
        AudioManager.instance._Play("button");
        setFileChara();
    }

    //=============================
    //ファイル画面にキャラクター分アイコンを生成する
    protected void setFileChara()
    {
        // Switches the file menu to the character tab and rebuilds the icons; setFileItem mirrors
        // it for items.
        if (GC_GameManager.bZmItemSelect)
        {
            destroyZmItem();
        }
        GC_GameManager.goFileMenu.transform.Find("fileBar/item/on").gameObject.SetActive(false);
        GC_GameManager.goFileMenu.transform.Find("fileBar/chara/on").gameObject.SetActive(true);
        GC_GameManager.bFileMenuItem = false;
        GC_GameManager.bFileMenuChara = true;
        GC_GameManager.bZmItemSelect = false;
        GC_GameManager.bItemSelect = false;
        setCharaBox();
    }


    protected void setFileItemBtn()
    {
        AudioManager.instance._Play("button");
        setFileItem();
    }

    /// <summary>
    /// ファイル画面にItem表示を生成する
    /// </summary>
    protected void setFileItem()
    {
        if (GC_GameManager.bZmItemSelect)
        {
            destroyZmItem();
        }

        GC_GameManager.goFileMenu.transform.Find("fileBar/item/on").gameObject.SetActive(true);
        GC_GameManager.goFileMenu.transform.Find("fileBar/chara/on").gameObject.SetActive(false);
        GC_GameManager.bFileMenuItem = true;
        GC_GameManager.bFileMenuChara = false;
        GC_GameManager.bZmItemSelect = false;
        GC_GameManager.bItemSelect = false;
        setItemBox();
    }

    /// <summary>
    /// アイテム選択
    /// </summary>
    /// <param name="strTargetItemName"></param>
    public void selectItem(string strTargetItemName)
    {
        // Click state machine over bItemSelect and bZmItemSelect, first matching case wins.
        // Without an enlarged item: first click highlights, another icon moves the highlight, the
        // same icon enlarges it. With one: first click highlights, another icon replaces the
        // enlarged item, the same one deselects.
        tmpNull();
        bFirstDetailClick = false;
        if (isFirstClickItem(strTargetItemName))
        {
            AudioManager.instance._Play("button");
            return;
        }

        if (isSecondClickDiffItem(strTargetItemName))
        {
            AudioManager.instance._Play("button");
            return;
        }

        if (isSecondClickSameItem(strTargetItemName))
        {
            AudioManager.instance._Play("zoom");
            strSelectItemName = string.Empty;
            if (bTeijiFlg)
            {
                GC_GameManager.goTeiji.SetActive(false);
            }
            return;
        }

        if (isZmFirstClickItem(strTargetItemName))
        {
            AudioManager.instance._Play("button");
            return;
        }

        if (isZmSecondClickDiffItem(strTargetItemName))
        {
            strSelectItemName = string.Empty;
            AudioManager.instance._Play("zoom");
            return;
        }

        if (isZmSecondClickSameItem(strTargetItemName))
        {
            return;
        }
    }

    /// <summary>
    /// 小さい方のitemメニュー選択時。まだ何も選択していない場合。
    /// </summary>
    /// <param name="strTargetItemName"></param>
    /// <returns></returns>
    bool isFirstClickItem(string strTargetItemName)
    {
        if (!GC_GameManager.bItemSelect && !GC_GameManager.bZmItemSelect)
        {
            goSelectItem = GameObject.Find(strTargetItemName);
            goSelectItem.transform.Find("select").gameObject.SetActive(true);
            strSelectItemName = strTargetItemName;
            GC_GameManager.bItemSelect = true;
            return true;
        }
        return false;
    }

    bool isSecondClickDiffItem(string strTargetItemName)
    {
        if (GC_GameManager.bItemSelect && strSelectItemName != strTargetItemName)
        {
            goSelectItem.transform.Find("select").gameObject.SetActive(false);
            goSelectItem = null;
            goSelectItem = GameObject.Find(strTargetItemName);
            goSelectItem.transform.Find("select").gameObject.SetActive(true);
            strSelectItemName = strTargetItemName;
            return true;
        }
        return false;
    }

    bool isSecondClickSameItem(string strTargetItemName)
    {
        if (GC_GameManager.bItemSelect && strSelectItemName == strTargetItemName && !GC_GameManager.bZmItemSelect)
        {
            // The choice menu is hidden while the item is enlarged; destroyZmItem shows it again.
            SetupItemCloseButton();
            GC_GameManager.goItemBack.transform.Find("item").gameObject.SetActive(false);
            GC_GameManager.goItemBack.transform.Find("chara").gameObject.SetActive(false);
            goSelectItem.transform.Find("select").gameObject.SetActive(false);
            goSelectItem = null;
            GC_ItemManager.setZmItem(strTargetItemName);
            goSelectItem = GameObject.Find(strTargetItemName);
            chkQuestionMenu();
            GC_GameManager.bItemSelect = false;
            setSecondClickSameItem();
            return true;
        }
        return false;
    }

    void chkQuestionMenu()
    {
        if (goQuestionMenu != null)
        {
            goQuestionMenu.SetActive(false);
        }
    }

    protected virtual void setSecondClickSameItem()
    {
    }

    bool isZmFirstClickItem(string strTargetItemName)
    {
        if (!GC_GameManager.bItemSelect && GC_GameManager.bZmItemSelect)
        {
            goSelectItem = GameObject.Find(strTargetItemName);
            goSelectItem.transform.Find("select").gameObject.SetActive(true);
            strSelectItemName = strTargetItemName;
            GC_GameManager.bItemSelect = true;
            return true;
        }
        return false;
    }

    protected virtual void vir_isZmSecondClickDiffItem(string strTargetItem)
    {
    }

    bool isZmSecondClickDiffItem(string strTargetItemName)
    {
        // The old enlarged item is destroyed and its flags reset before the new one is enlarged.
        if (GC_GameManager.bItemSelect && GC_GameManager.bZmItemSelect && GC_ItemManager.strNowZmItemName != strTargetItemName)
        {
            goSelectItem.transform.Find("select").gameObject.SetActive(false);
            goSelectItem = null;
            Destroy(GC_ItemManager.goZmItem);
            GC_ItemManager.goZmItem = null;
            MyLib.MyMethod.setOffTag("ItemSelect");
            GC_GameManager.bItemSelect = false;
            GC_GameManager.bZmItemSelect = false;
            GC_GameManager.bItemSelectMode = false;
            GC_ItemManager.setZmItem(strTargetItemName);
            GC_GameManager.bZmItemSelect = true;
            goSelectItem = GameObject.Find(strTargetItemName);
            vir_isZmSecondClickDiffItem(strTargetItemName);
            return true;
        }
        return false;
    }

    bool isZmSecondClickSameItem(string strTargetItemName)
    {
        if (GC_GameManager.bItemSelect && GC_GameManager.bZmItemSelect && GC_ItemManager.strNowZmItemName == strTargetItemName)
        {
            goSelectItem.transform.Find("select").gameObject.SetActive(false);
            goSelectItem = null;
            GC_GameManager.bItemSelect = false;
            GC_GameManager.bItemSelectMode = false;
            strSelectItemName = string.Empty;
            GC_GameManager.bZmItemSelect = true;
            return true;
        }
        return false;
    }

    protected virtual void destroyZmItemTalkOpt(string[] strArrArgs)
    {
    }

    /// <summary>
    /// アイテム取得条件分岐時に、開示アイテムとの条件を記述する、オーバーライド関数
    /// </summary>
    /// <param name="strTargetNam"></param>
    /// <returns></returns>
    protected virtual bool vir_ctrlGetItem(string strTargetNam)
    {
        return false;
    }

    protected virtual bool vir_ItemTapText(string strTargetNam)
    {
        return false;
    }

    /// <summary>
    /// 背景に置かれたアイテムの取得
    /// </summary>
    /// <param name="strTargetNam"></param>
    protected void ctrlGetItemBg(string strTargetNam)
    {
        // The derived text hook can consume the tap. A chkDestroyStartTalk component on the object
        // decides whether closing the item view starts a talk.
        if (vir_ItemTapText(strTargetNam))
        {
            return;
        }
        if (goBackground.transform.Find(strTargetNam).GetComponent<chkDestroyStartTalk>())
        {
            bCloseNonText = goBackground.transform.Find(strTargetNam).GetComponent<chkDestroyStartTalk>().bNonTalk;
        }
        bDeleteItemBg = true;
        ctrlGetItem(strTargetNam);
    }

    protected virtual void vir_changeGetItemName(string strTarget)
    {
    }

    protected void ctrlGetItemZmBg(string strTargetNam)
    {
        // An earlier bCloseNonText is kept; the object hides at once.
        if (vir_ItemTapText(strTargetNam))
        {
            return;
        }
        if (bCloseNonText == false)
        {
            if (goBgZm.transform.Find(strTargetNam).GetComponent<chkDestroyStartTalk>())
            {
                bCloseNonText = goBgZm.transform.Find(strTargetNam).GetComponent<chkDestroyStartTalk>().bNonTalk;
            }
        }
        goBgZm.transform.Find(strTargetNam).gameObject.SetActive(false);
        ctrlGetItem(strTargetNam);
    }

    protected virtual void ctrlGetItem(string strTargetName)
    {
        // Records the item once in listStrGetItem. Only from the search or file menu or a talk
        // pick-up is it enlarged, added to the inventory and removed from the background or zoom
        // view.
        if (vir_ctrlGetItem(strTargetName))
        {
            return;
        }
        if (!listStrGetItem.Contains(strTargetName))
        {
            listStrGetItem.Add(strTargetName);
        }

        if (bSearchMenuOpen || bFileMenuOpen || bTalkingItemGet)
        {
            AudioManager.instance._Play("get");
            strGetItemName = strTargetName;
            vir_changeGetItemName(strTargetName);
            GC_GameManager.bItemSelect = false;
            if (GC_GameManager.bZmItemSelect)
            {
                destroyZmItem();
            }
            GC_GameManager.goSearchMenu.SetActive(false);
            bCtrlGetItem = true;
            SetupItemCloseButton();
            GC_GameManager.goFileMenu.SetActive(false);
            if (GC_GameManager.goFooter.transform.Find("SettingMenu").gameObject.activeSelf)
            {
                GC_GameManager.goFooter.GetComponent<Am_Footer>().WindowClose();
            }
            
            GC_GameManager.goFooter.SetActive(true); 
            ctrlFooterGray(true);
            GC_GameManager.bFileMenuItem = true;
            GC_ItemManager.setZmItem(strTargetName);
            if (GC_GameManager.goOverRay.activeSelf == false)
            {
                GC_GameManager.goOverRay.SetActive(true);
                GC_GameManager.goOverRay.GetComponent<UISprite>().depth = 90;
            }
            listStrItem.Add(strTargetName);
            strSelectItemName = strTargetName;
            if (bTalkingItemGet)
            {
                GC_GameManager.goTalkCommon.SetActive(false);
            }
            if (bDeleteItemBg)
            {
                goBackground.transform.Find(strTargetName).gameObject.SetActive(false);
            }
            if (bNonDeleteItemBgZm == false)
            {
                if (GC_GameManager.bZmBgSelect == true)
                {
                    if (goBgZm.transform.Find(strTargetName) != null && goBgZm.transform.Find(strTargetName).gameObject.activeSelf == true)
                    {
                        goBgZm.transform.Find(strTargetName).gameObject.SetActive(false);
                    }
                }
            }
            bDeleteItemBg = false;
            bNonDeleteItemBgZm = false;
            tmpNull();
        }
    }

    protected void ctrlFooterGray(bool bGray)
    {
        // Greying disables search and move, plus files while an item is shown; ungreying restores
        // each unless its InPossible flag is set.
        if (bGray)
        {
            GC_GameManager.goSearchBtn.GetComponent<UISprite>().color = new Color32(70, 70, 70, 255);
            GC_GameManager.goSearchBtn.GetComponent<BoxCollider>().enabled = false;
            GC_GameManager.goMoveBtn.GetComponent<UISprite>().color = new Color32(70, 70, 70, 255);
            GC_GameManager.goMoveBtn.GetComponent<BoxCollider>().enabled = false;
            if (bCtrlGetItem)
            {
                GC_GameManager.goFileBtn.GetComponent<UISprite>().color = new Color32(70, 70, 70, 255);
                GC_GameManager.goFileBtn.GetComponent<BoxCollider>().enabled = false;
            }
        }
        else
        {
            if (!bMoveInPossible)
            {
                GC_GameManager.goMoveBtn.GetComponent<UISprite>().color = new Color32(255, 255, 255, 255);
                GC_GameManager.goMoveBtn.GetComponent<BoxCollider>().enabled = true;
            }
            if (!bSerchInPossible)
            {
                GC_GameManager.goSearchBtn.GetComponent<UISprite>().color = new Color32(255, 255, 255, 255);
                GC_GameManager.goSearchBtn.GetComponent<BoxCollider>().enabled = true;
            }
            GC_GameManager.goFileBtn.GetComponent<UISprite>().color = new Color32(255, 255, 255, 255);
            GC_GameManager.goFileBtn.GetComponent<BoxCollider>().enabled = true;
        }
    }
    #region SearchMenu

    IEnumerator scSearchMenuOpen()
    {
        // Search opens over the file panel, so bFileMenuOpen is set too. After 0.5 s the search UI
        // appears with the arrow per chkAllow, and the overlay hides unless a zoom or item view
        // needs it.
        bSearchMenuOpen = true;
        if (GC_GameManager.goCharacterPosition.activeSelf == true)
        {
            GC_GameManager.goCharacterPosition.SetActive(false);
        }

        bFileMenuOpen = true;
        GC_GameManager.goFileMenu.SetActive(true);
        SetupMiddleResetButton();
        GC_GameManager.goFileMenu.transform.Find("fileBar").gameObject.SetActive(true);
        GC_GameManager.goFileMenu.transform.Find("fileBar/chara").gameObject.GetComponent<UISprite>().color = new Color32(255, 255, 255, 255);
        GC_GameManager.goFileMenu.transform.Find("fileBar/chara").gameObject.GetComponent<BoxCollider>().enabled = true;
        setTwpItem();
        GC_GameManager.goOverRay.SetActive(true);
        if (GC_GameManager.bFileMenuChara)
        {
            setFileChara();
        }
        else
        {
            GC_GameManager.bFileMenuItem = true;
            setFileItem();
        }

        yield return new WaitForSeconds(0.5f);
        GC_GameManager.goSearchMenu.SetActive(true);
        if (chkAllow())
        {
            GC_GameManager.goSearchMenu.transform.Find("allow").gameObject.SetActive(true);
        }
        else
        {
            GC_GameManager.goSearchMenu.transform.Find("allow").gameObject.SetActive(false);
        }
        if (!GC_GameManager.bZmBgSelect && !GC_GameManager.goItemBack.activeSelf)
        {
            GC_GameManager.goOverRay.SetActive(false);
        }

        TapOK();
        GC_GameManager.bItemSelect = false;
    }

    bool chkAllow()
    {
        // No arrow while zoomed, with an item view or without a background; otherwise only on the
        // listed backgrounds, except "bg_gambler3" on stage 2_9.
        if (goBgZm != null || GC_GameManager.goItemBack.activeSelf || goBackground == null)
        {
            return false;
        }

        switch (goBackground.name)
        {
            case "bg_horizon(Clone)":

                return true;
            case "bg_gambler1(Clone)":
                return true;
            case "bg_gambler2(Clone)":
                return true;
            case "bg_gambler3(Clone)":
                if (GlobalData.sPlayingCsvName == "2_9")
                {
                    return false;
                }
                return true;

            case "bg_osoto1(Clone)":
                return true;
            case "bg_osoto2(Clone)":
                return true;
            case "bg_osoto3(Clone)":
                return true;

            case "bg_manager1(Clone)":
                return true;
            case "bg_manager2(Clone)":
                return true;

            case "bg_couple1(Clone)":
                return true;
            case "bg_couple2(Clone)":
                return true;
            case "bg_couple3(Clone)":
                return true;

            case "bg_idol1(Clone)":
                return true;
            case "bg_idol2(Clone)":
                return true;
            case "bg_idol3(Clone)":
                return true;

            case "bg_osotodark1(Clone)":
                return true;
            case "bg_osotodark2(Clone)":
                return true;

            case "bg_waitroom1(Clone)":
                return true;
            case "bg_waitroom2(Clone)":
                return true;
        }
        return false;
    }

    protected virtual void vir_tapFlg(string strTarget)
    {
    }

    /// <summary>
    /// 探索中に背景の対象をタップした時の処理
    /// </summary>
    /// <param name="strTargetName"></param>
    public void ctrlAction(string strTargetName)
    {
        // Only in search mode; chkSpecialAction can take the tap. Runs "SA_" + target, which falls
        // back to "SE_" + target.
        if (!bSearchMenuOpen) { return; }

        if (chkSpecialAction(strTargetName))
        {
            return;
        }

        AudioManager.instance._Play("button");
        vir_tapFlg(strTargetName);
        ctrAdvTalk("SA_" + strTargetName);
    }

    protected virtual bool chkSpecialAction(string strTargetName)
    {
        return false;
    }

    #endregion

    #region Power

    protected virtual void setItemGousei()
    {
    }

    protected void setPowerGauge()
    {
        GC_GameManager.goPowerGauge.SetActive(true);
        // Both gauges start from the previous stage's value, e.g. stage 2_13 reads "fJINMON_2_12";
        // a 0 or missing value keeps the current fill.
        float fTmp = PlayerPrefs.GetFloat("fJINMON_" + GlobalData.iChallengeChapter.ToString() + "_" + (GlobalData.iChallengeStgNum - 1).ToString());

        if (fTmp == 0)
        {
            return;
        }
        GC_GameManager.goEXPhide.GetComponent<UISprite>().fillAmount = fTmp;
        GC_GameManager.goEXP.GetComponent<UISprite>().fillAmount = fTmp;
    }

    protected void setSavePower()
    {
        // Saves the rounded visible fill under this stage's key, e.g. "fJINMON_2_13".
        PPManager.instance.SetFloat(setPrefsJINMON(), setMarumeProccese(GC_GameManager.goEXP.GetComponent<UISprite>().fillAmount));
    }

    protected string setPrefsJINMON()
    {
        string strKeys = "fJINMON_" + GlobalData.iChallengeChapter.ToString() + "_" + GlobalData.iChallengeStgNum.ToString();
        return strKeys;
    }
    #endregion

    #region setbg
    protected void setBackground(string strTarget)
    {
        // Shows a background object unless it was already taken.
        foreach (string strItemNameGetCheck in listStrGetItem)
        {
            if (strTarget == strItemNameGetCheck)
            {
                return;
            }
        }
        goBackground.transform.Find(strTarget).gameObject.SetActive(true);
    }

    protected void chkBgZmOnItem()
    {
        // Hides zoom children named "item…" that were already taken.
        foreach (Transform childs in goBgZm.transform)
        {
            if (!childs.name.StartsWith("item"))
            {
                continue;
            }
            foreach (string strItemGetName in listStrGetItem)
            {
                if (childs.name == strItemGetName)
                {
                    goBgZm.transform.Find(childs.name).gameObject.SetActive(false);
                    continue;
                }
            }
        }
    }

    protected void setBgObj(string strObjName, bool bScreen = true)
    {
        goBackground.transform.Find(strObjName).gameObject.SetActive(bScreen);
    }

    protected void setBgZmObj(string strObjName, bool bScreen = true)
    {
        goBgZm.transform.Find(strObjName).gameObject.SetActive(bScreen);
    }
    #endregion

    protected IEnumerator scMoveAndTalk(string mNextCommand)
    {
        // Closes search, waits 1 s and starts the talk; bMoveAndTalk makes the next scMoveView
        // grey the footer.
        bMoveAndTalk = true;
        if (bSearchMenuOpen)
        {
            closeFooterMenu(new string[] { "Search", string.Empty });
        }
        yield return new WaitForSeconds(1.0f);
        ctrAdvTalk(mNextCommand);
    }

    public void Wait(float seconds, System.Action action)
    {
        // Runs the callback once after the given seconds.
        StartCoroutine(_wait(seconds, action));
    }

    private IEnumerator _wait(float time, System.Action callback)
    {
        yield return new WaitForSeconds(time);
        callback();
    }

    protected void useItemAfterDestroy()
    {
        // The selected name carries "(Clone)": the icon is found by that name and the inventory
        // entry by the name without it.
        Destroy(GameObject.Find(strSelectItemName));
        listStrItem.Remove(strSelectItemName.Replace("(Clone)", string.Empty));
        GC_GameManager.bItemSelect = false;
        strSelectItemName = string.Empty;
    }

    protected void startVibe()
    {
        if (PPManager.instance.GetBool("Setting.VibeMode"))
        {
            Handheld.Vibrate();
        }
    }

    /// <summary>
    /// 背景の名前
    /// </summary>
    protected string Get_thisBackgroundName
    {
        get
        {
            // "NoData" when there is no background.
            return null == goBackground ? "NoData" : goBackground.name.Replace("(Clone)", string.Empty);
        }
    }

    /// <summary>
    /// 拡大表示されている小物の名前
    /// </summary>
    protected string Get_SelectItemTextureName
    {
        get
        {
            return GC_GameManager.goItemBack.transform.Find("Texture").gameObject.GetComponent<UITexture>().mainTexture.name;
        }
    }

    protected bool Item_GetCheck(string mItemName)
    {
        if (string.IsNullOrEmpty(mItemName) == false && listStrGetItem.Contains(mItemName) == true)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// 選択中の小物と一致するか
    /// </summary>
    /// <param name="mItemName"></param>
    /// <returns></returns>
    protected bool Item_SelectCheck(string mItemName)
    {
        // "key" matches a selected "key(Clone)".
        mItemName += "(Clone)";

        if (string.IsNullOrEmpty(strSelectItemName) == false && mItemName.CompareTo(strSelectItemName) == 0)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// トークCheck用
    /// 選んだ小物同士の組み合わせがあるか
    /// </summary>
    /// <param name="mViewItem">テクスチャ名</param>
    /// <param name="mTargetItem1"></param>
    /// <param name="mTargetItem2"></param>
    /// <param name="mSearchOrder">選択する順番を指定する</param>
    /// <returns></returns>
    protected bool Item_GouseiCheck(string mViewItem, string mTargetItem1, string mTargetItem2, bool mSearchOrder = false)
    {
        // Unordered: viewed item1 with item2 selected, viewed item2 with item1 selected, or viewed
        // item1 with item2 empty. Ordered: only the first and last cases.
        if (mSearchOrder == false)
        {
            if ((mViewItem.CompareTo(mTargetItem1) == 0 && Item_SelectCheck(mTargetItem2)) ||
                (mViewItem.CompareTo(mTargetItem2) == 0 && Item_SelectCheck(mTargetItem1)) ||
                (mViewItem.CompareTo(mTargetItem1) == 0 && mTargetItem2.Length == 0)
            )
            {
                return true;
            }
        }
        else
        {
            if ((mViewItem.CompareTo(mTargetItem1) == 0 && Item_SelectCheck(mTargetItem2)) ||
                (mViewItem.CompareTo(mTargetItem1) == 0 && mTargetItem2.Length == 0)
            )
            {
                return true;
            }
        }
        return false;
    }

    protected void Bg_Enabled_Obj(string strTarget, bool mEnabled = true)
    {
        goBackground.transform.Find(strTarget).gameObject.SetActive(mEnabled);
    }

    protected void Bg_Enabled_Collider(string strTarget, bool mEnabled = true)
    {
        goBackground.transform.Find(strTarget).GetComponent<BoxCollider>().enabled = mEnabled;
    }

    protected void Bg_Enabled_ItemObj(string mItemName)
    {
        // Hides the object when the item was taken, shows it otherwise.
        bool mCheck = !Item_GetCheck(mItemName);
        goBackground.transform.Find(mItemName).gameObject.SetActive(mCheck);
    }

    protected void Bg_ObjUpdate()
    {
        setObjOpteBg(Get_thisBackgroundName);
    }

    protected void BgZm_Enabled_Obj(string strTarget, bool mEnabled = true)
    {
        goBgZm.transform.Find(strTarget).gameObject.SetActive(mEnabled);
    }

    protected void BgZm_Enabled_Collider(string strTarget, bool mEnabled = true)
    {
        goBgZm.transform.Find(strTarget).GetComponent<BoxCollider>().enabled = mEnabled;
    }

    protected void BgZm_Enabled_ItemObj(string mItemName)
    {
        bool mCheck = !Item_GetCheck(mItemName);
        goBgZm.transform.Find(mItemName).gameObject.SetActive(mCheck);
    }

    public int OverRayDepth
    {
        get { return GC_GameManager.goOverRay.GetComponent<UISprite>().depth; }
        set { GC_GameManager.goOverRay.GetComponent<UISprite>().depth = value; }
    }

    protected void SetOverRayDepth_90()
    {
        // Saves the old depth so SetOverRayDepth_BeforeDepth can restore it.
        iBeforeDepth = OverRayDepth;
        OverRayDepth = 90;
    }

    protected void SetOverRayDepth_60()
    {
        iBeforeDepth = OverRayDepth;
        OverRayDepth = 60;
        Debug.Log(MyDebug.LogColor.Brown("[Debug] " + this.GetType().FullName + " : " + System.Reflection.MethodBase.GetCurrentMethod().Name));
    }

    protected void SetOverRayDepth_BeforeDepth()
    {
        OverRayDepth = iBeforeDepth;
    }

    protected void NovelOption_BgZoom(string strTarget)
    {
        // A name shows that zoom with the overlay at 60 and its close button hidden; an empty name
        // destroys the zoom and clears the flag.
        bool mETF = !string.IsNullOrEmpty(strTarget);
        GC_GameManager.bZmBgSelect = mETF;
        GC_GameManager.goOverRay.SetActive(mETF);
        if (mETF)
        {
            if (null != goBgZm)
            {
                Destroy(goBgZm);
            }
            setMiddleObj("ZoomBg/" + strTarget, ref goBgZm);
            GC_GameManager.goOverRay.GetComponent<UISprite>().depth = 60;
        }
        else
        {
            Destroy(goBgZm);
        }
        goBgZm.transform.Find("close").gameObject.SetActive(!mETF);
    }

    public bool CheckTalkMenuAllOpened()
    {
        // Compares counts only.
        return listTalkMenuTalked.Count == listTalkMenu.Count ? true : false;
    }

    public void ShowTalk(string tag)
    {
        ctrAdvTalk(tag);
    }

    bool[] mArrayFlag;
    public void InitArrayFlag(int Count)
    {
        // CheckArrayFlag is true when every flag is set, and also for a zero-length array.
        mArrayFlag = new bool[Count];
    }

    public void SetFlagAtIndex(int index, bool value = true)
    {
        mArrayFlag[index] = value;
    }

    public bool CheckArrayFlag()
    {
        return mArrayFlag.All(x => x);
    }

    public void vir_SelectTalkMenuAuto(string mChara, string mNextCommond)
    {
        // The first digit in the command picks the talk slot, e.g. "T2a" marks position 2; ids
        // "02" to "07", "09" and "10" select the flag string. A command with no digit changes
        // nothing.
        string strTmp = mNextCommond;
        char[] arrIndex = strTmp.Where(char.IsDigit).ToArray();
        if (arrIndex.Length < 1)
        {
            return;
        }
        int i = (int)arrIndex[0] - (int)'0';
        Debug.Log("--- i : " + i + " ---");
        switch (mChara)
        {
            case "02":
                strAtoriTalkFlg = setStatusChage(strAtoriTalkFlg, i);
                break;
            case "06":
                strOsotoTalkFlg = setStatusChage(strOsotoTalkFlg, i);
                break;
            case "03":
                strSihaininTalkFlg = setStatusChage(strSihaininTalkFlg, i);
                break;
            case "04":
                strMenouTalkFlg = setStatusChage(strMenouTalkFlg, i);
                break;
            case "05":
                strRuriTalkFlg = setStatusChage(strRuriTalkFlg, i);
                break;
            case "10":
                strToruTalkFlg = setStatusChage(strToruTalkFlg, i);
                break;
            case "09":
                strKyokoTalkFlg = setStatusChage(strKyokoTalkFlg, i);
                break;
            case "07":
                strKirikoTalkFlg = setStatusChage(strKirikoTalkFlg, i);
                break;
            default:
                break;
        }
    }

    public bool vir_chkCommentAuto(string mChara, int talkCount)
    {
        // True when the number of talked flags equals talkCount, e.g. "1100" with 2; unknown ids
        // give false.
        switch (mChara)
        {
            case "02":
                if (strAtoriTalkFlg.Where(c => c == '1').Count() == talkCount)
                {
                    return true;
                }
                return false;
            case "03":
                if (strSihaininTalkFlg.Where(c => c == '1').Count() == talkCount)
                {
                    return true;
                }
                return false;
            case "06":
                if (strOsotoTalkFlg.Where(c => c == '1').Count() == talkCount)
                {
                    return true;
                }
                return false;
            case "04":
                if (strMenouTalkFlg.Where(c => c == '1').Count() == talkCount)
                {
                    return true;
                }
                return false;
            case "05":
                if (strRuriTalkFlg.Where(c => c == '1').Count() == talkCount)
                {
                    return true;
                }
                return false;
            case "10":
                if (strToruTalkFlg.Where(c => c == '1').Count() == talkCount)
                {
                    return true;
                }
                return false;
            case "09":
                if (strKyokoTalkFlg.Where(c => c == '1').Count() == talkCount)
                {
                    return true;
                }
                return false;
            case "07":
                if (strKirikoTalkFlg.Where(c => c == '1').Count() == talkCount)
                {
                    return true;
                }
                return false;
            default:
                return false;
        }
    }

    public void RemoveItemInSearchBar(string mItemName)
    {
        listStrItem.Remove(mItemName);
        UnityEngine.Object.Destroy(GameObject.Find(mItemName + "(Clone)"));
    }

    public void SetupAudioKeyOpen()
    {
        // Must run before SetEffectFlash, which plays "keyopen".
        AudioManager.instance._SetData_SE("keyopen", 1.0f, false, false);
    }

    public void SetEffectFlash()
    {
        setEffect("f");
        AudioManager.instance._Play("keyopen");
    }

    public void DeselectItemSelected()
    {
        // Clears the selection and its highlight if an icon was selected.
        GC_GameManager.bItemSelect = false;
        strSelectItemName = string.Empty;
        if (goSelectItem != null)
        {
            if (goSelectItem.transform.Find("select") != null)
            {
                goSelectItem.transform.Find("select").gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Skip is entered by Call_TextSkip; Auto and Auto2 by Call_TextAuto(1) and (2).
    /// </summary>
    public enum enumTextAutoMode
    {
        None,
        Auto,
        Auto2,
        Skip,
    }

    /// <summary>
    /// How the current row continues; CheckTextNextType picks it per row.
    /// </summary>
    public enum enumTextNextType
    {
        None,
        Next,
        Select,
        End,
        StageEnd,
        Teiji,
        AnotherEnd,
        TrueEnd,
        BadEnd,
    }
}
