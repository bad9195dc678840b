// The host's commands: run the game for a while, press buttons, give input, set saved values, load scenes and
// show what the game shows.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine;

public class Host
{
	/// <summary>
	/// Hands the engine the scene list and Scenes.Build as its builder before registering prefabs.
	/// RegisterAssets returns at once when any asset already exists, so a second Host does not
	/// register them again.
	/// </summary>
	public Host()
	{
		Engine.levels = Scenes.Names;
		Engine.sceneBuilder = Scenes.Build;
		Scenes.RegisterAssets();
	}

	/// <summary>Loads a scene of the build, as Unity does; any other name loads nothing.</summary>
	public string Load(string scene)
	{
		// Array.IndexOf gives -1 for a name outside Scenes.Names, so "sehir10" returns "no scene
		// sehir10" and loads nothing. An empty string means success, which Program checks before
		// reading commands.
		if (Array.IndexOf(Scenes.Names, scene) < 0) return "no scene " + scene;
		Engine.LoadScene(scene);
		return "";
	}

	public void Wait(float seconds)
	{
		// The frame count is seconds over the frame time, rounded. If FrameTime were 0.02, Wait(1)
		// would run 50 frames. A wait under half a frame, or a negative one, runs none.
		for (int i = (int)Math.Round(seconds / Engine.FrameTime); i > 0; i--) Engine.Frame();
	}

	/// <summary>An active object by name, or any object when none is active.</summary>
	public static GameObject Find(string name)
	{
		// OrderBy is stable, so among active matches the first in SceneObjects order wins. An
		// inactive match is returned only when no active one exists, and null when the name is
		// absent.
		return Engine.SceneObjects.Where(g => g.name == name).OrderBy(g => g.activeInHierarchy ? 0 : 1).FirstOrDefault();
	}

	/// <summary>What an NGUI button does: sends its message to the object, with another object as argument.</summary>
	public string Send(string target, string method, string arg = null)
	{
		var g = Find(target);
		// An inactive target counts as missing, but the argument object may be inactive, because
		// Find can return one.
		if (g == null || !g.activeInHierarchy) return "no active object " + target;
		object value = null;
		// The assignment inside the condition runs only when an argument is given. A name that
		// matches nothing stops the command before any message is sent.
		if (arg != null && (value = Find(arg)) == null) return "no object " + arg;
		g.SendMessage(method, value);
		return "";
	}

