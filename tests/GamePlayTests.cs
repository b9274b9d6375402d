/*
 * Drives the gameplay scene through scripted commands and checks its panels, cameras, gears,
 * pause, ads, analytics lines and saved preferences. Each test reaches a level through the base
 * helpers Level, Do and Park, then reads GamePlay fields through Playing. Playing searches the
 * live objects again on every access, so it keeps working after scene changes. Restart puts the
 * statics back and starts the game again on the same preferences file, so only values stored in
 * PlayerPrefs carry over.
 */
using UnityEngine;
using Xunit;

public class GamePlayTests : Play
{
	static GamePlay Playing => Get<GamePlay>();

	[Fact]
	public void ParkingInLevelOneCompletesItAndSavesProgress()
	{
		// Takes the full route through vehicle and level selection with default choices, then uses
		// the same enter-then-park pair that Park sends for point one.
		Do("click MainMenu.toVehicleSelection", "click CharacterSelection.toLevelSelection", "click LevelSelection.selectLevel 1", "click LevelSelection.toGamePlay", "enter one", "click GamePlay.parkingBtn");
		Assert.True(Playing.levelCompletePanel.activeSelf);
		// Restart resets the statics but keeps the preferences file, so this reads what completing
		// level 1 saved: unlockedLevels went from 1 to 2.
		Restart();
		Assert.Equal(2, Pref(GameConstants.unlockedLevels));
	}

	[Fact]
	public void LevelLoadsWithTheChosenCarAtItsStartingPoint()
	{
		// Vehicle 4 is reached by three nextCar clicks, and car3 is set first so that choice is
		// open; with it the game uses largePlayer.
		PlayerPrefs.SetInt(GameConstants.car3, 1);
		Level(25, 4);
		LevelManager manager = Get<LevelManager>();
		// Level 25 sits at index 24 of the zero-based levels and startingPoints arrays; only that
		// level object is active.
		Assert.Equal((true, false), (manager.levels[24].activeSelf, manager.levels[0].activeSelf));
		Assert.Same(Playing.largePlayer, Playing.player);
		Assert.True(Playing.player.activeSelf);
		Assert.Equal(manager.startingPoints[24].transform.position, Playing.player.transform.position);
		// The orbit camera and the rear camera must both follow largePlayer, not the default car.
		Assert.Same(Playing.largePlayer, Playing.MainCam.GetComponent<RCC_Camera>().playerCar);
		Assert.Same(Playing.backCam2, Playing.backCam);
		Assert.False(Playing.nextBtn.activeSelf);
	}

	[Fact]
	public void GearsSwitchTheirButtonsAndTheRearCamera()
	{
		Level(1);
		// A level starts with drive shown pressed and reverse not.
		Assert.Equal((true, false, true), (Playing.driveBtnPressed.activeSelf, Playing.reverseBtnPressed.activeSelf, Playing.raceBtn.activeSelf));
		Do("click GamePlay.drivingBtn");
		// drivingBtn flips the pressed images to reverse and turns on the brake button and the
		// rear camera; reversingBtn flips them back and turns the rear camera off.
		Assert.Equal((false, true, true, true), (Playing.driveBtnPressed.activeSelf, Playing.reverseBtnPressed.activeSelf, Playing.brakeBtn.activeSelf, Playing.backCam.activeSelf));
		Do("click GamePlay.reversingBtn");
		Assert.Equal((true, false, false), (Playing.driveBtnPressed.activeSelf, Playing.reverseBtnPressed.activeSelf, Playing.backCam.activeSelf));
	}

	[Fact]
	public void BrakeLightsOfTheCarBeingDriven()
	{
		PlayerPrefs.SetInt(GameConstants.car3, 1);
		Level(1, 4);
		// With vehicle 4 the toggle lights brakeLights2 and leaves brakeLights off; going back to
		// the menu and into level 1 with vehicle 1 switches it to brakeLights.
		Do("click GamePlay.toggleBrakeLights true");
		Assert.Equal((false, true), (Playing.brakeLights.GetComponent<MeshRenderer>().enabled, Playing.brakeLights2.GetComponent<MeshRenderer>().enabled));
		Do("click GamePlay.toMainMenu");
		Level(1);
		Do("click GamePlay.toggleBrakeLights true");
		Assert.True(Playing.brakeLights.GetComponent<MeshRenderer>().enabled);
		Do("click GamePlay.toggleBrakeLights false");
		Assert.False(Playing.brakeLights.GetComponent<MeshRenderer>().enabled);
	}

