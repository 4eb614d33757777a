// Replacement of the LeanTween tween library: the calls the game makes, written from its callers.
// Tweens advance once a frame (after LateUpdate) on scaled time, or unscaled with setUseEstimatedTime.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// This stub defines only part of LeanTween's ease types.
/// </summary>
public enum LeanTweenType
{
    notUsed, linear, easeOutQuad, easeInQuad, easeInOutQuad, easeInOutCubic, easeInQuart, easeOutQuart,
    easeOutSine, easeInOutSine, easeInBack, easeOutBack, easeOutElastic, easeShake
}

public class LTDescr
{
    static int nextId;
    public readonly int id = ++nextId;
    internal GameObject target;
    internal bool hasTarget;
    internal Func<Vector3> get;
    internal Action<Vector3> set;
    internal Vector3 from, to;
    internal float time, delay;
    internal double passed;
    internal bool started, useEstimatedTime, pingPong, clamp;
    internal LeanTweenType ease = LeanTweenType.linear;
    internal Action onComplete;
    internal Action<float> onUpdate;

    public LTDescr setEase(LeanTweenType value) { ease = value; return this; }
    public LTDescr setDelay(float value) { delay = value; return this; }
    public LTDescr setOnComplete(Action value) { onComplete = value; return this; }
    public LTDescr setOnUpdate(Action<float> value) { onUpdate = value; return this; }
    public LTDescr setLoopPingPong() { pingPong = true; return this; }
    public LTDescr setLoopClamp() { clamp = true; return this; }
    public LTDescr setUseEstimatedTime(bool value) { useEstimatedTime = value; return this; }

    internal static float Ease(LeanTweenType type, float t)
    {
        const double s = 1.70158;
        double x = t;
        switch (type)
        {
            case LeanTweenType.easeOutQuad: return (float)(-x * (x - 2));
            case LeanTweenType.easeInQuad: return (float)(x * x);
            case LeanTweenType.easeInOutQuad: return (float)(x < 0.5 ? 2 * x * x : -1 + (4 - 2 * x) * x);
            case LeanTweenType.easeInOutCubic: return (float)(x < 0.5 ? 4 * x * x * x : (x - 1) * (2 * x - 2) * (2 * x - 2) + 1);
            case LeanTweenType.easeInQuart: return (float)(x * x * x * x);
            case LeanTweenType.easeOutQuart: return (float)(1 - Math.Pow(x - 1, 4));
            case LeanTweenType.easeOutSine: return (float)Math.Sin(x * Math.PI / 2);
            case LeanTweenType.easeInOutSine: return (float)(-(Math.Cos(Math.PI * x) - 1) / 2);
            case LeanTweenType.easeInBack: return (float)(x * x * ((s + 1) * x - s));
            case LeanTweenType.easeOutBack: x -= 1; return (float)(x * x * ((s + 1) * x + s) + 1);
            case LeanTweenType.easeOutElastic:
                return x <= 0 ? 0f : x >= 1 ? 1f : (float)(Math.Pow(2, -10 * x) * Math.Sin((x * 10 - 0.75) * (2 * Math.PI / 3)) + 1);
            case LeanTweenType.easeShake: return (float)(Math.Sin(x * Math.PI * 6) * (1 - x));
            default: return t;
        }
    }

    /// <summary>Advances the tween; true once it has ended.</summary>
    internal bool Tick(float dt)
    {
        passed += dt;
        if (!started)
        {
            if (passed < delay) return false;
            started = true;
            passed -= delay;
            if (get != null) from = get();
        }
        float ratio = time <= 0 ? 1f : (float)Math.Min(1.0, passed / time);
        float e = Ease(ease, ratio);
        Vector3 value = e == 1f ? to : Vector3.LerpUnclamped(from, to, e);
        set?.Invoke(value);
        onUpdate?.Invoke(value.x);
        if (ratio < 1f) return false;
        if (pingPong) { Vector3 f = from; from = to; to = f; passed = 0; return false; }
        if (clamp) { passed = 0; set?.Invoke(from); return false; }
        return true;
    }
}

public class LTSpline
{
    public Vector3[] pts;
    public LTSpline(params Vector3[] pts) { this.pts = pts; }

