/*
 * Checks the two-call flow of CallFBFeed: after InitInstance the first call logs in and the second
 * posts the feed, while a call before init fails. xUnit runs the constructor before each test, and
 * it resets the stub FB's private static flags so neither test sees the other's login.
 */
using Facebook;
using TalbeMex;
using Xunit;

public class FacebookManagerTests
{
    public FacebookManagerTests()
    {
        Scene.SetStatic(typeof(FB), "_initialized", false);
        Scene.SetStatic(typeof(FB), "_loggedIn", false);
    }

    [Fact]
    public void FeedIsPostedOnTheCallAfterLogin()
    {
        FacebookManager.Instance.InitInstance();
        Assert.True(FacebookManager.Instance.FBcomplete);

        string login = Scene.Output(() => FacebookManager.Instance.CallFBFeed());
        Assert.Contains("Logged In", login);
        Assert.DoesNotContain("Feed", login);

        string feed = Scene.Output(() => FacebookManager.Instance.CallFBFeed());
        Assert.Contains("http://games.example/redirect.php?game=donutcat", feed);
        Assert.Contains("#Donut Cat", feed);
    }

    [Fact]
    public void LoginBeforeInitFails()
    {
        string output = Scene.Output(() => FacebookManager.Instance.CallFBFeed());

        Assert.Contains("Failed", output);
        Assert.DoesNotContain("Logged In", output);
        Assert.False(FB.IsLoggedIn);
    }
}
