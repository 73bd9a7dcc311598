/*
 * Covers the advertising side: a discount request sent from an immediate-mode GUI form, banner
 * clicks that open a URL only while the banner is shown, a banner image load driven step by step,
 * and a sumbang flag that makes the iklan scene quit.
 */
using System.Collections;
using System.Threading;
using UnityEngine;
using Xunit;

public class IklanTest : GameTest
{
    [Fact]
    public void DiscountRequestReachesServer()
    {
        Load("hadiah", "{}");
        Do("click diskon", "guitext budi@mail.com", "gui send");
        Assert.Contains("GET /area51/Galau/sseeee.php?idDiskon=1&emailPeserta=budi@mail.com  -> 200", Output);
    }

    [Fact]
    public void BannerOpensItsUrlOnlyWhileShown()
    {
        Load("soal", "{}");
        Do("gui");
        Assert.DoesNotContain("OpenURL", Output);
        Do("ads show", "gui");
        // Which of the two URLs opens depends on the banner that was picked.
        Assert.Matches("OpenURL https://ads.example/(kuis|hadiah)\n", Output);
        // Only output written after this point is checked, because an earlier OpenURL line is
        // already in the log.
        int seen = Output.Length;
        Do("ads hide", "gui");
        Assert.DoesNotContain("OpenURL", Output.Substring(seen));
    }

    [Fact]
    public void BannerImageThatFailsGivesGagalGambar()
    {
        // The coroutine is stepped by hand, waiting on each yielded WWW; the second request runs
        // while the server is down, and the last step lets the coroutine handle that failure.
        IEnumerator load = LoadGambar.load("kuis");
        load.MoveNext();
        while (!((WWW)load.Current).isDone) Thread.Sleep(5);
        ServerDown(() =>
        {
            load.MoveNext();
            while (!((WWW)load.Current).isDone) Thread.Sleep(5);
            load.MoveNext();
        });
        Assert.Equal("gagal Gambar", LoadGambar.getURL());
        Assert.False(LoadGambar.hasGambar());
    }

    [Fact]
    public void DonorQuitsIklanScene()
    {
        Load("iklan", "{\"sumbang\": 1}");
        Assert.Contains("Quit", Output);
        Assert.True(Engine.quit);
        // Loading again with sumbang 0 must leave the quit flag false.
        Load("iklan", "{\"sumbang\": 0}");
        Assert.False(Engine.quit);
    }
}
