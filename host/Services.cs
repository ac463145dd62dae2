/*
 * The outside services the start brings up on this machine and points the game at: the time
 * server (NtpTimeManager.NtpHost/NtpPort) and the data server (AbdlManager.AssetBundleURL), which
 * serves the asset bundles AbdlManager downloads (SceneTable.BundleNames) from a folder written
 * at the start. The art is absent, so each bundle is built empty: with ResourcesLoad on, the game
 * takes its assets from Resources and downloads the bundles only to know they are there.
 */
using System;
using System.IO;
using Servers;
using UnityEngine;

public sealed class Services : IDisposable
{
	public NtpServer Time { get; private set; }
	public FileServer Data { get; private set; }

	/// <summary>Writes the bundles into the folder, starts both servers and points the game's settings at them.</summary>
	public static Services Start(string dataFolder)
	{
		string platform = Path.Combine(dataFolder, "Android");
		foreach (string name in SceneTable.BundleNames)
			AssetBundle.Build(platform, name, new string[0]);

		var services = new Services { Time = NtpServer.Start(), Data = FileServer.Start(dataFolder) };
		NtpTimeManager.NtpHost = services.Time.Host;
		NtpTimeManager.NtpPort = services.Time.Port;
		AbdlManager.AssetBundleURL = services.Data.Url;
		return services;
	}

	public void Dispose()
	{
		Time?.Stop();
		Data?.Stop();
	}
}
