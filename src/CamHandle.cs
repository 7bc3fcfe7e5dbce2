/*
 * Turns on only the car chosen by the UserCar preference and trails a camera behind it.
 * FixedUpdate sets the target yaw and widens the field of view as speed rises. LateUpdate eases
 * the camera's yaw and height toward those targets, places it distance behind the car and points
 * it at the car. CamClick steps through three height and distance presets in turn.
 */
using UnityEngine;

public class CamHandle : MonoBehaviour {

	//Search UserCar
	public GameObject[] UserCar;

	//Camera Track
	public float distance = 6.4f;
	public float height = 1.4f;
	public float rotationDamping = 1;
	public float heightDamping = 2;
	Vector3 rotationVector;
	private float zoomRacio = 0.5f ;
	private float DefaultFOV = 60f;

	int camint;
	int carIndex;

	void Start(){

		// The stored index must fall within UserCar. Every car is turned off first, so only the
		// chosen one stays active.
		carIndex = PlayerPrefs.GetInt ("UserCar");

		foreach (GameObject go in UserCar) {
			
			go.SetActive (false);
		}

			UserCar[carIndex].SetActive (true);

			transform.position = UserCar [carIndex].transform.position;
			transform.rotation = UserCar [carIndex].transform.rotation;

	}
	void LateUpdate ()
	{
		float wantedAngle = rotationVector.y;		
		float wantedHeight = UserCar [carIndex].transform.position.y + height;
		
		float myAngle = transform.eulerAngles.y;
		float myHeight = transform.position.y;
		
		myAngle = Mathf.LerpAngle (myAngle, wantedAngle, rotationDamping * Time.deltaTime);
		myHeight = Mathf.Lerp (myHeight, wantedHeight, heightDamping * Time.deltaTime);
		
		Quaternion currentRotation = Quaternion.Euler (0f, myAngle, 0f);
		
		transform.position = UserCar [carIndex].transform.position;
		transform.position -= currentRotation * Vector3.forward * distance;
		
		transform.position = new Vector3 (transform.position.x, myHeight, transform.position.z);
		transform.LookAt (UserCar [carIndex].transform);
	}

	void FixedUpdate(){
	
		Vector3 localVelocity = UserCar[carIndex].transform.InverseTransformDirection (UserCar[carIndex].GetComponent<Rigidbody>().velocity);

		// A local z velocity below -0.3 means the car is reversing. In that case the target yaw is
		// offset by 140 degrees from the car's heading.
		if (localVelocity.z < -0.3) {
			rotationVector.y = UserCar[carIndex].transform.eulerAngles.y + 140;
		}else {
			rotationVector.y = UserCar[carIndex].transform.eulerAngles.y;
		}

		float speed = UserCar[carIndex].GetComponent<Rigidbody>().velocity.magnitude;

		// At 20 m/s the field of view is 60 + 20 × 0.5 = 70 degrees.
		GetComponent<Camera> ().fieldOfView = DefaultFOV + speed * zoomRacio;
	}

	public void CamClick(){
	
		if (camint == 0) {

			height = 2;
			distance = 4;

			camint = 1;

		}else if (camint == 1) {

			height = 2.5f;
			distance = 6f;

			camint = 2;

		}else if (camint == 2) {
			height = 1.1f;
			distance = 4;

			camint = 0;
		}
	}
}
