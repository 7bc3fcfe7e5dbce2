/*
 * Moves an animated object forward at 7 units per second and loops its clip "Take 001". When it
 * collides with an object named END, it jumps back to the position it had at Start.
 */
using UnityEngine;

public class AIFLY : MonoBehaviour
{
	public float currentsteer;
	public float speed;
	public float topSpeed = 50f;
	public Vector3 Center;
	public float brakeTorque = 1500f;
	public float maxTroque = 500f;
	public float decellarationSpeed = 200f;
	public Vector3 abc;


	void Start ()
	{
		abc = transform.position;

		GetComponent<Animation> ()["Take 001"].speed = 1;
		GetComponent<Animation> ().Play ("Take 001");
	}

	void Update ()
	{	
		transform.Translate (Vector3.forward * Time.deltaTime * 7f);
	}
	void OnCollisionEnter (Collision other)
	{
		if (other.gameObject.name == "END") {
			transform.position = abc;
		}
	}
}
