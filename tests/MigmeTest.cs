/*
 * Checks the OAuth sign-in user: a sign-in is stored and restored after the manager is reset, a
 * post sent while signed in, sign-out clearing that state, and a refused callback code leaving
 * nothing stored.
 */
using UnityEngine;
using Xunit;

public class MigmeTest : GameTest
{
    // A new host run: a new MigmeUser, restored from the same PlayerPrefs file.
    void Restart()
    {
        MigmeManager.instance = null;
        Load("soal");
    }

    [Fact]
    public void SignsInIsRememberedSharesAndSignsOut()
    {
        // Cleared first so this test gets a fresh user instead of one left over from another test.
        MigmeManager.instance = null;
        Load("soal", "{}");
        Do("migme login");
        Assert.Contains("migme: True 1001 budi budi@example.com", Output);
        Assert.False(Obj("cover").activeSelf);
        Restart();
        Do("migme share it's");
        Assert.Contains("migme: True 1001 budi budi@example.com", Output);
        // The apostrophe in the shared text is escaped inside the single-quoted body.
        Assert.Contains("POST /datasvc/API/post/create {'body':'it\\'s','privacy':0,'originality':1,'reply_permission':0,'_version':'1.0'} -> 200", Output);
        Do("migme signout");
        Assert.Contains("migme: False", Output);
        Restart();
        Do("migme share hi");
        Assert.Contains("migme: False", Output);
    }

    [Fact]
    public void RefusedCodeLeavesUserSignedOut()
    {
        MigmeManager.instance = null;
        Load("soal", "{}");
        Do("migme signout");
        MigmeUser user = MigmeManager.instance;
        user.Auth();
        // Feeds the redirect that carries the code straight into the webview, as if the service
        // had sent it back.
        user.webview.Load("quizapp://migme/oauth/callback?code=bogus");
        // Runs pending work so that the token exchange for the code finishes before the checks.
        Engine.Run();
        Assert.Contains("POST /oauth/token code=bogus", Output);
        Assert.False(user.isAuth);
        Assert.False(PlayerPrefs.HasKey("migmeAuth"));
        Assert.False(Obj("cover").activeSelf);
    }
}
