// Test helper for the story jobs: the start's story scenes (ChapterTitle, Game, LoadForGame,
// StageSelect, Mission, GameOver/GameOver2: host/StoryScenes.cs, host/Story.cs) and prefabs, with
// OP, Home, MyRoom and Title as bare scenes to arrive at, over the app objects
// EndingsGalleryScenes.App makes.
using UnityEngine.SceneManagement;
using static Build;

public static class StoryScenes
{
	/// <summary>Registers the start's prefabs and the scenes the story passes through (after
	/// EndingsGalleryScenes.App, which makes the app objects and the Load scene).</summary>
	public static void Register()
	{
		Prefabs.Register();
		EndingsGalleryScene.Register();
		foreach (string name in new[] { "OP", "Home", "MyRoom", "Title" })
			SceneManager.Register(name, () => SceneUI());
		foreach (string name in new[] { "ChapterTitle", "Game", "LoadForGame", "StageSelect", "Mission", "GameOver", "GameOver2" })
			SceneManager.Register(name, SceneTable.Scene(name));
	}
}
