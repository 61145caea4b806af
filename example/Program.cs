// Does the host's part that Unity and AC do in the game: builds the scene in code, wires what the
// inspector would, steps frames and runs the actions, and prints what comes back.
using System;
using AC;
using AndroidTools;
using DraroTro;
using SylaVio;
using UnityEngine;

class Program
{
    class PrintingListener : AdCommercialListener
    {
        public void OnAdCommercialLoaded() { Console.WriteLine("listener: loaded"); }
        public void OnAdCommercialFailedToLoad() { Console.WriteLine("listener: failed to load"); }
        public void OnAdCommercialShown() { Console.WriteLine("listener: shown"); }
        public void OnAdCommercialClosed() { Console.WriteLine("listener: closed"); }
        public void OnAdCommercialFinished() { Console.WriteLine("listener: finished"); }
    }

    // Runs an action as AC's ActionList does: again after the seconds it returns, until it returns 0.
    static void RunAction(AC.Action action)
    {
        // Cleared so Run treats this call as the action's start, as ActionListAsset.Interact does.
        action.isRunning = false;
        // A returned wait above 0 means the action is not done. The host steps that long, and then
        // Run is called again.
        for (float wait = action.Run(); wait > 0f; wait = action.Run())
        {
            Host.Frame(wait);
        }
    }

