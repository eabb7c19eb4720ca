/*
 * Creates one Facebook helper on its own GameObject the first time Instance is read, starts the
 * Facebook SDK when asked, and posts a fixed feed story. InitInstance must be called before the
 * other calls, and FBcomplete turns true only when OnInitComplete runs.
 */
using UnityEngine;
using Facebook;

namespace TalbeMex
{
	public class FacebookManager : MonoBehaviour
	{

		public static GameObject _GameObject;
		public static FacebookManager _FacebookManager = null;

		public static FacebookManager Instance
		{
			get
			{
				if (_FacebookManager == null)
				{
                    _GameObject = new GameObject("_FacebookManager");
					_FacebookManager = _GameObject.AddComponent(typeof(FacebookManager)) as FacebookManager;
				}
				return _FacebookManager;
			}
		}

		/// <summary>
		/// Returns this so a caller can chain Instance.InitInstance(). The SDK reports that it is
		/// ready later, through OnInitComplete.
		/// </summary>
		public FacebookManager InitInstance()
		{
			FB.Init(OnInitComplete, OnHideUnity, null);
			return this;
		}

		public bool FBcomplete = false;

		// Use this for initialization
		void Start()
		{
            
		}

		// *******************************************
		// call back function for init
		void OnInitComplete()
		{
            FBcomplete = true;
		}

		// *******************************************
		// call back function for hiding unity
		void OnHideUnity(bool isGameShown)
		{
            Debug.Log("Is game showing? " + isGameShown);
		}

		// *******************************************
		// call FB login
		void CallFBLogin()
		{
			FB.Login("email", LoginCallback);
		}

		// call back function for fb login~ 
		void LoginCallback(FBResult result)
		{
			// A null Error counts as a successful login. When there is an error, "Failed" is
			// printed only if the SDK also reports no logged-in session.
			if (result.Error == null)
			{
				print("Logged In");
			}
			else if (!FB.IsLoggedIn)
			{
				print("Failed");
			}
		}
		// *******************************************
		// end of login 

		// *******************************************
		// post FB feed
		public void CallFBFeed()
		{
			// With no session this call only starts a login and returns, so nothing is posted this
			// time. The caller must call CallFBFeed again after the login succeeds.
			if (!FB.IsLoggedIn)
			{
				CallFBLogin();
				return;
			}

			string linkName = string.Empty;
			FB.Feed(string.Empty, "http://games.example/redirect.php?game=donutcat", linkName, "#Donut Cat", "Catch the weird two-footed donut!", "http://cdn.games.example/DonutCat_FB_Posting_image.png", string.Empty, string.Empty, string.Empty, string.Empty, null, null);
		}
	}
}