	/// <summary>Runs one command line; null means quit.</summary>
	public string Run(string line)
	{
		// Everything from '#' on is dropped, so a line holding only a comment returns "".
		int hash = line.IndexOf('#');
		if (hash >= 0) line = line.Substring(0, hash);
		string[] w = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0) return "";
		// Numbers are read in the invariant culture, so "0.5" parses under any locale. A missing
		// word throws IndexOutOfRangeException and a bad number FormatException; the catch below
		// turns both into "bad command".
		Func<int, float> num = i => float.Parse(w[i], CultureInfo.InvariantCulture);
		try
		{
			switch (w[0])
			{
				case "wait": Wait(num(1)); return "";
				case "send": return Send(w[1], w[2], w.Length > 3 ? w[3] : null);
				case "mouse":
					Input.mousePosition = new Vector3(num(1), num(2), 0);
					// "move" only moves the pointer. Any other word sets button 0, pressed only
					// for "down". A frame then runs so that scripts see the change.
					if (w[3] != "move") Input.SetMouseButton(0, w[3] == "down");
					Engine.Frame();
					return "";
				case "touch":
					var phase = w[1] == "began" ? TouchPhase.Began : w[1] == "moved" ? TouchPhase.Moved : TouchPhase.Ended;
					// Coordinates come in pairs after the phase word, and integer division drops
					// an odd last number: "touch began 1 2 3" makes one touch. Finger ids are list
					// positions, and any phase word other than began or moved means Ended.
					var touches = new Touch[(w.Length - 2) / 2];
					for (int i = 0; i < touches.Length; i++)
						touches[i] = new Touch { fingerId = i, phase = phase, position = new Vector2(num(2 + 2 * i), num(3 + 2 * i)) };
					Input.SetTouches(touches);
					Engine.Frame();
					return "";
				case "key":
					// Key names are matched ignoring case. An unknown name throws
					// ArgumentException, which becomes "bad command".
					Input.SetKey((KeyCode)Enum.Parse(typeof(KeyCode), w[1], true), w[2] == "down");
					Engine.Frame();
					return "";
				// Tilt only sets the acceleration and runs no frame.
				case "tilt": Input.acceleration = new Vector3(num(1), num(2), 0); return "";
				// The value is the remaining words joined by single spaces, so runs of spaces or
				// tabs inside it collapse.
				case "pref": SetPref(w[1], string.Join(" ", w.Skip(2))); return "";
				case "scene": return Load(w[1]);
				case "dump": return Dump();
				case "quit": return null;
			}
			return "unknown command: " + w[0];
		}
		catch (Exception e) when (e is IndexOutOfRangeException || e is FormatException || e is ArgumentException)
		{
			// The reported line is the one with its comment already removed. Any other exception
			// type passes to the caller.
			return "bad command: " + line.Trim();
		}
	}

	static void SetPref(string key, string value)
	{
		int i; float f;
		// Integer is tried first, then float, then string: "3" is stored as an int, "3.5" as a
		// float and "abc" as a string.
		if (int.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out i)) PlayerPrefs.SetInt(key, i);
		else if (float.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out f)) PlayerPrefs.SetFloat(key, f);
		else PlayerPrefs.SetString(key, value);
	}

	static string PathOf(GameObject g)
	{
		var p = g.transform.parent;
		// Only the parent's name and the object's own name are used, not the full hierarchy.
		return p == null ? g.name : p.name + "/" + g.name;
	}

	static bool Shown(GameObject g)
	{
		// Anything under "_bos", the root of the placeholders Scenes fills in, is left out of the
		// dump even when active.
		for (var t = g.transform; t != null; t = t.parent) if (t.name == "_bos") return false;
		return g.activeInHierarchy;
	}

	/// <summary>The scene, time scale, balance, camera, labels, sprites, popups, objects by tag and the sounds since the last dump.</summary>
	public string Dump()
	{
		var sb = new StringBuilder();
		var inv = CultureInfo.InvariantCulture;
		sb.AppendFormat(inv, "scene {0} time {1:0.##} coins {2} crystals {3}\n", Application.loadedLevelName, Time.timeScale, Security.userCoin, Security.userCristal);
		var cam = Camera.main;
		if (cam != null)
		{
			Vector3 p = cam.transform.position, e = cam.transform.eulerAngles;
			sb.AppendFormat(inv, "camera {0:0.##} {1:0.##} {2:0.##} rotation {3:0.##} {4:0.##} {5:0.##}\n", p.x, p.y, p.z, e.x, e.y, e.z);
		}
		// The visible objects are collected once, and every section below reads the same list.
		var live = Engine.SceneObjects.Where(Shown).ToList();
		// Disabled labels and labels with empty text are skipped. Newlines are escaped so that
		// each label stays on one output line.
		foreach (var l in live.Select(g => g.GetComponent<UILabel>()).Where(l => l != null && l.enabled && l.text != ""))
			sb.AppendFormat("label {0}: {1}\n", PathOf(l.gameObject), l.text.Replace("\n", "\\n"));
		// Sprites are listed even when disabled, marked " hidden".
		foreach (var s in live.Select(g => g.GetComponent<UISprite>()).Where(s => s != null))
			sb.AppendFormat(inv, "sprite {0}: {1} fill {2:0.00}{3}\n", PathOf(s.gameObject), s.spriteName, s.fillAmount, s.enabled ? "" : " hidden");
		// Objects whose root name contains "(Clone)" or is "cikislar" are left out of the
		// animation lines.
		foreach (var a in live.Where(g => !g.transform.root.name.Contains("(Clone)") && g.transform.root.name != "cikislar").Select(g => g.animation).Where(a => a != null && a.lastPlayed != null))
			sb.AppendFormat("anim {0}: {1}\n", PathOf(a.gameObject), a.lastPlayed);
		// Tag counts are sorted by tag name, and "Untagged" is skipped.
		foreach (var t in live.Where(g => g.tag != "Untagged").GroupBy(g => g.tag).OrderBy(t => t.Key))
			sb.AppendFormat("tag {0}: {1}\n", t.Key, t.Count());
		sb.Append("sounds: ").Append(string.Join(", ", Engine.soundLog)).Append('\n');
		// Clearing the log means each dump shows only the sounds played since the previous one.
		Engine.soundLog.Clear();
		// The exception count is not cleared, so once any exception occurs the line appears in
		// every later dump.
		if (Engine.exceptions.Count > 0) sb.Append("exceptions: ").Append(Engine.exceptions.Count).Append('\n');
		return sb.ToString().TrimEnd('\n');
	}

	public void LoadPrefs(string file)
	{
		if (!File.Exists(file)) return;
		foreach (string line in File.ReadAllLines(file))
		{
			// Each line has the form "type key value". The limit of 3 keeps spaces inside string
			// values. A line with fewer than three parts is skipped, and any first word other than
			// int or float stores a string.
			string[] p = line.Split(new[] { ' ' }, 3);
			if (p.Length < 3) continue;
			if (p[0] == "int") PlayerPrefs.SetInt(p[1], int.Parse(p[2], CultureInfo.InvariantCulture));
			else if (p[0] == "float") PlayerPrefs.SetFloat(p[1], float.Parse(p[2], CultureInfo.InvariantCulture));
			else PlayerPrefs.SetString(p[1], p[2]);
		}
	}

	public void SavePrefs(string file)
	{
		// Writes the same "type key value" form that LoadPrefs reads, formatting values in the
		// invariant culture.
		File.WriteAllLines(file, PlayerPrefs.values.Select(kv => string.Format(CultureInfo.InvariantCulture, "{0} {1} {2}",
			kv.Value is int ? "int" : kv.Value is float ? "float" : "string", kv.Key, kv.Value)));
	}
}
