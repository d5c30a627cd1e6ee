// Stand-in for the Unity engine's PlayerPrefs: typed keys kept in persistentDataPath/PlayerPrefs.txt, one "type|key|value" a line.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;

namespace UnityEngine
{
	/// <summary>Read on first use (and after EngineHost.Reset); written by Save and by Application.Quit.</summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, KeyValuePair<char, string>> data;
		static string FilePath => Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt");

		static Dictionary<string, KeyValuePair<char, string>> Data
		{
			get
			{
				if (data != null) return data;
				data = new Dictionary<string, KeyValuePair<char, string>>();
				if (File.Exists(FilePath))
					foreach (string line in File.ReadAllLines(FilePath))
					{
						string[] p = line.Split('|');
						if (p.Length == 3 && p[0].Length == 1)
							data[Unescape(p[1])] = new KeyValuePair<char, string>(p[0][0], Unescape(p[2]));
					}
				return data;
			}
		}

		/// <summary>
		/// Dropping the cache makes the next access reread the file, so values set since the last
		/// Save are lost.
		/// </summary>
		internal static void Reload() => data = null;

		public static void Save()
		{
			Directory.CreateDirectory(Application.persistentDataPath);
			File.WriteAllLines(FilePath, Data.OrderBy(e => e.Key, System.StringComparer.Ordinal)
				.Select(e => e.Value.Key + "|" + Escape(e.Key) + "|" + Escape(e.Value.Value)));
		}

		internal static string Text() => string.Concat(Data.OrderBy(e => e.Key, System.StringComparer.Ordinal).Select(e => e.Key + " = " + e.Value.Value.Replace("\n", "\\n") + "\n"));

		static string Escape(string s) => s.Replace("\\", "\\\\").Replace("|", "\\p").Replace("\n", "\\n").Replace("\r", "\\r");
		static string Unescape(string s)
		{
			var sb = new StringBuilder();
			for (int i = 0; i < s.Length; i++)
			{
				char c = s[i];
				if (c == '\\' && i + 1 < s.Length)
				{
					c = s[++i];
					c = c == 'p' ? '|' : c == 'n' ? '\n' : c == 'r' ? '\r' : c;
				}
				sb.Append(c);
			}
			return sb.ToString();
		}

		static string Get(string key, char type) => Data.TryGetValue(key, out var v) && v.Key == type ? v.Value : null;
		static void Set(string key, char type, string value) => Data[key] = new KeyValuePair<char, string>(type, value ?? "");

		public static int GetInt(string key, int defaultValue = 0) => Get(key, 'i') is string v ? int.Parse(v, CultureInfo.InvariantCulture) : defaultValue;
		public static string GetString(string key, string defaultValue = "") => Get(key, 's') ?? defaultValue;
		public static void SetInt(string key, int value) => Set(key, 'i', value.ToString(CultureInfo.InvariantCulture));
		public static void SetString(string key, string value) => Set(key, 's', value);
		public static bool HasKey(string key) => Data.ContainsKey(key);
		public static void DeleteKey(string key) => Data.Remove(key);
	}
}
