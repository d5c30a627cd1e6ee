// Stand-in for the Unity engine's UnityEvent: runtime listeners plus the persistent calls the Inspector wires.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Events
{
	public delegate void UnityAction<T0>(T0 arg0);

	/// <summary>An Inspector-wired call: a method by name on a target, with a fixed argument or none.</summary>
	[Serializable]
	public class PersistentCall
	{
		[SerializeField] Object m_Target;
		[SerializeField] string m_MethodName;
		[SerializeField] object m_Argument;

		public PersistentCall() { }
		public PersistentCall(Object target, string methodName, object argument = null) { m_Target = target; m_MethodName = methodName; m_Argument = argument; }
		public string methodName => m_MethodName;

		/// <summary>
		/// Calls the method as EngineHost.Send does; one taking a parameter gets the fixed argument if there is
		/// one, else dynamicArgument. Nothing happens when the target is destroyed.
		/// </summary>
		public void Invoke(object dynamicArgument = null)
		{
			if (m_Target == null) return;
			object arg = m_Argument ?? dynamicArgument;
			if (!EngineHost.Send(m_Target, m_MethodName, arg, arg != null))
				Debug.LogError("Persistent call " + m_MethodName + " not found on " + m_Target);
		}
	}

	/// <summary>Invoke runs the persistent calls first, then the listeners; an exception in one is logged and the rest still run.</summary>
	[Serializable]
	public abstract class UnityEventBase
	{
		[SerializeField] List<PersistentCall> m_PersistentCalls = new List<PersistentCall>();
		[NonSerialized] internal List<Delegate> listeners = new List<Delegate>();

		public IReadOnlyList<PersistentCall> PersistentCalls => m_PersistentCalls;
		public void AddPersistentCall(Object target, string methodName, object argument = null) => m_PersistentCalls.Add(new PersistentCall(target, methodName, argument));

		protected void Run(object arg, Action<Delegate> call)
		{
			foreach (PersistentCall p in m_PersistentCalls.ToList()) p.Invoke(arg);
			foreach (Delegate d in listeners.ToList())
			{
				try { call(d); }
				catch (Exception e) { Debug.LogException(e); }
			}
		}
	}

	[Serializable]
	public class UnityEvent : UnityEventBase { }

	[Serializable]
	public class UnityEvent<T0> : UnityEventBase
	{
		public void AddListener(UnityAction<T0> call) => listeners.Add(call);
		public void Invoke(T0 arg0) => Run(arg0, d => ((UnityAction<T0>)d)(arg0));
	}
}
