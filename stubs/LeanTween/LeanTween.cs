// Stand-in for LeanTween (a tweening library for Unity): a small working replacement with the calls
// and setters the game uses. Tweens run on scaled time: the engine's frame loop calls Tick once per
// frame (after coroutines, before LateUpdate), so a time scale of 0 freezes them.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Only two of LeanTween's ease types exist here, so setEase can pick easeOutBounce or easeInCirc
/// alone; the library's enum also has linear and the quad, cubic, sine and other curves.
/// </summary>
public enum LeanTweenType
{
    easeOutBounce,
    easeInCirc
}

/// <summary>One tween: what it changes, how long, and what it calls.</summary>
public class LTDescr
{
    internal UnityEngine.Object target;
    internal GameObject owner;
    internal float time, delay, passed;
    internal bool started, waited, finished, pingPong;
    internal int loops;
    internal Func<float, float> ease = LeanTween.Linear;
    internal Action begin;
    internal Action<float> apply;
    internal Action onComplete;
    internal Action<float> onUpdateFloat;
    internal Action<Vector3> onUpdateVector;

    public LTDescr setDelay(float delay)
    {
        this.delay = delay;
        return this;
    }

    public LTDescr setEase(LeanTweenType type)
    {
        ease = type == LeanTweenType.easeOutBounce ? (Func<float, float>)LeanTween.EaseOutBounce : LeanTween.EaseInCirc;
        return this;
    }

    public LTDescr setEaseOutCirc()
    {
        ease = LeanTween.EaseOutCirc;
        return this;
    }

    /// <summary>Goes to the end value and back, loops times (0 or less: for ever); onComplete runs after the last return.</summary>
    public LTDescr setLoopPingPong(int loops)
    {
        pingPong = true;
        this.loops = loops;
        return this;
    }

    public LTDescr setOnComplete(Action onComplete)
    {
        this.onComplete = onComplete;
        return this;
    }

    /// <summary>For value tweens: called with the current value each frame.</summary>
    public LTDescr setOnUpdate(Action<float> onUpdate)
    {
        onUpdateFloat = onUpdate;
        return this;
    }

    public LTDescr setOnUpdate(Action<Vector3> onUpdate)
    {
        onUpdateVector = onUpdate;
        return this;
    }

    internal bool Dead
    {
        get { return finished || (!ReferenceEquals(owner, null) && !target); }
    }

    internal void Step(float dt)
    {
        if (delay > 0)
        {
            delay -= dt;
            if (delay > 0) return;
            dt = -delay;
            delay = 0;
            waited = true;
        }
        if (!started)
        {
            started = true;
            begin?.Invoke();
        }
        passed += dt;
        if (time <= 0)
        {
            // Applied on the call already; again only after a delay or for an onUpdate set after the call.
            if (waited || onUpdateFloat != null || onUpdateVector != null) apply?.Invoke(1);
            Complete();
            return;
        }
        if (!pingPong)
        {
            if (passed >= time)
            {
                apply?.Invoke(ease(1));
                Complete();
            }
            else
            {
                apply?.Invoke(ease(passed / time));
            }
            return;
        }
        float legs = passed / time;
        if (loops > 0 && legs >= 2 * loops)
        {
            apply?.Invoke(ease(0));
            Complete();
            return;
        }
        int leg = (int)Math.Floor(legs);
        float r = legs - leg;
        apply?.Invoke(ease(leg % 2 == 0 ? r : 1 - r));
    }

    void Complete()
    {
        finished = true;
        LeanTween.tweens.Remove(this);
        onComplete?.Invoke();
    }
}

public static class LeanTween
{
    internal static List<LTDescr> tweens = new List<LTDescr>();

    static LeanTween()
    {
        Host.AddReset(() => tweens.Clear());
    }

    /// <summary>Advances every tween by Time.deltaTime; tweens on destroyed objects are dropped.</summary>
    internal static void Tick()
    {
        // Every tween steps by scaled Time.deltaTime; LeanTween's setIgnoreTimeScale, which lets a
        // tween run on unscaled time, has no counterpart in this stub.
        float dt = Time.deltaTime;
        foreach (LTDescr d in tweens.ToArray())
        {
            if (d.finished) continue;
            if (d.Dead)
            {
                d.finished = true;
                tweens.Remove(d);
                continue;
            }
            try
            {
                d.Step(dt);
            }
            catch (Exception ex)
            {
                // As the engine does for the scripts' callbacks: logged and kept; the tween stops.
                d.finished = true;
                tweens.Remove(d);
                Host.Exceptions.Add(ex);
                Console.Error.WriteLine("LeanTween callback: " + ex);
            }
        }
    }

    // Easing.

    internal static float Linear(float t)
    {
        return t;
    }

    internal static float EaseInCirc(float t)
    {
        return 1f - (float)Math.Sqrt(Math.Max(0f, 1f - t * t));
    }

    internal static float EaseOutCirc(float t)
    {
        float u = t - 1f;
        return (float)Math.Sqrt(Math.Max(0f, 1f - u * u));
    }

