/*
 * Sets up the main menu and keeps its settings in PlayerPrefs. Start resets the time scale, writes
 * first-run defaults, initializes ads and analytics, and shows the saved music state. Buttons play
 * a click sound, then load a scene or open a store page. onSuccess turns a purchased product id
 * into unlock flags and hides ad controls.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;
using Sdkbox;

public class MainMenu : MonoBehaviour
{
	//This plays the audio sound when a button is clicked
	public AudioSource btnSound;
	/// <summary>
	/// Both music methods set these icons as a pair with the music source, so one icon is active at
	/// a time.
	/// </summary>
	public GameObject musicOnImg, musicOffImg;
	//This will be the audio source for the music playing on main menu
	public AudioSource mainMenuSound;
	public GameObject exitPanel;

	/// <summary>
	/// Hidden in Start when the remove-ads flag is already 1, and by onSuccess right after a
	/// purchase that removes ads.
	/// </summary>
	public GameObject removeAdBtn;

	void Start () {

		// Puts time back to normal speed in case a scene left it changed.
		Time.timeScale = 1f;
		// set the initial count of unlocked levels to 1
		//if no unlocked levels are recorded
		if(PlayerPrefs.HasKey(GameConstants.unlockedLevels)){
		}
		else{
			// Runs only when the key is missing, so a later value, such as 60 after a purchase, is
			// never lowered.
			PlayerPrefs.SetInt(GameConstants.unlockedLevels,1);
		}
		
		//hide Remove Ad Button

		if(PlayerPrefs.GetInt(GameConstants.removeAds,0)==1){
			// GetInt falls back to 0 for a missing key, so the button stays visible until a
			// purchase writes 1.
			removeAdBtn.SetActive(false);
		}
		
		if(PlayerPrefs.HasKey(GameConstants.shouldMusicPlay)){
		}else{
			// This default must exist before toggleMusic2 runs below; it reads the key with no
			// fallback and would see 0, turning music off.
			PlayerPrefs.SetInt(GameConstants.shouldMusicPlay,1);
		}
		Advertisement.Initialize (GameConstants.UnityAndroidAdID);

		// Init runs before the first LogScreen call.
		Analytics.init();
		Analytics.LogScreen("MainMenu");

		// Applies the saved setting without flipping it.
		toggleMusic2();
		Screen.orientation = ScreenOrientation.LandscapeLeft;
	}
	/// <summary>
	/// A flag of 1 enables the music source and shows the on icon; any other value, including 0,
	/// disables it and shows the off icon.
	/// </summary>
	public void toggleMusic2()
	{
		Debug.Log("music: "+PlayerPrefs.GetInt(GameConstants.shouldMusicPlay));
		if(PlayerPrefs.GetInt(GameConstants.shouldMusicPlay)==1)
		{
			mainMenuSound.enabled = true;
			musicOffImg.SetActive(false);
			musicOnImg.SetActive(true);
		}
		else
		{
			mainMenuSound.enabled = false;
			musicOffImg.SetActive(true);
			musicOnImg.SetActive(false);
		}
	}
	/// <summary>
	/// Flips the saved flag and applies it at once. A saved 1 becomes 0, the music source is
	/// disabled and the off icon shown. Save is called right away so the choice persists.
	/// </summary>
	public void toggleMusic()
	{
		Debug.Log("music: "+PlayerPrefs.GetInt(GameConstants.shouldMusicPlay));
		if(PlayerPrefs.GetInt(GameConstants.shouldMusicPlay)==1)
		{
			mainMenuSound.enabled = false;
			
			musicOffImg.SetActive(true);
			musicOnImg.SetActive(false);
			PlayerPrefs.SetInt(GameConstants.shouldMusicPlay,0);
			PlayerPrefs.Save();
		}
		else
		{
			mainMenuSound.enabled = true;
			musicOffImg.SetActive(false);
			musicOnImg.SetActive(true);
			PlayerPrefs.SetInt(GameConstants.shouldMusicPlay,1);
			PlayerPrefs.Save();
		}
	}

	void Update() {
		// Escape is also the key Unity reports for the Android back button.
		if (Input.GetKeyUp("escape"))
		{
			exitPanel.SetActive(true);
			// The panel stays open until yesQuit or noResumeGame is pressed.
			TsAdsManager.ShowChartboost();
		}
	}
	
	public void yesQuit() {
		Application.Quit();
	}
	
	public void noResumeGame() {
		exitPanel.SetActive(false);
	}
	
	//Methods that are called when we press on the buttons of our main menu
	public void toLevelSelection()
	{
		//Plays the sound attached to the play button whenever it is clicked
		btnSound.Play ();
		
		//When the "Play" button is pressed, this transitions us to the level selection
		Application.LoadLevel("LevelSelection");
	}
	public void toVehicleSelection()
	{

		btnSound.Play ();
		// Shows an interstitial, then initializes one again, before the scene changes.
		TsAdsManager.ShowAdmobInterstitial();
		TsAdsManager.InitializeAdmobInterstitial();
		Application.LoadLevel("VehicleSelection");
	}
	
	public void RateUs()
	{
		btnSound.Play ();
		Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.extreme.car.parking.mania");
	}
	public void MarketGame()
	{
		btnSound.Play ();
		Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.escape.alcatraz.prison.guard");
		// Only this link logs an analytics event.
		Analytics.LogEvent("Marketing","PrisonEscape",1);
	}
	public void MoreApps()
	{
		btnSound.Play ();
		Application.OpenURL("https://play.google.com/store/apps/developer?id=Example+Studio");
	}


	/// <summary>
	/// Each branch writes its flags, calls Save, and logs an analytics event, so unlocks survive a
	/// restart.
	/// </summary>
	public void onSuccess (Product product) {
		Debug.Log ("onSuccess: " + product.name);
		switch (product.id) {
		// Grants the same unlocks as the unlock-all product but logs a different event.
		case "android.test.purchased":
			PlayerPrefs.SetInt(GameConstants.removeAds,1);
			PlayerPrefs.SetInt(GameConstants.car1,1);
			PlayerPrefs.SetInt (GameConstants.car2, 1);
			PlayerPrefs.SetInt (GameConstants.car3, 1);
			PlayerPrefs.SetInt (GameConstants.car4, 1);
			PlayerPrefs.SetInt (GameConstants.car5, 1);
			PlayerPrefs.SetInt (GameConstants.car6, 1);
			PlayerPrefs.SetInt(GameConstants.unlockedLevels,60);
			PlayerPrefs.Save ();
			// Start only checks the flag when the menu loads, so the ad and button are hidden here
			// at once.
			TsAdsManager.HideAdmob();
			removeAdBtn.SetActive(false);
			Analytics.LogEvent("InAppPurchase","testPurchased",1);
			break;
		case "tas.rcp.removeads":
			PlayerPrefs.SetInt(GameConstants.removeAds,1);
			PlayerPrefs.Save ();
			TsAdsManager.HideAdmob();
			removeAdBtn.SetActive(false);
			Debug.Log("removeAd Complete: ");
			Analytics.LogEvent("InAppPurchase","removeAds",1);
			break;
		// Unlocks all six cars but leaves ads on.
		case "tas.rcp.unlockselection":
			PlayerPrefs.SetInt(GameConstants.car1,1);
			PlayerPrefs.SetInt (GameConstants.car2, 1);
			PlayerPrefs.SetInt (GameConstants.car3, 1);
			PlayerPrefs.SetInt (GameConstants.car4, 1);
			PlayerPrefs.SetInt (GameConstants.car5, 1);
			PlayerPrefs.SetInt (GameConstants.car6, 1);
			PlayerPrefs.Save ();
			Debug.Log("unlock Slection Complete: ");
			Analytics.LogEvent("InAppPurchase","UnlockSelection",1);
			break;
		case "tas.rcp.unlocklevels":
			// Raises the unlocked level count to 60.
			PlayerPrefs.SetInt(GameConstants.unlockedLevels,60);
			PlayerPrefs.Save ();
			Debug.Log("unlock levels Complete: ");
			Analytics.LogEvent("InAppPurchase","unlockLevels",1);
			break;
		case "tas.rcp.unlockall":
			PlayerPrefs.SetInt(GameConstants.removeAds,1);
			PlayerPrefs.SetInt(GameConstants.car1,1);
			PlayerPrefs.SetInt (GameConstants.car2, 1);
			PlayerPrefs.SetInt (GameConstants.car3, 1);
			PlayerPrefs.SetInt (GameConstants.car4, 1);
			PlayerPrefs.SetInt (GameConstants.car5, 1);
			PlayerPrefs.SetInt (GameConstants.car6, 1);
			PlayerPrefs.SetInt(GameConstants.unlockedLevels,60);
			PlayerPrefs.Save ();
			TsAdsManager.HideAdmob();
			removeAdBtn.SetActive(false);
			Debug.Log("unlock ALll Complete: ");
			Analytics.LogEvent("InAppPurchase","unlockAll",1);
			break;
		// Any other id sets only the remove-ads flag; the button is hidden the next time Start
		// runs.
		default:
			PlayerPrefs.SetInt(GameConstants.removeAds,1);
			PlayerPrefs.Save ();
			Debug.Log("default removeAds");
			break;
		}
	}

}
