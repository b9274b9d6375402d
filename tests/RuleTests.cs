using UnityEngine;
using Xunit;

public class RuleTests : Play
{
	[Fact]
	public void NextLevelRaisesUnlockedLevelsOnlyFromTheFurthestLevel()
	{
		GamePlay play = new GameObject("GamePlay").AddComponent<GamePlay>();
		PlayerPrefs.SetInt(GameConstants.unlockedLevels, 7);
		GameConstants.activeLevel = 7;
		play.nextLevel();
		Assert.Equal(8, Pref(GameConstants.unlockedLevels));
		GameConstants.activeLevel = 3;
		play.nextLevel();
		Assert.Equal((4, 8), (GameConstants.activeLevel, Pref(GameConstants.unlockedLevels)));
	}
}
