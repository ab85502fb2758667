// Part of the stand-in for the Unity engine: MonoBehaviour, coroutines and their yield instructions, invokes,
// and messages found by name (Awake, Start, Update, SendMessage, ...).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>A game script: messages by name, coroutines and invokes.</summary>
	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;

		internal override void OnCloned() { awoken = false; started = false; }

		/// <summary>Runs routine to its first yield now; it goes on each frame while the object is active.</summary>
		public Coroutine StartCoroutine(IEnumerator routine) { return EngineHost.StartCoroutine(this, routine); }
		public void StopCoroutine(Coroutine routine) { if (routine != null && routine.owner == this) routine.Stop(); }

		/// <summary>Calls methodName after time scaled seconds (also while the object is inactive; not once destroyed).</summary>
		public void Invoke(string methodName, float time) { EngineHost.AddTimer(this, methodName, time, 0f, false, null); }
		public void InvokeRepeating(string methodName, float time, float repeatRate) { EngineHost.AddTimer(this, methodName, time, repeatRate, true, null); }
		public void CancelInvoke(string methodName) { EngineHost.CancelTimers(this, methodName); }

		public static void print(object message) { Debug.Log(message); }
	}

	/// <summary>Waits this many scaled seconds.</summary>
	public sealed class WaitForSeconds
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	/// <summary>Waits until the end of the current frame.</summary>
	public sealed class WaitForEndOfFrame { }

	/// <summary>A running coroutine: a stack of enumerators and what the top one waits for.</summary>
	public sealed class Coroutine
	{
		enum Wait { NextFrame, Seconds, EndOfFrame, Web, Routine }

		internal readonly MonoBehaviour owner;
		internal bool done;
		readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		readonly List<Coroutine> waiters = new List<Coroutine>();
		Wait wait;
		long waitStep;
		double until;
		WWW web;
		Coroutine awaited;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine)
		{
			this.owner = owner;
			stack.Push(routine);
		}

		internal void Stop() { done = true; stack.Clear(); }

		internal bool ReadyInFrame()
		{
			if (done || EngineHost.step <= waitStep) return false;
			switch (wait)
			{
				case Wait.NextFrame: return true;
				case Wait.Seconds: return Time.timeD >= until - 1e-9;
				case Wait.Web: return web.isDone;
				default: return false;
			}
		}
		internal bool ReadyAtEndOfFrame() { return !done && wait == Wait.EndOfFrame && EngineHost.step >= waitStep; }

		/// <summary>Runs the top enumerator until it yields something to wait for, or the coroutine ends.</summary>
		internal void Resume()
		{
			while (!done)
			{
				if (stack.Count == 0) { Finish(); return; }
				IEnumerator top = stack.Peek();
				bool more;
				try { more = top.MoveNext(); }
				catch (Exception e) { EngineHost.ReportException(e); Finish(); return; }
				if (done) return;   // stopped while running
				if (!more) { stack.Pop(); continue; }
				object y = top.Current;
				waitStep = EngineHost.step;
				switch (y)
				{
					case WaitForSeconds w:
						wait = Wait.Seconds;
						until = Time.timeD + w.seconds;
						return;
					case WaitForEndOfFrame _:
						wait = Wait.EndOfFrame;
						waitStep = EngineHost.inFrame && !EngineHost.inEndOfFrame ? EngineHost.step : EngineHost.step + 1;
						return;
					case WWW www:
						wait = Wait.Web;
						web = www;
						return;
					case Coroutine c:
						if (c.done) continue;
						wait = Wait.Routine;
						awaited = c;
						c.waiters.Add(this);
						return;
					case IEnumerator nested:
						stack.Push(nested);
						continue;
					default:
						wait = Wait.NextFrame;
						return;
				}
			}
		}

		void Finish()
		{
			done = true;
			stack.Clear();
			foreach (Coroutine w in waiters.ToArray())
				if (!w.done && w.wait == Wait.Routine && w.awaited == this) { w.awaited = null; w.Resume(); }
			waiters.Clear();
		}
	}

	/// <summary>Finds methods by name, any visibility, declared on the script type or its bases (cached).</summary>
	internal static class Messages
	{
		static readonly Assembly Engine = typeof(Object).Assembly;
		static readonly Dictionary<(Type, string), MethodInfo[]> cache = new Dictionary<(Type, string), MethodInfo[]>();
		static readonly Dictionary<(Type, string, int), MethodInfo> byCount = new Dictionary<(Type, string, int), MethodInfo>();
		static readonly object[] NoArgs = new object[0];

		static MethodInfo[] All(Type type, string name)
		{
			if (cache.TryGetValue((type, name), out MethodInfo[] found)) return found;
			var list = new List<MethodInfo>();
			for (Type t = type; t != null && t.Assembly != Engine && t != typeof(object); t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == name && !m.IsGenericMethodDefinition && !m.IsAbstract) list.Add(m);
			found = list.ToArray();
			cache[(type, name)] = found;
			return found;
		}

		/// <summary>The most derived method called name with paramCount parameters, or null.</summary>
		internal static MethodInfo Find(Type type, string name, int paramCount)
		{
			if (byCount.TryGetValue((type, name, paramCount), out MethodInfo m)) return m;
			m = null;
			foreach (MethodInfo c in All(type, name)) if (c.GetParameters().Length == paramCount) { m = c; break; }
			byCount[(type, name, paramCount)] = m;
			return m;
		}

		/// <summary>Calls name on target; an IEnumerator result runs as a coroutine. False when there is no such method.</summary>
		internal static bool Send(object target, string name, object arg, bool hasArg)
		{
			MethodInfo[] all = All(target.GetType(), name);
			if (all.Length == 0) return false;
			MethodInfo pick = null;
			object[] args = NoArgs;
			if (hasArg && arg != null)
			{
				foreach (MethodInfo m in all)
				{
					ParameterInfo[] ps = m.GetParameters();
					if (ps.Length == 1 && ps[0].ParameterType.IsInstanceOfType(arg)) { pick = m; args = new[] { arg }; break; }
				}
			}
			if (pick == null) pick = Find(target.GetType(), name, 0);
			if (pick == null)
			{
				foreach (MethodInfo m in all)
				{
					ParameterInfo[] ps = m.GetParameters();
					if (ps.Length == 1 && !ps[0].ParameterType.IsValueType && arg == null) { pick = m; args = new object[] { null }; break; }
				}
			}
			if (pick == null) return false;
			Invoke(target, pick, args);
			return true;
		}

		internal static void Invoke(object target, MethodInfo m, object[] args)
		{
			try
			{
				object result = m.Invoke(target, args);
				if (result is IEnumerator routine && target is MonoBehaviour mb) mb.StartCoroutine(routine);
			}
			catch (TargetInvocationException e) { EngineHost.ReportException(e.InnerException ?? e); }
		}

		/// <summary>A message with no argument (Awake, Start, Update, ...), if the script has it.</summary>
		internal static void Call(MonoBehaviour mb, string name)
		{
			MethodInfo m = Find(mb.GetType(), name, 0);
			if (m != null) Invoke(mb, m, NoArgs);
		}

		/// <summary>Sends to every MonoBehaviour of g (enabled or not). True when one had the method.</summary>
		internal static bool SendToObject(GameObject g, string name, object arg)
		{
			bool received = false;
			foreach (Component c in g.components.ToArray())
			{
				if (c is MonoBehaviour mb && !mb.destroyed && ReferenceEquals(mb.go, g))
					received |= Send(mb, name, arg, true);
			}
			return received;
		}
	}
}
