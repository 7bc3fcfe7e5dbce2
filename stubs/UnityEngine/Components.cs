// Stand-in for the Unity engine's built-in components. There is no physics simulation, renderer or
// speaker: sounds print "sound NAME play" and "sound NAME stop", as the phone would sound them.
using System;
using System.Collections.Generic;

namespace UnityEngine {

	public class Rigidbody : Component {

		/// <summary>
		/// A plain field: nothing here moves the body, whereas Unity's physics updates velocity and
		/// position each step.
		/// </summary>
		public Vector3 velocity;
		public Vector3 centerOfMass;
		public bool useGravity = true;
		public bool isKinematic;
	}

	public class Collider : Component {
	}

	public class WheelCollider : Collider {

		public float steerAngle;
		public float motorTorque;
		public float brakeTorque;
	}

	public struct WheelHit {
	}

	public class ContactPoint {

		public Vector3 point;
		public Collider thisCollider;
	}

	public class Collision {

		public GameObject gameObject;
		public ContactPoint[] contacts;
	}

	public class AnimationState {

		public float speed = 1;
	}

	public class Animation : Behaviour {

		Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState> ();
		public bool isPlaying;

		public AnimationState this [string clip] {
			get {
				if (!states.ContainsKey (clip)) {
					states [clip] = new AnimationState ();
				}
				return states [clip];
			}
		}

		/// <summary>
		/// Only sets the flag and ignores the clip; Unity plays the named clip.
		/// </summary>
		public void Play (string clip) {
			isPlaying = true;
		}
	}

	public class Camera : Behaviour {

		public float fieldOfView = 60;

		// The active camera tagged MainCamera.
		public static Camera main {
			get {
				GameObject go = GameObject.FindWithTag ("MainCamera");
				return go ? go.GetComponent<Camera> () : null;
			}
		}
	}

	public class AudioSource : Behaviour {

		public bool isPlaying;

		public void Play () {
			isPlaying = true;
			Console.WriteLine ("sound " + name + " play");
		}

		public void Stop () {
			isPlaying = false;
			Console.WriteLine ("sound " + name + " stop");
		}
	}

	public class Canvas : Behaviour {
	}

	public class RectTransform : Component {

		public Rect rect;
		public Vector2 sizeDelta;
	}

	public class Texture : Object {
	}
}
