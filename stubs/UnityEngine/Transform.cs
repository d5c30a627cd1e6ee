// Stand-in for the Unity engine's Transform and RectTransform: the hierarchy, local and world position, rotation and scale.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Transform : Component, IEnumerable
	{
		[SerializeField] internal Vector3 lp;
		[SerializeField] internal Quaternion lr = Quaternion.identity;
		[SerializeField] internal Vector3 ls = Vector3.one;
		[NonSerialized] internal Transform m_Parent;
		[NonSerialized] internal List<Transform> m_Children = new List<Transform>();

		public Vector3 localPosition { get => lp; set => lp = value; }
		public Quaternion localRotation { get => lr; set => lr = Quaternion.Normalized(value); }
		public Vector3 localScale { get => ls; set => ls = value; }
		public Vector3 localEulerAngles { get => lr.eulerAngles; set => lr = Quaternion.Euler(value); }

		public Vector3 position
		{
			get => m_Parent is null ? lp : m_Parent.TransformPoint(lp);
			set => lp = m_Parent is null ? value : m_Parent.InverseTransformPoint(value);
		}

		public Quaternion rotation
		{
			get => m_Parent is null ? lr : m_Parent.rotation * lr;
			set => lr = m_Parent is null ? Quaternion.Normalized(value) : Quaternion.Inverse(m_Parent.rotation) * Quaternion.Normalized(value);
		}

		public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
		public Vector3 lossyScale => m_Parent is null ? ls : Vector3.Scale(m_Parent.lossyScale, ls);
		public Vector3 forward => rotation * Vector3.forward;
		public Vector3 up => rotation * Vector3.up;

		public Vector3 TransformPoint(Vector3 p)
		{
			Vector3 q = lp + lr * Vector3.Scale(ls, p);
			return m_Parent is null ? q : m_Parent.TransformPoint(q);
		}

		public Vector3 InverseTransformPoint(Vector3 p)
		{
			if (m_Parent is not null) p = m_Parent.InverseTransformPoint(p);
			Vector3 q = Quaternion.Inverse(lr) * (p - lp);
			return new Vector3(Div(q.x, ls.x), Div(q.y, ls.y), Div(q.z, ls.z));
		}

		static float Div(float a, float b) => b == 0f ? 0f : a / b;
		/// <summary>Turns by the Euler angles about the object's own axes.</summary>
		public void Rotate(float xAngle, float yAngle, float zAngle) => lr = Quaternion.Normalized(lr * Quaternion.Euler(xAngle, yAngle, zAngle));
		public Vector3 InverseTransformDirection(Vector3 d) => Quaternion.Inverse(rotation) * d;

		/// <summary>Setting it keeps the world position, as SetParent(p) does.</summary>
		public Transform parent { get => m_Parent; set => SetParent(value, true); }
		public void SetParent(Transform p) => SetParent(p, true);
		public void SetParent(Transform p, bool worldPositionStays)
		{
			if (p is not null && p.m_Destroyed) p = null;
			for (Transform t = p; t is not null; t = t.m_Parent)
				if (t == this) { Debug.LogError("Cannot make " + name + " a child of itself"); return; }
			Vector3 wp = position, wsc = lossyScale;
			Quaternion wr = rotation;
			bool wasActive = m_GameObject.activeInHierarchy;
			Unlink();
			Link(p);
			if (worldPositionStays)
			{
				position = wp;
				rotation = wr;
				Vector3 ps = p is null ? Vector3.one : p.lossyScale;
				ls = new Vector3(Div(wsc.x, ps.x), Div(wsc.y, ps.y), Div(wsc.z, ps.z));
			}
			if (wasActive != m_GameObject.activeInHierarchy)
				EngineHost.Refresh(m_GameObject);
		}

		internal void Unlink()
		{
			if (m_Parent is not null) m_Parent.m_Children.Remove(this);
			else (m_GameObject.m_Prefab ? EngineHost.prefabs : EngineHost.roots).Remove(m_GameObject);
			m_Parent = null;
		}

		internal void Link(Transform p)
		{
			m_Parent = p;
			if (p is not null) p.m_Children.Add(this);
			else (m_GameObject.m_Prefab ? EngineHost.prefabs : EngineHost.roots).Add(m_GameObject);
		}

		public int childCount => m_Children.Count;
		public Transform GetChild(int index) => m_Children[index];

		/// <summary>A child by name or relative path "a/b", inactive ones included.</summary>
		public Transform Find(string path)
		{
			Transform t = this;
			foreach (string part in path.Split('/'))
				if ((t = t.m_Children.FirstOrDefault(c => c.m_GameObject.name == part)) is null) return null;
			return t;
		}
		public Transform FindChild(string path) => Find(path);

		public IEnumerator GetEnumerator() => m_Children.ToArray().GetEnumerator();
	}

	public class RectTransform : Transform
	{
		/// <summary>
		/// Here it is just localPosition's x and y; Unity measures anchoredPosition from the anchor
		/// reference point, and this stub has no anchors.
		/// </summary>
		public Vector2 anchoredPosition { get => new Vector2(lp.x, lp.y); set { lp.x = value.x; lp.y = value.y; } }
		public Vector2 sizeDelta { get; set; } = new Vector2(100f, 100f);
		public Vector2 pivot { get; set; } = new Vector2(0.5f, 0.5f);
		/// <summary>
		/// Plain values here; in Unity, setting offsetMin or offsetMax changes sizeDelta and
		/// anchoredPosition, and reading them derives them from those.
		/// </summary>
		public Vector2 offsetMin { get; set; }
		public Vector2 offsetMax { get; set; }
		public Rect rect => new Rect(-sizeDelta.x * pivot.x, -sizeDelta.y * pivot.y, sizeDelta.x, sizeDelta.y);

		/// <summary>Bottom-left, top-left, top-right, bottom-right of the rect, in world space.</summary>
		public void GetWorldCorners(Vector3[] corners)
		{
			Rect r = rect;
			corners[0] = TransformPoint(new Vector3(r.xMin, r.yMin));
			corners[1] = TransformPoint(new Vector3(r.xMin, r.yMax));
			corners[2] = TransformPoint(new Vector3(r.xMax, r.yMax));
			corners[3] = TransformPoint(new Vector3(r.xMax, r.yMin));
		}
	}

	public static class RectTransformUtility
	{
		/// <summary>Without a camera (an overlay canvas) world and screen coincide; with one, as Camera.WorldToScreenPoint.</summary>
		public static Vector2 WorldToScreenPoint(Camera cam, Vector3 worldPoint) => cam == null ? (Vector2)worldPoint : (Vector2)cam.WorldToScreenPoint(worldPoint);
	}
}
