// Test helper: a fresh stand-in player for each test (no objects, no scenes, saved data in memory).
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

// The stand-in engine is one static world: tests run one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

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
		GlobalData.stSessionTicketPayDate = string.Empty;
		Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		UnityEngine.Random.InitState(1);
	}

	/// <summary>The exceptions logged so far, for a test to assert there are none.</summary>
	protected static string[] Exceptions() => Debug.Logs.Where(l => l.type == LogType.Exception).Select(l => l.message).ToArray();

	/// <summary>Runs frames until the condition holds (false after the simulated seconds), sleeping a
	/// moment between frames so that an answer coming over the network in real time (the local time
	/// server's) arrives within the frames it would at the player's pace.</summary>
	protected static bool WaitWithServer(Func<bool> condition, float seconds = 10f)
	{
		float end = Time.time + seconds;
		while (!condition())
		{
			if (Time.time >= end) return false;
			Player.Step();
			System.Threading.Thread.Sleep(1);
		}
		return true;
	}

	/// <summary>Runs frames until Home has lowered its HomeRayBlock (its opening played and the day checked), as a
	/// player waits before tapping there.</summary>
	protected static void WaitForHome() =>
		Xunit.Assert.True(WaitWithServer(() => GameObject.Find("UI Root/MiddleObj/HomeRayBlock") == null), "Home took no tap");

	Servers.NtpServer timeServer;

	/// <summary>Starts the local time server for this test and points NtpTimeManager at it; it stops when the test ends.</summary>
	protected Servers.NtpServer StartTimeServer()
	{
		timeServer = Servers.NtpServer.Start();
		NtpTimeManager.NtpHost = timeServer.Host;
		NtpTimeManager.NtpPort = timeServer.Port;
		return timeServer;
	}

	public virtual void Dispose()
	{
		Player.Reset();
		timeServer?.Stop();
	}
}
