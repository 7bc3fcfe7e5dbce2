using UnityEngine;

/// <summary>
/// Spins only while the shared static flag is set, for every instance.
/// </summary>
public class rotationwings : MonoBehaviour {

	public int speed=20;

	public static bool startrotate=false;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if (startrotate)
		{
			// Rotates 2*speed degrees per frame, so spin speed depends on frame rate.
			transform.Rotate(0,2*speed,0);
		}
	}
}
