using UnityEngine;
using Xunit;
using UnityEngine.SceneManagement;
using static EndingsGalleryScenes;
public class TmpEG : World
{
	[Fact]
	public void Dbg()
	{
		var ntp = Servers.NtpServer.Start();
		NtpTimeManager.NtpPort = ntp.Port;
		TitleHomeScenes.Register();
		ShopBonusScenes.Register();
		RegisterEndingsGallery();
		string a = PlayerPrefs.GetString("Gallery.Profile");
		AppManager.instance.SaveProfileData(string.Empty, "2_3", '1');
		string b = PlayerPrefs.GetString("Gallery.Profile");
		SceneManager.LoadNow("Gallery");
		Player.Run(0.1f);
		string c = PlayerPrefs.GetString("Gallery.Profile");
		System.IO.File.WriteAllText("/tmp/eg-dbg.txt", a + "|" + b + "|" + c + "\n" + string.Join("\n", Exceptions()));
		ntp.Dispose();
	}
}
