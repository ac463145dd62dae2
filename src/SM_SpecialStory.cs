/*
 * Drives the special story selection screen. Start makes sure the saved string SpecialStory_Comp
 * exists, with only the first of eight slots set to '1' on a first run, and sets slot 6 once the
 * stage 8 another ending is reached. It then loads the SpecialStory CSV for the titles and enables
 * or locks each story button from its slot. The hint for story 7 shows while that story is locked,
 * and tapping a story starts the side story named with an "SS" prefix.
 */
using UnityEngine;
using MyLibCSV;
using System;

/// <summary>
/// スペシャルストーリー、ストーリーに関する管理のクラス
/// 概要）スペシャルストーリー、ストーリーに関する管理のクラス
/// 詳細）スペシャルストーリー、ストーリーに関する管理のクラス
/// </summary>
public class SM_SpecialStory : CommonSceneManager
{
    private string[,] sCSVAry;
    public UILabel uilTitle;
    public UILabel[] uilStoryTitle;

    public UISprite[] uisBtnStory;
    public BoxCollider[] bcBtnStory;
    public GameObject[] goLock;

    public GameObject goHint;
    GameObject goPopUpHint_SpecialStory7 = null;


    void Start()
    {
        RayBlock.instance.RayBlockActive(true);

        // 初回は1個目のみ解放
        if (!PPManager.instance.HasKey("SpecialStory_Comp"))
        {
            // Example: "00000000" becomes "10000000", so only the first story is open.
            string strSelectStageList = new string('0', 8);
            MyLib.MyMethod.StringChangeArray(ref strSelectStageList, 0, '1');

            PPManager.instance.SetString("SpecialStory_Comp", strSelectStageList, true);
        }


        bool bFlg = AppManager.instance.CheckEndFlg_Stage8_AnotherEnd();
        if (bFlg)
        {
            // Slot 6 is the seventh story, whose hint ctrlBtnOnOff hides once it is open.
            PPManager.instance.SetStringArrayPrefs("SpecialStory_Comp", 6, "1");
        }

        sCSVAry = AppManager.instance.LoadCSV("SpecialStory");

        uilTitle.text = MyLibCSV.CSVMethod._GetTextData_Row(ref sCSVAry, "SpecialStoryTitle", 1);
        setStoryTitle();
        setBtnNow();

        GC_Common_header.DefaultHeaderEnable = false;
        GC_Common_header.thisObjectEnable = false;
        AudioManager.instance._PlayBGM("title", "no", 0.5f);


        RayBlock.instance.RayBlockActive(false);
    }

    /// <summary>
	/// ストーリーのタイトルを設定
	/// 
	/// </summary>
	private void setStoryTitle(){
        for(int i = 0; i < uilStoryTitle.Length; ++i)
        {
            // Keys run StoryTitle1, StoryTitle2 and so on, one for each title label.
            uilStoryTitle[i].text = MyLibCSV.CSVMethod._GetTextData_Row(ref sCSVAry, "StoryTitle" + (i + 1).ToString("0"), 1);
        }

	}
    /// <summary>
	/// ストーリーが見れるか見れないかの判定
	/// 
	/// </summary>
	private void setBtnNow(){

        string strSelectStageList = PPManager.instance.GetString("SpecialStory_Comp", string.Empty);

        for (int i = 0; i < bcBtnStory.Length; ++i)
        {

            // Character i of the saved string decides button i, so the string must be at least as
            // long as bcBtnStory; any value other than '1' locks the button.
            if (strSelectStageList[i].CompareTo('1') == 0)
            {
                ctrlBtnOnOff(i, true);
            }
            else
            {
                ctrlBtnOnOff(i, false);
            }
        }


	}

    /// <summary>
	/// ストーリーのボタンに利用可能状態と利用不可状態のどちらかをつける設定
	/// 
	/// </summary>
	/// <param name="iBtnNo">ボタンNo</param>
	/// <param name="bFlg">true:利用可能状態をつける false:利用不可状態をつける</param>
	private void ctrlBtnOnOff(int iBtnNo,bool bFlg)
    {

        bcBtnStory[iBtnNo].enabled = bFlg;
        goLock[iBtnNo].SetActive(!bFlg);

        if (bFlg)
        {
            uisBtnStory[iBtnNo].color = new Color32(255, 255, 255, 255);
            if(iBtnNo == 6)
            {
                goHint.SetActive(false);
            }
        }
        else
        {
            // Locked buttons keep their color but drop alpha to 123 of 255 and show their lock
            // object.
            uisBtnStory[iBtnNo].color = new Color32(255, 255, 255, 123);
            if (iBtnNo == 6)
            {
                goHint.SetActive(true);
            }
        }

    }

// 概要）ヒントのポップアップを出す
// 詳細）ヒントのポップアップを出す
	void CreatePopUp_Hint_SpecialStory7()
    {
        RayBlock.instance.RayBlockActive(true);

		// A new hint popup is created only while goPopUpHint_SpecialStory7 is null.
		if(goPopUpHint_SpecialStory7 == null)
        {
			AudioManager.instance._Play("button");
			InstantiateObj("SpecialStory/Hint_SpecialStory7", InstPos.Middle, ref goPopUpHint_SpecialStory7);
			Hint_SpecialStory7Ctrl HintCtrl = goPopUpHint_SpecialStory7.GetComponent<Hint_SpecialStory7Ctrl>();
			HintCtrl.ViewDialog();
            
        }

        RayBlock.instance.RayBlockActive(false);
    }

    public void btn_click_SpecialStoryStart(string ObjName)
    {
        // Example: ObjName "3" starts the side story "SS3".
        string obj = "SS" + ObjName;
		AudioManager.instance._Play("button");

        SideStory_Start(obj,false);
    }

    public void btn_click_back()
    {
        AudioManager.instance._Play("button");

        SingletonMB<SceneLoadManager>.Instance.LoadScene_Home(0.5f);
    }

 

}
