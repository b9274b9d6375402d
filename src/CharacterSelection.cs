/*
 * Drives a vehicle-selection screen. nextCar and prevCar move a 1-based currentCharacter through
 * the parallel characters and carSpecs arrays, show the matching pair, and read the car1..car6
 * PlayerPrefs flags to choose between the select button and the lock and unlock controls. A
 * finished rewarded Unity Ads video unlocks car1, and Sdkbox purchase callbacks in onSuccess write
 * unlock, ad-removal and level flags before closing the dialog panels. Start calls nextCar once,
 * so the screen opens on character 1 because the field starts at 0. toLevelSelection passes the
 * choice on through GameConstants.activeCharacter.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Advertisements;
using Sdkbox;

public class CharacterSelection : MonoBehaviour {

	public AudioSource btnSound;
	public GameObject loading;
	/// <summary>
	/// Element i of characters is paired with element i of carSpecs, because every loop below
	/// indexes both arrays with the same x, so carSpecs needs at least as many entries.
	/// </summary>
	public GameObject[] characters;
	public GameObject[] carSpecs;
	/// <summary>
	/// Shown when the current vehicle is locked. Each panel toggle hides it while the panel is open
	/// and shows it again on close, whatever the current vehicle's lock state.
	/// </summary>
	public GameObject lockImg;
	public GameObject dialog;
	public Text dialogTxt;
	public GameObject selectBtn;
	public GameObject unlockBtn;
	//completion
	public GameObject confirmationPanel;
	public GameObject completionPanel;
	public GameObject completionPanel2;
	//IAP
	public GameObject storePanel;
	public Text completionText;

	/// <summary>
	/// 1-based, so vehicle n is characters[n-1]. It is 0 only until Start's nextCar call. Value 1
	/// has no unlock flag, and values 2 to 7 read car1 to car6.
	/// </summary>
	public int currentCharacter = 0;
	public Text cash;
	public Text priceText;


	// Use this for initialization
	void Start () {
		nextCar();
		// Uses the Android Unity Ads game id from GameConstants, and this runs after nextCar has
		// already set up the first vehicle.
		Advertisement.Initialize(GameConstants.UnityAndroidAdID);

		Screen.orientation = ScreenOrientation.LandscapeLeft;
	}

	// Update is called once per frame
	void Update () {
		// Reads the currency key every frame so the balance stays current after changes made
		// anywhere else. A missing key shows 0.
		cash.text = PlayerPrefs.GetInt( GameConstants.currency, 0).ToString();
	}
	
	//Ads
	public void ShowRewardedAd()
	{
		btnSound.Play();
		// Only the "rewardedVideo" placement is used. When it is not ready, no ad is shown and
		// only the dialog text changes.
		if (Advertisement.IsReady("rewardedVideo"))
		{
			var options = new ShowOptions { resultCallback = HandleShowResult };
			Advertisement.Show("rewardedVideo", options);
		}
		else {
			dialogTxt.text = "No Reward At the Moment Or No Internet Available!";
		}
	}

	/// <summary>
	/// Applies the same unlock as a finished rewarded video, but with no ad and no analytics event.
	/// </summary>
	public void test()
	{
		PlayerPrefs.SetInt(GameConstants.car1, 1);
		PlayerPrefs.Save();
		lockImg.SetActive(false);
		confirmationPanel.SetActive(false);
		unlockBtn.SetActive(false);
		selectBtn.SetActive(true);
	}

	/// <summary>
	/// Callback given to Advertisement.Show. Only Finished grants the reward, while Skipped and
	/// Failed set the same message as the not-ready case.
	/// </summary>
	void HandleShowResult(ShowResult result)
	{
		switch (result)
		{
		case ShowResult.Finished:
			Debug.Log("The ad was successfully shown.");
			// GameConstants.activeLevel is sent as the event's float value.
			Analytics.LogEvent("GamePlay", "RewardedVideo:UnlockCharacter", GameConstants.activeLevel);
			// The reward always unlocks car1, the vehicle at character index 2, whichever vehicle
			// is on screen. The buttons swapped below are those of the current view.
			PlayerPrefs.SetInt(GameConstants.car1, 1);
			PlayerPrefs.Save();
			lockImg.SetActive(false);
			confirmationPanel.SetActive(false);
			unlockBtn.SetActive(false);
			selectBtn.SetActive(true);
			break;
		case ShowResult.Skipped:
			Debug.Log("The ad was skipped before reaching the end.");
			dialogTxt.text = "No Reward At the Moment Or No Internet Available!";
			break;
		case ShowResult.Failed:
			Debug.LogError("The ad failed to be shown.");
			dialogTxt.text = "No Reward At the Moment Or No Internet Available!";
			break;
		}
	}
	//Ads		End

	public void unlockCharacter()
	{
		// Character indexes 2 to 6 put a message in dialogTxt and open completionPanel. Index 7
		// opens completionPanel2 with its own text instead. Index 1 and any other value do
		// nothing.
		switch(currentCharacter)
		{
		case 2:
			setDialogMessage("Complete Level 5 to Unlock This Level! Would You Like To Unlock All Vehicles?");
			toggleCompletionPanel(true);
			break;
		case 3:
			setDialogMessage("Complete Level 10 to Unlock This Level! Would You Like To Unlock All Vehicles?");
			toggleCompletionPanel(true);
			break;
		case 4:
			setDialogMessage("Complete Level 15 to Unlock This Level! Would You Like To Unlock All Vehicles?");
			toggleCompletionPanel(true);
			break;
		case 5:
			setDialogMessage("Complete Level 20 to Unlock This Level! Would You Like To Unlock All Vehicles?");
			toggleCompletionPanel(true);
			break;
		case 6:
			setDialogMessage("Complete Level 5 to Unlock This Level! Would You Like To Unlock All Vehicles?");
			toggleCompletionPanel(true);
			break;
		case 7:
			toggleCompletionPanel2(true, "Complete Level 25 to Unlock this Vehicle! Would You Like to Unlock All Vehicles?");
			break;
		}
	}

	/// <summary>
	/// Opening a panel hides lockImg and closing it shows lockImg. The next three toggles follow
	/// the same pattern for their own panels.
	/// </summary>
	public void toggleConfirmationPanel(bool val)
	{
		if(val)
		{
			lockImg.SetActive(false);
			confirmationPanel.SetActive(true);
		}
		else
		{
			lockImg.SetActive(true);
			confirmationPanel.SetActive(false);
		}
	}
	//completion
	public void setDialogMessage(string msg)
	{
		dialogTxt.text = msg;
	}

	public void toggleCompletionPanel(bool val)
	{
		if(val)
		{
			lockImg.SetActive(false);
			completionPanel.SetActive(true);
		}
		else
		{
			lockImg.SetActive(true);
			completionPanel.SetActive(false);
		}
	}
	//IAP
	public void toggleStorePanel(bool val)
	{
		if(val)
		{
			lockImg.SetActive(false);
			storePanel.SetActive(true);
		}
		else
		{
			lockImg.SetActive(true);
			storePanel.SetActive(false);
		}
	}

	public void hideCompletionPanel2()
	{
		lockImg.SetActive(true);
		completionPanel2.SetActive(false);
	}
	/// <summary>
	/// The text is written only when the panel opens. Closing ignores str.
	/// </summary>
	public void toggleCompletionPanel2(bool val, string str)
	{
		if(val)
		{
			lockImg.SetActive(false);
			completionText.text = str;
			completionPanel2.SetActive(true);
		}
		else
		{
			lockImg.SetActive(true);
			completionPanel2.SetActive(false);
		}
	}

	public void toLevelSelection()
	{
		// Stored as the 1-based index, so the first vehicle is passed on as 1.
		GameConstants.activeCharacter = currentCharacter;

		btnSound.Play();
		// Loads the scene by name, so a scene called "LevelSelection" must be in the build.
		Application.LoadLevel("LevelSelection");
	}
	public void toMainMenu()
	{
		btnSound.Play();
		// Starts an interstitial load through TsAdsManager before the scene changes.
		TsAdsManager.InitializeAdmobInterstitial();
		Application.LoadLevel("MainMenu");
	}

	/// <summary>
	/// Advances to the next vehicle and rebuilds the view. Every case from 1 to 7 hides all
	/// characters and carSpecs, then shows entry currentCharacter-1 and sets the lock controls from
	/// that vehicle's flag.
	/// </summary>
	public void nextCar()
	{
		btnSound.Play();
		currentCharacter++;
		// Wraps past the end. With 7 characters, 7 becomes 8 and then resets to 1.
		if(currentCharacter > characters.Length)
		{
			currentCharacter = 1;
		}


		switch(currentCharacter)
		{
		// The first vehicle has no unlock flag and is always selectable.
		case 1:
			for(int x=0; x<characters.Length; x++)
			{
				characters[x].SetActive(false);
				carSpecs[x].SetActive(false);
			}
			characters[ currentCharacter-1 ].SetActive(true);
			carSpecs[ currentCharacter-1 ].SetActive(true);
			lockImg.SetActive(false);
			selectBtn.SetActive(true);
			unlockBtn.SetActive(false);
			priceText.gameObject.SetActive(false);
			break;
		case 2:
			for(int x=0; x<characters.Length; x++)
			{
				characters[x].SetActive(false);
				carSpecs[x].SetActive(false);
			}
			characters[ currentCharacter-1 ].SetActive(true);
			carSpecs[ currentCharacter-1 ].SetActive(true);
			// The flag key is one behind the character index, so character 2 reads car1. GetInt
			// without a default returns 0 for a missing key, and that leaves the vehicle locked.
			if( PlayerPrefs.GetInt(GameConstants.car1) == 1 )
			{
				lockImg.SetActive(false);
				selectBtn.SetActive(true);
				unlockBtn.SetActive(false);
				priceText.gameObject.SetActive(false);
			}
			else
			{
				lockImg.SetActive(true);
				selectBtn.SetActive(false);
				unlockBtn.SetActive(true);
			}
			break;
		case 3:
			for(int x=0; x<characters.Length; x++)
			{
				characters[x].SetActive(false);
				carSpecs[x].SetActive(false);
			}
			characters[ currentCharacter-1 ].SetActive(true);
			carSpecs[ currentCharacter-1 ].SetActive(true);
			if( PlayerPrefs.GetInt(GameConstants.car2) == 1 )
			{
				lockImg.SetActive(false);
				selectBtn.SetActive(true);
				unlockBtn.SetActive(false);
				priceText.gameObject.SetActive(false);
			}
			else
			{
				lockImg.SetActive(true);
				selectBtn.SetActive(false);
				unlockBtn.SetActive(true);
			}
			break;
		case 4:
			for(int x=0; x<characters.Length; x++)
			{
				characters[x].SetActive(false);
				carSpecs[x].SetActive(false);
			}
			characters[ currentCharacter-1 ].SetActive(true);
			carSpecs[ currentCharacter-1 ].SetActive(true);
			if( PlayerPrefs.GetInt(GameConstants.car3) == 1 )
			{
				lockImg.SetActive(false);
				selectBtn.SetActive(true);
				unlockBtn.SetActive(false);
				priceText.gameObject.SetActive(false);
			}
			else
			{
				lockImg.SetActive(true);
				selectBtn.SetActive(false);
				unlockBtn.SetActive(true);
			}
			break;
		case 5:
			for(int x=0; x<characters.Length; x++)
			{
				characters[x].SetActive(false);
				carSpecs[x].SetActive(false);
			}
			characters[ currentCharacter-1 ].SetActive(true);
			carSpecs[ currentCharacter-1 ].SetActive(true);
			if( PlayerPrefs.GetInt(GameConstants.car4) == 1 )
			{
				lockImg.SetActive(false);
				selectBtn.SetActive(true);
				unlockBtn.SetActive(false);
				priceText.gameObject.SetActive(false);
			}
			else
			{
				lockImg.SetActive(true);
				selectBtn.SetActive(false);
				unlockBtn.SetActive(true);
			}
			break;
		case 6:
			for(int x=0; x<characters.Length; x++)
			{
				characters[x].SetActive(false);
				carSpecs[x].SetActive(false);
			}
			characters[ currentCharacter-1 ].SetActive(true);
			carSpecs[ currentCharacter-1 ].SetActive(true);
			if( PlayerPrefs.GetInt(GameConstants.car5) == 1 )
			{
				lockImg.SetActive(false);
				selectBtn.SetActive(true);
				unlockBtn.SetActive(false);
				priceText.gameObject.SetActive(false);
			}
			else
			{
				lockImg.SetActive(true);
				selectBtn.SetActive(false);
				unlockBtn.SetActive(true);
			}
			break;
		case 7:
			for(int x=0; x<characters.Length; x++)
			{
				characters[x].SetActive(false);
				carSpecs[x].SetActive(false);
			}
			characters[ currentCharacter-1 ].SetActive(true);
			carSpecs[ currentCharacter-1 ].SetActive(true);
			if( PlayerPrefs.GetInt(GameConstants.car6) == 1 )
			{
				lockImg.SetActive(false);
				selectBtn.SetActive(true);
				unlockBtn.SetActive(false);
				priceText.gameObject.SetActive(false);
			}
			else
			{
				lockImg.SetActive(true);
				selectBtn.SetActive(false);
				unlockBtn.SetActive(true);
			}
			break;
		// Reached only for values above 7, which needs more than 7 entries in characters. It shows
		// characters[0], hides entries 1 and 2, and leaves carSpecs untouched.
		default:
			Debug.Log("next def");
			characters[0].SetActive(true);
			characters[1].SetActive(false);
			characters[2].SetActive(false);
			lockImg.SetActive(false);
			selectBtn.SetActive(true);
			unlockBtn.SetActive(false);
			break;
		}
	}
	/// <summary>
	/// Mirror of nextCar that moves backward. The case bodies match nextCar's, with the same
	/// index-to-flag mapping.
	/// </summary>
	public void prevCar()
	{
		btnSound.Play();
		currentCharacter--;
		// Wraps below the start. With 7 characters, 1 becomes 0 and then resets to 7, the last
		// vehicle.
		if(currentCharacter == 0)
		{
			currentCharacter = characters.Length;
		}

		switch(currentCharacter)
		{
		case 1:
			for(int x=0; x<characters.Length; x++)
			{
				characters[x].SetActive(false);
				carSpecs[x].SetActive(false);
			}
			characters[ currentCharacter-1 ].SetActive(true);
			carSpecs[ currentCharacter-1 ].SetActive(true);
			lockImg.SetActive(false);
			selectBtn.SetActive(true);
			unlockBtn.SetActive(false);
			priceText.gameObject.SetActive(false);
			break;
		case 2:
			for(int x=0; x<characters.Length; x++)
			{
				characters[x].SetActive(false);
				carSpecs[x].SetActive(false);
			}
			characters[ currentCharacter-1 ].SetActive(true);
			carSpecs[ currentCharacter-1 ].SetActive(true);
			if( PlayerPrefs.GetInt(GameConstants.car1) == 1 )
			{
				lockImg.SetActive(false);
				selectBtn.SetActive(true);
				unlockBtn.SetActive(false);
				priceText.gameObject.SetActive(false);
			}
			else
			{
				lockImg.SetActive(true);
				selectBtn.SetActive(false);
				unlockBtn.SetActive(true);
			}
			break;
		case 3:
			for(int x=0; x<characters.Length; x++)
			{
				characters[x].SetActive(false);
				carSpecs[x].SetActive(false);
			}
			characters[ currentCharacter-1 ].SetActive(true);
			carSpecs[ currentCharacter-1 ].SetActive(true);
			if( PlayerPrefs.GetInt(GameConstants.car2) == 1 )
			{
				lockImg.SetActive(false);
				selectBtn.SetActive(true);
				unlockBtn.SetActive(false);
				priceText.gameObject.SetActive(false);
			}
			else
			{
				lockImg.SetActive(true);
				selectBtn.SetActive(false);
				unlockBtn.SetActive(true);
			}
			break;
		case 4:
			for(int x=0; x<characters.Length; x++)
			{
				characters[x].SetActive(false);
				carSpecs[x].SetActive(false);
			}
			characters[ currentCharacter-1 ].SetActive(true);
			carSpecs[ currentCharacter-1 ].SetActive(true);
			if( PlayerPrefs.GetInt(GameConstants.car3) == 1 )
			{
				lockImg.SetActive(false);
				selectBtn.SetActive(true);
				unlockBtn.SetActive(false);
				priceText.gameObject.SetActive(false);
			}
			else
			{
				lockImg.SetActive(true);
				selectBtn.SetActive(false);
				unlockBtn.SetActive(true);
			}
			break;
		case 5:
			for(int x=0; x<characters.Length; x++)
			{
				characters[x].SetActive(false);
				carSpecs[x].SetActive(false);
			}
			characters[ currentCharacter-1 ].SetActive(true);
			carSpecs[ currentCharacter-1 ].SetActive(true);
			if( PlayerPrefs.GetInt(GameConstants.car4) == 1 )
			{
				lockImg.SetActive(false);
				selectBtn.SetActive(true);
				unlockBtn.SetActive(false);
				priceText.gameObject.SetActive(false);
			}
			else
			{
				lockImg.SetActive(true);
				selectBtn.SetActive(false);
				unlockBtn.SetActive(true);
			}
			break;
		case 6:
			for(int x=0; x<characters.Length; x++)
			{
				characters[x].SetActive(false);
				carSpecs[x].SetActive(false);
			}
			characters[ currentCharacter-1 ].SetActive(true);
			carSpecs[ currentCharacter-1 ].SetActive(true);
			if( PlayerPrefs.GetInt(GameConstants.car5) == 1 )
			{
				lockImg.SetActive(false);
				selectBtn.SetActive(true);
				unlockBtn.SetActive(false);
				priceText.gameObject.SetActive(false);
			}
			else
			{
				lockImg.SetActive(true);
				selectBtn.SetActive(false);
				unlockBtn.SetActive(true);
			}
			break;
		case 7:
			for(int x=0; x<characters.Length; x++)
			{
				characters[x].SetActive(false);
				carSpecs[x].SetActive(false);
			}
			characters[ currentCharacter-1 ].SetActive(true);
			carSpecs[ currentCharacter-1 ].SetActive(true);
			if( PlayerPrefs.GetInt(GameConstants.car6) == 1 )
			{
				lockImg.SetActive(false);
				selectBtn.SetActive(true);
				unlockBtn.SetActive(false);
				priceText.gameObject.SetActive(false);
			}
			else
			{
				lockImg.SetActive(true);
				selectBtn.SetActive(false);
				unlockBtn.SetActive(true);
			}
			break;
		default:
			Debug.Log("prev def");
			characters[0].SetActive(true);
			characters[1].SetActive(false);
			characters[2].SetActive(false);
			lockImg.SetActive(false);
			selectBtn.SetActive(true);
			unlockBtn.SetActive(false);
			break;
		}
	}

	//IAP
	public void onSuccess(Product product)
	{
		Debug.Log("onSuccess: " + product.name);
		switch(product.id)
		{
		// This product id grants the same things as the unlock-all case: ad removal, all six
		// vehicle flags and 60 unlocked levels.
		case "android.test.purchased":
			PlayerPrefs.SetInt(GameConstants.removeAds, 1);
			PlayerPrefs.SetInt(GameConstants.car1, 1);
			PlayerPrefs.SetInt(GameConstants.car2, 1);
			PlayerPrefs.SetInt(GameConstants.car3, 1);
			PlayerPrefs.SetInt(GameConstants.car4, 1);
			PlayerPrefs.SetInt(GameConstants.car5, 1);
			PlayerPrefs.SetInt(GameConstants.car6, 1);

			// Each toggle(false) call below also reactivates lockImg, so lockImg.SetActive(false)
			// has to come after them to leave the now-unlocked vehicle without the lock image.
			toggleConfirmationPanel(false);
			toggleCompletionPanel(false);
			hideCompletionPanel2();
			toggleStorePanel(false);
			unlockBtn.SetActive(false);
			selectBtn.SetActive(true);
			priceText.gameObject.SetActive(false);
			lockImg.SetActive(false);
			// Writes 60 as the unlocked-level count.
			PlayerPrefs.SetInt(GameConstants.unlockedLevels, 60);
			PlayerPrefs.Save();
			// Asks TsAdsManager to hide the Admob ad at once, since the removeAds flag alone does
			// not change what is already on screen.
			TsAdsManager.HideAdmob();
			Analytics.LogEvent("InAppPurchase", "testPurchased", 1);
			break;
		// Sets only ad removal. Vehicle flags and the current view's buttons stay as they were.
		case "tas.rcp.removeads":
			PlayerPrefs.SetInt(GameConstants.removeAds, 1);
			PlayerPrefs.Save();
			TsAdsManager.HideAdmob();
			toggleConfirmationPanel(false);
			toggleCompletionPanel(false);
			hideCompletionPanel2();
			toggleStorePanel(false);
			Debug.Log("removeAd Complete: ");
			Analytics.LogEvent("InAppPurchase", "removeAds", 1);
			break;
		// Sets all six vehicle flags and switches the current view to selectable. Ad and level
		// flags are unchanged.
		case "tas.rcp.unlockselection":
			PlayerPrefs.SetInt(GameConstants.car1, 1);
			PlayerPrefs.SetInt(GameConstants.car2, 1);
			PlayerPrefs.SetInt(GameConstants.car3, 1);
			PlayerPrefs.SetInt(GameConstants.car4, 1);
			PlayerPrefs.SetInt(GameConstants.car5, 1);
			PlayerPrefs.SetInt(GameConstants.car6, 1);
			PlayerPrefs.Save();
			toggleConfirmationPanel(false);
			toggleCompletionPanel(false);
			hideCompletionPanel2();
			toggleStorePanel(false);
			unlockBtn.SetActive(false);
			selectBtn.SetActive(true);
			priceText.gameObject.SetActive(false);
			lockImg.SetActive(false);
			Debug.Log("unlock Slection Complete: ");
			Analytics.LogEvent("InAppPurchase", "UnlockSelection", 1);
			break;
		// Changes only the unlocked-level count and closes the panels. Vehicle buttons are not
		// touched.
		case "tas.rcp.unlocklevels":
			PlayerPrefs.SetInt(GameConstants.unlockedLevels, 60);
			PlayerPrefs.Save();
			toggleConfirmationPanel(false);
			toggleCompletionPanel(false);
			hideCompletionPanel2();
			toggleStorePanel(false);
			Debug.Log("unlock levels Complete: ");
			Analytics.LogEvent("InAppPurchase", "unlockLevels", 1);
			break;
		case "tas.rcp.unlockall":
			PlayerPrefs.SetInt(GameConstants.removeAds, 1);
			PlayerPrefs.SetInt(GameConstants.car1, 1);
			PlayerPrefs.SetInt(GameConstants.car2, 1);
			PlayerPrefs.SetInt(GameConstants.car3, 1);
			PlayerPrefs.SetInt(GameConstants.car4, 1);
			PlayerPrefs.SetInt(GameConstants.car5, 1);
			PlayerPrefs.SetInt(GameConstants.car6, 1);

			toggleConfirmationPanel(false);
			toggleCompletionPanel(false);
			hideCompletionPanel2();
			toggleStorePanel(false);
			unlockBtn.SetActive(false);
			selectBtn.SetActive(true);
			priceText.gameObject.SetActive(false);
			PlayerPrefs.SetInt(GameConstants.unlockedLevels, 60);
			PlayerPrefs.Save();
			TsAdsManager.HideAdmob();
			// Placed after the panel toggles for the same reason as in the first case, because
			// those calls turn lockImg back on.
			lockImg.SetActive(false);
			Debug.Log("unlock ALll Complete: ");
			Analytics.LogEvent("InAppPurchase", "unlockAll", 1);
			break;
		// Any unrecognised product id falls through to this branch and still sets the ad-removal
		// flag.
		default:
			PlayerPrefs.SetInt(GameConstants.removeAds, 1);
			PlayerPrefs.Save();
			Debug.Log("default removeAds");
			break;
		}
	}
}
