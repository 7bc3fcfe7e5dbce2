// Stand-in for the Unity engine's Object: the base of objects, components and assets.
using System.Collections.Generic;

namespace UnityEngine {

	public class Object {

		public virtual string name { get; set; }
		internal bool destroyed;

		// As in the engine, a destroyed object tests false and equals null.
		public static implicit operator bool (Object o) {
			return !ReferenceEquals (o, null) && !o.destroyed;
		}

		public static bool operator == (Object a, Object b) {
			return ReferenceEquals (a, b) || (!a && !b);
		}

		public static bool operator != (Object a, Object b) {
			return !(a == b);
		}

		public override bool Equals (object o) {
			return base.Equals (o);
		}

		public override int GetHashCode () {
			return base.GetHashCode ();
		}

		// A copy of a GameObject, its name and tag, at the given place; its components are not copied.
		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation) {
			GameObject source = (GameObject)original;
			GameObject copy = new GameObject (source.name + "(Clone)") { tag = source.tag };
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return copy;
		}

		// Destroys at the end of the frame, or once t scaled seconds have passed.
		public static void Destroy (Object obj, float t = 0f) {
			Engine.destroyQueue.Add (new KeyValuePair<Object, double> (obj, Engine.time + t));
		}

		public static void DontDestroyOnLoad (Object target) {
			((GameObject)target).kept = true;
		}
	}
}
