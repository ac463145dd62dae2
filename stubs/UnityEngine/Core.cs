// Stand-in for the Unity engine's services: Time, Debug, Application, Screen, Handheld, PlayerPrefs,
// Resources with TextAsset and the assets it hands out, and the script attributes. What the phone
// shows outside the game (a web page, the mail composer) is printed, a line each.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Time
	{
		public static float time { get; private set; }
		public static float deltaTime { get; private set; }
		public static float unscaledDeltaTime { get; private set; }
		public static float realtimeSinceStartup { get; private set; }
		public static float timeScale { get; set; } = 1f;
		public static int frameCount { get; private set; }
		internal static void Advance(float dt)
		{
			frameCount++;
			unscaledDeltaTime = dt;
			deltaTime = dt * timeScale;
			time += deltaTime;
			realtimeSinceStartup += dt;
		}
		internal static void Reset() { time = deltaTime = unscaledDeltaTime = realtimeSinceStartup = 0; frameCount = 0; timeScale = 1f; }
	}

	public enum LogType { Error, Assert, Warning, Log, Exception }

	public sealed class Logger
	{
		public bool logEnabled { get; set; } = true;
	}

	public static class Debug
	{
		/// <summary>Every message logged, whether or not the logger was on, for tests to read.</summary>
		public static readonly List<(LogType type, string message)> Logs = new List<(LogType, string)>();
		/// <summary>Called for each message the player would show: logs while the logger is on, errors and exceptions always.</summary>
		public static event Action<LogType, string> OnLog;
		public static Logger unityLogger { get; } = new Logger();
		public static bool isDebugBuild => true;

		static void Write(LogType type, object message)
		{
			string text = message?.ToString() ?? "Null";
			Logs.Add((type, text));
			if (unityLogger.logEnabled || type == LogType.Exception || type == LogType.Error) OnLog?.Invoke(type, text);
		}
		public static void Log(object message) => Write(LogType.Log, message);
		public static void Log(object message, Object context) => Write(LogType.Log, message);
		public static void LogWarning(object message) => Write(LogType.Warning, message);
		public static void LogError(object message) => Write(LogType.Error, message);
		public static void LogError(object message, Object context) => Write(LogType.Error, message);
		public static void LogException(Exception exception) => Write(LogType.Exception, exception.GetType().Name + ": " + exception.Message + "\n" + exception.StackTrace);
	}

	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }
	public enum RuntimePlatform { OSXEditor, WindowsEditor, IPhonePlayer, Android, LinuxPlayer }
	public enum SystemLanguage { Japanese, English, ChineseTraditional, Unknown }

	public static class Application
	{
		/// <summary>The addresses OpenURL was asked to open, in order.</summary>
		public static readonly List<string> OpenedURLs = new List<string>();
		public static NetworkReachability internetReachability { get; set; } = NetworkReachability.ReachableViaLocalAreaNetwork;
		public static bool isPlaying => true;
		public static RuntimePlatform platform { get; set; } = RuntimePlatform.Android;
		public static string version { get; set; } = "1.0.0";
		public static string persistentDataPath { get; set; } = Path.Combine(Path.GetTempPath(), "unity-standin");
		public static string dataPath => AppContext.BaseDirectory;
		public static int targetFrameRate { get; set; } = 30;
		public static SystemLanguage systemLanguage { get; set; } = SystemLanguage.Japanese;
		public static bool QuitRequested { get; private set; }
		/// <summary>Records the address and prints what the phone opens for it: the mail composer or a web page.</summary>
		public static void OpenURL(string url)
		{
			OpenedURLs.Add(url);
			Console.WriteLine(url.StartsWith("mailto:") ? "[phone] mail composer, to " + url.Substring(7) : "[phone] web page " + url);
		}
		public static void Quit() => QuitRequested = true;
	}

	public static class Screen
	{
		public static int width { get; set; } = 640;
		public static int height { get; set; } = 1136;
	}

	public static class Handheld
	{
		/// <summary>How many times the device was asked to vibrate.</summary>
		public static int Vibrations { get; private set; }
		public static void Vibrate() => Vibrations++;
	}

	/// <summary>Saved preferences, kept in a file whose path is a setting (memory only where none is set).</summary>
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, object> values = new Dictionary<string, object>();
		static string file;
		static bool dirty;

		/// <summary>The file that holds the preferences; set it to load what it holds. Null keeps them in memory.</summary>
		public static string FilePath
		{
			get => file;
			set
			{
				file = value;
				values.Clear();
				if (file == null || !File.Exists(file)) return;
				foreach (string line in File.ReadAllLines(file))
				{
					string[] p = line.Split('\t');
					if (p.Length < 3) continue;
					string key = Unescape(p[0]), v = Unescape(p[2]);
					values[key] = p[1] == "i" ? int.Parse(v, CultureInfo.InvariantCulture)
						: p[1] == "f" ? (object)float.Parse(v, CultureInfo.InvariantCulture) : v;
				}
			}
		}

		static string Escape(string s) => s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r");
		static string Unescape(string s)
		{
			var sb = new System.Text.StringBuilder();
			for (int i = 0; i < s.Length; i++)
			{
				if (s[i] == '\\' && i + 1 < s.Length)
				{
					char n = s[++i];
					sb.Append(n == 't' ? '\t' : n == 'n' ? '\n' : n == 'r' ? '\r' : n);
				}
				else sb.Append(s[i]);
			}
			return sb.ToString();
		}

		public static bool HasKey(string key) => values.ContainsKey(key);
		public static void DeleteKey(string key) { values.Remove(key); dirty = true; }
		public static void DeleteAll() { values.Clear(); dirty = true; }
		public static void SetInt(string key, int value) { values[key] = value; dirty = true; }
		public static void SetFloat(string key, float value) { values[key] = value; dirty = true; }
		public static void SetString(string key, string value) { values[key] = value ?? ""; dirty = true; }
		public static int GetInt(string key) => GetInt(key, 0);
		public static int GetInt(string key, int defaultValue) => values.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
		public static float GetFloat(string key) => GetFloat(key, 0f);
		public static float GetFloat(string key, float defaultValue) => values.TryGetValue(key, out object v) && v is float f ? f : defaultValue;
		public static string GetString(string key) => GetString(key, "");
		public static string GetString(string key, string defaultValue) => values.TryGetValue(key, out object v) && v is string s ? s : defaultValue;
		public static void Save() { dirty = true; Flush(); }

		internal static void Flush()
		{
			if (!dirty || file == null) return;
			dirty = false;
			Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(file)));
			File.WriteAllLines(file, values.Select(kv => Escape(kv.Key) + "\t" +
				(kv.Value is int ? "i" : kv.Value is float ? "f" : "s") + "\t" +
				Escape(Convert.ToString(kv.Value, CultureInfo.InvariantCulture))));
		}
	}

	public class TextAsset : Object
	{
		readonly byte[] data;
		public TextAsset(string text) { data = System.Text.Encoding.UTF8.GetBytes(text ?? ""); }
		internal TextAsset(byte[] bytes) { data = bytes; }
		public string text
		{
			get
			{
				int skip = data.Length >= 3 && data[0] == 0xEF && data[1] == 0xBB && data[2] == 0xBF ? 3 : 0;
				return System.Text.Encoding.UTF8.GetString(data, skip, data.Length - skip);
			}
		}
		public byte[] bytes => data;
		/// <summary>As in Unity, a text asset prints as its text (the CSV loaders read it through ToString).</summary>
		public override string ToString() => text;
	}

	public static class Resources
	{
		static readonly Dictionary<string, Func<GameObject>> prefabs = new Dictionary<string, Func<GameObject>>();
		static readonly Dictionary<string, GameObject> built = new Dictionary<string, GameObject>();

		/// <summary>The folder the game's Resources come from: the copy beside the program, unless set.</summary>
		public static string Folder { get; set; } = Path.Combine(AppContext.BaseDirectory, "Resources");

		/// <summary>Registers the prefab at a Resources path; the builder runs once and its result is the asset Instantiate clones.</summary>
		public static void RegisterPrefab(string path, Func<GameObject> builder)
		{
			prefabs[path] = builder;
			built.Remove(path);
		}

		/// <summary>Forgets the prefabs registered and built.</summary>
		public static void ClearPrefabs() { prefabs.Clear(); built.Clear(); }

		internal static string FindFile(string path)
		{
			string baseName = Path.Combine(Folder, path);
			string dir = Path.GetDirectoryName(baseName);
			if (!Directory.Exists(dir)) return null;
			string leaf = Path.GetFileName(baseName);
			return Directory.EnumerateFiles(dir, leaf + ".*").OrderBy(f => f).FirstOrDefault();
		}

		public static Object Load(string path) => Load(path, typeof(Object));
		public static T Load<T>(string path) where T : Object => Load(path, typeof(T)) as T;
		public static Object Load(string path, Type type)
		{
			if (type == typeof(TextAsset) || type == typeof(Object))
			{
				string f = FindFile(path);
				if (f != null) return new TextAsset(File.ReadAllBytes(f));
				if (type == typeof(TextAsset)) return null;
			}
			if (type == typeof(GameObject) || type == typeof(Object)) return Prefab(path);
			if (typeof(Component).IsAssignableFrom(type)) return Prefab(path).GetComponent(type);
			return Placeholder(type, path);
		}

		static GameObject Prefab(string path)
		{
			if (built.TryGetValue(path, out GameObject go) && go != null) return go;
			Player.BeginDefer();
			try
			{
				go = prefabs.TryGetValue(path, out Func<GameObject> make) ? make() : new GameObject(Path.GetFileName(path));
			}
			finally { MarkAsset(go); Player.EndDefer(); }
			built[path] = go;
			return go;
		}

		static void MarkAsset(GameObject go)
		{
			if (go == null) return;
			go.transform.SetParent(null, false);
			go.isAsset = true;
		}

		/// <summary>Missing art: a blank object of the asked type, named after the path.</summary>
		internal static Object Placeholder(Type type, string path)
		{
			if (type.IsAbstract || type.GetConstructor(Type.EmptyTypes) == null) return null;
			var o = (Object)Activator.CreateInstance(type);
			o.name = Path.GetFileName(path);
			return o;
		}

		public static AsyncOperation UnloadUnusedAssets() => new AsyncOperation();
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class SerializeField : Attribute { }
	public class HideInInspector : Attribute { }
	public abstract class PropertyAttribute : Attribute { }
	public class HeaderAttribute : PropertyAttribute { public HeaderAttribute(string header) { } }
	public class ExecuteInEditMode : Attribute { }
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute
	{
		public Type m_Type0, m_Type1, m_Type2;
		public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
		public RequireComponent(Type requiredComponent, Type requiredComponent2) { m_Type0 = requiredComponent; m_Type1 = requiredComponent2; }
	}
}
