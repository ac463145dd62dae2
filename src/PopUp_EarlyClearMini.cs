/*
 * Shows an early-clear popup in one of three layouts, chosen by a view index. Each layout fills
 * its labels from CSV text, and one of them also swaps in gallery and profile textures for a
 * chapter. ViewDialog stores the chapter number first, because the layout builders read it. Each
 * builder loads the CSV data through BaseView, fills its labels, and clears that data again. The
 * two button handlers report the player's choice through callbacks inherited from PopUpManager,
 * and then destroy the popup.
 */
using UnityEngine;

public class PopUp_EarlyClearMini : PopUpManager
{
    [SerializeField]
    GameObject[] BaseList;

    [SerializeField]
    Texture[] texProfileThumbnail;//プロフィールサムネイル
    [SerializeField]
    Texture[] texGallaryThumbnail;//ギャラリー

    //進行中のチャプター番号を登録しておく、
    private int ChallengeChapterNo = 1;

    /// <summary>
    /// View index 0 builds Info01, 1 builds Info02 and 2 builds Info04. Any other value changes no
    /// panel, but the open animation still plays.
    /// </summary>
    public void ViewDialog(int mViewIndex, int mChallengeChapterNo)
    {
        ChallengeChapterNo = mChallengeChapterNo;

        switch (mViewIndex)
        {
            case 0:
                Info01();
                break;
            case 1:
                Info02();
                break;
            case 2:
                Info04();
                break;
        }
        Play_OpenPopupAnimation();
    }

    /// <summary>
    /// Activates only the BaseList entry whose index matches and hides the rest, so an out-of-range
    /// index leaves every panel hidden. CsvData_Load here must run before the CsvData_Get and
    /// CsvData_SetLabel calls in the callers.
    /// </summary>
    private void BaseView(int ViewIndex)
    {
        AddViewIndex(ViewIndex);
        CsvData_Load();
        for (int i = 0; i < BaseList.Length; i++)
        {
            BaseList[i].SetActive(i == ViewIndex ? true : false);
        }

    }

    private void Info01()
    {
        BaseView(0);
        Object_Enable("PopUpBase/Effect", true);
        CsvData_SetLabel("PopUpBase/Label/confirm_Title", 0, "Popup01_Title");

        // The key pads the chapter to two digits, so chapter 3 reads "Popup01_Bonus03". Columns 1
        // and 2 of that row give the two bonus lines.
        string mSetText = CsvData_Get(
                              0
                              ,
                              "Popup01_Bonus" + ChallengeChapterNo.ToString("00")
                              ,
                              1);
        string mSetText2 = CsvData_Get(
                               0
                               ,
                               "Popup01_Bonus" + ChallengeChapterNo.ToString("00")
                               ,
                               2);
        TextData_SetLabel("PopUpBase/Info01/Label_Bonus1",
                          mSetText);
        TextData_SetLabel("PopUpBase/Info01/Label_Bonus2",
                          mSetText2);

        EarlyClearViewSetting(ChallengeChapterNo);

        //効果音
        AudioManager.instance._Play("get");

        // Drops the CSV data loaded in BaseView, so any later CSV lookup needs a new load first.
        CsvData_DictionaryClear();
    }

    private void EarlyClearViewSetting(int mClearNo)
    {
        // Both portrait holders are hidden first, so only the one that SetEarlyClearTexture turns
        // on is shown. A chapter outside 1 to 8 leaves both hidden and the gallery texture
        // unchanged.
        profile1Base1.SetActive(false);
        profile1Base2.SetActive(false);

        //===== テクスチャ貼り替え =====//
        switch (mClearNo)
        {
            // Chapters with one portrait use the two-argument overload and the first holder. For
            // example, chapter 4 uses gallery 3 with profiles 10 and 4 in the second holder.
            case 1:
                SetEarlyClearTexture(0, 6);
                break;
            case 2:
                SetEarlyClearTexture(1, 1, 9);
                break;
            case 3:
                SetEarlyClearTexture(2, 7);
                break;
            case 4:
                SetEarlyClearTexture(3, 10, 4);
                break;
            case 5:
                SetEarlyClearTexture(4, 3, 2);
                break;
            case 6:
                SetEarlyClearTexture(5, 8);
                break;
            case 7:
                SetEarlyClearTexture(6, 5);
                break;
            case 8:
                SetEarlyClearTexture(7, 0);
                break;
        }
    }

    //1枚差分
    [SerializeField]
    GameObject profile1Base1;
    [SerializeField]
    GameObject profile1Base2;

