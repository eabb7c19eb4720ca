// Stand-in for Unity Ads (UnityEngine.Advertisements), an ad service that is not rebuilt here: it
// plays no video. A zone is ready once Initialize has been given a non-empty app ID, and Show reports
// the video as finished.
using System;

namespace UnityEngine.Advertisements
{
    public enum ShowResult
    {
        Failed,
        Skipped,
        Finished
    }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback;
    }

    public static class Advertisement
    {
        private static string _appId = string.Empty;

        public static bool isSupported
        {
            get
            {
                return true;
            }
        }

        public static void Initialize(string appId, bool testMode)
        {
            _appId = appId;
            Debug.Log("[Advertisement] Initialize appId: " + appId + ", testMode: " + testMode);
        }

        public static bool IsReady(string zoneId)
        {
            return !string.IsNullOrEmpty(_appId);
        }

        public static void Show(string zoneId, ShowOptions options)
        {
            Debug.Log("[Advertisement] Playing video of zone " + zoneId);
            if (options != null && options.resultCallback != null)
            {
                options.resultCallback(ShowResult.Finished);
            }
        }
    }
}
