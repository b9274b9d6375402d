/*
 * Checks the main menu and what it passes to the other scenes: saved defaults, the music switch,
 * the exit panel, outgoing links, the privacy panel, the persistent music object and the store
 * purchase handlers. Purchase handlers are found by reflection and called with a product. The test
 * then restarts and reads four saved preferences as one string, so what is checked is the stored
 * result, not screen state.
 */
using System.Linq;
using Sdkbox;
using UnityEngine;
using Xunit;

public class MenuTests : Play
{
	static MainMenu Menu => Get<MainMenu>();

	[Fact]
	public void MenuStartsWithDefaultsAdsAndAnalytics()
	{
		// A fresh preferences file starts with one unlocked level and music on.
		Assert.Equal((1, 1), (Pref(GameConstants.unlockedLevels), Pref(GameConstants.shouldMusicPlay)));
		Assert.True(Menu.removeAdBtn.activeSelf);
		Saw("[Unity Ads] initialized");
		Saw("[GameAnalytics] initialized");
		// Written to the file before Restart; after it the remove-ads button is hidden.
		PlayerPrefs.SetInt(GameConstants.removeAds, 1);
		PlayerPrefs.Save();
		Restart();
		Assert.False(Menu.removeAdBtn.activeSelf);
	}

	[Fact]
	public void MusicSwitchIsRememberedAfterARestart()
	{
		Do("click MainMenu.toggleMusic");
		Restart();
		// A music switch made before Restart is read back as off. Switching again turns the sound
		// and the on image back on.
		Assert.Equal((false, true, false), (Menu.mainMenuSound.enabled, Menu.musicOffImg.activeSelf, Menu.musicOnImg.activeSelf));
		Do("click MainMenu.toggleMusic");
		Assert.Equal((true, true), (Menu.mainMenuSound.enabled, Menu.musicOnImg.activeSelf));
	}

	[Fact]
	public void BackKeyAsksBeforeQuitting()
	{
		// Escape opens the exit panel and shows an interstitial. noResumeGame closes it, and
		// yesQuit sets the engine's quit flag.
		Do("key escape");
		Assert.True(Menu.exitPanel.activeSelf);
		Saw("[Chartboost] shows an interstitial");
		Do("click MainMenu.noResumeGame");
		Assert.False(Menu.exitPanel.activeSelf);
		Do("key escape", "click MainMenu.yesQuit");
		Assert.True(Engine.quit);
	}

	[Fact]
	public void MenuOpensLevelAndVehicleSelection()
	{
		Do("click MainMenu.toLevelSelection");
		Assert.Equal("LevelSelection", Scene);
		Do("click LevelSelection.toMainMenu", "click MainMenu.toVehicleSelection");
		Assert.Equal("VehicleSelection", Scene);
		// Entering vehicle selection from the menu shows an interstitial.
		Saw("[AdMob] shows an interstitial");
	}

	[Fact]
	public void MenuLinksOpenTheirAddresses()
	{
		// Each link button logs the address it opens; the second also logs a marketing design
		// event.
		Do("click MainMenu.RateUs", "click MainMenu.MarketGame", "click MainMenu.MoreApps");
		Saw("[Browser] https://play.google.com/store/apps/details?id=com.example.extreme.car.parking.mania");
		Saw("[Browser] https://play.google.com/store/apps/details?id=com.example.escape.alcatraz.prison.guard");
		Saw("[GameAnalytics] design Marketing:PrisonEscape:1");
		Saw("[Browser] https://play.google.com/store/apps/developer?id=Example+Studio");
	}

	[Fact]
	public void PrivacyPanelShowsUntilAccepted()
	{
		Assert.True(Get<PrivacyPolicy>().privacyPanel.activeSelf);
		// Declining only hides the panel for this run, and it shows again after Restart. Accepting
		// keeps it hidden after Restart.
		Do("click PrivacyPolicy.declinePolicy");
		Assert.False(Get<PrivacyPolicy>().privacyPanel.activeSelf);
		Restart();
		Assert.True(Get<PrivacyPolicy>().privacyPanel.activeSelf);
		Do("click PrivacyPolicy.visitWebsite", "click PrivacyPolicy.acceptPolicy");
		Saw("[Browser] " + Get<PrivacyPolicy>().privacyLink);
		Restart();
		Assert.False(Get<PrivacyPolicy>().privacyPanel.activeSelf);
	}

