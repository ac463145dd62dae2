// Test helper: a fresh stand-in player for each test (no objects, no scenes, saved data in memory).
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

public abstract class World : IDisposable
{
	protected World()
	{
		Player.Reset();
		SceneManager.Reset();
		Resources.ClearPrefabs();
		PlayerPrefs.FilePath = null;
		PlayerPrefs.DeleteAll();
		Debug.Logs.Clear();
		Debug.unityLogger.logEnabled = true;
		Application.OpenedURLs.Clear();
		Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		UnityEngine.Random.InitState(1);
	}

	/// <summary>The exceptions logged so far, for a test to assert there are none.</summary>
	protected static string[] Exceptions() => Debug.Logs.Where(l => l.type == LogType.Exception).Select(l => l.message).ToArray();

	public virtual void Dispose() => Player.Reset();
}
