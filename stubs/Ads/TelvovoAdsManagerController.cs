// Stand-in for the ad network's client (TelvovoAdsManagerController): it fetches and loads no ad,
// and a rewarded movie shows nothing but a printed line and reports Started, then Finished (Failed when offline).
// It records what it was asked for tests to read.
using System;
using UnityEngine;

public class TelvovoAdsManagerController : MonoBehaviour
{
	public enum MovieAdsStatus { Started, Finished, Failed }

	static TelvovoAdsManagerController instance;

	/// <summary>The client; made on first use when no object carries it.</summary>
	public static TelvovoAdsManagerController Instance
	{
		get
		{
			if (instance == null) instance = FindObjectOfType<TelvovoAdsManagerController>();
			if (instance == null) instance = new GameObject("TelvovoAdsManagerController").AddComponent<TelvovoAdsManagerController>();
			return instance;
		}
	}

	/// <summary>Told how each movie goes.</summary>
	public Action<MovieAdsStatus> MovieAdsCallBack;

	public int Fetches { get; private set; }
	public int Loads { get; private set; }
	public int MoviesPlayed { get; private set; }

	void Awake()
	{
		if (instance != null && instance != this)
		{
			Destroy(gameObject);
			return;
		}
		instance = this;
		DontDestroyOnLoad(gameObject);
	}

	public void FetchData() => Fetches++;
	public void ForceLoadAd() => Loads++;

	public void PlayMovieAds()
	{
		if (Application.internetReachability == NetworkReachability.NotReachable)
		{
			MovieAdsCallBack?.Invoke(MovieAdsStatus.Failed);
			return;
		}
		MoviesPlayed++;
		Console.WriteLine("[phone] video ad shown");
		MovieAdsCallBack?.Invoke(MovieAdsStatus.Started);
		MovieAdsCallBack?.Invoke(MovieAdsStatus.Finished);
	}
}
