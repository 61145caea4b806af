/*
 * Drives the app launcher, back button and sharing components through the scene host. Each test
 * checks either the console lines that Capture collects or the clicks that a run of frames
 * produces. SceneTest empties the shared scene and resets the platform after every test.
 */
using System;
using System.IO;
using System.Linq;
using AndroidTools;
using DraroTro;
using UnityEngine;
using Xunit;

public class AppTests : SceneTest
{
    [Fact]
    public void AppLauncherTakesEachHandlersRoute()
    {
        AppLacuncherItem item = new AppLacuncherItem { bundleId = "com.example.game", appId = 42 };

        // The Android route first asks for a launch intent for the bundle id and ends by opening
        // the store page, so the last captured line is the market URL.
        string[] android = Capture(() => new AppLauncher(new AndroidAppLauncherHandler()).OpenApp(item));
        Assert.Contains("Android: com.unity3d.player.UnityPlayer.currentActivity.getPackageManager().getLaunchIntentForPackage(com.example.game)", android);
        Assert.Equal("OpenURL: market://details?id=com.example.game", android.Last());

        // The editor route only logs a search message, while the iOS route builds its store URL
        // from appId instead of bundleId.
        Assert.Equal(new[] { "Try to search app com.example.game in store" }, Capture(() => new AppLauncher(new EditorAppLauncherHandler()).OpenApp(item)));
        Assert.Equal(new[] { "OpenURL: itms-apps://itunes.apple.com/app/id42" }, Capture(() => new AppLauncher(new IosAppLauncherHandler()).OpenApp(item)));
    }

    /// <summary>
    /// Holds Escape for 4 × 0.05 = 0.2 s, releases it for 0.1 s, then holds it for 10 × 0.05 = 0.5
    /// s; Host.Clear removes the button so the next call starts from an empty scene.
    /// </summary>
    static int Clicks(RuntimePlatform platform)
    {
        int clicks = 0;
        Application.platform = platform;
        new GameObject("BackButton").AddComponent<BackButton>().onClick.AddListener(() => clicks++);
        Host.SetKey(KeyCode.Escape, true);
        Frames(4, 0.05f);
        Host.SetKey(KeyCode.Escape, false);
        Host.Frame(0.1f);
        Host.SetKey(KeyCode.Escape, true);
        Frames(10, 0.05f);
        Host.Clear();
        return clicks;
    }

    [Fact]
    public void BackButtonClicksOncePerPressAfterAQuarterSecondOnAndroidOnly()
    {
        // Across both holds, Android expects exactly one click and LinuxPlayer none.
        Assert.Equal(1, Clicks(RuntimePlatform.Android));
        Assert.Equal(0, Clicks(RuntimePlatform.LinuxPlayer));
    }

    [Fact]
    public void SharingSendsTheTextAndWritesThePngForTheStream()
    {
        GeneralSharing sharing = new GameObject("Sharing").AddComponent<GeneralSharing>();
        // The file name carries the current date, and deleting the file first means the bytes read
        // below must come from this run.
        string path = Application.persistentDataPath + "/screenShot-" + DateTime.Now.ToString("dd-MM-yy") + ".png";
        File.Delete(path);

        // The frame is advanced inside the capture so output written during that frame is
        // included.
        string[] log = Capture(() => { sharing.ShareMessage("hello"); Host.Frame(0.1f); });
        Assert.Contains("Android: android.content.Intent().setType(text/plain)", log);
        Assert.Contains("Android: android.content.Intent().putExtra(android.content.Intent.EXTRA_TEXT, hello)", log);
        Assert.Equal("Android: com.unity3d.player.UnityPlayer.currentActivity.startActivity(android.content.Intent())", log.Last());

        log = Capture(() => { sharing.OnShareTextWithImage(new Texture2D(2, 2), "score"); Host.Frame(0.1f); });
        Assert.Equal(new byte[] { 0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A }, File.ReadAllBytes(path).Take(8));
        Assert.Contains("Android: android.content.Intent().putExtra(android.content.Intent.EXTRA_STREAM, android.net.Uri.fromFile(java.io.File(" + path + ")))", log);
        Assert.Equal("Android: com.unity3d.player.UnityPlayer.currentActivity.startActivity(android.content.Intent())", log.Last());
    }
}
