// Stand-in for Unity's engine API (UnityEngine.MonoBehaviour, coroutines and yield instructions); not Unity.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class YieldInstruction { }
	public sealed class WaitForEndOfFrame : YieldInstruction { }
	public sealed class WaitForFixedUpdate : YieldInstruction { }
	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float m_Seconds;
		public WaitForSeconds(float seconds) { m_Seconds = seconds; }
	}

	public class AsyncOperation : YieldInstruction
	{
		public bool isDone { get; internal set; }
		public float progress { get; internal set; }
		public bool allowSceneActivation { get; set; } = true;
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour m_Owner;
		internal IEnumerator m_Routine;
		internal string m_Name;
		internal object m_Wait;
		internal int m_Frame, m_Tick;
		internal double m_Until;
		internal bool m_Done;

		// Runs the routine to its next yield (a finished Coroutine is passed straight through).
		internal void Step()
		{
			while (true)
			{
				bool more;
				try { more = m_Routine.MoveNext(); }
				catch (Exception e) { Debug.LogError(e.ToString()); more = false; }
				if (!more) m_Done = true;
				if (m_Done) return;
				m_Wait = m_Routine.Current;
				if (m_Wait is Coroutine && ((Coroutine)m_Wait).m_Done) continue;
				m_Frame = Time.frameCount;
				m_Tick = PlayerLoop.s_Tick;
				if (m_Wait is WaitForSeconds) m_Until = PlayerLoop.s_Time + ((WaitForSeconds)m_Wait).m_Seconds;
				return;
			}
		}

		// Whether the wait is over in this phase of the frame (a wait never ends in the phase it began in).
		internal bool Ready(int phase)
		{
			if (m_Tick >= PlayerLoop.s_Tick) return false;
			if (m_Wait is WaitForFixedUpdate) return phase == PlayerLoop.FixedPhase;
			if (m_Wait is WaitForEndOfFrame) return phase == PlayerLoop.EndPhase;
			if (phase != PlayerLoop.UpdatePhase || m_Frame >= Time.frameCount) return false;
			if (m_Wait is WaitForSeconds) return PlayerLoop.s_Time >= m_Until - 1e-6;
			if (m_Wait is Coroutine) return ((Coroutine)m_Wait).m_Done;
			if (m_Wait is AsyncOperation) return ((AsyncOperation)m_Wait).isDone;
			if (m_Wait is WWW) return ((WWW)m_Wait).isDone;
			return true;
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool m_Awoken, m_OnEnabled, m_Started;

		internal bool IsOn { get { return !m_Destroyed && enabled && !gameObject.m_Asset && gameObject.activeInHierarchy; } }

		// Awake when the object is first active; OnEnable/OnDisable when enabled-and-active changes. While a scene
		// is being built, nothing runs until all of it is there.
		internal void Refresh()
		{
			if (m_Destroyed || gameObject.m_Asset || PlayerLoop.s_Building) return;
			if (!m_Awoken && gameObject.activeInHierarchy) { m_Awoken = true; Call("Awake"); }
			if (!gameObject.activeInHierarchy) PlayerLoop.StopCoroutines(this, null);
			bool on = m_Awoken && IsOn;
			if (on == m_OnEnabled) return;
			m_OnEnabled = on;
			Call(on ? "OnEnable" : "OnDisable");
		}

		internal override void DestroyNow()
		{
			if (m_Destroyed) return;
			m_Destroyed = true;
			PlayerLoop.StopCoroutines(this, null);
			CancelInvoke();
			if (m_OnEnabled) { m_OnEnabled = false; Call("OnDisable"); }
			if (m_Awoken) Call("OnDestroy");
			base.DestroyNow();
			PlayerLoop.s_Behaviours.Remove(this);
		}

		static readonly Dictionary<(Type, string), MethodInfo> s_Methods = new Dictionary<(Type, string), MethodInfo>();

		// The named method of the script's class or a base class (private ones too) with at most one parameter.
		static MethodInfo Method(Type type, string name)
		{
			if (s_Methods.TryGetValue((type, name), out MethodInfo found)) return found;
			for (Type t = type; found == null && t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == name && !m.IsGenericMethodDefinition && m.GetParameters().Length <= 1) { found = m; break; }
			return s_Methods[(type, name)] = found;
		}

		// Calls a message; an IEnumerator result runs as a coroutine. False when the script has no such method.
		internal bool Call(string name, object arg = null)
		{
			MethodInfo m = Method(GetType(), name);
			if (m == null) return false;
			object result = null;
			try { result = m.Invoke(this, m.GetParameters().Length == 0 ? null : new object[] { arg }); }
			catch (TargetInvocationException e) { Debug.LogError(e.InnerException.ToString()); }
			catch (ArgumentException e) { Debug.LogError(name + ": " + e.Message); }
			if (result is IEnumerator) StartCoroutine((IEnumerator)result);
			return true;
		}

		public Coroutine StartCoroutine(IEnumerator routine) { return PlayerLoop.StartCoroutine(this, routine, null); }
		public Coroutine StartCoroutine(string methodName, object value = null)
		{
			MethodInfo m = Method(GetType(), methodName);
			if (m == null) { Debug.LogError("Coroutine '" + methodName + "' couldn't be started!"); return null; }
			IEnumerator routine = (IEnumerator)m.Invoke(this, m.GetParameters().Length == 0 ? null : new object[] { value });
			return PlayerLoop.StartCoroutine(this, routine, methodName);
		}
		public void StopCoroutine(string methodName) { PlayerLoop.StopCoroutines(this, methodName); }
		public void StopAllCoroutines() { PlayerLoop.StopCoroutines(this, null); }

		public void Invoke(string methodName, float time) { PlayerLoop.s_Invokes.Add((this, methodName, PlayerLoop.s_Time + time)); }
		public void CancelInvoke() { PlayerLoop.s_Invokes.RemoveAll(i => i.Item1 == this); }
		public void CancelInvoke(string methodName) { PlayerLoop.s_Invokes.RemoveAll(i => i.Item1 == this && i.Item2 == methodName); }
		public bool IsInvoking(string methodName) { return PlayerLoop.s_Invokes.Exists(i => i.Item1 == this && i.Item2 == methodName); }
	}
}
