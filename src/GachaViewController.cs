/*
 * Holds the gacha data and flow. SetupData pairs reward rows from GlobalData.mGachaData with
 * display text from the "gacha" CSV by row index, and the main view calls RandomAndSaveData and
 * then GetResultDictionary to roll and show a prize. The saved "Gacha.Status" moves FirstTime,
 * FirstTimeResult, FirstTimeWatchAds, SecondTime, SecondTimeResult, SecondTimeWatchAds, ThirdTime,
 * NextTime through RandomAndSaveData and ShowAds. CheckCondition sets it back to FirstTime when a
 * new half-day period starts, and KatenAnimation covers each screen change.
 */
using System.Collections.Generic;
using UnityEngine;

public class GachaViewController : ExtendedMonoBehaviour
{
	public GameObject oKatenTexture;

	public GameObject GachaMainViewPrefabsRef;
	public GameObject GachaResultViewPrefabsRef;


	public System.Action ShowHeader;
	public System.Action HideHeader;
	public System.Action UpdateHeader;

	/// <summary>
	/// Maps each row index to its Percent weight for the roll in RandomAndSaveData.
	/// </summary>
	private Dictionary<int, int> mDictionaryPercent = new Dictionary<int, int> ();
	private List<Dictionary<string, string>> mCsvData;

	[HideInInspector]
	public string[] mArrayText;

	private GameObject mGachaMainView;

	private string mStr_GachaBGM = "gacha";
	private const float fSoundWait = 2.5f;
	/// <summary>
	/// Stays -1 until the first roll, so GetResultDictionary needs RandomAndSaveData to have run
	/// first.
	/// </summary>
	private int mResultIndex = -1;

	void Start ()
	{
		SetupData ();
		AudioManager.instance._SetData_SE ("capsule", 1.0f, false, false);
	}

	void SetupData ()
	{
		mCsvData = CSVReader.ReadFromArray (GlobalData.mGachaData);
		var mCSVTextData = MyExtensions.LoadCSVToListDictionary ("gacha");

		mArrayText = new string[mCsvData.Count];
		// Each summary text is the coin value, else the ticket value, else the bell value; e.g.
		// coin "0", ticket "3", bell "5" gives "3". In the text, "$" takes the coin value, "#" the
		// bell value and "%" the ticket value. The text CSV needs a row at every index of the data
		// rows.
		mCsvData.EachWithIndex ((item, index) => {
			mDictionaryPercent.Add (index, int.Parse (item["Percent"]));
			string mStrCoin = item["CoinValue"];
			string mStrTicket = item["TicketValue"];
			string mStrBell = item["BellValue"];
			mArrayText [index] = mStrCoin != "0" ? mStrCoin : mStrTicket != "0" ? mStrTicket : mStrBell;

			var mTextData = mCSVTextData [index];
			item ["Image"] = mTextData ["Image"];
			item ["Text"] = mTextData ["Text"].Replace ("$", mStrCoin).Replace ("#", mStrBell).Replace ("%", mStrTicket);
			item ["SE"] = mTextData ["SE"];
			item ["ImageBall"] = mTextData ["ImageBall"];
		});
	}

	public void PlayAnimation ()
	{
		TapNG ();

		AudioManager.instance._StopBGM (fSoundWait);

		var mLoadingView = NGUITools.AddChild (gameObject, "Loading/LoadingView");
		HotelTimeManager.instance.GetNow ((dateTime) => {
			TapOK ();
			NGUITools.Destroy (mLoadingView);
			if (dateTime.HasValue) {

				CheckCondition (dateTime.Value);
				// "tt" with the invariant culture gives "AM" or "PM", which SetupView lowercases
				// into sprite names.
				var mAMorPM = dateTime.Value.ToString ("tt", System.Globalization.CultureInfo.InvariantCulture);
				KatenAnimation (() => {
					AudioManager.instance._PlayBGM (mStr_GachaBGM, "no", 0.5f);
					ShowMainView (mAMorPM);
				});
			} else {
				GameObject.FindWithTag ("SceneManager").GetComponent<MainSceneManager> ().ShowPopupCheckInternet (null);
			}
		}, true);
	}

	public void RefreshGachaView (System.DateTime mCurrentTime)
	{
		KatenAnimation(() => {
			CheckCondition (mCurrentTime);
			var mAMorPM = mCurrentTime.ToString ("tt", System.Globalization.CultureInfo.InvariantCulture);
			ShowMainView (mAMorPM);
		});
	}

