// Stand-in for the DOTween tween library: an Image's colour tween, a behaviour of its own.
using System;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening;

public enum LoopType { Restart, Yoyo }

public class Tweener : MonoBehaviour
{
    internal Image Target;
    internal Color From, To;
    internal float Seconds;
    private float _done;
    private int _loops = 1;
    private LoopType _type;

    public Tweener SetLoops(int loops, LoopType type)
    {
        (_loops, _type) = (loops, type);
        return this;
    }

    // Tweens play from their creation on.
    public Tweener Play() => this;

    private void Start() => From = Target.color;

    private void Update()
    {
        // _done counts the loops played; -1 loops forever.
        _done += Time.deltaTime / Seconds;
        if (_loops >= 0) _done = Math.Min(_done, _loops);
        int loop = (int)Math.Ceiling(_done) - 1;
        float f = _done - loop;
        Target.color = Color.Lerp(From, To, _type == LoopType.Yoyo && loop % 2 == 1 ? 1 - f : f);
    }
}

public static class ShortcutExtensions
{
    public static Tweener DOColor(this Image target, Color to, float seconds)
    {
        var tween = new GameObject("Tween").AddComponent<Tweener>();
        (tween.Target, tween.To, tween.Seconds) = (target, to, seconds);
        return tween;
    }
}