	[Fact]
	public void CameraAndControlsSwitch()
	{
		Level(1);
		// drivingBtn is pressed while the top camera is on, and the rear camera stays off; it
		// appears only once changeCam returns to the main camera.
		Do("click GamePlay.changeCam", "click GamePlay.drivingBtn");
		Assert.Equal((false, true, false), (Playing.MainCam.activeSelf, Playing.TopCam.activeSelf, Playing.backCam.activeSelf));
		Do("click GamePlay.changeCam");
		Assert.Equal((true, false, true, true), (Playing.MainCam.activeSelf, Playing.TopCam.activeSelf, Playing.MainCam.GetComponent<RCCCameraOrbit>().enabled, Playing.backCam.activeSelf));
		// Steering-wheel control starts on; changeControls turns it off and sets the button sprite
		// to steeringBtn.
		Assert.True(Playing.player.GetComponent<RCCCarControllerV2>().steeringWheelControl);
		Do("click GamePlay.changeControls");
		Assert.False(Playing.player.GetComponent<RCCCarControllerV2>().steeringWheelControl);
		Assert.Same(Playing.steeringBtn, Playing.changeControlsBtn.GetComponent<UnityEngine.UI.Image>().sprite);
	}

	[Fact]
	public void CrashingIntoTheObstacleFailsTheLevel()
	{
		Do("click MainMenu.toLevelSelection", "click LevelSelection.toGamePlay");
		// Sends the collision message straight to the obstacle. After 0.1 s the fail panel is
		// still hidden, so only the later crash command fails the level.
		Object.FindObjectOfType<ObstacleCollider>().gameObject.SendMessage("OnCollisionEnter", new Collision(Get<LevelManager>().gameObject));
		Do("wait 0.1");
		Assert.False(Playing.levelFailPanel.activeSelf);
		Do("crash");
		Assert.True(Playing.levelFailPanel.activeSelf);
		// A fail stops game time by setting timeScale to 0.
		Assert.Equal(0, Time.timeScale);
		Saw("[GameAnalytics] progression Fail GamePlay:Level 1");
	}

	[Fact]
	public void FailedLevelIsRestartedOrLeft()
	{
		Level(2);
		// Opening the confirm panel hides the fail panel. restartGame then restores timeScale to 1
		// and keeps level 2 active.
		Do("crash", "click GamePlay.toggleConfirmPanel true");
		Assert.Equal((false, true), (Playing.levelFailPanel.activeSelf, Playing.confirmPanel.activeSelf));
		Do("click GamePlay.toggleConfirmPanel false", "click GamePlay.restartGame");
		Assert.Equal((false, 1f, 2), (Playing.levelFailPanel.activeSelf, Time.timeScale, GameConstants.activeLevel));
		// The ad variants of restart and main menu also clear the fail panel or leave the scene.
		Do("crash", "click GamePlay.restartGameWithAd");
		Saw("[AdMob] shows an interstitial");
		Assert.False(Playing.levelFailPanel.activeSelf);
		Do("crash", "click GamePlay.toMainMenuWithAd");
		Assert.Equal("MainMenu", Scene);
	}

	[Fact]
	public void PauseByButtonOrBackKeyAndResume()
	{
		Level(1);
		Do("click GamePlay.pauseGame");
		Assert.Equal((0f, true), (Time.timeScale, Playing.pausePanel.activeSelf));
		Do("click GamePlay.resumeGame");
		Assert.Equal((1f, false), (Time.timeScale, Playing.pausePanel.activeSelf));
		// Escape pauses the same way the pause button does.
		Do("key escape");
		Assert.Equal((0f, true), (Time.timeScale, Playing.pausePanel.activeSelf));
	}