	public void ShowMainView (string AMorPM)
	{
		if (mGachaMainView == null) {
			mGachaMainView = NGUITools.AddChild (gameObject, GachaMainViewPrefabsRef);
		}
		mGachaMainView.GetComponent<GachaMainViewController> ().SetupView (AMorPM);
	}

	/// <summary>
	/// The result view reports 0 to go back to the main view, which is redrawn with the new status.
	/// It reports 1 to watch an ad first, and then the view is destroyed only once the ad finishes.
	/// </summary>
	public void ShowResultView ()
	{
		var mResultView = NGUITools.AddChild (gameObject, GachaResultViewPrefabsRef);
		var mscrtip = mResultView.GetComponent<GachaResultViewController> ();
		mscrtip.StartAnimation (GetResultDictionary());
		mscrtip.ResultViewClosed = (index) => {
			if (index == 0) {
				mGachaMainView.GetComponent<GachaMainViewController> ().SetupView ();
				NGUITools.Destroy (mResultView);
			} else if (index == 1) {
				ShowAds (() => {
					NGUITools.Destroy (mResultView);
				});
			}
		};
	}

	/// <summary>
	/// Blocks another ad request until the current ad finishes or fails.
	/// </summary>
	private bool isShowAds;

	public void ShowAds (System.Action OnFinish)
	{
		if (isShowAds == true) {
			return;
		}

		isShowAds = true;
		// This assignment replaces any earlier callback on the shared ads controller. Started
		// moves a Result status to its WatchAds status, and Finished moves WatchAds on to the next
		// spin, so a failed ad after Started leaves the status at WatchAds.
		TelvovoAdsManagerController.Instance.MovieAdsCallBack = (status) => {
			Debug.Log ("--- status : " + status + " ---");

			switch (status) {
			case TelvovoAdsManagerController.MovieAdsStatus.Started:
				{
					var mLastStatus = (GlobalData.GachaStatus)PPManager.instance.GetInt ("Gacha.Status", 0);
					if (mLastStatus == GlobalData.GachaStatus.FirstTimeResult) {
						PPManager.instance.SetInt ("Gacha.Status", (int)GlobalData.GachaStatus.FirstTimeWatchAds, true);
					} else if (mLastStatus == GlobalData.GachaStatus.SecondTimeResult) {
						PPManager.instance.SetInt ("Gacha.Status", (int)GlobalData.GachaStatus.SecondTimeWatchAds, true);
					}
					break;
				}
			case TelvovoAdsManagerController.MovieAdsStatus.Finished:
				{
					setUnityAnalyticsAfterMovie ("HotelMovieAd", SingletonMB<GlobalData>.Instance.strMovieAdLocation, 1);
					var mLastStatus = (GlobalData.GachaStatus)PPManager.instance.GetInt ("Gacha.Status", 0);
					if (mLastStatus == GlobalData.GachaStatus.FirstTimeWatchAds) {
						PPManager.instance.SetInt ("Gacha.Status", (int)GlobalData.GachaStatus.SecondTime, true);
					} else if (mLastStatus == GlobalData.GachaStatus.SecondTimeWatchAds) {
						PPManager.instance.SetInt ("Gacha.Status", (int)GlobalData.GachaStatus.ThirdTime, true);
					}
					// The caller's OnFinish runs before the main view is redrawn with the new
					// status.
					OnFinish();
					mGachaMainView.GetComponent<GachaMainViewController> ().SetupView();
					isShowAds = false;
					break;
				}
			case TelvovoAdsManagerController.MovieAdsStatus.Failed:
				{
					isShowAds = false;
					break;
				}
			}
		};
		TelvovoAdsManagerController.Instance.PlayMovieAds ();
	}

	/// <summary>
	/// E.g. a stored 23:00 yesterday and now 01:00 resets the status, but a stored 13:00 and now
	/// 15:00 on the same day does not. With no stored time, only the status is written.
	/// </summary>
	private void CheckCondition (System.DateTime mCurrentTime)
	{
		if (!PPManager.instance.HasKey ("Gacha.LastTimeGacha")) {
			PPManager.instance.SetInt ("Gacha.Status", (int)GlobalData.GachaStatus.FirstTime, true);
		} else {
			var mLastTimeGacha = System.DateTime.Parse (PPManager.instance.GetString ("Gacha.LastTimeGacha", string.Empty));
			if ( mCurrentTime.Date != mLastTimeGacha.Date || ( mCurrentTime.Hour >= 12 && mLastTimeGacha.Hour < 12 ) ) {
				PPManager.instance.SetInt ("Gacha.Status", (int)GlobalData.GachaStatus.FirstTime, true);
				PPManager.instance.SetString ("Gacha.LastTimeGacha", mCurrentTime.ToString(), true);
			}
		}
	}

