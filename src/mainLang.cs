using UnityEngine;
using System.IO;
using System.Collections.Generic;
using System.Xml.Serialization;

/// <summary>
/// Kept across scenes. Language 0 is English and uses the fallbacks; other languages read
/// Resources/Language_N (a List of TextFormater written by XmlSerializer).
/// </summary>
public class mainLang : MonoBehaviour {
	public static mainLang Instance { get; private set; }
	private Dictionary<string, string> texts = new Dictionary<string, string>();

	void Awake(){
		if (Instance == null){
			Instance = this;
			DontDestroyOnLoad(gameObject);
		}else{
			Destroy(gameObject);
			Destroy(this);
			return;
		}
		LoadLanguage();
		GuiClassLang.replaceStatus = true;
	}

	public void LoadLanguage(){
		texts.Clear();
		int language = PlayerPrefs.GetInt("Language");
		if (language == 0){
			return;
		}
		TextAsset file = Resources.Load<TextAsset>("Language_" + language);
		XmlSerializer serializer = new XmlSerializer(typeof(List<TextFormater>));
		List<TextFormater> entries = serializer.Deserialize(new StringReader(file.text)) as List<TextFormater>;
		foreach (TextFormater entry in entries){
			texts[entry.name] = entry.content;
		}
	}

	/// <summary>
	/// The entry for key in the chosen language, else fallback.
	/// </summary>
	public static string gL(string key, string fallback){
		string text;
		if (Instance != null && Instance.texts.TryGetValue(key, out text)){
			return text;
		}
		return fallback;
	}
}
