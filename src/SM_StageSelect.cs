/*
 * Runs the stage selection screen. Start reads Stage.OpenChapter, one character per chapter with
 * '0' locked and '2' read-back bought, selects chapter 0, fills title and price lists from the
 * StageSelect CSV, dims locked chapter tabs and writes the total count label. Selecting a chapter
 * swaps the banner, rebuilds the stage button list from a prefab, updates the count and read-back
 * button and restacks tab depths. A read-back purchase runs from click_ReadBack through
 * PopUp_ReadBack into BuyCoinEvent, which either pays, saves '2' and refreshes icons, or opens the
 * not-enough-coin popup.
 */
using UnityEngine;

public class SM_StageSelect : CommonSceneManager
{
    [SerializeField]
    private CsvManager GC_CsvManager;

    [SerializeField]
    private UITexture[] uit_ChapterBannerS;

    [SerializeField]
    private TweenAlpha twa_ChapterBanner_Front;

    /// <summary>
    /// One chapter tab: uiwMain holds the alpha for the locked state, uisBtn the sprite and depth,
    /// bcBtn the tap collider and tfMain the transform raised when selected.
    /// </summary>
    [System.Serializable]
    private class ClassChapterButtonS
    {
        public UIWidget uiwMain; // 自身または親オブジェクト
        public UISprite uisBtn;
        public BoxCollider bcBtn;
        public Transform tfMain;
    }

    [SerializeField]
    private ClassChapterButtonS[] C_ChapterButtonS;
    //チャプターボタンの優先度
    const int MAX_ChapterButtonDepth = 10;
    
    [SerializeField]
    private Texture[] txChapterBanner;


    //ステージボタン群の親オブジェクト
    [SerializeField]
    private GameObject goParentCreateStageList;

    [SerializeField]
    private TweenAlpha twaParentCreateStageList;
    [SerializeField]
    private SelectUIScrollview GC_SelectUIScrollview;

    //生成したステージボタン群
    GameObject goCreateStage;

    /// <summary>
    /// Starts at -1 so that the first SelectChapterSetting(0) call is not skipped by the same-index
    /// check.
    /// </summary>
    private int iSelectChapterNo = -1;

    /// <summary>
    /// Its length sets the size of the title and price lists and the loop count in Start, so
    /// C_ChapterButtonS needs at least that many entries.
    /// </summary>
    string stOpenChapter;

    string[] ChapterTitle_List;
    string[] ChapterPrice_List;

    void Start()
    {
        AudioManager.instance._PlayBGM("title", "no", 0.5f);

        stOpenChapter = PPManager.instance.GetString("Stage.OpenChapter", string.Empty);
        SelectChapterSetting(0);

        GC_CsvManager.CsvData_Load();
        ChapterTitle_List = new string[stOpenChapter.Length];
        ChapterPrice_List = new string[stOpenChapter.Length];

        string mKey;

        int iMax = 0;
        int iCount = 0;
        for (int i = 0; i < stOpenChapter.Length; ++i)
        {
            mKey = "ChapterTitle_" + (i + 1).ToString("00");
            ChapterTitle_List[i] = GC_CsvManager.CsvData_Get("StageSelect", mKey, 1);
            ChapterPrice_List[i] = GC_CsvManager.CsvData_Get("StageSelect", mKey, 2);

            // Index 0 and index 1 of each chapter's result are summed separately over all chapters
            // for the title label.
            int[] mCountData = StageCount(i);
            iMax += mCountData[0];
            iCount += mCountData[1];

            if (stOpenChapter[i].CompareTo('0') == 0)
            {
                C_ChapterButtonS[i].uiwMain.alpha = 0.5f;
                C_ChapterButtonS[i].bcBtn.enabled = false;
            }
            else
            {
                C_ChapterButtonS[i].uiwMain.alpha = 1.0f;
                C_ChapterButtonS[i].bcBtn.enabled = true;
            }
        }

        string mST = GC_CsvManager.CsvData_Get("StageSelect", "Title_StageCount", 1);
        // Example: totals of 5 and 12 put 5 in place of %C and 12 in place of %M.
        mST = mST.Replace("%C", iMax.ToString());
        mST = mST.Replace("%M", iCount.ToString());
        goMiddleObj.transform.Find("Texture_Title/Label_Count").GetComponent<UILabel>().text = mST;
        
    }

