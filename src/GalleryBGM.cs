/*
 * Lists the gallery's music tracks and sells access to them, with the unlocked state kept as a
 * saved integer. Each refresh moves a single track list between two scroll views and rewrites
 * every cell's title and info text. Start must load the CSV text and the scene manager before
 * InitBGMListData, because the text helpers and the price read depend on both. Unlocking opens a
 * PopUp_BGMOpen whose answer goes through the inherited BuyCoinEvent; that charges the coins and
 * then calls Vi_BuyCoin here to save the flag, rebuild the list and announce the new content.
 * Playback remembers one track name, so choosing another track stops the old one first.
 */
using UnityEngine;
using System;
using System.Text;

public class GalleryBGM : GalleryContentsManager
{
    #region // ----------------------- [ Scroll ] -----------------------

    /// <summary>
    /// Index 0 is the unlocked list view and index 1 the locked confirm view, so both arrays need
    /// at least two entries.
    /// </summary>
    [SerializeField] private GameObject[] goScrollView;
    [SerializeField] private GameObject[] goScrollOption;

    private void ScrollPanelSetting(bool mDefault)
    {
        goScrollView[0].SetActive( mDefault);	            // BGMObtaining
        goScrollOption[0].SetActive( mDefault);	
        goScrollView[1].SetActive(!mDefault);	            // Confirm
        goScrollOption[1].SetActive(!mDefault);	
        // There is only one goBGMList. It is moved under the active view's ViewParent child and
        // reset to that child's origin, so the cells follow the mode.
        goBGMList.transform.parent = goScrollView[mDefault ? 0 : 1].transform.Find("ViewParent");
        goBGMList.transform.localPosition = Vector3.zero;
        // The drag area is pointed at the active scroll view. In locked mode its collider centre
        // moves down 70 and its height drops from 720 to 600.
        this.transform.GetComponent<UIDragScrollView>().scrollView = goScrollView[mDefault ? 0 : 1].GetComponent<UIScrollView>();

        BoxCollider col_UIDragScrollView = this.transform.GetComponent<BoxCollider>();
        col_UIDragScrollView.center = mDefault ? Vector3.zero : new Vector3(0, -70, 0);
        col_UIDragScrollView.size = mDefault ? new Vector3(620, 720, 0) : new Vector3(620, 600, 0);
    }

    #endregion

    #region // ----------------------- [ OtherMethod ] -----------------------

    [SerializeField] private GameObject goBGMList;
    [SerializeField] private BGMCellController[] GC_BGMCellController;

    /// <summary>
    /// Mirrors the saved Gallery.BGM value; true means unlocked.
    /// </summary>
    private bool BGMPlayFlg;
    /// <summary>
    /// Holds the last track started through click_Btn_PlayBGM, and stays empty until the first
    /// match.
    /// </summary>
    private string stPlayBGMName = string.Empty;

	// -----------------------------------------------------------------------------
	// Start()
	// è
	// -----------------------------------------------------------------------------
    private void Start()
    {
        CsvData_Load();
        GetClass_SM_Gallery();
        // Any nonzero saved value counts as unlocked. Vi_BuyCoin is the only code here that writes
        // the key, and it writes 1.
        BGMPlayFlg = (PPManager.instance.GetInt( "Gallery.BGM", 0) == 0) ? false : true;
        InitBGMListData();
    }

	// -----------------------------------------------------------------------------
	// InitBGMListData()
	// BGMçµ¹âßRCY
	// -----------------------------------------------------------------------------
    private void InitBGMListData()
    {
        ScrollPanelSetting( BGMPlayFlg);
        // The lock frame and its label appear only while locked. The label comes from the
        // BGM_Confirn entry of CSV table 1, whose column 2 click_Btn_UnLock reads as the price.
        Object_Enable("BGM_RockFrame", !BGMPlayFlg);	
        if(!BGMPlayFlg){
            CsvData_SetLabel("BGM_RockFrame/BGM_Confirn", 1, "BGM_Confirn", 1);
        }

        for (int i = 0; i < GC_BGMCellController.Length; i++)
        {
            // Each cell's SoundName is also the name of its child object under goBGMList, so the
            // names must match the hierarchy.
            SetSoundTextData(GC_BGMCellController[i].SoundName);
        }
    }

