using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// What the scene controller does, through the scene that the example lays out. The tests share the
// Unity stand-in's static state, so they run one at a time.
public class SceneTests
{
	/// <summary>
	/// xUnit creates a new instance for each test, so each test gets its own writer, and Count sees
	/// only that test's output.
	/// </summary>
	readonly StringWriter output = new StringWriter();

	public SceneTests()
	{
		Console.SetOut(output);
	}

	/// <summary>
	/// The first CamSeting hands over to the second car and the second hands over to the truck, so
	/// the returned scene is already driving the truck.
	/// </summary>
	static carcamcsharp TruckPhase(string level = "Level=3")
	{
		carcamcsharp cam = Player.Build(level, "UserMode=1");
		cam.CamSeting();
		cam.CamSeting();
		return cam;
	}

	static RCCCarControllerV2 Controller(Transform vehicle)
	{
		return vehicle.GetComponent<RCCCarControllerV2>();
	}

	/// <summary>
	/// Trim drops the carriage return and spaces, so a line matches whatever line ending the output
	/// uses.
	/// </summary>
	int Count(string line)
	{
		return output.ToString().Split('\n').Count(printed => printed.Trim() == line);
	}

	/// <summary>
	/// Checks the distance to within 0.05, because the camera approaches its target gradually and
	/// may not reach it exactly.
	/// </summary>
	static void Near(Vector3 expected, Vector3 actual)
	{
		Assert.True((expected - actual).magnitude < 0.05f, expected + " expected, camera at " + actual);
	}

	[Fact]
	public void StartTakesTheLevelsCarsAndFollowsTheFirst()
	{
		carcamcsharp cam = Player.Build("Level=3", "UserMode=1");
		// Build stores the level's cars in the field named after the level, here Level3Car,
		// through reflection; Start is expected to have copied them into LevelCar.
		Assert.Equal(cam.Level3Car, cam.LevelCar);
		Assert.Same(cam.LevelCar[0], cam.car);
		Assert.True(cam.car.gameObject.activeSelf && Controller(cam.car).mobileController);
		Assert.False(cam.LevelCar[1].gameObject.activeSelf);
		Assert.All(new[] { cam.PauseMenu, cam.CrashMenu, cam.WinnMenu, cam.LoaderMenu, cam.TimesUp }, menu => Assert.False(menu.enabled));
		Assert.True(cam.MainMenu.enabled);
		Assert.True(cam.Trailer.GetComponent<Rigidbody>().isKinematic && cam.Trailer.parent.GetComponent<Rigidbody>().isKinematic);
		Assert.False(cam.Trailer.GetComponent<BoxCollider>().enabled);
		Assert.All(cam.R, r => Assert.True(r.GetComponent<MeshCollider>().convex));
	}

	[Theory]
	[InlineData(1, 1, 1)]
	[InlineData(3, 0, 0)]
	[InlineData(8, 2, 3)]
	[InlineData(10, 1, 2)]
	public void FloorAnimationPlaysOnItsLevels(int level, int atStart, int afterSecondCar)
	{
		carcamcsharp cam = Player.Build("Level=" + level, "UserMode=1");
		// Level 3 has neither case: the floor animation plays neither at the start nor when the
		// second car takes over.
		Assert.Equal(atStart, Count("DownFlore plays secondFloreAnim"));
		cam.CamSeting();
		Assert.Equal(afterSecondCar, Count("DownFlore plays secondFloreAnim"));
	}

	[Theory]
	[InlineData(1, 2225, "02:55")]
	[InlineData(3, 2225, "02:55")]
	[InlineData(2, 3275, "01:05")]
	[InlineData(4, 3275, "01:05")]
	public void ClockCountsDownOrUpByMode(int mode, int frames, string shown)
	{
		carcamcsharp cam = Player.Build("Level=3", "UserMode=" + mode);
		// At 0.02 s a frame, 2225 frames are 44.5 s and 3275 are 65.5 s. Counting up, 65.5 s shows
		// as 01:05; counting down, 02:55 is 44.5 s below the starting time.
		Player.Frames(cam, frames);
		Assert.Equal(shown, cam.textTime.text);
	}

	[Fact]
	public void TimeUpEndsTheGameOnceTheCountdownPassesZero()
	{
		// Level 11 is given no time, so the clock passes zero on the first frame.
		carcamcsharp cam = TruckPhase("Level=11");
		Player.Frames(cam, 1);
		// After one frame the time-up menu is still hidden; it appears only on the second frame.
		Assert.False(cam.TimesUp.enabled);
		Player.Frames(cam, 1);
		Assert.True(cam.TimesUp.enabled);
		Assert.False(cam.MainMenu.enabled);
		Assert.True(Controller(cam.LevelCar[0]).isFlying && Controller(cam.LevelCar[2]).isFlying);
		Assert.False(cam.MainJoyStick.activeSelf);
		Assert.Equal(0, AudioListener.volume);
		// Another second of frames must not show the ad again: the interstitial appears once per
		// game end.
		Player.Frames(cam, 50);
		Assert.Equal(1, Count("ad: interstitial shown"));
	}

