/*
 * Drives scenes through Host steps and scripted Play commands to check the photo screen, the
 * SetColor pixel helpers, the picture gallery, the parent gate and parents' page, and the
 * server-fed banners. Every test in the class shares one AppHost, and each test routes HttpClient
 * through it as a proxy so that web fetches reach it; one test points the proxy at a closed port
 * instead. Pictures writes numbered screenshots of differing widths, so Shown can tell from the
 * displayed texture's width which file the gallery is on.
 */
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Photos, the paint helpers, the gallery, the parent gate and page, and the app server's banners.
public class FilesNetTests : World
{
    /// <summary>
    /// Two touches, at (300, 300) and (500, 300). The gates fill only while both are held, and a
    /// single touch sends their slider back to 0.
    /// </summary>
    const string Fingers = "touch 300 300 500 300";
    /// <summary>
    /// This field is static, so the server is started once, when the class is first used, and every
    /// test in the class shares it.
    /// </summary>
    static readonly int port = AppHost.Start(0);

    // WWW's HttpClient goes through the app-server stand-in, as http_proxy would point it.
    public FilesNetTests() => HttpClient.DefaultProxy = new WebProxy("http://127.0.0.1:" + port);

    /// <summary>
    /// This is the same name Pictures passes to CaptureScreenshot. Tests compare file bytes to see
    /// which picture moved into which slot after a delete.
    /// </summary>
    static string Saved(int i) => Path.Combine(Application.persistentDataPath, "MyPic" + i + ".png");

    // The gallery's files: screenshots 10, 11, 12... pixels wide.
    static void Pictures(int count)
    {
        for (int i = 0; i < count; i++)
        {
            Host.ScreenWidth = 10 + i;
            Application.CaptureScreenshot("MyPic" + i + ".png");
            Host.Step();
        }
        // The gallery goes by ImageNum, not by the files on disk: a count of 0 shows no panel even
        // when files remain.
        PlayerPrefs.SetInt("ImageNum", count);
    }

    /// <summary>
    /// The width names the picture shown: after Pictures(3), 12 is MyPic2 and 10 is MyPic0, while 8
    /// is the bundled default shown for a missing file.
    /// </summary>
    static int Shown() => Script<Image>("BGPanel").sprite.texture.width;

    /// <summary>
    /// Single throws unless exactly one label is on screen, so the offline notice must be the only
    /// one.
    /// </summary>
    static float Notice() => GUI.Labels.Single().color.a;

    /// <summary>
    /// Counts the log lines that contain the text, so a short prefix counts every call that starts
    /// with it.
    /// </summary>
    static int Count(string logged) => Host.LogLines.Count(l => l.Contains(logged));

    [Fact]
    public void PhotoSwapsTheButtonsWritesTheNextPictureAndOpensTheGallery()
    {
        // With two pictures already counted, the photo is written as MyPic2 and ImageNum goes from
        // 2 to 3.
        Pictures(2);
        Load("Load3SelectPic");
        Play("wait 0.1", "click ButtonPhoto");
        Assert.Null(Find("ButtonBack"));
        Assert.NotNull(Find("PhotoLogo"));
        Assert.True(File.Exists(Saved(2)));
        Assert.Equal(3, PlayerPrefs.GetInt("ImageNum"));
        // The scene is still the photo screen 0.6 s after the press and the gallery by 0.8 s.
        Play("wait 0.6");
        Assert.Equal("Load3SelectPic", Host.SceneName);
        Play("wait 0.2");
        Assert.Equal("MyImage", Host.SceneName);

        Load("Load3SelectPic");
        Play("wait 0.1", "click ButtonBack", "wait 0.3");
        Assert.Equal("Load4SelectGround", Host.SceneName);
    }

    [Fact]
    public void PaintHelpersFillTintAndStampPixels()
    {
        var tex = new Texture2D(4, 3);
        // SetColor32 leaves every pixel at alpha 0.5. SetColors with one colour then changes only
        // the colour and keeps that alpha, so all 12 pixels end as (0, 0, 1, 0.5).
        SetColor.SetColor32(tex, new Color(1, 0, 0, 0.5f));
        SetColor.SetColors(tex, new Color(0, 0, 1));
        Assert.All(tex.GetPixels(), c => Assert.Equal(new Color(0, 0, 1, 0.5f), c));
        var green = new Color(0, 1, 0);
        // The arguments read as x 1, y 2, width 2, height 1: two green pixels in the middle of row
        // 2, with both ends of the row left blue at half alpha.
        SetColor.SetColors(tex, new[] { green, green }, 1, 2, 2, 1);
        Assert.Equal(new[] { new Color(0, 0, 1, 0.5f), green, green, new Color(0, 0, 1, 0.5f) }, tex.GetPixels(0, 2, 4, 1));
    }

