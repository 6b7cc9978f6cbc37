/*
 * Binds the scene's shared instances into the container, keyed by their declared types, so
 * injected fields elsewhere receive them. Start passes the current train's passenger limit to the
 * world. Each Update slides the world toward −z at Speed units per second, which is 0.2 per 0.02 s
 * frame.
 */
using UnityEngine;
using Zenject;

public class Game : MonoInstaller
{
    public WorldController World;
    public RainController Rain;
    public ObjectCollection Objects;
    public PlayerData Player;
    public float Speed = 10;

    public override void InstallBindings()
    {
        Container.BindInstance(Rain);
        Container.BindInstance(Objects);
        Container.BindInstance(Player);
        Container.BindInstance<IStaticDataManager>(new StaticDataManager());
        Container.BindInstance(new GOStack<LandTileController>());
        Container.BindInstance(new GOStack<WorldObjectController>());
    }

    private void Start()
    {
        World.Init(Player.GetCurrentTrain().MaxPassengers);
    }

    private void Update()
    {
        World.transform.position -= new Vector3(0, 0, Speed * Time.deltaTime);
    }
}
