using System;
using System.Collections.Generic;
using System.IO;
using SylaVio;
using UnityEngine;

// The engine's scene and time are shared, so the tests run one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Leaves the scene empty and the platform as it was after each test.
/// </summary>
public class SceneTest : IDisposable
{
    public void Dispose()
    {
        Host.Clear();
        Application.platform = RuntimePlatform.LinuxPlayer;
    }

    protected static string[] Capture(System.Action action)
    {
        TextWriter console = Console.Out;
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        try
        {
            action();
        }
        finally
        {
            Console.SetOut(console);
        }
        return output.ToString().Split(Environment.NewLine, StringSplitOptions.RemoveEmptyEntries);
    }

    protected static void Frames(int count, float seconds)
    {
        for (int i = 0; i < count; i++)
        {
            Host.Frame(seconds);
        }
    }

    protected class Recorder : AdCommercialListener
    {
        public List<string> events = new List<string>();

        public void OnAdCommercialLoaded() { events.Add("Loaded"); }
        public void OnAdCommercialFailedToLoad() { events.Add("FailedToLoad"); }
        public void OnAdCommercialShown() { events.Add("Shown"); }
        public void OnAdCommercialClosed() { events.Add("Closed"); }
        public void OnAdCommercialFinished() { events.Add("Finished"); }
    }
}