    private int[] StageCount(int mChapterIndex)
    {
        int[] iGetData = new int[2];
        // Saved keys number chapters from 1, so index 0 reads the key for chapter 1.
        mChapterIndex++;


        string mST = PPManager.instance.GetString(PPKey.Stage_Comp(mChapterIndex), string.Empty);
        // Index 0 comes from CheckStrAryData with '2' and index 1 is the string's length; an empty
        // saved string gives a length of 0.
        iGetData[0] = MyLib.MyMethod.CheckStrAryData(mST, '2');
        iGetData[1] = mST.Length;


        return iGetData;
    }




    //読み返しボタンの表示切り替え
    private void ReadBackOpen(bool OpenFlg)
    {
        // Exactly one of the two buttons is shown: button_read while closed, button_read_ok once
        // the read-back is open.
        goMiddleObj.transform.Find("Header/button_readS/button_read").gameObject.SetActive(!OpenFlg);
        goMiddleObj.transform.Find("Header/button_readS/button_read_ok").gameObject.SetActive(OpenFlg);
    }

    /// <summary>
	/// 切り替えボタンのタップ挙動
	/// 
	/// </summary>
	/// <param name="mIndex">チャプター番号</param>
    public void click_ChapterButton(int mIndex)
    {
        AudioManager.instance._Play("button");
        SelectChapterSetting(mIndex);
    }

    public void SelectChapterSetting(int mIndex){

        // Tapping the chapter already selected does nothing, so the list is not rebuilt.
        if (iSelectChapterNo == mIndex)
        {
            return;
        }

        //優先度をカウントするのに使用
        int iDepth = MAX_ChapterButtonDepth;

        iSelectChapterNo = mIndex;

        ChangeChapterBanner(mIndex);

        Create_StageButtonList(mIndex);

        //チャプタータイトル：数字を表示
        int[] iCnt = StageCount(mIndex);

        // Example: a result of {3, 10} makes the header read "3/10".
        string mST = iCnt[0].ToString() + "/" + iCnt[1].ToString();
        goMiddleObj.transform.Find("Header/chapter_number/Label_chapter_number").GetComponent<UILabel>().text = mST;

        //読み返しが開放済みか判定
        if (stOpenChapter[iSelectChapterNo].CompareTo('2') == 0)
        {
            // A '2' in the chapter's slot means the read-back was bought, so the open button is
            // shown.
            ReadBackOpen(true);

        }
        else
        {
            ReadBackOpen(false);
        }

        //全チャプターボタンの画像・位置を初期化
        for (int i = 0; i < C_ChapterButtonS.Length; i++)
        {
            // Every tab is reset to the plain sprite at height 0 before the selected one is raised
            // to 5.5 and given the highlighted sprite.
            C_ChapterButtonS[i].uisBtn.spriteName= "button_chapter";
            C_ChapterButtonS[i].tfMain.gameObject.transform.SetLocalPositionY(0.0f);
        }
        //選択済みのチャプターボタンの高さと画像の設定
        C_ChapterButtonS[mIndex].tfMain.gameObject.transform.SetLocalPositionY(5.5f);
        C_ChapterButtonS[mIndex].uisBtn.spriteName = "button_chapter_2";
        //選択した番号から下の優先度
        for (int i = mIndex; i < C_ChapterButtonS.Length; i++)
        {
            // Depths fall by one on each side of the selected tab. Example: with 5 tabs and mIndex
            // 2, tabs 2, 3, 4 get 10, 9, 8 and tabs 2, 1, 0 get 10, 9, 8, so the selected tab sits
            // on top.
            C_ChapterButtonS[i].uisBtn.depth = iDepth--;
        }
        // 選択した番号から上の優先度
        iDepth = MAX_ChapterButtonDepth;
        for (int i = mIndex; i >= 0; i--)
        {
            C_ChapterButtonS[i].uisBtn.depth = iDepth--;
        }


      
    }


    /// <summary>
    /// チャプターのバナー画像を切り替える
    /// 
    /// </summary>
    /// <param name="mNextChapterNo">チャプター番号</param>
    /// <param name="mAnimation">フェードアニメーションをするか</param>
    private void ChangeChapterBanner(int mNextChapterNo, bool mAnimation = true)
    {
       
        // Stopping and resetting the front tween first makes a quick second selection start its
        // fade from the beginning.
        twa_ChapterBanner_Front.StopAllCoroutines();
        twa_ChapterBanner_Front.ResetToBeginning();

        if (mAnimation == true)
        {
            uit_ChapterBannerS[1].color = Color.white;
            // The current banner moves to texture 1 and the new one goes to texture 0 before the
            // front tween plays forward.
            uit_ChapterBannerS[1].mainTexture = uit_ChapterBannerS[0].mainTexture;
            uit_ChapterBannerS[0].mainTexture = txChapterBanner[mNextChapterNo];

            twa_ChapterBanner_Front.PlayForward();
            
        }
        else
        {
            uit_ChapterBannerS[1].color = Color.white;
            // Without animation, texture 1 is cleared and the new banner is set directly.
            uit_ChapterBannerS[1].mainTexture = null;
            uit_ChapterBannerS[0].mainTexture = txChapterBanner[mNextChapterNo];
        }
    }

