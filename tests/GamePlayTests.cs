using UnityEngine;
using Xunit;

public class GamePlayTests : Play
{
	[Fact]
	public void ParkingInLevelOneCompletesItAndSavesProgress()
	{
		Do("click MainMenu.toVehicleSelection", "click CharacterSelection.toLevelSelection", "click LevelSelection.selectLevel 1", "click LevelSelection.toGamePlay", "enter one", "click GamePlay.parkingBtn");
		Assert.True(Get<GamePlay>().levelCompletePanel.activeSelf);
		Restart();
		Assert.Equal(2, Pref(GameConstants.unlockedLevels));
	}

	[Fact]
	public void CrashingIntoTheObstacleFailsTheLevel()
	{
		Do("click MainMenu.toLevelSelection", "click LevelSelection.toGamePlay");
		Object.FindObjectOfType<ObstacleCollider>().gameObject.SendMessage("OnCollisionEnter", new Collision(Get<LevelManager>().gameObject));
		Do("wait 0.1");
		Assert.False(Get<GamePlay>().levelFailPanel.activeSelf);
		Do("crash");
		Assert.True(Get<GamePlay>().levelFailPanel.activeSelf);
		Assert.Equal(0, Time.timeScale);
		Saw("[GameAnalytics] progression Fail GamePlay:Level 1");
	}

	[Fact]
	public void BrakeLightsOfTheCarBeingDriven()
	{
		PlayerPrefs.SetInt(GameConstants.car3, 1);
		Do("click MainMenu.toVehicleSelection", "click CharacterSelection.nextCar", "click CharacterSelection.nextCar", "click CharacterSelection.nextCar", "click CharacterSelection.toLevelSelection", "click LevelSelection.toGamePlay", "click GamePlay.toggleBrakeLights true");
		Assert.Equal((false, true), (Get<GamePlay>().brakeLights.GetComponent<MeshRenderer>().enabled, Get<GamePlay>().brakeLights2.GetComponent<MeshRenderer>().enabled));
		Do("click GamePlay.toMainMenu", "click MainMenu.toVehicleSelection", "click CharacterSelection.toLevelSelection", "click LevelSelection.toGamePlay", "click GamePlay.toggleBrakeLights true");
		Assert.True(Get<GamePlay>().brakeLights.GetComponent<MeshRenderer>().enabled);
	}

	[Fact]
	public void CompletingLevelThreeLogsLevelThree()
	{
		PlayerPrefs.SetInt(GameConstants.unlockedLevels, 3);
		Do("click MainMenu.toLevelSelection", "click LevelSelection.selectLevel 3", "click LevelSelection.toGamePlay", "enter one", "click GamePlay.parkingBtn");
		Saw("[GameAnalytics] progression Complete GamePlay:Level 3");
	}
}
