/*
 * Runs a bar scene in which bg_bar_kiriko appears only after both bg_bar_menou and bg_bar_oosoto
 * have been talked to, in either order. The taps set bool flags, and vir_EndTalkOption checks both
 * flags when either talk ends.
 */
using UnityEngine;
using MyLib;

public class Stg_4_1 : StageBase {

    private bool bMenouTalk;
    private bool bOosotoTalk;

    protected override void vir_Start()
    {
        bMoveInPossible = true;
    }
    /// <summary>
    /// Registers no sound effects for this stage.
    /// </summary>
    protected override void vir_setAudio()
    {
    }

    protected override void setObjOpteBg(string strTargetBg)
    {
        switch (strTargetBg)
        {
            case "bg_bar":
                // Only these two are shown on entry; bg_bar_kiriko is shown later by
                // vir_EndTalkOption.
                setBgObj("bg_bar_oosoto", true);
                setBgObj("bg_bar_menou", true);
                break;
            default:
                break;
        }
    }

    protected override bool chkSpecialAction(string strTarget)
    {
        switch (strTarget)
        {
            case "bg_bar_menou":
                // Each flag is set before its talk starts, so it is already true when that talk
                // ends.
                bMenouTalk = true;
                ctrAdvTalk("SE_tap_bg_bar_menou", -1);
                return true;

            case "bg_bar_oosoto":
                bOosotoTalk = true;
                ctrAdvTalk("SA_tap_bg_bar_otsoto", -1);
                return true;

            case "bg_bar_kiriko":
                ctrAdvTalk("SA_tap_bg_bar_kiriko", -1);
                return true;

            default:
                break;
        }
        return false;
    }

    protected override void vir_EndTalkOption(string strCommand)
    {
        switch (strCommand)
        {
            case "SE_tap_bg_bar_menou":
            case "SA_tap_bg_bar_otsoto":
                // Checked at the end of either talk, so whichever of the two is talked to second
                // shows bg_bar_kiriko.
                if (this.bMenouTalk && this.bOosotoTalk)
                {
                    setBgObj("bg_bar_kiriko", true);
                }
                break;
        }
    }
}
