/*
 * Checks the ad, analytics and Common components through their listener calls and captured console
 * lines. Ad handlers report to a Recorder, which keeps event names in call order. StartCommon lets
 * one frame pass before a test uses Common.Instance.
 */
using System;
using SylaVio;
using UnityEngine;
using Xunit;

public class SylaVioTests : SceneTest
{
    [Fact]
    public void AdCommercialRoutesByTypeAndRefusesWrongUse()
    {
        Recorder listener = new Recorder();
        EditorCommercialHandler handler = new EditorCommercialHandler(listener);
        AdCommercialImpl ads = new AdCommercialImpl();
        ads.AddHandler("default", handler);

        // Show with no type reaches the handler added under "default", and the editor handler
        // reports only Finished.
        ads.Show();
        Assert.Equal(new[] { "Finished" }, listener.events);
        Assert.True(ads.isLoaded() && ads.canShowCommercial());
        // Adding a second handler for an existing type throws, and so does showing an unregistered
        // type.
        Assert.Throws<Exception>(() => ads.AddHandler("default", handler));
        Assert.Throws<Exception>(() => ads.Show("video"));

        ads.RemoveHandler("default", handler);
        // Once the only handler is removed, isLoaded throws, and removing that handler again also
        // throws.
        Assert.Throws<Exception>(() => ads.isLoaded());
        Assert.Throws<Exception>(() => ads.RemoveHandler("default", handler));
    }

    [Fact]
    public void RewardedHandlerRefusesUntilTheThresholdHasPassed()
    {
        Recorder listener = new Recorder();
        // The last argument is a wait in seconds. After Show, 9 s is not enough, but 9 + 1.5 =
        // 10.5 s is.
        AppodealNonSkipCommercialHandler handler = new AppodealNonSkipCommercialHandler("key", listener, 10);
        handler.Init();
        Host.Frame(1f);
        Assert.True(handler.canShow());

        handler.Show();
        Assert.Equal(new[] { "Loaded", "Shown", "Finished", "Closed" }, listener.events);
        Assert.False(handler.canShow());
        Host.Frame(9f);
        Assert.False(handler.canShow());
        Host.Frame(1.5f);
        Assert.True(handler.canShow());

        // With a value of 0.5, the handler may show again at once, with no frame advanced.
        AppodealNonSkipCommercialHandler noCooldown = new AppodealNonSkipCommercialHandler("key", listener, 0.5f);
        noCooldown.Init();
        noCooldown.Show();
        Assert.True(noCooldown.canShow());
    }

    [Fact]
    public void SkippableHandlerReportsTheCloseAsClosed()
    {
        Recorder listener = new Recorder();
        AppodealSkipCommercialHandler handler = new AppodealSkipCommercialHandler("key", listener);
        handler.Init();
        handler.Show();
        // The skippable handler reports the same four events, in the same order, as the rewarded
        // one.
        Assert.Equal(new[] { "Loaded", "Shown", "Finished", "Closed" }, listener.events);
    }

    [Fact]
    public void GameAnalyticsHandsEachCallToBothHandlersInOrder()
    {
        GameObject handlers = new GameObject("Analytics");
        GameAnalytics analytics = new GameAnalyticsImpl();
        analytics.AddHandler(handlers.AddComponent<UnityGameAnalyticHandler>());
        analytics.AddHandler(handlers.AddComponent<AppMetricaHandler>());

        // Each call reaches the Unity handler before AppMetrica, matching the order they were
        // added. The two-argument LogEvent gives an empty description and a value of 0.
        Assert.Equal(new[] {
            "Analytics.CustomEvent: Play [Category, Menu], [Desctiption, ], [Value, 0]",
            "AppMetrica.ReportEvent: Play [Category, Menu], [Desctiption, ], [Value, 0]",
            "Analytics.CustomEvent: Won [Category, Level], [Desctiption, fast], [Value, 3]",
            "AppMetrica.ReportEvent: Won [Category, Level], [Desctiption, fast], [Value, 3]",
            "Analytics.CustomEvent: StartSession",
            "AppMetrica.ReportEvent: StartSession",
            "Analytics.CustomEvent: StopSession",
            "AppMetrica.ReportEvent: StopSession" }, Capture(() => {
                analytics.LogEvent("Menu", "Play");
                analytics.LogEvent("Level", "Won", "fast", 3);
                analytics.StartSession();
                analytics.EndSession();
            }));
    }

    static Common StartCommon(GameObject exit)
    {
        GameObject go = new GameObject("Common");
        Common common = go.AddComponent<Common>();
        common.exitGO = exit;
        common.unityAnalyticHandler = go.AddComponent<UnityGameAnalyticHandler>();
        common.appMetricaHandler = go.AddComponent<AppMetricaHandler>();
        // Advances one frame so anything Common does on its first frame has already run when the
        // caller uses it.
        Host.Frame(0.1f);
        return common;
    }

    [Fact]
    public void CommonHandsAdEventsOnTheNextFrameOnlyToAListener()
    {
        Common common = StartCommon(null);
        Recorder listener = new Recorder();
        // Shown arrives before any listener is set and is never recorded. Closed is held until the
        // next frame.
        common.OnAdCommercialShown();
        common.SetCommercialListener(listener);
        common.OnAdCommercialClosed();
        Assert.Empty(listener.events);

        Host.Frame(0.1f);
        Assert.Equal(new[] { "Closed" }, listener.events);
    }

    [Fact]
    public void CommonShowsTheExitCanvasAndLogsALoadedSceneAsAScreen()
    {
        GameObject exit = new GameObject("ExitCanvas");
        StartCommon(exit);

        // ShowExitCanvas and HideExitCanvas switch the GameObject given as exitGO on and off.
        Common.Instance.ShowExitCanvas();
        Assert.True(exit.activeSelf);
        Common.Instance.HideExitCanvas();
        Assert.False(exit.activeSelf);
        // A loaded scene is logged to both handlers as a "Screen: " event.
        Assert.Equal(new[] { "Analytics.CustomEvent: Screen: Menu", "AppMetrica.ReportEvent: Screen: Menu" },
            Capture(() => Common.Instance.OnSceneWasLoaded("Menu")));
    }
}
