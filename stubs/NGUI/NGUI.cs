// Stand-in for NGUI (not available here): widgets that hold their state, and Localization reading
// Resources/<language>.txt files of "Key = Value" lines.
using System.Collections.Generic;
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public Color color = Color.white;
}

public class UILabel : UIWidget
{
	public string text = "";
}

public class UISprite : UIWidget
{
	public string spriteName = "";
	public float fillAmount = 1;
	/// <summary>Sizes the sprite to its art; the art is blank here, so nothing changes.</summary>
	public void MakePixelPerfect() { }
}

public class UISlider : MonoBehaviour { }

public class UIAnchor : MonoBehaviour { }

public class Localization
{
	static Localization current;
	public static Localization instance { get { return current ?? (current = new Localization { currentLanguage = "English" }); } }

	string language;
	readonly Dictionary<string, string> values = new Dictionary<string, string>();

	/// <summary>Setting the language loads Resources/&lt;language&gt;.txt.</summary>
	public string currentLanguage
	{
		get { return language; }
		set
		{
			language = value;
			values.Clear();
			var file = Resources.Load(value) as TextAsset;
			if (file == null) { Debug.LogError("Localization: no file for " + value); return; }
			foreach (string line in file.text.Split('\n'))
			{
				int eq = line.IndexOf('=');
				if (eq > 0) values[line.Substring(0, eq).Trim()] = line.Substring(eq + 1).Trim().Replace("\\n", "\n");
			}
		}
	}

	/// <summary>The text for a key, or the key itself where there is none.</summary>
	public string Get(string key)
	{
		string v;
		return values.TryGetValue(key, out v) ? v : key;
	}
}
