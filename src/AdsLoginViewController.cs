/*
 * Builds the daily login bonus panel from reward rows, one row per button cell, and lets the
 * player claim the current day's reward once by watching a movie ad. SetupAdsLoginBonus is the
 * single entry point: it fills every cell, prepares the result icon and text, and wires the
 * buttons. A finished ad grants the rewards, clears the stored claim flag and plays the stamp
 * animation. Only after that does the OK button lead to ShowResultView, which swaps panels and
 * closes. Either close path destroys this object and reports through OnClose whether the reward
 * was claimed.
 */
using UnityEngine;
using System.Collections.Generic;

public class AdsLoginViewController : ExtendedMonoBehaviour
{
	/// <summary>
	/// Invoked with true after the reward was claimed and the result panel closed, and with false
	/// when the main panel is closed without claiming.
	/// </summary>
	public System.Action<bool> OnClose;
	public System.Action OnUpdateHeader;

	//CellPrefabs
	public GameObject oLoginBonusCellPrefabsRef;

	//Main
	public GameObject oMainView;
	public GameObject oResultView;
	public UISprite Result_Icon;
	public UILabel oLabelResultDetail;
	int currentLoginDay;

	/// <summary>
	/// Reward rows, each read by the keys "day", "ticketvalue", "coinvalue" and "bellvalue"; row i
	/// drives button i.
	/// </summary>
	List<Dictionary<string, string>> mArrayObject;
	public List<UISprite> oListButtonAdsLoginBonus;

	/// <summary>
	/// Text templates keyed by reward sprite name, such as "loginbornus4".
	/// </summary>
	Dictionary<string, string> mText;
	/// <summary>
	/// Set on the first ad tap so repeated taps start no second ad; it is cleared only when the ad
	/// fails, allowing a retry.
	/// </summary>
	bool isAdsClick;

	void Awake ()
	{
		// Loaded here because SetupAdsLoginBonus indexes mText by sprite name and needs it ready.
		mText = MyExtensions.LoadCSVToDictionary ("LoginBonus");

		SetupSound ();
	}

	void SetupSound ()
	{
		AudioManager.instance._SetData_SE ("pera", 1.0f, false, false);
		AudioManager.instance._SetData_SE ("pin", 1.0f, false, false);
		AudioManager.instance._SetData_SE ("get", 1.0f, false, false);
		AudioManager.instance._SetData_SE ("login", 1.0f, false, false);
	}

	public void UpdateCoin (string value)
	{
		int coin;

		// A value of "0" or an unparsable string grants nothing; "25" adds 25 coins.
		if (value != "0" && int.TryParse (value, out coin)) {
			AppManager.instance.GC_CoinManager.CoinUpdate (coin);
		}
	}

	public void UpdateTicket (string value)
	{
		int ticket;
		if (value != "0" && int.TryParse (value, out ticket)) {
			AppManager.instance.GC_TicketManager.AddStockTicket (ticket);
		}
	}

	public void UpdateBell (string value)
	{
		int iBell;
		if (value != "0" && int.TryParse (value, out iBell)) {
			// Bells live only in this stored integer, so the grant is a read, add and write: 10
			// stored plus "5" saves 15.
			int mCurrentBell = PPManager.instance.GetInt ("MyRoom_HaveItemNo", 0);
			mCurrentBell += iBell;
			PPManager.instance.SetInt ("MyRoom_HaveItemNo", mCurrentBell, true);
		}
	}

