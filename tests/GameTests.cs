/*
 * Drives the game through Program.Command and checks what it prints and which objects
 * GameObject.Find still sees as active. Engine, PlayerPrefs, Console and several game statics are
 * process-wide. So for each test the constructor resets them, redirects Console into printed and
 * loads the main menu anew, and the assembly attribute stops tests from running side by side.
 * Times in wait commands are game seconds, at 50 frames per second.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts the game afresh on the example's main menu and plays it with the example's commands.
/// </summary>
public class GameTests
{
	readonly StringWriter printed = new StringWriter();

	public GameTests()
	{
		PlayerPrefs.DeleteAll();
		Menus_Script_Handler.levelAd = 0;
		GameConstants.GameJustStarted = true;
		GSSInAppPurchases.answerPaid = false;
		SystemInfo.graphicsMemorySize = 1024;
		// Redirected before the first load, so the scene line and any start-up output land in
		// printed.
		Console.SetOut(printed);
		Scenes.Register();
		SceneManager.LoadScene("MainMenu");
	}

	string Do(params string[] commands)
	{
		// Cleared first, so each Do returns only what its own commands printed.
		printed.GetStringBuilder().Clear();
		foreach (string command in commands) {
			Program.Command(command);
		}
		return printed.ToString();
	}

	static GameObject Find(string name) => GameObject.Find(name);
	/// <summary>
	/// Fails with a NullReferenceException when no active object has that name.
	/// </summary>
	static T Get<T>(string name) => GameObject.Find(name).GetComponent<T>();
	/// <summary>
	/// The first active object tagged Player in creation order, which is the vehicle in play.
	/// </summary>
	static GameObject Vehicle => GameObject.FindWithTag("Player");

	/// <summary>Opens levels up to the given one and starts it from the level selection.</summary>
	void Start(int level)
	{
		// With the unlock set to the level itself, that level's button is interactable. The final
		// wait runs the one frame in which the level scene is loaded.
		PlayerPrefs.SetInt(GameConstants.unlockLevelPref, level);
		Do("click Play", "click Level" + level, "wait 0.02");
	}

	[Fact]
	public void TheMenuOpensWithAdsMusicAndABannerLateOnlyAtLaunch()
	{
		Assert.NotNull(Find("ConsoliAds"));
		// 2.9 s is 145 frames. The banner is expected only within the next 10 frames, by 3.1 s.
		Assert.DoesNotContain("ads: banner", Do("wait 2.9"));
		Assert.True(Get<AudioSource>("MainMenuMusic").isPlaying);
		Assert.Contains("ads: banner", Do("wait 0.2"));
		Time.timeScale = 0.5f;
		GameConstants.isWatchVideoPlayLevel = true;
		// A reload is expected to restore timeScale to 1, clear the video flag and show the banner
		// on its first frame, without the launch delay.
		Assert.Contains("ads: banner", Do("load MainMenu", "wait 0.02"));
		Assert.Equal(1, Time.timeScale);
		Assert.False(GameConstants.isWatchVideoPlayLevel);
		PlayerPrefs.SetInt("RemoveAds", 1);
		Do("load MainMenu");
		Assert.Null(Find("RemoveAds"));
	}

	[Fact]
	public void PanelsOpenAndCloseWithTheClickSound()
	{
		AudioSource click = Get<AudioSource>("ButtonClick");
		foreach ((string button, string panel, bool open) in new[] { ("Settings", "SettingsPanel", true), ("SettingsClose", "SettingsPanel", false),
			("AboutUs", "AboutUsPanel", true), ("AboutUsClose", "AboutUsPanel", false) }) {
			// Stopped before each click, so isPlaying afterwards shows that this click played the
			// sound.
			click.Stop();
			Do("click " + button);
			Assert.Equal(open, Find(panel) != null);
			Assert.True(click.isPlaying);
		}
		Do("click RateUs");
		Assert.NotNull(Find("RateUsDialog"));
	}

	[Fact]
	public void PlayOpensTheLevelSelectionWithOnlyTheUnlockedLevelsUsable()
	{
		PlayerPrefs.SetInt(GameConstants.unlockLevelPref, 2);
		// With the unlock at 2, Level2 must be usable with both lock images off, and Level3
		// refused with its LockIcon, child 1, shown.
		Assert.Contains("Level3 is not interactable", Do("wait 0.02", "click Play", "click Level3"));
		Assert.Null(Find("MainMenu"));
		Assert.True(Get<AudioSource>("SelectionScreenMusic").isPlaying);
		Assert.False(Get<AudioSource>("MainMenuMusic").isPlaying);
		Assert.True(Get<Button>("Level2").interactable);
		Assert.False(Find("Level2").transform.GetChild(0).GetComponent<Image>().enabled || Find("Level2").transform.GetChild(1).GetComponent<Image>().enabled);
		Assert.True(Find("Level3").transform.GetChild(1).GetComponent<Image>().enabled);
		Assert.NotNull(Find("UnlockAll"));
		PlayerPrefs.SetInt(GameConstants.unlockLevelPref, 10);
		// At 10, every level is open and UnlockAll is gone.
		Do("load MainMenu", "click Play");
		Assert.True(Get<Button>("Level10").interactable);
		Assert.Null(Find("UnlockAll"));
	}

	[Fact]
	public void BackAndTrucksLeaveTheLevelSelectionWithTheirMusic()
	{
		AudioSource menuMusic = Get<AudioSource>("MainMenuMusic"), selectionMusic = Get<AudioSource>("SelectionScreenMusic");
		Do("wait 0.02", "click Play", "click Back");
		Assert.NotNull(Find("MainMenu"));
		Assert.Null(Find("LevelSelection"));
		Assert.True(menuMusic.isPlaying && !selectionMusic.isPlaying);
		Do("click Play", "click Trucks");
		Assert.Null(Find("LevelSelection"));
		Assert.True(selectionMusic.isPlaying && !menuMusic.isPlaying);
	}

	[Fact]
	public void PlayingALevelShowsAnAdAndLoadsTheChosenLevel()
	{
		Assert.Contains("ads: interstitial", Do("click Play", "click Level1"));
		Assert.NotNull(Find("Loading"));
		Assert.Equal(1, PlayerPrefs.GetInt(GameConstants.currentLevelPref));
		Assert.Contains("scene Level1", Do("wait 0.02"));
	}

	[Fact]
	public void TheAdShowsOnOddStartsOnly()
	{
		string[] start = { "click Play", "click Level1", "wait 0.02", "load MainMenu" };
		// levelAd is reset in the constructor, so in every test the first start shows the ad, the
		// second does not and the third does again.
		Assert.Equal(new[] { true, false, true }, Enumerable.Range(0, 3).Select(_ => Do(start).Contains("ads: interstitial")));
	}

	[Fact]
	public void AWatchedVideoStartsTheLevelAndAMissingOneIsReported()
	{
		ConsoliAds.Instance.rewardedVideoAvailable = false;
		Do("click Play", "click Video3");
		Assert.NotNull(Find("VideoNotAvailable"));
		Do("wait 1.5");
		Assert.Null(Find("VideoNotAvailable"));
		ConsoliAds.Instance.rewardedVideoAvailable = true;
		// Video3 loads the Level1 scene, and the chosen level arrives there as
		// selectedLevel_Prefs, 3 in this case.
		Assert.Contains("scene Level1", Do("click Video3", "wait 0.02"));
		Assert.True(GameConstants.isWatchVideoPlayLevel);
		Assert.Equal(3, Gameplay_Script_Handler.gsh.selectedLevel_Prefs);
	}

	[Fact]
	public void PurchasesChangeNothingUnpaidAndRemoveAdsOrUnlockAllWhenPaid()
	{
		Assert.Contains("purchase failed", Do("click RemoveAds", "click Play", "click UnlockAll"));
		Assert.Equal(0, PlayerPrefs.GetInt("RemoveAds"));
		Assert.NotNull(Find("UnlockAll"));
		Assert.False(Get<Button>("Level2").interactable);
		GSSInAppPurchases.answerPaid = true;
		Do("click UnlockAll");
		Assert.Null(Find("UnlockAll"));
		Assert.True(Get<Button>("Level10").interactable);
		Do("click Back", "click RemoveAds");
		Assert.Null(Find("RemoveAds"));
		Assert.DoesNotContain("ads:", Do("click Play", "click Level1"));
	}

	[Fact]
	public void TheBackKeyShowsTheExitAdOnTheMainMenuOnly()
	{
		Assert.Contains("ads: exit", Do("key Escape"));
		Assert.DoesNotContain("ads: exit", Do("click Play", "key Escape"));
	}

	[Fact]
	public void ThePrivacyButtonOpensItsUrl()
	{
		Assert.Contains("open http://studio.example/privacy.html", Do("click Privacy"));
	}

	[Fact]
	public void ALevelStartsWithTheCutSceneThenTheVehicleObjectiveAndControls()
	{
		Start(1);
		Assert.Null(Vehicle);
		// The level 1 timeline: the cut scene ends by 2.1 s with the vehicle placed, the objective
		// dialog shows by 5.1 s and the controls by 6.1 s.
		Do("wait 2.1");
		Assert.Null(Find("CutScene"));
		Assert.NotNull(Find("SceneStart"));
		Assert.Equal(Find("TrailerTruckSpawn").transform.position, Vehicle.transform.position);
		Assert.Same(Vehicle, Get<RCC_Camera>("RccCamera").playerCar);
		Assert.NotNull(Find("Parking1"));
		Assert.Null(Find("Objective"));
		Do("wait 3");
		Assert.NotNull(Find("Objective"));
		Assert.Null(Find("RccControls"));
		Do("wait 1");
		Assert.NotNull(Find("RccControls"));
		Assert.NotNull(Find("Reset"));
		Assert.NotNull(Find("Passengers"));
		// The arrow at (40,0,40), facing Parking1 at (0,0,40), points along -x, which is a heading
		// of -90 degrees.
		Assert.Equal(-90, Find("Arrow").transform.eulerAngles.y, 3);
	}

	[Theory]
	[InlineData(1, "Bus")]
	[InlineData(2, "Jeep")]
	[InlineData(3, "Helicopter")]
	[InlineData(4, "Ship")]
	[InlineData(5, "Jeep")]
	[InlineData(6, "Tank")]
	[InlineData(7, "Bus")]
	[InlineData(8, "Jeep")]
	[InlineData(9, "Helicopter")]
	[InlineData(10, "Truck")]
	public void EachLevelStartsOnItsVehicle(int level, string vehicle)
	{
		Start(level);
		// By 2.1 s after the start, the cut scene is over and the level's vehicle is active.
		Do("wait 2.1");
		Assert.Equal(vehicle, Vehicle.name);
	}

	[Theory]
	[InlineData(256, 250)]
	[InlineData(1024, 500)]
	public void TheFarClipPlaneFollowsGraphicsMemory(int memory, float farClip)
	{
		SystemInfo.graphicsMemorySize = memory;
		Start(10);
		// With 256 MB the camera is expected to see half as far as with 1024 MB.
		Assert.Equal(farClip, Get<Camera>("Camera").farClipPlane);
	}

	[Fact]
	public void TheLevelTimerCountsDownFromTimervalAndStopsAtZero()
	{
		Start(2);
		Do("wait 10");
		// 120 less 10 s of game time, checked to one decimal place.
		Assert.Equal(110, Get<TimeScript>("GameManager").TimerVal, 1);
		// Another 111 s would take it 1 below zero, but Math.Max in TimeScript holds it at 0.
		Do("wait 111");
		Assert.Equal(0, Get<TimeScript>("GameManager").TimerVal);
	}

	[Fact]
	public void TheBarFillsOnTheTargetResetsOnLeavingAndReportsOnceWhenFull()
	{
		Start(2);
		Do("wait 6", "drive Parking1", "wait 1");
		// Of the 50 frames in one second, the first overlapping frame sends OnTriggerEnter and the
		// other 49 send OnTriggerStay. The expected 0.49 matches that count.
		Assert.Equal(0.49, Get<Image>("ParkingBar").fillAmount, 2);
		// Leaving the area is expected to hide the bar, and coming back is expected to restart it
		// from 0.
		Do("drive TruckSpawn", "wait 0.02");
		Assert.Null(Find("ParkingBar"));
		Do("drive Parking1", "wait 0.02");
		Assert.Equal(0, Get<Image>("ParkingBar").fillAmount);
		Do("wait 2.1");
		Assert.Null(Find("Parking1"));
		// Counter is expected to be 2 once the full bar has been reported.
		Assert.Equal(2, LevelsArchitecture.larch.Counter);
	}

	[Fact]
	public void AMiddleTargetHoldsTheVehicleHandsOverAndPointsAtTheNext()
	{
		Start(6);
		Do("wait 5", "drive Parking1", "wait 2.1");
		GameObject tank = LevelsArchitecture.larch.vehicle[3];
		// The tank it handed over is held: kinematic, so drive refuses it, and with Part8 shown.
		Assert.True(tank.GetComponent<Rigidbody>().isKinematic && tank.transform.GetChild(8).gameObject.activeSelf);
		Assert.Equal("TankTruck", Vehicle.name);
		Assert.Same(Find("Parking2").transform, Get<LookAtTargetController>("HeliArrow").Target);
		Assert.Null(Find("InGameObjective"));
		Do("wait 5");
		// The in-game objective is expected to show middleparking within 5 more seconds.
		Assert.Equal(LevelsArchitecture.larch.middleparking, Get<Text>("InGameObjective").text);
	}

	[Theory]
	[InlineData(2, "Jeep")]
	[InlineData(4, "TrailerTruck")]
	[InlineData(5, "TrailerTruck")]
	[InlineData(6, "TankTruck")]
	[InlineData(10, "Ship")]
	public void AfterTheMiddleTargetTheLevelHandsOverTheVehicle(int level, string next)
	{
		Start(level);
		// The 7 s wait covers the start sequence, and the middle target hands over within 2.1 s.
		Do("wait 7", "drive Parking1", "wait 2.1");
		Assert.Equal(next, Vehicle.name);
	}

	[Fact]
	public void PassengersWalkToTheBusWhichIsHeldUntilTheyHaveBoarded()
	{
		Start(1);
		Do("wait 6.1", "drive Parking1", "wait 2.1");
		Transform passenger = Find("Passenger1").transform, bus = Vehicle.transform;
		float away = (passenger.position - bus.position).magnitude;
		// Half a second after the hand-over, the passenger is nearer the bus, which still refuses
		// to move.
		Assert.Contains("Bus is held", Do("wait 0.5", "drive Parking2"));
		Assert.True((passenger.position - bus.position).magnitude < away);
		// After 2 more seconds both passengers have boarded: the bus moves, the passengers are
		// gone and Part8 is hidden.
		Assert.DoesNotContain("held", Do("wait 2", "drive Parking2"));
		Assert.Null(Find("Passenger1"));
		Assert.Null(Find("Passenger2"));
		Assert.Null(Find("BusPart8"));
	}

	[Theory]
	[InlineData(2, 1)]
	[InlineData(6, 5)]
	public void TheLastTargetCompletesTheLevelAndOpensTheNext(int level, float delay)
	{
		Start(level);
		Do("wait 7", "drive Parking1", "wait 2.1", "drive Parking2", "wait " + (2 + delay));
		// Only level 6 leaves Criminals active. Completion is expected just after 2 s plus the
		// level's delay, and not before.
		Assert.Equal(level == 6, Find("Criminals") != null);
		Assert.Null(Find("LevelComplete"));
		Do("wait 0.1");
		Assert.NotNull(Find("LevelComplete"));
		Assert.Equal(level + 1, PlayerPrefs.GetInt(GameConstants.unlockLevelPref));
	}

	[Theory]
	[InlineData(2, 5, 5)]
	[InlineData(10, 10, 10)]
	public void TheUnlockIsNeverLoweredNorPastTheLastLevel(int level, int open, int expected)
	{
		Start(level);
		PlayerPrefs.SetInt(GameConstants.unlockLevelPref, open);
		// For (2, 5, 5), next is 3, below the 5 already open, so 5 stays. For (10, 10, 10),
		// Min(11, 10) caps the value at 10.
		Gameplay_Script_Handler.gsh.level_complete_dailoug();
		Assert.Equal(expected, PlayerPrefs.GetInt(GameConstants.unlockLevelPref));
	}

	[Fact]
	public void TheHelicopterStartsAtItsSpawnAndIsHandedOverAfterTheMiddleTarget()
	{
		Start(3);
		Do("wait 2.1");
		Assert.Equal(Find("HelicopterSpawn").transform.position, Vehicle.transform.position);
		Assert.Same(Find("Parking1").transform, Get<LookAtTargetController>("HeliArrow").Target);
		Do("drive Parking1", "wait 2.1");
		// After the middle target, the helicopter goes back to its spawn and the arrow turns to
		// Parking2.
		Assert.Equal(Find("HelicopterSpawn").transform.position, Vehicle.transform.position);
		Assert.Same(Find("Parking2").transform, Get<LookAtTargetController>("HeliArrow").Target);
		Do("drive Parking2", "wait 3.2");
		Assert.NotNull(Find("LevelComplete"));
	}

	[Fact]
	public void ResetPutsTheVehicleBackUpright()
	{
		Start(2);
		Do("wait 6.1");
		Vehicle.transform.eulerAngles = new Vector3(30, 90, 170);
		Do("click Reset");
		// ResetCar zeroes pitch and roll and keeps the heading of 90.
		Assert.Equal(new Vector3(0, 90, 0), Vehicle.transform.eulerAngles);
	}
}
