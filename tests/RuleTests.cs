/*
 * Checks game rules one by one: progress saving in nextLevel, the full-car parking check, the
 * two-point level, the rating prompt on every fourth completion, and vehicle unlocks at every
 * fifth level. Most tests play through the scene with the base helpers, but the first calls
 * nextLevel on a bare component.
 */
using UnityEngine;
using Xunit;

public class RuleTests : Play
{
	static GamePlay Playing => Get<GamePlay>();

	[Fact]
	public void NextLevelRaisesUnlockedLevelsOnlyFromTheFurthestLevel()
	{
		// A bare GamePlay on a new object, with no scene loaded.
		GamePlay play = new GameObject("GamePlay").AddComponent<GamePlay>();
		PlayerPrefs.SetInt(GameConstants.unlockedLevels, 7);
		GameConstants.activeLevel = 7;
		// At level 7 with 7 unlocked, nextLevel saves 8. From level 3 it moves to level 4 but
		// leaves 8 in place.
		play.nextLevel();
		Assert.Equal(8, Pref(GameConstants.unlockedLevels));
		GameConstants.activeLevel = 3;
		play.nextLevel();
		Assert.Equal((4, 8), (GameConstants.activeLevel, Pref(GameConstants.unlockedLevels)));
	}

	[Fact]
	public void ParkIsRefusedUntilTheWholeCarIsInThePoint()
	{
		Level(1);
		ParkingColliders point = Object.FindObjectOfType<ParkingColliders>();
		// The first press comes with no car in the point and is refused. With enter one 3 the
		// point stays white and parking is still refused.
		Do("click GamePlay.parkingBtn", "enter one 3", "click GamePlay.parkingBtn");
		Assert.Equal((false, false), (Playing.parkBtnPressed.activeSelf, Playing.levelCompletePanel.activeSelf));
		Assert.Equal(Color.white, point.parking.color);
		// enter one 1 turns the point green, and exit one 1 turns it white again.
		Do("enter one 1");
		Assert.Equal(Color.green, point.parking.color);
		Do("exit one 1");
		Assert.Equal(Color.white, point.parking.color);
	}

	[Fact]
	public void TwoPointLevelAsksForTheSecondPointFirst()
	{
		Level(12);
		// Kept before parking so the same two objects are checked afterwards.
		GameObject first = Playing.firstObj, second = Playing.secondObj;
		Assert.False(second.activeSelf);
		Park("one");
		// Parking at point one hides it and shows the second point, without completing the level.
		Assert.Equal((false, true, false), (first.activeSelf, second.activeSelf, Playing.levelCompletePanel.activeSelf));
		Assert.Equal("Now Goto the Second Parking Point", Playing.ds.dialogText.text);
		Park("two");
		Assert.Equal((true, 13), (Playing.levelCompletePanel.activeSelf, Pref(GameConstants.unlockedLevels)));
	}

	[Fact]
	public void RateUsIsAskedOnEveryFourthCompletion()
	{
		Level(1);
		for (int completion = 1; completion <= 4; completion++)
		{
			Park("one");
			// restartGame replays level 1 each time, so only the fourth completion shows the
			// panel.
			Assert.Equal(completion == 4, Playing.rateUsPanel.activeSelf);
			Do("click GamePlay.restartGame");
		}
	}

	[Theory]
	[InlineData(5, "car1", "one")]
	[InlineData(10, "car2", "one")]
	[InlineData(15, "car3", "one two")]
	[InlineData(20, "car4", "one")]
	public void FinishingEveryFifthLevelUnlocksAVehicle(int level, string car, string points)
	{
		Level(level);
		// Level 15 has two points, so both are parked in order.
		Park(points.Split(' '));
		Assert.Equal((true, 1), (Playing.unlockPanel.activeSelf, Pref(car)));
	}
}