    internal static float EaseOutBounce(float t)
    {
        const float k = 7.5625f, d = 2.75f;
        if (t < 1f / d) return k * t * t;
        if (t < 2f / d)
        {
            t -= 1.5f / d;
            return k * t * t + 0.75f;
        }
        if (t < 2.5f / d)
        {
            t -= 2.25f / d;
            return k * t * t + 0.9375f;
        }
        t -= 2.625f / d;
        return k * t * t + 0.984375f;
    }

    // Building tweens.

    static LTDescr Make(UnityEngine.Object target, GameObject owner, float time)
    {
        return new LTDescr { target = target, owner = owner, time = time };
    }

    /// <summary>Starts a tween; a zero duration applies its end value at once (onComplete runs on the next Tick).</summary>
    static LTDescr Start(LTDescr d)
    {
        if (!ReferenceEquals(d.owner, null) && !d.target)
        {
            Debug.LogError("LeanTween: the object to tween is null or destroyed");
            d.finished = true;
            return d;
        }
        tweens.Add(d);
        if (d.time <= 0)
        {
            d.started = true;
            d.begin?.Invoke();
            d.apply?.Invoke(1);
        }
        return d;
    }

    static LTDescr Float(UnityEngine.Object target, GameObject owner, float time, Func<float> get, Action<float> set, float to)
    {
        LTDescr d = Make(target, owner, time);
        float from = 0;
        d.begin = () => from = get();
        d.apply = r => set(from + (to - from) * r);
        return Start(d);
    }

    static LTDescr Vector(UnityEngine.Object target, GameObject owner, float time, Func<Vector3> get, Action<Vector3> set, Vector3 to)
    {
        LTDescr d = Make(target, owner, time);
        Vector3 from = Vector3.zero;
        d.begin = () => from = get();
        d.apply = r => set(from + (to - from) * r);
        return Start(d);
    }

    static GameObject OwnerOf(Component c)
    {
        return ReferenceEquals(c, null) ? null : c.gameObject;
    }

    // Colours: the sprites and UI graphics (Image, Text, TextMeshPro) a tween recolours.

    static List<KeyValuePair<Func<Color>, Action<Color>>> Colours(GameObject go, bool sprites, bool children)
    {
        List<KeyValuePair<Func<Color>, Action<Color>>> list = new List<KeyValuePair<Func<Color>, Action<Color>>>();
        if (sprites)
        {
            foreach (SpriteRenderer s in children ? go.GetComponentsInChildren<SpriteRenderer>(true) : go.GetComponents<SpriteRenderer>())
            {
                list.Add(new KeyValuePair<Func<Color>, Action<Color>>(() => s.color, c => s.color = c));
            }
        }
        foreach (Graphic g in children ? go.GetComponentsInChildren<Graphic>(true) : go.GetComponents<Graphic>())
        {
            list.Add(new KeyValuePair<Func<Color>, Action<Color>>(() => g.color, c => g.color = c));
        }
        return list;
    }

    static LTDescr Alpha(UnityEngine.Object target, GameObject go, bool sprites, float to, float time)
    {
        LTDescr d = Make(target, go, time);
        List<KeyValuePair<Func<Color>, Action<Color>>> slots = null;
        float[] from = null;
        d.begin = () =>
        {
            slots = Colours(go, sprites, true);
            from = new float[slots.Count];
            for (int i = 0; i < slots.Count; i++) from[i] = slots[i].Key().a;
        };
        d.apply = r =>
        {
            for (int i = 0; i < slots.Count; i++)
            {
                Color c = slots[i].Key();
                c.a = from[i] + (to - from[i]) * r;
                slots[i].Value(c);
            }
        };
        return Start(d);
    }

    // The calls the game makes.

    /// <summary>Fades every sprite and UI graphic on the object and its children.</summary>
    public static LTDescr alpha(GameObject go, float to, float time)
    {
        return Alpha(go, go, true, to, time);
    }

    /// <summary>Fades the UI graphics on the rect and its children.</summary>
    public static LTDescr alpha(RectTransform rt, float to, float time)
    {
        return Alpha(rt, OwnerOf(rt), false, to, time);
    }

    /// <summary>Recolours the object's own sprite or UI graphic.</summary>
    public static LTDescr color(GameObject go, Color to, float time)
    {
        LTDescr d = Make(go, go, time);
        List<KeyValuePair<Func<Color>, Action<Color>>> slots = null;
        Color[] from = null;
        d.begin = () =>
        {
            slots = Colours(go, true, false);
            from = new Color[slots.Count];
            for (int i = 0; i < slots.Count; i++) from[i] = slots[i].Key();
        };
        d.apply = r =>
        {
            for (int i = 0; i < slots.Count; i++)
            {
                Color f = from[i];
                slots[i].Value(new Color(f.r + (to.r - f.r) * r, f.g + (to.g - f.g) * r, f.b + (to.b - f.b) * r, f.a + (to.a - f.a) * r));
            }
        };
        return Start(d);
    }

