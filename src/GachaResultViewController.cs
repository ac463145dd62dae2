/*
 * Animates a won prize. SetupView fills the labels and starts the ball and landing sounds. After
 * 2.25 s a growing dot reveals the result popup and fades away. Input stays locked from TapNG
 * until TapOK. ResultViewClosed receives 0 from the close button and 1 from the ad button.
 */
using UnityEngine;
using System.Collections.Generic;

public class GachaResultViewController : ExtendedMonoBehaviour
{
	public UISprite oSpriteIcon;
	public UILabel oLabelValue;
	public UILabel oLabelText;
	public GameObject oBigBall;
	public GameObject oDot;
	public GameObject oPopupResult;
	public GameObject oButtonWatchAds;
	public System.Action<int> ResultViewClosed;

	private GachaViewController _mParentGachaViewController;
	private GachaViewController mParentGachaViewController
	{
		get
		{
			// Whenever the cached field is null, this looks up GachaViewController on the direct
			// parent, so this view must sit directly under that controller.
			return _mParentGachaViewController != null
				? _mParentGachaViewController
					: gameObject.transform.parent.GetComponent<GachaViewController>();
		}
	}
	
	public void StartAnimation(Dictionary<string, string> dict)
	{
		SetupView(dict);
		mParentGachaViewController.ShowHeader();
		Wait(2.25f, ()=>{
			TapNG();
			oDot.SetActive(true);
			// Grows the dot to 200x scale over 1.25 s; the curve's end tangent of 2.2 makes it
			// speed up toward the finish.
			var ts = TweenScale.Begin(oDot, 1.25f, new Vector3(200f, 200f, 0.0f));
			ts.animationCurve = new AnimationCurve(new Keyframe(0, 0, 0, 0), new Keyframe(1, 1, 2.2f, 2.2f));
			AudioManager.instance._Play("capsule");
			ts.AddOnFinished(()=>{
				oPopupResult.SetActive(true);
				var tw = TweenAlpha.Begin(oDot, 0.3f, 0.0f, 0.0f);
				tw.AddOnFinished(()=> {
					AudioManager.instance._Play("ehe");
					mParentGachaViewController.UpdateHeader();
					NGUITools.Destroy(tw);
					oDot.SetActive(false);
					TapOK();
				});
			});
		});
	}
	
	void SetupView(Dictionary<string, string> dict)
	{
		string coinValue = dict["CoinValue"];
		string ticketValue = dict["TicketValue"];
		string bellValue = dict["BellValue"];
		
		// Index "0" hides the amount. Otherwise the first value that is not "0" among coin, ticket
		// and bell is shown; for example, coin "0" and ticket "3" show 3.
		if (dict["Index"] == "0")
		{
			oLabelValue.gameObject.SetActive(false);
		}
		else
		{
			string value = coinValue != "0" ? coinValue
				: ticketValue != "0" ? ticketValue
				: bellValue;
			
			oLabelValue.text = value;
		}
		
		oSpriteIcon.spriteName = dict["Image"];
		oLabelText.text = dict["Text"];
		
		// 玉選択
		oBigBall.GetComponent<UISprite>().spriteName = dict["ImageBall"];
		oBigBall.GetComponent<TweenPosition>().enabled = true;
		
		Wait(0.35f, ()=>{
			AudioManager.instance._Play("chakuchi");
		});
		
		Wait(0.7f, ()=>{
			AudioManager.instance._Play("chakuchi");
		});
		
		Wait(1, ()=>{
			AudioManager.instance._Play("chakuchi");
		});
		
		// An unset status reads as 0. The two result states show the ad button with a "two more"
		// or "one more" sprite, and NextTime hides the button.
		switch ((GlobalData.GachaStatus)PPManager.instance.GetInt("Gacha.Status", 0))
		{
		case GlobalData.GachaStatus.FirstTimeResult:
			setUnityABeforMovie("HotelMovieAd", "GachaMovie", 1);
			var mSprite1 = oButtonWatchAds.FindChild ("Sprite").GetComponent<UISprite> ();
			mSprite1.gameObject.SetActive (true);
			mSprite1.spriteName = "gacha_twomore";
			break;
		case GlobalData.GachaStatus.SecondTimeResult:
			setUnityABeforMovie("HotelMovieAd", "GachaMovie", 1);
			var mSprite2 = oButtonWatchAds.FindChild ("Sprite").GetComponent<UISprite> ();
			mSprite2.gameObject.SetActive (true);
			mSprite2.spriteName = "gacha_onemore";
			break;
		case GlobalData.GachaStatus.NextTime:
			oButtonWatchAds.SetActive(false);
			break;
		}
	}
	
	public void ButtonCloseClicked()
	{
		TapNG();
		mParentGachaViewController.HideHeader();
		var tw = TweenAlpha.Begin(gameObject, 0.5f, 0.0f, 0.0f);
		tw.AddOnFinished(()=>{
			// Fires only after the fade ends, so the view is already invisible when the owner gets
			// 0.
			if (ResultViewClosed != null) ResultViewClosed(0);
			TapOK();
		});
	}
	
	public void ButtonViewAds()
	{
		mParentGachaViewController.HideHeader();
		if (ResultViewClosed != null) ResultViewClosed(1);
	}
}
