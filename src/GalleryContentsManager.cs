/*
 * Base class for gallery content screens that holds the scene's SM_Gallery component and runs the
 * shared coin purchase check. Subclasses call GetClass_SM_Gallery before anything that uses
 * GC_SM_Gallery, and override Vi_BuyCoin to react to the final result, which may differ from what
 * the pop-up reported.
 */
using UnityEngine;

public class GalleryContentsManager : ExtendedPrefabScript
{
    #region // ----------------------- [ OtherMethod ] -----------------------
    // Rg[¾GVbgGallery
    protected SM_Gallery GC_SM_Gallery;

	// -----------------------------------------------------------------------------
	// OnDestroy()
	// Íóðj
	// -----------------------------------------------------------------------------
    protected void OnDestroy()
    {
        GC_SM_Gallery = null;
        base.OnDestroy();
    }

	// -----------------------------------------------------------------------------
	// GetClass_SM_Gallery()
	// SceneManageråæ
	// -----------------------------------------------------------------------------
    protected void GetClass_SM_Gallery()
    {
        string strTag = "SceneManager";
        // The first object tagged SceneManager must carry an SM_Gallery component.
        GC_SM_Gallery = GameObject.FindGameObjectWithTag(strTag).GetComponent<SM_Gallery>();
    }

	// -----------------------------------------------------------------------------
	// BuyCoinEvent()
	// ðbÌ`FbN
	// -----------------------------------------------------------------------------
    protected void BuyCoinEvent(bool mBuyFlg)
    {
        // The stored price is negated into a charge: a price of 300 becomes -300 for both the
        // balance check and CoinUpdate.
        int mInt = GC_SM_Gallery.Get_ViewContentsPrice * -1;
        if (mBuyFlg)
        {
            // If the check fails, a not-enough-coins pop-up is shown and the answer becomes false,
            // so Vi_BuyCoin unlocks nothing.
            if(!AppManager.instance.GC_CoinManager.CheckPossessoinCoin_MinAndMax(mInt)){
                GC_SM_Gallery.CreatePopup_DontEnoughCoin();
                mBuyFlg = false;
            } else {
                GlobalData.PopUpView = false;
                AppManager.instance.GC_CoinManager.CoinUpdate(mInt);
                GC_SM_Gallery.Common_header_RefreshData();
            }
        }

        Debug.Log("BuyCoinEvent >> " + mBuyFlg);
        // Vi_BuyCoin and the analytics call run on every outcome, including a cancel.
        Vi_BuyCoin(mBuyFlg);
        AppManager.instance.AnalyticsData_GalleryComplete();
	}

    // -----------------------------------------------------------------------------
    // Vi_BuyCoin()
    // [U[Ìð^[ÉÄª½©ðJ·
    // -----------------------------------------------------------------------------
    protected virtual void Vi_BuyCoin(bool mBuyFlg)
    {
    }
    #endregion

}
