// Stand-in for Unity's SceneManager: scenes are built from a table the start registers (the
// scene files are not written); loading one destroys the loaded scene's objects but the
// DontDestroyOnLoad ones, at the end of the frame, as Unity does.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		internal int handle;
		public string name { get; internal set; }
		public int buildIndex { get; internal set; }
		public bool IsValid() => name != null;
	}

	public enum LoadSceneMode { Single, Additive }

	public static class SceneManager
	{
		static readonly List<(string name, Action build)> table = new List<(string, Action)>();
		static Scene active;
		static int nextHandle = 1;
		static (string name, int index)? pending;

		/// <summary>Every scene loaded, in order, for the start to print and tests to read.</summary>
		public static readonly List<string> History = new List<string>();
		public static event Action<Scene> sceneLoaded;

		/// <summary>Adds a scene to the build table; its index is its place in the table.</summary>
		public static void Register(string name, Action build)
		{
			table.RemoveAll(e => e.name == name);
			table.Add((name, build));
		}

		/// <summary>Forgets the table and the loaded scene.</summary>
		public static void Reset()
		{
			table.Clear();
			History.Clear();
			active = default;
			pending = null;
			sceneLoaded = null;
		}

		public static Scene GetActiveScene() => active;
		internal static Scene SceneOf(GameObject go) => go.dontDestroy ? new Scene { name = "DontDestroyOnLoad", buildIndex = -1 } : active;

		public static void LoadScene(string sceneName) => Request(sceneName, table.FindIndex(e => e.name == sceneName));
		public static void LoadScene(int sceneBuildIndex) =>
			Request(sceneBuildIndex >= 0 && sceneBuildIndex < table.Count ? table[sceneBuildIndex].name : null, sceneBuildIndex);
		public static AsyncOperation LoadSceneAsync(string sceneName) { LoadScene(sceneName); return new SceneLoad(); }

		sealed class SceneLoad : AsyncOperation
		{
			readonly int handle = nextHandle;
			public override bool isDone { get => active.handle >= handle; internal set { } }
		}

		static void Request(string name, int index)
		{
			if (name == null || index < 0)
			{
				Debug.LogError("Scene '" + name + "' (" + index + ") couldn't be loaded because it has not been added to the build settings");
				return;
			}
			bool first = pending == null;
			pending = (name, index);
			if (first) Player.EndOfFrame += ApplyPending;
		}

		static void ApplyPending()
		{
			Player.EndOfFrame -= ApplyPending;
			if (pending == null) return;
			var (name, index) = pending.Value;
			pending = null;
			Load(name, index);
		}

		/// <summary>Builds a scene now: used by the start for scene 0, and by a frame's end for a requested load.</summary>
		public static void LoadNow(string name) => Load(name, table.FindIndex(e => e.name == name));
		public static void LoadNow(int index) => Load(table[index].name, index);

		static void Load(string name, int index)
		{
			foreach (GameObject go in Player.AllObjects().Where(g => !g.destroyed && g.transform.parent == null && !g.isAsset && !g.dontDestroy).ToList())
				Player.DestroyNow(go);
			active = new Scene { handle = nextHandle++, name = name, buildIndex = index };
			History.Add(name);
			Player.BeginDefer();
			try { table[index].build(); }
			finally { Player.EndDefer(); }
			sceneLoaded?.Invoke(active);
		}
	}
}
