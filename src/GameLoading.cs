/*
 * Gates entry to the my page on asset bundles being present. StartLoading asks the ad controller
 * to fetch, then either invokes Callback at once when bundles are already loaded, or shows an
 * animated loading panel, clears old cache keys and requests the manifest. Manifest and download
 * errors open a retry popup that reruns the failed step. Success opens PopUp_AssetBundle, either
 * as a confirmation or as a direct download, and its OnPlayGame marks bundles loaded and invokes
 * Callback with LoadMyPage. Callback must be assigned before StartLoading.
 */
using UnityEngine;
using System.Collections;
using System;

public class GameLoading : NetworkExtensions
{
	public Action<AssetBundleCallback> Callback;

	public GameObject oPopupLoading;
	[SerializeField] private UILabel uiLabel;

	private bool AppGenuineError = false;
	private int iTempFrameRate;
	IEnumerator co;

	public void StartLoading()
	{
		TelvovoAdsManagerController.Instance.FetchData();
		TelvovoAdsManagerController.Instance.ForceLoadAd();

		if (AbdlManager.Instance.AssetBundleLoaded)
		{
			Callback(AssetBundleCallback.LoadMyPage);
		} 
		else
		{
			ActiveLoadingPanel();
			OnlyForHotelCode();
		}

	}

	void OnlyForHotelCode()
	{
		// When the old version key exists, both keys are deleted and the Unity cache is cleared;
		// because the key is removed, this runs only once.
		if (PlayerPrefs.HasKey("AssetBundleVersion"))
		{
			PlayerPrefs.DeleteKey("AssetBundleVersion");
			PlayerPrefs.DeleteKey("AssetBundleVersionCount");
			Caching.ClearCache();
		}
		CheckAssetBundleMainfest();
	}

	void CheckAssetBundleMainfest()
	{
		AbdlManager.Instance.GetMainfest(AbdlManager.Instance.bundleNames, (isComplete, error) =>
		{
			if (error != null)
			{
				// The retry stops the loading animation coroutine before it requests the manifest
				// again.
				ShowRetryPopup(() => { DeactiveLoadingPanel(); CheckAssetBundleMainfest();});
			}
			else
			{
				if (isComplete)
				{
					DeactiveLoadingPanel ();
					// A required download shows the confirmation view first; otherwise the
					// download starts at once and skips the result view.
					if (AbdlManager.Instance.CheckIsMustDownload ())
					{
						ShowPopupAssetBundleDownload (true);
					} else
					{
						ShowPopupAssetBundleDownload (false);
					}
				}

			}
		});
	}

	void ShowPopupAssetBundleDownload(bool isShowConfirm)
	{
		Debug.Log ("--- isShowConfirm : " + isShowConfirm + " ---");
		PopUp_AssetBundle controller = NGUITools.AddChild(this.gameObject, "PopUpView/PopUp_AssetBundle").GetComponent<PopUp_AssetBundle>();

		if (isShowConfirm)
		{
			controller.ShowPopup (string.Empty);
		} else
		{
			controller.StartDownload (false);
		}

		controller.OnClose = () => { NGUITools.Destroy(controller.gameObject); };

		controller.OnPlayGame = () =>
		{
			AbdlManager.Instance.AssetBundleLoaded = true;
			Callback(AssetBundleCallback.LoadMyPage);
		};

		// After an error the popup is destroyed, and a retry builds a new one that downloads
		// without confirmation.
		controller.OnError = (str_error)=>
		{
			NGUITools.Destroy (controller.gameObject);
			ShowRetryPopup (()=> { ShowPopupAssetBundleDownload (false); });
		};
		
	}

	void OnGUI()
	{
		if (AppGenuineError)
		{
			// Draws a 640x50 text field at mid-screen height while the flag is set.
			Rect rectLabel = new Rect (0, Screen.height / 2, 640, 50);
			GUI.TextField (rectLabel, "AppError 0035");
		}

	}

	void ActiveLoadingPanel()
	{
		oPopupLoading.SetActive(true);
		co = AnimateLoadingLabel();
		StartCoroutine(co);
	}

	void DeactiveLoadingPanel()
	{
		oPopupLoading.SetActive(false);
		StopCoroutine(co);
	}

	/// <summary>
	/// The frame counter runs 3, 0, 1, 2, 3, and the label updates every 0.2 s of real time:
	/// "Loading...", "Loading", "Loading.", "Loading..". Real time keeps it running when timeScale
	/// is 0.
	/// </summary>
	IEnumerator AnimateLoadingLabel()
	{
		int frame = 3;
		float m_LastRecordTime = Time.realtimeSinceStartup;
		while (true)
		{
			float pastTime = Time.realtimeSinceStartup - m_LastRecordTime;
			if (pastTime >= 0.2f){ 
				m_LastRecordTime = Time.realtimeSinceStartup;
				string result = string.Empty;
				for (int i = 0; i < frame; i++)
				{
					result += ".";
				}
				uiLabel.text = "Loading" + result;
				frame = frame >= 3 ? 0 : frame + 1;
			}
			yield return 0;
		}
	}

	void ShowRetryPopup(Action OnRetry)
	{
		oPopupLoading.SetActive (false);
		// Panel depth 100 lifts the popup; Close only destroys it, while the custom button
		// destroys it and then runs OnRetry.
		PopUp_Text controller = NGUITools.AddChild(this.gameObject, "PopUpView/PopUp_Text").GetComponent<PopUp_Text>();
		controller.SetPanelDepth (100);
		controller.ActiveButton (PopUp_Text.ButtonType.Button_Close, () => { NGUITools.Destroy (controller.gameObject); });
		controller.ActiveButton (PopUp_Text.ButtonType.Button_Customize, () => { NGUITools.Destroy (controller.gameObject); OnRetry(); });
		controller.ButtonCustomLabel ("重新嘗試");
		controller.ShowPopup ("錯誤", "請在網路連接良好的地方重新嘗試");
	 
	}
}
