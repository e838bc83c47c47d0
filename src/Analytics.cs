/*
 * Forwards game events to the GameAnalytics SDK. Screens and named events become colon-joined
 * design events. Level start, complete and fail become progression events under GamePlay and
 * Level, carrying the level number.
 */
using UnityEngine;
using GameAnalyticsSDK;


 public static class Analytics
{


    public static void LogScreen(string screenName)
    {
        GameAnalytics.NewDesignEvent("screenName:" + screenName);
    }
    public static void LogEvent(string eventCategory, string eventName, float value)
    {
        // Example: LogEvent("GamePlay", "Hit", 3) sends "GamePlay:Hit:3".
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
