// Stand-ins for the Unity Ads SDK and the Unity Analytics service (not the real ones): no network,
// nothing paid. An ad is ready once the SDK is initialized and always plays to its end.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback;
    }

    public static class Advertisement
    {
        static bool initialized;
        public static void Initialize(string gameId, bool testMode) => initialized = true;
        public static bool IsReady(string placementId) => initialized;

        public static void Show(string placementId, ShowOptions showOptions)
        {
            Debug.Log("[Unity Ads stand-in] " + placementId + " shown");
            showOptions.resultCallback?.Invoke(ShowResult.Finished);
        }
    }
}

namespace UnityEngine.Analytics
{
    public enum AnalyticsResult { Ok }

    public static class Analytics
    {
        public static AnalyticsResult CustomEvent(string customEventName, IDictionary<string, object> eventData)
        {
            Debug.Log("[Analytics stand-in] " + customEventName + " " + string.Join(", ", eventData.Select(p => p.Key + "=" + p.Value)));
            return AnalyticsResult.Ok;
        }
    }
}
