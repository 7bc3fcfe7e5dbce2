/*
 * Builds the Main scene in code. New creates and registers each object, Add puts one component on
 * a fresh object of its own, and At places an object; Build then fills the fields that the scripts
 * read. Several objects are shared: every user car's DriveMe gets the same reset points, joystick
 * handle, plane icon, textures and ring texts, and each car's rotors point back to that car's
 * DriveMe. Load is the level builder that Program hands to the engine, so a call to
 * Application.LoadLevel("Main") builds the scene again after the old objects are removed.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds the Main scene as the editor's scene file would: its objects, their scripts and the
/// fields the inspector sets.
/// </summary>
public static class MainScene {

	public static void Load (string level) {

		// Any other level name builds nothing, so loading it leaves only the objects kept by
		// DontDestroyOnLoad.
		if (level == "Main") {
			Build ();
		}
	}

	/// <summary>
	/// The GameObject constructor registers the object with the engine, so it can be found by name
	/// at once. A null parent leaves it as a root object.
	/// </summary>
	static GameObject New (string name, GameObject parent = null, string tag = "Untagged") {

		GameObject go = new GameObject (name) { tag = tag };
		if (parent) {
			go.transform.SetParent (parent.transform);
		}
		return go;
	}

	/// <summary>
	/// Each call makes a new object named after the component, so no two components added this way
	/// share an object.
	/// </summary>
	static T Add<T> (string name, GameObject parent = null, string tag = "Untagged") where T : Component, new () {

		return New (name, parent, tag).AddComponent<T> ();
	}

	/// <summary>
	/// Returns the same object, so making, placing and adding a component can be chained in one
	/// expression.
	/// </summary>
	static GameObject At (GameObject go, float x, float y, float z) {

		go.transform.position = new Vector3 (x, y, z);
		return go;
	}

	public static void Build () {

		// Camera.main looks up this tag, so it finds this camera.
		GameObject cam = New ("Main Camera", null, "MainCamera");
		cam.AddComponent<Camera> ();
		CamHandle follow = cam.AddComponent<CamHandle> ();
		playarea play = cam.AddComponent<playarea> ();
		play.TimeS = 90;
		play.pause = Add<Canvas> ("Pause");
		play.LowFuelAlert = Add<Canvas> ("LowFuel");
		play.NoInternetAlert = Add<Canvas> ("NoInternet");
		play.GameOverAlert = Add<Canvas> ("GameOver");
		play.Timer = Add<Text> ("Timer");
		play.Joystick = New ("Joystick");
		// The joystick's moving part is the child named Handle. Program's joy command moves it by
		// that name, and every car's DriveMe holds its transform.
		Transform stick = New ("Handle", play.Joystick).transform;
		Text rings = Add<Text> ("Rings");
		Text first = Add<Text> ("First");
		RawImage icon = Add<RawImage> ("PlaneIcon");
		// Both textures are bare named objects with no image, so only their names tell them apart.
		Texture green = new Texture { name = "planegreen" };
		Texture red = new Texture { name = "planered" };

		BGSound sound = Add<BGSound> ("forSound");
		// The five sources are children of forSound. Deactivating or removing that object takes
		// all of them along.
		sound.BackGroundSound = Add<AudioSource> ("BackGroundSound", sound.gameObject);
		sound.PlayAreaSound = Add<AudioSource> ("PlayAreaSound", sound.gameObject);
		sound.BTSound = Add<AudioSource> ("BTSound", sound.gameObject);
		sound.checkpoint = Add<AudioSource> ("checkpoint", sound.gameObject);
		sound.heli = Add<AudioSource> ("heli", sound.gameObject);

		GoogleMobileAdsDemoScript ads = Add<GoogleMobileAdsDemoScript> ("Add");
		ads.bannerUnitId = "ca-app-pub-3940256099942544/6300978111";
		ads.interstitialUnitId = "ca-app-pub-3940256099942544/1033173712";
		ads.moreGamesURL = "https://play.google.com/store/apps/developer?id=Example";
		ads.rateUsURL = "https://play.google.com/store/apps/details?id=com.example.flyingcar";

		// Each car gets the parent's transform, not a single point, so it reaches both resets
		// through the parent's children.
		GameObject resets = New ("ResetPoints");
		At (New ("ResetA", resets), -5700, 240, -130);
		At (New ("ResetB", resets), -2850, 217, -1040);

		// This is a local function, so every car it builds shares the objects made above. Each
		// call still gives the car its own DriveMe, rotors and Boost child.
		GameObject Car (string name) {

			GameObject car = New (name, null, "UserCar");
			car.AddComponent<Rigidbody> ();
			car.AddComponent<Collider> ();
			DriveMe drive = car.AddComponent<DriveMe> ();
			drive.ResetPoint = resets.transform;
			drive.JoyObject = stick;
			drive.planeimg = icon;
			drive.planegreen = green;
			drive.planered = red;
			drive.particle = new [] { New ("Boost", car) };
			drive.txtring = rings;
			drive.First = first;

			// Each rotor is tagged FAN, has a collider and points back to the car's DriveMe. Imain
			// is 1 for the main fan and 0 for the tail fan. Wings is made by Engine.Asset, so it
			// is kept out of Engine.Objects and no search of the scene finds it.
			GameObject Rotor (string part, int main) {

				Fan fan = Add<Fan> (part, car, "FAN");
				fan.gameObject.AddComponent<Collider> ();
				fan.DM = drive;
				fan.Imain = main;
				fan.Wings = Engine.Asset (part + "Wreck");
				return fan.gameObject;
			}

			GameObject mainFan = Rotor ("Fan", 1);
			mainFan.AddComponent<rotationwings> ();
			GameObject tailFan = Rotor ("TailFan", 0);
			tailFan.AddComponent<rotationwings1> ();
			// The two rotors are listed with the main fan first.
			car.AddComponent<CarDamage2> ().Wings = new [] { mainFan, tailFan };
			return car;
		}

		// Car1 is built first, so it is element 0, the car the map camera follows.
		follow.UserCar = new [] { Car ("Car1"), Car ("Car2") };

		Add<Collider> ("City", null, "CITY");
		// Three checkpoints share one tag. Their z is -130 + 100·i, so for i = 1, 2 and 3 they sit
		// at -30, 70 and 170.
		for (int i = 1; i <= 3; i++) {
			At (New ("CheckPoint" + i, null, "CheckPoint"), -5600, 250, -130 + 100 * i).AddComponent<Collider> ();
		}

		// The three waypoints are children of Path, which the AI car gets as its pathGroup.
		GameObject path = At (New ("Path"), 0, 0, 20);
		At (New ("WP1", path), 0, 0, 40);
		At (New ("WP2", path), 20, 0, 40);
		At (New ("WP3", path), 20, 0, 0);
		GameObject aiCar = New ("AICar");
		AI_Car ai = aiCar.AddComponent<AI_Car> ();
		ai.MyCarRB = aiCar.AddComponent<Rigidbody> ();
		ai.pathGroup = path.transform;
		ai.distance = 3;
		ai.FrontLeftWheel = Add<WheelCollider> ("FrontLeftWheel", aiCar);
		ai.FrontRightWheel = Add<WheelCollider> ("FrontRightWheel", aiCar);
		ai.RearLeftWheel = Add<WheelCollider> ("RearLeftWheel", aiCar);
		ai.RearRightWheel = Add<WheelCollider> ("RearRightWheel", aiCar);

		GameObject plane = At (New ("Plane"), -4000, 300, 0);
		plane.AddComponent<Animation> ();
		plane.AddComponent<AIFLY> ();
		At (New ("END"), -4000, 300, 2000).AddComponent<Collider> ();
		At (New ("Boat"), -3000, 0, 500).AddComponent<boat> ();
		At (New ("Pier", null, "boat"), -3000, -400, 500).AddComponent<Collider> ();

		Add<BillBoard> ("Sign");
		Add<CarRotation> ("Showcase");
		FolowCam map = Add<FolowCam> ("MapCamera");
		map.gameObject.AddComponent<Camera> ();
		// The map camera follows Car1 only, not Car2.
		map.car = follow.UserCar [0].transform;
		map.distance = new Vector3 (0, 60, -40);
		map.positiondamping = 2;
		map.rotationdamping = 2;

		// Add gives Screen a RectTransform next to its Transform, and sets a fixed 1920 by 1080
		// rect. CamButton reads that rect through parentsize.
		RectTransform screen = Add<RectTransform> ("Screen");
		screen.rect = new Rect (0, 0, 1920, 1080);
		BTScale button = Add<BTScale> ("CamButton", screen.gameObject);
		button.gameObject.AddComponent<RectTransform> ();
		button.parentsize = screen;
		button.realwidth = 200;
		button.realheight = 100;
	}
}