	[Fact]
	public void CrashGivesTheSideViewThenTheMenuAfterThreeSeconds()
	{
		carcamcsharp cam = TruckPhase();
		Player.Call(cam, "GameOverAccident");
		Assert.False(cam.MainMenu.enabled);
		Assert.Equal(0, AudioListener.volume);
		Assert.True(Controller(cam.LevelCar[0]).isFlying && Controller(cam.LevelCar[2]).isFlying);
		// 145 frames are 2.9 s, just short of the three seconds before the crash menu.
		Player.Frames(cam, 145);
		Assert.False(cam.CrashMenu.enabled);
		cam.height = 8;
		// Calling it again must leave a height the test has just set, so the second call does not
		// reset the side view.
		Player.Call(cam, "GameOverAccident");
		Assert.Equal(8, cam.height);
		// Ten more frames bring the total to 3.1 s, past the delay.
		Player.Frames(cam, 10);
		Assert.True(cam.CrashMenu.enabled);
		cam.height = 25;
		// The camera then settles at the new height of 25.
		Player.Frames(cam, 3000);
		Near(new Vector3(4, 25, 0), cam.transform.position);
	}

	[Theory]
	[InlineData(1, "02:55")]
	[InlineData(2, "00:00")]
	public void WinMenuShowsTheTimes(int mode, string target)
	{
		carcamcsharp cam = Player.Build("Level=1", "UserMode=" + mode);
		// 525 frames are 10.5 s, which shows as 00:10 for both the run time and the new best time.
		Player.Frames(cam, 525);
		cam.setTimeStars();
		Assert.Equal(new[] { "1", "00:10", target, "00:10" },
			new[] { cam.currentMissionText.text, cam.yourTimeText.text, cam.targetTimeText.text, cam.yourBestTimeText.text });
	}

	[Theory]
	[InlineData(0, 10)]
	[InlineData(100, 10)]
	[InlineData(5, 5)]
	public void BestTimeIsReplacedOnlyByAFasterOne(int stored, int saved)
	{
		// BestTime11 is "BestTime" followed by level 1 and mode 1. A stored 0 counts as no best,
		// so 10 is saved; 100 is beaten by 10; 5 is kept.
		carcamcsharp cam = Player.Build("Level=1", "UserMode=1", "BestTime11=" + stored);
		Player.Frames(cam, 525);
		cam.setTimeStars();
		Assert.Equal(saved, PlayerPrefs.GetInt("BestTime11"));
	}

	[Theory]
	[InlineData(8125, "star3", 3)]
	[InlineData(8300, "star2", 2)]
	[InlineData(8450, "star1", 2)]
	public void StarsComeFromTheSecondsLeft(int frames, string star, int bestStar)
	{
		carcamcsharp cam = Player.Build("Level=1", "UserMode=1", "BestStar11=2");
		// 8125, 8300 and 8450 frames are 162.5, 166 and 169 s. The stored best of 2 rises to 3 for
		// a third star but is not lowered by a single star.
		Player.Frames(cam, frames);
		cam.setTimeStars();
		Assert.Equal(star, cam.Star.sprite.name);
		Assert.Equal(bestStar, PlayerPrefs.GetInt("BestStar11"));
	}

	[Theory]
	[InlineData(1, 1, 2, 2)]
	[InlineData(1, 5, 2, 5)]
	[InlineData(10, 3, 10, 3)]
	public void WinAdvancesTheLevelButNotPastTheLastAndRestartReplaysIt(int level, int unlocked, int nextLevel, int unlockedAfter)
	{
		// From level 1, the next level is unlocked unless a later one already is. Level 10 stays
		// at 10, so it is the last level.
		carcamcsharp cam = Player.Build("Level=" + level, "UserMode=1", "unlockLevel1=" + unlocked);
		cam.setTimeStars();
		Assert.Equal(nextLevel, PlayerPrefs.GetInt("Level"));
		Assert.Equal(unlockedAfter, PlayerPrefs.GetInt("unlockLevel1"));
		// After the win has advanced Level, restarting must set it back to the level just played.
		cam.RestartLevelUpGameClick();
		Assert.Equal(level, PlayerPrefs.GetInt("Level"));
	}

