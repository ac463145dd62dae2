/*
 * On Start, loads the Inquiry CSV, fills the title, main text, caution and mail button labels, and
 * plays the open animation; a full-width ＠ in the main text becomes a plain @.
 */
using UnityEngine;

using MyLibCSV;

public class Popup_Inquiry : PopUpManager
{
    public UILabel uilTitle;
    public UILabel uilMain;
    public UILabel uilCaution;
    public UILabel uisBtnMail;

    private string[,] sCSVAry;

    // Use this for initialization
    void Start()
    {
        sCSVAry = AppManager.instance.LoadCSV("Inquiry", true);

        setLabel();

        Play_OpenPopupAnimation();
    }

    private void setLabel()
    {
        uilTitle.text = CSVMethod._GetTextData_Row(ref sCSVAry, "InquiryTitle", 1, 0);
        uilMain.text = CSVMethod._GetTextData_Row(ref sCSVAry, "MainText", 1, 0).Replace("＠", "@"); //---文章有り(*"＠"を"@"に置換)
        uilCaution.text = CSVMethod._GetTextData_Row(ref sCSVAry, "CautionText", 1, 0);
        uisBtnMail.text = CSVMethod._GetTextData_Row(ref sCSVAry, "MainBtn", 1, 0);
    }

}
