// The start: the boot through the host's own scene table, from a new save (InitApp leaving for the title by its own
// SM_InitApp) to the opening.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class BootTests : World
{
	/// <summary>
	/// Gives each test instance a temp folder of its own, which is handed to Services.Start and
	/// deleted with its contents after the base Dispose.
	/// </summary>
	readonly string folder = Path.Combine(Path.GetTempPath(), "boot-" + Guid.NewGuid().ToString("N"));

	public override void Dispose()
	{
		base.Dispose();
		if (Directory.Exists(folder)) Directory.Delete(folder, true);
	}

	/// <summary>
	/// Fails, naming the path, when UICamera.Tap returns false.
	/// </summary>
	static void Tap(string path) => Assert.True(UICamera.Tap(GameObject.Find(path)), path);

	[Fact]
	public void ANewSaveBootsToTheTitleWithTheFirstRunSaveAndItsStartButtonGoesToTheOpening()
	{
		using (Services.Start(folder))
		{
			SceneTable.Register();
			SceneManager.LoadNow(0);
			// Allows up to 10 seconds for the boot to reach Title, then 2 more seconds of frames
			// before the first-run save values are read.
			Assert.True(WaitWithServer(() => SceneManager.GetActiveScene().name == "Title", 10f));
			Player.Run(2f);

			Assert.Equal(new[] { "InitScene", "InitApp", "Load", "Title" }, SceneManager.History.Take(4));
			Assert.Equal("1_0", PlayerPrefs.GetString("Playing.NextCsvName"));
			Assert.Equal("100000", PlayerPrefs.GetString("Stage01_Comp"));
			Assert.Equal("10000000", PlayerPrefs.GetString("Stage.OpenChapter"));
			Assert.Equal(1f, PlayerPrefs.GetFloat("Setting.BGMVolume"));

			Tap("UI Root/MiddleObj/btn_Start");
			// These two waits go unchecked, so a timeout only shows up in the Tap that follows,
			// which asserts; the first waits for the popup's base view to reach full scale.
			WaitWithServer(() => GameObject.Find("UI Root/MiddleObj/GameLoading/PopUp_AssetBundle/BaseView")?.transform.localScale == Vector3.one, 10f);
			Tap("UI Root/MiddleObj/GameLoading/PopUp_AssetBundle/BaseView/Btn_Download");
			WaitWithServer(() => GameObject.Find("UI Root/MiddleObj/GameLoading/PopUp_AssetBundle/ResultView/Btn_PlayGame") != null, 10f);
			Player.Run(1f);
			Tap("UI Root/MiddleObj/GameLoading/PopUp_AssetBundle/ResultView/Btn_PlayGame");
			Assert.True(WaitWithServer(() => SceneManager.GetActiveScene().name == "OP", 10f));
			Assert.Empty(Exceptions());
		}
	}
}
