/*
 * Builds the menu and race scenes in code, creating the object trees and wiring each script's
 * fields to the objects and scripts it works with. Build accepts "menu" or Level1 to Level9,
 * clears the engine's scene and calls Menu or Race. All nine levels get the same track. Small
 * helpers create named objects under an optional parent at an optional world position, add Text
 * labels and box colliders, and mount wheel colliders on cars. Menu cross-links the menu, track
 * picker, garage, car switch and wallet. Race lays out a ring of waypoints, two trigger zones,
 * four AI cars, the player car and a camera.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds the game's scenes in code, as the editor's scene files would hold them: the objects, the
/// scripts and every field that the inspector would fill.
/// </summary>
public static class Scenes
{
	// Clears the scene and builds the named one; false for a name that is no scene.
	public static bool Build(string scene)
	{
		int level;
		// "Level" has five letters, so Substring(5) is the number. "Level" alone, "Level0" and
		// "Level10" all fail, and the prefix check is case-sensitive.
		bool race = scene.StartsWith("Level") && int.TryParse(scene.Substring(5), out level) && level >= 1 && level <= 9;
		if (scene != "menu" && !race) return false;
		// The scene is cleared only after the name has passed the checks.
		EngineHost.ClearScene();
		if (race) Race();
		else Menu();
		return true;
	}

	static GameObject Make(string name, Transform parent = null)
	{
		GameObject go = new GameObject(name);
		if (parent != null) go.transform.SetParent(parent);
		return go;
	}

	static GameObject Make(string name, Vector3 position, Transform parent = null)
	{
		GameObject go = Make(name, parent);
		// Set after parenting, so the given position is the world position whatever the parent.
		go.transform.position = position;
		return go;
	}

	static Text Label(string name, string text, Transform parent = null)
	{
		Text label = Make(name, parent).AddComponent<Text>();
		label.text = text;
		return label;
	}

	static Collider Box(GameObject go, Vector3 center, Vector3 size, bool trigger = false)
	{
		Collider box = go.AddComponent<Collider>();
		box.center = center;
		box.size = size;
		box.isTrigger = trigger;
		return box;
	}

	static void Menu()
	{
		GameObject camera = Make("MainCamera");
		camera.tag = "MainCamera";
		camera.AddComponent<Camera>();
		rotatecam turn = camera.AddComponent<rotatecam>();

		NewMenuScript menu = Make("Menu").AddComponent<NewMenuScript>();
		GameObject mainMenu = Make("MainMenu");
		mainMenu.AddComponent<Animator>();
		// The same object fills both fields.
		menu.mainMenu = mainMenu;
		menu.MainMenuCollect = mainMenu;
		menu.playButton = Make("PlayButton", mainMenu.transform);
		menu.garageButton = Make("GarageButton", mainMenu.transform);
		menu.settingButton = Make("SettingButton", mainMenu.transform);
		menu.MoreButton = Make("MoreButton", mainMenu.transform);
		menu.MenuTitle = Label("MenuTitle", "Menu", mainMenu.transform);
		menu.musicImage = Make("MusicImage", mainMenu.transform);
		menu.MusicDisText = Make("MusicDisText", mainMenu.transform);
		menu.MonText = Label("MusicLabel", "Off", mainMenu.transform);
		menu.fxImage = Make("FxImage", mainMenu.transform);
		menu.FXDisText = Make("FxDisText", mainMenu.transform);
		menu.FonText = Label("FxLabel", "Off", mainMenu.transform);
		menu.title = Label("Title", "Select Track");
		menu.priceTag = Label("PriceTag", "Price");
		menu.LapMap = Make("LapMap");
		menu.rC = turn;

		GameObject trackMenu = Make("TrackMenu");
		trackMenu.AddComponent<Animator>();
		menu.trackMenu = trackMenu;
		TrackMenuScript laps = trackMenu.AddComponent<TrackMenuScript>();
		laps.left = Make("LeftArrow", trackMenu.transform);
		laps.right = Make("RightArrow", trackMenu.transform);
		laps.totalLap = Label("LapCount", "2", trackMenu.transform);
		laps.BestTime = Label("BestTimeLabel", "Best Time", trackMenu.transform);
		laps.Loading = Make("Loading", trackMenu.transform);

		GameObject picker = Make("TrackPicker", trackMenu.transform);
		LevelSwap swap = picker.AddComponent<LevelSwap>();
		swap.cars = new GameObject[9];
		// Track1 to Track9 sit at indices 0 to 8 of cars.
		for (int i = 0; i < 9; i++) swap.cars[i] = Make("Track" + (i + 1), picker.transform);
		swap.locked = Make("Lock", picker.transform);
		swap.PlayButton = Make("Play", picker.transform);
		swap.title = Label("TrackTitle", "Track 1", picker.transform);
		swap.demo = Label("BestTime", "N/A", picker.transform);
		LevelSwapMob swapMob = picker.AddComponent<LevelSwapMob>();
		swapMob.lS = swap;
		swapMob.title = swap.title;
		// Added disabled, so EngineHost neither starts it nor sends it frame messages until it is
		// enabled.
		swapMob.enabled = false;
		menu.lS = swap;
		laps.lS = swap;
		// The track menu and the picker share one Text for the best time.
		laps.demo = swap.demo;

		// The garage cars stand where the garage camera looks, one shown at a time.
		GameObject garage = Make("Garage");
		nextButton cars = garage.AddComponent<nextButton>();
		cars.cars = new GameObject[3];
		for (int i = 0; i < 3; i++)
		{
			// All three cars share one spot, and only car1 starts active, so with currentcar at
			// its default of 0 exactly one car is shown.
			cars.cars[i] = Make("car" + (i + 1), new Vector3(-0.88f, 0.3f, 0.65f), garage.transform);
			// The centre is 0.7 up with a height of 1.4, so the box's bottom sits at the car's
			// origin.
			Box(cars.cars[i], new Vector3(0, 0.7f, 0), new Vector3(2, 1.4f, 4.2f));
			cars.cars[i].SetActive(i == 0);
		}
		cars.prev = Make("PrevButton", garage.transform);
		cars.next = Make("NextButton", garage.transform);
		cars.select = Make("SelectButton", garage.transform);
		cars.purchase = Make("PurchaseButton", garage.transform);
		cars.priceText = Label("PriceText", "200", garage.transform);
		menu.nB = cars;

		next carSwitch = Make("CarSwitch").AddComponent<next>();
		carSwitch.nB = cars;
		carSwitch.prevornext = true;
		carSwitch.fades = Make("Fade");
		carSwitch.fades.AddComponent<Renderer>();
		// The fade's script points back to the switch, and the fade object starts inactive.
		carSwitch.fades.AddComponent<fadde>().nT = carSwitch;
		carSwitch.fades.SetActive(false);

		GameObject walletObject = Make("Wallet");
		LevelWallet wallet = walletObject.AddComponent<LevelWallet>();
		wallet.nB = cars;
		wallet.PurchaseButton = cars.purchase;
		wallet.MoneyText = Label("MoneyText", "", walletObject.transform);
		wallet.Insufficient = Make("Insufficient", walletObject.transform).AddComponent<Image>();
		wallet.insufficientt = Label("InsufficientText", "Not enough money", walletObject.transform);
		wallet.OK = Label("OkText", "OK", walletObject.transform);
		wallet.button = Make("OkButton", walletObject.transform);
		wallet.ErrorHeader = Label("ErrorHeader", "Error", walletObject.transform);
		menu.lW = wallet;
		laps.lW = wallet;
		// One wallet is shared by the menu, the track menu and the car switch.
		carSwitch.lW = wallet;

		Make("CarSelect").AddComponent<carSelect>().mC = menu;
	}

	// One closed track for all nine levels: a circle of radius 120 run from its south point towards
	// the east, with the lap line and the start at that point.
	static Vector3 Track(float degrees, float y = 0)
	{
		// Degrees are measured from the south point. 0 gives (0, y, -120), 90 gives (120, y, 0)
		// and 180 gives (0, y, 120).
		double a = degrees * Math.PI / 180;
		return new Vector3((float)(120 * Math.Sin(a)), y, (float)(-120 * Math.Cos(a)));
	}

	static void Race()
	{
		GameObject ground = Make("Ground");
		ground.tag = "Terrain";
		Box(ground, new Vector3(0, -0.5f, 0), new Vector3(600, 1, 600));

		GameObject path = Make("Waypoints", Track(0));
		// The container sits at the start, with eight children at 45° steps. WP8, at 360°, falls
		// back on the start point.
		for (int i = 1; i <= 8; i++) Make("WP" + i, Track(45 * i), path.transform);

		GameObject lapLine = Make("LapLine", Track(0, 1));
		lapLine.tag = "lap";
		// Thin along x and 30 wide along z. At the south point the track runs along x, so the
		// trigger lies across it.
		Box(lapLine, Vector3.zero, new Vector3(1, 4, 30), true);
		// At the north point, opposite the lap line.
		GameObject brakeZone = Make("BrakeZone", Track(180, 1));
		brakeZone.tag = "BrakeZone";
		Box(brakeZone, Vector3.zero, new Vector3(10, 4, 30), true);

		GameObject race = Make("Race");
		getready ready = race.AddComponent<getready>();
		ranksinlap table = race.AddComponent<ranksinlap>();
		ranking rank = race.AddComponent<ranking>();
		rank.rL = table;
		table.rankingCollection = Make("Results");
		// The results object starts hidden.
		table.rankingCollection.SetActive(false);
		ready.count = Label("Countdown", "");
		// This one Font is shared with the player's lap manager below.
		ready.font = new Font();

		AIC[] drivers = new AIC[4];
		for (int i = 0; i < 4; i++)
		{
			// Two rows of two: i = 0 to 3 give (12, -124), (12, -116), (24, -124) and (24, -116),
			// 4 units either side of the racing line at z = -120.
			Vector3 grid = new Vector3(12 + 12 * (i / 2), 0.5f, i % 2 == 0 ? -124 : -116);
			drivers[i] = AICar("AI" + (i + 1), grid, path, table);
		}
		ready.AICarmovement1 = drivers[0];
		ready.AICarmovement2 = drivers[1];
		ready.AICarmovement3 = drivers[2];
		ready.AICarmovement4 = drivers[3];

		// On the racing line, 6 units east of the lap line and behind the AI grid.
		GameObject player = Make("Player", new Vector3(6, 0.5f, -120));
		// A yaw of 90 turns forward (0, 0, 1) into (1, 0, 0), the direction the track runs from
		// the start. The AI cars get the same rotation.
		player.transform.rotation = Quaternion.Euler(0, 90, 0);
		player.AddComponent<Rigidbody>();
		Box(player, new Vector3(0, 0.1f, 0), new Vector3(2, 1.2f, 4.4f));
		RCCCarControllerV2 controller = player.AddComponent<RCCCarControllerV2>();
		// The player's controller gets only the two rear wheels.
		controller.RearLeftWheelCollider = Wheel("Player_RL", new Vector3(-0.8f, -0.15f, -1.3f), player.transform);
		controller.RearRightWheelCollider = Wheel("Player_RR", new Vector3(0.8f, -0.15f, -1.3f), player.transform);
		lapmanager laps = player.AddComponent<lapmanager>();
		lapTimer timer = player.AddComponent<lapTimer>();
		wrongway wrongWay = player.AddComponent<wrongway>();
		democheck distance = player.AddComponent<democheck>();
		// The distance check and the wrong-way check both read the same waypoint container.
		distance.checkpointpaths = new GameObject[] { path };
		wrongWay.path = path;
		wrongWay.wrongways = Make("WrongWay");
		wrongWay.ccv2 = controller;
		laps.lT = timer;
		laps.cc2 = controller;
		laps.rL = table;
		laps.dC = distance;
		laps.rK = rank;
		laps.guiStyle = new GUIStyle();
		laps.font = ready.font;
		laps.LapTimer = Label("LapText", "");
		laps.CurrentSpeed = Label("SpeedText", "0");
		laps.unit = Label("UnitText", "km/h");

		GameObject camera = Make("RaceCamera", new Vector3(6, 3, -128));
		camera.tag = "MainCamera";
		camera.AddComponent<Camera>();
		ready.cc = camera.AddComponent<RCCCarCamera>();
		ready.cc.playerCar = player.transform;
		ready.player = player.transform;
	}

	static WheelCollider Wheel(string name, Vector3 local, Transform car)
	{
		GameObject go = Make(name, car);
		// The position is local, so the wheel keeps its offset as the car moves. The rotation is
		// copied in world terms from the car.
		go.transform.localPosition = local;
		go.transform.rotation = car.rotation;
		WheelCollider wheel = go.AddComponent<WheelCollider>();
		// Game.Drive uses this radius to turn a speed into wheel rpm.
		wheel.radius = 0.35f;
		wheel.suspensionDistance = 0.2f;
		return wheel;
	}

	static AIC AICar(string name, Vector3 grid, GameObject path, ranksinlap table)
	{
		GameObject car = Make(name, grid);
		car.transform.rotation = Quaternion.Euler(0, 90, 0);
		// Only AI cars get a mass of 1200; the player's Rigidbody keeps its default.
		car.AddComponent<Rigidbody>().mass = 1200;
		Box(car, new Vector3(0, 0.1f, 0), new Vector3(2, 1.2f, 4.4f));
		AIC driver = car.AddComponent<AIC>();
		driver.FrontLeftWheelCollider = Wheel(name + "_FL", new Vector3(-0.8f, -0.15f, 1.3f), car.transform);
		driver.FrontRightWheelCollider = Wheel(name + "_FR", new Vector3(0.8f, -0.15f, 1.3f), car.transform);
		driver.RearLeftWheelCollider = Wheel(name + "_RL", new Vector3(-0.8f, -0.15f, -1.3f), car.transform);
		driver.RearRightWheelCollider = Wheel(name + "_RR", new Vector3(0.8f, -0.15f, -1.3f), car.transform);
		// Each model is placed at the world position of its wheel collider, so model and collider
		// start at the same spot.
		driver.FrontLeftWheelTransform = Make(name + "_FL_model", driver.FrontLeftWheelCollider.transform.position, car.transform).transform;
		driver.FrontRightWheelTransform = Make(name + "_FR_model", driver.FrontRightWheelCollider.transform.position, car.transform).transform;
		driver.RearLeftWheelTransform = Make(name + "_RL_model", driver.RearLeftWheelCollider.transform.position, car.transform).transform;
		driver.RearRightWheelTransform = Make(name + "_RR_model", driver.RearRightWheelCollider.transform.position, car.transform).transform;
		driver.COM = Make(name + "_COM", car.transform).transform;
		driver.COM.localPosition = new Vector3(0, -0.2f, 0.1f);
		driver.chassis = Make(name + "_chassis", car.transform);
		driver.waypointContainer = path;
		// Six gear speeds, starting from 0.
		driver.gearSpeed = new float[] { 0, 20, 40, 60, 80, 100 };
		driver.sensorLength = 5;
		driver.frontSensorStartPoint = 2.5f;
		driver.frontSensorSideDist = 1;
		driver.sidewaySensorLength = 3;

		aitimer timer = car.AddComponent<aitimer>();
		calculatedist distance = car.AddComponent<calculatedist>();
		distance.pathgameobject = path;
		distance.distFromPath = 40;
		timer.cD = distance;
		timer.rl = table;
		// Each AI timer gets its own Font, unlike the shared race Font.
		timer.font = new Font();
		return driver;
	}
}
