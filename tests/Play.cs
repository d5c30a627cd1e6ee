using System;
using System.IO;
using Host;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
	/// <summary>
	/// One game run for a test: its own persistent folder, the host started at scene 0, commands
	/// played through the host and everything printed kept in Output.
	/// </summary>
	public class Play : IDisposable
	{
		readonly StringWriter output = new StringWriter();
		readonly TextWriter console = Console.Out;
		public readonly string Folder = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));

		public Play()
		{
			Directory.CreateDirectory(Folder);
			Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", Folder);
			Console.SetOut(output);
			EngineHost.Reset();
			Restart();
		}

		/// <summary>Starts the game again, as a new process would, on the PlayerPrefs saved so far.</summary>
		public Play Restart()
		{
			PlayerPrefs.Save();
			UnityEngine.Random.seed = 7;
			Host.Game.Start();
			return this;
		}

		/// <summary>A started game with the welcome popup collected.</summary>
		public static Play Started() => new Play().Do("frames 10", "click AdsCanvas/Popup/Collect collectGold");

		public string Output => output.ToString();

		/// <summary>Runs host commands, one a line.</summary>
		public Play Do(params string[] commands)
		{
			foreach (string command in commands)
				Host.Game.Execute(command);
			return this;
		}

		public static GameObject Find(string path) => EngineHost.FindAny(path);

		public static T Get<T>(string path) where T : Component => EngineHost.FindAny(path).GetComponent<T>();

		public void Dispose()
		{
			Console.SetOut(console);
			try { Directory.Delete(Folder, true); } catch (IOException) { }
		}
	}
}
