// Stand-in for the Unity engine's rendering and animation types: Texture, Texture2D, Shader,
// Material, Renderer (and the particle renderer), ParticleSystem, Animation with its clips, states
// and events, and ColorUtility. Nothing is drawn: each keeps the values the game gives it, and the
// animation and particle clocks run on the frame loop (Player.cs).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace UnityEngine
{
	/// <summary>An image; missing art, so it is blank and only has its name.</summary>
	public class Texture : Object
	{
		public Texture() { }
	}

	public class Texture2D : Texture
	{
		public Texture2D() { }
	}

	/// <summary>A shader; none is compiled here, so every name asked for gives a blank one (the same one each time).</summary>
	public sealed class Shader : Object
	{
		static readonly Dictionary<string, Shader> found = new Dictionary<string, Shader>();

		public static Shader Find(string name)
		{
			if (string.IsNullOrEmpty(name)) return null;
			if (!found.TryGetValue(name, out Shader s) || s == null) found[name] = s = new Shader { name = name };
			return s;
		}
	}

	public class Material : Object
	{
		public Shader shader { get; set; }
		public int renderQueue { get; set; } = 2000;

		public Material(Shader shader) { this.shader = shader; name = shader != null ? shader.name : ""; }
		public Material(Material source)
		{
			name = source.name;
			shader = source.shader;
			renderQueue = source.renderQueue;
		}
	}

	/// <summary>Draws nothing; keeps its materials and sorting. A renderer the scene would have set up holds one blank material.</summary>
	public class Renderer : Component
	{
		[SerializeField] Material[] sharedMats = { new Material((Shader)null) { name = "Default-Material" } };
		bool instanced;

		public Material sharedMaterial
		{
			get => sharedMats.Length > 0 ? sharedMats[0] : null;
			set { if (sharedMats.Length == 0) sharedMats = new Material[1]; sharedMats[0] = value; }
		}

		/// <summary>The renderer's own copies of its materials, made on first use as Unity does.</summary>
		public Material[] materials
		{
			get
			{
				if (!instanced)
				{
					instanced = true;
					sharedMats = sharedMats.Select(m => m == null ? null : new Material(m) { name = m.name + " (Instance)" }).ToArray();
				}
				return (Material[])sharedMats.Clone();
			}
		}

		public string sortingLayerName { get; set; } = "Default";
		public int sortingOrder { get; set; }
	}

	public sealed class ParticleSystemRenderer : Renderer { }

	/// <summary>A particle system with no particles drawn: it keeps its settings and knows, on the frame
	/// loop, whether it is emitting and whether particles it emitted would still be alive.</summary>
	[RequireComponent(typeof(ParticleSystemRenderer))]
	public sealed class ParticleSystem : Component, IFrameDriven
	{
		[SerializeField] bool looping = true;
		[SerializeField] float durationSec = 5f;
		[SerializeField] float lifetimeSec = 5f;
		[SerializeField] bool playOnAwakeFlag = true;

		bool begun, emitting, alive;
		float emitTime, sinceStop;

		/// <summary>The main settings, read and written through the system as in Unity.</summary>
		public struct MainModule
		{
			readonly ParticleSystem ps;
			internal MainModule(ParticleSystem ps) { this.ps = ps; }
			public bool loop { get => ps.looping; set => ps.looping = value; }
			public float duration { get => ps.durationSec; set => ps.durationSec = value; }
			public float startLifetimeMultiplier { get => ps.lifetimeSec; set => ps.lifetimeSec = value; }
			public bool playOnAwake { get => ps.playOnAwakeFlag; set => ps.playOnAwakeFlag = value; }
		}

		public MainModule main => new MainModule(this);

		IEnumerable<ParticleSystem> Systems(bool withChildren) =>
			withChildren ? GetComponentsInChildren<ParticleSystem>(true) : new[] { this };

		/// <summary>A system that plays on awake starts the first time its object is seen active.</summary>
		void Begin()
		{
			if (begun || !gameObject.activeInHierarchy) return;
			begun = true;
			if (playOnAwakeFlag) StartEmitting();
		}

		void StartEmitting()
		{
			begun = true;
			emitting = alive = true;
			emitTime = sinceStop = 0f;
		}

		/// <summary>Starts emitting, with the child systems.</summary>
		public void Play()
		{
			foreach (ParticleSystem ps in Systems(true)) ps.StartEmitting();
		}

		/// <summary>Stops emitting; the particles already out live their lifetime.</summary>
		public void Stop(bool withChildren)
		{
			foreach (ParticleSystem ps in Systems(withChildren))
			{
				ps.begun = true;
				if (ps.emitting) { ps.emitting = false; ps.sinceStop = 0f; }
			}
		}

		public bool IsAlive(bool withChildren)
		{
			foreach (ParticleSystem ps in withChildren ? GetComponentsInChildren<ParticleSystem>() : new[] { this })
			{
				ps.Begin();
				if (ps.alive) return true;
			}
			return false;
		}

		void IFrameDriven.FrameUpdate()
		{
			Begin();
			if (!alive) return;
			float dt = Time.deltaTime;
			if (emitting)
			{
				emitTime += dt;
				if (!looping && emitTime >= durationSec) { emitting = false; sinceStop = emitTime - durationSec; }
			}
			else sinceStop += dt;
			if (!emitting && sinceStop >= lifetimeSec) alive = false;
		}
	}

	/// <summary>A function an animation clip calls on its object (by SendMessage) when its time is reached.</summary>
	public sealed class AnimationEvent
	{
		public string functionName { get; set; } = "";
		public float time { get; set; }
	}

	/// <summary>An animation clip: its length and its events; there are no curves, so nothing moves.
	/// The scenes would hold the clips, so the start and the tests make them and add them with Animation.AddClip.</summary>
	public sealed class AnimationClip : Object
	{
		readonly List<AnimationEvent> eventList = new List<AnimationEvent>();
		public float length { get; set; }
		public AnimationEvent[] events => eventList.OrderBy(e => e.time).ToArray();
		public void AddEvent(AnimationEvent evt) => eventList.Add(evt);
	}

	/// <summary>The playing state of one clip in an Animation.</summary>
	public sealed class AnimationState
	{
		float t;
		internal bool fresh;
		internal AnimationState(string name, AnimationClip clip) { this.name = name; this.clip = clip; }
		public string name { get; }
		public AnimationClip clip { get; }
		public float length => clip.length;
		public float speed { get; set; } = 1f;
		/// <summary>Setting the time starts from there: an event at that very time is called.</summary>
		public float time { get => t; set { t = value; fresh = true; } }
		public bool enabled { get; set; }
	}

	/// <summary>Plays clips by name on the frame loop: each frame a playing state's time moves by
	/// deltaTime x speed (backwards when the speed is negative), calling the clip's events it passes,
	/// and the state stops at the clip's end (0 when backwards). A clip name the scene never gave is
	/// missing art: a blank clip of length 0 with no events. The default clip plays each time the
	/// component is enabled where playAutomatically is on.</summary>
	public sealed class Animation : Behaviour, IFrameDriven
	{
		[SerializeField] List<string> clipNames = new List<string>();
		[SerializeField] List<AnimationClip> clipList = new List<AnimationClip>();
		readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		public AnimationClip clip;
		public bool playAutomatically = true;

		void OnEnable()
		{
			if (playAutomatically && clip != null) { this[clip.name].time = 0f; Play(clip.name); }
		}

		/// <summary>Adds a clip under a name, as the scene's Animation component would hold it.</summary>
		public void AddClip(AnimationClip clip, string newName)
		{
			int i = clipNames.IndexOf(newName);
			if (i >= 0) { clipList[i] = clip; states.Remove(newName); }
			else { clipNames.Add(newName); clipList.Add(clip); }
		}

		public AnimationState this[string name]
		{
			get
			{
				if (states.TryGetValue(name, out AnimationState s)) return s;
				int i = clipNames.IndexOf(name);
				if (i < 0)
				{
					clipNames.Add(name);
					clipList.Add(new AnimationClip { name = name });
					i = clipNames.Count - 1;
				}
				return states[name] = new AnimationState(name, clipList[i]);
			}
		}

		public bool isPlaying => states.Values.Any(s => s.enabled);

		/// <summary>Plays the named clip from its state's current time, stopping the others.</summary>
		public bool Play(string animation)
		{
			AnimationState s = this[animation];
			foreach (AnimationState o in states.Values) if (o != s) o.enabled = false;
			s.enabled = true;
			s.fresh = true;
			return true;
		}

		/// <summary>Stops every clip and rewinds it.</summary>
		public void Stop()
		{
			foreach (AnimationState s in states.Values) { s.enabled = false; s.time = 0f; }
		}

		void IFrameDriven.FrameUpdate()
		{
			if (!enabled) return;
			var calls = new List<AnimationEvent>();
			foreach (AnimationState s in states.Values.Where(s => s.enabled).ToList())
			{
				float from = s.time, len = s.length;
				bool forward = s.speed >= 0f;
				float to = from + Time.deltaTime * s.speed;
				bool ended = forward ? to >= len : to <= 0f;
				if (ended) to = forward ? len : 0f;
				bool first = s.fresh;
				foreach (AnimationEvent e in forward ? s.clip.events : s.clip.events.Reverse())
				{
					bool passed = forward
						? (first ? e.time >= from : e.time > from) && e.time <= to
						: (first ? e.time <= from : e.time < from) && e.time >= to;
					if (passed) calls.Add(e);
				}
				s.time = to;
				s.fresh = false;
				if (ended) s.enabled = false;
			}
			foreach (AnimationEvent e in calls)
				if (this != null && gameObject.activeInHierarchy) gameObject.SendMessage(e.functionName);
		}
	}

	public static class ColorUtility
	{
		/// <summary>Reads "#RGB", "#RGBA", "#RRGGBB" or "#RRGGBBAA".</summary>
		public static bool TryParseHtmlString(string htmlString, out Color color)
		{
			color = new Color();
			if (string.IsNullOrEmpty(htmlString) || htmlString[0] != '#') return false;
			string hex = htmlString.Substring(1);
			if (hex.Length == 3 || hex.Length == 4) hex = string.Concat(hex.Select(c => new string(c, 2)));
			if (hex.Length == 6) hex += "FF";
			if (hex.Length != 8 || !uint.TryParse(hex, NumberStyles.AllowHexSpecifier, CultureInfo.InvariantCulture, out uint v)) return false;
			color = new Color32((byte)(v >> 24), (byte)(v >> 16), (byte)(v >> 8), (byte)v);
			return true;
		}
	}
}