	[Fact]
	public void OneMusicObjectIsKeptAcrossScenes()
	{
		GameObject music = GameObject.FindGameObjectWithTag("Music");
		Do("click MainMenu.toVehicleSelection", "click CharacterSelection.toMainMenu");
		// Single throws if the round trip leaves two Music-tagged objects; Same checks that it is
		// still the first instance.
		Assert.Same(music, Engine.objects.Single(o => o.tag == "Music"));
	}

	[Fact]
	public void StorePurchaseAnswersUnpaid()
	{
		Do("click IAP.purchase tas.rcp.removeads");
		Saw("[Store] tas.rcp.removeads: unpaid, nothing delivered");
		// The store answers unpaid, so nothing is saved and the remove-ads button stays.
		Assert.Equal((0, true), (Pref(GameConstants.removeAds), Menu.removeAdBtn.activeSelf));
	}

	// Each product of each store handler, as removeAds, car1, car6 and unlockedLevels.
	[Theory]
	[InlineData("MainMenu", "android.test.purchased", "1 1 1 60")]
	[InlineData("MainMenu", "tas.rcp.removeads", "1 0 0 1")]
	[InlineData("MainMenu", "tas.rcp.unlockselection", "0 1 1 1")]
	[InlineData("MainMenu", "tas.rcp.unlocklevels", "0 0 0 60")]
	[InlineData("MainMenu", "tas.rcp.unlockall", "1 1 1 60")]
	[InlineData("MainMenu", "other", "1 0 0 1")]
	[InlineData("VehicleSelection", "android.test.purchased", "1 1 1 60")]
	[InlineData("VehicleSelection", "tas.rcp.removeads", "1 0 0 1")]
	[InlineData("VehicleSelection", "tas.rcp.unlockselection", "0 1 1 1")]
	[InlineData("VehicleSelection", "tas.rcp.unlocklevels", "0 0 0 60")]
	[InlineData("VehicleSelection", "tas.rcp.unlockall", "1 1 1 60")]
	[InlineData("VehicleSelection", "other", "1 0 0 1")]
	[InlineData("LevelSelection", "android.test.purchased", "0 0 0 60")]
	[InlineData("LevelSelection", "tas.cgt.removeads", "1 0 0 1")]
	[InlineData("LevelSelection", "tas.cgt.unlockselection", "0 1 1 1")]
	[InlineData("LevelSelection", "tas.cgt.unlocklevels", "0 0 0 60")]
	[InlineData("LevelSelection", "tas.cgt.unlockall", "1 1 1 60")]
	[InlineData("LevelSelection", "other", "1 0 0 1")]
	public void StoreHandlersApplyTheirProducts(string scene, string id, string expected)
	{
		// Other scenes are reached by the menu's click of "to" plus the scene name, for example
		// MainMenu.toLevelSelection.
		if (scene != "MainMenu")
		{
			Do("click MainMenu.to" + scene);
		}
		// First throws if no live behaviour has a public onSuccess method.
		MonoBehaviour handler = Engine.objects.SelectMany(o => o.GetComponents<MonoBehaviour>()).First(b => b.GetType().GetMethod("onSuccess") != null);
		handler.GetType().GetMethod("onSuccess").Invoke(handler, new object[] { new Product { id = id, name = id } });
		Restart();
		// The expected string holds removeAds, car1, car6 and unlockedLevels in order. For
		// example, an unlocklevels id gives "0 0 0 60" (only the levels), and an unknown id gives
		// "1 0 0 1", the same as removing ads.
		Assert.Equal(expected, string.Join(" ", new[] { GameConstants.removeAds, GameConstants.car1, GameConstants.car6, GameConstants.unlockedLevels }.Select(Pref)));
	}

	[Fact]
	public void AnalyticsGetsTheScreensAndTheLevelStart()
	{
		// Each scene logs its screen name, and entering gameplay logs the start of level 1.
		Saw("[GameAnalytics] design screenName:MainMenu");
		Do("click MainMenu.toLevelSelection", "click LevelSelection.toGamePlay");
		Saw("[GameAnalytics] design screenName:LevelSelection");
		Saw("[GameAnalytics] design screenName:GamePlay");
		Saw("[GameAnalytics] progression Start GamePlay:Level 1");
	}
}