    /// <summary>
	/// ステージインスタンスを生成する処理
    /// 概要）ステージインスタンスを生成する処理
    /// 詳細）ステージインスタンスを生成する処理
	/// </summary>
	/// <param name="mIndex">チャプターの番号</param>
	private void Create_StageButtonList(int mIndex)
    {
		RayBlock.instance.RayBlockActive (true);
        //ボタン群が生成されていたら、ボタン群を削除
        if (null != goCreateStage)
        {
            // Only one stage list exists at a time; the previous one is destroyed before this
            // chapter's prefab is created.
            Destroy(goCreateStage);
            goCreateStage = null;
        }

        // 親のフェード待機キャンセル
        twaParentCreateStageList.StopAllCoroutines();
        twaParentCreateStageList.ResetToBeginning();

        // Prefab names count from 1, so mIndex 0 loads StageSelect/CreateStage_1.
        goCreateStage = MyLib.MyMethod.setInstantiate("StageSelect/CreateStage_" + (mIndex + 1).ToString());
        MyLib.MyMethod.setParrent(ref goCreateStage, ref goParentCreateStageList);

        goCreateStage.transform.localPosition = Vector3.zero;

        
        // The new list is placed at the parent's origin, then the scroll view is reset and the
        // parent fades in.
        GC_SelectUIScrollview.ResetPosition();
        twaParentCreateStageList.PlayForward();
		RayBlock.instance.RayBlockActive (false);
    }



    //ホームに戻る処理
    public void click_MoveHome()
    {
        Debug.Log("[Debug] " + GetType().FullName + " : " + System.Reflection.MethodBase.GetCurrentMethod().Name);
        AudioManager.instance._Play("button");
        SingletonMB<SceneLoadManager>.Instance.LoadScene_Home(0.5f);
    }


    /// <summary>
	/// 読み返しボタン処理
	/// 
	/// </summary>
	public void click_ReadBack()
    {
        GameObject mPopUpReadBack = null;
        RayBlock.instance.RayBlockActive(true);

		Common_header_Frontt();

        // Stays true until BuyCoinEvent clears it, which it does on both outcomes.
        GlobalData.PopUpView = true;

        string mstData = GC_CsvManager.CsvData_Get("StageSelect", "Popup_Yomikaesi_03", 1);
        // The template's %A becomes the selected chapter's title and %C its price string.
        mstData = mstData.Replace("%A", ChapterTitle_List[iSelectChapterNo]);
        mstData = mstData.Replace("%C", ChapterPrice_List[iSelectChapterNo].ToString());

        AudioManager.instance._Play("button");
        InstantiateObj("PopUpView/PopUp_ReadBack", InstPos.Middle,ref mPopUpReadBack);
        PopUp_ReadBack mPopUContol = mPopUpReadBack.GetComponent<PopUp_ReadBack>();
        mPopUContol.ViewDialog(mstData, ChapterPrice_List[iSelectChapterNo]);

        //お金を支払ったかどうかの応答確認
        mPopUContol.AddEventCallback(BuyCoinEvent, true);

        RayBlock.instance.RayBlockActive(false);
    }

    public void StageButtonAction(int ActionType,string mCsvName)
    {
        // Action 1 opens the ticket popup and 2 plays a sound and opens the mission popup; any
        // other value does nothing.
        switch (ActionType)
        {
            case 1:
                CreateTicketPopUp(mCsvName);
                break;
            case 2:
                AudioManager.instance._Play("button");
                CreatePopUp_PopUp_Mission(mCsvName,false);
                break;
        }
    }

