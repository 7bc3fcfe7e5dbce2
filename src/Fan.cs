/*
 * Marks one breakable fan. ItsMe acts only while Check is 0: it spawns Wings for five seconds and
 * hides this fan. For the main fan it also sets DM.IsMainFan.
 */
using UnityEngine;

public class Fan : MonoBehaviour {

	public DriveMe DM;
	public int Imain;
	public int Check;
	public GameObject Wings;

	public void ItsMe(){

		if (Check == 0) {

			Check = 1;
			if (Imain == 1) {

				DM.IsMainFan = true;
			}

			GameObject destroyParticle = Instantiate (Wings, transform.position, transform.rotation)as GameObject;
			Destroy (destroyParticle, 5f);

			gameObject.SetActive (false);
		}
	}
}
