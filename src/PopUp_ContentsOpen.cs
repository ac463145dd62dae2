/*
 * Announcement pop-up for newly opened gallery content. ViewDialog sets a common title, then
 * enables either the text block or the image block for the opened type and fills it from CSV text,
 * the passed string or a sprite name. Closing reports false to any registered callback and
 * destroys the pop-up.
 */
using UnityEngine;
using System;

public class PopUp_ContentsOpen : PopUpManager
{
    #region // ----------------------- [ Open type ] -----------------------

    public enumOpenType unOpenType;

    #endregion

    #region // ----------------------- [ Contents spec  ] -----------------------

    [SerializeField] private UISprite uisProfile;
    [SerializeField] private UISprite uisStill;

    #endregion

    #region // ----------------------- [ Dialog process ] -----------------------

    // -----------------------------------------------------------------------------
    // ViewDialog()
    // -----------------------------------------------------------------------------
    public void ViewDialog(enumOpenType mEnOpenType, string mStrText)
    {
        CsvData_Load();
        AudioManager.instance._SetData_SE("get", 1);
        CsvData_SetLabel("PopUpBase/Label/confirm_Title", 0, "Common_Title", 1);

        // mStrText means something different for each type: text to insert for Readback, a sprite
        // name for Profile and Still, and nothing for BGM, which is why GalleryBGM passes an empty
        // string. A type not listed here shows only the title.
        switch(mEnOpenType){
            case enumOpenType.Readback:
                Object_Enable("PopUpBase/Info_text", true);
                string strText = CsvData_Get(0, "Open_Readback", 2, true);
                // Every %A in the Open_Readback text is replaced with mStrText.
                strText = strText.Replace("%A", mStrText); 
                TextData_SetLabel("PopUpBase/Info_text/Label", strText);
                break;
            case enumOpenType.Profile:
                Object_Enable("PopUpBase/Info_Img", true);
                CsvData_SetLabel("PopUpBase/Info_Img/Label", 0, "Open_Profile", 2);
                // The sprite is enabled and renamed to mStrText, so that name must exist in the
                // sprite's atlas. Profile and Still share the Info_Img block but use separate
                // sprites.
                uisProfile.enabled = true;
                uisProfile.spriteName = mStrText;
                break;
            case enumOpenType.Still:
                Object_Enable("PopUpBase/Info_Img", true);
                CsvData_SetLabel("PopUpBase/Info_Img/Label", 0, "Open_Still", 2);
                uisStill.enabled = true;
                uisStill.spriteName = mStrText;
                break;
            case enumOpenType.BGM:
                Object_Enable("PopUpBase/Info_text", true);
                CsvData_SetLabel("PopUpBase/Info_text/Label", 0, "Open_BGM", 2);
                break;
        }
        AudioManager.instance._Play("get");
        Play_OpenPopupAnimation();
    }

    // -----------------------------------------------------------------------------
    // Btn_Close_Click()
    // Optidmnj
    // -----------------------------------------------------------------------------
    protected override void Btn_Close_Click()
    {
        // Only the first close press acts; later presses return at once.
        if (!ClickFlg) return;

        ClickFlg = false;
        AudioManager.instance._Play("cancel");
        //ºiNNbNóÌ
        if (Evcallbacks_Bool != null)
        {
            Evcallbacks_Bool(false);
        }
        DestroyPopup();
    }

    #endregion
}
