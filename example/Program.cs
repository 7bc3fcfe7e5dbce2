/*
 * Runs the scene as a text-driven host. Main builds the scene and then reads standard input one
 * line at a time, echoing each line with "> " and passing it to Run. Run splits the line into
 * words and picks a case by the first word. Most cases look up an object by name, then set its
 * position, velocity or joystick offset, send it a message, or print its fields through
 * reflection. Frames only advance during wait, and any exception prints as "error" so the loop
 * goes on.
 */
using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Does the engine's part for the game: builds the Main scene, runs its frames and takes the
/// player's taps, joystick and collisions as commands on standard input, one a line.
/// </summary>
public static class Program {

	public static void Main () {

		// Set before building, so a script that calls Application.LoadLevel has the scene built
		// again.
		Engine.LevelBuilder = MainScene.Load;
		MainScene.Build ();
		// The loop ends when input ends. No frames run between commands except inside wait.
		for (string line; (line = Console.ReadLine ()) != null;) {
			Console.WriteLine ("> " + line);
			try {
				Run (line);
			} catch (Exception e) {
				Console.WriteLine ("error " + e.Message);
			}
		}
	}

	public static void Run (string line) {

		// Runs of spaces collapse, so "tap  A" reads the same as "tap A".
		string[] w = line.Split (' ', StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0) {
			return;
		}
		// Names may hold spaces: a command's numbers or method come last.
		string NameBefore (int last) {
			// Takes the words after the command, less the last ones. For "place Main Camera 1 2 3"
			// there are six words and last is 3, so Take(2) gives "Main Camera".
			return string.Join (" ", w.Skip (1).Take (w.Length - 1 - last));
		}
		Vector3 Numbers () {
			return new Vector3 (F (w [^3]), F (w [^2]), F (w [^1]));
		}
		switch (w [0]) {
		case "wait":
			// A frame is 0.02 scaled seconds, so wait 1.5 runs Math.Round(75) = 75 frames. The
			// time scale changes each frame's length, not the count.
			for (int i = (int)Math.Round (F (w [1]) * 50); i > 0; i--) {
				Engine.Frame ();
			}
			break;
		case "tap":
			// The ?. skips an unknown name, which Find has already printed.
			Find (NameBefore (1))?.SendMessage (w [^1]);
			break;
		case "joy":
			// Only the handle's local x and y change; z is set to 0.
			Find ("Handle").transform.localPosition = new Vector3 (F (w [1]), F (w [2]), 0);
			break;
		case "pref":
			PlayerPrefs.SetInt (w [1], int.Parse (w [2]));
			break;
		case "place":
			Find (NameBefore (3)).transform.position = Numbers ();
			break;
		case "velocity":
			Find (NameBefore (3)).GetComponent<Rigidbody> ().velocity = Numbers ();
			break;
		case "hit":
			// For "hit A B", A gets the collision from B with the contact on A itself. A fourth
			// word moves the contact point and collider to that object.
			GameObject part = Find (w [w.Length > 3 ? 3 : 1]);
			ContactPoint contact = new ContactPoint { point = part.transform.position, thisCollider = part.GetComponent<Collider> () };
			Find (w [1]).SendMessage ("OnCollisionEnter", new Collision { gameObject = Find (w [2]), contacts = new [] { contact } });
			break;
		case "enter":
			Find (w [1]).SendMessage ("OnTriggerEnter", Find (w [2]).GetComponent<Collider> ());
			break;
		case "show":
			// NameBefore(0) joins every word after the command, so a name with spaces works.
			Show (Find (NameBefore (0)));
			break;
		default:
			Console.WriteLine ("unknown command " + w [0]);
			break;
		}
	}

	static float F (string number) {

		// Invariant culture makes "1.5" parse the same under any locale.
		return float.Parse (number, CultureInfo.InvariantCulture);
	}

	// Inactive objects too; the first one built where names repeat.
	static GameObject Find (string name) {

		// Only tap and show allow a null result. The other commands throw on it, and Main prints
		// that as an error line.
		GameObject go = Engine.Objects.Find (o => o.name == name);
		if (!go) {
			Console.WriteLine ("no object " + name);
		}
		return go;
	}

	// As the engine's debug inspector shows them: every field, private ones too.
	static void Show (GameObject go) {

		if (!go) {
			return;
		}
		Console.WriteLine (go.name + " active " + go.activeSelf + " position " + go.transform.position + " euler " + go.transform.eulerAngles);
		foreach (Component c in go.GetComponents<Component> ()) {
			// Transform is skipped because its position and angles are printed above.
			if (c is Transform) {
				continue;
			}
			string fields = "";
			// DeclaredOnly lists each field once, at the type that declares it. MonoBehaviour's
			// own fields are skipped, but Behaviour's enabled is still printed. The walk stops at
			// Component, so Object's fields never show.
			for (Type t = c.GetType (); t != typeof (Component); t = t.BaseType) {
				if (t == typeof (MonoBehaviour)) {
					continue;
				}
				foreach (FieldInfo f in t.GetFields (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					fields += " " + f.Name + "=" + Text (f.GetValue (c));
				}
			}
			Console.WriteLine ("  " + c.GetType ().Name + fields);
		}
	}

	static string Text (object value) {

		if (value is UnityEngine.Object o) {
			// Engine objects print by name, and destroyed ones print as null.
			return o ? o.name : "null";
		}
		// Strings are excluded because they enumerate as chars. Arrays and lists print as [a, b].
		if (value is IEnumerable list && !(value is string)) {
			return "[" + string.Join (", ", list.Cast<object> ().Select (Text)) + "]";
		}
		// Invariant culture keeps decimal points the same under any locale.
		return value == null ? "null" : Convert.ToString (value, CultureInfo.InvariantCulture);
	}
}
