/*
 * Checks vehicle and level selection: wrap-around paging, locks read from saved preferences, the
 * unlock hints and panels, the rewarded unlock, and moving between scenes. Indexes into
 * characters, locks and the page objects are zero-based, while currentCharacter counts from 1.
 */
using UnityEngine;
using Xunit;

public class SelectionTests : Play
{
	static CharacterSelection Vehicles => Get<CharacterSelection>();
	static LevelSelection Levels => Get<LevelSelection>();

	[Fact]
	public void VehiclesWrapAndShowTheirSavedLocks()
	{
		// car2 unlocks characters[2], the third vehicle, and car1 unlocks the second one.
		PlayerPrefs.SetInt(GameConstants.car2, 1);
		Do("click MainMenu.toVehicleSelection", "click CharacterSelection.nextCar");
		Assert.Equal((true, true, false), (Vehicles.characters[1].activeSelf, Vehicles.lockImg.activeSelf, Vehicles.selectBtn.activeSelf));
		Do("click CharacterSelection.nextCar");
		Assert.Equal((true, false, true), (Vehicles.characters[2].activeSelf, Vehicles.lockImg.activeSelf, Vehicles.selectBtn.activeSelf));
		// Counts 3 → 2 → 1 → 7, wrapping to the seventh vehicle, characters[6], which is locked.
		Do("click CharacterSelection.prevCar", "click CharacterSelection.prevCar", "click CharacterSelection.prevCar");
		Assert.Equal((7, true, false, true), (Vehicles.currentCharacter, Vehicles.characters[6].activeSelf, Vehicles.characters[0].activeSelf, Vehicles.lockImg.activeSelf));
		// 7 wraps forward to 1, the first vehicle, which has no lock.
		Do("click CharacterSelection.nextCar");
		Assert.Equal((1, true, false), (Vehicles.currentCharacter, Vehicles.characters[0].activeSelf, Vehicles.lockImg.activeSelf));
	}

	[Fact]
	public void LockedVehicleShowsTheUnlockHintConfirmationAndStore()
	{
		Do("click MainMenu.toVehicleSelection", "click CharacterSelection.nextCar", "click CharacterSelection.unlockCharacter");
		// The second vehicle's hint names level 5 and hides the lock image.
		Assert.StartsWith("Complete Level 5", Vehicles.dialogTxt.text);
		Assert.Equal((true, false), (Vehicles.completionPanel.activeSelf, Vehicles.lockImg.activeSelf));
		Do("click CharacterSelection.toggleConfirmationPanel true", "click CharacterSelection.toggleStorePanel true");
		Assert.Equal((true, true), (Vehicles.confirmationPanel.activeSelf, Vehicles.storePanel.activeSelf));
		// Two prevCar clicks go 2 → 1 → 7. The seventh vehicle uses completionPanel2, with a level
		// 25 hint.
		Do("click CharacterSelection.prevCar", "click CharacterSelection.prevCar", "click CharacterSelection.unlockCharacter");
		Assert.True(Vehicles.completionPanel2.activeSelf);
		Assert.StartsWith("Complete Level 25", Vehicles.completionText.text);
	}

	[Fact]
	public void RewardedAdUnlocksVehicleTwo()
	{
		Do("click MainMenu.toVehicleSelection", "click CharacterSelection.nextCar", "click CharacterSelection.ShowRewardedAd");
		// The reward for the second vehicle sets car1 and opens its select button.
		Assert.Equal((1, false, true), (Pref(GameConstants.car1), Vehicles.lockImg.activeSelf, Vehicles.selectBtn.activeSelf));
	}

	[Fact]
	public void ChosenVehicleOpensLevelSelection()
	{
		PlayerPrefs.SetInt(GameConstants.currency, 250);
		Do("click MainMenu.toVehicleSelection", "click CharacterSelection.nextCar");
		// The cash label shows the saved currency as text.
		Assert.Equal("250", Vehicles.cash.text);
		Do("click CharacterSelection.toLevelSelection");
		// The chosen second vehicle is kept as activeCharacter 2.
		Assert.Equal(("LevelSelection", 2), (Scene, GameConstants.activeCharacter));
		Do("click LevelSelection.toVehicleSelection", "click CharacterSelection.toMainMenu");
		Assert.Equal("MainMenu", Scene);
	}

	[Fact]
	public void LevelSelectionShowsSavedProgressAndWrapsPages()
	{
		// Completing level 1 saves 2 unlocked levels: level 2's lock (index 1) is off and level
		// 3's is on.
		Level(1);
		Park("one");
		Restart();
		Do("click MainMenu.toLevelSelection");
		Assert.Equal((false, true), (Levels.locks[1].activeSelf, Levels.locks[2].activeSelf));
		// prevLevel on the first page wraps to the third, and two nextLevels go 3 → 1 → 2.
		Do("click LevelSelection.prevLevel");
		Assert.Equal((false, true), (Levels.firstLevels.activeSelf, Levels.thirdLevels.activeSelf));
		Do("click LevelSelection.nextLevels", "click LevelSelection.nextLevels");
		Assert.Equal((false, true, false), (Levels.firstLevels.activeSelf, Levels.secondLevels.activeSelf, Levels.thirdLevels.activeSelf));
	}

	[Fact]
	public void ChoosingALevel()
	{
		PlayerPrefs.SetInt(GameConstants.unlockedLevels, 3);
		Do("click MainMenu.toLevelSelection", "click LevelSelection.selectLevel 4");
		// With 3 unlocked, level 4 opens the locked panel and hides the select button; level 3 is
		// accepted.
		Assert.Equal((true, false), (Levels.levelLockedPanel.activeSelf, Levels.selectBtn.activeSelf));
		Do("click LevelSelection.toggleLockPanel false", "click LevelSelection.selectLevel 3");
		Assert.Equal((false, true), (Levels.levelLockedPanel.activeSelf, Levels.selectBtn.activeSelf));
		Do("click LevelSelection.toGamePlay");
		Assert.Equal(("GamePlay", 3), (Scene, GameConstants.activeLevel));
		Do("click GamePlay.toMainMenu", "click MainMenu.toLevelSelection", "click LevelSelection.toGamePlay");
		// Entering gameplay without selecting a level gives level 1, even though level 3 was
		// chosen before.
		Assert.Equal(1, GameConstants.activeLevel);
		// Escape in level selection goes back to vehicle selection.
		Do("click GamePlay.toMainMenu", "click MainMenu.toLevelSelection", "key escape");
		Assert.Equal("VehicleSelection", Scene);
		Do("click CharacterSelection.toLevelSelection", "click LevelSelection.toMainMenu");
		Assert.Equal("MainMenu", Scene);
	}
}
