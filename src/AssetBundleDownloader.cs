using UnityEngine;
using UnityEngine.Networking;
using System.Collections;
using System.Collections.Generic;
using System;

/// <summary>
/// Here is a simple sample of downloading asset bundles and loading them.
/// </summary>
public class AssetBundleDownloader : MonoBehaviour
{
	public delegate void OnDownloadProgressUpdate (float progress, int fileIndex, bool isComplete, string error);
	public delegate void OnLoadComplete (bool isSuccess, string error);
	public delegate void OnDownloadMainfest (bool isComplete, string error);
	public delegate void OnAsyncLoadAssetComplete (UnityEngine.Object asset, bool isSuccess);

	/// <summary>
	/// It indicates whether it was initialized.
	/// </summary>
	private bool initialized = false; 
	/// <summary>
	/// The dictionary of  Asset bundle loaded. It will save Asset to key of bundle name.
	/// </summary>
	private Dictionary<string, AssetBundle> bundleDic; // sample: "dog_prefab.unity3d" , data

	/// <summary>
	/// The CRC dictionary. It will save bundle name and CRC to compare latest crc.  
	/// </summary>
	private Dictionary<string, uint> mCRCDict;

	/// <summary>
	/// The download file index.
	/// </summary>
	private int fileIndex;
	/// <summary>
	/// The base URL. It depends on which platform.
	/// </summary>
	private string baseURL = string.Empty; 
	/// <summary>
	/// The ver. It only has effect on is project in editor.
	/// </summary>
	private uint ver = 1;

	/// <summary>
	/// Set the URL of AssetBundle download directory. It depends on which platform.
	/// </summary>
	/// <value>The asset bundle directory UR.</value>
	private string AssetBundleDirectoryURL {
		get { return baseURL; }
		set { baseURL = Combine (value, "Android"); }
	}

	/// <summary>
	/// Initialize the specified assetBundleDirectoryURL and version.
	/// </summary>
	/// <param name="assetBundleDirectoryURL">Asset bundle directory URL. It URL of AssetBundle directory.</param>
	/// <param name="version">Version. Default is 1. It only has effect on is project in editor.</param>
	public void Initialize (string assetBundleDirectoryURL, uint version = 1)
	{
		if (initialized) {
			Debug.Log ("Has initialized.");
			return;
		}

		initialized = true;
		AssetBundleDirectoryURL = assetBundleDirectoryURL;
		ver = version;

#if UNITY_EDITOR
		Debug.Log (Application.persistentDataPath);
#endif
		Debug.Log (AssetBundleDirectoryURL);
		if (bundleDic == null) {
			bundleDic = new Dictionary<string, AssetBundle> ();
		}

		if (mCRCDict == null) {
			mCRCDict = new Dictionary<string, uint> ();
		}
	}
	/// <summary>
	/// Downloads the asset bundle.
	/// if file do not exist. It will go to get it by assetBundleUrl
	/// </summary>
	/// <param name="assetBundleNames">Asset bundle name array.</param>
	public void DownloadAssetBundle (string[] assetBundleNames, OnDownloadProgressUpdate update)
	{
		if (!initialized) {
			return;
		}
		StartCoroutine (Download (assetBundleNames, update));
	}

	/// <summary>
	/// Downloads the asset bundle.
	/// if file do not exist. It will go to get it by assetBundleUrl
	/// </summary>
	/// <param name="assetBundle">Asset bundle.</param>
	public void DownloadAssetBundle (string assetBundleName, OnDownloadProgressUpdate update)
	{
		DownloadAssetBundle (new string[]{ assetBundleName }, update);
	}

	/// <summary>
	/// Loads the asset bundle by multi AssetBundleNames. it only more than 2. 
	/// </summary>
	/// <param name="assetBundleNames">Asset bundle names.</param>
	public void LoadAssetBundle (string[] assetBundleNames, OnLoadComplete cb)
	{
		if (!initialized) {
			return;
		}

		List<string> uriList = new List<string> ();
		// concat url
		foreach (string bundleName in assetBundleNames) {
			string assetBundleUri = Combine (baseURL, bundleName);
			uriList.Add (assetBundleUri);
		}
		StartCoroutine (Load (uriList, assetBundleNames, cb));
	}

