// Stands in for NGUI (2.x UI kit, as modified by the game): Localization and UILocalize.
using System.Collections.Generic;
using UnityEngine;

// Looks keys up in the current language's "key = value" lines. A language is the TextAsset of that
// name in languages, or else the text file of that name in Resources.
public class Localization : MonoBehaviour
{
	static Localization mInstance;

	public string startingLanguage = "";
	public TextAsset[] languages = new TextAsset[0];
	string mLanguage;
	Dictionary<string, string> mDictionary = new Dictionary<string, string>();

	public static Localization instance
	{
		get
		{
			if (mInstance == null) mInstance = FindObjectOfType(typeof(Localization)) as Localization;
			return mInstance;
		}
	}

	void Awake() { if (mInstance == null) mInstance = this; }

	void Start() { if (mLanguage == null && !string.IsNullOrEmpty(startingLanguage)) currentLanguage = startingLanguage; }

	// Setting it loads that language and sends OnLocalize(this) to every object.
	public string currentLanguage
	{
		get { return mLanguage; }
		set
		{
			if (mLanguage == value) return;
			mLanguage = value;
			TextAsset asset = System.Array.Find(languages, a => a != null && a.name == value);
			if (asset == null && !string.IsNullOrEmpty(value)) asset = Resources.Load(value) as TextAsset;
			mDictionary.Clear();
			if (asset != null)
				foreach (string line in asset.text.Split('\n'))
				{
					int eq = line.IndexOf('=');
					if (eq > 0 && !line.StartsWith("//")) mDictionary[line.Substring(0, eq).Trim()] = line.Substring(eq + 1).Trim().Replace("\\n", "\n");
				}
			foreach (GameObject go in FindObjectsOfType(typeof(GameObject)))
				if (go.transform.parent == null) go.BroadcastMessage("OnLocalize", this, SendMessageOptions.DontRequireReceiver);
		}
	}

	// The key's text in the current language; when it has none, defaultValue or else the key itself.
	public static string Localize(string key, string defaultValue = null)
	{
		string val;
		Localization loc = instance;
		if (loc != null && key != null && loc.mDictionary.TryGetValue(key, out val)) return val;
		return string.IsNullOrEmpty(defaultValue) ? key : defaultValue;
	}
}

// Sets the UILabel on its object to the text of key (or of the label's own text when key is empty).
public class UILocalize : MonoBehaviour
{
	public string key = "";
	bool mStarted;

	void Start() { mStarted = true; Localize(); }
	void OnEnable() { if (mStarted) Localize(); }
	void OnLocalize(Localization loc) { Localize(); }

	void Localize()
	{
		UILabel label = GetComponent<UILabel>();
		if (label == null) return;
		if (string.IsNullOrEmpty(key)) key = label.text;
		label.text = Localization.Localize(key);
	}
}
