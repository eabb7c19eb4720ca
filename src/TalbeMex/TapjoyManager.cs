/*
 * Connects the game to the Tapjoy SDK. It keeps one persistent instance, listens to SDK events
 * while enabled, and after a successful connect creates and preloads a placement for each
 * configured name. ShowPlacement shows a preloaded placement, or requests it again with one-shot
 * handlers that hide the loading overlay. Closing the offerwall starts a currency round trip: the
 * balance is fetched, all of it is spent, and the remembered amount is added to the player's coins
 * only when the spend succeeds.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace TalbeMex
{
    public class TapjoyManager : MonoBehaviour
    {
        /// <summary>
        /// This object is activated in Awake and OnEnable and deactivated in OnDisable.
        /// </summary>
        public GameObject _tapjoyComponentObject; // drag and drop the component
        /// <summary>
        /// Init_Placements fills this map by placement name, and ShowPlacement reads from it. If a
        /// name appears twice in _placementNames, the later placement replaces the earlier one.
        /// </summary>
        public Dictionary<string, TapjoyUnity.TJPlacement> placements = new Dictionary<string, TapjoyUnity.TJPlacement>();
        public string[] _placementNames;
        /// <summary>
        /// Holds the balance read in HandleGetCurrencyBalanceResponse until the spend result
        /// arrives. It is reset to 0 when the spend succeeds or fails.
        /// </summary>
        public int _currencyAmount = 0;

        /// <summary>
        /// Set by the first Awake; the instance getter returns null before that.
        /// </summary>
        private static TapjoyManager _instance = null;
        public static TapjoyManager instance
        {
            get
            {
                return _instance;
            }
        }


        void Awake()
        {
            // The first instance survives scene loads. Any later one destroys its own GameObject,
            // so only one manager stays alive.
            if (_instance == null)
            {
                _instance = this;
                DontDestroyOnLoad(gameObject);
            }
            else
            {
                Destroy(gameObject);
            }

            // ensure the component object is active
            if (_tapjoyComponentObject != null)
            {
                _tapjoyComponentObject.SetActive(true);
            }
        }

        void OnEnable()
        {
            // ensure the component object is active
            if (_tapjoyComponentObject != null)
            {
                _tapjoyComponentObject.SetActive(true);
            }

            // Handlers are removed in OnDisable, so they are added back on every enable.
            Init_Delegates();
        }

        /// <summary>
        /// Removes each handler that Init_Delegates added. Without this, a disable/enable cycle
        /// would subscribe every handler twice.
        /// </summary>
        void OnDisable()
        {
            if (_tapjoyComponentObject != null)
            {
                _tapjoyComponentObject.SetActive(false);
            }

            Debug.Log("[TapjoyManager] : Disabling and removing Tapjoy Delegates");

            TapjoyUnity.Tapjoy.OnConnectSuccess -= HandleConnectSuccess;
            TapjoyUnity.Tapjoy.OnConnectFailure -= HandleConnectFailure;
            TapjoyUnity.Tapjoy.OnViewWillOpen -= HandleViewWillOpen;
            TapjoyUnity.Tapjoy.OnViewDidOpen -= HandleViewDidOpen;
            TapjoyUnity.Tapjoy.OnViewWillClose -= HandleViewWillClose;
            TapjoyUnity.Tapjoy.OnViewDidClose -= HandleViewDidClose;
            TapjoyUnity.Tapjoy.OnOffersResponse -= HandleShowOffers;
            TapjoyUnity.Tapjoy.OnOffersResponseFailure -= HandleShowOffersFailure;
            TapjoyUnity.TJPlacement.OnRequestSuccess -= HandlePlacementRequestSuccess;
            TapjoyUnity.TJPlacement.OnRequestFailure -= HandlePlacementRequestFailure;
            TapjoyUnity.TJPlacement.OnContentReady -= HandlePlacementContentReady;
            TapjoyUnity.TJPlacement.OnContentShow -= HandlePlacementContentShow;
            TapjoyUnity.TJPlacement.OnContentDismiss -= HandlePlacementContentDismiss;
            TapjoyUnity.TJPlacement.OnPurchaseRequest -= HandleOnPurchaseRequest;
            TapjoyUnity.TJPlacement.OnRewardRequest -= HandleOnRewardRequest;
            TapjoyUnity.Tapjoy.OnAwardCurrencyResponse -= HandleAwardCurrencyResponse;
            TapjoyUnity.Tapjoy.OnAwardCurrencyResponseFailure -= HandleAwardCurrencyResponseFailure;
            TapjoyUnity.Tapjoy.OnSpendCurrencyResponse -= HandleSpendCurrencyResponse;
            TapjoyUnity.Tapjoy.OnSpendCurrencyResponseFailure -= HandleSpendCurrencyResponseFailure;
            TapjoyUnity.Tapjoy.OnGetCurrencyBalanceResponse -= HandleGetCurrencyBalanceResponse;
            TapjoyUnity.Tapjoy.OnGetCurrencyBalanceResponseFailure -= HandleGetCurrencyBalanceResponseFailure;
            TapjoyUnity.Tapjoy.OnEarnedCurrency -= HandleEarnedCurrency;
            TapjoyUnity.Tapjoy.OnVideoStart -= HandleVideoStart;
            TapjoyUnity.Tapjoy.OnVideoError -= HandleVideoError;
            TapjoyUnity.Tapjoy.OnVideoComplete -= HandleVideoComplete;
        }

        private void Init_Delegates()
        {
            TapjoyUnity.Tapjoy.OnConnectSuccess += HandleConnectSuccess;
            TapjoyUnity.Tapjoy.OnConnectFailure += HandleConnectFailure;
            TapjoyUnity.Tapjoy.OnViewWillOpen += HandleViewWillOpen;
            TapjoyUnity.Tapjoy.OnViewDidOpen += HandleViewDidOpen;
            TapjoyUnity.Tapjoy.OnViewWillClose += HandleViewWillClose;
            TapjoyUnity.Tapjoy.OnViewDidClose += HandleViewDidClose;
            TapjoyUnity.Tapjoy.OnOffersResponse += HandleShowOffers;
            TapjoyUnity.Tapjoy.OnOffersResponseFailure += HandleShowOffersFailure;
            TapjoyUnity.TJPlacement.OnRequestSuccess += HandlePlacementRequestSuccess;
            TapjoyUnity.TJPlacement.OnRequestFailure += HandlePlacementRequestFailure;
            TapjoyUnity.TJPlacement.OnContentReady += HandlePlacementContentReady;
            TapjoyUnity.TJPlacement.OnContentShow += HandlePlacementContentShow;
            TapjoyUnity.TJPlacement.OnContentDismiss += HandlePlacementContentDismiss;
            TapjoyUnity.TJPlacement.OnPurchaseRequest += HandleOnPurchaseRequest;
            TapjoyUnity.TJPlacement.OnRewardRequest += HandleOnRewardRequest;
            TapjoyUnity.Tapjoy.OnAwardCurrencyResponse += HandleAwardCurrencyResponse;
            TapjoyUnity.Tapjoy.OnAwardCurrencyResponseFailure += HandleAwardCurrencyResponseFailure;
            TapjoyUnity.Tapjoy.OnSpendCurrencyResponse += HandleSpendCurrencyResponse;
            TapjoyUnity.Tapjoy.OnSpendCurrencyResponseFailure += HandleSpendCurrencyResponseFailure;
            TapjoyUnity.Tapjoy.OnGetCurrencyBalanceResponse += HandleGetCurrencyBalanceResponse;
            TapjoyUnity.Tapjoy.OnGetCurrencyBalanceResponseFailure += HandleGetCurrencyBalanceResponseFailure;
            TapjoyUnity.Tapjoy.OnEarnedCurrency += HandleEarnedCurrency;
            TapjoyUnity.Tapjoy.OnVideoStart += HandleVideoStart;
            TapjoyUnity.Tapjoy.OnVideoError += HandleVideoError;
            TapjoyUnity.Tapjoy.OnVideoComplete += HandleVideoComplete;
        }

        /// <summary>
        /// Runs after a successful connect and waits half a second before creating any placement. A
        /// name for which CreatePlacement returns null is never stored, so ShowPlacement later
        /// ignores that name.
        /// </summary>
        IEnumerator Init_Placements()
        {
            yield return new WaitForSeconds(0.5f);

            foreach (var name in _placementNames)
            {
                TapjoyUnity.TJPlacement p = TapjoyUnity.TJPlacement.CreatePlacement(name);
                if (p != null)
                {
                    placements[name] = p;
                    // Content is requested at once so the placement may already be ready when
                    // ShowPlacement is called.
                    p.RequestContent();
                }
            }
        }

        public void HandleConnectSuccess()
        {
            Debug.Log("[TapjoyManager] : Handle Connect Success");
            StartCoroutine(Init_Placements());
        }

        public void HandleConnectFailure()
        {
            Debug.Log("[TapjoyManager] : Handle Connect Failure");
        }

        public void HandleViewWillOpen(int viewType)
        {
            Debug.Log("[TapjoyManager] : HandleViewWillOpen, viewType: " + viewType);
        }

        public void HandleViewDidOpen(int viewType)
        {
            Debug.Log("[TapjoyManager] : HandleViewDidOpen, viewType: " + viewType);
        }

        public void HandleViewWillClose(int viewType)
        {
            Debug.Log("[TapjoyManager] : HandleViewWillClose, viewType: " + viewType);
        }

        public void HandleViewDidClose(int viewType)
        {
            Debug.Log("[TapjoyManager] : HandleViewDidClose, viewType: " + viewType);

            //오퍼월(view 1)인경우
            if (viewType == 1)
            {
                // Closing this view starts the balance check, which leads to the spend and the
                // coin credit.
                GetCurrencyBalance();
            }
        }

        public void HandleShowOffers()
        {
            Debug.Log("[TapjoyManager] : HandleShowOffers");
        }

        public void HandleShowOffersFailure(string error)
        {
            Debug.Log("[TapjoyManager] : HandleShowOffersFailure: " + error);
        }

        public void HandlePlacementRequestSuccess(TapjoyUnity.TJPlacement placement)
        {
            if (placement.IsContentAvailable())
            {
                Debug.Log("[TapjoyManager] : Content available for " + placement.GetName());
            }
            else
            {
                Debug.Log("[TapjoyManager] : No content available for " + placement.GetName());
            }
        }

        public void HandlePlacementRequestFailure(TapjoyUnity.TJPlacement placement, string error)
        {
            Debug.Log("[TapjoyManager] : HandlePlacementRequestFailure");
            Debug.Log("[TapjoyManager] : Request for " + placement.GetName() + " has failed because: " + error);
        }

        public void HandlePlacementContentReady(TapjoyUnity.TJPlacement placement)
        {
            Debug.Log("[TapjoyManager] : HandlePlacementContentReady");
            if (placement.IsContentAvailable())
            {
            }
            else
            {
                Debug.Log("[TapjoyManager] : no content");
            }
        }

        public void HandlePlacementContentShow(TapjoyUnity.TJPlacement placement)
        {
            Debug.Log("[TapjoyManager] : HandlePlacementContentShow");
        }

        public void HandlePlacementContentDismiss(TapjoyUnity.TJPlacement placement)
        {
            Debug.Log("[TapjoyManager] : HandlePlacementContentDismiss");
        }

        void HandleOnPurchaseRequest(TapjoyUnity.TJPlacement placement, TapjoyUnity.TJActionRequest request, string productId)
        {
            Debug.Log("[TapjoyManager] : HandleOnPurchaseRequest");
            // Marks the purchase request as completed with no other handling, so the SDK is not
            // left waiting.
            request.Completed();
        }

        void HandleOnRewardRequest(TapjoyUnity.TJPlacement placement, TapjoyUnity.TJActionRequest request, string itemId, int quantity)
        {
            Debug.Log("[TapjoyManager] : HandleOnRewardRequest");
            // Marks the reward request as completed; itemId and quantity are received but not
            // applied here.
            request.Completed();
        }

        public void HandleAwardCurrencyResponse(string currencyName, int balance)
        {
            Debug.Log("[TapjoyManager] : HandleAwardCurrencySucceeded: currencyName: " + currencyName + ", balance: " + balance);
            Preloader.HidePreloader();
        }

        public void HandleAwardCurrencyResponseFailure(string error)
        {
            Debug.Log("[TapjoyManager] : HandleAwardCurrencyResponseFailure: " + error);
        }

        public void HandleGetCurrencyBalanceResponse(string currencyName, int balance)
        {
            Debug.Log("[TapjoyManager] : HandleGetCurrencyBalanceResponse: currencyName: " + currencyName + ", balance: " + balance);
            // Example: a balance of 50 sets _currencyAmount to 50 and spends 50, and
            // HandleSpendCurrencyResponse later adds 50 coins. A balance of 0 or less spends
            // nothing and leaves _currencyAmount at 0.
            _currencyAmount = 0;
            if (balance > 0)
            {
                _currencyAmount = balance;
                TapjoyUnity.Tapjoy.SpendCurrency(balance);
            }
            else
            {
                // Any exception from hiding the overlay is ignored so the zero-balance popup logic
                // below still runs.
                try
                {
                    Preloader.HidePreloader();
                }
                catch (Exception)
                {


                }

                // A PlayerPrefs counter limits the zero-reward popup: it is shown only while the
                // stored value is below 3.
                int zeroRewardCount = PlayerPrefs.GetInt("TapjoyZeroReward", 0);
                if(zeroRewardCount < 3)
                {
                    // The lambda captures the variable itself, so it stores the value after the
                    // increment below. For example, a stored 0 becomes 1 when the popup calls the
                    // callback. If the callback never runs, the stored count does not grow.
                    CallbackDelegate onCallback = (value) =>
                    {
                        PlayerPrefs.SetInt("TapjoyZeroReward", zeroRewardCount);
                    };
                    zeroRewardCount++;

                    PopupManager.Instance.ActivePopup("Error_4", onCallback, null, null);
                }



            }
        }

        public void HandleGetCurrencyBalanceResponseFailure(string error)
        {
            Debug.Log("[TapjoyManager] : HandleGetCurrencyBalanceResponseFailure: " + error);

            try
            {
                Preloader.HidePreloader();
            }
            catch (Exception)
            {


            }

            // The overlay is hidden first, so a failed balance query does not leave the loading
            // overlay behind this popup.
            PopupManager.Instance.GetCurrencyFail();

        }

        public void HandleSpendCurrencyResponse(string currencyName, int balance)
        {
            Debug.Log("[TapjoyManager] : HandleSpendCurrencyResponse: currencyName: " + currencyName + ", balance: " + balance);
            
            try
            {
                Preloader.HidePreloader();
            }
            catch (Exception)
            {

            }

            // Adds the amount remembered from the balance response, not the balance argument
            // received here.
            DataManager.Instance._coin += _currencyAmount;

            PopupManager.Instance.GetOfferwallReward(_currencyAmount);

            // Cleared so that a later spend response with no new balance query adds nothing.
            _currencyAmount = 0;
        }

        public void HandleSpendCurrencyResponseFailure(string error)
        {
            Debug.Log("[TapjoyManager] : HandleSpendCurrencyResponseFailure: " + error);

            try
            {
                Preloader.HidePreloader();
            }
            catch (Exception)
            {


            }

            // The pending amount is dropped and no coins are granted.
            _currencyAmount = 0;
        }

        public void HandleEarnedCurrency(string currencyName, int amount)
        {
            Debug.Log("[TapjoyManager] : HandleEarnedCurrency: currencyName: " + currencyName + ", amount: " + amount);

            try
            {
                Preloader.HidePreloader();
            }
            catch (Exception)
            {


            }
        }

        public void HandleVideoStart()
        {
            Debug.Log("[TapjoyManager] : HandleVideoStarted");
        }

        public void HandleVideoError(string status)
        {
            Debug.Log("[TapjoyManager] : HandleVideoError, status: " + status);
        }

        public void HandleVideoComplete()
        {
            Debug.Log("[TapjoyManager] : HandleVideoComplete");
        }



        public static void ShowOffers()
        {
            TapjoyUnity.Tapjoy.ShowOffers();
        }

        public static void GetCurrencyBalance()
        {
            // The overlay is shown first; each balance response handler and the failure handler
            // hide it again.
            Preloader.ShowPreloader(string.Empty, string.Empty);

            TapjoyUnity.Tapjoy.GetCurrencyBalance();
        }

        public static void ShowPlacement(string name)
        {

            // An unknown name returns without showing anything. This includes names whose
            // placement was never created, because the connect has not succeeded yet or
            // CreatePlacement returned null.
            if (!instance.placements.ContainsKey(name))
            {
                return;
            }

            TapjoyUnity.TJPlacement placement = instance.placements[name];

            if (placement.IsContentReady() && placement.IsContentAvailable())
            {
                // Declared as null first so the lambda can refer to itself and unsubscribe after
                // one call. It does not check the placement name, so the first dismiss of any
                // placement removes it and hides the overlay.
                TapjoyUnity.TJPlacement.OnContentDismissHandler contentDismiss = null;
                contentDismiss = (TapjoyUnity.TJPlacement pp) =>
                {
                    TapjoyUnity.TJPlacement.OnContentDismiss -= contentDismiss;
                    try
                    {
                        Preloader.HidePreloader();
                    }
                    catch (Exception) { }
                };

                TapjoyUnity.TJPlacement.OnContentDismiss += contentDismiss;

                placement.ShowContent();
            }
            else
            {
                retryRequestAndShow(placement);
            }
        }

        /// <summary>
        /// Adds one-shot handlers for this placement, shows the loading overlay, then shows the
        /// content at once if it is ready or requests it again. The handlers compare names because
        /// the TJPlacement events are static and fire for every placement. If the request fails,
        /// all handlers are removed and the overlay is hidden. If the request succeeds with no
        /// content, the same happens. If it succeeds with content, contentReady shows the content
        /// and adds contentDismiss, which hides the overlay when the ad closes.
        /// </summary>
        private static void retryRequestAndShow(TapjoyUnity.TJPlacement placement)
        {
            // All four handlers are declared before any is assigned so that each lambda can
            // unsubscribe the others.
            TapjoyUnity.TJPlacement.OnRequestSuccessHandler requestSuccess = null;
            TapjoyUnity.TJPlacement.OnRequestFailureHandler requestFailure = null;
            TapjoyUnity.TJPlacement.OnContentReadyHandler contentReady = null;
            TapjoyUnity.TJPlacement.OnContentDismissHandler contentDismiss = null;
            
            requestSuccess = (TapjoyUnity.TJPlacement p) => {
                if (p.GetName() != placement.GetName())
                {
                    return;
                }
                TapjoyUnity.TJPlacement.OnRequestSuccess -= requestSuccess;
                TapjoyUnity.TJPlacement.OnRequestFailure -= requestFailure;

                //for placements with no available content (no callback other than requestSuccess)
                if (!p.IsContentAvailable())
                {
                    // No ready event will follow, so contentReady is removed here and the overlay
                    // is hidden now.
                    TapjoyUnity.TJPlacement.OnContentReady -= contentReady;
                    try
                    {
                        Preloader.HidePreloader();
                    }
                    catch (Exception) { }
                }
            };
            
            requestFailure = (TapjoyUnity.TJPlacement p, string error) => {
                if (p.GetName() != placement.GetName())
                {
                    return;
                }
                TapjoyUnity.TJPlacement.OnRequestSuccess -= requestSuccess;
                TapjoyUnity.TJPlacement.OnRequestFailure -= requestFailure;
                TapjoyUnity.TJPlacement.OnContentReady -= contentReady;

                try
                {
                    Preloader.HidePreloader();
                }
                catch (Exception) { }
            };
            
            contentReady  = (TapjoyUnity.TJPlacement p) => {
                if (p.GetName() != placement.GetName())
                {
                    return;
                }
                TapjoyUnity.TJPlacement.OnContentReady -= contentReady;
                // contentDismiss is added only once this placement's content is ready, so the
                // overlay is hidden when the ad closes.
                TapjoyUnity.TJPlacement.OnContentDismiss += contentDismiss;

                if (p.IsContentAvailable())
                {
                    p.ShowContent();
                }
                else
                {
                    try
                    {
                        Preloader.HidePreloader();
                    }
                    catch (Exception) { }
                }
            };
            
            contentDismiss = (TapjoyUnity.TJPlacement p) => {
                TapjoyUnity.TJPlacement.OnContentDismiss -= contentDismiss;
                try
                {
                    Preloader.HidePreloader();
                }
                catch (Exception) { }
            };
            
            // Assign TapJoy callback
            TapjoyUnity.TJPlacement.OnRequestSuccess += requestSuccess;
            TapjoyUnity.TJPlacement.OnRequestFailure += requestFailure;
            TapjoyUnity.TJPlacement.OnContentReady += contentReady;
            
            Preloader.ShowPreloader("Loading...", "Loading Ads...");

            if (placement.IsContentReady() && placement.IsContentAvailable())
            {
                placement.ShowContent();
            }
            else
            {
                // Requesting again leads to the request and ready events that the handlers above
                // wait for.
                placement.RequestContent();
            }
        }
    }
}
