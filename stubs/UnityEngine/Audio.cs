// Stand-in for Unity's audio: AudioClip (a sound asset; a blank one where the art is missing, which
// lasts a plain fixed 3 seconds so that a track plays, counts and ends) and
// AudioSource, which plays nothing but records what it was given: the clip, looped or not, the
// volume, the pitch, and the play position, which runs on with the player's clock while it plays.
using System;

namespace UnityEngine
{
	public class AudioClip : Object
	{
		/// <summary>The length in seconds: a fixed 3 for a blank clip.</summary>
		public float length { get; internal set; } = 3f;
	}

	public class AudioSource : Behaviour
	{
		bool playing;
		float startClock;	// the clock when play (re)started
		float startPos;		// the position at that moment, or where a stopped source will start

		public AudioClip clip { get; set; }
		public float volume { get; set; } = 1f;
		public float pitch { get; set; } = 1f;
		public bool loop { get; set; }
		public bool mute { get; set; }
		public bool playOnAwake { get; set; } = true;
		/// <summary>How many times Play was called, for tests to read.</summary>
		public int PlayCount { get; private set; }

		static float Clock => Time.realtimeSinceStartup;
		float Length => clip != null ? clip.length : 0f;

		/// <summary>The play position in seconds: it advances at the pitch while playing, wraps when
		/// looped, and a clip that is not looped stops at its end.</summary>
		public float time
		{
			get
			{
				if (!playing) return startPos;
				float pos = startPos + (Clock - startClock) * pitch;
				if (loop) return Length > 0f ? pos % Length : 0f;
				if (pos >= Length) { playing = false; startPos = 0f; return 0f; }
				return pos;
			}
			set
			{
				startPos = Math.Max(0f, value);
				startClock = Clock;
			}
		}

		public bool isPlaying
		{
			get
			{
				if (playing) { float unused = time; }
				return playing;
			}
		}

		/// <summary>Plays from the position set (from the start if it is already playing).</summary>
		public void Play()
		{
			if (playing) startPos = 0f;
			if (!loop && startPos >= Length) startPos = 0f;
			startClock = Clock;
			playing = true;
			PlayCount++;
		}

		public void Stop()
		{
			playing = false;
			startPos = 0f;
		}
	}
}