	// -----------------------------------------------------------------------------
	// SetSoundTextData()
	// TEhTCYR{eXgÌðs
	// -----------------------------------------------------------------------------
    private void SetSoundTextData(string mObjName)
    {
        // While locked, the detail values of every track come from the DefaultText row instead of
        // the track's own row. Titles still use the track's own row.
        string strConcatenation = BGMPlayFlg ? mObjName : "DefaultText";
        StringBuilder sbData = new StringBuilder();
        //Label_Title
        string strSubTitle = mObjName.CompareTo("kanekono") == 0 ? "MainText2" : "MainText";
        // The title is column 1 of the track's row. Only the track named kanekono takes its
        // captions from MainText2; all other tracks use MainText.
        string strMainTitle = CsvData_Get( 0, mObjName, 1, true);
        //Label_Data
        sbData.Append(CsvData_Get(0, strSubTitle, 2, true));
        sbData.Append(CsvData_Get(0, strConcatenation, 2, true));
        sbData.Append(Environment.NewLine);
        sbData.Append(CsvData_Get(0, strSubTitle, 3, true));
        sbData.Append(CsvData_Get(0, strConcatenation, 3, true));
        sbData.Append(Environment.NewLine);
        sbData.Append(CsvData_Get(0, strSubTitle, 4, true));
        sbData.Append(CsvData_Get(0, strConcatenation, 4, true));
        TextData_SetLabel( goBGMList.transform, mObjName + "/Label_Title", strMainTitle);
        TextData_SetLabel( goBGMList.transform, mObjName + "/Label_Info", sbData.ToString());
        sbData = null;
    }

	// -----------------------------------------------------------------------------
	// click_Btn_PlayBGM()
	// Boob
	// -----------------------------------------------------------------------------
    private void click_Btn_PlayBGM(string mSoundName)
    {
        // The earlier track is stopped only if one was recorded and it differs from the clicked
        // track; clicking the same track goes straight to OnChange on that cell.
        if (!string.IsNullOrEmpty(stPlayBGMName) && stPlayBGMName.CompareTo(mSoundName) != 0)
        {
            for (int i = 0; i < GC_BGMCellController.Length; i++)
            {
                if( GC_BGMCellController[i].SoundName.CompareTo( stPlayBGMName) == 0){
                    GC_BGMCellController[i].StopBGM(0.0f, false);
                }
            }
        }


        // If no cell matches mSoundName, stPlayBGMName keeps its previous value.
        for (int i = 0; i < GC_BGMCellController.Length; i++)
        {
            if (GC_BGMCellController[i].SoundName.CompareTo(mSoundName) == 0)
            {
                GC_BGMCellController[i].OnChange();
                stPlayBGMName = GC_BGMCellController[i].SoundName;    
            }
        }
    }

	// -----------------------------------------------------------------------------
	// click_Btn_UnLock()
	// ARbN
	// -----------------------------------------------------------------------------
    public void click_Btn_UnLock()
    {
        GameObject PopUpObj = null;
        // Raycasts are blocked only while the pop-up is being built, and unblocked at the end of
        // this method.
        RayBlock.instance.RayBlockActive(true);
        AudioManager.instance._Play("button");
        string strPrice = CsvData_Get(1, "BGM_Confirn", 2, true);
        GC_SM_Gallery.Common_header_Frontt();
        GlobalData.PopUpView = true;
        // The price is stored on the scene manager because BuyCoinEvent later reads it back as
        // Get_ViewContentsPrice to charge it.
        GC_SM_Gallery.Set_ViewContentsPrice = strPrice;
        GC_SM_Gallery.InstantiateObj("PopUpView/PopUp_BGMOpen", InstPos.Middle, ref PopUpObj);
        PopUp_BGMOpen GC_PopUp_BGMOpen = PopUpObj.GetComponent<PopUp_BGMOpen>();
        GC_PopUp_BGMOpen.ViewDialog(strPrice);
        // Both buttons of the pop-up report into BuyCoinEvent: buy with true, close with false.
        GC_PopUp_BGMOpen.AddEventCallback(BuyCoinEvent);
        PopUpObj = null;
        RayBlock.instance.RayBlockActive(false);
    }

    // -----------------------------------------------------------------------------
    // Vi_BuyCoin()
    // [U[Ìð^[ÉÄª½©ðJ·
    // -----------------------------------------------------------------------------
    protected override void Vi_BuyCoin(bool mBuyFlg)
    {
        if (mBuyFlg)
        {
            PPManager.instance.SetInt("Gallery.BGM", 1);
            BGMPlayFlg = true;
            // Rebuilding with the flag set moves the list into the unlocked view, hides the lock
            // frame and swaps DefaultText details for each track's own details.
            InitBGMListData();
        }
        else
        {
        }

        // The header is restored on both outcomes, and the content-opened pop-up appears only
        // after a successful purchase.
        GC_SM_Gallery.Common_header_Default();
        if (mBuyFlg)
        {
            PopUp_ContentsOpen contentsPopup = GC_SM_Gallery.CreatePopup<PopUp_ContentsOpen>("PopUp_ContentsOpen", InstPos.UIRoot);
            contentsPopup.ViewDialog(enumOpenType.BGM, string.Empty);
            contentsPopup = null;
        }

        GlobalData.PopUpView = false;
    }

    #endregion
}
