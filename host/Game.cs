/*
 * Runs the game without a player, driven by text commands. Start restores static fields, registers
 * each scene builder under its build index and loads scene 0. Run feeds lines to Execute until the
 * engine reports a quit. Execute strips comments, splits the words and dispatches through Command,
 * printing any failure after "! " and going on with the next line. Commands that act on the game
 * advance at least one frame through EngineHost, so their effects land before the next command;
 * show, inspect and prefs only print.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Host
{
	/// <summary>
	/// Does the engine's part for the game's scripts: registers the scenes of the build list, starts
	/// at scene 0 and turns typed commands into frames and input.
	/// </summary>
	public static class Game
	{
		/// <summary>
		/// Holds each static field paired with the value it had when Start first ran.
		/// </summary>
		static List<KeyValuePair<FieldInfo, object>> initialStatics;

		/// <summary>
		/// A fresh start, as a new process would have: the engine and every static of the game and
		/// its packages back at their first values, then scene 0.
		/// </summary>
		public static void Start()
		{
			// Statics are restored before the engine reset and before scene 0 rebuilds anything,
			// so the new scene starts from the first values.
			RestoreStatics();
			EngineHost.Reset();
			EngineHost.RegisterScene(0, "MainMenu", MenuScenes.MainMenu);
			EngineHost.RegisterScene(1, "LevelMode", MenuScenes.LevelMode);
			EngineHost.RegisterScene(2, "Level", DrivingScene.Build);
			EngineHost.RegisterScene(3, "Shop", MenuScenes.Shop);
			EngineHost.RegisterScene(4, "Loading", MenuScenes.Loading);
			EngineHost.RegisterScene(22, "Language", MenuScenes.Language);
			EngineHost.LoadScene(0);
		}

		static void RestoreStatics()
		{
			// The first call only records the values and returns. Every later call puts them back.
			if (initialStatics == null)
			{
				initialStatics = new List<KeyValuePair<FieldInfo, object>>();
				// The game's assembly is located through unityAdsME. Open generic types are
				// skipped because their static fields cannot be read.
				foreach (Type type in typeof(unityAdsME).Assembly.GetTypes().Where(t => !t.ContainsGenericParameters))
					foreach (FieldInfo field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (!field.IsLiteral)
							initialStatics.Add(new KeyValuePair<FieldInfo, object>(field, field.GetValue(null)));
				return;
			}
			foreach (KeyValuePair<FieldInfo, object> entry in initialStatics)
			{
				object value = entry.Value;
				// The recorded value is the same object the field still points to, so resetting
				// the field alone would bring back a filled collection. Growable lists and
				// dictionaries are emptied instead. Arrays are fixed size and keep their contents.
				if (value is IList list && !list.IsFixedSize)
					list.Clear();
				else if (value is IDictionary dictionary)
					dictionary.Clear();
				// Readonly fields are not reassigned; only their collection contents are cleared
				// above.
				if (!entry.Key.IsInitOnly)
					entry.Key.SetValue(null, value);
			}
		}

		/// <summary>Runs every command of the reader, one a line; stops after quit.</summary>
		public static void Run(TextReader input)
		{
			string line;
			// The quit flag is checked before each read, so lines after "quit" are never executed.
			while (!EngineHost.HasQuit && (line = input.ReadLine()) != null)
				Execute(line);
		}

		public static void Execute(string line)
		{
			// '#' starts a comment anywhere on the line, including inside argument text.
			int comment = line.IndexOf('#');
			if (comment >= 0)
				line = line.Substring(0, comment);
			// A null separator array splits on any whitespace.
			string[] words = line.Trim().Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0)
				return;
			try
			{
				Command(words[0], words.Skip(1).ToArray());
			}
			catch (Exception e)
			{
				// An inner exception, such as one wrapped by a reflective call, gives the more
				// telling message.
				Console.WriteLine("! " + (e.InnerException ?? e).Message);
			}
		}

		static void Command(string name, string[] args)
		{
			switch (name)
			{
				case "frames": EngineHost.Frames(int.Parse(args[0])); break;
				// Seconds convert at 30 frames each: "seconds 1.5" runs 1.5 × 30 = 45 frames.
				case "seconds": EngineHost.Frames((int)Math.Round(Number(args[0]) * 30f)); break;
				// Every word after the method name joins into one argument, so "click X setName a
				// b" passes "a b". With no further words, the argument is null.
				case "click": Click(Find(args[0]), args[1], args.Length > 2 ? string.Join(" ", args.Skip(2)) : null); break;
				case "down": Pointer(args, EventTriggerType.PointerDown); break;
				case "drag": Pointer(args, EventTriggerType.Drag); break;
				case "up": Pointer(args, EventTriggerType.PointerUp); break;
				// Key names are matched without regard to case, then one frame runs so the press
				// is seen.
				case "key": EngineHost.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), args[0], true)); EngineHost.Frame(); break;
				case "tilt":
					EngineHost.SetAcceleration(new Vector3(Number(args[0]), Number(args[1]), Number(args[2])));
					// A fourth word, if given, also sets the device orientation.
					if (args.Length > 3)
						EngineHost.SetDeviceOrientation((DeviceOrientation)Enum.Parse(typeof(DeviceOrientation), args[3], true));
					break;
				case "trigger": Trigger(Find(args[0])); break;
				// The crash value is added to the player's accumulated deformation, not assigned.
				case "crash": Player().GetComponent<EVP.VehicleDamage>().totalDeform += Number(args[0]); break;
				case "roll": Roll(Player().transform, Number(args[0])); break;
				case "event": Find(args[0]).SendMessage(args[1]); break;
				case "focus": EngineHost.SetFocus(bool.Parse(args[0])); break;
				// Every value other than "off" means the network is reachable.
				case "network": EngineHost.Reachability = args[0] == "off" ? NetworkReachability.NotReachable : NetworkReachability.ReachableViaLocalAreaNetwork; break;
				case "dialog": MobileNativeDialog.Answer(args[0] == "yes"); break;
				case "load": MadLevelManager.MadLevel.LoadLevelByName(string.Join(" ", args)); EngineHost.Frame(); break;
				case "scene":
					int index;
					// A numeric argument loads by build index; "scene 2" builds DrivingScene.
					// Anything else is joined and loaded as a scene name.
					if (int.TryParse(args[0], out index))
						Application.LoadLevel(index);
					else
						Application.LoadLevel(string.Join(" ", args));
					EngineHost.Frame();
					break;
				case "show": Show(); break;
				case "inspect": Inspect(Find(args[0])); break;
				case "prefs": Console.Write(EngineHost.PlayerPrefsText()); break;
				case "quit": Application.Quit(); break;
				default: Console.WriteLine("! unknown command " + name); break;
			}
		}

		static float Number(string text)
		{
			// The invariant culture makes "1.5" parse the same on every machine.
			return float.Parse(text, CultureInfo.InvariantCulture);
		}

		static GameObject Find(string path)
		{
			// GameObject.Find sees only active objects, so a path under an inactive panel fails
			// here with this message.
			GameObject go = GameObject.Find(path);
			if (go == null)
				throw new ArgumentException("no active object " + path);
			return go;
		}

		static void Trigger(GameObject go)
		{
			Collider collider = go.GetComponent<Collider>();
			if (collider == null || !collider.isTrigger)
				throw new ArgumentException(go.name + " has no trigger collider");
			// The player's collider is sent as the entering collider. If no player is active,
			// Player returns null and the call throws, which Execute reports.
			go.SendMessage("OnTriggerEnter", Player().GetComponent<Collider>());
		}

		static void Roll(Transform car, float degrees)
		{
			Vector3 angles = car.eulerAngles;
			// The roll angle is set absolutely on z, while pitch and heading are kept.
			car.eulerAngles = new Vector3(angles.x, angles.y, degrees);
		}

		static GameObject Player()
		{
			return GameObject.FindWithTag("Player");
		}

		/// <summary>
		/// A tap on a button, a slider moved to ARG or a toggle switched on: the persistent call
		/// named METHOD on PATH runs, as the Inspector wired it (with its fixed argument, else ARG).
		/// </summary>
		static void Click(GameObject go, string method, string argument)
		{
			Slider slider = go.GetComponent<Slider>();
			Toggle toggle = go.GetComponent<Toggle>();
			Button button = go.GetComponent<Button>();
			// The checks are ordered: a slider wins over a toggle, and a toggle over a button,
			// when an object has more than one.
			if (slider != null)
			{
				slider.value = Number(argument);
			}
			else if (toggle != null)
			{
				// Any argument other than "false", including none, switches the toggle on.
				toggle.isOn = argument != "false";
			}
			else if (button != null && button.interactable)
			{
				// The matching calls are copied first, so a call that edits the button's list does
				// not disturb the loop. A button whose calls all have other names does nothing.
				foreach (var call in button.onClick.PersistentCalls.Where(c => c.methodName == method).ToList())
					call.Invoke(argument);
			}
			else
			{
				Console.WriteLine("! " + go.name + " takes no click");
			}
			// A frame runs even when the object took no click.
			EngineHost.Frame();
		}

		static void Pointer(string[] args, EventTriggerType type)
		{
			GameObject go = Find(args[0]);
			PointerEventData data = new PointerEventData(null);
			data.position = new Vector2(Number(args[1]), Number(args[2]));
			data.selectedObject = go;
			// The object must have an EventTrigger, or the lookup throws. Only entries for the
			// given event type run, each receiving the same data with the position from the second
			// and third words.
			foreach (EventTrigger.Entry entry in go.GetComponent<EventTrigger>().triggers.Where(e => e.eventID == type).ToList())
				entry.callback.Invoke(data);
			EngineHost.Frame();
		}

		static void Show()
		{
			foreach (GameObject go in EngineHost.SceneObjects)
			{
				Text text = go.GetComponent<Text>();
				// Only active, non-empty Text components are printed, with line breaks flattened
				// so each prints on one line.
				if (go.activeInHierarchy && text != null && !string.IsNullOrEmpty(text.text))
					Console.WriteLine(Path(go) + ": " + text.text.Replace("\n", " "));
			}
		}

		static void Inspect(GameObject go)
		{
			Console.WriteLine(Path(go) + (go.activeInHierarchy ? "" : " (inactive)") + " tag " + go.tag + " at " + go.transform.position);
			foreach (Component component in go.GetComponents<Component>())
			{
				Console.WriteLine("  " + component.GetType().Name);
				if (component is Behaviour behaviour)
					Console.WriteLine("    enabled = " + behaviour.enabled);
				if (component is Animator animator)
					foreach (string parameter in animator.Parameters)
						Console.WriteLine("    " + parameter);
				foreach (FieldInfo field in component.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
					Console.WriteLine("    " + field.Name + " = " + Describe(field.GetValue(component)));
			}
		}

		static string Describe(object value)
		{
			if (value is UnityEngine.Object unityObject)
				return unityObject == null ? "null" : unityObject.name;
			// Strings are left out here because they are also enumerable, character by character.
			if (value is IEnumerable items && !(value is string))
				return "[" + string.Join(", ", items.Cast<object>().Select(Describe)) + "]";
			return value == null ? "null" : Convert.ToString(value, CultureInfo.InvariantCulture);
		}

		public static string Path(GameObject go)
		{
			Transform parent = go.transform.parent;
			// The path is built from the root down, e.g. "InGameMenus/PausePanel/Resume", the same
			// form Find accepts.
			return parent == null ? go.name : Path(parent.gameObject) + "/" + go.name;
		}
	}
}
