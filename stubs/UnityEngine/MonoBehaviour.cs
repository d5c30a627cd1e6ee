// Stand-in for the Unity engine's MonoBehaviour: Invoke by method name on scaled time, coroutines, and what they wait on (WaitForSeconds, AsyncOperation; WWW only compiles).
using System;
using System.Collections;
using System.Linq;

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		public void Invoke(string methodName, float time) => EngineHost.invokes.Add(new EngineHost.Invocation(this, methodName, time, -1f));
		public void InvokeRepeating(string methodName, float time, float repeatRate) => EngineHost.invokes.Add(new EngineHost.Invocation(this, methodName, time, repeatRate));
		public void CancelInvoke(string methodName) => EngineHost.invokes.RemoveAll(i => i.target == (object)this && i.method == methodName);
		public bool IsInvoking(string methodName) => EngineHost.invokes.Any(i => i.target == (object)this && i.method == methodName);

		/// <summary>Runs the routine to its first yield now; it goes on in later frames while the object stays active.</summary>
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			if (!gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
				return null;
			}
			var co = new Coroutine(this, routine);
			EngineHost.coroutines.Add(co);
			co.Step();
			return co;
		}
	}

	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal readonly MonoBehaviour owner;
		readonly IEnumerator routine;
		internal bool done;
		object waitOn;
		int waitFrame;
		double waitUntil;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine) { this.owner = owner; this.routine = routine; }

		internal bool Ready => waitOn switch
		{
			Coroutine c => c.done,
			AsyncOperation a => a.isDone,
			_ => Time.frameCount > waitFrame && Time.t >= waitUntil - 1e-5,
		};

		internal void Step()
		{
			object current;
			try
			{
				if (done || !routine.MoveNext()) { done = true; return; }
				current = routine.Current;
			}
			catch (Exception e)
			{
				Debug.LogException(e);
				done = true;
				return;
			}
			waitOn = null;
			waitFrame = Time.frameCount;
			waitUntil = 0;
			if (current is WaitForSeconds s) waitUntil = Time.t + s.seconds;
			else if (current is IEnumerator nested) waitOn = owner.StartCoroutine(nested);
			else if (current is Coroutine || current is AsyncOperation) waitOn = current;
		}
	}

	public class AsyncOperation : YieldInstruction
	{
		public float progress { get; internal set; }
		public bool isDone { get; internal set; }
	}

	/// <summary>Only what MenuShopping's unstarted web request compiles against; it makes no request.</summary>
	public class WWW
	{
		public WWW(string url) { }
		public string text => "";
		public string error => null;
	}
}