	public void PlayAnimationClose ()
	{
		AudioManager.instance._StopBGM (fSoundWait);
		KatenAnimation(() => {
			AudioManager.instance._PlayBGM ("title", "no", 0.5f);
			NGUITools.Destroy (mGachaMainView);
		});
	}

	/// <summary>
	/// Slides oKatenTexture to y -30 over one second and runs OnFinish 0.1 seconds after it
	/// arrives. After 0.5 seconds it plays back over 1.25 seconds, then the tween component is
	/// destroyed.
	/// </summary>
	void KatenAnimation (System.Action OnFinish)
	{
		TapNG ();

		var mTweenPosition = TweenPosition.Begin (oKatenTexture, 1.0f, new Vector3 (0.0f, -30.0f, 0.0f));
		mTweenPosition.AddOnFinished (() => {
			Wait(0.1f, () => {OnFinish();});
			Wait (0.5f, () => {
				mTweenPosition.duration = 1.25f;
				mTweenPosition.PlayReverse ();
				mTweenPosition.AddOnFinished (() => {
					NGUITools.Destroy (mTweenPosition);
					TapOK ();
				});
			});
			// This runs inside the first finish handler, before either Wait fires, so only the
			// handler added for the reverse play runs when that ends.
			mTweenPosition.RemoveAllDelegateOnFinish ();
		});
	}

	/// <summary>
	/// Grants the rolled coins, bells and tickets before moving the status on. ThirdTime becomes
	/// NextTime, and any status other than the three spin states stays unchanged.
	/// </summary>
	public void RandomAndSaveData ()
	{
		var kvPair = WeightedRandom.GetWeightedRandom<int> (mDictionaryPercent);
		mResultIndex = kvPair.Key;
		var mResult = mCsvData [kvPair.Key];

		UpdateCoin (mResult ["CoinValue"]);
		UpdateBell (mResult["BellValue"]);
		UpdateTicket (mResult ["TicketValue"]);

		var mGachaStatus = (GlobalData.GachaStatus)PPManager.instance.GetInt ("Gacha.Status", 0);
		switch (mGachaStatus) {
		case GlobalData.GachaStatus.FirstTime:
			PPManager.instance.SetInt ("Gacha.Status", (int)GlobalData.GachaStatus.FirstTimeResult, true);
			break;
		case GlobalData.GachaStatus.SecondTime:
			PPManager.instance.SetInt ("Gacha.Status", (int)GlobalData.GachaStatus.SecondTimeResult, true);
			break;
		case GlobalData.GachaStatus.ThirdTime:
			PPManager.instance.SetInt ("Gacha.Status", (int)GlobalData.GachaStatus.NextTime, true);
			break;
		default:
			break;
		}
		Debug.Log ("GlobalData.GachaStatus = " + (GlobalData.GachaStatus)PPManager.instance.GetInt ("Gacha.Status", 0) + " -- LastTimeGacha = " + PPManager.instance.GetString ("Gacha.LastTimeGacha", string.Empty));
	}

	public Dictionary<string, string> GetResultDictionary ()
	{
		return mCsvData [mResultIndex];
	}

	public void UpdateCoin (string value)
	{
		int mCoinValue;
		if (value != "0" && int.TryParse (value, out mCoinValue))
		{
		// 獲得したコインを保存
		AppManager.instance.GC_CoinManager.CoinUpdate (mCoinValue);
		}
	}

	public void UpdateTicket (string value)
	{
		int mTicketValue;
		if (value != "0" && int.TryParse (value, out mTicketValue))
		{
		AppManager.instance.GC_TicketManager.AddStockTicket (mTicketValue);
		}
	}

	/// <summary>
	/// Keeps a running total under "MyRoom_HaveItemNo"; as in UpdateCoin and UpdateTicket, "0" and
	/// non-numeric values are skipped.
	/// </summary>
	public void UpdateBell (string value)
	{
		int mBellValue;
		if (value != "0" && int.TryParse (value, out mBellValue))
		{
		int mCurrentBell = PPManager.instance.GetInt ("MyRoom_HaveItemNo", 0);
		mCurrentBell += mBellValue;
		PPManager.instance.SetInt ("MyRoom_HaveItemNo", mCurrentBell, true);
		}
	}
}