    public static LTDescr moveX(GameObject go, float to, float time)
    {
        return Float(go, go, time, () => go.transform.position.x, v =>
        {
            Vector3 p = go.transform.position;
            p.x = v;
            go.transform.position = p;
        }, to);
    }

    public static LTDescr moveX(RectTransform rt, float to, float time)
    {
        return Float(rt, OwnerOf(rt), time, () => rt.anchoredPosition.x, v => rt.anchoredPosition = new Vector2(v, rt.anchoredPosition.y), to);
    }

    public static LTDescr moveY(GameObject go, float to, float time)
    {
        return Float(go, go, time, () => go.transform.position.y, v =>
        {
            Vector3 p = go.transform.position;
            p.y = v;
            go.transform.position = p;
        }, to);
    }

    public static LTDescr moveY(RectTransform rt, float to, float time)
    {
        return Float(rt, OwnerOf(rt), time, () => rt.anchoredPosition.y, v => rt.anchoredPosition = new Vector2(rt.anchoredPosition.x, v), to);
    }

    public static LTDescr move(RectTransform rt, Vector3 to, float time)
    {
        return Vector(rt, OwnerOf(rt), time, () => rt.anchoredPosition3D, v => rt.anchoredPosition3D = v, to);
    }

    public static LTDescr scale(GameObject go, Vector3 to, float time)
    {
        return Vector(go, go, time, () => go.transform.localScale, v => go.transform.localScale = v, to);
    }

    public static LTDescr scale(RectTransform rt, Vector3 to, float time)
    {
        return Vector(rt, OwnerOf(rt), time, () => rt.localScale, v => rt.localScale = v, to);
    }

    /// <summary>Turns the local z angle to the given angle, the short way round.</summary>
    public static LTDescr rotateZ(GameObject go, float to, float time)
    {
        LTDescr d = Make(go, go, time);
        float from = 0, end = 0;
        d.begin = () =>
        {
            from = go.transform.localEulerAngles.z;
            end = from + Mathf.DeltaAngle(from, to);
        };
        d.apply = r =>
        {
            Vector3 e = go.transform.localEulerAngles;
            e.z = from + (end - from) * r;
            go.transform.localEulerAngles = e;
        };
        return Start(d);
    }

    /// <summary>Rotates by an angle around an axis in the rect's own space.</summary>
    public static LTDescr rotateAroundLocal(RectTransform rt, Vector3 axis, float add, float time)
    {
        LTDescr d = Make(rt, OwnerOf(rt), time);
        Quaternion from = Quaternion.identity;
        d.begin = () => from = rt.localRotation;
        d.apply = r => rt.localRotation = from * Quaternion.AngleAxis(add * r, axis);
        return Start(d);
    }

    public static LTDescr size(RectTransform rt, Vector2 to, float time)
    {
        return Vector(rt, OwnerOf(rt), time, () => rt.sizeDelta, v => rt.sizeDelta = v, to);
    }

    public static LTDescr value(GameObject go, Action<float> callOnUpdate, float from, float to, float time)
    {
        return Value(go, from, to, time, callOnUpdate);
    }

    public static LTDescr value(GameObject go, float from, float to, float time)
    {
        return Value(go, from, to, time, null);
    }

    public static LTDescr value(float from, float to, float time)
    {
        return Value(null, from, to, time, null);
    }

    public static LTDescr value(GameObject go, Vector3 from, Vector3 to, float time)
    {
        LTDescr d = Make(go, go, time);
        d.apply = r => d.onUpdateVector?.Invoke(from + (to - from) * r);
        return Start(d);
    }

    static LTDescr Value(GameObject go, float from, float to, float time, Action<float> callOnUpdate)
    {
        LTDescr d = Make(go, go, time);
        d.apply = r =>
        {
            float v = from + (to - from) * r;
            callOnUpdate?.Invoke(v);
            d.onUpdateFloat?.Invoke(v);
        };
        return Start(d);
    }

    public static LTDescr delayedCall(float delay, Action callback)
    {
        return delayedCall(null, delay, callback);
    }

    /// <summary>Calls back after the delay; dropped when the object goes first.</summary>
    public static LTDescr delayedCall(GameObject go, float delay, Action callback)
    {
        LTDescr d = Make(go, go, delay);
        d.onComplete = callback;
        return Start(d);
    }

    /// <summary>Stops the object's tweens without calling their onComplete.</summary>
    public static void cancel(GameObject go)
    {
        if (ReferenceEquals(go, null)) return;
        foreach (LTDescr d in tweens.ToArray())
        {
            if (ReferenceEquals(d.owner, go))
            {
                d.finished = true;
                tweens.Remove(d);
            }
        }
    }

    public static void cancel(RectTransform rt)
    {
        cancel(OwnerOf(rt));
    }

    public static void cancelAll()
    {
        foreach (LTDescr d in tweens) d.finished = true;
        tweens.Clear();
    }
}
