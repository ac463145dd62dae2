/*
 * Runs a two-character talk stage. After the opening scene SA1, character 04 stands in bg_bar;
 * once three of their topics are marked, scene SA2 plays and character 02 takes over in bg_dining,
 * where three more topics trigger SA3. vir_SelectTalkMenu records each chosen topic in one of two
 * flag strings. vir_EndTalkOption counts the '1' characters in those strings after each talk, and
 * vir_chkComment uses the same count to report a character as finished.
 */
using UnityEngine;
using System.Linq;

public class Stg_2_2 : StageBase
{

    // initilaize
    protected override void vir_Start()
    {        
        bMoveInPossible = true;
    }    
    

    // after talk option
    protected override void vir_EndTalkOption(string mCommand)
    {
        
        switch (mCommand)
        {
            case "SA1":
                setStandCharaAllConfig("04", "bg_bar");
                bSearchMenuLock = true;
                break;
            case "Talk1":
            case "Talk2":
            case "Talk3":
                // This check runs after each of the three topics, so the scene fires after
                // whichever talk brings the count of '1' characters to three; the file buttons are
                // ungreyed, the comment hidden and the talk menu closed before SA2 starts.
                if (strMenouTalkFlg.Where(c => c == '1').Count() == 3)
                {
                    setFileBtnGrayOff();
                    GC_GameManager.goComment.SetActive(false);
                    ctrAdvTalk("SA2");
                    bTalkMenuOpen = false;
                    bSearchMenuLock = true;
                }
                break;
            case "Talk4":
            case "Talk5":
            case "Talk6":
                // Same pattern for character 02, using the second flag string and leading to SA3.
                if (strAtoriTalkFlg.Where(c => c == '1').Count() == 3)
                {
                    setFileBtnGrayOff();
                    GC_GameManager.goComment.SetActive(false);
                    ctrAdvTalk("SA3");
                    bTalkMenuOpen = false;
                    bSearchMenuLock = true;
                }
                break;
            case "SA2":
                setStandCharaAllConfig("02", "bg_dining");
                bSearchMenuLock = true;
                break;
        }
    }

    // to make talk menu text
    protected override void vir_makeTalkMenu(string strTargetChara)
    {
        // Character 04 takes menu text block 4 and 02 takes block 5; any other id builds nothing
        // here.
        if (strTargetChara == "04")
        {
            splitTalkMenuText(4);
        }
        else if (strTargetChara == "02")
        {
            splitTalkMenuText(5);
        }
    }

    // select talk menu
    protected override void vir_SelectTalkMenu(string mNextCommond)
    {
        // Talk1–Talk3 mark slots 1–3 of the first string and Talk4–Talk6 slots 1–3 of the second,
        // matching the two groups counted in vir_EndTalkOption.
        if (mNextCommond == "Talk1")
            strMenouTalkFlg = setStatusChage(strMenouTalkFlg, 1);
        else if (mNextCommond == "Talk2")
            strMenouTalkFlg = setStatusChage(strMenouTalkFlg, 2);
        else if (mNextCommond == "Talk3")
            strMenouTalkFlg = setStatusChage(strMenouTalkFlg, 3);

        else if (mNextCommond == "Talk4")
            strAtoriTalkFlg = setStatusChage(strAtoriTalkFlg, 1);
        else if (mNextCommond == "Talk5")
            strAtoriTalkFlg = setStatusChage(strAtoriTalkFlg, 2);
        else if (mNextCommond == "Talk6")
            strAtoriTalkFlg = setStatusChage(strAtoriTalkFlg, 3);
    }    
    
    protected override bool vir_chkComment(string strTargetChara)
    {
        // Uses the same three-'1' count as vir_EndTalkOption; ids other than 04 and 02 always
        // return false.
        switch (strTargetChara)
        {
            case "04":
                if (strMenouTalkFlg.Where(c => c == '1').Count() == 3)
                    return true;
                else
                    return false;
            case "02":
                if (strAtoriTalkFlg.Where(c => c == '1').Count() == 3)
                    return true;
                else
                    return false;
            default:
                return false;
        }       
    }
}