	[Fact]
	public void CamSetingHandsOverToTheNextCarThenTheTruck()
	{
		carcamcsharp cam = Player.Build("Level=3", "UserMode=1");
		cam.CamSeting();
		Assert.Same(cam.LevelCar[1], cam.car);
		Assert.True(cam.car.gameObject.activeSelf && Controller(cam.car).mobileController);
		// The flag is set before the handover, so the test can check that the handover clears it.
		Controller(cam.LevelCar[2]).isFlying = true;
		cam.CamSeting();
		Assert.Same(cam.LevelCar[2], cam.car);
		Assert.Equal("PlayerCar", cam.car.gameObject.tag);
		Assert.False(Controller(cam.car).isFlying);
		// Destroy takes the MeshCollider off each R object, so GetComponent finds none.
		Assert.All(cam.R, r => Assert.Null(r.GetComponent<MeshCollider>()));
		Assert.False(cam.Trailer.GetComponent<Rigidbody>().isKinematic || cam.Trailer.parent.GetComponent<Rigidbody>().isKinematic);
		Assert.True(cam.Trailer.GetComponent<BoxCollider>().enabled);
		Assert.Equal(1, Count("OpenGate plays closeTruckPi6u"));
		Assert.Equal((16f, 8f), (cam.distance, cam.height));
	}