    static void Main()
    {
        Console.WriteLine("== 1. Common: ads and analytics");
        GameObject exitGO = new GameObject("ExitCanvas");
        // Starts hidden, so the prints below show ShowExitCanvas and HideExitCanvas changing it.
        exitGO.SetActive(false);
        GameObject commonGO = new GameObject("Common");
        Common common = commonGO.AddComponent<Common>();
        common.exitGO = exitGO;
        common.unityAnalyticHandler = commonGO.AddComponent<UnityGameAnalyticHandler>();
        common.appMetricaHandler = commonGO.AddComponent<AppMetricaHandler>();
        // One frame lets Common set itself up before Common.Instance is read. The tests'
        // StartCommon does the same.
        Host.Frame(0.1f);
        // Set before Show, because ad events raised while no listener is set never reach one.
        Common.Instance.SetCommercialListener(new PrintingListener());
        AdCommercial ads = Common.Instance.GetAdCommercial();
        Console.WriteLine("canShowCommercial: " + ads.canShowCommercial() + ", isLoaded: " + ads.isLoaded());
        ads.Show();
        // Common hands ad events to the listener on the next frame, so the listener lines print
        // only after this frame.
        Host.Frame(0.1f);
        Console.WriteLine("canShowCommercial after Show: " + ads.canShowCommercial());
        GameAnalytics analytics = Common.Instance.GetGameAnalytics();
        analytics.LogEvent("Menu", "Play");
        analytics.LogEvent("Level", "Complete", "level 1", 120);
        analytics.StartSession();
        analytics.EndSession();
        Common.Instance.OnSceneWasLoaded("Menu");
        Host.Pause(true);
        Host.Pause(false);
        Common.Instance.ShowExitCanvas();
        Console.WriteLine("exit canvas shown: " + exitGO.activeSelf);
        Common.Instance.HideExitCanvas();
        Console.WriteLine("exit canvas shown: " + exitGO.activeSelf);

        Console.WriteLine("== 2. BackButton on Android");
        // BackButton clicks only on Android, so the platform is set before the button is made.
        Application.platform = RuntimePlatform.Android;
        BackButton back = new GameObject("BackButton").AddComponent<BackButton>();
        back.onClick.AddListener(Common.Instance.ShowExitCanvas);
        back.onClick.AddListener(() => Console.WriteLine("onClick at " + Time.realtimeSinceStartup.ToString("F2") + " s"));
        // A 0.2 s hold is under the quarter second a press needs, so this one gives no click.
        Console.WriteLine("Escape held from " + Time.realtimeSinceStartup.ToString("F2") + " s for 0.2 s, then released");
        Host.SetKey(KeyCode.Escape, true);
        for (int i = 0; i < 4; i++) Host.Frame(0.05f);
        Host.SetKey(KeyCode.Escape, false);
        // One frame with the key up, so the next hold counts as a new press.
        Host.Frame(0.1f);
        // This 0.5 s hold passes the quarter second once, giving one click that also shows the
        // exit canvas.
        Console.WriteLine("Escape held from " + Time.realtimeSinceStartup.ToString("F2") + " s for 0.5 s");
        Host.SetKey(KeyCode.Escape, true);
        for (int i = 0; i < 10; i++) Host.Frame(0.05f);
        Host.SetKey(KeyCode.Escape, false);
        Console.WriteLine("exit canvas shown: " + exitGO.activeSelf);

        Console.WriteLine("== 3. GeneralSharing");
        GeneralSharing sharing = new GameObject("Sharing").AddComponent<GeneralSharing>();
        sharing.ShareMessage("Try this game");
        Host.Frame(0.1f);
        sharing.OnShareTextWithImage(new Texture2D(8, 8), "My score");
        Host.Frame(0.1f);

        Console.WriteLine("== 4. AppLauncher");
        AppLacuncherItem[] items = {
            new AppLacuncherItem { bundleId = "com.example.puzzle", appId = 100001 },
            new AppLacuncherItem { bundleId = "com.example.racing", appId = 100002 } };
        foreach (AppLauncherHandler handler in new AppLauncherHandler[] { new AndroidAppLauncherHandler(), new EditorAppLauncherHandler(), new IosAppLauncherHandler() })
        {
            Console.WriteLine("-- " + handler.GetType().Name);
            foreach (AppLacuncherItem item in items) new AppLauncher(handler).OpenApp(item);
        }

        Console.WriteLine("== 5. Sample based music");
        // Seeded so the random choice between the middle tracks comes out the same on each run.
        UnityEngine.Random.InitState(7);
        string[] clips = { "Intro", "Theme A", "Theme B" };
        for (int id = 0; id < clips.Length; id++)
        {
            // At 44100 Hz, 44100 * (3 - id) samples give clips of 3, 2 and 1 s.
            KickStarter.settingsManager.musicStorages.Add(new MusicStorage { ID = id, audioClip = AudioClip.Create(clips[id], 44100 * (3 - id), 2, 44100, false) });
        }
        // Runs before the SampleMusicEngine object exists, so this logs that the prefab cannot be
        // found.
        RunAction(new ActionSampleMusic { musicAction = ActionSampleMusic.MusicSampleAction.Play });
        SampleBaseMusic music = new GameObject("SampleMusicEngine").AddComponent<SampleBaseMusic>();
        RunAction(new ActionSampleMusic { musicAction = ActionSampleMusic.MusicSampleAction.AddTrak, stage = SampleBaseMusicState.Start, trackID = 0 });
        RunAction(new ActionSampleMusic { musicAction = ActionSampleMusic.MusicSampleAction.AddTrak, stage = SampleBaseMusicState.Middle, trackID = 1, probability = 1f, probabilityReplay = 0.5f });
        RunAction(new ActionSampleMusic { musicAction = ActionSampleMusic.MusicSampleAction.AddTrak, stage = SampleBaseMusicState.Middle, trackID = 2, probability = 2f, probabilityReplay = 1f });
        RunAction(new ActionSampleMusic { musicAction = ActionSampleMusic.MusicSampleAction.Play });
        float musicStart = Time.realtimeSinceStartup;
        bool wasPlaying = false;
        for (int i = 0; i < 200; i++)
        {
            // Prints only on the frame where playback starts, not on every frame it goes on.
            if (music.audioSource.isPlaying && !wasPlaying)
            {
                Console.WriteLine((Time.realtimeSinceStartup - musicStart).ToString("F1") + " s: playing " + music.audioSource.clip.name);
            }
            wasPlaying = music.audioSource.isPlaying;
            Host.Frame(0.1f);
        }
        RunAction(new ActionSampleMusic { musicAction = ActionSampleMusic.MusicSampleAction.Stop });
        int playingFrames = 0;
        for (int i = 0; i < 50; i++)
        {
            Host.Frame(0.1f);
            if (music.audioSource.isPlaying) playingFrames++;
        }
        // Stop should keep the music stopped, so 0 of 50 is expected here.
        Console.WriteLine("frames with music in the 5 s after Stop: " + playingFrames + " of 50");
        RunAction(new ActionSampleMusic { musicAction = ActionSampleMusic.MusicSampleAction.ClearTraks });

        Console.WriteLine("== 6. Move along path");
        Moveable boat = new GameObject("Boat").AddComponent<Moveable>();
        Paths path = new GameObject("Path").AddComponent<Paths>();
        // The legs are 2 and 6 long, 8 in all. Over 8 s the boat should reach node 1 at 2 s and
        // node 2 at 8 s.
        path.nodes.AddRange(new[] { new Vector3(0, 0, 0), new Vector3(2, 0, 0), new Vector3(8, 0, 0) });
        ActionListAsset arrival = new ActionListAsset();
        arrival.actions.Add(new ActionSampleMusic { musicAction = ActionSampleMusic.MusicSampleAction.AddTrak, stage = SampleBaseMusicState.Start, trackID = 0 });
        arrival.actions.Add(new ActionSampleMusic { musicAction = ActionSampleMusic.MusicSampleAction.Play });
        // Only node 1 has a command, so the music starts when the boat reaches (2, 0, 0).
        path.nodeCommands.AddRange(new[] { new NodeCommand(), new NodeCommand { actionListAsset = arrival }, new NodeCommand() });
        boat.transform.position = path.nodes[0];
        ActionObjectMove move = new ActionObjectMove { objectToMove = boat, movePath = path, transitionTime = 8f, willWait = true };
        float moveStart = Time.realtimeSinceStartup;
        Console.WriteLine("0.00 s: at " + boat.transform.position + ", path length " + path.GetTotalLength() + ", transitionTime 8 s");
        move.isRunning = false;
        for (float wait = move.Run(); wait > 0f; )
        {
            Host.Frame(wait);
            // Read before Run, which may set the next leg moving. The print comes after Run, so it
            // shows what the node's command started.
            bool arrived = !boat.IsMoving(move.transformType);
            wait = move.Run();
            if (arrived)
            {
                Console.WriteLine((Time.realtimeSinceStartup - moveStart).ToString("F2") + " s: at " + boat.transform.position + ", music playing " + music.audioSource.isPlaying);
            }
        }
        // With one node left, Run returns 0 at once and the boat stays where it is.
        path.nodes.RemoveRange(1, 2);
        RunAction(move);
        Console.WriteLine("one-node path: ended at once, still at " + boat.transform.position);

        Console.WriteLine("== 7. Quit");
        // Sends OnApplicationQuit to every behaviour, so components that act on quitting report
        // here.
        Application.Quit();
    }
}
