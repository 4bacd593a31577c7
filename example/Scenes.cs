/*
 * Registers builders for the two scenes with Engine and builds each scene object by object,
 * assigning the fields of the game's scripts directly. While a builder runs, Engine sets building,
 * so SetActive sends nothing. Once the builder returns, every script on an active object gets
 * Awake and OnEnable in creation order, so the order of the Make calls decides which script wakes
 * first. Objects made inactive wake only when something later activates them.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// The two scenes, built and wired as Unity would load them. A field that no script reads stays empty.
/// </summary>
public static class Scenes
{
	public static void Register()
	{
		Engine.Register("MainMenu", MainMenu);
		Engine.Register("Level1", Level1);
	}

	/// <summary>
	/// Positions are world positions, and children do not follow their parent, so each object gets
	/// its own coordinates. Make is only called inside a builder, so SetActive here sends no
	/// messages.
	/// </summary>
	static GameObject Make(string name, GameObject parent = null, bool active = true, float x = 0, float y = 0, float z = 0)
	{
		GameObject o = new GameObject(name);
		o.transform.SetParent(parent?.transform);
		o.transform.position = new Vector3(x, y, z);
		o.SetActive(active);
		return o;
	}

	/// <summary>
	/// The listener is bound to the script instance passed in, so each button calls into this
	/// scene's scripts. The Button starts interactable.
	/// </summary>
	static GameObject Button(string name, GameObject parent, UnityAction click)
	{
		GameObject o = Make(name, parent);
		o.AddComponent<Button>().onClick.AddListener(click);
		return o;
	}

	static void MainMenu()
	{
		// Made first, so the menu script is the first in the scene to get Awake and OnEnable.
		Menus_Script_Handler menu = Make("Menu").AddComponent<Menus_Script_Handler>();
		GameObject sound = Make("SoundManager");
		// One component is both the menu's sound handler and the holder of the three sources
		// assigned below.
		soundManagerGamePlay music = menu.soundManagerGamePlayhandler = sound.AddComponent<soundManagerGamePlay>();
		music.MainMenuMusic = Make("MainMenuMusic", sound).AddComponent<AudioSource>();
		music.SelectionScreenMusic = Make("SelectionScreenMusic", sound).AddComponent<AudioSource>();
		music.ButtonClick = Make("ButtonClick", sound).AddComponent<AudioSource>();
		// Inactive at load, so its Awake runs only once something activates it.
		menu.consoli = Make("ConsoliAds", null, false);
		menu.consoli.AddComponent<ConsoliAds>();

		menu.main_menu_screen = Make("MainMenu");
		Button("Play", menu.main_menu_screen, menu.playButton);
		Button("Settings", menu.main_menu_screen, menu.SettingClicked);
		Button("AboutUs", menu.main_menu_screen, menu.AboutUsClicked);
		Button("RateUs", menu.main_menu_screen, menu.rateUSButton);
		menu.RemoveAdsButton = Button("RemoveAds", menu.main_menu_screen, menu.RemoveAdsButtonPressed);
		Button("Privacy", menu.main_menu_screen, menu.PolicyButton);
		// Panels are root objects made inactive. Their close buttons are children, so Find cannot
		// reach them until the panel is shown.
		menu.Setting = Make("SettingsPanel", null, false);
		Button("SettingsClose", menu.Setting, menu.SettingClickedOff);
		menu.aboutus = Make("AboutUsPanel", null, false);
		Button("AboutUsClose", menu.aboutus, menu.AboutUsOff);
		menu.RateusDialoge = Make("RateUsDialog", null, false);
		menu.loadingScreenObject = Make("Loading", null, false);
		menu.videoNotAvailable = Make("VideoNotAvailable", null, false);

		menu.level_selection = Make("LevelSelection", null, false);
		// Ten entries, the same as lastLevel in Gameplay_Script_Handler.
		menu.level = new GameObject[10];
		for (int i = 0; i < menu.level.Length; i++) {
			// A fresh copy on each pass, so each lambda keeps its own level number, 1 to 10,
			// instead of sharing the loop variable.
			int n = i + 1;
			menu.level[i] = Button("Level" + n, menu.level_selection, () => menu.PlayLevel(n));
			// Every level button starts non-interactable. Lock and LockIcon are made in that
			// order, so they are children 0 and 1, the indices the tests read. The Video buttons
			// are siblings rather than children, so they leave those indices alone.
			menu.level[i].GetComponent<Button>().interactable = false;
			Make("Lock", menu.level[i]).AddComponent<Image>();
			Make("LockIcon", menu.level[i]).AddComponent<Image>();
			Button("Video" + n, menu.level_selection, () => menu.WatchVideoClicked(n));
		}
		menu.unlockAllButton = Button("UnlockAll", menu.level_selection, menu.UnlockAllButtonPressed);
		Button("Back", menu.level_selection, menu.backButton);
		Button("Trucks", menu.level_selection, menu.ButtonTruckSelection);
	}

	/// <summary>The manager comes first, so that Gameplay_Script_Handler wakes before LevelsArchitecture.</summary>
	static void Level1()
	{
		GameObject manager = Make("GameManager");
		Gameplay_Script_Handler gameplay = manager.AddComponent<Gameplay_Script_Handler>();
		manager.AddComponent<TimeScript>();
		gameplay.objectiveDialog = Make("Objective", manager, false);
		gameplay.inGameObjectiveDialog = Make("InGameObjective", manager, false);
		// The text component sits on the in-game dialog object itself.
		gameplay.inGameObjectiveText = gameplay.inGameObjectiveDialog.AddComponent<Text>();
		gameplay.levelCompleteDialog = Make("LevelComplete", manager, false);

		LevelsArchitecture level = Make("Level").AddComponent<LevelsArchitecture>();
		level.timerval = 120;
		level.cutSceneDelay = 2;
		level.middleparking = "Drive on to the next target";
		// Indices follow this list: 0 Truck, 1 Jeep, 2 TrailerTruck, 3 Tank, 4 TankTruck, 5 Ship,
		// 6 Bus. Each vehicle starts inactive.
		level.vehicle = new[] { "Truck", "Jeep", "TrailerTruck", "Tank", "TankTruck", "Ship", "Bus" }.Select(Vehicle).ToArray();
		level.jeep = level.vehicle[1];
		// Truck holds index 4, the object named TankTruck, not the one named Truck.
		level.Truck = level.vehicle[4];
		level.HelicopterData = Make("HelicopterData", null, false);
		// Helicopter and HeliModal are the same object. Because it sits under the inactive
		// HelicopterData, it counts as inactive, and FindWithTag skips it until that parent is
		// activated.
		level.Helicopter = level.HeliModal = Make("Helicopter", level.HelicopterData);
		level.Helicopter.tag = "Player";
		// Not a trigger, and trigger messages need at least one trigger in a pair. So it meets the
		// parking areas and the boarding pivot, but not the other vehicles.
		level.Helicopter.AddComponent<Collider>().radius = 1;
		Make("Rotor", level.Helicopter, false);
		level.HelicopterSpawnPos = Make("HelicopterSpawn", null, true, 0, 10, 0);
		level.DummyHeli = Make("DummyHeli");
		level.DummyTruck = Make("DummyTruck");

		level.Rcccontrol = Make("RccControls", null, false);
		level.Helicontrol = Make("HeliControls", null, false);
		level.submarineControls = Make("ShipControls", null, false);
		level.shipGP_Buttons = new[] { Make("ShipButtons", null, false) };
		// A root object, active from the start, whose listener is bound to this level instance.
		level.resetButton = Button("Reset", null, level.ResetVehicle);
		level.GpButtons = new[] { level.resetButton };
		level.RcMainCam = Make("RccCamera", null, false);
		level.RcMainCam.AddComponent<RCC_Camera>();
		Make("Camera", Make("CameraPivot", level.RcMainCam)).AddComponent<Camera>();
		level.shipCamera = Make("ShipCamera", null, false);
		level.cutScene = Make("CutScene");
		level.SceneStart = Make("SceneStart", null, false);

		// One bar shared by both targets, starting empty and hidden.
		GameObject bar = Make("ParkingBar", null, false);
		bar.AddComponent<Image>().fillAmount = 0;
		// Parking1 is at (0,0,40) and Parking2 at (40,0,80), each a trigger of radius 3. A vehicle
		// of radius 1 therefore touches one when its centre is within 4 units.
		Parking middle = Target("Parking1", 0, 40, bar), last = Target("Parking2", 40, 80, bar);
		last.last = true;
		level.ParkingObjects = new[] { middle.gameObject, last.gameObject };
		level.truckspawn = Make("TruckSpawn").transform;
		level.trailertruckspawn = Make("TrailerTruckSpawn", null, true, 20, 0, 0).transform;
		// Seen from here, Parking1 lies at d = (-40,0,0), so facing it gives a heading of
		// atan2(-40, 0) = -90 degrees, the value the level-start test expects.
		level.arrow = Make("Arrow", null, true, 40, 0, 40);
		level.arrow.AddComponent<Arrowm>();
		level.HeliArrow = Make("HeliArrow", null, true, 0, 0, 20);
		level.HeliArrow.AddComponent<LookAtTargetController>();

		level.criminals_2 = Make("Passengers", null, false);
		middle.criminal = true;
		// The passengers stand 5 units either side of Parking1, and the criminals below stand 5
		// units either side of Parking2.
		middle.criminals = new[] { Walker("Passenger1", level.criminals_2, 5, 40, false), Walker("Passenger2", level.criminals_2, -5, 40, false) };
		level.criminals = Make("Criminals", null, false);
		Walker("Criminal1", level.criminals, 45, 80, true);
		Walker("Criminal2", level.criminals, 35, 80, true);
		GameObject pivot = Make("BusPivotLookAt", null, true, 0, 0, 40);
		pivot.AddComponent<PassengerDestroy>().Bus = level.vehicle[6];
		// The boarding trigger sits at Parking1's position with radius 1, so a walker of radius
		// 0.5 touches it within 1.5 units.
		Collider boarding = pivot.AddComponent<Collider>();
		boarding.isTrigger = true;
		boarding.radius = 1;
		Make("PivotForSeeing", null, true, 40, 0, 95);
	}

	/// <summary>Child 7 is hidden once the camera takes the vehicle; child 8 shows while it is held.</summary>
	static GameObject Vehicle(string name)
	{
		GameObject vehicle = Make(name, null, false);
		vehicle.tag = "Player";
		vehicle.AddComponent<Collider>().radius = 1;
		vehicle.AddComponent<Rigidbody>();
		vehicle.AddComponent<RCC_CarControllerV3>();
		// Parts are made in index order, so GetChild(i) returns Part i. Only Part8 starts
		// inactive.
		for (int i = 0; i < 9; i++) {
			Make(name + "Part" + i, vehicle, i != 8);
		}
		return vehicle;
	}

	static Parking Target(string name, float x, float z, GameObject bar)
	{
		// Inactive until the level shows it.
		GameObject target = Make(name, null, false, x, 0, z);
		Parking parking = target.AddComponent<Parking>();
		parking.ParkingBar = bar;
		Collider area = target.AddComponent<Collider>();
		area.isTrigger = true;
		area.radius = 3;
		return parking;
	}

	static GameObject Walker(string name, GameObject group, float x, float z, bool toStand)
	{
		GameObject walker = Make(name, group, true, x, 0, z);
		walker.tag = "criminal";
		LookAt walk = walker.AddComponent<LookAt>();
		walk.anim = walker.AddComponent<Animator>();
		walk.isDestinationStand = toStand;
		walker.AddComponent<Collider>().radius = 0.5f;
		return walker;
	}
}