	/// <summary>
	/// Buttons and rows are paired by index, so the row data needs at least as many rows as there
	/// are buttons. If no row's day equals iLogInDay, index 0 becomes the current reward.
	/// </summary>
	public void SetupAdsLoginBonus (int iLogInDay)
	{
		currentLoginDay = iLogInDay;

		// Setup Checkbox 
		mArrayObject = CSVReader.ReadFromArray (GlobalData.mLoginDataWithAds);

		var mResultSprite = oMainView.transform.Find ("Sprite_BG_AdsLogin").gameObject;
		mResultSprite.SetActive (true);

		var currentSpriteIndex = 0;
		oListButtonAdsLoginBonus.EachWithIndex ((item, index) => {
			var mDict = mArrayObject [index];
			var mImagePathString = ConvertToImageString (mDict);
			item.spriteName = mImagePathString;

			var iDay = int.Parse (mDict ["day"]);

			var mCell = NGUITools.AddChild (item.gameObject, oLoginBonusCellPrefabsRef);
			// Earlier days are shown already stamped; the current day is stamped only after the ad
			// or, if already claimed, in the else branch.
			if (iDay < currentLoginDay) {
				mCell.transform.Find ("Sprite_Get").gameObject.SetActive (true);
			}

			if (iDay == currentLoginDay) {
				currentSpriteIndex = index;
			}
			FillTextToCell (mCell, mImagePathString, mDict);
		});

		var mCurrentDict = mArrayObject [currentSpriteIndex];
		var mImagePathCurrent = ConvertToImageString (mCurrentDict);
		Result_Icon.GetComponent<UISprite> ().spriteName = mImagePathCurrent;

		var mCellResult = NGUITools.AddChild (Result_Icon.gameObject, oLoginBonusCellPrefabsRef);
		FillTextToCell (mCellResult, mImagePathCurrent, mCurrentDict);

		// Worked example for loginbornus4 with day "3", coinvalue "100" and ticketvalue "2": %
		// becomes 3, $ becomes 100 and # becomes 2. A fixed prefix is then added, and one combined
		// phrase is swapped for another.
		var mFinalString = "動画視聴" + ReplaceStringByDayAndReward (mText [mImagePathCurrent].TextReplacement ('@'), mImagePathCurrent, mCurrentDict);
		oLabelResultDetail.text = mFinalString.Replace ("動画視聴登入", "登入後觀看廣告");

		oMainView.GetComponent<TweenScale> ().enabled = true;
		AudioManager.instance._Play ("pera");

		// Closing before the ad reports false. Any OK tap on the main panel is handled here until
		// an ad tap clears this listener; a failed ad puts it back.
		UIEventListener.VoidDelegate mCloseClick = (senderOK) => {
			this.gameObject.SetActive (false);
			NGUITools.Destroy (this.gameObject);

			if (OnClose != null) OnClose (false);
		}; 
		UIEventListener.Get (oMainView.FindChild ("Sprite_BG_AdsLogin/Button_OK")).onClick = mCloseClick;

		// The stored flag being true means today's ad bonus is still available; the Finished case
		// sets it false so reopening shows the completed state.
		if (PPManager.instance.GetBool ("Ntp.bIsGetAdsLoginBonus")) {
			setUnityABeforMovie ("HotelMovieAd", "LoginMovie", 1);
			UIEventListener.Get (oMainView.FindChild ("Sprite_BG_AdsLogin/Button_Ads")).onClick = (sender) => {
				if (isAdsClick) return;
				isAdsClick = true;

				AudioManager.instance._Play ("button");

				// Disable Ok Button
				UIEventListener.Get (oMainView.FindChild ("Sprite_BG_AdsLogin/Button_OK")).onClick = null;

				TelvovoAdsManagerController.Instance.MovieAdsCallBack = (status) => {
					switch (status) {
					case TelvovoAdsManagerController.MovieAdsStatus.Started:
						break;

					case TelvovoAdsManagerController.MovieAdsStatus.Finished:
						//Ads Analytics
						setUnityAnalyticsAfterMovie ("HotelMovieAd", SingletonMB<GlobalData>.Instance.strMovieAdLocation, 1);


						// Finished Ads; so Update
						PPManager.instance.SetBool ("Ntp.bIsGetAdsLoginBonus", false);

						// Ads Finished; so Start Animation
						oMainView.FindChild ("Sprite_BG_AdsLogin/Button_Ads").SetActive (false);

						// Get Stlot
						UpdateTicket (mCurrentDict ["ticketvalue"]);

						// Each grant helper skips zero values, so only the rewards present in the
						// row are applied.
						UpdateCoin (mCurrentDict ["coinvalue"]);

						UpdateBell (mCurrentDict ["bellvalue"]);

						var mCellAni = oListButtonAdsLoginBonus [currentSpriteIndex];

						var mChildSprite = mCellAni.transform.Find ("LoginBonusCell/Sprite_Get/Sprite").gameObject;
						// Depth is raised so the stamp draws above neighbouring cells while it
						// scales in, then set back to 5 once the tween completes.
						mChildSprite.GetComponent<UISprite> ().depth = 7;

						Wait (0.5f, () => {
							mChildSprite.transform.parent.gameObject.SetActive (true);
							mChildSprite.TweenScale (new Vector3 (5, 5, 0), Vector3.one, () => {
								AudioManager.instance._Play ("login");
								mChildSprite.GetComponent<UISprite> ().depth = 5;

								UIEventListener.Get (oMainView.FindChild ("Sprite_BG_AdsLogin/Button_OK")).onClick = (senderOK) => {
									ShowResultView ();
								}; 

								// A copy of the stamp grows to twice its size and fades to
								// transparent over 0.5 seconds, leaving the original stamp in
								// place.
								var mClone = NGUITools.AddChild (mCellAni.gameObject, mChildSprite);
								mClone.GetComponent<UISprite> ().MakePixelPerfect ();
								mClone.transform.rotation = mChildSprite.transform.rotation;
								var mScale = TweenScale.Begin (mClone, 0.5f, new Vector3 (2, 2, 2));
								var mAlpha = TweenAlpha.Begin (mClone, 0.5f, 0, 0);
							}, 0.45f, null);
						});

						break;
					case TelvovoAdsManagerController.MovieAdsStatus.Failed:
						isAdsClick = false;
						UIEventListener.Get (oMainView.FindChild ("Sprite_BG_AdsLogin/Button_OK")).onClick = mCloseClick;
						break;
					}
				};
				// The callback is assigned before playback so no status from this ad is missed.
				TelvovoAdsManagerController.Instance.PlayMovieAds ();
			}; 

		} else {
			// The bonus was already taken, so the current day is stamped, the ad button is hidden
			// and the completed label is shown.
			oListButtonAdsLoginBonus [currentSpriteIndex].gameObject.FindChild ("LoginBonusCell/Sprite_Get").SetActive (true);
			oMainView.FindChild ("Sprite_BG_AdsLogin/Button_Ads").SetActive (false);
			oMainView.FindChild ("Sprite_BG_AdsLogin/Label_Completed").SetActive (true);

		}
	}

