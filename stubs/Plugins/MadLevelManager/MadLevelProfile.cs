// Stand-in for the Mad Level Manager package's player profile: completed levels and level booleans,
// kept in PlayerPrefs "MadLevelProfile_<profile>" as plain text, one line an entry:
// `completed|Level 1` or `boolean|Level 1|star_1|True`.
using System.Collections.Generic;
using System.Text;
using UnityEngine;

namespace MadLevelManager
{
	public static class MadLevelProfile
	{
		static string profile = "DefaultProfile";
		static bool loaded;
		static readonly List<string> completed = new List<string>();
		static readonly Dictionary<string, bool> booleans = new Dictionary<string, bool>();

		public static void RegisterProfile(string profileName)
		{
			profile = profileName;
			LoadProfileFromString(PlayerPrefs.GetString(Key));
		}

		public static bool IsCompleted(string levelName)
		{
			EnsureLoaded();
			return completed.Contains(levelName);
		}

		public static void SetCompleted(string levelName, bool isCompleted)
		{
			EnsureLoaded();
			completed.Remove(levelName);
			if (isCompleted) completed.Add(levelName);
			Store();
		}

		public static bool GetLevelBoolean(string levelName, string property)
		{
			EnsureLoaded();
			bool value;
			return booleans.TryGetValue(levelName + "|" + property, out value) && value;
		}

		public static void SetLevelBoolean(string levelName, string property, bool value)
		{
			EnsureLoaded();
			booleans[levelName + "|" + property] = value;
			Store();
		}

		public static string SaveProfileToString()
		{
			EnsureLoaded();
			StringBuilder text = new StringBuilder();
			foreach (string level in completed) text.Append("completed|").Append(level).Append('\n');
			foreach (KeyValuePair<string, bool> entry in booleans) text.Append("boolean|").Append(entry.Key).Append('|').Append(entry.Value).Append('\n');
			return text.ToString();
		}

		// Replaces the profile's contents; null or empty text gives an empty profile.
		public static void LoadProfileFromString(string text)
		{
			loaded = true;
			completed.Clear();
			booleans.Clear();
			if (string.IsNullOrEmpty(text)) return;
			foreach (string line in text.Split('\n')) {
				string[] f = line.Trim().Split('|');
				if (f[0] == "completed" && f.Length == 2 && !completed.Contains(f[1])) completed.Add(f[1]);
				else if (f[0] == "boolean" && f.Length == 4) booleans[f[1] + "|" + f[2]] = f[3] == "True";
			}
		}

		public static void Save()
		{
			Store();
			PlayerPrefs.Save();
		}

		static string Key
		{
			get { return "MadLevelProfile_" + profile; }
		}

		static void EnsureLoaded()
		{
			if (!loaded) RegisterProfile(profile);
		}

		static void Store()
		{
			PlayerPrefs.SetString(Key, SaveProfileToString());
		}
	}
}
