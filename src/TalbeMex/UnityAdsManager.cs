/*
 * Keeps one persistent Unity Ads manager and starts the Ads SDK in the first Awake with the
 * configured app id and test flag. It shows video ads by zone id. Show reports whether an ad was
 * started, and the two wrappers pick the non-rewarded or the rewarded zone.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;


namespace TalbeMex
{
    public class UnityAdsManager : MonoBehaviour
    {
        private static UnityAdsManager _instance;
        public string _appId_ios, _appId_aos;
        public bool _testMode;

        public static UnityAdsManager instance
        {
            get
            {
                return _instance;
            }
        }



        /// <summary>
        /// Returns _appId_aos on every platform; _appId_ios is not read here. It needs instance to
        /// be set, so it works only after Awake.
        /// </summary>
        public static string GetAppID()
        {
            return instance._appId_aos;
        }

        void Awake()
        {
            if (_instance == null)
            {
                _instance = this;
                DontDestroyOnLoad(gameObject);

                // Only the first instance, the one that survives, starts the SDK.
                init();
            }
            else
            {
                Destroy(gameObject);
            }
        }

        void init()
        {
            if (Advertisement.isSupported)
            {
                Advertisement.Initialize(GetAppID(), _testMode);
            }
            else
            {
                Debug.Log("[UnityAdsManager - init] Platform not supported");
            }
        }

        // Use this for initialization
        void Start()
        {
        }

        /// <summary>
        /// Returns false when the platform is not supported or the zone is not ready, and true once
        /// Advertisement.Show has been called. The ad's result arrives later through
        /// resultCallback, and the options stay null when no callback is given.
        /// </summary>
        public static bool Show(string name, System.Action<ShowResult> resultCallback = null)
        {
            if (Advertisement.isSupported == false)
            {
                return false;
            }

            ShowOptions options = null;
            if (resultCallback != null)
            {
                options = new ShowOptions();
                options.resultCallback += resultCallback;
            }

           

            if (Advertisement.IsReady(name))
            {
                Advertisement.Show(name, options);
            }
            else
            {
                Debug.Log(string.Format("[UnityAdsManager - Show] ZoneId({0})is not ready.", name));
                return false;
            }
            return true;

        }

        private static readonly string defaultZoneId = "defaultZone";
        private static readonly string rewardedVideoZoneId = "rewardedVideoZone";

        // 넌보상 비디오
        public static bool ShowNonRewardVideo(System.Action<ShowResult> resultCallback = null)
        {
            return Show(defaultZoneId, resultCallback);
        }

        // 보상 비디오
        public static bool ShowRewardVideo(System.Action<ShowResult> resultCallback = null)
        {
            return Show(rewardedVideoZoneId, resultCallback);
        }
    }
}