	void ShowResultView ()
	{
		// Guards against repeated OK taps: once the main panel is hidden, further calls do
		// nothing.
		if (oMainView.activeSelf) {

			if (OnUpdateHeader != null)
				OnUpdateHeader ();

			oMainView.SetActive (false);
			oResultView.SetActive (true);

			var tween = oResultView.GetComponent<TweenScale> ();
			tween.enabled = true;
			// Destroying the tween after it finishes keeps it from playing again.
			tween.AddOnFinished (() => {
				AudioManager.instance._Play ("get");
				NGUITools.Destroy (tween);
			});

			UIEventListener.Get (oResultView.FindChild ("Button_OK")).onClick = (senderOK) => {
				AudioManager.instance._Play ("cancel");

				this.gameObject.SetActive (false);
				NGUITools.Destroy (this.gameObject);

				if (OnClose != null) OnClose (true);
			}; 
		}
	}

	/// <summary>
	/// Single-reward sprites use the label "Label". Two-reward sprites use "Label_Left" for the
	/// first value and "Label_Right" for the second, whatever the local variable names suggest. An
	/// unknown sprite name leaves every label untouched.
	/// </summary>
	void FillTextToCell (GameObject cell, string imagePath, Dictionary<string, string> dict)
	{
		// Day
		cell.transform.Find ("Label_Day").GetComponent<UILabel> ().text = dict ["day"];

		// Reward
		var mLabelBellLeft = cell.transform.Find ("Label").GetComponent<UILabel> ();
		var mLabelBellRight = cell.transform.Find ("Label_Left").GetComponent<UILabel> ();
		var mLabelCoin = cell.transform.Find ("Label_Right").GetComponent<UILabel> ();

		switch (imagePath) {
		case "loginbornus1":
			mLabelBellLeft.gameObject.SetActive (true);
			mLabelBellLeft.text = dict ["ticketvalue"];
			break;
		case "loginbornus2":
			mLabelBellLeft.gameObject.SetActive (true);
			mLabelBellLeft.text = dict ["coinvalue"];
			break;
		case "loginbornus3":
			mLabelBellLeft.gameObject.SetActive (true);
			mLabelBellLeft.text = dict ["bellvalue"];
			break;
		case "loginbornus4":
			mLabelBellRight.gameObject.SetActive (true);
			mLabelBellRight.text = dict ["coinvalue"];

			mLabelCoin.gameObject.SetActive (true);
			mLabelCoin.text = dict ["ticketvalue"];
			break;
		case "loginbornus5":
			mLabelBellRight.gameObject.SetActive (true);
			mLabelBellRight.text = dict ["bellvalue"];

			mLabelCoin.gameObject.SetActive (true);
			mLabelCoin.text = dict ["ticketvalue"];
			break;
		case "loginbornus6":
			mLabelBellRight.gameObject.SetActive (true);
			mLabelBellRight.text = dict ["coinvalue"];

			mLabelCoin.gameObject.SetActive (true);
			mLabelCoin.text = dict ["bellvalue"];
			break;
		}
	}

