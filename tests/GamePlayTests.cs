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
}
