// Stand-in for the Unity engine (not available here): animation states, curves, audio with a log of what played,
// renderers, materials, particles and cameras. Nothing is drawn or heard.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum WrapMode { Once = 1, Loop = 2, Default = 0 }

	public class AnimationState
	{
		public string name;
		public float length = 1, speed = 1, time;
		public WrapMode wrapMode;
		internal bool playing;
		public float normalizedTime { get { return time / length; } set { time = value * length; } }
	}

	public class Animation : Behaviour
	{
		readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		/// <summary>Name of the clip Play() and playAutomatically use.</summary>
		public string clip;
		public bool playAutomatically;
		/// <summary>The clip last played (for the host to show; not Unity's API).</summary>
		public string lastPlayed { get; private set; }

		/// <summary>A state by name; art is blank here, so an unknown name gets a one-second clip.</summary>
		public AnimationState this[string name]
		{
			get
			{
				AnimationState s;
				if (!states.TryGetValue(name, out s)) states[name] = s = new AnimationState { name = name };
				// Reading any state here also makes it the default clip when none is set; Unity's
				// indexer leaves clip alone and gives null for an unknown name.
				if (clip == null) clip = name;
				return s;
			}
		}

		public bool isPlaying { get { return states.Values.Any(s => s.playing); } }
		public bool IsPlaying(string name) { return this[name].playing; }

		public bool Play() { return clip != null && Play(clip); }
		/// <summary>Stops the other states; a state already playing goes on without rewinding.</summary>
		public bool Play(string name)
		{
			var s = this[name];
			lastPlayed = name;
			foreach (var o in states.Values) if (o != s) { o.playing = false; o.time = 0; }
			if (!s.playing && s.time >= s.length) s.time = 0;
			s.playing = true;
			return true;
		}
		/// <summary>
		/// fadeLength is ignored and the switch is instant; Unity blends the two states over that
		/// many seconds.
		/// </summary>
		public void CrossFade(string name, float fadeLength) { Play(name); }
		public void Stop() { foreach (var s in states.Values) { s.playing = false; s.time = 0; } }
		public void Stop(string name) { var s = this[name]; s.playing = false; s.time = 0; }

		/// <summary>Each time the object becomes active, as in Unity.</summary>
		internal void AutoPlay() { if (playAutomatically) Play(); }

		internal void Advance(float dt)
		{
			foreach (var s in states.Values.Where(s => s.playing))
			{
				s.time += dt * s.speed;
				if (s.time < s.length) continue;
				if (s.wrapMode == WrapMode.Loop) s.time %= s.length;
				else { s.time = s.length; s.playing = false; }
			}
		}

		internal override void CopyFrom(Component src, Dictionary<Object, Object> map)
		{
			base.CopyFrom(src, map);
			var a = (Animation)src;
			clip = a.clip; playAutomatically = a.playAutomatically;
			foreach (var s in a.states.Values) states[s.name] = new AnimationState { name = s.name, length = s.length, speed = s.speed, wrapMode = s.wrapMode };
		}
	}

	public struct Keyframe
	{
		public float time, value, inTangent, outTangent;
		public Keyframe(float time, float value) : this(time, value, 0, 0) { }
		public Keyframe(float time, float value, float inTangent, float outTangent)
		{
			this.time = time; this.value = value; this.inTangent = inTangent; this.outTangent = outTangent;
		}
	}

	public class AnimationCurve
	{
		public Keyframe[] keys;
		public AnimationCurve(params Keyframe[] keys) { this.keys = keys; }

		/// <summary>Hermite interpolation between keys; held at the ends.</summary>
		public float Evaluate(float t)
		{
			if (keys.Length == 0) return 0;
			if (t <= keys[0].time) return keys[0].value;
			for (int i = 1; i < keys.Length; i++)
			{
				Keyframe a = keys[i - 1], b = keys[i];
				if (t > b.time) continue;
				float dt = b.time - a.time, s = (t - a.time) / dt, s2 = s * s, s3 = s2 * s;
				return (2 * s3 - 3 * s2 + 1) * a.value + (s3 - 2 * s2 + s) * dt * a.outTangent + (-2 * s3 + 3 * s2) * b.value + (s3 - s2) * dt * b.inTangent;
			}
			return keys[keys.Length - 1].value;
		}
	}

	public class AudioClip : Object
	{
		public AudioClip(string name) { this.name = name; }
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1, pitch = 1;
		public bool mute, loop;
		public bool isPlaying { get; private set; }

		bool Audible { get { return enabled && !mute && gameObject.activeInHierarchy; } }
		void Log(AudioClip c, float v) { if (Audible && c != null) Engine.soundLog.Add(c.name + " " + v.ToString("0.##", System.Globalization.CultureInfo.InvariantCulture)); }

		public void Play() { isPlaying = clip != null; Log(clip, volume); }
		public void Stop() { isPlaying = false; }
		public void PlayOneShot(AudioClip c) { PlayOneShot(c, 1); }
		public void PlayOneShot(AudioClip c, float volumeScale) { Log(c, volume * volumeScale); }

		internal override void CopyFrom(Component src, Dictionary<Object, Object> map)
		{
			base.CopyFrom(src, map);
			var a = (AudioSource)src;
			clip = a.clip; volume = a.volume; pitch = a.pitch; mute = a.mute; loop = a.loop;
		}
	}

	public class Material : Object
	{
		public Color color = Color.white;
		public Vector2 mainTextureOffset;
		public void SetColor(string propertyName, Color c) { color = c; }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		Material mat;
		/// <summary>
		/// Without a set material, a new white one named after the object is made; Unity's getter
		/// copies the renderer's shared material and names the copy with an " (Instance)" suffix.
		/// </summary>
		public Material material { get { return mat ?? (mat = new Material { name = name }); } set { mat = value; } }
		internal override void CopyFrom(Component src, Dictionary<Object, Object> map)
		{
			var r = (Renderer)src;
			enabled = r.enabled;
			material = new Material { name = r.material.name, color = r.material.color, mainTextureOffset = r.material.mainTextureOffset };
		}
	}

	public class SkinnedMeshRenderer : Renderer { }

	public class ParticleSystem : Component
	{
		public float startSize = 1;
		internal override void CopyFrom(Component src, Dictionary<Object, Object> map) { startSize = ((ParticleSystem)src).startSize; }
	}

	public static class Screen
	{
		/// <summary>
		/// Fixed at 1280 by 720 and writable; Unity's Screen.width and height are read-only and
		/// report the real window.
		/// </summary>
		public static int width = 1280, height = 720;
	}

	public class Camera : Behaviour
	{
		public float fieldOfView = 60;

		/// <summary>The enabled camera tagged MainCamera.</summary>
		public static Camera main
		{
			get { return Engine.SceneObjects.Where(g => g.tag == "MainCamera" && g.activeInHierarchy).Select(g => g.camera).FirstOrDefault(c => c != null && c.enabled); }
		}

		public Vector3 ScreenToViewportPoint(Vector3 p) { return new Vector3(p.x / Screen.width, p.y / Screen.height, p.z); }

		public Ray ScreenPointToRay(Vector3 p)
		{
			float h = (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2), aspect = (float)Screen.width / Screen.height;
			var d = new Vector3((2 * p.x / Screen.width - 1) * h * aspect, (2 * p.y / Screen.height - 1) * h, 1);
			return new Ray(transform.position, transform.rotation * d);
		}

		internal override void CopyFrom(Component src, Dictionary<Object, Object> map) { base.CopyFrom(src, map); fieldOfView = ((Camera)src).fieldOfView; }
	}
}