	/// <summary>
	/// % is always the day. $ is the first reward and # the second, in the same pairing
	/// FillTextToCell uses. An unknown sprite name yields an empty string.
	/// </summary>
	string ReplaceStringByDayAndReward (string sentence, string imagePath, Dictionary<string, string> dict)
	{
		switch (imagePath) {
		case "loginbornus1":
			return sentence.Replace ("%", dict ["day"]).Replace ("$", dict ["ticketvalue"]);
		case "loginbornus2":
			return sentence.Replace ("%", dict ["day"]).Replace ("$", dict ["coinvalue"]);
		case "loginbornus3":
			return sentence.Replace ("%", dict ["day"]).Replace ("$", dict ["bellvalue"]);
		case "loginbornus4":
			return sentence.Replace ("%", dict ["day"]).Replace ("$", dict ["coinvalue"]).Replace ("#", dict ["ticketvalue"]);
		case "loginbornus5":
			return sentence.Replace ("%", dict ["day"]).Replace ("$", dict ["bellvalue"]).Replace ("#", dict ["ticketvalue"]);
		case "loginbornus6":
			return sentence.Replace ("%", dict ["day"]).Replace ("$", dict ["coinvalue"]).Replace ("#", dict ["bellvalue"]);
		default:
			return string.Empty;
		}
	}

	/// <summary>
	/// Chooses a sprite name from which rewards are non-empty and not "0". For example, ticket "3",
	/// coin "0" and bell "" give loginbornus1. All three present logs an error, and none present
	/// matches no branch; both end at the empty return.
	/// </summary>
	string ConvertToImageString (Dictionary<string, string> dict)
	{
		bool hasCoin = false;
		bool hasTicket = false;
		bool hasBell = false;

		if (!string.IsNullOrEmpty (dict ["ticketvalue"]) && dict ["ticketvalue"] != "0")
			hasTicket = true;

		if (!string.IsNullOrEmpty (dict ["coinvalue"]) && dict ["coinvalue"] != "0")
			hasCoin = true;			

		if (!string.IsNullOrEmpty (dict ["bellvalue"]) && dict ["bellvalue"] != "0")
			hasBell = true;

		if (hasTicket && hasCoin && hasBell) {
			Debug.LogError ("Wrong Data : " + dict);
		} else {
			if (hasTicket && !hasCoin && hasBell) {
				return "loginbornus5";
			} else if (hasTicket && hasCoin && !hasBell) {
				return "loginbornus4";
			} else if (!hasTicket && hasCoin && hasBell) {
				return "loginbornus6";
			} else if (hasTicket && !hasCoin && !hasBell) {
				return "loginbornus1";
			} else if (!hasTicket && hasCoin && !hasBell) {
				return "loginbornus2";
			} else if (!hasTicket && !hasCoin && hasBell) {
				return "loginbornus3";
			}
		}
		return string.Empty;
	}
}