    [Fact]
    public void GalleryShowsTheNewestPagesDeletesAndGoesHome()
    {
        Pictures(3);
        byte[] newest = File.ReadAllBytes(Saved(2));
        Load("MyImage");
        Play("wait 0.1");
        Assert.Equal(12, Shown());
        // Pages run from newest to oldest: NextPage goes from 12 to 11, and UpPage comes back.
        Play("click ButtonNextPage");
        Assert.Equal(11, Shown());
        Play("click ButtonUpPage");
        Assert.Equal(12, Shown());

        // Deleting MyPic1 moves MyPic2's bytes down into file 1, drops the count to 2 and removes
        // the shown panel.
        Play("click ButtonNextPage", "click ButtonDelete");
        Assert.Null(Find("BGPanel"));
        Assert.Equal(2, PlayerPrefs.GetInt("ImageNum"));
        Assert.Equal(newest, File.ReadAllBytes(Saved(1)));

        // Share is checked by the sound it starts. Home loads the start scene only after a delay
        // of at most 0.3 s.
        Play("click ButtonShare");
        Assert.True(Script<AudioSource>("MyImage").isPlaying);
        Play("click ButtonHome");
        Assert.Equal("MyImage", Host.SceneName);
        Play("wait 0.3");
        Assert.Equal("Load1StartButton", Host.SceneName);
    }

    [Fact]
    public void ParentGateOpensClosesAndHeldWithTwoFingersLoadsTheParentsPage()
    {
        Load("Load1StartButton");
        Play("wait 0.1", "click ToParentButton");
        Assert.Null(Find("StartButton"));
        Assert.Null(Find("ToParentButton"));
        Play("click CloseButton");
        Assert.NotNull(Find("StartButton"));
        Assert.NotNull(Find("ToParentButton"));
        Assert.Null(Find("ForParent"));

        // Holding for 1.8 s is not yet enough; by 2.2 s the parents' scene has loaded.
        Play("click ToParentButton", Fingers, "wait 1.8");
        Assert.Equal("Load1StartButton", Host.SceneName);
        Play("wait 0.4");
        Assert.Equal("ParentScene", Host.SceneName);
    }

    [Fact]
    public void ParentsPageOpensItsLinksAndGoesBack()
    {
        Load("ParentScene");
        Play("wait 0.1", "click ButtonKnowMore");
        Assert.True(Logged("open URL http://www.kids-app.example"));
        // Unlike KnowMore, AppMore goes through the gate, which must be held 2.1 s before its link
        // opens.
        Play("click ButtonAppMore", Fingers, "wait 2.1");
        Assert.True(Logged("open URL http://www.kids-app.example/app/app.html"));
        Play("lift", "click ButtonBack");
        Assert.Equal("Load1StartButton", Host.SceneName);
    }

    [Fact]
    public void ApplyAndSpeakButtonsShowOnlyOnline()
    {
        Load("Load1StartButton");
        Play("wait 0.1", "click ToParentButton");
        Assert.NotNull(Find("ButtonToApply"));
        Assert.NotNull(Find("ButtonToSpeak"));

        // With the network off, reopening the gate leaves out the Apply and Speak buttons.
        Play("net off");
        Load("Load1StartButton");
        Play("wait 0.1", "click ToParentButton");
        Assert.Null(Find("ButtonToApply"));
        Assert.Null(Find("ButtonToSpeak"));
    }

    [Fact]
    public void BannersShowTheServersImagesInTurnAndTheGateOpensTheShownApp()
    {
        Load("Load1StartButton");
        Play("wait 0.2");
        Image banner = Script<Image>("Banner");
        // The first banner is image 10000, 128 pixels wide, with 10001 waiting in BannerNew. Every
        // 3 s they swap, and BannerNew ends near (924, 80) after sliding.
        Assert.Equal(("10000", 128), (banner.sprite.name, banner.sprite.texture.width));
        Assert.Equal("10001", Script<Image>("BannerNew").sprite.name);
        Play("wait 3");
        Assert.Equal("10001", banner.sprite.name);
        Assert.True(Vector2.Distance(Script<RectTransform>("BannerNew").anchoredPosition, new Vector2(924, 80)) < 1);
        Play("wait 3");
        Assert.Equal("10000", banner.sprite.name);
        // Opened through the gate from ButtonToApply, the link is for the app on the banner shown
        // at that moment.
        Play("click ToParentButton", "click ButtonToApply", Fingers, "wait 2.1");
        Assert.True(Logged("open URL https://itunes.apple.com/app/id1012345678"));
    }

    // Rules the jobs rest on.

