/*
 * Runs the level selection screen. The unlockedLevels count in PlayerPrefs hides the lock icons
 * and decides whether a tapped level may be chosen. The chosen number is written to
 * GameConstants.activeLevel for the GamePlay scene to read. Three pages of level buttons are
 * cycled with next and previous. Purchases reported through onSuccess write unlocks into
 * PlayerPrefs and refresh the locks.
 */
using UnityEngine;
using Sdkbox;
using UnityEngine.UI;

public class LevelSelection : MonoBehaviour {
	public 	AudioSource btnSound;
	public 	GameObject[] locks;
	public	GameObject firstLevels;
	public	GameObject secondLevels;
	public	GameObject thirdLevels;
	public	GameObject loading;
	/// <summary>
	/// Page shown, 1 to 3; nextLevels and prevLevel wrap it around.
	/// </summary>
	private int	activeLevelScreen = 1;
	/// <summary>
	/// Set by any selectLevel call, even one refused as locked.
	/// </summary>
	private	bool btnPressed;
	public	GameObject levelLockedPanel;
	public	GameObject storePanel;
	public	GameObject selectBtn;
		// Use this for initialization

	void Start () {
		selectBtn.SetActive (false);
		checkLevelsAreLocked ();
		Time.timeScale = 1;
		Analytics.LogScreen ("LevelSelection");
		Screen.orientation = ScreenOrientation.Landscape;
	
	}

	public void checkLevelsAreLocked(){

		// Lock i is hidden when i is below the unlocked count, so with 3 unlocked, locks 0, 1 and
		// 2 are hidden. The default of 1 leaves the first lock open on a first run. Locks are only
		// ever hidden here, never shown again.
		for (int i = 0; i < locks.Length; i++) {
			Debug.Log("i: "+i);

			if (i < PlayerPrefs.GetInt (GameConstants.unlockedLevels, 1)) {
				locks [i].SetActive (false);
			}
		}
	}

	void Update(){


		// Escape returns to vehicle selection.
		if (Input.GetKeyUp("escape"))
		{
			toVehicleSelection ();
		}
	}

	public void toggleLockPanel(bool val){
		if (val) {
			levelLockedPanel.SetActive (true);
		} else {
			levelLockedPanel.SetActive (false);
		}
	}

	public void toggleStorePanel(bool val){
		if (val) {
			storePanel.SetActive (true);
		} else {
			storePanel.SetActive (false);
		}
	}

	public void nextLevels(){

		btnSound.Play ();

		// Steps forward, wrapping from page 3 to 1, then shows only that page's buttons.
		activeLevelScreen += 1;
		if (activeLevelScreen > 3) {
			activeLevelScreen = 1;
		}
		switch (activeLevelScreen) {
		case 1:
			firstLevels.SetActive (true);
			secondLevels.SetActive (false);
			thirdLevels.SetActive (false);
			break;
		case 2:
			firstLevels.SetActive (false);
			secondLevels.SetActive (true);
			thirdLevels.SetActive (false);
			break;
		case 3:
			firstLevels.SetActive (false);
			secondLevels.SetActive (false);
			thirdLevels.SetActive (true);
			break;
		}
	}

	public void prevLevel(){

		btnSound.Play ();
		// Steps back, wrapping from page 1 to 3.
		activeLevelScreen -= 1;
		if (activeLevelScreen == 0) {
			activeLevelScreen = 3;
		}
		switch (activeLevelScreen) {
		case 1:
			Debug.Log ("next 1");
			firstLevels.SetActive (true);
			secondLevels.SetActive (false);
			thirdLevels.SetActive (false);
			break;
		case 2:
			Debug.Log ("next 1");
			firstLevels.SetActive (false);
			secondLevels.SetActive (true);
			thirdLevels.SetActive (false);
			break;
		case 3:
			firstLevels.SetActive (false);
			secondLevels.SetActive (false);
			thirdLevels.SetActive (true);
			break;
		}
	}

	public	void toGamePlay()
	{
		btnSound.Play ();
		loading.SetActive (true);
		// With no level tapped on this visit, the game starts at level 1; after a refused tap,
		// activeLevel keeps its earlier value.
		if (!btnPressed) {

			GameConstants.activeLevel = 1;
		}

		Application.LoadLevel ("GamePlay");
	}