	/// <summary>
	/// Loads the asset bundle by assetBundle name.
	/// </summary>
	/// <param name="assetBundleName">Asset bundle name.</param>
	public void LoadAssetBundle (string  assetBundleName, OnLoadComplete cb)
	{
		LoadAssetBundle (new string[]{ assetBundleName }, cb);
	}
	/// <summary>
	/// Gets the asset. 
	/// bundleName = "prefabs.unity3d"
	/// assetName = "TestPrefab" in prefabs.unity3d
	/// </summary>
	/// <returns>The asset.</returns>
	/// <param name="bundleName">Bundle name.如果清單有包含該檔案，我們才去設定該資料</param>
	/// <param name="assetName">Asset name.</param>
	/// <typeparam name="T">The 1st type parameter.</typeparam>
	public T GetAsset<T> (string bundleName, string assetName) where T : UnityEngine.Object
	{
		if (!initialized) {
			return null;
		}

		if (bundleDic == null) {
			Debug.LogError ("Could not load " + assetName + ". because " + bundleName + " has not loaded.");
			return null;
		}

		foreach (string assetName2 in GetAllAssetBundleName()) {
			if (bundleName == assetName2) {
				AssetBundle bundle = bundleDic [bundleName];
				return (bundle.LoadAsset<T> (assetName));
			}
		}

		Debug.LogError ("Could not load " + assetName + ". because " + bundleName + " has not loaded.");
		return null;
	}

	/// <summary>
	/// Gets the asset Async.
	/// bundleName = "prefabs.unity3d"
	/// assetName = "TestPrefab" in prefabs.unity3d
	/// </summary>
	/// <returns>The asset async.</returns>
	/// <param name="bundleName">Bundle name.</param>
	/// <param name="assetName">Asset name.</param>
	public void GetAssetAsync (string bundleName, string assetName, OnAsyncLoadAssetComplete cb)
	{
		if (!initialized) {
			return;
		}

		if (bundleDic == null) {
			Debug.LogError ("It has not been initialized. Please be call Initialize() in advance.");
			cb (null, false);
		} else {
			foreach (string assetName2 in GetAllAssetBundleName()) {
				if (bundleName == assetName2) {
					StartCoroutine (AsyncLoadAsset (bundleName, assetName, cb));
					return;
				}
			}
		}
		cb (null, false);
		return;
	}

	public string[] GetAllAssetBundleName()
	{
		if (!initialized) {
			return null;
		}

		if (bundleDic == null) {
			Debug.LogError ("It has not been initialized. Please be call Initialize() in advance.");
			return null;
		}

		List<string> bundleNameList = new List<string>();

		foreach (var kvp in bundleDic) {
			bundleNameList.Add (kvp.Key);
		}

		return bundleNameList.ToArray();
	}

	/// <summary>
	/// Contains the specified bundleName and assetName. 
	/// </summary>
	/// <returns><c>true</c>, if contains was asseted, <c>false</c> otherwise.</returns>
	/// <param name="bundleName">Bundle name.</param>
	/// <param name="assetName">Asset name.</param>
	public bool Contains (string bundleName, string assetName)
	{
		if (!initialized) {
			return false;
		}

		if (bundleDic == null) {
			Debug.LogError ("Could not load " + assetName + ". because " + bundleName + " has not loaded.");
			return false;
		}

		foreach (string assetName2 in GetAllAssetBundleName()) {
			if (bundleName == assetName2) {
				AssetBundle bundle = bundleDic [bundleName];
				return bundle.Contains (assetName);
			}
		}

		Debug.LogError ("Could not load " + assetName + ". because " + bundleName + " has not loaded.");
		return false;
	}

	/// <summary>
	/// Unload all ab in bundleDic and clear it.
	/// </summary>
	public void Unload ()
	{
		if (!initialized) {
			return;
		}

		foreach (KeyValuePair<string, AssetBundle> item in bundleDic) {
			item.Value.Unload (false);
		}

		if (bundleDic != null) {
			bundleDic.Clear ();
		}

		if (mCRCDict != null) {
			mCRCDict.Clear ();
		}
	}

	/// <summary>
	/// Unload the specified bundleName.
	/// </summary>
	/// <param name="bundleName">Bundle name.</param>
	public void Unload (string bundleName)
	{
		if (!initialized) {
			return;
		}

		bundleDic [bundleName].Unload (false);
		bundleDic.Remove (bundleName);
		mCRCDict.Remove (bundleName);
	}

