// Stand-in for the Zenject dependency-injection library: [Inject] fields and bound instances.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using static System.Reflection.BindingFlags;

namespace Zenject;

public class InjectAttribute : Attribute { }

public class DiContainer
{
    private readonly Dictionary<Type, object> _bound = new();

    public DiContainer() => BindInstance(this);

    public void BindInstance<T>(T instance) => _bound[typeof(T)] = instance;

    // A field whose type is not bound throws.
    public void Inject(object target)
    {
        for (var type = target.GetType(); type != null; type = type.BaseType)
            foreach (var f in type.GetFields(Instance | Public | NonPublic | DeclaredOnly))
                if (f.IsDefined(typeof(InjectAttribute))) f.SetValue(target, _bound[f.FieldType]);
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
