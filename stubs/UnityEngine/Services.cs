// Stand-in for the Unity engine (not available here): time, input set by the host, saved values, level loading,
// resources, logging and the attributes the game uses.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Time
	{
		public static float time, deltaTime, fixedTime;
		public static float timeScale = 1;
		/// <summary>
		/// Read-only here, unlike Unity, where scripts may set fixedDeltaTime; 0.02 is Unity's
		/// default.
		/// </summary>
		public static readonly float fixedDeltaTime = 0.02f;
		public static int frameCount;
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public int fingerId;
		public Vector2 position;
		public TouchPhase phase;
	}

	/// <summary>
	/// Members here are numbered from zero in order, unlike Unity's KeyCode, whose values follow
	/// ASCII where they can, such as Space as 32.
	/// </summary>
	public enum KeyCode
	{
		None, Backspace, Tab, Return, Escape, Space,
		A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		UpArrow, DownArrow, RightArrow, LeftArrow,
	}

	/// <summary>Input as the host sets it: the pointer, touches, keys and the device's tilt.</summary>
	public static class Input
	{
		public static Vector3 mousePosition;
		public static Vector3 acceleration;
		static readonly bool[] held = new bool[3], down = new bool[3];
		static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
		static List<Touch> touches = new List<Touch>();

		public static void SetMouseButton(int button, bool pressed)
		{
			if (pressed && !held[button]) down[button] = true;
			held[button] = pressed;
		}
		public static bool GetMouseButton(int button) { return held[button]; }
		public static bool GetMouseButtonDown(int button) { return down[button]; }

		public static void SetKey(KeyCode key, bool pressed) { if (pressed) keys.Add(key); else keys.Remove(key); }
		public static bool GetKey(KeyCode key) { return keys.Contains(key); }

		public static void SetTouches(params Touch[] t) { touches = t.ToList(); }
		public static int touchCount { get { return touches.Count; } }
		public static Touch GetTouch(int i) { return touches[i]; }

		/// <summary>After a frame, presses are no longer new, moved fingers rest and lifted ones are gone.</summary>
		internal static void EndFrame()
		{
			Array.Clear(down, 0, 3);
			touches = touches.Where(t => t.phase != TouchPhase.Ended && t.phase != TouchPhase.Canceled)
				.Select(t => { t.phase = TouchPhase.Stationary; return t; }).ToList();
		}
	}

	/// <summary>Saved values, kept in memory; the host loads and saves them.</summary>
	public static class PlayerPrefs
	{
		public static readonly Dictionary<string, object> values = new Dictionary<string, object>();

		static T Get<T>(string key, T def) { object v; return values.TryGetValue(key, out v) && v is T ? (T)v : def; }
		public static int GetInt(string key) { return Get(key, 0); }
		public static int GetInt(string key, int def) { return Get(key, def); }
		public static float GetFloat(string key) { return Get(key, 0f); }
		public static float GetFloat(string key, float def) { return Get(key, def); }
		public static string GetString(string key) { return Get(key, ""); }
		public static string GetString(string key, string def) { return Get(key, def); }
		public static void SetInt(string key, int v) { values[key] = v; }
		public static void SetFloat(string key, float v) { values[key] = v; }
		public static void SetString(string key, string v) { values[key] = v; }
		public static void DeleteAll() { values.Clear(); }
		/// <summary>
		/// Does nothing here, while Unity's Save writes the values to disk.
		/// </summary>
		public static void Save() { }
	}

	public enum SystemLanguage { English, Turkish, German, French, Spanish, Italian, Russian, Unknown }

	public class AsyncOperation : YieldInstruction
	{
		public bool isDone;
	}

	public static class Application
	{
		public static string loadedLevelName = "";
		public static int loadedLevel = -1;
		/// <summary>The machine's language, from its locale.</summary>
		public static SystemLanguage systemLanguage = FromCulture(System.Globalization.CultureInfo.CurrentUICulture.TwoLetterISOLanguageName);

		/// <summary>
		/// Only seven locale codes map to a language and any other gives Unknown, while Unity's
		/// SystemLanguage names many more languages.
		/// </summary>
		static SystemLanguage FromCulture(string code)
		{
			switch (code)
			{
				case "en": return SystemLanguage.English;
				case "tr": return SystemLanguage.Turkish;
				case "de": return SystemLanguage.German;
				case "fr": return SystemLanguage.French;
				case "es": return SystemLanguage.Spanish;
				case "it": return SystemLanguage.Italian;
				case "ru": return SystemLanguage.Russian;
				default: return SystemLanguage.Unknown;
			}
		}

		/// <summary>The level loads at the end of the frame.</summary>
		public static void LoadLevel(string name)
		{
			if (Array.IndexOf(Engine.levels, name) < 0) { Debug.LogError("Level '" + name + "' couldn't be loaded"); return; }
			Engine.pendingLevel = name;
		}
		public static void LoadLevel(int index) { LoadLevel(index >= 0 && index < Engine.levels.Length ? Engine.levels[index] : index.ToString()); }
		/// <summary>
		/// The returned operation's isDone stays false here, while Unity's becomes true once the
		/// level has loaded.
		/// </summary>
		public static AsyncOperation LoadLevelAsync(string name) { LoadLevel(name); return new AsyncOperation(); }
		public static AsyncOperation LoadLevelAsync(int index) { LoadLevel(index); return new AsyncOperation(); }
	}

	public class TextAsset : Object
	{
		public string text;
	}

	public static class Resources
	{
		/// <summary>A registered asset, or a text file under Resources/ beside the program.</summary>
		public static Object Load(string path)
		{
			Object o;
			if (Engine.assets.TryGetValue(path, out o)) return o;
			string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".txt");
			return File.Exists(file) ? new TextAsset { name = path, text = File.ReadAllText(file) } : null;
		}
	}

	public static class Debug
	{
		public static void Log(object message) { Engine.log("log: " + message); }
		public static void LogWarning(object message) { Engine.log("warning: " + message); }
		public static void LogError(object message) { Engine.exceptions.Add(message.ToString()); Engine.log("error: " + message); }
		/// <summary>Draws nothing: there is no scene view here.</summary>
		public static void DrawLine(Vector3 start, Vector3 end) { }
	}

	[AttributeUsage(AttributeTargets.Field)] public class HideInInspector : Attribute { }
	[AttributeUsage(AttributeTargets.Field)] public class SerializeField : Attribute { }
	[AttributeUsage(AttributeTargets.Class)] public class ExecuteInEditMode : Attribute { }
}
