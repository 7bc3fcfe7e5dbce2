// Stand-in for the Unity engine's Behaviour and MonoBehaviour: scripts with the engine's message
// methods, coroutines and Invoke, which Engine.Frame runs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {

	public class Behaviour : Component {

		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {

		class Routine {
			public string name;
			public IEnumerator body;
			public bool stopped;
			public double until;
		}

		const BindingFlags Any = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
		List<Routine> routines = new List<Routine> ();
		internal bool awoken;
		internal bool started;

		// An exception is printed and the game goes on, as in the engine.
		internal void Call (string method, object value = null) {
			MethodInfo m = GetType ().GetMethod (method, Any);
			if (m == null) {
				return;
			}
			try {
				m.Invoke (this, m.GetParameters ().Length == 0 ? null : new [] { value });
			} catch (TargetInvocationException e) {
				Console.WriteLine ("exception " + e.InnerException);
			}
		}

		public void StartCoroutine (string methodName) {
			Run (methodName, (IEnumerator)GetType ().GetMethod (methodName, Any).Invoke (this, null));
		}

		// A coroutine stopped from inside itself ends at its next yield.
		public void StopCoroutine (string methodName) {
			foreach (Routine r in routines) {
				if (r.name == methodName) {
					r.stopped = true;
				}
			}
		}

		public void Invoke (string methodName, float time) {
			Run (null, Later (methodName, time));
		}

		IEnumerator Later (string methodName, float time) {
			yield return new WaitForSeconds (time);
			Call (methodName);
		}

		void Run (string name, IEnumerator body) {
			Routine r = new Routine { name = name, body = body };
			routines.Add (r);
			Step (r);
		}

		void Step (Routine r) {
			if (r.stopped || !r.body.MoveNext () || r.stopped) {
				routines.Remove (r);
				return;
			}
			WaitForSeconds wait = r.body.Current as WaitForSeconds;
			r.until = wait != null ? wait.until : 0;
		}

		internal void RunCoroutines () {
			foreach (Routine r in routines.ToArray ()) {
				if (r.stopped || Engine.time >= r.until - 1e-6) {
					Step (r);
				}
			}
		}
	}

	public class WaitForSeconds {

		internal double until;

		public WaitForSeconds (float seconds) {
			until = Engine.time + seconds;
		}
	}
}
