using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Zenject;

// The host's part: builds the scene that the editor would hold, plays it, reports contacts.
public static class Program
{
    private static readonly HashSet<ZombieController> Touching = new();
    private static Collider _front;

    // Arguments: seconds to play (30), a seed for Random.
    public static void Main(string[] args)
    {
        if (args.Length > 1) Random.InitState(int.Parse(args[1]));
        var world = Load().World;
        for (int i = 1; i <= 50 * int.Parse(args.Length > 0 ? args[0] : "30"); i++)
        {
            Frame();
            if (i % 50 == 0)
                System.Console.WriteLine($"{i / 50}s: world z {world.transform.position.z:0}, {Active<LandTileController>()} tiles, " +
                    $"{Active<WorldObjectController>()} objects, next station z {world.GetNextStation()?.transform.position.z:0}, " +
                    $"at station {world.IsTrainAtStation()}, {(Active<RainController>() > 0 ? "rain" : "dry")}, stop alpha {Image<StopAnimation>().color.a:0.00}, " +
                    $"logo {Image<TrainButton>().sprite.name}, walking {Object.FindObjectsOfType<Animator>().Count(a => a.GetBool("Move"))} of {Active<Animator>()}");
        }
    }

    public static Game Load()
    {
        PlayerLoop.Clear();
        Touching.Clear();
        var game = new GameObject("Game").AddComponent<Game>();
        game.gameObject.AddComponent<SceneContext>().Installers.Add(game);
        game.World = new GameObject("World").AddComponent<WorldController>();
        game.Rain = new GameObject("Rain").AddComponent<RainController>();
        new GameObject("Stop sign").AddComponent<Image>().gameObject.AddComponent<StopAnimation>();
        new GameObject("Train button").AddComponent<Image>().gameObject.AddComponent<TrainButton>();
        _front = new GameObject("Train front") { tag = "MainCamera" }.AddComponent<Collider>();
        GameObject Child(string name, Transform parent, float z = 0)
        {
            var go = new GameObject(name);
            go.transform.SetParent(parent);
            go.transform.localPosition = new Vector3(0, 0, z);
            return go;
        }
        foreach (var (z, mobility) in new[] { (30, 0), (60, 0.5f) })
        {
            var go = Child("Zombie", game.World.transform, z);
            var zombie = go.AddComponent<ZombieController>();
            Set(zombie, "animator", go.AddComponent<Animator>());
            Set(zombie, "rigidbody", go.AddComponent<Rigidbody>());
            Set(zombie, "speedMove", 1f);
            Set(zombie, "rotationSpeed", 5f);
            Set(zombie, "mobility", mobility);
        }
        var assets = new GameObject("Assets").transform;
        assets.gameObject.SetActive(false);
        WorldObject Beside(float x) => new WorldObject { Sprite = new Sprite { name = x < 0 ? "Tree" : "Bush" }, Offset = new Vector3(x, 0, 0) };
        game.Objects = new ObjectCollection
        {
            Stations = new[] { Child("Station A", assets), Child("Station B", assets) },
            Objects = new List<WorldObject> { Beside(-8), Beside(8) },
            PrefabObjects = new List<WorldObject> { new WorldObject { Prefab = Child("Signal", assets), Offset = new Vector3(4, 0, 0) } },
        };
        foreach (var station in game.Objects.Stations) station.AddComponent<StationController>();
        game.Player = new PlayerData { Trains = new[] { new TrainData { Logo = new Sprite { name = "Express" }, MaxPassengers = 40 } } };
        return game;
    }

    // A frame of 1/50 s, then the physics: a zombie just come within 1.5 of the front is hit.
    public static void Frame()
    {
        PlayerLoop.Frame(0.02f);
        foreach (var zombie in Object.FindObjectsOfType<ZombieController>())
        {
            if (Vector3.Distance(zombie.transform.position, _front.transform.position) >= 1.5f)
                Touching.Remove(zombie);
            else if (Touching.Add(zombie))
            {
                zombie.gameObject.SendMessage("OnTriggerEnter", _front);
                System.Console.WriteLine($"{Time.time:0.00}s: the train hits {zombie.name}");
            }
        }
    }

    // Sets a serialized field as the editor would.
    public static void Set(object target, string field, object value) =>
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);

    public static Image Image<T>() where T : Component => Object.FindObjectsOfType<T>()[0].GetComponent<Image>();

    private static int Active<T>() where T : Component => Object.FindObjectsOfType<T>().Count(c => c.gameObject.activeInHierarchy);
}
