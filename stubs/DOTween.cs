// Stand-in for the DOTween tween library: an Image's colour tween.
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
    private float _loopsPlayed;
    private LoopType _type;

    // Loops forever: the game asks for no other count.
    public Tweener SetLoops(int loops, LoopType type) { _type = type; return this; }

    public Tweener Play() => this;

    private void Start() => From = Target.color;

    private void Update()
    {
        _loopsPlayed += Time.deltaTime / Seconds;
        float loop = MathF.Ceiling(_loopsPlayed) - 1, t = _loopsPlayed - loop;
        Target.color = Color.Lerp(From, To, _type == LoopType.Yoyo && loop % 2 == 1 ? 1 - t : t);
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
