/*
 * Drives the game through text commands sent to Program.Run and checks the objects, preferences,
 * time scale and console output that result. The constructor resets the engine and the static
 * rotor flags, sends Console output into a StringWriter and builds the Main scene. Each test then
 * runs commands, finds objects by name in Engine.Objects and drains what was printed with Said().
 * Helpers bundle common steps: taking off, running out of fuel, and pointing HttpClient's default
 * proxy at a local port that either answers once or is closed.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

// Each test starts the game afresh on the Main scene the example builds, and drives it with the
// example's commands.
public class GameTests {

	/// <summary>
	/// Collects everything the game writes to Console; Said() empties it, so each check sees only
	/// what was printed since the last drain.
	/// </summary>
	StringWriter said = new StringWriter ();

	/// <summary>
	/// xUnit creates a new instance for every test, so this runs before each one. The rotor flags
	/// are static and are cleared here so that a flight left on by an earlier test does not carry
	/// over.
	/// </summary>
	public GameTests () {
		Engine.Reset ();
		rotationwings.startrotate = false;
		rotationwings1.startrotate1 = false;
		Console.SetOut (said);
		// The restart tests expect a new Car1 after "level Main", which relies on the engine
		// building levels through MainScene.Load.
		Engine.LevelBuilder = MainScene.Load;
		MainScene.Build ();
	}

	static void Run (params string[] commands) {
		foreach (string command in commands) {
			Program.Run (command);
		}
	}

	/// <summary>
	/// Returns the first object with exactly this name; tests read a null result as the object
	/// being gone.
	/// </summary>
	static GameObject Get (string name) {
		return Engine.Objects.Find (o => o.name == name);
	}

	/// <summary>
	/// Dereferences Get's result, so a missing name throws NullReferenceException instead of
	/// returning null.
	/// </summary>
	static T Get<T> (string name) where T : Component {
		return Get (name).GetComponent<T> ();
	}

	// What the game printed since the last call.
	string Said () {
		string text = said.ToString ();
		said.GetStringBuilder ().Clear ();
		return text;
	}

	/// <summary>
	/// Returns Car1's transform so that flight tests can measure its motion after take-off.
	/// </summary>
	static Transform TakeOff () {
		Run ("wait 0.02", "tap Main Camera PlaneClick", "wait 0.02");
		return Get ("Car1").transform;
	}

	// Rotors and their sound stopped, gravity back, out of flight.
	void AssertFlightEnded () {
		Assert.False (rotationwings.startrotate || rotationwings1.startrotate1);
		Assert.Contains ("sound heli stop", Said ());
		Assert.True (Get<Rigidbody> ("Car1").useGravity);
		Assert.False (DriveMe.IsFlyCar);
	}

	static string Icon () {
		return Get<RawImage> ("PlaneIcon").texture.name;
	}

	/// <summary>
	/// With TimeS forced to 1, a one-second wait uses up the last fuel and leaves the low-fuel
	/// state that the refuel tests start from.
	/// </summary>
	static void RunOutOfFuel () {
		Run ("wait 0.02");
		Get<playarea> ("Main Camera").TimeS = 1;
		Run ("wait 1");
	}

	// The online check's proxy: a local port that answers 200 once, or a closed one.
	static void Proxy (bool answers) {
		// Port 0 lets the operating system pick a free port, which is then read back from
		// LocalEndpoint.
		TcpListener listener = new TcpListener (IPAddress.Loopback, 0);
		listener.Start ();
		HttpClient.DefaultProxy = new WebProxy ("http://127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port);
		// Stopping before any accept leaves the port closed, so a request sent through the proxy
		// cannot connect.
		if (!answers) {
			listener.Stop ();
			return;
		}
		// Serves exactly one connection: it reads only the request line, replies with an empty 200
		// and stops listening, so a second request would fail.
		Task.Run (() => {
			using (TcpClient client = listener.AcceptTcpClient ()) {
				new StreamReader (client.GetStream ()).ReadLine ();
				client.GetStream ().Write (Encoding.ASCII.GetBytes ("HTTP/1.1 200 OK\r\nContent-Length: 0\r\n\r\n"));
			}
			listener.Stop ();
		});
	}

	[Fact]
	public void PlayStarts () {
		Run ("wait 1");
		// Car1 may spawn at either of two points, and both are accepted by comparing the
		// position's string form.
		Assert.Contains (Get ("Car1").transform.position.ToString (), new [] { "(-5717, 240, -130)", "(-2854, 217, -1048)" });
		Assert.StartsWith ("Collect All The Checkpoints", Get<Text> ("First").text);
		Assert.True (Get<Text> ("First").enabled);
		Assert.Equal ("0", Get<Text> ("Rings").text);
		Assert.False (Get ("Boost").activeSelf);
		string text = Said ();
		Assert.Contains ("ad interstitial", text);
		Assert.Contains ("sound BackGroundSound stop", text);
		Assert.Contains ("sound PlayAreaSound play", text);
		// By now 3.1 seconds have passed in all, and the First text must be hidden.
		Run ("wait 2.1");
		Assert.False (Get<Text> ("First").enabled);
	}

	[Fact]
	public void SoundOffStopsThePlayAreaMusic () {
		Run ("pref soundImage 1", "wait 0.02");
		Assert.Contains ("sound PlayAreaSound stop", Said ());
	}

	[Fact]
	public void CameraFollowsTheChosenCar () {
		Run ("pref UserCar 1", "wait 1");
		Assert.False (Get ("Car1").activeSelf);
		Assert.InRange (Vector3.Distance (Get ("Main Camera").transform.position, Get ("Car2").transform.position), 6f, 7f);
		// At 20 units per second along z, the field of view must be 70 when rounded to three
		// decimal places.
		Run ("velocity Car2 0 0 20", "wait 0.02");
		Assert.Equal (70, Get<Camera> ("Main Camera").fieldOfView, 3);
	}

	[Fact]
	public void BackingUpSwingsTheCamera () {
		Run ("wait 0.02", "velocity Car1 0 0 -5", "wait 5");
		Assert.InRange (Get ("Main Camera").transform.eulerAngles.y, 130f, 141f);
	}

	[Fact]
	public void CamClickCyclesThreePresets () {
		CamHandle cam = Get<CamHandle> ("Main Camera");
		// Each tap moves to the next preset. Three taps visit three distinct pairs, and the fourth
		// wraps back to (2, 4).
		foreach ((float height, float distance) preset in new [] { (2f, 4f), (2.5f, 6f), (1.1f, 4f), (2f, 4f) }) {
			Run ("tap Main Camera CamClick");
			Assert.Equal (preset, (cam.height, cam.distance));
		}
	}

	[Fact]
	public void FuelCountsDownToTheLowFuelAlert () {
		// Fuel starts at 90 seconds and is shown as minutes:seconds, so 1.1 seconds in it reads
		// 01:29.
		Run ("wait 1.1");
		Assert.Equal ("01:29", Get<Text> ("Timer").text);
		// With TimeS forced to 2, a 2.1-second wait reaches 00:00, which must show LowFuel and set
		// the time scale to 0.
		Get<playarea> ("Main Camera").TimeS = 2;
		Run ("wait 2.1");
		Assert.Equal ("00:00", Get<Text> ("Timer").text);
		Assert.True (Get<Canvas> ("LowFuel").enabled);
		Assert.Equal (0, Time.timeScale);
	}

	[Theory]
	[InlineData ("ReFuel", 90)]
	[InlineData ("DoubleFuel", 180)]
	public void RefuelOnlineRestoresTheFuel (string button, int fuel) {
		RunOutOfFuel ();
		Proxy (true);
		// Drains the output from running out of fuel, so the interstitial check below covers only
		// the refuel tap.
		Said ();
		Run ("tap Main Camera " + button, "wait 0.1");
		Assert.Equal (fuel, Get<playarea> ("Main Camera").TimeS);
		Assert.False (Get<Canvas> ("LowFuel").enabled);
		Assert.Equal (1, Time.timeScale);
		Assert.Contains ("ad interstitial", Said ());
		Run ("wait 1");
		// One second after refuelling, one unit has burned: 89 for ReFuel and 179 for DoubleFuel.
		Assert.Equal (fuel - 1, Get<playarea> ("Main Camera").TimeS);
	}

	[Theory]
	[InlineData ("ReFuel")]
	[InlineData ("DoubleFuel")]
	public void RefuelOfflineShowsNoInternet (string button) {
		RunOutOfFuel ();
		// A closed proxy makes the online check fail, so NoInternet shows and time stays frozen.
		Proxy (false);
		Run ("tap Main Camera " + button, "wait 0.1");
		Assert.True (Get<Canvas> ("NoInternet").enabled);
		Assert.Equal (0, Time.timeScale);
	}

	[Fact]
	public void PauseFreezesAndResumeRuns () {
		Run ("wait 0.5", "tap Main Camera PauseClick", "wait 3");
		Assert.Equal (0, Time.timeScale);
		Assert.True (Get<Canvas> ("Pause").enabled);
		Assert.Contains ("sound heli stop", Said ());
		// With the time scale at 0, the three-second wait burns no fuel.
		Assert.Equal (90, Get<playarea> ("Main Camera").TimeS);
		Run ("tap Main Camera ResumeClick", "wait 0.6");
		Assert.False (Get<Canvas> ("Pause").enabled);
		Assert.Contains ("sound heli play", Said ());
		// The 0.5 seconds before the pause plus the 0.6 seconds after resuming add up to 1.1
		// seconds of play, which is one unit of fuel.
		Assert.Equal (89, Get<playarea> ("Main Camera").TimeS);
	}

	[Fact]
	public void OkGoesToSplash () {
		Run ("wait 0.02");
		Said ();
		Run ("tap Main Camera OkClick");
		Assert.Equal (1, PlayerPrefs.GetInt ("Home"));
		// The regex requires the interstitial line, followed by "level Splash" as the very last
		// line.
		Assert.Matches ("ad interstitial .* shown\nlevel Splash\n$", Said ());
		Assert.Null (Get ("Car1"));
	}

	[Fact]
	public void HomeGoesToSplash () {
		Run ("wait 0.02");
		Said ();
		Run ("tap Main Camera HomeClick");
		// Home prints a banner line ahead of the interstitial, in that order.
		Assert.Matches ("ad banner .* shown\nad interstitial .* shown\nlevel Splash\n$", Said ());
	}

	[Theory]
	[InlineData ("Main Camera RestartClick")]
	[InlineData ("Main Camera CancleClick")]
	[InlineData ("Car1 RestartClick")]
	public void RestartLoadsMainAgain (string button) {
		Run ("wait 0.02");
		// The old car is kept so that, after the reload, it can be checked as destroyed (false)
		// while a new Car1 exists.
		GameObject car = Get ("Car1");
		Run ("tap " + button, "wait 0.02");
		Assert.Contains ("level Main", Said ());
		Assert.False (car);
		Assert.True (Get ("Car1"));
	}

	[Fact]
	public void FirstSoundManagerStaysAndClicksSound () {
		Run ("wait 0.02");
		BGSound first = Get<BGSound> ("forSound");
		Run ("tap Main Camera RestartClick", "wait 0.02");
		// After a restart, only the first forSound object survives, and it is still the static
		// Instance.
		Assert.Single (Engine.Objects, o => o.name == "forSound");
		Assert.Same (first, BGSound.Instance);
		Said ();
		Run ("tap Main Camera MoreGame");
		Assert.Contains ("sound BTSound play", Said ());
		// With sound2 set to 1, the click sound is no longer played.
		Run ("pref sound2 1", "tap Main Camera MoreGame");
		Assert.DoesNotContain ("BTSound", Said ());
	}

	[Fact]
	public void LinksOpenTheStorePages () {
		Run ("tap Main Camera MoreGame", "tap Main Camera RateUS");
		string text = Said ();
		GoogleMobileAdsDemoScript ads = Get<GoogleMobileAdsDemoScript> ("Add");
		Assert.Contains ("url " + ads.moreGamesURL, text);
		Assert.Contains ("url " + ads.rateUsURL, text);
	}

	[Fact]
	public void TakeOffAndLand () {
		TakeOff ();
		DriveMe car = Get<DriveMe> ("Car1");
		Assert.Equal ("planegreen", Icon ());
		Assert.True (rotationwings.startrotate && rotationwings1.startrotate1);
		Assert.Contains ("sound heli play", Said ());
		Assert.True (Get ("Boost").activeSelf);
		Assert.False (Get<Rigidbody> ("Car1").useGravity);
		Assert.True (DriveMe.IsFlyCar);
		Assert.False (car.DestroyFan);
		// DestroyFan is false right after take-off and must be true three seconds later; a second
		// PlaneClick then lands the car.
		Run ("wait 3");
		Assert.True (car.DestroyFan);
		Run ("tap Main Camera PlaneClick");
		Assert.Equal ("planered", Icon ());
		AssertFlightEnded ();
	}

	[Fact]
	public void FlightSpeedFollowsTheLever () {
		Transform car = TakeOff ();
		// Each step measures one second of travel along z: 45 units with no lever, 90 after
		// LiverDown and back to 45 after LiverUp, each to one decimal place.
		foreach ((string lever, float speed) step in new [] { (null, 45f), ("LiverDown", 90f), ("LiverUp", 45f) }) {
			if (step.lever != null) {
				Run ("tap Car1 " + step.lever);
			}
			float z = car.position.z;
			Run ("wait 1");
			Assert.Equal (step.speed, car.position.z - z, 1);
		}
	}

	[Fact]
	public void JoystickTurnsPitchesAndLevels () {
		Transform car = TakeOff ();
		Run ("joy 1 0", "wait 1");
		Assert.Equal (67.5, car.eulerAngles.y, 1);
		Run ("joy 0 1", "wait 1", "joy 0 0");
		Assert.Equal (315, car.eulerAngles.x, 1);
		Run ("wait 5");
		// Adding 180 and taking the result modulo 360 moves level pitch away from the 0/360 seam.
		// For example, 359 becomes 179 and 1 becomes 181, so 178 to 182 accepts anything within
		// two degrees of level.
		Assert.InRange ((car.eulerAngles.x + 180) % 360, 178f, 182f);
	}

	[Fact]
	public void HeightNeverPasses360 () {
		Run ("wait 0.02", "place Car1 0 400 0", "wait 0.02");
		Assert.Equal (360, Get ("Car1").transform.position.y);
	}

	[Fact]
	public void BoosterLastsTenSeconds () {
		// At 9.9 seconds the boost values must still hold; by 10.1 seconds torque and top speed
		// must be back to 1000 and 40, with Boost hidden.
		Run ("wait 0.02", "tap Car1 BusterStart", "wait 9.9");
		DriveMe car = Get<DriveMe> ("Car1");
		Assert.Equal ((2000f, 100f, true), (car.maxTroque, car.topSpeed, Get ("Boost").activeSelf));
		Run ("wait 0.2");
		Assert.Equal ((1000f, 40f, false), (car.maxTroque, car.topSpeed, Get ("Boost").activeSelf));
	}

	[Fact]
	public void ResetGoesToTheNearestPoint () {
		// From the origin, ResetCar must move the car onto ResetB and clear the velocity given
		// just before.
		Run ("wait 0.02", "place Car1 0 0 0", "velocity Car1 5 5 5", "tap Car1 ResetCar");
		Assert.Equal (Get ("ResetB").transform.position, Get ("Car1").transform.position);
		Assert.Equal (Vector3.zero, Get<Rigidbody> ("Car1").velocity);
	}

	[Fact]
	public void CheckpointsCountOnce () {
		// Entering City must not count, so two checkpoints give "2". Each entered checkpoint is
		// destroyed, while City remains.
		Run ("wait 0.02", "enter Car1 CheckPoint1", "enter Car1 City", "enter Car1 CheckPoint2", "wait 0.02");
		Assert.Equal ("2", Get<Text> ("Rings").text);
		Assert.Contains ("sound checkpoint play", Said ());
		Assert.Null (Get ("CheckPoint1"));
		Assert.NotNull (Get ("City"));
	}

	[Fact]
	public void ArmedRotorBreaksOnTheCity () {
		TakeOff ();
		// Three seconds after take-off DestroyFan is true, so a rotor hit leaves sparks and a
		// wreck, hides Fan and ends the flight. After only one second, as in the next test,
		// nothing breaks.
		Run ("wait 3", "hit Car1 City Fan");
		Assert.NotNull (Get ("Sparks(Clone)"));
		Assert.NotNull (Get ("FanWreck(Clone)"));
		Assert.False (Get ("Fan").activeSelf);
		AssertFlightEnded ();
	}

	[Fact]
	public void RotorHitBeforeArmingBreaksNothing () {
		TakeOff ();
		Run ("wait 1", "hit Car1 City Fan");
		Assert.True (Get ("Fan").activeSelf);
		Assert.True (DriveMe.IsFlyCar);
	}

	[Fact]
	public void CityHitInFullFlightEndsIt () {
		TakeOff ();
		// A hit with no rotor named still ends the flight, but Fan stays active.
		Run ("wait 3.2", "hit Car1 City");
		Assert.Equal ("planered", Icon ());
		Assert.True (Get ("Fan").activeSelf);
		Assert.True (Get<Rigidbody> ("Car1").useGravity);
		Assert.False (DriveMe.IsFlyCar);
	}

	[Fact]
	public void RepairBringsTheFansBack () {
		TakeOff ();
		Run ("wait 3", "hit Car1 City Fan", "place Car1 -5650 300 -100");
		Said ();
		Run ("tap Main Camera RepairClick");
		Assert.True (Get ("Fan").activeSelf);
		Assert.Equal ("planegreen", Icon ());
		Assert.Equal (Get ("ResetA").transform.position, Get ("Car1").transform.position);
		Assert.True (rotationwings.startrotate && rotationwings1.startrotate1);
		string text = Said ();
		Assert.Contains ("sound heli play", text);
		Assert.Contains ("ad interstitial", text);
		// A rotor hit straight after the repair breaks Fan again, with no three-second wait, so
		// the repaired rotors are armed at once.
		Run ("hit Car1 City Fan");
		Assert.False (Get ("Fan").activeSelf);
	}

	[Theory]
	[InlineData (true)]
	[InlineData (false)]
	public void GameOverFreezesTime (bool ads) {
		if (!ads) {
			// Without the Add object no interstitial is printed, yet game over must still freeze
			// time.
			UnityEngine.Object.Destroy (Get ("Add"));
		}
		Run ("wait 0.02");
		Said ();
		Run ("tap Car1 kinematicss");
		Assert.True (Get<Canvas> ("GameOver").enabled);
		Assert.Equal (ads, Said ().Contains ("ad interstitial"));
		Assert.Equal (0, Time.timeScale);
	}

	[Fact]
	public void AICarSteersTowardItsWaypoint () {
		Run ("wait 0.02", "place WP1 3 0 4", "wait 0.02");
		Assert.Equal (30, Get<WheelCollider> ("FrontLeftWheel").steerAngle, 3);
	}

	[Fact]
	public void AICarMovesOnAndWraps () {
		AI_Car ai = Get<AI_Car> ("AICar");
		Run ("wait 0.02", "place AICar 0 0 38");
		Run ("wait 0.02");
		Assert.Equal (1, ai.curentObj);
		Run ("place AICar 20 0 1");
		// With the index forced to 2, the next frame must bring it back to 0.
		ai.curentObj = 2;
		Run ("wait 0.02");
		Assert.Equal (0, ai.curentObj);
	}

	[Fact]
	public void AICarSlowsNearWaypointsAndBrakesOverTopSpeed () {
		WheelCollider rear = Get<WheelCollider> ("RearLeftWheel");
		// At 3 units per second away from a waypoint it drives with torque 20 and no brake. Near
		// the waypoint at z 36, and again at 10 units per second, it must show motor -1 and brake
		// 100.
		Run ("wait 0.02", "velocity AICar 0 0 3", "wait 0.02");
		Assert.Equal ((20f, 0f), (rear.motorTorque, rear.brakeTorque));
		Run ("place AICar 0 0 36", "wait 0.02");
		Assert.Equal ((-1f, 100f), (rear.motorTorque, rear.brakeTorque));
		Run ("place AICar 0 0 0", "velocity AICar 0 0 10", "wait 0.02");
		Assert.Equal ((-1f, 100f), (rear.motorTorque, rear.brakeTorque));
	}

	[Fact]
	public void StuckAICarGoesBackToItsStart () {
		// After 10.1 seconds in place the car has not moved yet; after another 10 seconds it must
		// be back at the origin.
		Run ("wait 0.02", "place AICar 50 0 50", "wait 10.1");
		Assert.Equal (new Vector3 (50, 0, 50), Get ("AICar").transform.position);
		Run ("wait 10");
		Assert.Equal (Vector3.zero, Get ("AICar").transform.position);
	}

	[Fact]
	public void BreakCarBrakesAllWheels () {
		Run ("wait 0.02", "tap AICar BreakCar");
		Assert.All (Get ("AICar").GetComponentsInChildren<WheelCollider> (), wheel => Assert.Equal (30000, wheel.brakeTorque));
	}

	[Fact]
	public void PlaneFliesAndLoopsAtTheEnd () {
		Transform plane = Get ("Plane").transform;
		Vector3 start = plane.position;
		Run ("wait 1");
		Assert.True (Get<Animation> ("Plane").isPlaying);
		// One second of flight must move the plane 7 units along z, to two decimal places; hitting
		// END puts it back at its start.
		Assert.Equal (7, plane.position.z - start.z, 2);
		Run ("hit Plane END");
		Assert.Equal (start, plane.position);
	}

	[Fact]
	public void BoatSailsAndReturnsAtThePier () {
		Transform boat = Get ("Boat").transform;
		Vector3 start = boat.position;
		Run ("wait 1", "enter Boat City");
		Assert.Equal (-8, boat.position.y - start.y, 2);
		// Entering Pier returns the boat to exactly where it started.
		Run ("enter Boat Pier");
		Assert.Equal (start, boat.position);
	}

	[Fact]
	public void MapCameraClosesOnTheCarsOffset () {
		Run ("wait 0.02");
		Transform car = Get ("Car1").transform;
		car.eulerAngles = new Vector3 (0, 90, 0);
		Run ("wait 10");
		// With the car yawed 90 degrees, ten seconds must bring MapCamera to within 0.1 of the
		// car's position plus (-40, 60, 0).
		Assert.InRange (Vector3.Distance (Get ("MapCamera").transform.position, car.position + new Vector3 (-40, 60, 0)), 0f, 0.1f);
	}

	[Fact]
	public void ButtonScalesByTheSmallerRatio () {
		Run ("wait 0.02");
		RectTransform button = Get<RectTransform> ("CamButton");
		Assert.Equal (360, button.sizeDelta.x, 3);
		// On a 1032 by 1200 screen rect the button width must drop from 360 to 200.
		Get<RectTransform> ("Screen").rect = new Rect (0, 0, 1032, 1200);
		Run ("wait 0.02");
		Assert.Equal (200, button.sizeDelta.x, 3);
	}

	[Fact]
	public void SignFacesTheCamera () {
		// CamHandle is disabled so it cannot move the camera away from the angles set next; Sign
		// must copy them exactly.
		Get<CamHandle> ("Main Camera").enabled = false;
		Get ("Main Camera").transform.eulerAngles = new Vector3 (10, 20, 30);
		Run ("wait 0.02");
		Assert.Equal ("(10, 20, 30)", Get ("Sign").transform.eulerAngles.ToString ());
	}

	[Fact]
	public void ShowcaseSpinsAndStartsTimeAgain () {
		Run ("wait 0.02", "tap Car1 kinematicss", "tap Car1 RestartClick", "wait 1.02");
		Assert.Equal (1, Time.timeScale);
		// 20.4 degrees over 1.02 seconds is 20 degrees per second, and it can only build up once
		// time is running again.
		Assert.Equal (20.4, Get ("Showcase").transform.eulerAngles.y, 1);
	}

	[Fact]
	public void RotorsSpinOnlyWhileSet () {
		Run ("wait 0.02");
		rotationwings.startrotate = rotationwings1.startrotate1 = true;
		Run ("wait 0.02");
		rotationwings.startrotate = rotationwings1.startrotate1 = false;
		Run ("wait 0.02");
		// Only the 0.02-second wait with the flags set may add spin, so each rotor must stop at 40
		// degrees.
		Assert.Equal (40, Get ("Fan").transform.eulerAngles.y, 1);
		Assert.Equal (40, Get ("TailFan").transform.eulerAngles.z, 1);
	}
}
