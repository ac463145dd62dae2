/*
 * The start: does the Unity player's part and no more. It points the stand-in engine at the data
 * beside the program, the saved-data file, the bundle cache beside it (FILE.cache), the local time
 * server and the local data server, builds scene 0 from the scene table and runs frames at the
 * player's pace, printing what the game logs and each scene it loads. Lines on standard input
 * (show, tap <object path>: see Commands.cs) run between two frames; "--seconds N" stops after N
 * seconds of game time.
 *
 *   dotnet run --project host -- [--seconds N] [--prefs FILE]
 */
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Threading;
using UnityEngine;
using UnityEngine.SceneManagement;
using Debug = UnityEngine.Debug;

public static class Program
{
	const float FrameTime = 1f / 30f;

	public static int Main(string[] args)
	{
		float seconds = -1f;
		string prefs = "PlayerPrefs.txt";
		for (int i = 0; i < args.Length; i++)
		{
			if (args[i] == "--seconds" && i + 1 < args.Length) seconds = float.Parse(args[++i], CultureInfo.InvariantCulture);
			else if (args[i] == "--prefs" && i + 1 < args.Length) prefs = args[++i];
			else
			{
				Console.Error.WriteLine("usage: Host [--seconds N] [--prefs FILE]");
				return 2;
			}
		}

		Resources.Folder = Path.Combine(AppContext.BaseDirectory, "Resources");
		PlayerPrefs.FilePath = Path.GetFullPath(prefs);
		// The downloaded bundles stay between starts, as on the phone: in a folder beside the saved data.
		Caching.Folder = PlayerPrefs.FilePath + ".cache";
		Console.WriteLine("saved data: " + PlayerPrefs.FilePath + ", bundle cache: " + Caching.Folder);

		using (Services services = Services.Start(Path.Combine(AppContext.BaseDirectory, "DataServer")))
		{
			Console.WriteLine("time server: " + NtpTimeManager.NtpHost + ":" + NtpTimeManager.NtpPort + ", data server: " + AbdlManager.AssetBundleURL);

			Debug.OnLog += (type, message) => Console.WriteLine("[" + type + "] " + message);
			SceneManager.sceneLoaded += scene => Console.WriteLine("== scene " + scene.buildIndex + ": " + scene.name + " (t=" + Time.time.ToString("0.00", CultureInfo.InvariantCulture) + ")");
			SceneTable.Register();

			var lines = new ConcurrentQueue<string>();
			var reader = new Thread(() =>
			{
				string line;
				while ((line = Console.In.ReadLine()) != null) lines.Enqueue(line);
			}) { IsBackground = true, Name = "stdin" };
			reader.Start();

			SceneManager.LoadNow(0);
			var clock = Stopwatch.StartNew();
			while (seconds < 0f || Time.time < seconds - FrameTime / 2f)
			{
				while (lines.TryDequeue(out string line)) Command(line.Trim());
				// In the background the app runs no frame, and its time stands still.
				if (Commands.Paused)
				{
					clock.Stop();
					Thread.Sleep(TimeSpan.FromSeconds(FrameTime));
					continue;
				}
				clock.Start();
				Player.Step(FrameTime);
				if (Application.QuitRequested)
				{
					Console.WriteLine("== the game quit (t=" + Time.time.ToString("0.00", CultureInfo.InvariantCulture) + ")");
					break;
				}
				// The player's pace: a frame a thirtieth of a second, so a person can tap what is shown.
				double ahead = Time.realtimeSinceStartup - clock.Elapsed.TotalSeconds;
				if (ahead > 0) Thread.Sleep(TimeSpan.FromSeconds(ahead));
			}
		}
		return 0;
	}

	/// <summary>One line of standard input, run by Commands.</summary>
	static void Command(string line)
	{
		string said = Commands.Run(line);
		if (said.Length > 0) Console.WriteLine(said);
	}
}
