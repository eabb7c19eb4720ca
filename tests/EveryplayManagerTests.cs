/*
 * Checks that EveryplayManager's recording turns the AchievemantManager indicator on and off, and
 * that UploadComplete fires once for each Everyplay.UploadVideo. The static constructor builds the
 * AchievemantManager once for the class, with its indicator filled in, before either test runs.
 * Both tests share that singleton and the stub's static recording state.
 */
using System.Collections.Generic;
using TalbeMex;
using UnityEngine;
using Xunit;

public class EveryplayManagerTests
{
    static EveryplayManagerTests()
    {
        Scene.Build<AchievemantManager>(m => m._everyplayRec = new GameObject("EveryplayRec"));
    }

    [Fact]
    public void RecordingTurnsTheIndicatorOnAndOff()
    {
        EveryplayManager.Instance.StartRecording();
        Assert.True(EveryplayManager.Instance.IsRecording());
        Assert.True(AchievemantManager.Instance._everyplayRec.activeSelf);

        EveryplayManager.Instance.StopRecording();
        Assert.False(EveryplayManager.Instance.IsRecording());
        Assert.False(AchievemantManager.Instance._everyplayRec.activeSelf);
    }

    [Fact]
    public void UploadStopsRecordingAndRaisesUploadComplete()
    {
        int uploads = 0;
        EveryplayManager.Instance.UploadComplete += () => uploads++;
        EveryplayManager.Instance.StartRecording();

        EveryplayManager.Instance.UploadEveryplay(new Dictionary<string, object> { { "score", 120 } });
        Assert.False(EveryplayManager.Instance.IsRecording());
        Assert.False(AchievemantManager.Instance._everyplayRec.activeSelf);
        // Still 0, because the stub raises upload events only inside Everyplay.UploadVideo.
        Assert.Equal(0, uploads);
        Everyplay.UploadVideo();
        Assert.Equal(1, uploads);

        // Each upload raises it once, however often the upload methods were called before.
        EveryplayManager.Instance.UploadEveryplay(new Dictionary<string, object> { { "score", 130 } });
        Everyplay.UploadVideo();
        Assert.Equal(2, uploads);
        EveryplayManager.Instance.UploadEveryplay("kills", 42);
        Everyplay.UploadVideo();
        Assert.Equal(3, uploads);
    }
}