	[Fact]
	public void RewardedAdsSkipTheLevel()
	{
		Level(2);
		// Waits 1.1 s before asking for the video. Completing the reward at level 2 opens level
		// selection and raises unlockedLevels from 2 to 3.
		Do("wait 1.1", "click GamePlay.showAdmobRewardedVideo");
		Saw("[AdMob] rewarded video loaded");
		Saw("[AdMob] shows the rewarded video");
		Do("click GamePlay.ShowRewardedAd");
		Assert.Equal(("LevelSelection", 3), (Scene, Pref(GameConstants.unlockedLevels)));
	}

	[Fact]
	public void TutorialClosedForGood()
	{
		Level(1);
		Assert.True(Playing.tutorialPanel.activeSelf);
		// The closed tutorial stays closed after a Restart, so its state is kept in preferences.
		Do("click GamePlay.hideTutorial");
		Restart();
		Level(1);
		Assert.False(Playing.tutorialPanel.activeSelf);
	}

	[Fact]
	public void RateUsIsAskedNoMoreOnceRated()
	{
		Level(1);
		// Setting the counter to 3 makes the next completion the fourth one, which shows the
		// prompt.
		GameConstants.rateUsCount = 3;
		Park("one");
		Assert.True(Playing.rateUsPanel.activeSelf);
		Do("click GamePlay.RateUs");
		Saw("[Browser] " + GameConstants.rateUsLink);
		// Rating hides the panel and saves rateUs as 1. With the counter at 3 again, the next
		// completion then shows no prompt.
		Assert.Equal((false, 1), (Playing.rateUsPanel.activeSelf, Pref(GameConstants.rateUs)));
		Do("click GamePlay.restartGame");
		GameConstants.rateUsCount = 3;
		Park("one");
		Assert.False(Playing.rateUsPanel.activeSelf);
	}

	[Fact]
	public void PlayTimeIsLoggedOnQuit()
	{
		Level(1);
		// 61 s of play followed by quitting logs the more-than-one-minute design event.
		Do("wait 61", "quit");
		Saw("[GameAnalytics] design GamePlay:MinutesPlayed:GreaterThanOne:");
	}

	[Fact]
	public void DialogShowsItsTextAndScalesDownBeforeHiding()
	{
		Level(1);
		Do("click DialogScript.showDialog Well parked");
		// A shown dialog hides mainCanvas, and hiding the dialog brings it back.
		Assert.Equal((true, "Well parked", false), (Playing.ds.gameObject.activeSelf, Playing.ds.dialogText.text, Playing.mainCanvas.activeSelf));
		Do("click DialogScript.hideDialog");
		Assert.Equal((false, true), (Playing.ds.gameObject.activeSelf, Playing.mainCanvas.activeSelf));
		// After scaleDown the dialog is still visible at 1.1 s and gone by 1.2 s, with mainCanvas
		// back on.
		Do("click DialogScript.showDialog Again", "click DialogScript.scaleDown", "wait 1.1");
		Assert.True(Playing.ds.gameObject.activeSelf);
		Do("wait 0.1");
		Assert.Equal((false, true), (Playing.ds.gameObject.activeSelf, Playing.mainCanvas.activeSelf));
	}

	[Fact]
	public void AfterCompletionRestartReplaysTheLevelAndNextOpensLevelSelection()
	{
		Level(3);
		// Restarting from pause before parking keeps level 3, which is index 2 of levels.
		Do("enter one", "click GamePlay.pauseGame", "click GamePlay.restartGame");
		Assert.Equal((3, true), (GameConstants.activeLevel, Get<LevelManager>().levels[2].activeSelf));
		Park("one");
		Do("click GamePlay.restartGame");
		// Restarting after a completion replays level 3 with the complete panel cleared;
		// gotoNextLevel opens level selection.
		Assert.Equal((3, true, false), (GameConstants.activeLevel, Get<LevelManager>().levels[2].activeSelf, Playing.levelCompletePanel.activeSelf));
		Park("one");
		Do("click GamePlay.gotoNextLevel");
		Assert.Equal("LevelSelection", Scene);
	}

	[Fact]
	public void CompletingLevelThreeLogsLevelThree()
	{
		Level(3);
		Park("one");
		Saw("[GameAnalytics] progression Complete GamePlay:Level 3");
	}
}