    [Fact]
    public void ARepeatedPhotoPressDuringTheWaitSavesOneFile()
    {
        Load("Load3SelectPic");
        // The second press comes 0.3 s after the first, before the scene has changed. It writes no
        // second file, so MyPic0 is the only file and the count stays at 1.
        Play("wait 0.1", "click ButtonPhoto", "wait 0.3", "click ButtonPhoto", "wait 0.5");
        Assert.Equal(new[] { "MyPic0.png" }, Directory.GetFiles(Application.persistentDataPath).Select(Path.GetFileName));
        Assert.Equal(1, PlayerPrefs.GetInt("ImageNum"));
    }

    [Fact]
    public void StampsFollowTheirAlphaRules()
    {
        Color clear = new Color(0, 0, 0, 0), black = Color.black, red = new Color(1, 0, 0, 0.25f), none = new Color(1, 0, 0, 0);
        Color[] mask = { red, red, none };
        Texture2D Row(params Color[] colors) { var t = new Texture2D(3, 1); t.SetPixels(colors); return t; }

        // Over an opaque pixel the stamp blends by its alpha, over a clear one it is copied, alpha 0 is skipped.
        Texture2D tex = Row(black, clear, black);
        SetColor.SetColors(tex, mask, 0, 0, 3, 1);
        // Over black, pixel 0 becomes Lerp(black, red, 0.25) = (0.25, 0, 0, 0.8125). The clear
        // pixel takes red unchanged, and pixel 2, whose mask alpha is 0, stays black.
        Assert.Equal(new[] { Color.Lerp(black, red, 0.25f), red, black }, tex.GetPixels());
        tex = Row(black, clear, black);
        SetColor.SetColorsNoAlpha(tex, mask, 0, 0, 3, 1);
        // SetColorsNoAlpha blends over the clear pixel as well: Lerp(clear, red, 0.25) = (0.25, 0,
        // 0, 0.0625).
        Assert.Equal(new[] { Color.Lerp(black, red, 0.25f), Color.Lerp(clear, red, 0.25f), black }, tex.GetPixels());

        // Without lerping, only a lower alpha replaces the pixel.
        tex = Row(black, new Color(0, 0, 0, 0.1f), black);
        SetColor.SetColors(tex, mask, 0, 0, 3, 1, false);
        // Pixel 0 (alpha 1) takes red (0.25). Pixel 1 (0.1) keeps itself, since 0.25 is not lower.
        // Pixel 2 takes none, because alpha 0 is lower than 1, so here alpha 0 is not skipped.
        Assert.Equal(new[] { red, new Color(0, 0, 0, 0.1f), none }, tex.GetPixels());

        // A target colour takes the mask's alpha, 0 included; with a kept copy, a second stamp blends over the first.
        Color blue = new Color(0, 0, 1), quarter = new Color(0, 0, 1, 0.25f);
        SetColor.SetColors(tex, mask, 0, 0, 3, 1, blue);
        // Every pixel becomes blue at the mask's alpha: 0.25, 0.25 and 0.
        Assert.Equal(new[] { quarter, quarter, new Color(0, 0, 1, 0) }, tex.GetPixels());
        Color[] colored = { clear, clear, clear };
        SetColor.SetColors(tex, mask, 0, 0, 3, 1, blue, ref colored);
        // The second call blends quarter toward blue by 0.25, giving (0, 0, 1, 0.4375) at pixel 0.
        SetColor.SetColors(tex, mask, 0, 0, 3, 1, blue, ref colored);
        Assert.Equal(Color.Lerp(quarter, blue, 0.25f), tex.GetPixel(0, 0));
    }

    [Fact]
    public void PagingStopsAtBothEndsAndADeletedPageStaysHidden()
    {
        Pictures(2);
        Load("MyImage");
        // UpPage on the newest picture stays at 11, and a second NextPage past the oldest stays at
        // 10.
        Play("wait 0.1", "click ButtonUpPage");
        Assert.Equal(11, Shown());
        Play("click ButtonNextPage", "click ButtonNextPage");
        Assert.Equal(10, Shown());

        // Two Delete presses on the same page remove only one picture. Going back to that page
        // afterwards shows no panel.
        Play("click ButtonDelete", "click ButtonDelete");
        Assert.Equal(1, PlayerPrefs.GetInt("ImageNum"));
        Play("click ButtonUpPage");
        Assert.Equal(11, Shown());
        Play("click ButtonNextPage");
        Assert.Null(Find("BGPanel"));

        PlayerPrefs.SetInt("ImageNum", 0);
        Load("MyImage");
        Play("wait 0.1");
        Assert.Null(Find("BGPanel"));
    }

    // After two deletes in one visit the files hold the pictures not deleted, oldest first.
    [Fact]
    public void TwoDeletesInOneVisitKeepTheOtherPicturesInOrder()
    {
        Pictures(4);
        Load("MyImage");
        // From the newest (13), two NextPages reach 11, which is deleted; UpPage goes to 12, which
        // is deleted too. Pictures 10 and 13 remain, now files 0 and 1 and shown newest first.
        Play("wait 0.1", "click ButtonNextPage", "click ButtonNextPage", "click ButtonDelete", "click ButtonUpPage", "click ButtonDelete");
        Assert.Equal(2, PlayerPrefs.GetInt("ImageNum"));
        Load("MyImage");
        Play("wait 0.1");
        Assert.Equal(13, Shown());
        Play("click ButtonNextPage");
        Assert.Equal(10, Shown());
    }

