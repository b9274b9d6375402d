/*
 * Thin static wrapper over GameAnalytics. init starts the SDK, and custom events become design
 * events whose parts are joined with colons. Level start, completion and failure are sent as
 * progression events under "GamePlay" and "Level" with the level number as the last part.
 */
using UnityEngine;
using GameAnalyticsSDK;

public static class Analytics {

    public static void init()
    {
        GameAnalytics.Initialize();
    }

    public static void LogScreen(string screenName)
    {
        GameAnalytics.NewDesignEvent("screenName:" + screenName);
    }


    public static void LogEvent (string eventCategory, string eventName, float value)
	{
        // The float is added with its default string conversion, so CharacterSelection's call on
        // level 3 sends "GamePlay:RewardedVideo:UnlockCharacter:3".
        GameAnalytics.NewDesignEvent(eventCategory + ":" + eventName + ":" + value);
	}

    public static void LogLevelStart(int levelNo)
    {
        GameAnalytics.NewProgressionEvent(GAProgressionStatus.Start, "GamePlay", "Level", levelNo);
    }

    public static void LogLevelComplete(int levelNo)
    {
        GameAnalytics.NewProgressionEvent(GAProgressionStatus.Complete, "GamePlay", "Level", levelNo);
    }

    public static void LogLevelFail(int levelNo)
    {
        GameAnalytics.NewProgressionEvent(GAProgressionStatus.Fail, "GamePlay", "Level", levelNo);
    }

}
