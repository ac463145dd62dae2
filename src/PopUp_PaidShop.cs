/*
 * Runs the paid shop popup. Awake loads the PaidShop CSV into the ShopViewController and hides the
 * base at zero scale. SetupShopView asks once for terms consent and then calls ShowShopView.
 * Before showing, ShowShopView checks the limited-time offers against a network time and the
 * stored first-install time, and marks both offers as 2 once the window has passed. Close and shop
 * events go out through EventCallback, which is also handed to the controller.
 */
using System;
using HotelCalifornia;
using UnityEngine;

public class PopUp_PaidShop : ExtendedBehavior
{
	#region - SerializeField -
	public GameObject mPopUpBase;
	public GameObject oCloseButton;
    public GameObject mLoadingView;
    public ShopViewController oShopViewController;
    public Action<ShopEventEnum> EventCallback;
	#endregion

	#region - Public & Property -
	#endregion

	#region - Function -
	#region - MonoBehaviour -

	private void Awake ()
	{
	    DateTime buffer;
        // When the stored first-install time is missing or does not parse, both limited-time keys
        // become 2. That keeps ShowShopView from fetching the time and keeps the Home header's
        // timesale badge off.
        if (!DateTime.TryParse(PlayerPrefs.GetString("Ntp.iFirstInstallTimer"), out buffer))
	    {
	        PPManager.instance.SetInt("Purchased.LimitedTimeTicker", 2, true);
	        PPManager.instance.SetInt("Purchased.LimitedTimeCoin", 2, true);
	    }
        var list = MyExtensions.LoadCSVToListDictionary("PaidShop");
	    oShopViewController.SetupData(list);
	    // Zero scale keeps the base invisible until ShowShopView enables its TweenScale.
	    mPopUpBase.transform.localScale = Vector3.zero;

	}
	#endregion
	private void Btn_Close_Click()
	{
		if (null != EventCallback)
			EventCallback(ShopEventEnum.Close);
	}

    /// <summary>
    /// Consent is stored in Shop.iConfirmTerms, and once accepted the shop opens directly. Before
    /// that, the base is hidden behind a PopUp_ShopConfirm child: yes saves consent and opens the
    /// shop, no raises Close.
    /// </summary>
    public void SetupShopView(int mCurrentActiveTab = 0)
    {
        if (PPManager.instance.GetBool("Shop.iConfirmTerms"))
        {
            ShowShopView(mCurrentActiveTab);
        }
        else
        {
            mPopUpBase.SetActive(false);
            var obj = NGUITools.AddChild(gameObject, "PopUpView/PopUp_ShopConfirm");
            var buffer = obj.GetComponent<PopUp_ShopConfirm>();
            buffer.ShowDialog();
            buffer.Evcallbacks_Bool = (isYES) =>
            {
                    if (isYES)
                {
                    PPManager.instance.SetBool("Shop.iConfirmTerms",true);
                    ShowShopView(mCurrentActiveTab);
                    mPopUpBase.SetActive(true);
                }
                else
                {
                    Btn_Close_Click();
                }
            };
        }
    }

    /// <summary>
    /// Show waits 0.25 seconds, then hides loading, selects the tab, starts the scale tween and
    /// wires the controller's callbacks. The network time is fetched only while a limited-time key
    /// is 0. For example, with an install time of noon on day 1, any time before noon on day 6
    /// shows the offers unchanged, while that moment or later first sets both keys to 2. If no time
    /// is returned, the shop stays unopened and the scene manager shows its internet check popup.
    /// </summary>
    private void ShowShopView(int mCurrentTab = 0)
    {
        Action Show = () =>
        {
            Wait(0.25f, () =>
            {
                mLoadingView.SetActive(false);
                oShopViewController.SetCurrentActiveTab(mCurrentTab);
                mPopUpBase.GetComponent<TweenScale>().enabled = true;
                oShopViewController.EventCallback = EventCallback;

                oShopViewController.ShowLoading = (flag) =>
                {
                    mLoadingView.SetActive(flag);
                };
            });
        };
        if (PPManager.instance.GetInt("Purchased.LimitedTimeTicker", 0) == 0 || PPManager.instance.GetInt("Purchased.LimitedTimeCoin", 0) == 0)
        {
            mLoadingView.SetActive(true);

            HotelTimeManager.instance.GetNow((mCurrentTimer) =>
            {
                if (mCurrentTimer.HasValue)
                {
                    var endTimer = DateTime.Parse(PlayerPrefs.GetString("Ntp.iFirstInstallTimer"));
                    endTimer = endTimer.Add(new TimeSpan(5, 0, 0, 0));

                    Debug.Log(endTimer);

                    int returnValue = DateTime.Compare(mCurrentTimer.Value, endTimer);
                    if (returnValue < 0)
                    {
                        Show();
                    }
                    else
                    {
                        PPManager.instance.SetInt("Purchased.LimitedTimeTicker", 2, true);
                        PPManager.instance.SetInt("Purchased.LimitedTimeCoin", 2, true);
                        Show();
                    }
                }
                else
                {
                    mLoadingView.SetActive(false);
                    GameObject.FindWithTag("SceneManager").GetComponent<MainSceneManager>().ShowPopupCheckInternet(null);
                }
            }, false);
        }
        else
        {
            Show();
        }
    }

    /// <summary>
    /// Opens a PopUp_Confirm child on its AboutShop page.
    /// </summary>
    private void Btn_ShopInfo()
    {
        var obj = NGUITools.AddChild(gameObject, "PopUpView/PopUp_Confirm");
        var buffer = obj.GetComponent<PopUp_Confirm>();
        buffer.ShowDialog("AboutShop");
    }
	#endregion
}