	/// <summary>
	/// Loads asset bundle.
	/// </summary>
	/// <returns>The asset bundle.</returns>
	/// <param name="uriList">URI list.</param>
	IEnumerator Load (List<string> urlList, string[] assetBundleNames, OnLoadComplete cb)
	{
		while (!Caching.ready) {
			yield return null;
		}

		int index = 0;
		int arrayLen = urlList.Count;
		do {
			if (!bundleDic.ContainsKey (assetBundleNames [index])) {
				UnityWebRequest www = UnityWebRequest.GetAssetBundle (urlList [index]); // 非同期でwwwを取得する
				yield return www.Send ();
				if(www.error != null){
					cb (false, www.error);
					www.Dispose ();
					throw new System.Exception ("error : " + www.error);
				}

				AssetBundle bundle = DownloadHandlerAssetBundle.GetContent (www);
				bundleDic.Add (assetBundleNames[index], bundle);
				www.Dispose ();
			}

		} while(++index < arrayLen);

		cb (true,null);
	}

	/// <summary>
	/// Increase the bundleDic and download AssetBundle from assetBundleUrl.
	/// </summary>
	/// <returns>The asset bundle.</returns>
	/// <param name="assetBundleNames">Asset bundle names.</param>
	IEnumerator Download (string[] assetBundleNames, OnDownloadProgressUpdate update)
	{
		while (! Caching.ready) {
			yield return null;
		}

		fileIndex = 0;

		do {
			string bundleName = assetBundleNames [fileIndex];
			string url = Combine(baseURL, bundleName);

			//Check for BundleName.manifest , it is make crc have changed.
			//If crc have changed , it will upate asset bundle.
			uint latestCRC = 0;
			if (mCRCDict.ContainsKey (bundleName)) {
				latestCRC = mCRCDict [bundleName];

			}else{
				string manifestURL = url + ".manifest";
				url = url + ((url.Contains ("?") ? "&" : "?") + "t=" + DateTime.Now.ToString("yyyyMMddHHmmss"));
				manifestURL = manifestURL + ((manifestURL.Contains ("?") ? "&" : "?") + "t=" + DateTime.Now.ToString("yyyyMMddHHmmss"));

				UnityWebRequest wwwManifest = UnityWebRequest.Get (manifestURL); // 非同期でwwwを取得する
				yield return wwwManifest.Send ();

				if (string.IsNullOrEmpty (wwwManifest.error)) {
					string[] data = wwwManifest.downloadHandler.text.Split (new string[]{ "CRC: " }, StringSplitOptions.None);
					latestCRC = uint.Parse (data [1].Split (new string[]{ "\n" }, StringSplitOptions.None) [0]);

				} else { //Can't find manifest in server.(Not upload mainfest data)
					Debug.Log (bundleName + ".manifest has not found.");
				}
				wwwManifest.Dispose ();
			}

			// Check CRC and PlayerPrefs. If it different or not have, It will recreate Cache. 
			string crcKey = "crc_assetbundleversioncache_" + bundleName;
			if (PlayerPrefs.HasKey (crcKey)) {

				string currentCRCStr = PlayerPrefs.GetString (crcKey);
				if (currentCRCStr != latestCRC.ToString ()) {
					PlayerPrefs.SetString (crcKey, latestCRC.ToString ());
					Caching.ClearAllCachedVersions (bundleName);
				}
				Debug.Log (bundleName + ".manifest \nLatest CRC : " + latestCRC + "  Current CRC: " + currentCRCStr);
			} else {

				PlayerPrefs.SetString (crcKey, latestCRC.ToString ());
			}

			latestCRC = 0;

			if (bundleDic.ContainsKey (bundleName)) {
				if (bundleDic [bundleName] != null) {
					bundleDic [bundleName].Unload (false);
				}
				bundleDic.Remove (bundleName);
			}

			using (UnityWebRequest www = UnityWebRequest.GetAssetBundle (url, ver, latestCRC)) { // 非同期でwwwを取得する
				Debug.Log ("--- Start Download : " + url + " ---");
				www.Send ();
				while (!www.isDone) {
					float progress = 0.0f;
					if (www.downloadProgress > 0) {
						progress = www.downloadProgress;
					}
					update (progress, fileIndex, false, www.error);
					yield return new WaitForEndOfFrame ();
				}

				if (!string.IsNullOrEmpty (www.error)) {
					update (0, fileIndex, false, www.error);
					var error = www.error;
					Debug.Log (www.error);

					www.Dispose ();
					throw new System.Exception ("WWW download had an error:" + error); // AssetBundle is null.
				}

				AssetBundle bundle = DownloadHandlerAssetBundle.GetContent (www);
				bundleDic [bundleName] = bundle; // 再試行では前回取れたものも取り直す
				www.Dispose ();
			}
		} while(++fileIndex < assetBundleNames.Length);

		update (1.0f, fileIndex, true, null);
	}

