// Stand-in for the Zenject dependency-injection library.
using System;
using System.Collections.Generic;
using UnityEngine;
using static System.Reflection.BindingFlags;

namespace Zenject;

public class InjectAttribute : Attribute { }

public class DiContainer
{
    private readonly Dictionary<Type, object> _bound = new();

    public DiContainer() => BindInstance(this);

    public void BindInstance<T>(T instance) => _bound[typeof(T)] = instance;

    /// <summary>
    /// Only [Inject] fields are filled here, keyed by exact field type; real Zenject also injects
    /// properties and methods.
    /// </summary>
    public void Inject(object target)
    {
        foreach (var f in target.GetType().GetFields(Instance | Public | NonPublic))
            if (f.IsDefined(typeof(InjectAttribute), false)) f.SetValue(target, _bound[f.FieldType]);
    }
}

public abstract class MonoInstaller : MonoBehaviour
{
    [Inject] protected DiContainer Container;
    public abstract void InstallBindings();
}

public class SceneContext : MonoBehaviour
{
    public List<MonoInstaller> Installers = new();

    private void Awake()
    {
        var container = new DiContainer();
        foreach (var installer in Installers)
        {
            container.Inject(installer);
            installer.InstallBindings();
        }
        foreach (var m in FindObjectsOfType<MonoBehaviour>()) container.Inject(m);
    }
}
