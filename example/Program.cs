/*
 * Builds a small scene of game objects, runs it frame by frame on the engine loop and prints one
 * status line per simulated second; the tests reuse Load, Play, Frame, Set and All. Load resets
 * the engine state and must come before any Play or Frame. On the first frame, SceneContext's
 * Awake installs Game's bindings and injects every MonoBehaviour before any Start runs. Frame
 * advances the loop by 0.02 s and then sends OnTriggerEnter to zombies itself, based on distance.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Zenject;
using static System.Reflection.BindingFlags;

// The host: builds the scene as the editor would and plays it. Arguments: seconds, seed.
public static class Program
{
    private static readonly HashSet<ZombieController> Touching = new();
    private static Collider _front;

    public static void Main(string[] args)
    {
        // With a second argument the run is seeded, so Random draws such as station passenger
        // counts repeat; without it each run differs.
        if (args.Length > 1) Random.InitState(int.Parse(args[1]));
        var world = Load().World;
        // The first argument is the number of simulated seconds, 30 by default; each pass plays 50
        // frames of 0.02 s.
        for (int i = 1; i <= int.Parse(args.Length > 0 ? args[0] : "30"); i++)
        {
            Play(1);
            // Images come back in the order Load added them: index 0 is the stop sign and index 1
            // is the train button.
            var images = All<Image>();
            // A null next station prints as an empty field.
            System.Console.WriteLine($"{i}s z {world.transform.position.z:0} tiles {Active<LandTileController>()} objects {Active<WorldObjectController>()} " +
                $"station {world.GetNextStation()?.transform.position.z:0} {world.IsTrainAtStation()} rain {Active<RainController>()} alpha {images[0].color.a:0.00} " +
                $"logo {images[1].sprite.name} walking {All<Animator>().Count(a => a.GetBool("Move"))} of {All<Animator>().Length}");
        }
    }

    public static Game Load()
    {
        // Empties the engine's static component and coroutine lists and sets time to 0, so each
        // Load starts a fresh scene.
        PlayerLoop.Clear();
        var game = Add<Game>("Game");
        // Game is both the installer and a MonoBehaviour on the same object as the SceneContext
        // that runs it.
        game.gameObject.AddComponent<SceneContext>().Installers.Add(game);
        game.World = Add<WorldController>("World");
        game.Rain = Add<RainController>("Rain");
        Add<Image>("Stop sign").gameObject.AddComponent<StopAnimation>();
        Add<Image>("Train button").gameObject.AddComponent<TrainButton>();
        _front = Add<Collider>("Train front");
        _front.gameObject.tag = "MainCamera";
        // The tuple array's element type is (int, float), so 0 becomes 0f. z is the zombie's local
        // z under the world, so zombies move with it.
        foreach (var (z, mobility) in new[] { (30, 0), (60, 0.5f) })
        {
            var animator = Add<Animator>("Zombie", game.World.transform, z);
            var rigidbody = animator.gameObject.AddComponent<Rigidbody>();
            // Set writes the zombie's private serialized fields by name, so each property here
            // must match such a field and its type.
            Set(animator.gameObject.AddComponent<ZombieController>(), new { animator, rigidbody, speedMove = 1f, rotationSpeed = 5f, mobility });
        }
        var assets = new GameObject("Assets").transform;
        // Children of this inactive object are inactive in the hierarchy, so the station and
        // signal originals get no Awake, Start or Update; clones made from them keep their own
        // activeSelf.
        assets.gameObject.SetActive(false);
        WorldObject Beside(float x, string sprite, GameObject prefab = null) => new() { Sprite = new Sprite { name = sprite }, Prefab = prefab, Offset = new Vector3(x, 0, 0) };
        game.Objects = new ObjectCollection
        {
            Stations = new[] { Add<StationController>("Station A", assets).gameObject, Add<StationController>("Station B", assets).gameObject },
            Objects = new List<WorldObject> { Beside(-8, "Tree"), Beside(8, "Bush") },
            PrefabObjects = new List<WorldObject> { Beside(4, null, Add<SpriteRenderer>("Signal", assets).gameObject) },
        };
        game.Player = new PlayerData { Trains = new[] { new TrainData { Logo = new Sprite { name = "Express" }, MaxPassengers = 40 } } };
        return game;
    }

    /// <summary>
    /// Play(1.9f) runs 95 frames, which is 1.9 s of game time.
    /// </summary>
    public static void Play(float seconds) { for (int i = 0; i < seconds * 50; i++) Frame(); }

    // Physics: a zombie just come within 1.5 of the front is hit.
    public static void Frame()
    {
        PlayerLoop.Frame(0.02f);
        // A zombie triggers once when it comes within 1.5 units of the front; it leaves Touching
        // at 1.5 or more, so coming back triggers again. With the world at Speed 10 and a zombie
        // held at local z 30, the distance drops under 1.5 at about 2.85 s.
        foreach (var zombie in All<ZombieController>())
            if (Vector3.Distance(zombie.transform.position, _front.transform.position) >= 1.5f)
                Touching.Remove(zombie);
            else if (Touching.Add(zombie))
            {
                zombie.gameObject.SendMessage("OnTriggerEnter", _front);
                System.Console.WriteLine($"{Time.time:0.00}s: hit {zombie.name}");
            }
    }

    // Sets serialized fields.
    public static void Set(object target, object fields)
    {
        // GetField finds only non-public instance fields, and not private fields of a base class;
        // a name with no match gives null, so SetValue throws.
        foreach (var p in fields.GetType().GetProperties())
            target.GetType().GetField(p.Name, Instance | NonPublic).SetValue(target, p.GetValue(fields));
    }

    /// <summary>
    /// Returns every registered component of type T, active or not, in the order they were added.
    /// </summary>
    public static T[] All<T>() => Object.FindObjectsOfType<T>();

    private static int Active<T>() where T : Component => All<T>().Count(c => c.gameObject.activeInHierarchy);

    private static T Add<T>(string name, Transform parent = null, float z = 0) where T : Component
    {
        var go = new GameObject(name);
        go.transform.SetParent(parent);
        // The position is set after parenting, so z is relative to the parent.
        go.transform.localPosition = new Vector3(0, 0, z);
        return go.AddComponent<T>();
    }
}
