/*
 * Shows an asset bundle popup with three views: confirmation, download progress and result.
 * ShowPopup, StartDownload and ShowPopupResult switch between them using scale tweens. The
 * download starts only when the progress view's tween finishes. Progress callbacks update the
 * gauge, percentage and file counter; completion shows the result view or calls OnPlayGame, and
 * errors go to OnError. OnClose is null-checked, but OnPlayGame and OnError must be assigned
 * before they fire.
 */
using UnityEngine;
using System;

public class PopUp_AssetBundle : MonoBehaviour {

	public Action OnClose;
	public Action OnDownload;
	public Action OnPlayGame;
	public Action<string> OnError;

	public GameObject mBaseView;
	public GameObject mDownloadingView;
	public GameObject mResultView;

	public GameObject mButtonDownload;
	public GameObject mButtonClose;
	public GameObject mButtonPlayGame;

	public UISprite oProgress_Guage;
	public UILabel oProgress_Text;
	public UILabel oProgress_File;



	void Start()
	{
		UIEventListener.Get (mButtonClose).onClick = (go) =>{

			if (OnClose != null)
			{
				OnClose();
			}

		};

		UIEventListener.Get (mButtonDownload).onClick = (go) =>{

			StartDownload (true);

		};

		UIEventListener.Get (mButtonPlayGame).onClick = (go) => { OnPlayGame(); };

	}


	public void ShowPopup(string text)
	{
		mBaseView.SetActive (true);
		// Scale starts at zero so the tween grows the view from nothing.
		mBaseView.transform.SetLocalScale (0.0f, 0.0f, 0.0f);

		TweenScale itween = mBaseView.GetComponent<TweenScale> ();
		itween.ResetToBeginning ();
		itween.PlayForward ();

	}

	public void ShowPopupResult()
	{
		mDownloadingView.SetActive (false);
		mResultView.SetActive (true);

		TweenScale tween = mResultView.GetComponent<TweenScale> ();
		tween.ResetToBeginning ();
		tween.PlayForward ();
	}

	public void StartDownload(bool isShowPopupResult)
	{
		mBaseView.SetActive (false);
		mDownloadingView.SetActive (true);
		TweenScale itween = mDownloadingView.GetComponent<TweenScale> ();
		itween.ResetToBeginning ();
		itween.PlayForward ();
		// Waiting for the tween keeps the download from starting while the view is still scaling
		// in.
		itween.AddOnFinished (()=>
		{
			AbdlManager.Instance.DownloadAssetBundle(AbdlManager.Instance.bundleNames, (float progress, int fileIndex, bool isComplete, string error)=>
				{
				if (error != null)
				{
					OnError(error);
				}
				else
				{
					if (isComplete)
					{
						if (isShowPopupResult)
							ShowPopupResult();
						else
							OnPlayGame();
					} else
					{
						oProgress_Guage.fillAmount = progress;
						// The cast truncates: 0.456 shows "45%"; fileIndex 0 of 5 bundles shows
						// "1/5".
						int val = (int)(oProgress_Guage.fillAmount * 100);
						oProgress_Text.text = val.ToString () + "%";
						oProgress_File.text = (fileIndex + 1).ToString () + "/" + AbdlManager.Instance.bundleNames.Length.ToString ();
					}

				}
			});

		});



	}


	

}