    /// <summary>Catmull-Rom through the inner points; the first and last points only steer.</summary>
    public Vector3 Point(float ratio)
    {
        // The segments share the ratio range equally, whatever their length, so speed along the
        // path follows the point spacing. LeanTween's own splines move at constant speed by
        // default.
        int segments = pts.Length - 3;
        if (segments < 1) return pts[pts.Length / 2];
        float f = Mathf.Clamp01(ratio) * segments;
        int i = Math.Min((int)f, segments - 1);
        float u = f - i;
        Vector3 p0 = pts[i], p1 = pts[i + 1], p2 = pts[i + 2], p3 = pts[i + 3];
        return 0.5f * (2f * p1 + (p2 - p0) * u + (2f * p0 - 5f * p1 + 4f * p2 - p3) * (u * u) + (3f * p1 - p0 - 3f * p2 + p3) * (u * u * u));
    }
}

public static class LeanTween
{
    static List<LTDescr> tweens = new List<LTDescr>();

    static LTDescr Add(GameObject target, float time, Func<Vector3> get, Action<Vector3> set, Vector3 to)
    {
        LTDescr d = new LTDescr { target = target, hasTarget = !ReferenceEquals(target, null), time = time, get = get, set = set, to = to };
        tweens.Add(d);
        Engine.tweenTick = Update;
        return d;
    }

    static void Update()
    {
        foreach (LTDescr d in tweens.ToArray())
        {
            if (!tweens.Contains(d)) continue;
            if (d.hasTarget && d.target == null) { tweens.Remove(d); continue; }
            bool ended;
            // LeanTween lets such exceptions propagate, but this stub logs them and goes on. A
            // step that throws ends its tween, whose completion callback is then still called.
            try { ended = d.Tick(d.useEstimatedTime ? Time.unscaledDeltaTime : Time.deltaTime); }
            catch (Exception e) { Debug.LogException(e); ended = true; }
            if (!ended) continue;
            tweens.Remove(d);
            if (d.onComplete != null)
            {
                // An exception from a completion callback is logged here rather than propagated,
                // and the remaining tweens still advance this frame.
                try { d.onComplete(); }
                catch (Exception e) { Debug.LogException(e); }
            }
        }
    }

    static Vector3 X(float v) { return new Vector3(v, 0, 0); }
    static float Closest(float from, float to) { while (to - from > 180f) from += 360f; while (from - to > 180f) from -= 360f; return from; }

    public static LTDescr move(GameObject go, Vector3 to, float time) { Transform t = go.transform; return Add(go, time, () => t.position, v => t.position = v, to); }
    public static LTDescr move(RectTransform rect, Vector3 to, float time) { return Add(rect.gameObject, time, () => rect.anchoredPosition3D, v => rect.anchoredPosition3D = v, to); }
    public static LTDescr moveX(GameObject go, float to, float time) { Transform t = go.transform; return Add(go, time, () => X(t.position.x), v => { Vector3 p = t.position; p.x = v.x; t.position = p; }, X(to)); }
    public static LTDescr moveY(GameObject go, float to, float time) { Transform t = go.transform; return Add(go, time, () => X(t.position.y), v => { Vector3 p = t.position; p.y = v.x; t.position = p; }, X(to)); }
    public static LTDescr moveZ(GameObject go, float to, float time) { Transform t = go.transform; return Add(go, time, () => X(t.position.z), v => { Vector3 p = t.position; p.z = v.x; t.position = p; }, X(to)); }
    public static LTDescr moveLocal(GameObject go, Vector3 to, float time) { Transform t = go.transform; return Add(go, time, () => t.localPosition, v => t.localPosition = v, to); }
    public static LTDescr moveLocalX(GameObject go, float to, float time) { Transform t = go.transform; return Add(go, time, () => X(t.localPosition.x), v => t.localPosition = new Vector3(v.x, t.localPosition.y, t.localPosition.z), X(to)); }
    public static LTDescr moveLocalY(GameObject go, float to, float time) { Transform t = go.transform; return Add(go, time, () => X(t.localPosition.y), v => t.localPosition = new Vector3(t.localPosition.x, v.x, t.localPosition.z), X(to)); }
    public static LTDescr moveSpline(GameObject go, Vector3[] points, float time)
    {
        LTSpline spline = new LTSpline(points);
        return Add(go, time, () => Vector3.zero, v => go.transform.position = spline.Point(v.x), X(1));
    }

