/*
 * Checks that a rewarded video finishes when an app id is set and is reported as not ready without
 * one.
 */
using TalbeMex;
using UnityEngine.Advertisements;
using Xunit;

public class UnityAdsManagerTests
{
    public UnityAdsManagerTests()
    {
        // Each test builds its own manager, so the static instance left by the previous test is
        // cleared first.
        Scene.SetStatic(typeof(UnityAdsManager), "_instance", null);
    }

    [Fact]
    public void RewardVideoReportsFinished()
    {
        Scene.Build<UnityAdsManager>(m => m._appId_aos = "1234567");
        ShowResult? result = null;

        Assert.True(UnityAdsManager.ShowRewardVideo(r => result = r));
        Assert.Equal(ShowResult.Finished, result);
    }

    [Fact]
    public void WithoutAnAppIdTheZoneIsNotReady()
    {
        Scene.Build<UnityAdsManager>(m => { });

        string output = Scene.Output(() => Assert.False(UnityAdsManager.ShowRewardVideo()));
        Assert.Contains("is not ready", output);
    }
}
