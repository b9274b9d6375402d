/*
 * Runs one car-parking level: Start resets the shared GameConstants flags, and each frame Update
 * mirrors them into the gear buttons and rear camera, then watches for failure or completion. The
 * button handlers only flip GameConstants flags, and updateGUI turns those flags into visible UI.
 * When a level is done, LevelComplete either finishes it through LevelComplete2 or, on two-stage
 * levels, moves the goal to a second parking point and re-arms the checks. LevelComplete2 shows
 * ads, unlocks cars at set levels, advances activeLevel through nextLevel and freezes time, and
 * restartGame relies on that advance.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GamePlay : MonoBehaviour
{
    /// <summary>
    /// Scene objects wired in the Inspector. TopCam and MainCam are swapped by changeCam, and the
    /// panels are shown or hidden by the handlers below.
    /// </summary>
    public GameObject player, largePlayer, MainCam, TopCam , mainCanvas , rateUsPanel, pausePanel, levelFailPanel, levelCompletePanel, confirmPanel, loadingPanel, unlockPanel, tutorialPanel;

    public DialogScript ds;

    public Button pauseBtn;

    /// <summary>
    /// Each gear has a normal and a pressed object, and updateGUI keeps exactly one of each pair
    /// active. raceBtn and brakeBtn also have their Image raycast toggled so a hidden button cannot
    /// take touches.
    /// </summary>
    public GameObject reverseBtn, parkBtn, driveBtn, reverseBtnPressed, parkBtnPressed, driveBtnPressed, raceBtn, brakeBtn;

    public GameObject backCam, backCam2;

    public GameObject firstObj, secondObj;

    public GameObject brakeLights, brakeLights2;

    public GameObject nextBtn;

    /// <summary>
    /// Located with FindObjectOfType in Start and used for the delayed request and the
    /// rewarded-video show call.
    /// </summary>
    RewardedVideo rewardBasedVideoAd;

    public Text rewardText;

    /// <summary>
    /// Latches once Update has fired LevelFail or LevelComplete, so they are not called again every
    /// frame. Only the first-stage branch of a two-stage level clears it.
    /// </summary>
    bool stopUpdate; 

    public GameObject changeControlsBtn;
    public Sprite steeringBtn, ButtonBtn;

    bool oneTimeCheck;
    bool twoTimeCheck;

    /// <summary>
    /// Starts true, so the changeControls call in Start switches the car to steering-wheel control.
    /// </summary>
    bool steeringCheck = true;

    /// <summary>
    /// activeCar 1 drives the brakeLights renderer, and any other value drives brakeLights2. Only
    /// the MeshRenderer is toggled, so the light objects stay active.
    /// </summary>
    public void toggleBrakeLights(bool val)
    {
        if (val)
        {
            if(GameConstants.activeCar == 1)
            {
                brakeLights.GetComponent<MeshRenderer>().enabled = true;
            }
            else
            {
                brakeLights2.GetComponent<MeshRenderer>().enabled = true;
            }
        }
        else
        {
            if (GameConstants.activeCar == 1)
            {
                brakeLights.GetComponent<MeshRenderer>().enabled = false;
            }
            else
            {
                brakeLights2.GetComponent<MeshRenderer>().enabled = false;
            }
        }
    }

	// Use this for initialization
	void Start () {

        GameConstants.parkingCount = 0;
        GameConstants.activeCam = 1;

        GameConstants.isLevelFail = false;
        GameConstants.isLevelComplete = false;
        GameConstants.parkBtnPressed = false;

        GameConstants.firstObjectiveCleared = false;
        GameConstants.secondObjectiveCleared = false;

        GameConstants.parkBtnPressed = false;
        GameConstants.driveBtnPressed = true;
        GameConstants.reverseBtnPressed = false;


        // LevelFail, LevelComplete2 and pauseGame leave timeScale at 0, and a reload does not
        // reset it, so it is restored here.
        Time.timeScale = 1;

        if(GameConstants.activeLevel == 25)
        {
            nextBtn.SetActive(false);
        }

        // Once hideTutorial has stored 1 under the tutorial key, the panel stays hidden on every
        // later load.
        if(PlayerPrefs.GetInt(GameConstants.tutorial, 0) == 1)
        {
            tutorialPanel.SetActive(false);
        }


        rewardBasedVideoAd = FindObjectOfType<RewardedVideo>();

        // The request is delayed one second, so rewardBasedVideoAd must still exist when the
        // Invoke fires.
        Invoke("RequestRewardedVideo", 1);

        changeControls();


        Advertisement.Initialize(GameConstants.UnityAndroidAdID);

        Analytics.LogScreen("GamePlay");
        Analytics.LogLevelStart(GameConstants.activeLevel);

        Screen.orientation = ScreenOrientation.LandscapeLeft;
    }


    public void hideTutorial()
    {
        PlayerPrefs.SetInt(GameConstants.tutorial, 1);
        PlayerPrefs.Save();

        tutorialPanel.SetActive(false);
    }

    /// <summary>
    /// Alternates on each call, writing steeringWheelControl on the player's RCCCarControllerV2.
    /// The button then shows the sprite of the other mode, so it shows ButtonBtn while steering is
    /// on.
    /// </summary>
    public void changeControls()
    {
        if (steeringCheck)
        {
            player.GetComponent<RCCCarControllerV2>().steeringWheelControl = true;
            steeringCheck = false;
            changeControlsBtn.GetComponent<Image>().sprite = ButtonBtn;
        }
        else
        {
            player.GetComponent<RCCCarControllerV2>().steeringWheelControl = false;
            steeringCheck = true;
            changeControlsBtn.GetComponent<Image>().sprite = steeringBtn;
        }
    }


    /// <summary>
    /// Swaps between the fail panel and the confirm panel, so exactly one of the two is visible
    /// after either call.
    /// </summary>
    public void toggleConfirmPanel(bool val)
    {
        if (val)
        {
            levelFailPanel.SetActive(false);
            confirmPanel.SetActive(true);
        }
        else
        {
            confirmPanel.SetActive(false);
            levelFailPanel.SetActive(true);
        }
    }

    public void toggleUnlockPanel(bool val)
    {
        if (val)
        {
            unlockPanel.SetActive(true);
        }
        else
        {
            unlockPanel.SetActive(false);
        }
    }

    void OnApplicationQuit()
    {
        logGameTime();
    }

    /// <summary>
    /// Time.time is scaled game time since start, so time spent at timeScale 0 (paused, failed,
    /// completed) is not counted. Only the highest bucket is logged: for example 250 s gives 4.17
    /// minutes, which logs GreaterThanFour. A value of 0 logs nothing.
    /// </summary>
    public void logGameTime()
    {
        float minutes = Time.time / 60f;

        print("min: " + minutes);

        if (minutes > 5)
        {
            Analytics.LogEvent("GamePlay", "MinutesPlayed:GreaterThanFive", minutes);
        }
        else if (minutes > 4)
        {
            Analytics.LogEvent("GamePlay", "MinutesPlayed:GreaterThanFour", minutes);
        }
        else if (minutes > 3)
        {
            Analytics.LogEvent("GamePlay", "MinutesPlayed:GreaterThanThree", minutes);
        }
        else if (minutes > 2)
        {
            Analytics.LogEvent("GamePlay", "MinutesPlayed:GreaterThanTwo", minutes);
        }
        else if (minutes > 1)
        {
            Analytics.LogEvent("GamePlay", "MinutesPlayed:GreaterThanOne", minutes);
        }
        else if (minutes > 0)
        {
            Analytics.LogEvent("GamePlay", "MinutesPlayed:GreaterThanZero", minutes);
        }
    }

    /// <summary>
    /// Called through Invoke by name from Start, so renaming it silently breaks the request.
    /// </summary>
    void RequestRewardedVideo()
    {
        rewardBasedVideoAd.RequestRewardBasedVideo();
    }

    public void showAdmobRewardedVideo()
    {
        rewardBasedVideoAd.showAdmobRewardedVideo();
    }

    /// <summary>
    /// Uses the Unity Ads placement "rewardedVideo". When no ad is ready, the player only sees a
    /// message and HandleShowResult is not called.
    /// </summary>
    public void ShowRewardedAd()
    {
        if (Advertisement.IsReady("rewardedVideo"))
        {
            var options = new ShowOptions { resultCallback = HandleShowResult };
            Advertisement.Show("rewardedVideo", options);
        }
        else
        {
            rewardText.text = "No Reward At the Moment";
        }
    }

    /// <summary>
    /// Only a fully watched ad grants the reward, which skips the current level. Skipped and failed
    /// results just set the message.
    /// </summary>
    private void HandleShowResult(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:
                Debug.Log("The ad was successfully shown.");

                Analytics.LogEvent("RewardedVideo", "UnitySkipLevel", GameConstants.activeLevel);

                // nextLevel advances activeLevel, and may raise the saved unlocked count, before
                // gotoNextLevel leaves for the level selection scene.
                nextLevel();
                gotoNextLevel();
                break;
            case ShowResult.Skipped:
                Debug.Log("The ad was skipped before reaching the end.");
                rewardText.text = "No Reward At the Moment Or No Internet!";
                break;
            case ShowResult.Failed:
                Debug.LogError("The ad failed to be shown.");
                rewardText.text = "No Reward At the Moment Or No Internet!";
                break;
        }
    }

    /// <summary>
    /// activeCam cycles 1 → 2 → 3, and a value of 3 is folded back to 1 first. Case 1 switches to
    /// the top camera and leaves activeCam at 2. Case 2 returns to the orbit camera and leaves 3.
    /// So 1 and 3 both mean the orbit camera is current.
    /// </summary>
    public void changeCam()
    { 
        if (GameConstants.activeCam == 3)
        {
            GameConstants.activeCam = 1;
        }
        switch (GameConstants.activeCam)
        {
            case 1:
                MainCam.GetComponent<RCCCameraOrbit>().enabled = false;

                MainCam.SetActive(false);
                TopCam.SetActive(true);
                backCam.SetActive(false);

                GameConstants.activeCam++;
                break;
            case 2:
                MainCam.GetComponent<RCCCameraOrbit>().enabled = true;
                MainCam.SetActive(true);
                TopCam.SetActive(false);
                backCam.SetActive(false);
                GameConstants.activeCam++;
                break;
            default:
                break;
        }
    }

    // Update is called once per frame
    void Update () {

        // Runs every frame, even after stopUpdate latches, so the buttons keep tracking the flags
        // while a result panel is up.
        updateGUI();

        if (!stopUpdate)
        {
            // The fail and complete checks are separate ifs, and each one sets stopUpdate before
            // calling its handler.
            if (GameConstants.isLevelFail)
            {
                stopUpdate = true;
                LevelFail();
            }
            // Completion needs both the level's own completion flag and a park press. parkingBtn
            // only records the press while isLevelComplete is already true.
            if (GameConstants.isLevelComplete && GameConstants.parkBtnPressed)
            {
                stopUpdate = true;
                LevelComplete();
            }
        }

        // To Pause on Back Button Pressed
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            pauseGame();
        }
    }

    /// <summary>
    /// The three blocks run in order, and the drive block runs last, so it decides raceBtn,
    /// brakeBtn and their raycasts. For example, after parkingBtn, drive and reverse are both
    /// false. The reverse block shows raceBtn, but the drive block then hides it and shows
    /// brakeBtn.
    /// </summary>
    public void updateGUI()
    {
        if (GameConstants.parkBtnPressed)
        {

            parkBtn.SetActive(false);
            parkBtnPressed.SetActive(true);

            driveBtn.SetActive(true);
            driveBtnPressed.SetActive(false);

        }
        else
        {

            parkBtn.SetActive(true);
            parkBtnPressed.SetActive(false);

        }

        if (GameConstants.reverseBtnPressed)
        {

            reverseBtn.SetActive(false);
            reverseBtnPressed.SetActive(true);
            raceBtn.SetActive(false);

            brakeBtn.SetActive(true);

            // The rear camera is only shown in reverse while the orbit camera (activeCam 1 or 3) is
            // current.
            if (GameConstants.activeCam != 2)
            {
                backCam.SetActive(true);
            }
            else
            {
                backCam.SetActive(false);
            }
            
            raceBtn.GetComponent<Image>().raycastTarget = false;
            brakeBtn.GetComponent<Image>().raycastTarget = true;
        }
        else
        {

            reverseBtn.SetActive(true);
            reverseBtnPressed.SetActive(false);
            raceBtn.SetActive(true);

            brakeBtn.SetActive(false);

            backCam.SetActive(false);
            raceBtn.GetComponent<Image>().raycastTarget = true;
            brakeBtn.GetComponent<Image>().raycastTarget = false;
        }

        if (GameConstants.driveBtnPressed)
        {

            driveBtn.SetActive(false);
            driveBtnPressed.SetActive(true);
            raceBtn.SetActive(true);

            brakeBtn.SetActive(false);

            // With drive selected the rear camera is forced off, overriding anything the reverse
            // block set this frame.
            backCam.SetActive(false);
            raceBtn.GetComponent<Image>().raycastTarget = true;
            brakeBtn.GetComponent<Image>().raycastTarget = false;

        }
        else
        {

            driveBtn.SetActive(true);
            driveBtnPressed.SetActive(false);
            raceBtn.SetActive(false);

            brakeBtn.SetActive(true);

            raceBtn.GetComponent<Image>().raycastTarget = false;
            brakeBtn.GetComponent<Image>().raycastTarget = true;

        }
    }
    
    /// <summary>
    /// Pressing park before the level flags completion clears the flag, so an early press never
    /// counts later. A valid press also drops drive, which the next updateGUI shows as brake only.
    /// </summary>
    public void parkingBtn()
    {
        if (GameConstants.isLevelComplete)
        {
            GameConstants.parkBtnPressed = true;
            GameConstants.driveBtnPressed = false;
        }
        else
        {
            GameConstants.parkBtnPressed = false;
        }
    }

    /// <summary>
    /// drivingBtn and reversingBtn always set the two flags to opposite values, so a press leaves
    /// exactly one of drive and reverse selected.
    /// </summary>
    public void drivingBtn()
    {
        if (GameConstants.driveBtnPressed)
        {
            GameConstants.driveBtnPressed = false;
            GameConstants.reverseBtnPressed = true;
        }
        else
        {
            GameConstants.driveBtnPressed = true;
            GameConstants.reverseBtnPressed = false;
        }
    }

    public void reversingBtn()
    {
        if (GameConstants.reverseBtnPressed)
        {
            GameConstants.reverseBtnPressed = false;
            GameConstants.driveBtnPressed = true;
        }
        else
        {
            GameConstants.reverseBtnPressed = true;
            GameConstants.driveBtnPressed = false;
        }
    }

    /// <summary>
    /// Also reached from the Escape key in Update. Freezing timeScale stops physics and Time.time
    /// until resumeGame sets it back to 1.
    /// </summary>
    public void pauseGame()
    {

        Time.timeScale = 0;
        pausePanel.SetActive(true);

    }

    public void resumeGame()
    {
        Time.timeScale = 1;
        pausePanel.SetActive(false);
    }

    /// <summary>
    /// Freezes time before showing the panel and the ad. Update's stopUpdate latch keeps this to
    /// one call per attempt.
    /// </summary>
    public void LevelFail()
    {
        Time.timeScale = 0;
        levelFailPanel.SetActive(true);

        TsAdsManager.ShowUnityAd();



        Analytics.LogLevelFail(GameConstants.activeLevel);
    }
    /// <summary>
    /// A plain instance field, so it is false again on every scene load. It keeps LevelComplete2 to
    /// one run per load and tells restartGame that activeLevel was already advanced.
    /// </summary>
    bool adCheck;

    public void LevelComplete2()
    {
        // The interstitial alternates on toggleAdCheck. At 1 the first ad call runs and the value
        // becomes 2. At any other value the second ad is shown and re-initialised, and the value
        // becomes 1.
        if (!adCheck)
        {
            if(GameConstants.toggleAdCheck == 1)
            {
                TsAdsManager.ShowChartboost();
                GameConstants.toggleAdCheck = 2;
            }
            else
            {
                TsAdsManager.ShowAdmobInterstitial();
                TsAdsManager.InitializeAdmobInterstitial();
                GameConstants.toggleAdCheck = 1;
            }
           

            // The unlock checks read activeLevel before nextLevel below increments it. Finishing
            // level 10, for example, stores 1 under car2 and shows the unlock panel.
            if (GameConstants.activeLevel == 5)
            {
                toggleUnlockPanel(true);
                PlayerPrefs.SetInt(GameConstants.car1, 1);
                PlayerPrefs.Save();
            }
            if (GameConstants.activeLevel == 10)
            {
                toggleUnlockPanel(true);
                PlayerPrefs.SetInt(GameConstants.car2, 1);
                PlayerPrefs.Save();
            }
            if (GameConstants.activeLevel == 15)
            {
                toggleUnlockPanel(true);
                PlayerPrefs.SetInt(GameConstants.car3, 1);
                PlayerPrefs.Save();
            }
            if (GameConstants.activeLevel == 20)
            {
                toggleUnlockPanel(true);
                PlayerPrefs.SetInt(GameConstants.car4, 1);
                PlayerPrefs.Save();
            }

            // Logged before the increment, so the analytics event carries the level just finished.
            Analytics.LogLevelComplete(GameConstants.activeLevel);

            levelCompletePanel.SetActive(true);
            // Advances activeLevel, so restartGame must step it back once adCheck is set.
            nextLevel();

            GameConstants.isLevelComplete = true;

            // Only shows the rate panel on some calls; see toggleRatePanel for the counter.
            toggleRatePanel(true);
            Debug.Log("Level Complete");
            Time.timeScale = 0;

            adCheck = true;
        }
    }

    /// <summary>
    /// Levels below 12, and levels 13, 17 and 20, finish at the first parking point. Levels 12,
    /// 14–16, 18, 19 and 21–25 need two parking points. Any level above 25 does nothing here.
    /// </summary>
    public void LevelComplete()
    {
        if(GameConstants.activeLevel < 12)
        {
            Time.timeScale = 0;
            LevelComplete2();
        }
        else if (GameConstants.activeLevel == 12)
        {
            if (GameConstants.firstObjectiveCleared)
            {
                LevelComplete2();
            }
            else
            {
                // First stage of a two-stage level: the goal moves to secondObj, and the flags
                // Update checks are cleared so the next park press can trigger completion again.
                GameConstants.firstObjectiveCleared = true;

                firstObj.SetActive(false);
                ds.showDialog("Now Goto the Second Parking Point");
                secondObj.SetActive(true);

                // parkingCount is reset to 0 here, as it is in Start, for the second parking
                // point.
                GameConstants.parkingCount = 0;
                GameConstants.parkBtnPressed = false;
                GameConstants.isLevelComplete = false;
                // Clearing the latch lets Update call LevelComplete again; the
                // firstObjectiveCleared flag set above then routes that call to LevelComplete2.
                stopUpdate = false;
                // Time is left running here, unlike the single-stage branches that freeze it
                // first.
                Time.timeScale = 1;
            }
        }
        else if (GameConstants.activeLevel == 13)
        {
            Time.timeScale = 0;
            LevelComplete2();
        }
        else if (GameConstants.activeLevel == 14)
        {
            if (GameConstants.firstObjectiveCleared)
            {
                LevelComplete2();
            }
            else
            {
                GameConstants.firstObjectiveCleared = true;

                firstObj.SetActive(false);
                ds.showDialog("Now Goto the Second Parking Point");
                secondObj.SetActive(true);

                GameConstants.parkingCount = 0;
                GameConstants.parkBtnPressed = false;
                GameConstants.isLevelComplete = false;
                stopUpdate = false;
                Time.timeScale = 1;
            }
        }else if (GameConstants.activeLevel == 15)
        {
            if (GameConstants.firstObjectiveCleared)
            {
                LevelComplete2();
            }
            else
            {
                GameConstants.firstObjectiveCleared = true;

                firstObj.SetActive(false);
                secondObj.SetActive(true);
                ds.showDialog("Now Goto the Second Parking Point");

                GameConstants.parkingCount = 0;
                GameConstants.parkBtnPressed = false;
                GameConstants.isLevelComplete = false;
                stopUpdate = false;
                Time.timeScale = 1;
            }
        }
        else if (GameConstants.activeLevel == 16)
        {
            if (GameConstants.firstObjectiveCleared)
            {
                LevelComplete2();
            }
            else
            {
                GameConstants.firstObjectiveCleared = true;

                firstObj.SetActive(false);
                secondObj.SetActive(true);
                ds.showDialog("Now Goto the Second Parking Point");

                GameConstants.parkingCount = 0;
                GameConstants.parkBtnPressed = false;
                GameConstants.isLevelComplete = false;
                stopUpdate = false;
                Time.timeScale = 1;
            }
        }
        else if (GameConstants.activeLevel == 17)
        {
            Time.timeScale = 0;
            LevelComplete2();
        }
        else if (GameConstants.activeLevel == 18)
        {
            if (GameConstants.firstObjectiveCleared)
            {
                LevelComplete2();
            }
            else
            {
                GameConstants.firstObjectiveCleared = true;

                firstObj.SetActive(false);
                secondObj.SetActive(true);
                ds.showDialog("Now Goto the Second Parking Point");

                GameConstants.parkingCount = 0;
                GameConstants.parkBtnPressed = false;
                GameConstants.isLevelComplete = false;
                stopUpdate = false;
                Time.timeScale = 1;
            }
        }
        else if (GameConstants.activeLevel == 19)
        {
            if (GameConstants.firstObjectiveCleared)
            {
                LevelComplete2();
            }
            else
            {
                GameConstants.firstObjectiveCleared = true;

                firstObj.SetActive(false);
                secondObj.SetActive(true);
                ds.showDialog("Now Goto the Second Parking Point");

                GameConstants.parkingCount = 0;
                GameConstants.parkBtnPressed = false;
                GameConstants.isLevelComplete = false;
                stopUpdate = false;
                Time.timeScale = 1;
            }
        }
        else if (GameConstants.activeLevel == 20)
        {
            Time.timeScale = 0;
            LevelComplete2();
        }
        else if (GameConstants.activeLevel == 21)
        {
            if (GameConstants.firstObjectiveCleared)
            {
                LevelComplete2();
            }
            else
            {
                GameConstants.firstObjectiveCleared = true;

                firstObj.SetActive(false);
                secondObj.SetActive(true);
                ds.showDialog("Now Goto the Second Parking Point");

                GameConstants.parkingCount = 0;
                GameConstants.parkBtnPressed = false;
                GameConstants.isLevelComplete = false;
                stopUpdate = false;
                Time.timeScale = 1;
            }
        }
        else if (GameConstants.activeLevel == 22)
        {
            if (GameConstants.firstObjectiveCleared)
            {
                LevelComplete2();
            }
            else
            {
                GameConstants.firstObjectiveCleared = true;

                firstObj.SetActive(false);
                secondObj.SetActive(true);
                ds.showDialog("Now Goto the Second Parking Point");

                GameConstants.parkingCount = 0;
                GameConstants.parkBtnPressed = false;
                GameConstants.isLevelComplete = false;
                stopUpdate = false;
                Time.timeScale = 1;
            }
        }
        else if (GameConstants.activeLevel == 23)
        {
            if (GameConstants.firstObjectiveCleared)
            {
                LevelComplete2();
            }
            else
            {
                GameConstants.firstObjectiveCleared = true;

                firstObj.SetActive(false);
                secondObj.SetActive(true);
                ds.showDialog("Now Goto the Second Parking Point");

                GameConstants.parkingCount = 0;
                GameConstants.parkBtnPressed = false;
                GameConstants.isLevelComplete = false;
                stopUpdate = false;
                Time.timeScale = 1;
            }
        }
        else if (GameConstants.activeLevel == 24)
        {
            if (GameConstants.firstObjectiveCleared)
            {
                LevelComplete2();
            }
            else
            {
                GameConstants.firstObjectiveCleared = true;

                firstObj.SetActive(false);
                secondObj.SetActive(true);
                ds.showDialog("Now Goto the Second Parking Point");

                GameConstants.parkingCount = 0;
                GameConstants.parkBtnPressed = false;
                GameConstants.isLevelComplete = false;
                stopUpdate = false;
                Time.timeScale = 1;
            }
        }
        else if (GameConstants.activeLevel == 25)
        {
            // Level 25 follows the same two-stage flow as levels 12, 14–16, 18, 19 and 21–24.
            if (GameConstants.firstObjectiveCleared)
            {
                LevelComplete2();
            }
            else
            {
                GameConstants.firstObjectiveCleared = true;

                firstObj.SetActive(false);
                secondObj.SetActive(true);
                ds.showDialog("Now Goto the Second Parking Point");

                GameConstants.parkingCount = 0;
                GameConstants.parkBtnPressed = false;
                GameConstants.isLevelComplete = false;
                stopUpdate = false;
                Time.timeScale = 1;
            }
        }
    }

    /// <summary>
    /// rateUsCount lives in GameConstants, so it carries across scene reloads. Starting from 0,
    /// three calls raise it to 3, and the fourth shows the panel (unless rated) and resets it to 0.
    /// So the panel appears at most every fourth completion.
    /// </summary>
    public void toggleRatePanel(bool val)
    {
        if (val)
        {
            if(GameConstants.rateUsCount == 3)
            {
                // GetInt returns 0 when the key is missing, so the panel can show until RateUs has
                // stored 1.
                if (PlayerPrefs.GetInt(GameConstants.rateUs) != 1)
                {
                    rateUsPanel.SetActive(true);
                }
               
                GameConstants.rateUsCount = 0;
            }
            else
            {
                GameConstants.rateUsCount++;
            }
        }
        else
        {
            rateUsPanel.SetActive(false);
        }
    }

    /// <summary>
    /// Storing 1 under rateUs stops toggleRatePanel from ever showing the panel again, while the
    /// counter keeps cycling.
    /// </summary>
    public void RateUs()
    {
        Application.OpenURL(GameConstants.rateUsLink);
        PlayerPrefs.SetInt(GameConstants.rateUs, 1);
        PlayerPrefs.Save();
        toggleRatePanel(false);

    }

    public void toMainMenu()
    {
        Application.LoadLevel("MainMenu");
    }

    /// <summary>
    /// When adCheck is set, LevelComplete2 has already advanced activeLevel, so it is stepped back
    /// once and the reload replays the level just played.
    /// </summary>
    public void restartGame()
    {
        if (adCheck)
        {
            GameConstants.activeLevel--;
        }

        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }

    public void toMainMenuWithAd()
    {
        TsAdsManager.ShowAdmobInterstitial();
        TsAdsManager.InitializeAdmobInterstitial();
        Application.LoadLevel("MainMenu");
    }

    /// <summary>
    /// Reloads the current scene after the interstitial, leaving activeLevel unchanged.
    /// </summary>
    public void restartGameWithAd()
    {
        TsAdsManager.ShowAdmobInterstitial();
        TsAdsManager.InitializeAdmobInterstitial();
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }

    /// <summary>
    /// The loading panel is activated just before LevelSelection is loaded by name.
    /// </summary>
    public void gotoNextLevel()
    {

        loadingPanel.SetActive(true);

        Application.LoadLevel("LevelSelection");
    }

    /// <summary>
    /// activeLevel always advances by one. The saved unlocked count is raised only when the level
    /// just played is at or beyond it. For example, with 7 unlocked, finishing level 7 stores 8,
    /// while replaying level 3 moves to 4 and leaves 7. A missing key counts as 0.
    /// </summary>
    public void nextLevel()
    {

        if (GameConstants.activeLevel >= PlayerPrefs.GetInt(GameConstants.unlockedLevels, 0))
        {
            GameConstants.activeLevel++;
            PlayerPrefs.SetInt(GameConstants.unlockedLevels, GameConstants.activeLevel);
            PlayerPrefs.Save();
        }
        else
        {
            GameConstants.activeLevel++;
        }
        
    }

}
