// Stand-in for the Unity engine's UnityEngine.UI: Text, Image, Button, Slider, Toggle, ToggleGroup, GridLayoutGroup and their bases.
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.UI
{
	public class Graphic : MonoBehaviour
	{
		public Color color { get; set; } = Color.white;
	}

	public class Text : Graphic
	{
		public string text { get; set; } = "";
	}

	public class Image : Graphic
	{
		public Sprite sprite { get; set; }
	}

	public class Selectable : MonoBehaviour
	{
		public bool interactable { get; set; } = true;
	}

	public class Button : Selectable
	{
		[Serializable] public class ButtonClickedEvent : UnityEvent { }
		public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();
	}

	public class Slider : Selectable
	{
		[Serializable] public class SliderEvent : UnityEvent<float> { }
		float m_Value;
		public SliderEvent onValueChanged { get; set; } = new SliderEvent();
		/// <summary>
		/// Setting maxValue here does not re-clamp value; Unity's Slider clamps the current value
		/// to the new range and reports the change.
		/// </summary>
		public float maxValue { get; set; } = 1f;
		/// <summary>Clamped to 0..maxValue; a change invokes onValueChanged.</summary>
		public float value
		{
			get => m_Value;
			set
			{
				float v = Mathf.Clamp(value, 0f, maxValue);
				if (v == m_Value) return;
				m_Value = v;
				onValueChanged.Invoke(v);
			}
		}
	}

	public class Toggle : Selectable
	{
		[Serializable] public class ToggleEvent : UnityEvent<bool> { }
		bool m_IsOn;
		ToggleGroup m_Group;
		public ToggleEvent onValueChanged { get; set; } = new ToggleEvent();
		public ToggleGroup group
		{
			get => m_Group;
			set { m_Group?.toggles.Remove(this); m_Group = value; m_Group?.toggles.Add(this); }
		}
		/// <summary>A change invokes onValueChanged; turning on first turns the group's other toggles off.</summary>
		public bool isOn
		{
			get => m_IsOn;
			set
			{
				if (m_IsOn == value) return;
				if (value && m_Group != null)
					foreach (Toggle other in m_Group.toggles.ToArray())
						if (other != this) other.isOn = false;
				m_IsOn = value;
				onValueChanged.Invoke(value);
			}
		}
	}

	public class ToggleGroup : MonoBehaviour
	{
		internal readonly List<Toggle> toggles = new List<Toggle>();
	}

	public class GridLayoutGroup : MonoBehaviour
	{
		public Vector2 cellSize { get; set; } = new Vector2(100f, 100f);
		public Vector2 spacing { get; set; }
	}
}