    /// <summary>
    /// ステージ選択画面にあるヒントボタンタップ時ポップアップ生成
    /// 概要）ステージ選択画面にあるヒントボタンタップ時ポップアップ生成
    /// </summary>
    /// <param name="str">ヒント詳細</param>
    public void ShowHint(string str)
    {
        AudioManager.instance._Play("button");

        // The exact string "EndFlg" opens the ending flag popup; any other text is shown in a
        // generic text popup whose close button destroys it.
        if(str.CompareTo("EndFlg") == 0)
        {
		    PopUp_EndFlg EndFlg = this.CreatePopup<PopUp_EndFlg>("PopUp_EndFlg", InstPos.Middle);
		    EndFlg.ViewDialog();
		    EndFlg = null;

        }
        else
        {
		    TapNG();
		    PopUp_Text controller;
		    controller = NGUITools.AddChild(goMiddleObj, "PopUpView/PopUp_Text").GetComponent<PopUp_Text>();
            controller.ActiveButton(PopUp_Text.ButtonType.Button_Close, delegate {
                NGUITools.Destroy(controller.gameObject);
            });
		    controller.ShowPopup("提示", str);
		    TapOK();
        }
	}
    /// <summary>
    /// 選択中のチャプターの読み返しを開放する処理
    /// 概要）選択中のチャプターの読み返しを開放する処理
    /// </summary>
	private void ReadBack_Update()
    {
        
        // Writes '2' into this chapter's slot and reloads stOpenChapter, so later selections of
        // this chapter show the open read-back button.
        PPManager.instance.SetStringArrayPrefs("Stage.OpenChapter", iSelectChapterNo, "2");
        stOpenChapter = PPManager.instance.GetString("Stage.OpenChapter", string.Empty);

        ReadBackOpen(true);
        StageSelect_UpdateIconView();
	}

    /// <summary>
    /// ステージボタンのアイコン表示を更新する処理
    /// 概要）ステージボタンのアイコン表示を更新する処理
    /// </summary>

    private void StageSelect_UpdateIconView()
    {
        // Only direct children with a StageButtton component are refreshed; goCreateStage is set
        // by the first selection in Start.
        foreach (Transform objStage in goCreateStage.transform)
        {
            if (null != objStage.GetComponent<StageButtton>())
            {
                objStage.GetComponent<StageButtton>().UpdateIconView();
            }
        }
    }
    //読み返しの購入処理
    protected void BuyCoinEvent(bool mBuyFlg)
    {
        // The price is parsed even when mBuyFlg is false; iPay is its negative, so a price of 300
        // passes -300 to the coin check and update.
        int iPrice = int.Parse(ChapterPrice_List[iSelectChapterNo]);
        int iPay = iPrice * -1;

        if (mBuyFlg)
        {
            //お金が足りない時
            if (!AppManager.instance.GC_CoinManager.CheckPossessoinCoin_MinAndMax(iPay))
            {
                // When coins fall short, the not-enough popup opens and the code falls through to
                // restore the header and clear PopUpView.
                CreatePopup_DontEnoughCoin(iPrice);
                mBuyFlg = false;
            }
            else
            {
                AppManager.instance.GC_CoinManager.CoinUpdate(iPay);
                ReadBack_Update();


                GlobalData.PopUpView = false;

                Common_header_RefreshData ();

                Common_header_Default ();

                PopUp_ContentsOpen mPopUp_ContentsOpen = this.CreatePopup<PopUp_ContentsOpen>("PopUp_ContentsOpen", InstPos.UIRoot);
                mPopUp_ContentsOpen.ViewDialog(enumOpenType.Readback,ChapterTitle_List[iSelectChapterNo]);
				mPopUp_ContentsOpen = null;

                // Returns early because this path has already cleared PopUpView and restored the
                // header.
                return;


            }
        }

        
        Common_header_Default();
        GlobalData.PopUpView = false;
    }

	public void CreatePopup_DontEnoughCoin(int mPrice)
    {
        GameObject goDontEnoughCoin = null;
        RayBlock.instance.RayBlockActive(true);

        //支払い不可能時に現時点で保有している分を差し引きした額
        int iPay = mPrice - AppManager.instance.GC_CoinManager.GetCoinQty();

        AudioManager.instance._Play("button");

		GC_Common_header.Setting_HeaderObj (3);

        InstantiateObj("PopUpView/PopUp_DontEnoughCoin", InstPos.Middle,ref goDontEnoughCoin);
        PopUp_DontEnoughCoin mPopUContol = goDontEnoughCoin.GetComponent<PopUp_DontEnoughCoin>();

        mPopUContol.AddEventCallback(DontEnoughCoinEvent, true);
        // Example: a price of 300 with 120 coins held passes "180".
        mPopUContol.ViewDialog(iPay.ToString());

        goDontEnoughCoin = null;

        RayBlock.instance.RayBlockActive(false);
    }

    private void DontEnoughCoinEvent(bool mShopOpenFlg)
    {
        // True opens the paid shop; false restores the header settings.
        if (mShopOpenFlg == true)
        {
            //有料ショップ
            CreatePaidShop(1);
        }
        else
        {
			GC_Common_header.AutoHeadeSetting ();
        }
    }
		
  
  

 }
