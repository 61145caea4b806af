using System.Collections.Generic;
using System.Reflection;
using AC;
using UnityEngine;
using Xunit;

public class ACTests : SceneTest
{
    /// <summary>
    /// Records the boat's position each time it runs, so the test sees where the node command
    /// fired.
    /// </summary>
    class Probe : AC.Action
    {
        public Moveable watched;
        public List<Vector3> seen = new List<Vector3>();

        public override float Run()
        {
            seen.Add(watched.transform.position);
            return 0f;
        }
    }

    [Fact]
    public void MoveAlongPathGivesEachSegmentItsShareAndRunsTheNodeCommandOnArrival()
    {
        Moveable boat = new GameObject("Boat").AddComponent<Moveable>();
        Paths path = new GameObject("Path").AddComponent<Paths>();
        path.nodes.AddRange(new[] { new Vector3(0, 0, 0), new Vector3(2, 0, 0), new Vector3(8, 0, 0) });
        Probe probe = new Probe { watched = boat };
        ActionListAsset asset = new ActionListAsset();
        asset.actions.Add(probe);
        path.nodeCommands.AddRange(new[] { new NodeCommand(), new NodeCommand { actionListAsset = asset }, new NodeCommand() });
        // 8 s over legs of 2 and 6 gives 2 s and 6 s. The arrival ranges allow 0.05 s, since the
        // last frame may overshoot.
        ActionObjectMove move = new ActionObjectMove { objectToMove = boat, movePath = path, transitionTime = 8f, willWait = true };

        float start = Time.realtimeSinceStartup;
        List<float> arrivals = new List<float>();
        for (float wait = move.Run(); wait > 0f; wait = move.Run())
        {
            Host.Frame(wait);
            // Read before the next Run, which may set the next leg moving.
            if (!boat.IsMoving(move.transformType)) arrivals.Add(Time.realtimeSinceStartup - start);
        }

        Assert.Equal(2, arrivals.Count);
        Assert.InRange(arrivals[0], 2f, 2.05f);
        Assert.InRange(arrivals[1], 8f, 8.05f);
        Assert.Equal(path.nodes[2], boat.transform.position);
        // The probe ran once, at node 1. The start and end nodes have empty commands.
        Assert.Equal(new[] { path.nodes[1] }, probe.seen);

        path.nodes.RemoveRange(1, 2);
        // With one node, Run ends at once and the boat keeps its last position.
        Assert.Equal(0f, move.Run());
        Assert.Equal(new Vector3(8, 0, 0), boat.transform.position);
    }

    static void Run(ActionSampleMusic.MusicSampleAction musicAction, SampleBaseMusicState stage = SampleBaseMusicState.Start, int trackID = 0)
    {
        new ActionSampleMusic { musicAction = musicAction, stage = stage, trackID = trackID, probability = 1f, probabilityReplay = 1f }.Run();
    }

    [Fact]
    public void SampleMusicPlaysTheStartClipThenAMiddleOneAndStopKeepsItStopped()
    {
        // 100 samples at 100 Hz make a 1 s clip, and the theme's 50 samples make 0.5 s. After 12
        // frames (1.2 s) the intro is over and the theme plays.
        AudioClip intro = AudioClip.Create("Intro", 100, 1, 100, false);
        AudioClip theme = AudioClip.Create("Theme", 50, 1, 100, false);
        KickStarter.settingsManager.musicStorages.AddRange(new[] { new MusicStorage { ID = 1, audioClip = intro }, new MusicStorage { ID = 2, audioClip = theme } });
        try
        {
            // Play before the SampleMusicEngine object exists logs this error instead of playing.
            Assert.Contains("Error: Cannot find SampleMusicEngine prefab in /AdventureCreator/Resources - did you import AC completely?",
                Capture(() => Run(ActionSampleMusic.MusicSampleAction.Play)));

            SampleBaseMusic music = new GameObject("SampleMusicEngine").AddComponent<SampleBaseMusic>();
            Run(ActionSampleMusic.MusicSampleAction.AddTrak, SampleBaseMusicState.Start, 1);
            Run(ActionSampleMusic.MusicSampleAction.AddTrak, SampleBaseMusicState.Middle, 2);
            Run(ActionSampleMusic.MusicSampleAction.Play);
            Assert.True(music.audioSource.isPlaying);
            Assert.Same(intro, music.audioSource.clip);

            Frames(12, 0.1f);
            Assert.True(music.audioSource.isPlaying);
            Assert.Same(theme, music.audioSource.clip);

            Run(ActionSampleMusic.MusicSampleAction.Stop);
            // Two seconds is longer than either clip, so a clip that started after Stop would show
            // up here.
            for (int i = 0; i < 20; i++)
            {
                Host.Frame(0.1f);
                Assert.False(music.audioSource.isPlaying);
            }
        }
        finally
        {
            // KickStarter.settingsManager is static, so the storages are cleared for the next test
            // even when an assert fails.
            KickStarter.settingsManager.musicStorages.Clear();
        }
    }

    [Fact]
    public void ValueSelectorGivesANewPickItsReplayWeightCutsARepeatAndSpreadsTheRest()
    {
        ValueSelector<int> selector = new ValueSelector<int>();
        selector.AddValue(7, 1f, 1f);
        selector.AddValue(8, 0f, 0.5f);
        selector.AddValue(9, 0f, 0.5f);
        // Read by reflection, so renaming the private values field breaks this test.
        List<DataProbability<int>> values = (List<DataProbability<int>>) typeof(ValueSelector<int>)
            .GetField("values", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(selector);

        // 7 is the only value with weight, so it is picked. As a new pick it takes its replay
        // weight of 1, and 8 and 9 stay at 0.
        Assert.Equal(7, selector.SelectNext());
        Assert.Equal(new[] { 1f, 0f, 0f }, values.ConvertAll(v => v.probability));

        // Picking 7 again cuts it to 2/3, and the other two share the remaining 1/3 equally.
        Assert.Equal(7, selector.SelectNext());
        Assert.Equal(2f / 3, values[0].probability, 5);
        Assert.Equal(1f / 6, values[1].probability, 5);
        Assert.Equal(1f / 6, values[2].probability, 5);

        // A replay weight above the whole sum leaves the others at 0, not below.
        selector.Clear();
        selector.AddValue(7, 0f, 1f);
        selector.AddValue(8, 0.1f, 1f);
        selector.AddValue(9, 0.1f, 1f);
        selector.SelectNext();
        Assert.DoesNotContain(values, v => v.probability < 0);
    }
}
