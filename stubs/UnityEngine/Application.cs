// Stand-in for the Unity engine's Application, Time, Debug, Resources/TextAsset and SceneManager.
using System;
using System.IO;

namespace UnityEngine
{
	public static class Application
	{
		/// <summary>Loads at the end of the frame.</summary>
		public static void LoadLevel(int index) => EngineHost.RequestLoad(index);
		public static void LoadLevel(string name) => EngineHost.RequestLoad(name);
		/// <summary>progress rises 0.1 a frame to 0.9, then the scene loads at the end of that frame.</summary>
		public static AsyncOperation LoadLevelAsync(string levelName) => EngineHost.RequestAsync(levelName);
		public static int loadedLevel { get; internal set; }
		public static string loadedLevelName { get; internal set; } = "";
		/// <summary>OnApplicationQuit to every behaviour, PlayerPrefs saved, EngineHost.HasQuit set.</summary>
		public static void Quit() => EngineHost.Quit();
		/// <summary>The folder named by PERSISTENT_DATA_PATH, else ./persistent; absolute.</summary>
		public static string persistentDataPath
		{
			get
			{
				string p = Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH");
				return Path.GetFullPath(string.IsNullOrEmpty(p) ? "persistent" : p);
			}
		}
		public static bool isShowingSplashScreen => false;
		public static bool isPlaying => true;
		public static int targetFrameRate { get; set; } = -1;
		public static NetworkReachability internetReachability => EngineHost.Reachability;
	}

	/// <summary>30 frames a second: deltaTime = timeScale/30, unscaledDeltaTime = 1/30.</summary>
	public static class Time
	{
		internal static double t, ut;
		public static float unscaledTime => (float)ut;
		public static float deltaTime { get; private set; } = 1f / 30f;
		public static float unscaledDeltaTime => 1f / 30f;
		public static float timeScale { get; set; } = 1f;
		public static int frameCount { get; private set; }

		internal static void Advance()
		{
			deltaTime = timeScale / 30f;
			t += deltaTime;
			ut += 1.0 / 30.0;
			frameCount++;
		}

		internal static void Reset()
		{
			t = ut = 0;
			timeScale = 1f;
			deltaTime = 1f / 30f;
			frameCount = 0;
		}
	}

	/// <summary>Every message is a line on standard output.</summary>
	public static class Debug
	{
		static string Text(object message) => message == null ? "Null" : message.ToString();
		public static void Log(object message) => Console.WriteLine(Text(message));
		public static void LogWarning(object message) => Console.WriteLine("Warning: " + Text(message));
		public static void LogError(object message) => Console.WriteLine("Error: " + Text(message));
		public static void LogException(Exception exception) =>
			Console.WriteLine("Exception: " + exception.GetType().Name + ": " + exception.Message
				+ (exception.TargetSite == null ? "" : " (at " + exception.TargetSite.DeclaringType?.Name + "." + exception.TargetSite.Name + ")"));
		public static void DrawRay(Vector3 start, Vector3 dir, Color color = default, float duration = 0f, bool depthTest = true) { }
	}

	public class TextAsset : Object
	{
		public TextAsset(string text) { this.text = text; }
		public string text { get; }
	}

	/// <summary>Text assets only: Resources/NAME.txt (or .xml) beside the program; null when absent.</summary>
	public static class Resources
	{
		public static T Load<T>(string path) where T : Object
		{
			foreach (string ext in new[] { ".txt", ".xml" })
			{
				string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ext);
				if (File.Exists(file)) return new TextAsset(File.ReadAllText(file)) { name = Path.GetFileName(path) } as T;
			}
			return null;
		}
	}
}

namespace UnityEngine.SceneManagement
{
	/// <summary>Empty: the scripts only name this namespace in a `using` line.</summary>
	public static class SceneManager { }
}
