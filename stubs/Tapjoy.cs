// Stand-in for the Tapjoy SDK (TapjoyUnity), an offerwall and ad service that is not rebuilt here: it
// shows nothing. It keeps a currency balance and its placements' content, and answers through the
// same events as the SDK. Connect and EarnCurrency stand for what happens outside the game: the SDK
// connecting, and a player earning currency on the offerwall.
using System;
using UnityEngine;

namespace TapjoyUnity
{
    public static class Tapjoy
    {
        private const string CurrencyName = "Coins";
        private static bool _connected = false;
        private static int _balance = 0;

        public static event Action OnConnectSuccess;
        public static event Action OnConnectFailure;
        public static event Action<int> OnViewWillOpen;
        public static event Action<int> OnViewDidOpen;
        public static event Action<int> OnViewWillClose;
        public static event Action<int> OnViewDidClose;
        public static event Action OnOffersResponse;
        public static event Action<string> OnOffersResponseFailure;
        public static event Action<string, int> OnAwardCurrencyResponse;
        public static event Action<string> OnAwardCurrencyResponseFailure;
        public static event Action<string, int> OnSpendCurrencyResponse;
        public static event Action<string> OnSpendCurrencyResponseFailure;
        public static event Action<string, int> OnGetCurrencyBalanceResponse;
        public static event Action<string> OnGetCurrencyBalanceResponseFailure;
        public static event Action<string, int> OnEarnedCurrency;
        public static event Action OnVideoStart;
        public static event Action<string> OnVideoError;
        public static event Action OnVideoComplete;

        public static void Connect()
        {
            // Connecting succeeds at once and raises OnConnectSuccess in the same call. The SDK
            // connects asynchronously and can raise OnConnectFailure instead.
            _connected = true;
            if (OnConnectSuccess != null)
            {
                OnConnectSuccess();
            }
        }

        public static void EarnCurrency(int amount)
        {
            _balance += amount;
            if (OnEarnedCurrency != null)
            {
                OnEarnedCurrency(CurrencyName, amount);
            }
        }

        // Opens the offerwall (view type 1); the player closes it.
        public static void ShowOffers()
        {
            Debug.Log("[Tapjoy] Offerwall shown");
            Raise(OnViewWillOpen, 1);
            Raise(OnViewDidOpen, 1);
            Raise(OnViewWillClose, 1);
            Raise(OnViewDidClose, 1);
        }

        public static void GetCurrencyBalance()
        {
            // The answer comes synchronously from a local balance here, whereas the SDK fetches
            // the balance from Tapjoy's servers and raises the response later.
            if (!_connected)
            {
                Raise(OnGetCurrencyBalanceResponseFailure, "Tapjoy is not connected");
                return;
            }

            if (OnGetCurrencyBalanceResponse != null)
            {
                OnGetCurrencyBalanceResponse(CurrencyName, _balance);
            }
        }

        public static void SpendCurrency(int amount)
        {
            if (amount > _balance)
            {
                Raise(OnSpendCurrencyResponseFailure, "Balance too low");
                return;
            }

            _balance -= amount;
            if (OnSpendCurrencyResponse != null)
            {
                OnSpendCurrencyResponse(CurrencyName, _balance);
            }
        }

        private static void Raise<T>(Action<T> handler, T value)
        {
            if (handler != null)
            {
                handler(value);
            }
        }
    }

    public class TJPlacement
    {
        public delegate void OnRequestSuccessHandler(TJPlacement placement);
        public delegate void OnRequestFailureHandler(TJPlacement placement, string error);
        public delegate void OnContentReadyHandler(TJPlacement placement);
        public delegate void OnContentShowHandler(TJPlacement placement);
        public delegate void OnContentDismissHandler(TJPlacement placement);
        public delegate void OnPurchaseRequestHandler(TJPlacement placement, TJActionRequest request, string productId);
        public delegate void OnRewardRequestHandler(TJPlacement placement, TJActionRequest request, string itemId, int quantity);

        public static event OnRequestSuccessHandler OnRequestSuccess;
        public static event OnRequestFailureHandler OnRequestFailure;
        public static event OnContentReadyHandler OnContentReady;
        public static event OnContentShowHandler OnContentShow;
        public static event OnContentDismissHandler OnContentDismiss;
        public static event OnPurchaseRequestHandler OnPurchaseRequest;
        public static event OnRewardRequestHandler OnRewardRequest;

        private string _name;
        private bool _contentReady = false;

        private TJPlacement(string name)
        {
            _name = name;
        }

        public static TJPlacement CreatePlacement(string name)
        {
            if (string.IsNullOrEmpty(name))
            {
                return null;
            }
            return new TJPlacement(name);
        }

        public string GetName()
        {
            return _name;
        }

        public bool IsContentReady()
        {
            return _contentReady;
        }

        public bool IsContentAvailable()
        {
            return _contentReady;
        }

        public void RequestContent()
        {
            // Content becomes ready at once and both events fire inside this call, whereas the SDK
            // fetches content over the network and raises them later.
            _contentReady = true;
            if (OnRequestSuccess != null)
            {
                OnRequestSuccess(this);
            }
            if (OnContentReady != null)
            {
                OnContentReady(this);
            }
        }

        // Shows the content until the player closes it; it is used up until requested again.
        public void ShowContent()
        {
            _contentReady = false;
            Debug.Log("[TJPlacement] Showing " + _name);
            if (OnContentShow != null)
            {
                OnContentShow(this);
            }
            if (OnContentDismiss != null)
            {
                OnContentDismiss(this);
            }
        }
    }

    public class TJActionRequest
    {
        // The stand-in never asks the game for a purchase or reward, so there is nothing to finish.
        public void Completed()
        {
        }
    }
}
