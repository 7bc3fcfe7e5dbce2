using UnityEngine;

/// <summary>
/// Same as rotationwings but spins about Z, using its own static flag.
/// </summary>
public class rotationwings1 : MonoBehaviour {
	
	public int speed=20;
	
	public static bool startrotate1=false;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		if (startrotate1)
		{
			transform.Rotate(0,0,2*speed);
		}
	}
}
