// Stand-in for the phone's native share sheet (the plugin SocialManager shares through): it shows
// nothing but a printed line of what it offers, records what was offered, and reports the share as done.
using System;
using System.Collections.Generic;

public static class ShareSheet
{
	public sealed class Share
	{
		public string text;
		public string image;
		public string url;
	}

	/// <summary>Everything offered for sharing, in order.</summary>
	public static readonly List<Share> Shared = new List<Share>();

	/// <summary>Offers a text, an image (file name or null) and an address; onClosed is told whether it was shared.</summary>
	public static void Show(string text, string image, string url, Action<bool> onClosed)
	{
		Shared.Add(new Share { text = text, image = image, url = url });
		Console.WriteLine("[phone] share sheet offers: " + text + (image != null ? ", image " + image : "") + (url != null ? ", " + url : ""));
		onClosed?.Invoke(true);
	}
}
