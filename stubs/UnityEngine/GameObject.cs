// Stand-in for the Unity engine's GameObject: a named, tagged object of the scene that holds components.
using System.Collections.Generic;

namespace UnityEngine {

	public class GameObject : Object {

		public string tag = "Untagged";
		public Transform transform;
		internal List<Component> components = new List<Component> ();
		internal bool active = true;
		internal bool kept;

		public GameObject (string name) {
			this.name = name;
			transform = AddComponent<Transform> ();
			Engine.Objects.Add (this);
		}

		public bool activeSelf {
			get { return active; }
		}

		public bool activeInHierarchy {
			get { return active && (!transform.parent || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive (bool value) {
			// Only stores the flag; Unity also calls OnEnable or OnDisable on the object's
			// scripts.
			active = value;
		}

		public T AddComponent<T> () where T : Component, new () {
			T component = new T ();
			component.gameObject = this;
			components.Add (component);
			if (component is MonoBehaviour) {
				Engine.Behaviours.Add (component as MonoBehaviour);
			}
			return component;
		}

		public T GetComponent<T> () where T : Component {
			T[] all = GetComponents<T> ();
			return all.Length > 0 ? all [0] : null;
		}

		public T[] GetComponents<T> () where T : Component {
			return components.FindAll (c => c is T).ConvertAll (c => (T)c).ToArray ();
		}

		// The object itself first, then its children depth first; inactive objects are skipped.
		public T[] GetComponentsInChildren<T> () where T : Component {
			List<T> found = new List<T> ();
			if (active) {
				found.AddRange (GetComponents<T> ());
				foreach (Transform child in transform.children) {
					found.AddRange (child.gameObject.GetComponentsInChildren<T> ());
				}
			}
			return found.ToArray ();
		}

		public T GetComponentInChildren<T> () where T : Component {
			T[] all = GetComponentsInChildren<T> ();
			return all.Length > 0 ? all [0] : null;
		}

		// Calls the method, public or private, on each script of this object.
		public void SendMessage (string methodName, object value = null) {
			// A name that no script has is passed over silently here, while Unity by default logs
			// that the message had no receiver.
			foreach (MonoBehaviour script in GetComponents<MonoBehaviour> ()) {
				script.Call (methodName, value);
			}
		}

		public static GameObject Find (string name) {
			return Engine.Objects.Find (go => go.name == name && go.activeInHierarchy);
		}

		public static GameObject FindWithTag (string tag) {
			return Engine.Objects.Find (go => go.tag == tag && go.activeInHierarchy);
		}
	}
}
