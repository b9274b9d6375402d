/*
 * Global shared state. The mutable static ints and bools carry session values between scenes, such
 * as the active level, character, car, camera, control-button states and objective flags. The
 * strings are PlayerPrefs key names plus ad ids, package names and store links built from them.
 * None of the statics persist, so they reset to these initial values on every launch, and lasting
 * data lives in PlayerPrefs under the keys named here.
 */
using UnityEngine;



public static class GameConstants {
	
	public static int activeLevel = 1;
	public static int activeCharacter = 1;
	public static int parkingCount = 0;
	public static int activeCar = 1;
	public static int activeCam = 1;
	public static int rateUsCount = 0;
	public static int privacyCount = 0;
	public static int toggleAdCheck = 1;

	/// <summary>
	/// These strings are the actual stored key names. Changing one means data saved under the old
	/// name is no longer read.
	/// </summary>
	public static string unlockedLevels = "unlockedLevels";
	public static string rateUs = "rateUs";
	public static string removeAds = "removeAds";
	public static string startCheck = "startCheck";
	public static string privacy = "privacy";
	/// <summary>
	/// car1 to car6 are the unlock flags for character indexes 2 to 7 in CharacterSelection, where
	/// 1 means unlocked.
	/// </summary>
	public static string car1 = "car1";
	public static string car2 = "car2";
	public static string car3 = "car3";
	public static string car4 = "car4";
	public static string car5 = "car5";
	public static string car6 = "car6";
	public static string currency = "currency";
	public static string tutorial = "tutorial";
	
	public static string AdmobRewardedVideoID = "YOUR_ADMOB_ANDROID_REWARDED_VIDEO_ID";
	public static string AdmobIOSRewardedVideoID = "YOUR_ADMOB_IOS_REWARDED_VIDEO_ID";
	public static string UnityAndroidAdID = "YOUR_UNITY_ANDROID_GAME_ID";
	public static string UnityIOSAdID = "YOUR_UNITY_IOS_GAME_ID";

	public static string packageName = "com.exampledev.parking.game.driving.academy.challenge";
	public static string marketingPackageName = "com.examplepub.driving.academy.parking.simulator";

	public static string moreAppsLink = "https://play.google.com/store/apps/developer?id=Sample+Game+Works";
	/// <summary>
	/// Built once during static initialization from the package names above. Assigning packageName
	/// or marketingPackageName later does not update these links.
	/// </summary>
	public static string rateUsLink = "https://play.google.com/store/apps/details?id=" + packageName;
	public static string marketingLink = "https://play.google.com/store/apps/details?id=" + marketingPackageName;

	public static bool isLevelComplete = false;
	public static bool isLevelFail = false;


	public static string shouldMusicPlay = "shouldMusicPlay";

	/// <summary>
	/// Control-button state shared between scripts, with drive on and park and reverse off at
	/// launch.
	/// </summary>
	public static bool parkBtnPressed = false;
	public static bool driveBtnPressed = true;
	public static bool reverseBtnPressed = false;

	public static bool firstObjectiveCleared = false;
	public static bool secondObjectiveCleared = false;
}
