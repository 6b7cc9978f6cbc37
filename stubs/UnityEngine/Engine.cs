// Stand-in for the UnityEngine game engine: no rendering, no physics solver.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using static System.Reflection.BindingFlags;
using N = System.Numerics;

namespace UnityEngine;

public class Object
{
    private protected static readonly List<Component> All = new();
    private protected static readonly List<(MonoBehaviour Owner, IEnumerator It, float Due)> Routines = new();
    private protected static readonly List<Action> PhysicsStep = new();
    private static int _ids;
    private int _id = ++_ids;
    public virtual string name { get; set; }
    public int GetInstanceID() => _id;

    /// <summary>
    /// Unity copies the whole hierarchy and wakes an active clone at once; this copies only the
    /// original's own components, field by field, loop stage included.
    /// </summary>
    public static GameObject Instantiate(GameObject original, Transform parent = null)
    {
        var go = new GameObject { name = original.name + "(Clone)", activeSelf = original.activeSelf };
        foreach (var c in original.components) go.Attach((Component)c.MemberwiseClone())._id = ++_ids;
        go.transform.parent = parent;
        return go;
    }

    /// <summary>
    /// Unity destroys at the end of the frame and also accepts components; here the GameObject's
    /// components leave the registry at once.
    /// </summary>
    public static void Destroy(Object o) => All.RemoveAll(((GameObject)o).components.Contains);

    /// <summary>
    /// Unity skips inactive objects by default; this returns them too.
    /// </summary>
    public static T[] FindObjectsOfType<T>() => All.OfType<T>().ToArray();

    private protected static void Call(object target, string method, params object[] args) =>
        target.GetType().GetMethod(method, Instance | Public | NonPublic)?.Invoke(target, args);

    private protected static void Step(MonoBehaviour owner, IEnumerator it)
    {
        // Only WaitForSeconds may be yielded; Unity also accepts null and other yield
        // instructions.
        if (it.MoveNext()) Routines.Add((owner, it, Time.time + ((WaitForSeconds)it.Current).seconds));
    }
}

public class GameObject : Object
{
    public Transform transform => (Transform)components[0];
    internal readonly List<Component> components = new();
    public bool activeSelf { get; internal set; } = true;
    public bool activeInHierarchy => activeSelf && (transform.parent?.gameObject.activeInHierarchy ?? true);
    public string tag;

    internal GameObject() { }

    public GameObject(string name) { this.name = name; Attach(new Transform()); }

    public T AddComponent<T>() where T : Component => (T)Attach(Activator.CreateInstance<T>());

    internal Component Attach(Component c) { c.gameObject = this; components.Add(c); All.Add(c); return c; }

    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

    /// <summary>
    /// Unity calls only MonoBehaviours and by default logs an error when none has the method; here
    /// every component is tried, silently.
    /// </summary>
    public void SendMessage(string method, object value) => components.ForEach(c => Call(c, method, value));

    /// <summary>
    /// Unity also sends OnDisable and wakes a first-activated object at once; here only OnEnable is
    /// sent, and Awake waits for the next frame.
    /// </summary>
    public void SetActive(bool value)
    {
        if (activeSelf == value) return;
        activeSelf = value;
        foreach (var m in components.OfType<MonoBehaviour>())
        {
            if (!value) m.StopAllCoroutines();
            else if (m.stage > 0 && activeInHierarchy) Call(m, "OnEnable");
        }
    }
}

public class Component : Object
{
    public GameObject gameObject { get; internal set; }
    public Transform transform => gameObject.transform;
    public override string name { get => gameObject.name; set => gameObject.name = value; }
    public T GetComponent<T>() => gameObject.GetComponent<T>();
    public bool CompareTag(string tag) => gameObject.tag == tag;
}

public class Transform : Component
{
    public Vector3 localPosition;
    public Quaternion rotation = Quaternion.identity;
    internal Transform parent;

    public Vector3 position
    {
        get => parent == null ? localPosition : parent.position + localPosition;
        set => localPosition = parent == null ? value : value - parent.position;
    }

    public void SetParent(Transform p) { var world = position; parent = p; position = world; }
}

public class MonoBehaviour : Component
{
    internal int stage; // 1 once awake, 2 once started

    public void StartCoroutine(IEnumerator routine) => Step(this, routine);
    public void StopAllCoroutines() => Routines.RemoveAll(r => r.Owner == this);
    public void Invoke(string method, float seconds) => Step(null, After(seconds, method));

    private IEnumerator After(float seconds, string method)
    {
        yield return new WaitForSeconds(seconds);
        Call(this, method);
    }
}

public sealed class PlayerLoop : Object
{
    public static void Clear() { All.Clear(); Routines.Clear(); Time.time = 0; }

