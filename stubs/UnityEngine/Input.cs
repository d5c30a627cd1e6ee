// Stand-in for the Unity engine's Input, Screen, QualitySettings and SleepTimeout, with their enums and the IMGUI Event.
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>Set by the host through EngineHost; a pressed key is down for one frame.</summary>
	public static class Input
	{
		internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
		public static bool GetKeyDown(KeyCode key) => keys.Contains(key);
		public static Vector3 acceleration { get; internal set; }
		public static DeviceOrientation deviceOrientation { get; internal set; }
		public static bool compensateSensors { get; set; } = true;

		internal static void Reset()
		{
			keys.Clear();
			acceleration = Vector3.zero;
			deviceOrientation = DeviceOrientation.Unknown;
		}
	}

	public static class Screen
	{
		public static int width => 1920;
		public static int height => 1080;
		public static ScreenOrientation orientation { get; set; } = ScreenOrientation.LandscapeLeft;
		public static bool autorotateToLandscapeLeft { get; set; } = true;
		public static bool autorotateToLandscapeRight { get; set; } = true;
		public static bool autorotateToPortrait { get; set; } = true;
		public static bool autorotateToPortraitUpsideDown { get; set; } = true;
		public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
		public const int SystemSetting = -2;
	}

	public static class QualitySettings
	{
		public static int vSyncCount { get; set; } = 1;
		public static int antiAliasing { get; set; }
	}

	public enum DeviceOrientation { Unknown, LandscapeLeft = 3, LandscapeRight = 4 }
	public enum ScreenOrientation { LandscapeLeft = 3, AutoRotation = 5 }
	public enum NetworkReachability { NotReachable, ReachableViaLocalAreaNetwork = 2 }

	public enum KeyCode
	{
		None = 0, Escape = 27,
		A = 97, B = 98, G = 103, H = 104, R = 114, U = 117, Y = 121
	}

	public enum EventType { KeyDown = 4, KeyUp = 5 }

	/// <summary>The IMGUI event; the host or a test sets current.</summary>
	public class Event
	{
		public static Event current { get; set; }
		public EventType type { get; set; }
		public KeyCode keyCode { get; set; }
		public bool control { get; set; }
	}
}
