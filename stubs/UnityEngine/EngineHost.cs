// Stand-in for the Unity engine's player loop: the scene table and scene loads, the frame, messages by reflection, Destroy and Instantiate; driven by the host and the tests.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class EngineHost
	{
		internal sealed class Invocation
		{
			internal readonly MonoBehaviour target;
			internal readonly string method;
			internal readonly float rate;
			internal double due;
			internal Invocation(MonoBehaviour target, string method, float time, float rate) { this.target = target; this.method = method; this.rate = rate; due = Time.t + time; }
		}

		internal static readonly List<Component> all = new List<Component>();      // live scene components, in creation order
		internal static readonly List<GameObject> roots = new List<GameObject>();  // live scene roots
		internal static readonly List<GameObject> prefabs = new List<GameObject>();
		internal static readonly List<Invocation> invokes = new List<Invocation>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly Dictionary<int, KeyValuePair<string, Action>> scenes = new Dictionary<int, KeyValuePair<string, Action>>();
		static List<KeyValuePair<Object, double>> destroyQueue = new List<KeyValuePair<Object, double>>();
		static readonly Dictionary<(Type, string, bool), MethodInfo> methods = new Dictionary<(Type, string, bool), MethodInfo>();
		static object pendingLoad, asyncTarget;
		static AsyncOperation pendingAsync;

		static bool Building { get; set; }
		public static NetworkReachability Reachability { get; set; } = NetworkReachability.ReachableViaLocalAreaNetwork;
		public static bool HasQuit { get; private set; }

		/// <summary>Every object gone (silently), no scenes, no pending work, time at 0, PlayerPrefs read again from disk.</summary>
		public static void Reset()
		{
			foreach (GameObject root in roots.Concat(prefabs).ToList())
				foreach (GameObject g in Subtree(root).ToList())
				{
					g.m_Destroyed = true;
					foreach (Component c in g.comps) c.m_Destroyed = true;
				}
			roots.Clear(); prefabs.Clear(); all.Clear(); invokes.Clear(); coroutines.Clear(); scenes.Clear(); destroyQueue.Clear();
			pendingLoad = asyncTarget = null;
			pendingAsync = null;
			Building = HasQuit = false;
			Reachability = NetworkReachability.ReachableViaLocalAreaNetwork;
			Application.loadedLevel = 0;
			Application.loadedLevelName = "";
			Time.Reset();
			Input.Reset();
			PlayerPrefs.Reload();
		}

		public static void RegisterScene(int index, string name, Action build) => scenes[index] = new KeyValuePair<string, Action>(name, build);

		public static void LoadScene(int index)
		{
			if (scenes.TryGetValue(index, out var scene)) Load(index, scene.Key, scene.Value);
			else Debug.LogError("Scene with build index " + index + " couldn't be loaded because it has not been added to the build settings.");
		}

		/// <summary>A registered name, else scene 0, the game's start.</summary>
		public static void LoadScene(string name)
		{
			foreach (var scene in scenes)
				if (scene.Value.Key == name) { Load(scene.Key, name, scene.Value.Value); return; }
			// A name with no registered scene loads scene 0 here, unlike Unity, which logs that
			// the scene is not in the build settings and loads nothing.
			LoadScene(0);
		}

		static void Load(int index, string name, Action build)
		{
			pendingLoad = asyncTarget = null;
			pendingAsync = null;
			foreach (GameObject root in roots.ToList())
				if (!root.m_Persistent) DestroyNow(root);
			Application.loadedLevel = index;
			Application.loadedLevelName = name;
			Building = true;
			try { build?.Invoke(); }
			finally { Building = false; }
			foreach (Behaviour b in all.OfType<Behaviour>().ToList()) UpdateState(b);
			FlushDestroys();
			SendMessageToAll("OnLevelWasLoaded", index);
		}

		internal static void RequestLoad(object target) => pendingLoad = target;
		internal static AsyncOperation RequestAsync(object target)
		{
			asyncTarget = target;
			return pendingAsync = new AsyncOperation();
		}

		/// <summary>Marks root and its descendants as an asset: out of the scene, no messages, kept across loads.</summary>
		public static GameObject MakePrefab(GameObject root)
		{
			root.m_Transform.Unlink();
			foreach (GameObject g in Subtree(root).ToList())
			{
				g.m_Prefab = true;
				foreach (Behaviour b in g.comps.OfType<Behaviour>()) b.m_Live = false;
			}
			all.RemoveAll(c => c.m_GameObject.m_Prefab);
			root.m_Transform.Link(null);
			return root;
		}

		public static void Frames(int n) { for (int i = 0; i < n; i++) Frame(); }

		/// <summary>One frame: Start, FixedUpdate, agents, Update, invokes and coroutines, LateUpdate, destroys, a pending load
		/// (an async one once its progress, rising 0.1 a frame, has shown 0.9 for a frame).</summary>
		public static void Frame()
		{
			Time.Advance();
			for (int pass = 0; pass < 10; pass++)
			{
				var starting = Behaviours().Where(b => b.m_Awoken && !b.m_Started && b.m_Live).ToList();
				if (starting.Count == 0) break;
				foreach (MonoBehaviour b in starting)
					if (!b.m_Started && b.m_Live) { b.m_Started = true; Send(b, "Start"); }
			}
			// FixedUpdate runs once a frame, or not at all while timeScale is 0, unlike Unity,
			// which runs it as many times as whole fixed timesteps fit into the elapsed game time.
			if (Time.timeScale > 0f) Each("FixedUpdate");
			foreach (NavMeshAgent agent in all.OfType<NavMeshAgent>().ToList()) agent.Step();
			Each("Update");
			RunInvokes();
			foreach (Coroutine co in coroutines.ToList())
			{
				if (co.done) continue;
				if (co.owner.m_Destroyed || !co.owner.m_GameObject.activeInHierarchy) co.done = true;
				else if (co.Ready) co.Step();
			}
			coroutines.RemoveAll(c => c.done);
			Each("LateUpdate");
			Input.keys.Clear();
			FlushDestroys();
			object target = pendingLoad;
			if (target == null && pendingAsync != null)
			{
				AsyncOperation op = pendingAsync;
				if (op.progress < 0.9f - 1e-4f)
					op.progress = Math.Min(0.9f, op.progress + 0.1f);
				else
				{
					LoadTarget(asyncTarget);
					op.isDone = true;
					op.progress = 1f;
				}
			}
			else if (target != null) LoadTarget(target);
		}

		static void LoadTarget(object target)
		{
			if (target is int index) LoadScene(index);
			else LoadScene((string)target);
		}

		static MonoBehaviour[] Behaviours() => all.OfType<MonoBehaviour>().ToArray();

		static void Each(string message)
		{
			foreach (MonoBehaviour b in Behaviours())
				if (b.m_Started && b.m_Live && !b.m_Destroyed) Send(b, message);
		}

		static void RunInvokes()
		{
			foreach (Invocation inv in invokes.Where(i => i.due <= Time.t + 1e-5).OrderBy(i => i.due).ToList())
			{
				if (!invokes.Contains(inv)) continue;
				if (inv.target.m_Destroyed) { invokes.Remove(inv); continue; }
				if (inv.rate < 0f) invokes.Remove(inv);
				else inv.due += inv.rate;
				if (!Send(inv.target, inv.method))
					Debug.LogError("Trying to Invoke method: " + inv.target.GetType().Name + "." + inv.method + " couldn't be called.");
			}
		}

		public static void PressKey(KeyCode key) => Input.keys.Add(key);
		public static void SetAcceleration(Vector3 a) => Input.acceleration = a;
		public static void SetDeviceOrientation(DeviceOrientation o) => Input.deviceOrientation = o;
		public static void SetFocus(bool focus) => SendMessageToAll("OnApplicationFocus", focus);

		/// <summary>The message to every awake behaviour of an active scene object.</summary>
		static void SendMessageToAll(string method, object arg)
		{
			foreach (MonoBehaviour b in Behaviours())
				if (b.m_Awoken && !b.m_Destroyed && b.m_GameObject.activeInHierarchy) Send(b, method, arg, arg != null);
		}

		internal static void Quit()
		{
			// Only OnApplicationQuit is sent and every object stays alive, unlike Unity, which on
			// quitting then calls OnDisable and OnDestroy on the scene's objects.
			SendMessageToAll("OnApplicationQuit", null);
			PlayerPrefs.Save();
			HasQuit = true;
		}

		public static GameObject FindAny(string path) => Find(path, true);

		/// <summary>Every live scene GameObject, each root followed by its descendants.</summary>
		public static IEnumerable<GameObject> SceneObjects => roots.ToList().SelectMany(Subtree).ToList();

		/// <summary>The PlayerPrefs as "key = value" lines, sorted by key (for the host's prefs command).</summary>
		public static string PlayerPrefsText() => PlayerPrefs.Text();

		internal static IEnumerable<GameObject> Subtree(GameObject go)
		{
			yield return go;
			foreach (Transform c in go.m_Transform.m_Children.ToList())
				foreach (GameObject g in Subtree(c.m_GameObject))
					yield return g;
		}

		internal static GameObject Find(string path, bool inactive)
		{
			bool rooted = path.StartsWith("/");
			string[] parts = path.Trim('/').Split('/');
			foreach (GameObject g in SceneObjects)
			{
				if ((!inactive && !g.activeInHierarchy) || g.name != parts[parts.Length - 1]) continue;
				Transform t = g.m_Transform;
				bool ok = true;
				for (int i = parts.Length - 2; i >= 0 && ok; i--)
				{
					t = t.m_Parent;
					ok = t is not null && t.m_GameObject.name == parts[i];
				}
				if (ok && (!rooted || t.m_Parent is null)) return g;
			}
			return null;
		}

		internal static Component Attach(GameObject go, Type type)
		{
			var c = (Component)Activator.CreateInstance(type, true);
			c.m_GameObject = go;
			go.comps.Add(c);
			if (!go.m_Prefab) all.Add(c);
			return c;
		}

		/// <summary>Awake on first activation, then OnEnable/OnDisable as enabled and activeInHierarchy require.</summary>
		internal static void UpdateState(Behaviour b)
		{
			if (Building || b.m_Destroyed || b.m_GameObject.m_Prefab) return;
			GameObject go = b.m_GameObject;
			if (!b.m_Awoken)
			{
				if (!go.activeInHierarchy) return;
				b.m_Awoken = true;
				Send(b, "Awake");
				if (b.m_Destroyed) return;
			}
			bool want = b.m_Enabled && go.activeInHierarchy;
			if (want != b.m_Live)
			{
				b.m_Live = want;
				Send(b, want ? "OnEnable" : "OnDisable");
			}
		}

		/// <summary>After an activity change of root: every behaviour below it updated; coroutines of inactive objects end.</summary>
		internal static void Refresh(GameObject root)
		{
			if (Building || root.m_Prefab) return;
			foreach (GameObject g in Subtree(root).ToList())
			{
				if (g.m_Destroyed) continue;
				foreach (Behaviour b in g.comps.OfType<Behaviour>().ToList()) UpdateState(b);
				if (!g.activeInHierarchy)
					foreach (Coroutine co in coroutines)
						if (co.owner.m_GameObject == (object)g) co.done = true;
			}
		}

		/// <summary>
		/// Calls a message or method by name (private and inherited too; one returning IEnumerator runs as a coroutine);
		/// arg is converted to the parameter's type; an exception is logged and play goes on.
		/// </summary>
		internal static bool Send(Object target, string name, object arg = null, bool hasArg = false)
		{
			Type type = target.GetType();
			if (!methods.TryGetValue((type, name, hasArg), out MethodInfo m))
			{
				for (Type t = type; m == null && t != null && t != typeof(MonoBehaviour) && t != typeof(Object); t = t.BaseType)
					m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.Where(x => x.Name == name && x.GetParameters().Length <= 1 && !x.ContainsGenericParameters)
						.OrderBy(x => x.GetParameters().Length == (hasArg ? 1 : 0) ? 0 : 1).FirstOrDefault();
				methods[(type, name, hasArg)] = m;
			}
			if (m == null) return false;
			try
			{
				ParameterInfo[] ps = m.GetParameters();
				object result = m.Invoke(target, ps.Length == 0 ? null : new[] { Convert(arg, ps[0].ParameterType) });
				if (result is System.Collections.IEnumerator routine && target is MonoBehaviour mb) mb.StartCoroutine(routine);
			}
			catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); }
			catch (Exception e) { Debug.LogException(e); }
			return true;
		}

		static object Convert(object value, Type type)
		{
			if (value == null || type.IsInstanceOfType(value)) return value;
			if (type.IsEnum) return Enum.Parse(type, value.ToString());
			return System.Convert.ChangeType(value, type, System.Globalization.CultureInfo.InvariantCulture);
		}

		internal static void QueueDestroy(Object obj, float t)
		{
			if (obj is null || obj.m_Destroyed) return;
			destroyQueue.Add(new KeyValuePair<Object, double>(obj, Time.t + t));
		}

		static void FlushDestroys()
		{
			for (int pass = 0; pass < 10; pass++)
			{
				var due = destroyQueue.Where(d => d.Value <= Time.t + 1e-5).ToList();
				if (due.Count == 0) break;
				destroyQueue = destroyQueue.Where(d => d.Value > Time.t + 1e-5).ToList();
				foreach (var d in due) DestroyNow(d.Key);
			}
			invokes.RemoveAll(i => i.target.m_Destroyed);
		}

		internal static void DestroyNow(Object obj)
		{
			if (obj is null || obj.m_Destroyed) return;
			if (obj is GameObject go)
			{
				var list = Subtree(go).ToList();
				if (!go.m_Prefab)
				{
					foreach (Behaviour b in list.SelectMany(g => g.comps.OfType<Behaviour>()).ToList())
						if (b.m_Live && !b.m_Destroyed) { b.m_Live = false; Send(b, "OnDisable"); }
					foreach (MonoBehaviour b in list.SelectMany(g => g.comps.OfType<MonoBehaviour>()).ToList())
						if (b.m_Awoken && !b.m_Destroyed) Send(b, "OnDestroy");
				}
				if (!go.m_Destroyed) go.m_Transform.Unlink();
				foreach (GameObject g in list)
				{
					g.m_Destroyed = true;
					foreach (Component c in g.comps) c.m_Destroyed = true;
				}
			}
			else if (obj is Component c)
			{
				if (c is Transform) { Debug.LogError("Destroying the transform component is not allowed."); return; }
				if (c is Behaviour b && b.m_Live) { b.m_Live = false; Send(b, "OnDisable"); }
				if (c is MonoBehaviour mb && mb.m_Awoken) Send(mb, "OnDestroy");
				c.m_Destroyed = true;
				c.m_GameObject.comps.Remove(c);
			}
			else obj.m_Destroyed = true;
			all.RemoveAll(x => x.m_Destroyed);
		}

		/// <summary>
		/// Object.Instantiate: the whole hierarchy copied, new components made by their constructors, serialized
		/// fields copied with references inside the hierarchy pointed at the copies; Awake/OnEnable unless Building.
		/// </summary>
		internal static Object Clone(Object original, Vector3 position, Quaternion rotation)
		{
			if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject src = original as GameObject ?? (original as Component)?.m_GameObject;
			var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			GameObject copy = CloneTree(src, null, map);
			foreach (var pair in map.ToList())
				if (pair.Key is Component)
				{
					Serializer.CopyFields(pair.Key, pair.Value, map);
					Serializer.FillNulls(pair.Value);
				}
			copy.name = src.name + "(Clone)";
			copy.m_Transform.position = position;
			copy.m_Transform.rotation = rotation;
			Refresh(copy);
			return map[original];
		}

		static GameObject CloneTree(GameObject src, Transform parent, Dictionary<Object, Object> map)
		{
			var go = new GameObject(src.m_Transform.GetType(), parent, src.name) { tag = src.tag, layer = src.layer, m_Active = src.m_Active };
			map[src] = go;
			map[src.m_Transform] = go.m_Transform;
			foreach (Component c in src.comps)
				if (!(c is Transform)) map[c] = Attach(go, c.GetType());
			foreach (Transform child in src.m_Transform.m_Children)
				CloneTree(child.m_GameObject, go.m_Transform, map);
			return go;
		}
	}
}
