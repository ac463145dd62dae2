/*
 * Drives the gacha main screen inside its parent GachaViewController. It maps the saved
 * "Gacha.Status" value to the buttons and sprites that are shown. On a play tap it checks the
 * server time before spinning. A spin shakes the box, has the parent roll and save the prize,
 * drops the ball and then opens the parent's result view. Result states send the tap into the
 * parent's ad flow instead, and the close and reset buttons also go through the parent.
 */
using UnityEngine;

public class GachaMainViewController : ExtendedMonoBehaviour
{
	public GameObject oViewBox;
	public GameObject oBall;
	public GameObject oPopupViewAds;
	public UISprite oOneMoreTimeSprite;
	public UISprite oSpriteAMPM;

	private GachaViewController _mParentGachaViewController;
	/// <summary>
	/// Uses the backing field when it is set, otherwise looks up GachaViewController on the direct
	/// parent transform on every access.
	/// </summary>
	private GachaViewController mParentGachaViewController {
		get {
			return _mParentGachaViewController != null ? _mParentGachaViewController : transform.parent.GetComponent<GachaViewController>();
		}
	}

	void Start ()
	{
		SetupSE ();
	}

	/// <summary>
	/// Registers the four sound effects on Start so that PlayAnimation can later play them by name.
	/// </summary>
	private void SetupSE ()
	{
		AudioManager.instance._SetData_SE ("mawasu", 1.0f, false, false);
		AudioManager.instance._SetData_SE ("chakuchi", 1.0f, false, false);
		AudioManager.instance._SetData_SE ("ehe", 1.0f, false, false);
		AudioManager.instance._SetData_SE ("pin", 1.0f, false, false);
	}

	/// <summary>
	/// The default empty string keeps the AM/PM sprites unchanged, so callers that only refresh the
	/// buttons pass nothing; e.g. "PM" gives the sprites "gacha_poppm" and "gacha_poppm_ng".
	/// </summary>
	public void SetupView (string mAMorPM = "")
	{
		if (mAMorPM != string.Empty) {
			oSpriteAMPM.spriteName = "gacha_pop" + mAMorPM.ToLower ();
			transform.Find ("Button_NextTime").GetComponent<UISprite> ().spriteName = "gacha_pop" + mAMorPM.ToLower () + "_ng";
		}

		// Result states reuse this parent sprite as the one-more button, while NextTime and
		// unknown statuses hide it.
		var mButtonAction = (UISprite)oOneMoreTimeSprite.parent.GetComponent<UISprite> ();

		switch ((GlobalData.GachaStatus)PPManager.instance.GetInt ("Gacha.Status", 0)) {
		case GlobalData.GachaStatus.NextTime:
			mButtonAction.gameObject.SetActive (false);
			HotelTimeManager.instance.isShowGacha = false;
			break;
		case GlobalData.GachaStatus.FirstTimeResult:
			setUnityABeforMovie ("HotelMovieAd", "GachaMovie", 1);
			mButtonAction.spriteName = "gacha_button_onemore";
			oOneMoreTimeSprite.gameObject.SetActive (true);
			oOneMoreTimeSprite.spriteName = "gacha_twomore";
			HotelTimeManager.instance.isShowGacha = false;
			break;
		case GlobalData.GachaStatus.SecondTimeResult:
			setUnityABeforMovie ("HotelMovieAd", "GachaMovie", 1);
			mButtonAction.spriteName = "gacha_button_onemore";
			oOneMoreTimeSprite.gameObject.SetActive (true);
			oOneMoreTimeSprite.spriteName = "gacha_onemore";
			HotelTimeManager.instance.isShowGacha = false;
			break;
		case GlobalData.GachaStatus.FirstTime:
		case GlobalData.GachaStatus.SecondTime:
		case GlobalData.GachaStatus.ThirdTime:
			if (mButtonAction != null) {
				mButtonAction.gameObject.SetActive (true);
				mButtonAction.spriteName = "gacha_button_main";
			}
			HotelTimeManager.instance.isShowGacha = true;
			oOneMoreTimeSprite.gameObject.SetActive (false);
			break;
		default:
			mButtonAction.gameObject.SetActive (false);
			break;
		}
	}