    /// <summary>
    /// Single-portrait layout: sets the gallery still and the "profile1" child of profile1Base1.
    /// </summary>
    private void SetEarlyClearTexture(int mIndexGallary, int mIndexProfile1)
    {
        profile1Base1.SetActive(true);
        transform.Find("PopUpBase/Info01/Still_earlystill").GetComponent<UITexture>().mainTexture = texGallaryThumbnail[mIndexGallary];
        profile1Base1.transform.Find("profile1").GetComponent<UITexture>().mainTexture = texProfileThumbnail[mIndexProfile1];
    }

    /// <summary>
    /// Two-portrait layout: sets the same gallery still, then fills both the "profile1" and
    /// "profile2" children of profile1Base2.
    /// </summary>
    private void SetEarlyClearTexture(int mIndexGallary, int mIndexProfile1, int mIndexProfile2)
    {
        profile1Base2.SetActive(true);
        transform.Find("PopUpBase/Info01/Still_earlystill").GetComponent<UITexture>().mainTexture = texGallaryThumbnail[mIndexGallary];
        profile1Base2.transform.Find("profile1").GetComponent<UITexture>().mainTexture = texProfileThumbnail[mIndexProfile1];
        profile1Base2.transform.Find("profile2").GetComponent<UITexture>().mainTexture = texProfileThumbnail[mIndexProfile2];
    }

    ///------------------------------------------------///
    ///使っていない
    private void Reset_SetEarlyClearData()
    {
        TextData_SetLabel("PopUpBase/Info01/Label_Bonus1", "Csv");
        TextData_SetLabel("PopUpBase/Info01/Label_Bonus2", "Csv");

        //テクスチャ初期化
        transform.Find("PopUpBase/Info01/Still_earlystill").GetComponent<UITexture>().mainTexture = null;
        profile1Base1.SetActive(true);
        profile1Base1.transform.Find("profile1").GetComponent<UITexture>().mainTexture = null;
        profile1Base1.SetActive(false);
        profile1Base2.SetActive(true);
        profile1Base2.transform.Find("profile1").GetComponent<UITexture>().mainTexture = null;
        profile1Base2.transform.Find("profile2").GetComponent<UITexture>().mainTexture = null;
        profile1Base2.SetActive(false);

    }
    ///------------------------------------------------///

    private void Info02()
    {
        BaseView(1);
        Object_Enable("PopUpBase/Effect", false);

        // The text shows the current and the next chapter. For chapter 2, "%A" becomes the chapter
        // text for 2 and "%B" the chapter text for 3.
        string mNowNo = AppManager.instance.GC_EarlyClearManager.GetText_ChapterNoText(ChallengeChapterNo);
        string mNextNo = AppManager.instance.GC_EarlyClearManager.GetText_ChapterNoText(ChallengeChapterNo + 1);
        string mSetText = CsvData_Get(0, "Popup02_SkipChapter", 1);
        mSetText = mSetText.Replace("%A", mNowNo);
        mSetText = mSetText.Replace("%B", mNextNo);

        CsvData_SetLabel("PopUpBase/Label/confirm_Title", 0, "Popup02_Title");

        TextData_SetLabel("PopUpBase/Info02/Label_Info", mSetText);

        CsvData_DictionaryClear();
    }

    /// <summary>
    /// Passes true to the bool callback, if one is set, and then destroys the popup.
    /// </summary>
    void Btn_NextStage()
    {
        AudioManager.instance._Play("button");

        // コールバック
        if (Evcallbacks_Bool != null)
            Evcallbacks_Bool(true);

        DestroyPopup();
    }

    private void Info04()
    {
        BaseView(2);
        Object_Enable("PopUpBase/Effect", true);

        CsvData_SetLabel("PopUpBase/Label/confirm_Title", 0, "Popup04_Title");
        CsvData_SetLabel("PopUpBase/Info04/Label_Info", 0, "Popup04_Info");

        AudioManager.instance._Play("get");
        CsvData_DictionaryClear();
    }

    /// <summary>
    /// The parameterless callback runs before the bool callback, which receives false, and the
    /// popup is destroyed after both.
    /// </summary>
    protected override void Btn_Close_Click()
    {
        AudioManager.instance._Play("cancel");

        if (Evcallbacks != null)
            Evcallbacks();

        // コールバック
        if (Evcallbacks_Bool != null)
            Evcallbacks_Bool(false);

        DestroyPopup();
    }

}
