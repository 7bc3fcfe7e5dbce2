/*
 * Controls the player's vehicle in a ground mode and a flight mode. On the ground, Update only
 * reads a steer value from the joystick's x position. Once IsFan is set and IsMainFan is clear,
 * Update switches to flight: it turns off gravity, starts StartSkyFly and sets the shared IsFlyCar
 * flag. From then on it moves the vehicle forward and turns and pitches it from the joystick.
 * PlaneTakeClick switches fan mode, collisions with CITY objects break fans or end flight, and
 * CheckPoint triggers raise the ring count. Sound requests go through BGSound on the object named
 * forSound.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class DriveMe : MonoBehaviour {


	/// <summary>
	/// Static, so the value is shared by every instance and read by other scripts. Update chooses
	/// between ground and flight mode on it.
	/// </summary>
	public static bool IsFlyCar = false;

	private Transform[] path_objs;
	public List<Transform> path;
	public Transform ResetPoint;
	private Transform closestTransform;
	public float currentsteer;
	public float speed;

	public float topSpeed = 50f;
	public float brakeTorque = 1500f;
	public float maxTroque = 500f;
	public float decellarationSpeed = 200f;

	public Vector3 Center;
	bool forCheck = false;
	bool revCheck = false;

	public Transform JoyObject;
	public GameObject CamObject;

	public bool IsFan;
	/// <summary>
	/// Set by StartSkyFly once flight is established. It gates the auto-levelling in Update and the
	/// crash handling in OnCollisionEnter.
	/// </summary>
	bool IsTriger;

	/// <summary>
	/// Becomes true three seconds after the fans start, through FanFlag. Only after that do fan
	/// colliders that hit CITY break.
	/// </summary>
	public bool DestroyFan;
	/// <summary>
	/// Set by Fan.ItsMe when the main fan breaks. It blocks take-off, and in OnCollisionEnter it
	/// drops the vehicle.
	/// </summary>
	public bool IsMainFan;
	bool IsSpeedPlane;

	public RawImage planeimg;
	public Texture planegreen;
	public Texture planered;

	public GameObject[] particle;

	WheelHit WheelHitRL;
	WheelHit WheelHitRR;
	WheelHit WheelHitFL;
	WheelHit WheelHitFR;

	public Text txtring;
	public int ring ;
	/// <summary>
	/// Forward flight speed. LiverDown raises it to 90 and LiverUp sets it back to 45.
	/// </summary>
	float MoveSkySpeed = 45f;
	float MoveSkySpeedMax = 13f;
	float MoveSkySpeedMin = 10f;

	public Text First;

	void Awake(){

		Rand ();

		OneTime ();
		Invoke ("gone", 3f);
	}

	void OneTime(){

		First.text = "Collect All The Checkpoints And Win The Price";
	}

	void gone(){
		First.enabled = false;
	}

	void Rand(){
	
		// The integer Random.Range excludes its maximum, so V runs from 0 to 99. An even V, 50 of
		// the 100 outcomes, picks the first of the two fixed spawn positions.
		int V = Random.Range (0, 100);

		if (V % 2 == 0) {

			transform.position = new Vector3 (-5717f, 240f, -130f);
		} else {
			
			transform.position = new Vector3 (-2854f, 217f, -1048f);
		}
	}

	void Start () {

		GameObject GO = GameObject.Find("Add");

		if (GO) {

			GoogleMobileAdsDemoScript script = GO.GetComponent <GoogleMobileAdsDemoScript>();
			script.showIV ();
		}

		// A static field keeps its value when RestartClick reloads Main, so it is cleared here on
		// every load.
		IsFlyCar = false;

		txtring.text = ring.ToString ();
		GetComponent<Rigidbody> ().centerOfMass = Center;

		foreach (GameObject go in particle) {
			
			go.SetActive (false);
		}

		getPathForReset ();
	}


	void ClickSound(){

		// BGSound.BTEffect repeats this same sound2 check on its own.
		int soundint = PlayerPrefs.GetInt("sound2");

		if (soundint != 1) {

			GameObject GO = GameObject.Find("forSound");

			if (GO) {

				BGSound script = GO.GetComponent <BGSound>();

				if (script) {
					
					script.BTEffect();
				}
			}
		}
	}

	void getPathForReset(){

		path_objs = ResetPoint.GetComponentsInChildren<Transform> ();

		path = new List<Transform> ();

		foreach (Transform paths in path_objs) {

			// Leaves out the root ResetPoint itself: only its children are reset points.
			if(paths != ResetPoint){

				path_objs = ResetPoint.GetComponentsInChildren<Transform> ();
				path.Add (paths);
			}
		}
	}

	public void ResetCar(){
	
		ClickSound ();

		// Inactive vehicles are not moved. The search starts at 1e9 so that any reset point is
		// closer. path needs at least one entry, or this call does not assign closestTransform.
		if (gameObject.activeSelf) {

			float distance = 1000000000f;

			Vector3 position = transform.position;

			foreach (Transform Location in path) {

				float distanceHere = Vector3.Distance (position, Location.position);

				if (distanceHere < distance) {

					distance = distanceHere;
					closestTransform = Location;
				}
			}

			transform.position = closestTransform.position;
			transform.rotation = closestTransform.rotation;

			// Zeroing the velocity stops the vehicle from carrying its old momentum into the reset
			// spot.
			transform.GetComponent<Rigidbody> ().velocity = Vector3.zero;
		}
	}

	public void ResetPlaneImage(){

		foreach (GameObject go in particle) {

			go.SetActive (true);
		}
		planeimg.texture= planegreen;
		PlayerPrefs.SetInt ("plane", 1);
	}

	/// <summary>
	/// Restarting BusterOff means a second boost during an active one resets the ten-second timer
	/// instead of shortening it.
	/// </summary>
	public void BusterStart(){

		maxTroque = 2000;
		topSpeed = 100;

		forCheck = true;

		StopCoroutine("BusterOff");
		StartCoroutine("BusterOff");

		foreach (GameObject go in particle) {
			go.SetActive (true);
		}


	}
		
	IEnumerator BusterOff(){
		yield return new WaitForSeconds(10f);

		foreach (GameObject foo in particle) {
			foo.SetActive (false);
		}
		forCheck = false;

		// After a boost, torque is set to 1000 and the cap to 40, whatever the values were before
		// the boost.
		maxTroque = 1000f;
		topSpeed = 40f;

		StopCoroutine ("BusterOff");
	}

	void Update () {

		if (!IsFlyCar) {
		
			// The joystick's local x position is multiplied by 20. For example, x = 0.5 gives a
			// steer value of 10.
			float steer = JoyObject.transform.localPosition.x * 20;
			currentsteer = steer;
		
			// Take-off needs fans on, no broken main fan and speed that is not negative. Setting
			// IsFlyCar means this branch runs only once per flight.
			if (IsFan && !IsMainFan && speed >= 0) {
			GetComponent<Rigidbody>().useGravity = false;
			StartCoroutine ("StartSkyFly");
			IsFlyCar = true;
			}
		} else {

				currentsteer = 0;
				transform.Translate (Vector3.forward * Time.deltaTime * MoveSkySpeed);

				float stickX = JoyObject.transform.localPosition.x;

				// Each frame, stick x = 10 gives turn 5, which becomes 13.5 degrees of yaw. Stick
				// y = 9 gives pitch -3, which becomes -8.1 degrees. The rotation is not scaled by
				// Time.deltaTime.
				float turn = stickX / 2;
				float tilt = -stickX / 2;
				
				float stickY = JoyObject.transform.localPosition.y;
				float pitch = -stickY / 3;
				
				transform.Rotate ((pitch) * 2.7f, (turn) * 2.7f, 0);

				// Once flight is established and the stick is centred, roll and pitch ease back
				// toward level. Angles above 180 target 360 rather than 0, so a roll of 350 moves
				// on to 360 instead of swinging back through 180.
				if (JoyObject.transform.localPosition.x == 0) {
					
					if (JoyObject.transform.localPosition.y == 0) {

							if (IsTriger) {
								
								float Eu = 0;
								float Ev = 0;
								
								if (transform.eulerAngles.z > 180) {
									Eu = 360;
								}
								
								if (transform.eulerAngles.x > 180) {
									
									Ev = 360;
								}
								
								Vector3 forRotate = new Vector3 (Ev, transform.eulerAngles.y, Eu);
								transform.eulerAngles = Vector3.Slerp (transform.eulerAngles, forRotate, Time.deltaTime * 1);
					}

				}
			}
		}

		// Altitude is capped at 360 in both modes.
		if (transform.position.y > 360) {

			transform.position = new Vector3(transform.position.x, 360f, transform.position.z);
		}
	}

	/// <summary>
	/// Doubles the flight speed to 90 while the lever is held. LiverUp sets it back to 45.
	/// </summary>
	public void LiverDown(){
		forCheck = true;
		revCheck = false;
		MoveSkySpeed = 90;
	}

	public void LiverUp(){
		forCheck = false;
		revCheck = false;
		MoveSkySpeed = 45;
	}

	public void BreakDown(){
		
		forCheck = false;
		revCheck = true;
	}

	public void BreakUp(){

		forCheck = false;
		revCheck = false;
	}

	public void RestartClick(){
		Application.LoadLevel ("Main");
	}

	public void PlaneTakeClick(){
		
		ClickSound ();

		// The plane preference and its icon flip independently of IsFan. An unset preference reads
		// as 0, so the first press turns them green.
		int Flg = PlayerPrefs.GetInt ("plane");

		if (Flg == 0) {
			planeimg.texture = planegreen;
			PlayerPrefs.SetInt ("plane", 1);
		} else {
			planeimg.texture = planered;
			PlayerPrefs.SetInt ("plane", 0);
		}

		// Switching fans on only sets flags, sound, particles and FanFlag. Lift-off happens later,
		// in Update, once it sees IsFan.
		if (IsFan == false) {

			#region bg
			GameObject GO = GameObject.Find("forSound");
			if (GO) {

				BGSound script = GO.GetComponent<BGSound>();
				if(script)
				{
					script.HeliCopterStart();
				}
			}
			#endregion

			rotationwings.startrotate = true;
			rotationwings1.startrotate1 = true;
			IsFan = true;
			StartCoroutine ("FanFlag");

			foreach (GameObject go in particle) {
				go.SetActive (true);
			}


		} else if (IsFan == true) {

			#region bg
			GameObject GO = GameObject.Find("forSound");
			if (GO) {

				BGSound script = GO.GetComponent<BGSound>();
				if(script)
				{
					script.HeliCopterStop();
				}
			}
			#endregion

			// Clearing every flight flag and stopping both coroutines keeps a pending StartSkyFly
			// or FanFlag from setting IsTriger or DestroyFan after flight is switched off.
			rotationwings.startrotate = false;
			rotationwings1.startrotate1 = false;
			GetComponent<Rigidbody>().useGravity = true;
			GetComponent<Rigidbody> ().isKinematic = false;

			foreach (GameObject go in particle) {
				go.SetActive (false);
			}

			IsFlyCar = false;
			IsFan = false;
			IsTriger = false;
			DestroyFan = false;

			StopCoroutine ("StartSkyFly");
			StopCoroutine ("FanFlag");
		}
	}


	/// <summary>
	/// Freezes the vehicle, shows GameOverAlert on the playarea component of the Main Camera and
	/// sets the time scale to 0. CarRotation.Start sets it back to 1.
	/// </summary>
	public void kinematicss(){
		
		GetComponent<Rigidbody> ().isKinematic = true;
		GameObject maincam = GameObject.Find ("Main Camera");
		playarea PA = maincam.GetComponent<playarea> ();
		PA.GameOverAlert.enabled = true;

		GameObject GO = GameObject.Find("Add");
		if (GO) {
			GoogleMobileAdsDemoScript script = GO.GetComponent <GoogleMobileAdsDemoScript>();
			script.showIV ();
		}

		Time.timeScale = 0;
	}

	void OnCollisionEnter(Collision collision)
	{
		// Only CITY collisions count. The first contact's own collider decides whether a fan was
		// struck. Once DestroyFan is armed, such a hit spawns sparks for one second and breaks
		// that fan.
		if (collision.gameObject.tag == "CITY") {
			if (DestroyFan == true) {
				if (collision.contacts [0].thisCollider.gameObject.tag == "FAN") {
					

					ContactPoint contact = collision.contacts[0];
					GameObject sparkdestroy = Instantiate (Resources.Load ("Sparks"), contact.point, Quaternion.identity) as GameObject;
					Destroy (sparkdestroy, 1);

					Fan myFan = collision.contacts [0].thisCollider.gameObject.GetComponentInChildren<Fan> ();
					
					rotationwings.startrotate = false;
					rotationwings1.startrotate1 = false;

						GameObject GO = GameObject.Find ("forSound");
						if (GO) {
							
							BGSound script = GO.GetComponent<BGSound> ();
							if (script) {
								script.HeliCopterStop ();
							}
						}
					foreach (GameObject go in particle) {
						go.SetActive (false);
					}

					// ItsMe may set IsMainFan, which is tested right after. This order means a
					// broken main fan drops the vehicle in the same collision.
					if (myFan != null) {
						myFan.ItsMe ();
					}

					if (IsMainFan == true) {
						GetComponent<Rigidbody> ().useGravity = true;
						GetComponent<Rigidbody> ().isKinematic = false;

						IsFlyCar = false;
						IsFan = false;
						IsTriger = false;
						StopCoroutine ("StartSkyFly");
						StopCoroutine ("FanFlag");
			
					}
				}
			}

			// Any CITY hit while fully airborne ends flight: the icon turns red, sound and rotors
			// stop, gravity returns and all flags are cleared.
			if (IsFan == true && IsFlyCar == true && IsTriger == true) {

				planeimg.texture= planered;
				PlayerPrefs.SetInt ("plane", 0);

				GameObject GO = GameObject.Find("forSound");
				if (GO) {

					BGSound script = GO.GetComponent<BGSound>();
					if(script)
					{
						script.HeliCopterStop();
					}
				}
				rotationwings.startrotate = false;
				rotationwings1.startrotate1 = false;
				GetComponent<Rigidbody>().useGravity = true;
				GetComponent<Rigidbody> ().isKinematic = false;

				IsFlyCar = false;
				IsFan = false;
				IsTriger = false;
				DestroyFan = false;

				StopCoroutine ("StartSkyFly");
				StopCoroutine ("FanFlag");

				foreach (GameObject go in particle) {
					go.SetActive (false);
				}
			
			}
		}
	}

	void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.tag == "CheckPoint") {

			// Each CheckPoint adds one ring. The checkpoint is then destroyed so it cannot be
			// counted again.
			ring = ring + 1;

			txtring.text = ring.ToString ();

			GameObject GO = GameObject.Find("forSound");
			if (GO) {
				
				BGSound script = GO.GetComponent<BGSound>();
				if(script)
				{
					script.CheckCollect();
				}
			}

			Destroy (other.gameObject);
		}
	}

	/// <summary>
	/// Waits three seconds, then, unless the main fan has broken in the meantime, holds the body
	/// kinematic for 0.1 s. It sets IsTriger and leaves gravity off.
	/// </summary>
	IEnumerator StartSkyFly(){
		
		yield return new WaitForSeconds (3f);

		if (IsMainFan == false) {
			

			GetComponent<Rigidbody> ().isKinematic = true;
			IsTriger = true;

			yield return new WaitForSeconds (0.1f);

			GetComponent<Rigidbody> ().isKinematic = false;
			GetComponent<Rigidbody>().useGravity = false;
		}
	}

	/// <summary>
	/// Fan collisions during the first three seconds of fan mode break nothing.
	/// </summary>
	IEnumerator FanFlag()
	{
		yield return new WaitForSeconds (3f);
		DestroyFan = true;
	}
}
