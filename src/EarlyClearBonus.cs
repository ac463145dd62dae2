/*
 * Shows the current stage and time-limit text from the app-wide early-clear manager, and hides its
 * own GameObject at startup when the bonus flag is off. A click handler passes a view number on to
 * the same manager to open a pop-up.
 */
using UnityEngine;

public class EarlyClearBonus : MonoBehaviour
{
    public UILabel uil_NowStage;
    public UILabel uil_TimeLimit;

    // -----------------------------------------------------------------------------
    // Start()
    // aq[Y
    // -----------------------------------------------------------------------------
    protected virtual void Start()
    {
        // The flag is read only once, in Start; a hidden panel stays inactive even if the bonus
        // turns on later.
        if (AppManager.instance.GC_EarlyClearManager.GetFlg_EarlyClearBonus)
        {
            CheckEarlyClearFlg();
        }
        else
        {
            this.gameObject.SetActive(false);
        }
    }

    #region // ----------------------- [ Exchange view ] -----------------------

    // -----------------------------------------------------------------------------
    // CheckEarlyClearFlg()
    // NA[EBR[bgtOÝès
    // -----------------------------------------------------------------------------
    protected void CheckEarlyClearFlg()
    {
        uil_NowStage.text = AppManager.instance.GC_EarlyClearManager.GetText_CurrentStage;
        uil_TimeLimit.text = AppManager.instance.GC_EarlyClearManager.GetText_TimeLimit;
    }

    // -----------------------------------------------------------------------------
    // click_CreatePopUp_EarlyClear()
    // v\[X|bvAbvðcè
    // -----------------------------------------------------------------------------
    public void click_CreatePopUp_EarlyClear(int ViewNo)
    {
        // ViewNo is passed through unchanged, and the manager decides which pop-up to show.
        AppManager.instance.GC_EarlyClearManager.CreatePopUp_EarlyClear(ViewNo);
    }

    #endregion
}
