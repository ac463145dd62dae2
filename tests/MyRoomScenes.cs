// Test helper for the MyRoom jobs: the app with a bare Home and the start's MyRoom scene and prefabs
// (host/MyRoom.cs, whose inspector numbers the tests read), and how a player opens the room.
using UnityEngine;
using UnityEngine.SceneManagement;
using static Build;
using static EndingsGalleryScenes;

public static class MyRoomScenes
{
	/// <summary>The app, a bare Home, and the MyRoom scene and prefabs.</summary>
	public static void Register()
	{
		App("Home");
		MyRoomScene.Register();
	}

	/// <summary>Opens the MyRoom scene as the player does and runs its first frames (the manager's Start,
	/// then that of what it put in the room).</summary>
	public static SM_MyRoom Open()
	{
		SceneManager.LoadNow("MyRoom");
		Player.Step();
		Player.Step();
		return GameObject.FindWithTag("SceneManager").GetComponent<SM_MyRoom>();
	}
}
