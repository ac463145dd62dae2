/*
 * Switches a variant of the early-clear bonus panel between a hidden state and four numbered
 * views, and sets its lock label text. Start is overridden as empty, so the base class never hides
 * this panel or fills its text at startup. Visibility and content come only from outside calls to
 * EarlyClearView and SetLockText.
 */
using UnityEngine;

public class EarlyClearBonus_GalleryProfile : EarlyClearBonus
{
    #region // ----------------------- [ EarlyClearView - Rock view ] -----------------------

    [SerializeField] private GameObject goRockEarlyClear;
    [SerializeField] private UILabel uilLock_Text;

    #endregion

    // -----------------------------------------------------------------------------
    // Start()
    // aq[Y
    // -----------------------------------------------------------------------------
    protected override void Start()
    {
    }

    #region // ----------------------- [ EarlyClearView - Rock view ] -----------------------

    // -----------------------------------------------------------------------------
    // SetLockText()
    // "NbNXgZbg
    // -----------------------------------------------------------------------------
    public void SetLockText(string mText)
    {
        uilLock_Text.text = mText;
    }

    // -----------------------------------------------------------------------------
    // EarlyClearView()
    // 0:Hide
    // -----------------------------------------------------------------------------
    public void EarlyClearView(int mViewNo = 0)
    {
        // The root is shown for any nonzero number, and each child View1 to View4 is shown only
        // when its number matches. So 0 hides everything, and 5 shows the root with no child view.
        goRockEarlyClear.SetActive(0 != mViewNo);
        goRockEarlyClear.transform.Find("View1").gameObject.SetActive(1 == mViewNo);
        goRockEarlyClear.transform.Find("View2").gameObject.SetActive(2 == mViewNo);
        goRockEarlyClear.transform.Find("View3").gameObject.SetActive(3 == mViewNo);
        goRockEarlyClear.transform.Find("View4").gameObject.SetActive(4 == mViewNo);
        switch (mViewNo)
        {
            case 1:
                break;
            case 2:
                // View 2 reuses the base refresh, which copies the manager's current stage and
                // time-limit text into uil_NowStage and uil_TimeLimit.
                CheckEarlyClearFlg();
                break;
            case 3:
                break;
            case 4:
                // The label path is resolved from this object's own transform, not from
                // goRockEarlyClear.
                AppManager.instance.GC_EarlyClearManager.CsvData_SetLabel(this.transform, "LockEarlyClear/View4/Label_Text", 0, "Gallery_Profile", 1);
                break;
        }
    }

    #endregion
}
