/*
 * While rotate1 is true, spins this object about its own up axis at rotationDegreesAmount degrees
 * per second. Start sets the time scale back to 1.
 */
using UnityEngine;

public class CarRotation : MonoBehaviour {

	public float rotationDegreesPerSecond = 10;
	public float rotationDegreesAmount = 20;
	float totalRotation = 10;
	float degreesPerSecond = 20;
	public  bool rotate1 = true;

	// Use this for initialization
	void Start () {

		Time.timeScale = 1;
	}
	
	// Update is called once per frame
	void Update () {

		if (rotate1) {
			SwingOpen ();
		}
	}

	void SwingOpen(){
		transform.RotateAround (transform.position, transform.up, Time.deltaTime * rotationDegreesAmount);

		totalRotation += Time.deltaTime * degreesPerSecond;
	}
}