	public	void toVehicleSelection()
	{
		btnSound.Play ();
		Application.LoadLevel ("VehicleSelection");
	}

	public void toMainMenu(){
		btnSound.Play ();
	
		Application.LoadLevel ("MainMenu");
	}

	/// <summary>
	/// Returns true when the level is playable, not when it is locked. With 4 unlocked, level 5
	/// shows the locked panel and returns false, while level 4 enables the select button and
	/// returns true.
	/// </summary>
	public	bool checkIfLocked(int leveltoCheck){
		if (leveltoCheck > PlayerPrefs.GetInt (GameConstants.unlockedLevels, 1)) {
			toggleLockPanel (true);
			selectBtn.SetActive (false);
			return false;
		} else {
			selectBtn.SetActive (true);
			return true;
		}
	}

	public void selectLevel(int num){
		btnSound.Play ();
		btnPressed = true;
		if (checkIfLocked (num)) {
			GameConstants.activeLevel = num;
		}
	}
	//---------- Store Buttons -------------//


	public void onSuccess(Product product)
	{
		Debug.Log("onSuccess: " + product.name);
		// Each product writes its unlocks to PlayerPrefs. An unlocked count of 60 puts every lock
		// index below it, so all locks hide as long as there are no more than 60.
		switch(product.id)
		{
		case "android.test.purchased":
			PlayerPrefs.SetInt (GameConstants.unlockedLevels, 60);
			PlayerPrefs.Save ();
			checkLevelsAreLocked ();
			toggleStorePanel (false);
			toggleLockPanel (false);
			Analytics.LogEvent ("InAppPurchase", "testPurchased", 1);
			break;
		case "tas.cgt.removeads":
			PlayerPrefs.SetInt (GameConstants.removeAds, 1);
			PlayerPrefs.Save ();
			TsAdsManager.HideAdmob ();
			Debug.Log ("removeAd Complete: ");
			Analytics.LogEvent ("InAppPurchase", "removeAds", 1);
			break;
		case "tas.cgt.unlockselection":
			PlayerPrefs.SetInt (GameConstants.car1, 1);
			PlayerPrefs.SetInt (GameConstants.car2, 1);
			PlayerPrefs.SetInt (GameConstants.car3, 1);
			PlayerPrefs.SetInt (GameConstants.car4, 1);
			PlayerPrefs.SetInt (GameConstants.car5, 1);
			PlayerPrefs.SetInt (GameConstants.car6, 1);
			PlayerPrefs.Save ();
			checkLevelsAreLocked ();
			toggleStorePanel (false);
			toggleLockPanel (false);
			Debug.Log ("unlock Slection Complete: ");
			Analytics.LogEvent ("InAppPurchase", "UnlockSelection", 1);
			break;
		case "tas.cgt.unlocklevels":
			PlayerPrefs.SetInt (GameConstants.unlockedLevels, 60);
			PlayerPrefs.Save ();

			checkLevelsAreLocked ();
			toggleStorePanel (false);
			toggleLockPanel (false);
			Debug.Log ("unlock levels Complete: ");
			Analytics.LogEvent ("InAppPurchase", "unlockLevels", 1);
			break;
		case "tas.cgt.unlockall":
			PlayerPrefs.SetInt (GameConstants.removeAds, 1);
			PlayerPrefs.SetInt (GameConstants.car1, 1);
			PlayerPrefs.SetInt (GameConstants.car2, 1);
			PlayerPrefs.SetInt (GameConstants.car3, 1);
			PlayerPrefs.SetInt (GameConstants.car4, 1);	
			PlayerPrefs.SetInt (GameConstants.car5, 1);	
			PlayerPrefs.SetInt (GameConstants.car6, 1);
			PlayerPrefs.SetInt (GameConstants.unlockedLevels, 60);

			checkLevelsAreLocked ();
			toggleStorePanel (false);
			toggleLockPanel (false);
			PlayerPrefs.Save ();
			TsAdsManager.HideAdmob ();
			Debug.Log ("unlock ALll Complete: ");
			Analytics.LogEvent ("InAppPurchase", "unlockAll", 1);
			break;
		// Any product id not listed is treated as an ad removal.
		default:
			PlayerPrefs.SetInt (GameConstants.removeAds, 1);
			PlayerPrefs.Save ();
			Debug.Log ("default removeAds");
			break;
		}
	}
}