	/// <summary>
	/// Result states open an ad instead of spinning. ShowAds redraws this view itself when the ad
	/// finishes, so the callback here is empty.
	/// </summary>
	void ButtonPlayClicked ()
	{
		var mLastStage = (GlobalData.GachaStatus)PPManager.instance.GetInt ("Gacha.Status", 0);
		if (mLastStage == GlobalData.GachaStatus.FirstTimeResult || mLastStage == GlobalData.GachaStatus.SecondTimeResult) {
			mParentGachaViewController.ShowAds (() => {

			});
			return;
		}
		if (mLastStage == GlobalData.GachaStatus.NextTime) {
			return;
		}

		var mLoadingView = NGUITools.AddChild (gameObject, "Loading/LoadingView");
		HotelTimeManager.instance.GetNow ((mCurrentTime) => {
			NGUITools.Destroy (mLoadingView);
			if (mCurrentTime.HasValue) {
				if (!PPManager.instance.HasKey ("Gacha.LastTimeGacha")) {
					PPManager.instance.SetString ("Gacha.LastTimeGacha", mCurrentTime.Value.ToString (), true);
					PlayAnimation ();
				} else {
					var mLastTimeGacha = System.DateTime.Parse (PPManager.instance.GetString ("Gacha.LastTimeGacha", string.Empty));

					// A new date, or crossing noon, starts a new period. E.g. a last spin at 09:30
					// and now 13:00 on the same date shows the refresh popup, but 13:00 then 15:00
					// does not.
					if (mCurrentTime.Value.Date != mLastTimeGacha.Date || (mCurrentTime.Value.Hour >= 12 && mLastTimeGacha.Hour < 12)) {
						var mPopup = NGUITools.AddChild (gameObject, "PopUpView/PopUp_GachaRefresh");
						var mScript = mPopup.GetComponent<PopUp_GachaRefresh> ();
						mScript.ShowDialog ();
						mScript.AddEventCallback ((bool bFlag) => {
                // リロードする
                GameObject.FindWithTag ("SceneManager").GetComponent<MainSceneManager> ().Call_MoveSceneTitle ();
						}, true);
					} else {
						PPManager.instance.SetString ("Gacha.LastTimeGacha", mCurrentTime.Value.ToString (), true);
						PlayAnimation ();
					}
				}
			} else {
				GameObject.FindWithTag ("SceneManager").GetComponent<MainSceneManager> ().ShowPopupCheckInternet (null);
			}
		}, true);
	}

	/// <summary>
	/// Shakes the box for 0.8 seconds, then rolls the prize, takes the ball sprite from it and
	/// plays the drop tween with landing sounds at 0.35 and 0.7 seconds.
	/// </summary>
	void PlayAnimation ()
	{
		TapNG ();
		AudioManager.instance._Play ("mawasu");

		float fDelay = 0.8f;

		iTween.ShakeRotation (oViewBox, iTween.Hash (
			"amount", new Vector3 (0.0f, 0.0f, 5.0f),
			"z", -20,
			"time", fDelay
		));

		Wait (fDelay, () => {
			mParentGachaViewController.RandomAndSaveData ();
			oBall.GetComponent<UISprite> ().spriteName = mParentGachaViewController.GetResultDictionary ()["ImageBall"];

			var mTween = oBall.GetComponent<TweenPosition> ();
			Wait (0.35f, () => {AudioManager.instance._Play("chakuchi");
			});
			Wait (0.7f, () => {AudioManager.instance._Play("chakuchi");
			});

			// Clearing the delegates stops a later spin from running this handler twice. After the
			// fade, alpha is restored and the tween is rewound and disabled, so enabling it
			// replays the drop from the start.
			mTween.AddOnFinished (() => {
				TapOK ();
				mParentGachaViewController.ShowResultView ();
				mTween.RemoveAllDelegateOnFinish ();
				TweenAlpha.Begin (oBall, 0.5f, 0, 1).AddOnFinished (() => {
					oBall.GetComponent<UISprite> ().alpha = 1.0f;
					mTween.ResetToBeginning ();
					mTween.enabled = false;
				});
			});
			mTween.enabled = true;
		});
	}

	/// <summary>
	/// Indexes 1 and 2 open the two info popups, and the second one gets the parent's reward texts.
	/// Any other index does nothing.
	/// </summary>
	void ButtonInfo (int index)
	{
		switch (index) {
		case 1:
			var mPopupBox01 = NGUITools.AddChild (gameObject, "PopUpView/PopUp_Info01");
			var mScriptInfo01 = mPopupBox01.GetComponent<PopUp_Info01> ();
			mScriptInfo01.ShowDialog ();
			break;
		case 2:
			var mPopupBox02 = NGUITools.AddChild (gameObject, "PopUpView/PopUp_Info02");
			var mScriptInfo02 = mPopupBox02.GetComponent<PopUp_Info02> ();
			mScriptInfo02.ShowDialog (mParentGachaViewController.mArrayText);
			break;
		default:
			break;
		}
	}

	void ButtonClose ()
	{
		mParentGachaViewController.PlayAnimationClose ();
	}

	/// <summary>
	/// If no time is stored, TryParse leaves the default DateTime at midnight, so CheckCondition
	/// writes FirstTime and the AM sprites are chosen. If a time is stored, it is compared with
	/// itself and nothing more changes.
	/// </summary>
	void ButtonReset ()
	{
		PPManager.instance.SetInt ("Gacha.Status", (int)GlobalData.GachaStatus.FirstTime, true);
		System.DateTime mLastTimeGacha;
		System.DateTime.TryParse (PPManager.instance.GetString ("Gacha.LastTimeGacha", string.Empty), out mLastTimeGacha);
		mParentGachaViewController.RefreshGachaView (mLastTimeGacha);
	}

}
