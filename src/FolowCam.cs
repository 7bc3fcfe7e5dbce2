/*
 * Each LateUpdate, eases this camera toward the car's position plus distance rotated into the
 * car's frame. It also slerps its rotation to look at the car using the car's up vector. It does
 * nothing while car is unassigned.
 */
using UnityEngine;


public class FolowCam : MonoBehaviour {

	public Transform car;
	public Vector3 distance;
	public float positiondamping;
	public float rotationdamping;

	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	void LateUpdate(){

		if (!car)
			return;

		Vector3 Wantedpos = car.position + car.rotation * distance;
		transform.position = Vector3.Lerp (transform.position, Wantedpos, positiondamping * Time.deltaTime);

		Quaternion rotation = Quaternion.LookRotation (car.position - transform.position, car.up);
		transform.rotation = Quaternion.Slerp (transform.rotation, rotation, Time.deltaTime * rotationdamping);

	}
}
