/*
 * Drives a car with wheel colliders around a loop of waypoints taken from the children of
 * pathGroup. Each frame, GetSteer turns the front wheels toward the current waypoint, moves the
 * index on and wraps it, and picks a speed cap. RunJeep then applies motor torque or braking
 * against that cap. Start launches a coroutine that compares positions every ten seconds. If the
 * car has not moved, ResetMe puts back the starting pose and waypoint index, but only while Reset
 * is true.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AI_Car : MonoBehaviour {
	public float maxTroque = 20f;
	public float speed;
	float currentSpeed1;
	float currentSpeed;
	public float TurnSpeed = 6f;
	public float MaxSpeed = 25f;
	float topSpeed = 25f;
	float decellarationSpeed = 100f;
	float maxsteer = 50f;

	public float distance;

	public Vector3 centerofMass1;
	public Rigidbody MyCarRB;

	public WheelCollider FrontLeftWheel;
	public WheelCollider FrontRightWheel;
	public WheelCollider RearLeftWheel;	
	public WheelCollider RearRightWheel;

	List<Transform> path;
	public Transform pathGroup;

	/// <summary>
	/// Index into path of the waypoint being steered toward. The value it has at Start is kept in
	/// DefaultValue and restored on reset.
	/// </summary>
	public int curentObj;

	public bool IsRunnable = true;

	Vector3 MyOldPosition;
	Quaternion MyOldRotation;
	float ResetTime = 10f;
	Vector3 MyLastPosition;

	int DefaultValue;
	public bool Reset = true;

	// Use this for initialization
	void Start (){

		MyOldPosition = transform.position;
		MyOldRotation = transform.rotation;

		MyCarRB.centerOfMass = centerofMass1;
		GetPath ();

		MyLastPosition = transform.position;

		StartCoroutine ("AccidentCheck");

		DefaultValue = curentObj;
	}
	// Update is called once per frame
	void Update (){

		if (IsRunnable) {
			GetSteer ();
			RunJeep ();
		}
	}
	
	void GetPath(){

		// GetComponentsInChildren also returns pathGroup itself, so the root is filtered out
		// below. The order of the remaining transforms becomes the driving order.
		Transform[] _path = pathGroup.GetComponentsInChildren<Transform> ();

		path = new List<Transform> ();

		foreach (Transform path_objs in _path) {

			if(path_objs != pathGroup){
				
				path.Add (path_objs);
			}
		}
	}
	
	void GetSteer(){
		
		// The target is moved to the car's own height so that only the horizontal offset steers.
		// The ratio x divided by magnitude is the sine of the angle to the target. For a waypoint
		// 5 right and 5 ahead the ratio is about 0.707, so the steer angle is 50 × 0.707 ≈ 35
		// degrees.
		Vector3 LocRelativeVect = transform.InverseTransformPoint (new Vector3 (path [curentObj].position.x,transform.position.y, path [curentObj].position.z));
		
		float newSteer = maxsteer * (LocRelativeVect.x / LocRelativeVect.magnitude);

		FrontLeftWheel.steerAngle = newSteer;
		FrontRightWheel.steerAngle = newSteer;
		
		if (LocRelativeVect.magnitude <= distance){
			
			curentObj ++;
		}

		// Wrapping after the increment turns the path into a closed loop that leads back to the
		// first waypoint.
		if (curentObj >= path.Count) {
			
			curentObj = 0;
		}

		if (LocRelativeVect.magnitude <= 5) {

			topSpeed = TurnSpeed;
		}
		else{
			topSpeed = MaxSpeed;
		}
	}

	void RunJeep(){

		// Converts metres per second to km/h so the value can be compared with topSpeed.
		speed = GetComponent<Rigidbody> ().velocity.magnitude * 3.6f;

		if (speed <= topSpeed) {

			RearLeftWheel.motorTorque = maxTroque;
			RearRightWheel.motorTorque = maxTroque;
			RearLeftWheel.brakeTorque= 0;
			RearRightWheel.brakeTorque = 0;
			FrontLeftWheel.brakeTorque= 0;
			FrontRightWheel.brakeTorque = 0;
		}else {
			RearLeftWheel.motorTorque = -1;
			RearRightWheel.motorTorque = -1;

			RearLeftWheel.brakeTorque = decellarationSpeed;
			RearRightWheel.brakeTorque = decellarationSpeed;
		}

	}

	public void ResetMe(){

		if (Reset) {

			transform.position = MyOldPosition;
			transform.rotation = MyOldRotation;

			curentObj = DefaultValue;
			IsRunnable = true;
		}
	}

	IEnumerator AccidentCheck(){
		while (true) {
			yield return new WaitForSeconds (ResetTime);
			// Only x and z are compared, rounded to two decimals, so tiny jitter while stuck still
			// counts as standing still.
			double x = System.Math.Round (transform.position.x, 2);
			double z = System.Math.Round (transform.position.z, 2);

			double lastX = System.Math.Round (MyLastPosition.x, 2);
			double lastZ = System.Math.Round (MyLastPosition.z, 2);

			if (lastX == x && lastZ == z) {

				ResetMe ();
			}

			MyLastPosition = transform.position;
		}
	}

	public void BreakCar(){

		RearLeftWheel.brakeTorque = 30000f;
		RearRightWheel.brakeTorque = 30000f;
		FrontLeftWheel.brakeTorque= 30000f;
		FrontRightWheel.brakeTorque = 30000f;
	}
}
