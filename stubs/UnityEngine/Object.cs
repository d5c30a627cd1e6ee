// Stand-in for the Unity engine's Object: names, null semantics for destroyed objects, Destroy, Instantiate, FindObjectOfType; plus the script attributes.
using System;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		static int lastId;
		[NonSerialized] internal int m_Id = ++lastId;
		[NonSerialized] internal bool m_Destroyed;
		[NonSerialized] string m_Name = "";

		public virtual string name { get => m_Name; set => m_Name = value; }
		public override string ToString() => name + " (" + GetType().FullName + ")";
		public override bool Equals(object other) => other is Object o ? this == o : other == null && this == null;
		public override int GetHashCode() => m_Id;

		/// <summary>As in Unity: a destroyed object equals null.</summary>
		public static bool operator ==(Object x, Object y)
		{
			if (x is null) return y is null || y.m_Destroyed;
			if (y is null) return x.m_Destroyed;
			return ReferenceEquals(x, y);
		}
		public static bool operator !=(Object x, Object y) => !(x == y);
		public static implicit operator bool(Object o) => o != null;

		public static void Destroy(Object obj, float t = 0f) => EngineHost.QueueDestroy(obj, t);
		public static void DestroyImmediate(Object obj) => EngineHost.DestroyNow(obj);
		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? (target as Component)?.m_GameObject;
			// Unity keeps only root objects across loads and warns for others; this stub sets the
			// flag on any GameObject it is given.
			if (go is not null) go.m_Persistent = true;
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) => EngineHost.Clone(original, position, rotation);

		/// <summary>Components (or GameObjects) of active scene objects, in creation order.</summary>
		public static Object[] FindObjectsOfType(Type type)
		{
			if (type == typeof(GameObject))
				return EngineHost.SceneObjects.Where(g => g.activeInHierarchy).ToArray<Object>();
			return EngineHost.all.Where(c => type.IsInstanceOfType(c) && !c.m_Destroyed && c.m_GameObject.activeInHierarchy).ToArray<Object>();
		}
		public static Object FindObjectOfType(Type type) => FindObjectsOfType(type).FirstOrDefault();
	}

	public class MissingReferenceException : Exception
	{
		public MissingReferenceException(string message) : base(message) { }
	}

	[AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
	[AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
	[AttributeUsage(AttributeTargets.Class)] public sealed class ExecuteInEditMode : Attribute { }

	[AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
	public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }

	[AttributeUsage(AttributeTargets.Field)]
	public class TooltipAttribute : Attribute { public TooltipAttribute(string tooltip) { } }
}
