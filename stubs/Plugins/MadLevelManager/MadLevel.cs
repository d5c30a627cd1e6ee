// Stand-in for the Mad Level Manager package's level loader: level names map to a scene index and
// arguments through Resources/MadLevelConfiguration.txt (`Name|SceneIndex|Arguments` a line).
using UnityEngine;

namespace MadLevelManager
{
	public static class MadLevel
	{
		public static string currentLevelName = "MainMenu";
		public static string arguments = "";

		public static void LoadLevelByName(string levelName)
		{
			TextAsset config = Resources.Load<TextAsset>("MadLevelConfiguration");
			if (config != null) {
				foreach (string raw in config.text.Split('\n')) {
					string line = raw.Trim();
					if (line.Length == 0 || line.StartsWith("#")) continue;
					string[] f = line.Split('|');
					int scene;
					if (f.Length < 2 || f[0].Trim() != levelName || !int.TryParse(f[1].Trim(), out scene)) continue;
					currentLevelName = levelName;
					arguments = f.Length > 2 ? f[2].Trim() : "";
					Debug.Log("[MadLevel] load " + levelName + " (scene " + scene + ", arguments \"" + arguments + "\")");
					Application.LoadLevel(scene);
					return;
				}
			}
			Debug.LogError("[MadLevel] unknown level " + levelName);
		}
	}
}
