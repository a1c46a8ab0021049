/*
 * Keeps a single persistent instance that loads one text resource per language and splits it into
 * lines. GetText reads these lines by a one-based number.
 */
using UnityEngine;

[System.Serializable]
public class Language{
	public string name;
	public SystemLanguage[] langs;
	public Font font;
	public float fontCoof;
}

[System.Serializable]
public class Localization:MonoBehaviour{
	public Language[] langs;
	[System.NonSerializedAttribute]
	public static Localization use;
	public string folder = "Language";
	public string saveName;
	public int cLang;
	private string[] text;
	private TextAsset currentFile;

	public void Awake () {
		if(use == null){
			DontDestroyOnLoad(gameObject);
			use = this;
			ResetPath();
		}
		else
			Destroy(gameObject);
	}

	public void ResetPath () {
		saveName = PlayerPrefs.GetString("lang");
		// Without a saved choice, the first language that lists the system language is used,
		// falling back to the first entry.
		if(saveName == string.Empty)
			for(var i = 0; i < langs.Length; i++){
				foreach(var j in langs[i].langs)
					if(Application.systemLanguage == j){
						saveName = langs[i].name;
						cLang = i;
						break;
					}
				if(i + 1 == langs.Length && saveName == string.Empty)
					saveName = langs[0].name;
			}
		else
			for(var i = 0; i < langs.Length; i++)
				if(langs[i].name == saveName){
					cLang = i;
					break;
				}
		currentFile = (TextAsset)Resources.Load(folder + "/" + saveName);
		text = currentFile.text.Split('\n');
	}

	/// <summary>
	/// Numbers outside 1 to the line count, 0 included, return an empty string.
	/// </summary>
	static public string GetText (int v) {
		if(v > 0 && v <= use.text.Length)
			return use.text[v - 1];
		return string.Empty;
	}

	static public string[] GetArray (int v, string s) {
		return use.text[v - 1].Split(s[0]);
	}
}
