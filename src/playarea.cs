/*
 * Runs the play scene's interface: a fuel countdown, alert and pause canvases, sound settings and
 * button handlers. Start hides the canvases, applies the stored sound setting and starts GoTimer.
 * GoTimer drops TimeS once a second and, at zero, shows the low-fuel alert and freezes time.
 * DoubleFuel and ReFuel close that alert and, after a web request succeeds, unfreeze time, refill
 * TimeS from startTime and restart GoTimer. Every public handler plays a click sound, and several
 * also reach the ad object named Add.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class playarea : MonoBehaviour {
    public Canvas pause;
    public Text Timer;
    /// <summary>
    /// Remaining fuel in seconds, shown by Update and counted down by GoTimer.
    /// </summary>
    public int TimeS;
    /// <summary>
    /// Inspector value of TimeS captured in Start, used as the base for both refills.
    /// </summary>
    int startTime;
    public Canvas LowFuelAlert;
    public Canvas NoInternetAlert;
    public Canvas GameOverAlert;
    public GameObject Joystick;

    void Start() {
        startTime = TimeS;
        PlayerPrefs.SetInt("plane", 0);
        pause.enabled = false;
        LowFuelAlert.enabled = false;
        VolumeONOFF();
        VolumeONOFF1();
        // Started by name so that StopCoroutine("GoTimer") can stop it later.
        StartCoroutine("GoTimer");
        NoInternetAlert.enabled = false;
        GameOverAlert.enabled = false;
		Joystick.SetActive(true);
		StartCoroutine("joystrickdelay");
	}

	/// <summary>
	/// Turns the joystick off, waits 0.01 s of scaled time, then turns it on again.
	/// </summary>
	IEnumerator joystrickdelay() {
		Joystick.SetActive(false);
		yield return new WaitForSeconds(0.01f);
		Joystick.SetActive(true);
	}

    IEnumerator GoTimer() {

        while (true) {
            // WaitForSeconds uses scaled time, so the countdown halts while Time.timeScale is 0
            // during a pause or an alert.
            yield return new WaitForSeconds(1);
            TimeS--;
            // Checks for exactly zero after each decrement, so a start of 90 reaches zero after 90
            // ticks. The game then stays frozen until a refuel or exit handler sets timeScale back
            // to 1.
            if (TimeS == 0) {
                StopCoroutine("GoTimer");
                LowFuelAlert.enabled = true;
                Time.timeScale = 0;
            }
        }
    }

    /// <summary>
    /// A stored soundImage of 1 means off. Either branch first stops the background track on the
    /// forSound object, then starts or stops the play-area track.
    /// </summary>
    void VolumeONOFF() {
        int isFxOff = PlayerPrefs.GetInt("soundImage");

        if (isFxOff != 1) {
            //sound on
            //initializing Gameobject.

            GameObject go = GameObject.Find("forSound");
            if (go) {
                BGSound child = go.GetComponent<BGSound>();

                if (child) {
                    child.bgStop();
                    child.PlayAreaPlay();
                }
            }

        } else {
            //sound off.
            //initializing Gameobject.

            GameObject go = GameObject.Find("forSound");
            if (go) {
                BGSound child = go.GetComponent<BGSound>();

                if (child) {
                    child.bgStop();
                    child.PlayAreaStop();
                }
            }
        }
    }

    void VolumeONOFF1() {

        int isFxOff = PlayerPrefs.GetInt("soundImage1");

    }
    void Update() {

        // Splits the seconds into minutes and seconds, e.g. 125 gives 2 and 5, shown as 02:05.
        int min = TimeS / 60;
        int sec = TimeS % 60;

        Timer.text = min.ToString("00") + ":" + sec.ToString("00");
    }

    /// <summary>
    /// Plays the button effect unless sound2 is stored as 1.
    /// </summary>
    void ClickSound() {
        int isFxOff = PlayerPrefs.GetInt("sound2");

        if (isFxOff != 1) {

            //initializing Gameobject.

            GameObject go = GameObject.Find("forSound");
            if (go) {
                BGSound child = go.GetComponent<BGSound>();

                if (child) {
                    child.BTEffect();
                }
            }
        }
    }

    public void DoubleFuel() {
        ClickSound();
        LowFuelAlert.enabled = false;
        // Fuel is granted only after the connectivity check in checkInternetConnection succeeds.
        StartCoroutine("checkInternetConnection");
    }

    IEnumerator checkInternetConnection() {

        // Any response without an error counts as online. On failure NoInternetAlert shows, the
        // low-fuel alert stays closed and time stays frozen.
        WWW www = new WWW("http://google.com");
        yield return www;
        if (www.error == null) {
            Time.timeScale = 1;
            // Doubles the starting fuel, e.g. startTime 90 gives 180 seconds (03:00).
            TimeS = startTime * 2;
            // GoTimer was stopped at zero, so it is started again once time is unfrozen.
            StartCoroutine("GoTimer");


            GameObject go1 = GameObject.Find("Add");
            if (go1) {
                GoogleMobileAdsDemoScript add = go1.GetComponent<GoogleMobileAdsDemoScript>();

                add.showIV();
            }


        }
        else
        { NoInternetAlert.enabled = true; }

        StopCoroutine("checkInternetConnection");
    }

    public void ReFuel() {
        ClickSound();
        LowFuelAlert.enabled = false;
        StartCoroutine("checkInternetConnectionForRefuel");
    }

    IEnumerator checkInternetConnectionForRefuel() {

        WWW www = new WWW("http://google.com");
        yield return www;
        if (www.error == null) {
            Time.timeScale = 1;
            // Refills to the starting value, which is half of what DoubleFuel gives.
            TimeS = startTime;
            StartCoroutine("GoTimer");



            GameObject go1 = GameObject.Find("Add");
            if (go1) {
                GoogleMobileAdsDemoScript add = go1.GetComponent<GoogleMobileAdsDemoScript>();

                add.showIV();
            }


        } else {
            NoInternetAlert.enabled = true;
        }

        StopCoroutine("checkInternetConnection");
    }

    public void OkClick() {
        ClickSound();
        PlayerPrefs.SetInt("Home", 1);
        // Time.timeScale is global and persists across scene loads, so it is reset to 1 before
        // leaving the scene.
        Time.timeScale = 1;


        GameObject go1 = GameObject.Find("Add");
        if (go1) {
            GoogleMobileAdsDemoScript add = go1.GetComponent<GoogleMobileAdsDemoScript>();

            add.showIV();
        }


        Application.LoadLevel("Splash");
    }
    public void MoreGame() {
        ClickSound();

        GameObject go1 = GameObject.Find("Add");
        if (go1) {
            GoogleMobileAdsDemoScript add = go1.GetComponent<GoogleMobileAdsDemoScript>();

            add.MoreGamesLink();
        }

    }
    public void RateUS() {
        ClickSound();
        GameObject go1 = GameObject.Find("Add");
        if (go1) {
            GoogleMobileAdsDemoScript add = go1.GetComponent<GoogleMobileAdsDemoScript>();

            add.RateUsLink();
        }


    }
    public void RestartClick() {
        ClickSound();
        Time.timeScale = 1;
        Application.LoadLevel("Main");
    }

    public void CancleClick() {
        ClickSound();
        Application.LoadLevel("Main");
    }

    public void RepairClick() {
        ClickSound();
        GameObject go1 = GameObject.Find("Add");
        if (go1) {
            GoogleMobileAdsDemoScript add = go1.GetComponent<GoogleMobileAdsDemoScript>();

            add.showIV();
        }

        // Needs an object tagged UserCar that carries a CarDamage2 component. The interstitial is
        // requested before the repair runs.
        GameObject car = GameObject.FindWithTag("UserCar");
        CarDamage2 repairCar = car.GetComponent<CarDamage2>();
        repairCar.RepairCAR();
    }

    public void PlaneClick() {
        ClickSound();
        // Forwards the click to DriveMe.PlaneTakeClick on the UserCar object.
        GameObject car = GameObject.FindWithTag("UserCar");
        DriveMe drivecar = car.GetComponent<DriveMe>();
        drivecar.PlaneTakeClick();
    }
    public void PauseClick() {
        ClickSound();
        // Freezing time pauses the countdown and physics. ResumeClick undoes this and restarts the
        // helicopter sound.
        Time.timeScale = 0;
        pause.enabled = true;


        GameObject go = GameObject.Find("forSound");
        if (go) {
            BGSound child = go.GetComponent<BGSound>();
            if (child) {
                child.HeliCopterStop();
            }
        }
    }
    public void HomeClick() {
        ClickSound();
        Time.timeScale = 1;

        GameObject go1 = GameObject.Find("Add");
        if (go1) {
            GoogleMobileAdsDemoScript add = go1.GetComponent<GoogleMobileAdsDemoScript>();

            // Requests the banner, then the interstitial, before the Splash scene loads.
            add.showB();
        }

        GameObject go2 = GameObject.Find("Add");
        if (go2) {
            GoogleMobileAdsDemoScript add = go2.GetComponent<GoogleMobileAdsDemoScript>();

            add.showIV();
        }

        Application.LoadLevel("Splash");
    }
    public void ResumeClick() {
        ClickSound();
        Time.timeScale = 1;
        pause.enabled = false;

        GameObject go = GameObject.Find("forSound");
        if (go) {
            BGSound child = go.GetComponent<BGSound>();
            if (child) {
                child.HeliCopterStart();
            }
        }
    }
}
