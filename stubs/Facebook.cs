// Stand-in for the Facebook SDK (namespace Facebook), a sign-in service that is not rebuilt here: it
// reaches no server. Login succeeds once Init has run, and Feed prints the post instead of posting it.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Facebook
{
    public class FBResult
    {
        public string Error { get; private set; }

        public FBResult(string error)
        {
            Error = error;
        }
    }

    public static class FB
    {
        private static bool _initialized = false;
        private static bool _loggedIn = false;

        public static bool IsLoggedIn
        {
            get
            {
                return _loggedIn;
            }
        }

        public static void Init(Action onInitComplete, Action<bool> onHideUnity, string authResponse)
        {
            _initialized = true;
            onInitComplete();
        }

        public static void Login(string scope, Action<FBResult> callback)
        {
            if (!_initialized)
            {
                callback(new FBResult("FB.Init has not been called"));
                return;
            }

            _loggedIn = true;
            callback(new FBResult(null));
        }

        public static void Feed(string toId, string link, string linkName, string linkCaption, string linkDescription, string picture, string mediaSource, string actionName, string actionLink, string reference, Dictionary<string, string[]> properties, Action<FBResult> callback)
        {
            Debug.Log("[FB] Feed post link: " + link + ", caption: " + linkCaption + ", description: " + linkDescription + ", picture: " + picture);
            if (callback != null)
            {
                callback(new FBResult(null));
            }
        }
    }
}