	/// <summary>
	/// Checks the is must download.
	/// </summary>
	/// <returns><c>true</c>, if is must download, <c>false</c> otherwise.</returns>
	public bool CheckIsMustDownload ()
	{
		
		foreach (var cd in mCRCDict) { 
			string crcKey = "crc_assetbundleversioncache_" + cd.Key;
			if (PlayerPrefs.HasKey (crcKey)) {
				string url = Combine (baseURL, cd.Key);
				string currentCRCStr = PlayerPrefs.GetString (crcKey);

				if(uint.Parse(currentCRCStr) != cd.Value) {
					Debug.Log ("--- bundle : " + crcKey + " diff ---");
					return true;
				}
			}else{
				Debug.Log ("--- Not have key : " + crcKey + " ---");
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Gets the mainfest.
	/// </summary>
	/// <param name="assetBundleNames">Asset bundle names.</param>
	/// <param name="cb">Cb.</param>
	public void GetMainfest(string[] assetBundleNames, OnDownloadMainfest update)
	{
		if (!initialized) {
			return;
		}

		StartCoroutine (_GetMainfest(assetBundleNames, update));
	}

	// Parese mainfest.
	IEnumerator _GetMainfest(string[] assetBundleNames, OnDownloadMainfest update)
	{
		while (!Caching.ready) {
			yield return null;
		}

		mCRCDict.Clear ();
		fileIndex = 0;

		do{
			string bundleName = assetBundleNames [fileIndex];
			string url = Combine(baseURL, bundleName); // data.unity3d
			string manifestURL = url + ".manifest"; // data.unity3d.manifest
			url += ((url.Contains ("?") ? "&" : "?") + "t=" + DateTime.Now.ToString("yyyyMMddHHmmss"));
			manifestURL += ((manifestURL.Contains ("?") ? "&" : "?") + "t=" + DateTime.Now.ToString("yyyyMMddHHmmss"));

			UnityWebRequest wwwManifest = UnityWebRequest.Get (manifestURL); // 非同期でwwwを取得する

			wwwManifest.timeout = 500;
			yield return wwwManifest.Send ();

			if (string.IsNullOrEmpty (wwwManifest.error)) { // error is empty are successful
				string[] data = wwwManifest.downloadHandler.text.Split (new string[]{ "CRC: " }, StringSplitOptions.None);
			        uint latestCRC = uint.Parse(data[1].Split(new string[] { "\n" }, StringSplitOptions.None) [0]);
				Debug.Log ("--- bundleName : " + bundleName + " --- latestCRC : " + latestCRC);
				mCRCDict.Add (bundleName, latestCRC);
			} else { // error is not empty, it will skip.
				var error = wwwManifest.error;
				Debug.Log (error);
				update (false, error);

				wwwManifest.Dispose ();
				throw new System.Exception ("WWW download had an error:" + error); // AssetBundle is null.
			}

			wwwManifest.Dispose ();

		}while(++fileIndex < assetBundleNames.Length);

		update (true, null); // created mCRCDict successfully
	}

	// Asynchronously load asset from bundleDic
	IEnumerator AsyncLoadAsset(string bundleName, string assetName, OnAsyncLoadAssetComplete cb)
	{
		AssetBundle bundle = bundleDic [bundleName];
		AssetBundleRequest request = bundle.LoadAssetAsync(assetName);
		yield return request;
		cb (request.asset, true);
	}

	// Combines the two uris into one.
	private string Combine(string uri1, string uri2)
	{
		uri1 = uri1.TrimEnd(new char[]{ '/' });
		uri2 = uri2.TrimStart(new char[]{ '/' });
		return string.Format("{0}/{1}", uri1, uri2);
	}

}
