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
}
