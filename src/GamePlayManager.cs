/*
 * Drives one gameplay scene from start to result. Start resets the shared GameConstants level
 * flags and sets up ads, and Update watches those flags for a fail or a win. After a one-second
 * Invoke, either GameOver or LevelComplete shows its panel, shows an ad and freezes the game by
 * setting Time.timeScale to 0. LevelComplete moves GameConstants.activeLevel on through nextLevel,
 * which also raises the unlocked-level count saved in PlayerPrefs. Every scene-loading button sets
 * timeScale back to 1 first, because timeScale is global and would otherwise stay frozen into the
 * loaded scene.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;

public class GamePlayManager : MonoBehaviour {
	public 	GameObject	player;
	public	GameObject	arrow;
	public	GameObject 	mainCam;
	public	GameObject	mainCanvas;
	public	GameObject	garbageCam;
	public	GameObject	dumpScene;
	public	GameObject	dumpSceneTrash;
	public	GameObject	pausePanel;
	public	GameObject	levelFailPanel;
	public	GameObject	levelCompletePanel;
	public	GameObject confirmPanel;
	public	GameObject rateUsPanel;
	public	GameObject unlockPanel;
	public 	LevelManager lm;
	public	Text rewardText;
	public	GameObject nextBtn;
	public	GameObject pickGarbageBtn;
	public	GameObject changeControlsBtn;
	public	Sprite steeringBtn;
	public	Sprite ButtonBtn;
	public	GameObject timeImg;
	public	GameObject traffic;
	public	AudioSource BtnSound;
	public 	AudioSource explosion;
	public 	AudioSource deathSound;

	/// <summary>
	/// Shared by the fail and complete checks in Update, so whichever flag is seen first schedules
	/// its panel and the other is ignored for the rest of the scene.
	/// </summary>
	private	bool oneTimeCheck;
	private bool twoTimeCheck;
	/// <summary>
	/// Guards GameOver and LevelComplete so the ad, analytics call and nextLevel run once per scene
	/// even if both are invoked.
	/// </summary>
	private bool adCheck;
	private bool steeringCheck = true;
	// Use this for initialization
	void Start () {
		
		// These static flags carry over between scene loads, so each play of the scene clears them
		// before Update reads them.
		GameConstants.isLevelComplete = false;
		GameConstants.isLevelFail = false;
		GameConstants.firstObjectiveCleared = false;
		GameConstants.secondObjectiveCleared = false;

		// On level 8 the next button is hidden from the start.
		if (GameConstants.activeLevel == 8) {
			nextBtn.SetActive (false);
		} 
			
		Time.timeScale =  1;			// bring game to normal speed	
		Advertisement.Initialize ("YOUR_UNITY_ADS_GAME_ID");


		Analytics.LogScreen ("GamePlay");
		Analytics.LogLevelStart (GameConstants.activeLevel);
		// Runs the method named test 0.6 seconds later, looked up by name through Invoke.
		Invoke ("test", 0.6f);
	}

	void Awake(){
		// Awake runs before Start, so the object tagged Music is removed before gameplay begins.
		Destroy (GameObject.FindGameObjectWithTag ("Music"));
	}

	public void changeControls(){
		if (steeringCheck) {
			steeringCheck = false;
			changeControlsBtn.GetComponent<Image> ().sprite = ButtonBtn;
		} else {
			steeringCheck = true;
			changeControlsBtn.GetComponent<Image> ().sprite = steeringBtn;
		}
	}
	// Update is called once per frame
	void Update () {
		// The one-second delay lets the crash or finish play out before the panel appears; Invoke
		// runs on scaled time, so it fires while timeScale is still 1.
		if (GameConstants.isLevelFail && !oneTimeCheck) {
			Invoke ("GameOver", 1f);
			oneTimeCheck = true;

		}

		if (GameConstants.isLevelComplete && !oneTimeCheck) {
			Invoke ("LevelComplete", 1f);
			oneTimeCheck = true;

		}


	}

	public void ShowRewardedAd()
	{
		BtnSound.Play ();
		if (Advertisement.IsReady("rewardedVideo"))
		{
			var options = new ShowOptions { resultCallback = HandleShowResult };
			Advertisement.Show("rewardedVideo", options);
		}
		else {
			rewardText.text = "No Reward At the Moment";
		}
	}

	/// <summary>
	/// Only a finished ad grants the reward: the level is advanced as if completed and level
	/// selection is loaded, while skipped or failed ads only change the text.
	/// </summary>
	void HandleShowResult (ShowResult result)
	{
		switch (result) {
		case ShowResult.Finished:
			Debug.Log ("The ad was successfully shown.");
			Analytics.LogEvent ("GamePlay","RewardedVideo",GameConstants.activeLevel);
			nextLevel ();
			gotoLevelSelection ();
			break;
		case ShowResult.Skipped:
			Debug.Log ("The ad was skipped before reaching the end.");
			rewardText.text = "No Reward At the Moment Or No Internet!";
			break;
		case ShowResult.Failed:
			Debug.LogError ("The ad failed to be shown.");
			rewardText.text = "No Reward At the Moment Or No Internet!";
			break;
		}
	}
		

	public void pauseGame(){
		BtnSound.Play ();
		Time.timeScale = 0;
		pausePanel.SetActive (true);
	}

	public void resumeGame(){
		BtnSound.Play ();
		Time.timeScale = 1;			// bring game to normal speed	
		pausePanel.SetActive (false);
	}

	public void toMainMenuWithAd(){
		BtnSound.Play ();
		// Shows the current interstitial and asks for the next one before leaving.
		TsAdsManager.ShowAdmobInterstitial ();
		TsAdsManager.InitializeAdmobInterstitial ();
		Time.timeScale = 1;
		Application.LoadLevel ("MainMenu");
	}

	public void restartGameWithAd(){
		BtnSound.Play ();
		Time.timeScale = 1;
		TsAdsManager.ShowAdmobInterstitial ();
		Application.LoadLevel ("GamePlay");
	}

	public void toMainMenu(){
		BtnSound.Play ();
		Time.timeScale = 1;
		Application.LoadLevel ("MainMenu");
	}

	public void restartGame(){
		BtnSound.Play ();
		Time.timeScale = 1;
		// LevelComplete has already advanced activeLevel through nextLevel, so a restart after a
		// win steps back one: finishing level 5 leaves activeLevel 6, and this reloads level 5.
		if (GameConstants.isLevelComplete) {
			GameConstants.activeLevel -= 1;
		}
		Application.LoadLevel ("GamePlay");
	}

	public void nextLevel(){
			
		Debug.Log ("activeLevel: " + GameConstants.activeLevel + " prefLevel: " + PlayerPrefs.GetInt (GameConstants.unlockedLevels, 0));

		// Finishing level 4 also unlocks car1 in PlayerPrefs and shows the unlock panel.
		if (GameConstants.activeLevel == 4) {
			toggleUnlockPanel (true);
			PlayerPrefs.SetInt (GameConstants.car1, 1);
			PlayerPrefs.Save ();
		}
		
		// The saved count only grows when the furthest level is finished: activeLevel 3 with 3
		// saved becomes 4 and saves 4, while replaying level 2 with 5 saved only moves activeLevel
		// to 3. A missing key counts as 0.
		if (GameConstants.activeLevel >= PlayerPrefs.GetInt (GameConstants.unlockedLevels, 0)) {
			GameConstants.activeLevel += 1;
			int temp = GameConstants.activeLevel;
			Debug.Log ("temp: " + temp);
			PlayerPrefs.SetInt (GameConstants.unlockedLevels, temp);
			PlayerPrefs.Save ();
		} else {
			GameConstants.activeLevel += 1;
		}

	}

	public void gotoLevelSelection(){
		BtnSound.Play ();
		Application.LoadLevel ("LevelSelection");
	}

	public void toggleRatePanel(bool val){
		if (val) {
			// rateUsCount counts wins across scenes: from 0 it goes 1, 2, 3, and the next call
			// shows the panel, unless the player already rated, and resets it to 0.
			if (GameConstants.rateUsCount == 3) {

				if (PlayerPrefs.GetInt (GameConstants.rateUs) != 1) {
					rateUsPanel.SetActive (true);
				} 

				GameConstants.rateUsCount = 0;
			} else {
				GameConstants.rateUsCount += 1;
			}
		} else {
			rateUsPanel.SetActive (false);
		}
	}

	public void toggleConfirmPanel(bool val){
		if (val) {
			levelFailPanel.SetActive (false);
			confirmPanel.SetActive (true);
		} else {
			confirmPanel.SetActive (false);
			levelFailPanel.SetActive (true);
		}
	}
		
	public void toggleUnlockPanel(bool val){
		if (val) {
			unlockPanel.SetActive (true);
		} else {
			unlockPanel.SetActive (false);
		}
	}



	public void GameOver(){
		if (!adCheck) {

			adCheck = true;
			// toggleAdCheck alternates the ad between results: 1 shows Chartboost and sets 2, any
			// other value shows a Unity ad and sets 1.
			if (GameConstants.toggleAdCheck == 1) {
				TsAdsManager.ShowChartboost ();
				GameConstants.toggleAdCheck = 2;
			} else {
				TsAdsManager.ShowUnityAd ();
				GameConstants.toggleAdCheck = 1;
			}
			

			Analytics.LogLevelFail (GameConstants.activeLevel);
			levelFailPanel.SetActive (true);
			Time.timeScale = 0;
			Debug.Log ("Game Over");
		}
	}



	public	void RateUs()
	{
		BtnSound.Play ();
		Application.OpenURL (GameConstants.rateUsLink);
		// Stored 1 stops toggleRatePanel from showing the panel again.
		PlayerPrefs.SetInt (GameConstants.rateUs, 1);
		PlayerPrefs.Save ();
		toggleRatePanel (false);
	}

	public void LevelComplete(){
		if (!adCheck) {
			
			// Same alternation as GameOver, but the other branch shows an AdMob interstitial and
			// requests the next one.
			if (GameConstants.toggleAdCheck == 1) {
				TsAdsManager.ShowChartboost ();
				GameConstants.toggleAdCheck = 2;
			} else {
				TsAdsManager.ShowAdmobInterstitial ();
				TsAdsManager.InitializeAdmobInterstitial ();
				GameConstants.toggleAdCheck = 1;
			}

			Analytics.LogLevelComplete (GameConstants.activeLevel);
			levelCompletePanel.SetActive (true);
			// Set here so restartGame sees a completed level and undoes the increment that
			// nextLevel makes on the next line.
			GameConstants.isLevelComplete = true;
			nextLevel ();
			toggleRatePanel (true);

			Debug.Log ("Level Complete");
			Time.timeScale = 0;
			adCheck = true;
		}
	}

}
