/*
 * Exercises the offerwall and placement paths of the Tapjoy manager. A static constructor builds
 * one manager and connects once for all tests. Each test closes any popup it opened, which leaves
 * the shared popup state clear for the next test.
 */
using TalbeMex;
using TapjoyUnity;
using UnityEngine;
using Xunit;

public class TapjoyManagerTests
{
    static TapjoyManagerTests()
    {
        // The empty second name lets the last test check that a blank placement shows nothing and
        // is never added to the placements map.
        Scene.Build<TapjoyManager>(m => { m._tapjoyComponentObject = new GameObject("TapjoyComponent"); m._placementNames = new string[] { "VideoAd", "" }; });
        Tapjoy.Connect();
    }

    [Fact]
    public void OfferwallBalanceIsSpentAndCreditedAsCoins()
    {
        int coins = DataManager.Instance._coin;
        Tapjoy.EarnCurrency(50);

        TapjoyManager.ShowOffers();

        Assert.Equal(coins + 50, DataManager.Instance._coin);
        Assert.Equal("OfferwallReward", PopupManager.Instance._popupName);
        Assert.Equal("50", PopupManager.Instance._popupMessage);
        Assert.False(Preloader._isShowing);
        PopupManager.Instance.OnClickClose();
    }

    [Fact]
    public void ZeroBalancePopupOpensThreeTimesOnly()
    {
        // The zero-balance error popup opens on the first three calls, and each one is counted
        // under TapjoyZeroReward; the fourth call opens no popup and the count stays at 3.
        for (int i = 1; i <= 4; i++)
        {
            TapjoyManager.ShowOffers();
            Assert.Equal(i <= 3 ? "Error_4" : null, PopupManager.Instance._popupName);
            PopupManager.Instance.OnClickClose();
            Assert.Equal(i <= 3 ? i : 3, PlayerPrefs.GetInt("TapjoyZeroReward", 0));
        }
    }

    [Fact]
    public void ShowPlacementRequestsAgainOnceContentIsUsedUp()
    {
        int shows = 0;
        TJPlacement.OnContentShowHandler countShow = p => shows++;
        TJPlacement.OnContentShow += countShow;
        // Another placement's request succeeds while the retried one is pending.
        TJPlacement other = TJPlacement.CreatePlacement("Other");
        TJPlacement.OnRequestSuccessHandler requestOther = p => { if (p != other) other.RequestContent(); };
        TJPlacement.OnRequestSuccess += requestOther;

        TapjoyManager.ShowPlacement("VideoAd");
        TapjoyManager.ShowPlacement("VideoAd");
        TapjoyManager.ShowPlacement("");
        TJPlacement.OnContentShow -= countShow;
        TJPlacement.OnRequestSuccess -= requestOther;

        Assert.Equal(2, shows);
        Assert.False(Preloader._isShowing);
        Assert.Equal(new[] { "VideoAd" }, TapjoyManager.instance.placements.Keys);
    }
}
