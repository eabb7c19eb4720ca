/*
 * Drives each manager from a console and prints the state it leaves behind. The steps run in a
 * fixed order because they share static state in the singletons and stubs: the popup, the
 * preloader flag, PlayerPrefs and the Tapjoy balance. A later step therefore sees what an earlier
 * one left.
 */
using System;
using System.Collections.Generic;
using TalbeMex;
using TapjoyUnity;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;

// Does Unity's part: builds the objects that a scene would hold, as Unity loads a scene (made inactive,
// components added, inspector fields filled, then activated), and runs each job once.
class Program
{
    static void Main()
    {
        Console.WriteLine("== Kill count ==");
        GameObject scoreObject = new GameObject("ScoreResult");
        // The object starts inactive because the stub's AddComponent runs Awake, OnEnable and
        // Start only on an active object. They wait for SetActive(true) below, after the arrays
        // are filled.
        scoreObject.SetActive(false);
        ScoreResultManager score = scoreObject.AddComponent(typeof(ScoreResultManager)) as ScoreResultManager;
        score._numberImgs = new Sprite[10];
        for (int i = 0; i < 10; i++)
        {
            // These are ten distinct Sprite objects, and Array.IndexOf compares them by reference,
            // so a slot's sprite maps back to one index from 0 to 9; a sprite not among them gives
            // -1.
            score._numberImgs[i] = new Sprite(40, 60);
        }
        score._displayImgs = new Image[5];
        for (int i = 0; i < 5; i++)
        {
            GameObject slot = new GameObject("Digit" + i);
            // RectTransform goes on before Image so that Image.SetNativeSize finds it through
            // GetComponent; without it SetNativeSize changes nothing.
            slot.AddComponent(typeof(RectTransform));
            score._displayImgs[i] = slot.AddComponent(typeof(Image)) as Image;
        }
        scoreObject.SetActive(true);
        score.DisplayKillCount(120);
        for (int i = 0; i < 5; i++)
        {
            Image slot = score._displayImgs[i];
            Console.WriteLine("slot " + i + ": " + (slot.gameObject.activeSelf ? "sprite " + Array.IndexOf(score._numberImgs, slot.sprite) + " at x " + slot.gameObject.GetComponent<RectTransform>().localPosition.x : "hidden"));
        }

        Console.WriteLine("== Save data ==");
        byte[] bytes = SaveDataBundle.ToByteArray(new SaveDataBundle(250f));
        Console.WriteLine(bytes.Length + " bytes, read back: " + SaveDataBundle.FromByteArray(bytes).m_coins + " coins");

        Console.WriteLine("== Offerwall ==");
        GameObject tapjoyObject = new GameObject("TapjoyManager");
        tapjoyObject.SetActive(false);
        TapjoyManager tapjoy = tapjoyObject.AddComponent(typeof(TapjoyManager)) as TapjoyManager;
        tapjoy._tapjoyComponentObject = new GameObject("TapjoyComponent");
        // The empty middle name is one that TJPlacement.CreatePlacement answers with null.
        tapjoy._placementNames = new string[] { "VideoAd", "", "Interstitial" };
        tapjoyObject.SetActive(true);
        // This runs before Tapjoy.Connect, so the stub raises OnGetCurrencyBalanceResponseFailure
        // instead of giving a balance.
        TapjoyManager.GetCurrencyBalance();
        Console.WriteLine("popup: " + PopupManager.Instance._popupName + ", preloader showing: " + Preloader._isShowing);
        // OnClickClose clears the popup's name, message and callback and then runs the callback,
        // if any, with the old name.
        PopupManager.Instance.OnClickClose();
        Tapjoy.Connect();
        Console.WriteLine("placements: " + string.Join(", ", tapjoy.placements.Keys));
        // Adds 50 to the stub's balance and raises OnEarnedCurrency with "Coins" and 50.
        Tapjoy.EarnCurrency(50);
        TapjoyManager.ShowOffers();
        Console.WriteLine("coins: " + DataManager.Instance._coin + ", popup: " + PopupManager.Instance._popupName + " " + PopupManager.Instance._popupMessage + ", preloader showing: " + Preloader._isShowing);
        PopupManager.Instance.OnClickClose();
        // PlayerPrefs.GetInt reports 0 for TapjoyZeroReward until something stores it; the ??
        // below prints "none" once a close has cleared the popup name.
        for (int i = 0; i < 4; i++)
        {
            TapjoyManager.ShowOffers();
            Console.WriteLine("zero balance: popup " + (PopupManager.Instance._popupName ?? "none"));
            PopupManager.Instance.OnClickClose();
            Console.WriteLine("TapjoyZeroReward: " + PlayerPrefs.GetInt("TapjoyZeroReward", 0));
        }
        TapjoyManager.ShowPlacement("VideoAd");
        // In the stub the first show used the content up, so this second show finds it not ready
        // unless it was requested again in between.
        TapjoyManager.ShowPlacement("VideoAd");
        TapjoyManager.ShowPlacement("Unknown");
        Console.WriteLine("preloader showing: " + Preloader._isShowing);

        Console.WriteLine("== Everyplay ==");
        GameObject achievementObject = new GameObject("AchievemantManager");
        achievementObject.SetActive(false);
        AchievemantManager achievement = achievementObject.AddComponent(typeof(AchievemantManager)) as AchievemantManager;
        achievement._everyplayRec = new GameObject("EveryplayRec");
        achievement._everyplayRec.SetActive(false);
        achievementObject.SetActive(true);
        EveryplayManager everyplay = EveryplayManager.Instance;
        everyplay.UploadComplete += () => Console.WriteLine("UploadComplete");
        everyplay.StartRecording();
        Console.WriteLine("recording: " + everyplay.IsRecording() + ", indicator: " + achievement._everyplayRec.activeSelf);
        everyplay.StopRecording();
        Console.WriteLine("recording: " + everyplay.IsRecording() + ", indicator: " + achievement._everyplayRec.activeSelf);
        everyplay.StartRecording();
        everyplay.UploadEveryplay(new Dictionary<string, object> { { "level", 3 }, { "score", 120 } });
        Console.WriteLine("recording: " + everyplay.IsRecording());
        // The stub uploads only while the sharing modal is open, raising UploadDidStart,
        // UploadDidProgress and UploadDidComplete inside this call.
        Everyplay.UploadVideo();
        everyplay.StartRecording();
        everyplay.UploadEveryplay("kills", 42);
        Everyplay.UploadVideo();
        everyplay.OpenEveryPlay();
        everyplay.FaceCamStart();

        Console.WriteLine("== Facebook ==");
        // This runs before InitInstance, so the stub's FB.Login answers with an error.
        FacebookManager.Instance.CallFBFeed();
        FacebookManager.Instance.InitInstance();
        Console.WriteLine("FBcomplete: " + FacebookManager.Instance.FBcomplete);
        // After init, the first call logs in and the second one posts the feed.
        FacebookManager.Instance.CallFBFeed();
        FacebookManager.Instance.CallFBFeed();

        Console.WriteLine("== Unity Ads ==");
        // The stub's Advertisement.IsReady stays false until Initialize gets a non-empty app ID.
        Console.WriteLine("reward video started before an app ID: " + UnityAdsManager.ShowRewardVideo());
        GameObject adsObject = new GameObject("UnityAdsManager");
        adsObject.SetActive(false);
        UnityAdsManager ads = adsObject.AddComponent(typeof(UnityAdsManager)) as UnityAdsManager;
        ads._appId_aos = "1234567";
        adsObject.SetActive(true);
        // If the callback reaches the stub's Show, it runs inside the call with Finished, so its
        // line prints before this one.
        Console.WriteLine("reward video started: " + UnityAdsManager.ShowRewardVideo(result => Console.WriteLine("reward video result: " + result)));
        Console.WriteLine("non-reward video started: " + UnityAdsManager.ShowNonRewardVideo());
    }
}
