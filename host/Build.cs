/*
 * Helpers that create scene objects and attach components, used by every scene builder. Each
 * helper makes one GameObject, with a RectTransform for the UI ones. It parents the object without
 * moving it in the world, optionally deactivates it, then adds a single component. Button, slider
 * and toggle callbacks are stored as persistent calls by target and method name, which Game.Click
 * later finds by that name. Panel splits its work between a new inactive child and a
 * ShownByAnimator added to the parent.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

namespace Host
{
	/// <summary>
	/// Small helpers the scene builders use to make objects as the editor would: a name, a parent,
	/// components, and Inspector-wired UI calls.
	/// </summary>
	static class Build
	{
		public static GameObject Go(string name, GameObject parent = null, bool active = true)
		{
			GameObject go = new GameObject(name);
			// Passing false keeps the child's local position, rotation and scale. The overload
			// below can therefore set localPosition relative to the parent.
			if (parent != null)
				go.transform.SetParent(parent.transform, false);
			// The object is deactivated only after it is parented.
			if (!active)
				go.SetActive(false);
			return go;
		}

		public static GameObject Go(string name, GameObject parent, Vector3 localPosition)
		{
			GameObject go = Go(name, parent);
			go.transform.localPosition = localPosition;
			return go;
		}

		public static RectTransform Ui(string name, GameObject parent, bool active = true)
		{
			// Creating the object with a RectTransform makes the cast on the return line valid.
			GameObject go = new GameObject(name, typeof(RectTransform));
			if (parent != null)
				go.transform.SetParent(parent.transform, false);
			if (!active)
				go.SetActive(false);
			return (RectTransform)go.transform;
		}

		public static Text Label(string name, GameObject parent, string text = "")
		{
			Text label = Ui(name, parent).gameObject.AddComponent<Text>();
			label.text = text;
			return label;
		}

		public static Button Btn(string name, GameObject parent, UnityEngine.Object target, string method, object argument = null)
		{
			Button button = Ui(name, parent).gameObject.AddComponent<Button>();
			// The call is kept with its method name and optional fixed argument, so a button may
			// carry several calls that are told apart by name.
			button.onClick.AddPersistentCall(target, method, argument);
			return button;
		}

		public static Slider Slide(string name, GameObject parent, UnityEngine.Object target, string method)
		{
			Slider slider = Ui(name, parent).gameObject.AddComponent<Slider>();
			// The slider ranges up to 100. The settings sliders built by MenuScenes rely on this
			// range.
			slider.maxValue = 100f;
			slider.onValueChanged.AddPersistentCall(target, method);
			return slider;
		}

		public static Toggle Tick(string name, GameObject parent, UnityEngine.Object target, string method, object argument)
		{
			Toggle toggle = Ui(name, parent).gameObject.AddComponent<Toggle>();
			toggle.onValueChanged.AddPersistentCall(target, method, argument);
			return toggle;
		}

		public static Animator Anim(GameObject go)
		{
			return go.AddComponent<Animator>();
		}

		/// <summary>An inactive panel under parent, shown while one of the bools of parent's Animator is true.</summary>
		public static GameObject Panel(string name, GameObject parent, params string[] bools)
		{
			GameObject panel = Ui(name, parent, false).gameObject;
			// A ShownByAnimator is added to the parent on every call. A parent with two panels
			// therefore carries two such components, each with its own bool names.
			ShownByAnimator shown = parent.AddComponent<ShownByAnimator>();
			shown.panel = panel;
			shown.bools = bools;
			return panel;
		}

		public static Collider Trigger(GameObject go, float radius)
		{
			Collider collider = go.AddComponent<SphereCollider>();
			collider.isTrigger = true;
			collider.radius = radius;
			return collider;
		}
	}
}
