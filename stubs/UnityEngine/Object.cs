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
		public int GetInstanceID() => m_Id;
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

		internal Object CloneRaw() { var o = (Object)MemberwiseClone(); o.m_Id = ++lastId; return o; }

		public static void Destroy(Object obj, float t = 0f) => EngineHost.QueueDestroy(obj, t);
		public static void DestroyImmediate(Object obj) => EngineHost.DestroyNow(obj);
		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? (target as Component)?.m_GameObject;
			if (go is not null) go.m_Persistent = true;
		}

		public static Object Instantiate(Object original) => EngineHost.Clone(original, null, default);
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) => EngineHost.Clone(original, position, rotation);
		public static T Instantiate<T>(T original) where T : Object => (T)EngineHost.Clone(original, null, default);

		/// <summary>Components (or GameObjects) of active scene objects, in creation order.</summary>
		public static Object[] FindObjectsOfType(Type type)
		{
			if (type == typeof(GameObject))
				return EngineHost.SceneObjects.Where(g => g.activeInHierarchy).ToArray<Object>();
			return EngineHost.all.Where(c => type.IsInstanceOfType(c) && !c.m_Destroyed && c.m_GameObject.activeInHierarchy).ToArray<Object>();
		}
		public static T[] FindObjectsOfType<T>() where T : Object => FindObjectsOfType(typeof(T)).Cast<T>().ToArray();
		public static Object FindObjectOfType(Type type) => FindObjectsOfType(type).FirstOrDefault();
		public static T FindObjectOfType<T>() where T : Object => (T)FindObjectOfType(typeof(T));
	}

	public class MissingReferenceException : Exception
	{
		public MissingReferenceException() { }
		public MissingReferenceException(string message) : base(message) { }
	}

	[AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
	[AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
	[AttributeUsage(AttributeTargets.Class)] public sealed class ExecuteInEditMode : Attribute { }

	[AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
	public class HeaderAttribute : Attribute { public readonly string header; public HeaderAttribute(string header) { this.header = header; } }

	[AttributeUsage(AttributeTargets.Field)]
	public class TooltipAttribute : Attribute { public readonly string tooltip; public TooltipAttribute(string tooltip) { this.tooltip = tooltip; } }

	[AttributeUsage(AttributeTargets.Class)]
	public class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }

	/// <summary>AddComponent adds the named components first when they are missing.</summary>
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute
	{
		public Type m_Type0, m_Type1, m_Type2;
		public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
		public RequireComponent(Type requiredComponent, Type requiredComponent2) : this(requiredComponent) { m_Type1 = requiredComponent2; }
		public RequireComponent(Type requiredComponent, Type requiredComponent2, Type requiredComponent3) : this(requiredComponent, requiredComponent2) { m_Type2 = requiredComponent3; }
	}
}
