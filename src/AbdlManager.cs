/*
 * Keeps one loader alive across scenes to fetch textures, prefabs, NGUI atlases and audio clips.
 * Each Load_ method returns null for an empty bundle name or path. When ResourcesLoad is set, it
 * reads from Resources under LocalDataPath with the full path. Otherwise it cuts the path down to
 * its last segment and asks the inherited GetAsset for that name in the given bundle. Start passes
 * AssetBundleURL to the inherited Initialize.
 */
using UnityEngine;
using System;


public class AbdlManager : AssetBundleDownloader {
	private static AbdlManager instance = null;

    [Header("[UI Contents]")]
    public bool LocalDataLoad = false;
    public bool ResourcesLoad = false;
	public static string AssetBundleURL = "http://127.0.0.1/";//Ab 다운로드 URL（設定：起動時・テストはローカルのデータサーバーに向ける）
	private string LocalDataPath = "AssetBundle/AssetBundleResources/";
	
	public string[] bundleNames; //다운로드한 에셋번들 이름

    [HideInInspector] public bool AssetBundleLoaded = false; //다운로드한 에셋번들로드

	
	
	public static AbdlManager Instance 
	{
		get {
			return instance;
		}
	}
	
	void Awake()
	{
		// A second copy, such as one placed in a later scene, destroys itself so that Instance
		// keeps pointing at the first.
		if( instance != null ) 
		{
			Destroy( gameObject );
			return;
		}
		
		DontDestroyOnLoad( gameObject );
		instance = this;
    }

	void Start()
	{
        // LocalDataLoad is always reset here, whatever the Inspector set.
        LocalDataLoad = false;

        Initialize(AssetBundleURL, 1);
    }

	public void AssetBundleALLCleanCache()
	{
		// ダウンロード時に保存した CRC を消し、キャッシュも空にする（次回起動でダウンロードし直す）
		if (bundleNames != null)
		{
			foreach (string bundleName in bundleNames)
			{
				PlayerPrefs.DeleteKey("crc_assetbundleversioncache_" + bundleName);
			}
		}
		PlayerPrefs.Save();
		Caching.ClearCache();
    }

	string GetfileName( string filePath )
	{
		// For example, "Archive/Archive-3" splits on '/' into two parts and returns "Archive-3",
		// and a path without '/' comes back unchanged.
		string[] temp = filePath.Split("/"[0]);
		return temp[temp.Length-1];
	}

	public Texture Load_Texture(string mAssetbundleName, string mFilePath )
	{
		if (string.IsNullOrEmpty (mAssetbundleName) == true || string.IsNullOrEmpty (mFilePath) == true) 
		{
			return null;
		}

		if( ResourcesLoad == true )
		{
			return Resources.Load<Texture> (LocalDataPath + mFilePath);
		}

		mFilePath = GetfileName (mFilePath);
		return GetAsset<Texture>(mAssetbundleName, mFilePath);
	}
	public GameObject Load_Bg(string mAssetbundleName, string mFilePath )
	{
		if (string.IsNullOrEmpty (mAssetbundleName) == true || string.IsNullOrEmpty (mFilePath) == true) 
		{
			return null;
		}

		if( ResourcesLoad == true )
		{
			return Resources.Load<GameObject> (LocalDataPath + mFilePath);
		}

		mFilePath = GetfileName (mFilePath);
		return GetAsset<GameObject>(mAssetbundleName, mFilePath);
	}
	public UIAtlas Load_UIAtlas(string mAssetbundleName, string mFilePath )
	{
		if (string.IsNullOrEmpty (mAssetbundleName) == true || string.IsNullOrEmpty (mFilePath) == true) 
		{
			return null;
		}

		if( ResourcesLoad == true )
		{
			return Resources.Load<UIAtlas> (LocalDataPath + mFilePath);
		}

		mFilePath = GetfileName (mFilePath);
		// Atlases are stored as GameObjects, so the atlas is taken from the prefab's UIAtlas
		// component.
		return GetAsset<GameObject>(mAssetbundleName, mFilePath).GetComponent<UIAtlas>();
	}
	public AudioClip Load_AudioClip(string mAssetbundleName, string mFilePath)
	{
		if (string.IsNullOrEmpty (mAssetbundleName) == true || string.IsNullOrEmpty (mFilePath) == true) 
		{
			return null;
		}

		if( ResourcesLoad == true )
		{
			return Resources.Load<AudioClip> (LocalDataPath + mFilePath);
		}

		mFilePath = GetfileName (mFilePath);
		return GetAsset<AudioClip>(mAssetbundleName, mFilePath);
	}
	public GameObject Load_GameObject(string mAssetbundleName, string mFilePath)
	{
		if (string.IsNullOrEmpty (mAssetbundleName) == true || string.IsNullOrEmpty (mFilePath) == true) 
		{
			return null;
		}

		if( ResourcesLoad == true )
		{
			return Resources.Load<GameObject> (LocalDataPath +  mFilePath);
		}

		mFilePath = GetfileName (mFilePath);
		return GetAsset<GameObject>(mAssetbundleName, mFilePath);
	}
}
