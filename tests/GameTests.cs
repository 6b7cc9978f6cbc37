/*
 * xUnit checks of the scene built by Program.Load, each driving the engine loop through Play or
 * Frame and asserting on positions, active states and component fields. Every test calls Load
 * first to reset the static engine state.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Program;

// One class, as the engine's state is static.
public class GameTests
{
    private static float[] Z<T>() where T : Component =>
        All<T>().Where(c => c.gameObject.activeInHierarchy).Select(c => c.transform.localPosition.z).Order().ToArray();

    [Fact]
    public void World()
    {
        var world = Load().World;
        Play(8);
        Assert.Equal(new[] { 0f, 100, 200, 300, 400 }, Z<LandTileController>());
        // Range(-5, 42) gives scenery every 10 units from −50 to 360, minus any position within 30
        // of an active station.
        Assert.Equal(Enumerable.Range(-5, 42).Select(i => i * 10f).Where(z => Z<StationController>().All(s => System.Math.Abs(s - z) > 30)), Z<WorldObjectController>());
        int pooled = All<WorldObjectController>().Length;
        world.transform.position = new Vector3(0, -1, 0);
        world.Init(1);
        Assert.Equal(pooled, All<WorldObjectController>().Length);
    }

    [Fact]
    public void NextStation()
    {
        var world = Load().World;
        Frame();
        world.transform.position = new Vector3(0, -1, -30);
        // The expected distance is −23, and only IsTrainAtStation(true) returns true.
        Assert.Equal((-23f, false, true), (world.GetDistanceToNextStation(), world.IsTrainAtStation(), world.IsTrainAtStation(true)));
    }

    [Fact]
    public void Rain()
    {
        var (rain, last, raining) = (Load().Rain.gameObject, 0.02f, false);
        for (Frame(); Time.time < 130; Frame())
            if (rain.activeSelf != raining)
            {
                // The first frame ends at 0.02 s, hence last's starting value; each rain toggle
                // must come 5 to 60.05 s after the previous one.
                Assert.InRange(Time.time - last, 5, 60.05f);
                (last, raining) = (Time.time, !raining);
            }
        Assert.True(last > 10);
    }

    [Fact]
    public void Zombies()
    {
        Load().Speed = 0;
        // Index 1 is the zombie added at z 60; its mobility is set before its first Awake.
        var zombie = All<ZombieController>()[1];
        Set(zombie, new { mobility = 1f });
        var walker = zombie.transform;
        Vector3 Step() { var from = walker.localPosition; Frame(); return walker.localPosition - from; }
        Play(1.9f);
        // With Speed 0 the world holds still, so one frame must move the walker 0.02 units along
        // its rotated +z.
        Assert.True(Vector3.Distance(walker.rotation * new Vector3(0, 0, 0.02f), Step()) < 1e-3f);
        zombie.gameObject.SendMessage("OnTriggerEnter", All<Collider>()[0]);
        for (int i = 0; i < 98; i++) Assert.Equal(default, Step());
    }

    [Fact]
    public void StopSign()
    {
        Load();
        Play(1.9f);
        Assert.Equal(0.88f, All<Image>()[0].color.a, 0.05f);
    }

    [Fact]
    public void TrainButton()
    {
        var player = Load().Player;
        Frame();
        player.Trains = new[] { null, new TrainData { Logo = new Sprite() } };
        player.CurrentTrain = 1;
        var button = All<Image>()[1];
        button.gameObject.SetActive(false);
        button.gameObject.SetActive(true);
        // Re-enabling the button must pick up the current train's logo through OnEnable.
        Assert.Equal(player.Trains[1].Logo, button.sprite);
    }
}
