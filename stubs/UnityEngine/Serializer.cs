// Stand-in for the Unity engine's serializer: which fields it keeps, the copy Instantiate makes of them, and the empty values it gives null ones.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

#pragma warning disable SYSLIB0050 // the [Serializable]/[NonSerialized] flags are what Unity reads

namespace UnityEngine
{
	internal static class Serializer
	{
		static readonly Assembly engine = typeof(Object).Assembly;
		static readonly Dictionary<Type, FieldInfo[]> cache = new Dictionary<Type, FieldInfo[]>();

		/// <summary>
		/// Script fields Unity serializes (public or [SerializeField], not static, readonly or [NonSerialized], of a
		/// serializable type); for the engine's own types every such field, private ones too.
		/// </summary>
		internal static FieldInfo[] Fields(Type type)
		{
			if (cache.TryGetValue(type, out FieldInfo[] found)) return found;
			var list = new List<FieldInfo>();
			for (Type t = type; t != null && t != typeof(Object) && t != typeof(object) && t != typeof(ValueType); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsNotSerialized || f.IsInitOnly) continue;
					if (t.Assembly == engine ? f.FieldType == typeof(object) || Kept(f.FieldType) : (f.IsPublic || f.IsDefined(typeof(SerializeField))) && Kept(f.FieldType))
						list.Add(f);
				}
			return cache[type] = list.ToArray();
		}

		static bool IsList(Type t) => t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>);
		static bool Kept(Type t) => t.IsArray ? t.GetArrayRank() == 1 && Element(t.GetElementType()) : IsList(t) ? Element(t.GetGenericArguments()[0]) : Element(t);
		static bool Element(Type t) => t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t) || EngineValue(t) || Custom(t);
		static bool EngineValue(Type t) => t.Assembly == engine && t.IsValueType;

		/// <summary>A [Serializable] class or struct of the game or the engine (not of .NET itself, not a delegate).</summary>
		static bool Custom(Type t) =>
			(t.Attributes & TypeAttributes.Serializable) != 0 && !t.IsAbstract && !t.IsPrimitive && !t.IsEnum && t != typeof(string)
			&& !typeof(Delegate).IsAssignableFrom(t) && !typeof(Object).IsAssignableFrom(t) && !EngineValue(t)
			&& (t.Assembly == engine || !t.IsGenericType && t.Assembly != typeof(object).Assembly && !t.Assembly.GetName().Name.StartsWith("System"));

		static object New(Type t)
		{
			try { return Activator.CreateInstance(t, true); }
			catch (MissingMethodException) { return RuntimeHelpers.GetUninitializedObject(t); }
		}

		internal static void CopyFields(object src, object dst, Dictionary<Object, Object> map, int depth = 0)
		{
			foreach (FieldInfo f in Fields(src.GetType()))
				f.SetValue(dst, Copy(f.GetValue(src), map, depth));
		}

		static object Copy(object v, Dictionary<Object, Object> map, int depth)
		{
			switch (v)
			{
				case null: return null;
				case Object o: return map.TryGetValue(o, out Object c) ? c : o;
				case string _: return v;
				case Array a:
					Array arr = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
					for (int i = 0; i < a.Length; i++) arr.SetValue(Copy(a.GetValue(i), map, depth), i);
					return arr;
				case IList l when IsList(v.GetType()):
					var list = (IList)New(v.GetType());
					foreach (object e in l) list.Add(Copy(e, map, depth));
					return list;
			}
			Type t = v.GetType();
			if (depth > 7 || !Custom(t)) return v;
			object n = New(t);
			CopyFields(v, n, map, depth + 1);
			return n;
		}

		/// <summary>Null strings, arrays, lists and [Serializable] objects become empty ones, nested ones too.</summary>
		internal static void FillNulls(object obj, int depth = 0)
		{
			if (depth > 7) return;
			foreach (FieldInfo f in Fields(obj.GetType()))
			{
				Type ft = f.FieldType;
				object v = f.GetValue(obj);
				if (v == null)
				{
					if (ft == typeof(string)) v = "";
					else if (ft.IsArray) v = Array.CreateInstance(ft.GetElementType(), 0);
					else if (IsList(ft) || Custom(ft)) v = New(ft);
					else continue;
					f.SetValue(obj, v);
				}
				if (Custom(v.GetType()))
				{
					FillNulls(v, depth + 1);
					if (v.GetType().IsValueType) f.SetValue(obj, v);
				}
			}
		}
	}
}