    // A counted picture whose file is gone shows the bundled 8-pixel default and stays missing at
    // its new place after another picture is deleted.
    [Fact]
    public void AMissingPictureShowsTheDefaultAndKeepsItsPlaceThroughADelete()
    {
        Pictures(3);
        byte[] second = File.ReadAllBytes(Saved(1));
        // With MyPic2 gone, the newest page shows the 8-pixel default.
        File.Delete(Saved(2));
        Load("MyImage");
        Play("wait 0.1");
        Assert.Equal(8, Shown());
        // Deleting the oldest (MyPic0) moves MyPic1's bytes into file 0 and moves the missing
        // picture down to slot 1, which stays absent.
        Play("click ButtonNextPage", "click ButtonNextPage", "click ButtonDelete");
        Assert.Equal(second, File.ReadAllBytes(Saved(0)));
        Assert.False(File.Exists(Saved(1)));
    }

    [Fact]
    public void GateSlidersFallBackWhenAFingerLiftsAndTheOtherButtonsAreOffWhileOpen()
    {
        Load("Load1StartButton");
        // The gate here is opened for ButtonToSpeak. After 1 s of two fingers its slider is past
        // 0.4, and once one finger lifts it is back at 0 within a 0.02 s step.
        Play("wait 0.1", "click ToParentButton", "click ButtonToSpeak", Fingers, "wait 1");
        Slider slider = Script<Slider>("JinduSlider");
        Assert.True(slider.value > 0.4f);
        Play("touch 300 300", "wait 0.02");
        Assert.Equal(0, slider.value);
        // Held again for 2.1 s, the gate opens the Speak link and the start screen's buttons come
        // back.
        Play(Fingers, "wait 2.1");
        Assert.True(Logged("open URL https://itunes.apple.com/app/id988784736"));
        Assert.NotNull(Find("StartButton"));

        Load("ParentScene");
        string[] others = { "ButtonKnowMore", "ButtonAppMore", "ButtonBack" };
        Play("wait 0.1", "click ButtonAppMore", Fingers, "wait 1");
        // While the parents' page gate is open, its other buttons are disabled; they are enabled
        // again once the gate closes.
        Assert.All(others, b => Assert.False(Script<Button>(b).enabled));
        Play("touch 300 300", "wait 0.02");
        Assert.Equal(0, Script<Slider>("GateSlider").value);
        Play(Fingers, "wait 2.1");
        Assert.Null(Find("ParentGate"));
        Assert.All(others, b => Assert.True(Script<Button>(b).enabled));
    }

    [Fact]
    public void OfflineLinksShowTheNoticeAndEscapeAsksOnceUntilNoExitFalse()
    {
        Load("ParentScene");
        // Offline, a link shows the notice at full alpha, and the notice has faded to 0 by 4.1 s.
        Play("net off", "wait 0.1", "click ButtonKnowMore");
        Assert.True(Notice() > 0.99f);
        Play("wait 4.1");
        Assert.Equal(0, Notice());
        Play("click ButtonAppMore", Fingers, "wait 2.1");
        // Going through the gate offline shows the notice again and opens no URL.
        Assert.True(Notice() > 0.9f);
        Assert.False(Logged("open URL"));

        // Two Escapes make only one Android exit call. After NoExit false, one more Escape makes a
        // second call, and NoExit true quits.
        Play("key Escape", "key Escape");
        Assert.Equal(1, Count("android call com.unity3d.player.UnityPlayer.currentActivity.unityCallAndroidExit()"));
        Play("send ParentScene NoExit false", "key Escape");
        Assert.Equal(2, Count("android call"));
        Play("send ParentScene NoExit true");
        Assert.True(Host.Quitted);
    }

    [Fact]
    public void OfflineOrOnAFailedFetchTheBannersShowNothingNew()
    {
        // Both with the network off and with fetches sent to a closed port, 4 s in the banners
        // have no sprite and BannerNew stays at its start, (1200, 80).
        foreach (string setting in new[] { "net off", "net on" })
        {
            HttpClient.DefaultProxy = new WebProxy("http://127.0.0.1:" + ClosedPort);
            Play(setting);
            Load("Load1StartButton");
            Play("wait 4");
            Assert.Null(Script<Image>("Banner").sprite);
            Assert.Null(Script<Image>("BannerNew").sprite);
            Assert.Equal(new Vector2(1200, 80), Script<RectTransform>("BannerNew").anchoredPosition);
        }
    }
}
