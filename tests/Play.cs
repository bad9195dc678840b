/*
 * Every test class derives from this base. Its constructor wipes saved prefs, the exception and
 * sound logs, the clock, the random seed and two order counters, and xUnit builds a new instance
 * for each test, so each test starts from the same state. Parallel runs are switched off because
 * that state is static. Helpers load scenes through the host, advance time, run commands and look
 * up objects, labels and tags.
 */
using System.Linq;
using UnityEngine;
using Object = UnityEngine.Object;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts each test from a fresh save and plays the scenes through the example's host, as the commands do.</summary>
public abstract class Play
{
	protected readonly Host host = new Host();

	protected Play()
	{
		PlayerPrefs.DeleteAll();
		Engine.exceptions.Clear();
		Engine.soundLog.Clear();
		Time.timeScale = 1;
		Time.time = Time.fixedTime = 0;
		UnityEngine.Random.seed = 7;
		Degiskenler.dost01Siparis = Degiskenler.dost02Siparis = 0;
	}

	protected void Load(string scene, params (string key, int value)[] prefs)
	{
		// Prefs are written before the load so the scene can read them as it starts.
		foreach (var p in prefs) PlayerPrefs.SetInt(p.key, p.value);
		host.Load(scene);
	}

	protected void Wait(float seconds) { host.Wait(seconds); }
	/// <summary>
	/// The host replies with an empty string on success; any other reply fails the test.
	/// </summary>
	protected void Run(string command) { Assert.Equal("", host.Run(command)); }
	protected static GameObject Find(string name) { return Host.Find(name); }
	protected static T Get<T>(string name) where T : class { return Find(name).GetComponent<T>(); }
	protected static string Text(string name) { return Get<UILabel>(name).text; }
	protected static string Text(string parent, string name) { return Find(parent).transform.Find(name).GetComponent<UILabel>().text; }
	protected static bool Active(string name) { return Find(name).activeInHierarchy; }
	protected static int Count(string tag) { return GameObject.FindGameObjectsWithTag(tag).Length; }
	/// <summary>
	/// Entries begin with the clip name, so a prefix match finds "bomba" in an entry such as "bomba
	/// 0.5".
	/// </summary>
	protected static bool Played(string clip) { return Engine.soundLog.Any(s => s.StartsWith(clip)); }
	protected static void NoExceptions() { Assert.Empty(Engine.exceptions); }

	/// <summary>A prefab put into the battle as the game's spawners do, under the holder the victory panel clears.</summary>
	protected static GameObject Spawn(string prefab, float x, float y = 0, float z = 0)
	{
		var g = (GameObject)Object.Instantiate(Resources.Load(prefab), new Vector3(x, y, z), Quaternion.identity);
		g.transform.parent = GameObject.FindGameObjectWithTag("silinecekAskerTG").transform;
		return g;
	}

	protected static OyunYoneticisi Oyun { get { return OyunYoneticisi.Instance; } }
}