	[Fact]
	public void CameraFollowsBehindTheCarWithSpeedZoom()
	{
		carcamcsharp cam = Player.Build("Level=3", "UserMode=1");
		// Yaw 90 turns the car to face +x, so the camera should end up behind it on the negative x
		// side.
		cam.car.eulerAngles = new Vector3(0, 90, 0);
		cam.car.position = new Vector3(0, 3, 0);
		cam.car.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 20);
		Player.Frames(cam, 1);
		Vector3 offset = cam.transform.position - cam.car.position;
		Assert.Equal(5, Math.Sqrt(offset.x * offset.x + offset.z * offset.z), 3);
		// The height moves toward 5 from a start of 0 by a factor of 2 × 0.02, which gives 0.2
		// after one frame.
		Assert.Equal(Mathf.Lerp(0, 5, 2 * 0.02f), cam.transform.position.y, 3);
		// A speed of 20 widens the view from the default 60 to 70.
		Assert.Equal(70, cam.GetComponent<Camera>().fieldOfView);
		Player.Frames(cam, 500);
		Near(new Vector3(-5, 5, 0), cam.transform.position);
	}

	[Theory]
	[InlineData("TopViewClick", 0, 0, 0, 7, 18)]
	[InlineData("DownViewClick", 1, 0, 5, 2, 8)]
	[InlineData("LeftViewClick", 2, 90, 5, 2, 8)]
	[InlineData("UpViewClick", 3, 180, 5, 2, 8)]
	[InlineData("RightViewClick", 4, -90, 5, 2, 8)]
	public void ViewButtonsSetTheirAngleAndPreset(string button, int image, float angle, float carDistance, float carHeight, float truckHeight)
	{
		carcamcsharp cam = Player.Build("Level=3", "UserMode=1");
		Player.Call(cam, button);
		for(int i = 0; i < 5; i++)
		{
			Assert.Equal((i == image ? "Green" : "Black") + (i + 1), cam.AngleImage[i].sprite.name);
		}
		Player.Frames(cam, 500);
		// Rotating forward by the button's yaw and scaling it gives the offset to stand behind;
		// for example, LeftView gives (5, 0, 0), so the camera is expected at (-5, 2, 0). TopView
		// has distance 0, so the camera sits straight above.
		Vector3 behind = Quaternion.Euler(0, angle, 0) * Vector3.forward * carDistance;
		Near(new Vector3(-behind.x, carHeight, -behind.z), cam.transform.position);
		cam = TruckPhase();
		Player.Call(cam, button);
		// In the truck phase, every view except the top view uses a distance of 16.
		Assert.Equal((carDistance == 0 ? 0 : 16, truckHeight), (cam.distance, cam.height));
	}

	[Fact]
	public void GearBoxTogglesTheGearBall()
	{
		carcamcsharp cam = Player.Build("Level=3", "UserMode=1");
		RectTransform ball = cam.GearBallImg.GetComponent<RectTransform>();
		cam.GearBoxClick();
		// Each click flips GB between 0 and 1 and moves the gear ball's pivot. Each click also
		// plays the button sound once, which accounts for the count of 2 below.
		Assert.Equal((0, 1.4f), (cam.GB, ball.pivot.y));
		cam.GearBoxClick();
		Assert.Equal((1, -0.6f), (cam.GB, ball.pivot.y));
		Assert.Equal(2, Count("SoundObject plays its sound"));
	}

	[Fact]
	public void PauseFreezesTheClockAndResumeBringsBackTheJoystick()
	{
		carcamcsharp cam = Player.Build("Level=3", "UserMode=1");
		Player.Frames(cam, 125);
		cam.PauseClick();
		Assert.True(cam.PauseMenu.enabled && !cam.MainMenu.enabled && !cam.MainJoyStick.activeSelf);
		Assert.True(Controller(cam.car).isFlying);
		Assert.Equal((0f, 0f), (Time.timeScale, AudioListener.volume));
		Assert.Equal(1, Count("ad: interstitial shown"));
		// Frames adds deltaTime, which is scaled by timeScale, and pause sets the time scale to 0.
		// So 500 paused frames leave the clock at 03:37, the display after 2.5 s.
		Player.Frames(cam, 500);
		Assert.Equal("03:37", cam.textTime.text);
		cam.ResumeClick();
		Assert.True(!cam.PauseMenu.enabled && cam.MainMenu.enabled && cam.MainJoyStick.activeSelf);
		Assert.False(Controller(cam.car).isFlying);
		Assert.Equal((1f, 1f), (Time.timeScale, AudioListener.volume));
		// 100 frames after resuming are 2 s, so the display drops from 03:37 to 03:35.
		Player.Frames(cam, 100);
		Assert.Equal("03:35", cam.textTime.text);
	}

	[Theory]
	[InlineData("HomeClick", "Splash", 4, 1)]
	[InlineData("RestartGameClick", "Loading", 4, 1)]
	[InlineData("NextLeveLClick", "Loading", 4, 1)]
	[InlineData("RestartLevelUpGameClick", "Loading", 4, 0)]
	[InlineData("LevelClick", "Level", 4, 1)]
	public void NavigationLoadsItsScene(string button, string scene, int level, float timeScale)
	{
		carcamcsharp cam = Player.Build("Level=4", "UserMode=1");
		// The game is paused first, so the time scale starts at 0. Every button except
		// RestartLevelUpGameClick sets it back to 1.
		cam.PauseClick();
		Player.Call(cam, button);
		Assert.Equal(1, Count("LoadLevel " + scene));
		Assert.Equal((level, timeScale), (PlayerPrefs.GetInt("Level"), Time.timeScale));
	}

	[Fact]
	public void StoreLinksAndMoreGamesOpenTheirPages()
	{
		carcamcsharp cam = Player.Build("Level=3", "UserMode=1");
		foreach(string link in new[] { "FlyCarStuntClick", "FlyFireTruckClick", "FlyGasStationClick", "FlyLimoClick", "FlyMonstorTruckClick", "FlyRacingCarClick", "FlyAmbulanceClick" })
		{
			Player.Call(cam, link);
		}
		// Distinct checks that the seven links open seven different store pages.
		Assert.Equal(7, output.ToString().Split('\n').Where(line => line.StartsWith("OpenURL https://play.google.com/store/apps/details?id=")).Distinct().Count());
		cam.MoreGameClick();
		Assert.Equal(1, Count("ad: more games page opened"));
	}

	[Fact]
	public void ChangeCarTruckSwitchesTheDrivenVehicle()
	{
		carcamcsharp cam = TruckPhase();
		Transform dragCar = cam.LevelCar[0];
		Transform truck = cam.LevelCar[2];
		// Each call switches driving between the drag car and the truck. Only the driven vehicle's
		// controller stays enabled.
		cam.ChangeCarTruck();
		Assert.Same(truck, cam.car);
		Assert.True(Controller(truck).enabled && !Controller(dragCar).enabled);
		cam.ChangeCarTruck();
		Assert.Same(dragCar, cam.car);
		Assert.True(Controller(dragCar).enabled && !Controller(truck).enabled);
	}

	[Fact]
	public void ResetCarSetsTheTruckUprightOneHigherAndNudgesIt()
	{
		carcamcsharp cam = TruckPhase();
		Transform truck = cam.car;
		SortedSet<float> xs = new SortedSet<float>();
		SortedSet<float> zs = new SortedSet<float>();
		// The nudge is random, so the reset is repeated and the offsets seen are collected. The
		// sets must contain exactly -1 and 0 on each axis.
		for(int i = 0; i < 50; i++)
		{
			truck.position = new Vector3(20, 0, 0);
			truck.eulerAngles = new Vector3(30, 45, 170);
			cam.ResetCar();
			// The reset clears the roll and pitch and keeps the yaw of 45.
			Assert.Equal("(0.00, 45.00, 0.00)", truck.eulerAngles.ToString());
			Assert.Equal(1, truck.position.y);
			xs.Add(truck.position.x - 20);
			zs.Add(truck.position.z);
		}
		Assert.Equal(new[] { -1f, 0f }, xs);
		Assert.Equal(new[] { -1f, 0f }, zs);
	}
}
