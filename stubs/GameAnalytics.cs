// Stand-in for the GameAnalytics SDK (GameAnalyticsSDK): each event is logged as a line with all
// its fields. Nothing is sent anywhere.
using UnityEngine;

namespace GameAnalyticsSDK
{
    public enum GAProgressionStatus { Undefined, Start, Complete, Fail }

    public static class GameAnalytics
    {
        public static void NewDesignEvent(string eventName)
        {
            Debug.Log("GameAnalytics design event: " + eventName);
        }

        public static void NewProgressionEvent(GAProgressionStatus progressionStatus, string progression01, string progression02, int score)
        {
            Debug.Log("GameAnalytics progression event: " + progressionStatus + " " + progression01 + ":" + progression02 + " " + score);
        }
    }
}