    public static void Frame(float dt)
    {
        Time.deltaTime = dt;
        Time.time += dt;
        foreach (var m in Live().Where(m => m.stage == 0))
        {
            m.stage = 1;
            Call(m, "Awake");
            if (m.gameObject.activeInHierarchy) Call(m, "OnEnable");
        }
        foreach (var m in Live().Where(m => m.stage == 1))
        {
            m.stage = 2;
            Call(m, "Start");
        }
        // Unity runs FixedUpdate on a fixed timestep, zero or more times a frame; here it runs
        // once per frame.
        foreach (var m in Live().Where(m => m.stage == 2)) Call(m, "FixedUpdate");
        PhysicsStep.ForEach(move => move());
        PhysicsStep.Clear();
        foreach (var m in Live().Where(m => m.stage == 2)) Call(m, "Update");
        foreach (var r in Routines.Where(r => r.Due <= Time.time + 1e-4f).ToArray())
            if (Routines.Remove(r)) Step(r.Owner, r.It);
    }

    private static IEnumerable<MonoBehaviour> Live() => All.OfType<MonoBehaviour>().ToArray().Where(m => m.gameObject.activeInHierarchy);
}

public static class Time { public static float time, deltaTime; }

public class WaitForSeconds(float seconds) { internal readonly float seconds = seconds; }

public struct Vector3
{
    public float x, y, z;
    public static readonly Vector3 up = new(0, 1, 0);
    public Vector3(float x, float y, float z) => (this.x, this.y, this.z) = (x, y, z);
    public static Vector3 operator +(Vector3 a, Vector3 b) => (N.Vector3)a + (N.Vector3)b;
    public static Vector3 operator -(Vector3 a, Vector3 b) => (N.Vector3)a - (N.Vector3)b;
    public static Vector3 operator *(Vector3 a, float d) => (N.Vector3)a * d;
    public static float Distance(Vector3 a, Vector3 b) => ((N.Vector3)(a - b)).Length();

    public void Normalize() { var n = (N.Vector3)this; this = n.Length() > 1e-5f ? N.Vector3.Normalize(n) : default; }

    public static implicit operator N.Vector3(Vector3 v) => new(v.x, v.y, v.z);
    public static implicit operator Vector3(N.Vector3 v) => new(v.X, v.Y, v.Z);
}

public struct Quaternion
{
    private N.Quaternion _q;
    public static readonly Quaternion identity = new() { _q = N.Quaternion.Identity };
    public static Vector3 operator *(Quaternion q, Vector3 v) => N.Vector3.Transform(v, q._q);
    public static Quaternion Slerp(Quaternion a, Quaternion b, float t) => new() { _q = N.Quaternion.Slerp(a._q, b._q, t) };

    // Turns +z to forward; CreateWorld turns -z to its forward.
    public static Quaternion LookRotation(Vector3 forward, Vector3 up) =>
        new() { _q = N.Quaternion.CreateFromRotationMatrix(N.Matrix4x4.CreateWorld(default, -(N.Vector3)forward, up)) };
}

public struct Color
{
    public float r, g, b, a;
    public static readonly Color white = new(1, 1, 1, 1);
    public Color(float r, float g, float b, float a) => (this.r, this.g, this.b, this.a) = (r, g, b, a);
    public static Color Lerp(Color p, Color q, float t) => new(p.r + (q.r - p.r) * t, p.g + (q.g - p.g) * t, p.b + (q.b - p.b) * t, p.a + (q.a - p.a) * t);
}

public static class Mathf { public static int CeilToInt(float f) => (int)Math.Ceiling(f); }

public static class Random
{
    private static System.Random _random = new();
    public static void InitState(int seed) => _random = new(seed);
    public static int Range(int min, int max) => _random.Next(min, max);
    public static float Range(float min, float max) => min + (max - min) * value;
    public static float value => _random.NextSingle();

    public static Vector3 onUnitSphere
    {
        get
        {
            var v = new N.Vector3(Range(-1f, 1f), Range(-1f, 1f), Range(-1f, 1f));
            return v.LengthSquared() is > 1e-6f and <= 1 ? N.Vector3.Normalize(v) : onUnitSphere;
        }
    }
}

public class Animator : Component
{
    private readonly Dictionary<string, object> _parameters = new();
    public void SetBool(string name, bool value) => _parameters[name] = value;
    public bool GetBool(string name) => _parameters.GetValueOrDefault(name) is true;
    public void SetFloat(string name, float value) => _parameters[name] = value;
    public void SetTrigger(string name) => _parameters[name] = true;
}

public class Rigidbody : Component
{
    public Vector3 position => transform.position;
    public Quaternion rotation => transform.rotation;
    public void MovePosition(Vector3 p) => PhysicsStep.Add(() => transform.position = p); // at the physics step
    public void MoveRotation(Quaternion q) => PhysicsStep.Add(() => transform.rotation = q);
}

public class Collider : Component { }
public class Sprite : Object { }
public class SpriteRenderer : Component { public Sprite sprite; }
public class SerializeField : Attribute { }
public class RangeAttribute(float min, float max) : Attribute { }
public class RequireComponent(Type type) : Attribute { }
