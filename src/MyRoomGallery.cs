/*
 * Runs the room's character gallery with two tabs: main characters, unlocked one per level, and
 * help characters, unlocked by the MyRoom_HelpCharaDone pref array. Tapping an unlocked icon opens
 * a detail view with an animated picture, CSV text and, for main characters, a voice button. "New"
 * markers come from the viewed pref arrays and roll up to the tab markers and the scene manager's
 * gallery marker. From the list, close calls the scene manager's ctrlPopUpGallery(false); from a
 * detail, it calls back into this gallery, found as "Gallery(Clone)".
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MyRoomGallery : MonoBehaviour
{
    private SM_MyRoom gcMyRoom;

    /// <summary>
    /// Current level, cached by ctrlCharaIcon; main icons below this level are unlocked.
    /// </summary>
    private int iNowLv;

    public UILabel uilIndex;
    public GameObject goDefoUI;
    public GameObject goDetailUI;
    public GameObject goTab1;
    public GameObject goTab2;
    public GameObject goCloseBtn;
    public UISprite uisBtnTab1;
    public UISprite uisBtnTab2;
    public GameObject goBtnTab1;
    public GameObject goBtnTab2;

    public UISprite uisDetailCharaImg;
    public GameObject goVoiceBtn;
    public BoxCollider bcVoiceBtn;
    public UISprite uisVoiceBtn;
    public UISpriteAnimation uisaDetailCharaImg;
    /// <summary>
    /// Detail atlases indexed by level minus one: level 3 uses element 2.
    /// </summary>
    public UIAtlas[] uiatDetailCharaImg;
    public UIAtlas uiatDetailHelpCharaImg;

    public UISprite[] uisCharaIcon;
    public BoxCollider[] bcCharaIcon;
    public UISprite[] uisHelpCharaIcon;
    public BoxCollider[] bcHelpCharaIcon;

    public UISprite uisLvIcon;
    public GameObject goLvIcon;

    public GameObject goScrollBar;


    public UIScrollView uiscrlVScrollObj;
    public UILabel uilCharaDetailInfo;

    /// <summary>
    /// Element 0 marks the main tab, element 1 the help tab.
    /// </summary>
    public GameObject[] goNewIconTab;
    /// <summary>
    /// goNewIconMain[i] is the marker for the level i+2 character and matches index i of
    /// MyRoom_GalleryMainCharaViewed; level 1 has no marker.
    /// </summary>
    public GameObject[] goNewIconMain;
    public GameObject[] goNewIconHelp;
    /// <summary>
    /// 0 when no tab has a new marker, 1 when only the main tab does, and 2 whenever the help tab
    /// does; only zero versus nonzero is used.
    /// </summary>
    private int iNewIconNum;


    private string[,] sCSVAry;

    public TweenPosition twpTab1New;
    public TweenPosition twpTab2New;

    /// <summary>
    /// Name of the voice clip set up by playCharaVoice; initPlayVoice clears it to empty.
    /// </summary>
    private string strSoundName;

    // Use this for initialization
    void Start ()
    {
        AudioManager.instance._SetData_SE("button", 1f);
        gcMyRoom = GameObject.FindWithTag("SceneManager").GetComponent<SM_MyRoom>();
        sCSVAry = AppManager.instance.LoadCSV("MyRoom", true);
        uilIndex.text = MyLibCSV.CSVMethod._GetTextData_Row(ref sCSVAry, "MainTabName", 1, 0, true);
        // Order matters: the tab markers read the character markers' activeSelf, so
        // charaNewIconCtrl must run before tabNewIconCtrl.
        ctrlCharaIcon();
        charaNewIconCtrl();
        tabNewIconCtrl();
    }

    void ctrlCharaIcon()
    {
        iNowLv = gcMyRoom.getPPNowLv();
        // The loop starts at 1, so icon 0 keeps its configured look. At level 4, icons 1 to 3
        // become diary_neko2_0 to diary_neko4_0 and their colliders are turned on.
        for (int i = 1; i < iNowLv; i++)
        {
            uisCharaIcon[i].spriteName = "diary_neko" + (i+1).ToString() + "_0";
            bcCharaIcon[i].enabled = true;
        }

        for (int i = 0; i < uisHelpCharaIcon.Length; i++)
        {
            // A help character is shown only when its MyRoom_HelpCharaDone flag is "1"; indices 0
            // to 3 map to the four named sprites.
            if (PPManager.instance.getStringArrayData("MyRoom_HelpCharaDone", i) == "1")
            {
                string strName=string.Empty;
                switch (i)
                {
                    case 0:
                        strName = "atori";
                        break;
                    case 1:
                        strName = "ruri";
                        break;
                    case 2:
                        strName = "menou";
                        break;
                    case 3:
                        strName = "shihainin";
                        break;
                    default:
                        break;
                }

                uisHelpCharaIcon[i].spriteName = "diary_" + strName + "1_2";
                bcHelpCharaIcon[i].enabled = true;
            }
        }
    }

    /// <summary>
    /// タブの切り替え
    /// </summary>
    void ctrlTab(int iTabNo)
    {
        // Tab 1 shows the main list with its scroll view reset; tab 2 shows the help list with no
        // scroll bar. The selected tab button gets depth 705 so it draws over the other at 704.
        switch (iTabNo)
        {
            case 1:
                AudioManager.instance._Play("button");
                goTab1.SetActive(true);
                goTab2.SetActive(false);
                uisBtnTab1.spriteName = "button_myroom_mychara2";
                uisBtnTab2.spriteName = "button_myroom_helpchara1";
                MyRoomLib.MyRoomMethod.setDepth(uisBtnTab1, 705);
                MyRoomLib.MyRoomMethod.setDepth(uisBtnTab2, 704);

                goScrollBar.SetActive(true);
                uiscrlVScrollObj.ResetPosition();

                uilIndex.text = MyLibCSV.CSVMethod._GetTextData_Row(ref sCSVAry, "MainTabName", 1, 0, true);

                // The selected tab's marker sits higher (y 40) than the other one (y 33.4). Each
                // bob tween is reset to start at its marker's height and rise 5 units, so the
                // tween and the moved transform agree.
                goNewIconTab[0].transform.localPosition = new Vector3(75.1f, 40f, 0f);
                goNewIconTab[1].transform.localPosition = new Vector3(75.1f, 33.4f, 0f);

                twpTab1New.from.y = 40f;
                twpTab1New.to.y = 45f;
                twpTab1New.ResetToBeginning();
                twpTab1New.PlayForward();

                twpTab2New.from.y = 33.4f;
                twpTab2New.to.y = 38.4f;
                twpTab2New.ResetToBeginning();
                twpTab2New.PlayForward();

                break;
            case 2:
                AudioManager.instance._Play("button");
                goTab1.SetActive(false);
                goTab2.SetActive(true);
                uisBtnTab1.spriteName = "button_myroom_mychara1";
                uisBtnTab2.spriteName = "button_myroom_helpchara2";
                MyRoomLib.MyRoomMethod.setDepth(uisBtnTab1, 704);
                MyRoomLib.MyRoomMethod.setDepth(uisBtnTab2, 705);

                goScrollBar.SetActive(false);

                uilIndex.text = MyLibCSV.CSVMethod._GetTextData_Row(ref sCSVAry, "SecondTabName", 1, 0, true);

                goNewIconTab[0].transform.localPosition = new Vector3(75.1f, 33.4f, 0f);
                goNewIconTab[1].transform.localPosition = new Vector3(81.4f, 40f, 0f);

                twpTab2New.from.y = 40f;
                twpTab2New.to.y = 45f;
                twpTab2New.ResetToBeginning();
                twpTab2New.PlayForward();

                twpTab1New.from.y = 33.4f;
                twpTab1New.to.y = 38.4f;
                twpTab1New.ResetToBeginning();
                twpTab1New.PlayForward();

                break;
            default:
                break;
        }
    }

    /// <summary>
    /// strNo[0] is the action: "1" returns to the list and "2" opens a detail. strNo[1] is the
    /// level as a numeric string and must be from 1 to uiatDetailCharaImg.Length, since it is
    /// parsed and used as an index.
    /// </summary>
    void ctrlDefoToDetail(string[] strNo)
    {        
        switch (strNo[0])
        {
            case "1":
                // Stops any voice still playing before leaving the detail view.
                AudioManager.instance._Stop(strSoundName);
                StopAllCoroutines();
                gcMyRoom.bNowPlayVoice = false;
                AudioManager.instance._Play("cancel");
                goDefoUI.SetActive(true);
                goDetailUI.SetActive(false);

                MyBtnLib.BtnMethod.SetBtnTarget(ref goCloseBtn, MyBtnLib.BtnData.EnumBtnTarget.Tag_SceneManager);
                MyBtnLib.BtnMethod.SetBtnFunction(ref goCloseBtn, "ctrlPopUpGallery", false);
                uilIndex.text = MyLibCSV.CSVMethod._GetTextData_Row(ref sCSVAry, "MainTabName", 1, 0, true);
                break;
            case "2":
                AudioManager.instance._Play("button");
                // Resets the picture and re-enables the voice button before the new character is
                // shown.
                initPlayVoice(strNo[1]);
                goDefoUI.SetActive(false);
                goDetailUI.SetActive(true);
                goVoiceBtn.SetActive(true);
                // For strNo[1] "3" this uses atlas element 2, sprite neko3Move_1 and the animation
                // prefix neko3Move_.
                uisDetailCharaImg.atlas = uiatDetailCharaImg[int.Parse(strNo[1])-1];
                uisDetailCharaImg.spriteName = "neko" + strNo[1] + "Move_1";
                uisaDetailCharaImg.namePrefix = "neko" + strNo[1] + "Move_";
                uisaDetailCharaImg.ResetToBeginning();
                goLvIcon.SetActive(true);
                uisLvIcon.spriteName = "mission_illusion_lv"+ strNo[1];
                uilIndex.text = MyLibCSV.CSVMethod._GetTextData_Row(ref sCSVAry, "Lv"+ strNo[1] +"Name", 1, 0, true);

                MyBtnLib.BtnMethod.SetBtnFunction(ref goVoiceBtn, "playCharaVoice", strNo[1]);

                uilCharaDetailInfo.text = MyLibCSV.CSVMethod._GetTextData_Row(ref sCSVAry, "Lv" + strNo[1] + "DetailInfo", 1, 0, true);
                
                MyBtnLib.BtnMethod.SetBtnTarget(ref goCloseBtn, MyBtnLib.BtnData.EnumBtnTarget.FindObject, "Gallery(Clone)");
                // While the detail is open, close returns to the list through this method instead
                // of closing the gallery.
                MyBtnLib.BtnMethod.SetBtnFunction(ref goCloseBtn, "ctrlDefoToDetail", new string[] { "1" });


                // Level 1 has no viewed entry; level n uses index n-2, so viewing level 3 sets
                // index 1 to "1".
                if (strNo[1] != "1")
                {
                    if (PPManager.instance.getStringArrayData("MyRoom_GalleryMainCharaViewed", int.Parse(strNo[1]) - 2) == "0")
                    {
                        PPManager.instance.SetStringArrayPrefs("MyRoom_GalleryMainCharaViewed", int.Parse(strNo[1]) - 2, "1");
                    }
                }
                // Refreshed at once, so the marker just cleared leaves the icon and, if it was the
                // last one, the tab.
                charaNewIconCtrl();
                tabNewIconCtrl();

                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Same flow as ctrlDefoToDetail, for help characters. strNo[1] from "1" to "4" picks the
    /// sprite name, and an unknown number falls back to atori's pictures. The viewed index is
    /// strNo[1] minus one. The level icon and voice button are hidden, and going back stops no
    /// voice.
    /// </summary>
    void ctrlHelpDefoToDetail(string[] strNo)
    {
        switch (strNo[0])
        {
            case "1":
                AudioManager.instance._Play("cancel");
				goDefoUI.SetActive(true);
                goDetailUI.SetActive(false);

                MyBtnLib.BtnMethod.SetBtnTarget(ref goCloseBtn, MyBtnLib.BtnData.EnumBtnTarget.Tag_SceneManager);
                MyBtnLib.BtnMethod.SetBtnFunction(ref goCloseBtn, "ctrlPopUpGallery", false);
                uilIndex.text = MyLibCSV.CSVMethod._GetTextData_Row(ref sCSVAry, "SecondTabName", 1, 0, true);
                break;
            case "2":
                AudioManager.instance._Play("button");
                goDefoUI.SetActive(false);
                goDetailUI.SetActive(true);
                uisDetailCharaImg.atlas = uiatDetailHelpCharaImg;
                string strName;
                switch (strNo[1])
                {
                    case "1":
                        strName = "atori";
                        break;
                    case "2":
                        strName = "ruri";
                        break;
                    case "3":
                        strName = "menou";
                        break;
                    case "4":
                        strName = "shihainin";
                        break;
                    default:
                        strName = "atori";
                        break;
                }
                uisDetailCharaImg.spriteName = strName + "Move_1";
                uisaDetailCharaImg.namePrefix = strName + "Move_";
                uisaDetailCharaImg.ResetToBeginning();
                strName = null;
                goLvIcon.SetActive(false);
                goVoiceBtn.SetActive(false);

                uilIndex.text = MyLibCSV.CSVMethod._GetTextData_Row(ref sCSVAry, "Help" + strNo[1] + "Name", 1, 0, true);
                uilCharaDetailInfo.text = MyLibCSV.CSVMethod._GetTextData_Row(ref sCSVAry, "Help" + strNo[1] + "DetailInfo", 1, 0, true);

                MyBtnLib.BtnMethod.SetBtnTarget(ref goCloseBtn, MyBtnLib.BtnData.EnumBtnTarget.FindObject, "Gallery(Clone)");
                MyBtnLib.BtnMethod.SetBtnFunction(ref goCloseBtn, "ctrlHelpDefoToDetail", new string[] { "1" });

                if (PPManager.instance.getStringArrayData("MyRoom_GalleryHelpCharaViewed", int.Parse(strNo[1]) - 1) == "0")
                {
                    PPManager.instance.SetStringArrayPrefs("MyRoom_GalleryHelpCharaViewed", int.Parse(strNo[1]) - 1, "1");
                }
                charaNewIconCtrl();
                tabNewIconCtrl();
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// ねこの声再生処理
    /// 1~5でランダムに再生
    /// </summary>
    void playCharaVoice(string strLv)
    {
        // The button is disabled and greyed until the clip ends, so voices can't overlap; the
        // previous clip's data is dropped first.
        bcVoiceBtn.enabled = false;
        uisVoiceBtn.color = new Color32(100, 100, 100, 255);
        AudioManager.instance._Destroy(strSoundName);
        // Integer Random.Range excludes the top value, so iRandom is 1 to 5: level 2 rolling 4
        // plays neko_i_2_serif_4.
        int iRandom = UnityEngine.Random.Range(1, 6);
        strSoundName = "neko_i_" + strLv + "_serif_" + iRandom.ToString();
        AudioManager.instance._SetData(strSoundName, enumSoundType.VOICE, false, 1, false);
        AudioManager.instance._Play(strSoundName);
        // The animation stops and the still frame neko{lv}_00 shows while the voice plays.
        uisaDetailCharaImg.enabled = false;
        uisDetailCharaImg.spriteName = "neko" + strLv + "_00";

        StartCoroutine(sc_changeCharaImg(strLv));
    }

    IEnumerator sc_changeCharaImg(string strLv)
    {
        // bNowPlayVoice tells the scene manager a voice is playing for the clip's length; after
        // that, the picture and button are restored.
        gcMyRoom.bNowPlayVoice = true;
        yield return new WaitForSeconds(AudioManager.instance.ReturnSoundLength(strSoundName));
        gcMyRoom.bNowPlayVoice = false;
        initPlayVoice(strLv);
    }
    void initPlayVoice(string strLv)
    {
        uisDetailCharaImg.spriteName = "neko" + strLv +"Move_1";
        uisaDetailCharaImg.enabled = true;
        uisaDetailCharaImg.ResetToBeginning();
        AudioManager.instance._Destroy(strSoundName);
        strSoundName = string.Empty;

        // The colour is reset only when playCharaVoice had disabled the button.
        if (bcVoiceBtn.enabled == false)
        {
            bcVoiceBtn.enabled = true;
            uisVoiceBtn.color = new Color32(255, 255, 255, 255);
        }
    }

    /// <summary>
    /// 未表示のアイコンがあるならNew表示
    /// </summary>
    void charaNewIconCtrl()
    {        
        // Every marker is cleared first, so markers for characters viewed since the last refresh
        // go away.
        for (int i = 0; i < goNewIconMain.Length; i++)
        {
            goNewIconMain[i].SetActive(false);
        }

        // Only unlocked main characters are checked: at level 4, indices 0 to 2 (levels 2 to 4).
        // goNewIconMain needs at least level minus one entries.
        for (int i = 0; i < gcMyRoom.getPPNowLv()-1; i++)
        {
            if (PPManager.instance.getStringArrayData("MyRoom_GalleryMainCharaViewed", i) == "0")
            {
                goNewIconMain[i].SetActive(true);
            }
        }

        for (int i = 0; i < goNewIconHelp.Length; i++)
        {
            goNewIconHelp[i].SetActive(false);
        }

        for (int i = 0; i < goNewIconHelp.Length; i++)
        {
            // A help marker needs the character to be both unviewed and unlocked.
            if (PPManager.instance.getStringArrayData("MyRoom_GalleryHelpCharaViewed", i) == "0"
                && PPManager.instance.getStringArrayData("MyRoom_HelpCharaDone", i) == "1")
            {
                goNewIconHelp[i].SetActive(true);
            }
        }
    }

    void tabNewIconCtrl()
    {
        //メインタブ
        bool bTemp = false;
        iNewIconNum = 0;
        for (int i = 0; i < goNewIconMain.Length; i++)
        {
            if (goNewIconMain[i].activeSelf)
            {
                bTemp = true;
            }
        }
        // The main tab marker shows if any main character marker is active.
        goNewIconTab[0].SetActive(bTemp);
        if(bTemp) iNewIconNum = 1;

        //ヘルプタブ
        bTemp = false;
        for (int i = 0; i < goNewIconHelp.Length; i++)
        {
            if (goNewIconHelp[i].activeSelf)
            {
                bTemp = true;
            }
        }
        goNewIconTab[1].SetActive(bTemp);
        // Set to 2 even when the main tab also has a marker, overwriting 1.
        if (bTemp) iNewIconNum = 2;

        //NEWアイコン　ギャラリー
        if (iNewIconNum != 0)
        {
            // The scene manager's bNowNewIcon and its gallery marker follow whether any tab has a
            // new character.
            gcMyRoom.bNowNewIcon = true;
        }
        else
        {
            gcMyRoom.bNowNewIcon = false;
        }
        gcMyRoom.goGalleryNewIcon.SetActive(gcMyRoom.bNowNewIcon);
    }
}
