// Stand-in for the Unity engine's Component and Transform: a place and rotation in a parent-child
// hierarchy (no scale), on Unity's axes: y up, z forward.
using System.Collections.Generic;

namespace UnityEngine {

	/// <summary>
	/// Component passes transform, name and component lookups through to its gameObject; Transform
	/// stores only local values and rebuilds world position and rotation from the parent chain on
	/// every read.
	/// </summary>
	public class Component : Object {

		public GameObject gameObject;

		public Transform transform {
			get { return gameObject.transform; }
		}

		public override string name {
			get { return gameObject.name; }
			set { gameObject.name = value; }
		}

		public T GetComponent<T> () where T : Component {
			return gameObject.GetComponent<T> ();
		}

		public T[] GetComponentsInChildren<T> () where T : Component {
			return gameObject.GetComponentsInChildren<T> ();
		}
	}

	public class Transform : Component {

		public Vector3 localPosition;
		Quaternion localRotation = Quaternion.identity;
		internal List<Transform> children = new List<Transform> ();

		public Transform parent { get; private set; }

		public Vector3 position {
			get { return parent ? parent.position + parent.rotation * localPosition : localPosition; }
			set { localPosition = parent ? Quaternion.Inverse (parent.rotation) * (value - parent.position) : value; }
		}

		public Quaternion rotation {
			get { return parent ? parent.rotation * localRotation : localRotation; }
			set { localRotation = parent ? Quaternion.Inverse (parent.rotation) * value : value; }
		}

		public Vector3 eulerAngles {
			get { return rotation.eulerAngles; }
			set { rotation = Quaternion.Euler (value.x, value.y, value.z); }
		}

		public Vector3 up {
			get { return rotation * Vector3.up; }
		}

		// Keeps the world position and rotation, as the engine does by default.
		public void SetParent (Transform newParent) {
			Vector3 p = position;
			Quaternion r = rotation;
			if (parent) {
				parent.children.Remove (this);
			}
			parent = newParent;
			// A null newParent throws here, unlike Unity, where SetParent(null) moves the
			// transform to the root.
			newParent.children.Add (this);
			position = p;
			rotation = r;
		}

		public void Translate (Vector3 translation) {
			position += rotation * translation;
		}

		public void Rotate (float xAngle, float yAngle, float zAngle) {
			rotation = rotation * Quaternion.Euler (xAngle, yAngle, zAngle);
		}

		public void RotateAround (Vector3 point, Vector3 axis, float angle) {
			Quaternion turn = Quaternion.AngleAxis (angle, axis);
			position = point + turn * (position - point);
			rotation = turn * rotation;
		}

		public void LookAt (Transform target) {
			rotation = Quaternion.LookRotation (target.position - position, Vector3.up);
		}

		public Vector3 InverseTransformPoint (Vector3 point) {
			return InverseTransformDirection (point - position);
		}

		public Vector3 InverseTransformDirection (Vector3 direction) {
			return Quaternion.Inverse (rotation) * direction;
		}
	}
}
