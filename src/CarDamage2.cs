/*
 * Restores a damaged vehicle: it shows every wing, clears each Fan's Check, sets fan mode on
 * DriveMe, moves the vehicle to the nearest reset point and restarts the rotor flags and
 * helicopter sound.
 */
using UnityEngine;

public class CarDamage2 : MonoBehaviour {

	public GameObject[] Wings;

	public void RepairCAR(){
		
		foreach (GameObject go in Wings) {
			
			go.SetActive (true);
		}
		GetComponent<DriveMe> ().IsMainFan = false;
		GetComponent<DriveMe> ().IsFan = true;

		// The wings are turned on before this search because GetComponentsInChildren skips
		// inactive objects by default.
		Fan[] newWings = GetComponentsInChildren<Fan> ();
		foreach (Fan ThisWings in newWings) {

			ThisWings.Check = 0;
		}

		GetComponent<DriveMe> ().ResetPlaneImage ();
		GetComponent<DriveMe> ().ResetCar ();

		rotationwings.startrotate = true;
		rotationwings1.startrotate1 = true;

		GameObject Bgs = GameObject.Find ("forSound");

		if (Bgs) {

			BGSound script = Bgs.GetComponent<BGSound> ();

			if (script) {

				script.HeliCopterStart ();
			}
		}
	}
}