    public static LTDescr scale(GameObject go, Vector3 to, float time) { Transform t = go.transform; return Add(go, time, () => t.localScale, v => t.localScale = v, to); }
    public static LTDescr scale(RectTransform rect, Vector3 to, float time) { return scale(rect.gameObject, to, time); }
    public static LTDescr scaleX(GameObject go, float to, float time) { Transform t = go.transform; return Add(go, time, () => X(t.localScale.x), v => t.localScale = new Vector3(v.x, t.localScale.y, t.localScale.z), X(to)); }
    public static LTDescr scaleY(GameObject go, float to, float time) { Transform t = go.transform; return Add(go, time, () => X(t.localScale.y), v => t.localScale = new Vector3(t.localScale.x, v.x, t.localScale.z), X(to)); }
    public static LTDescr scaleZ(GameObject go, float to, float time) { Transform t = go.transform; return Add(go, time, () => X(t.localScale.z), v => t.localScale = new Vector3(t.localScale.x, t.localScale.y, v.x), X(to)); }

    public static LTDescr rotate(GameObject go, Vector3 to, float time)
    {
        Transform t = go.transform;
        return Add(go, time, () => { Vector3 e = t.localEulerAngles; return new Vector3(Closest(e.x, to.x), Closest(e.y, to.y), Closest(e.z, to.z)); }, v => t.localEulerAngles = v, to);
    }
    public static LTDescr rotateX(GameObject go, float to, float time) { Transform t = go.transform; return Add(go, time, () => X(Closest(t.localEulerAngles.x, to)), v => { Vector3 e = t.localEulerAngles; e.x = v.x; t.localEulerAngles = e; }, X(to)); }
    public static LTDescr rotateY(GameObject go, float to, float time) { Transform t = go.transform; return Add(go, time, () => X(Closest(t.localEulerAngles.y, to)), v => { Vector3 e = t.localEulerAngles; e.y = v.x; t.localEulerAngles = e; }, X(to)); }
    public static LTDescr rotateAroundLocal(GameObject go, Vector3 axis, float degrees, float time)
    {
        Transform t = go.transform;
        float applied = 0f;
        return Add(go, time, () => { applied = 0f; return Vector3.zero; }, v =>
        {
            t.localRotation = t.localRotation * Quaternion.AngleAxis(v.x - applied, axis);
            applied = v.x;
        }, X(degrees));
    }

    public static LTDescr alpha(GameObject go, float to, float time)
    {
        return Add(go, time, () =>
        {
            Renderer r = go.GetComponent<Renderer>();
            return X(r != null ? r.material.color.a : 1f);
        }, v =>
        {
            Renderer r = go.GetComponent<Renderer>();
            if (r != null) { Color c = r.material.color; c.a = v.x; r.material.color = c; }
        }, X(to));
    }
    public static LTDescr alpha(RectTransform rect, float to, float time)
    {
        GameObject go = rect.gameObject;
        return Add(go, time, () => { Graphic g = go.GetComponent<Graphic>(); return X(g != null ? g.color.a : 1f); }, v =>
        {
            Graphic g = go.GetComponent<Graphic>();
            if (g != null) { Color c = g.color; c.a = v.x; g.color = c; }
        }, X(to));
    }

    public static LTDescr value(GameObject go, float from, float to, float time)
    {
        LTDescr d = Add(go, time, null, null, X(to));
        d.from = X(from);
        return d;
    }

    public static LTDescr delayedCall(float delay, Action callback)
    {
        return Add(null, delay, null, null, Vector3.zero).setOnComplete(callback);
    }

    public static void cancel(GameObject go) { tweens.RemoveAll(d => d.hasTarget && ReferenceEquals(d.target, go)); }
    public static void cancel(int id) { tweens.RemoveAll(d => d.id == id); }
    public static void cancel(GameObject go, int id) { tweens.RemoveAll(d => d.id == id && d.hasTarget && ReferenceEquals(d.target, go)); }

}
