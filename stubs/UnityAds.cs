// Stand-in for Unity Ads (UnityEngine.Advertisements), an ad network: no ad is ever shown. No ad is
// ready unless the host's own call to MakeReady says so, with the result the ad is to report.
using System;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback { get; set; }
    }

    public static class Advertisement
    {
        public static bool isInitialized;
        static ShowResult? ready;

        /// <summary>The host's side: one ad becomes ready, and reports this result when shown.</summary>
        public static void MakeReady(ShowResult result) => ready = result;

        public static void Initialize(string gameId)
        {
            isInitialized = true;
            Debug.Log("Unity Ads initialized: " + gameId);
        }

        public static bool IsReady(string placementId) => ready != null;

        public static void Show(string placementId, ShowOptions options)
        {
            var result = ready ?? ShowResult.Failed;
            ready = null;
            Debug.Log("Unity Ads " + placementId + ": " + result);
            options.resultCallback(result);
        }

        internal static void Reset()
        {
            isInitialized = false;
            ready = null;
        }
    }
}
