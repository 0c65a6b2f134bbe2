// Stand-in for the LeanTween tween library, written from the game's calls: a small working tween
// engine that EngineHost advances once a frame. Every tween is linear; it reads its start value
// when its delay ends and drops silently once its object is destroyed.
using System;
using System.Collections.Generic;
using UnityEngine;

public enum LeanTweenType { linear, easeOutElastic }

public class LTDescr
{
    internal int tweenId;
    internal GameObject target;
    internal float duration;
    internal float delay;
    internal float elapsed;
    internal bool started;
    internal bool paused;
    internal bool useEstimatedTime;
    internal bool pingPong;
    internal bool reversed;
    internal int loops;
    internal LeanTweenType loopType;
    internal Func<Action<float>> begin;
    internal Action<float> apply;
    internal Action onComplete;

    public int id => tweenId;

    public LTDescr setDelay(float delay)
    {
        this.delay = delay;
        return this;
    }

    public LTDescr setOnComplete(Action onComplete)
    {
        this.onComplete = onComplete;
        return this;
    }

    /// <summary>True: the tween runs on real time, whatever Time.timeScale is.</summary>
    public LTDescr setUseEstimatedTime(bool useEstimatedTime)
    {
        this.useEstimatedTime = useEstimatedTime;
        return this;
    }

    /// <summary>There and back, endlessly unless a loop count is set.</summary>
    public LTDescr setLoopPingPong()
    {
        pingPong = true;
        if (loops == 0) loops = -1;
        return this;
    }

    /// <summary>How many runs (ping-pong: there-and-back cycles) before the tween completes.</summary>
    public LTDescr setLoopCount(int loops)
    {
        this.loops = loops;
        return this;
    }

    /// <summary>
    /// Only stored: Step never reads loopType, so it changes nothing in this stub. In LeanTween the
    /// loop type decides how each repeat runs.
    /// </summary>
    public LTDescr setLoopType(LeanTweenType loopType)
    {
        this.loopType = loopType;
        return this;
    }
}

public static class LeanTween
{
    static readonly List<LTDescr> tweens = new List<LTDescr>();
    static int lastId;

    /// <summary>
    /// Ignores its argument and sets nothing up. In LeanTween, init sets how many tweens can run at
    /// once and allocates room for them.
    /// </summary>
    public static void init(int maxSimultaneousTweens)
    {
    }

    /// <summary>Drops every tween without completing it.</summary>
    public static void reset() => tweens.Clear();

    public static LTDescr descr(int id) => tweens.Find(t => t.tweenId == id);

    public static void cancel(GameObject gameObject) => tweens.RemoveAll(t => ReferenceEquals(t.target, gameObject));

    public static void cancel(int id) => tweens.RemoveAll(t => t.tweenId == id);

    public static void cancelAll() => cancelAll(false);

    /// <summary>Drops every tween; with callComplete their completions run first, at their end values.</summary>
    public static void cancelAll(bool callComplete)
    {
        var all = tweens.ToArray();
        tweens.Clear();
        if (!callComplete) return;
        foreach (var t in all)
        {
            if (!t.target) continue;
            if (!t.started) Begin(t);
            t.apply(1f);
            t.onComplete?.Invoke();
        }
    }

    public static void pauseAll() => tweens.ForEach(t => t.paused = true);

    public static void resumeAll() => tweens.ForEach(t => t.paused = false);

    /// <summary>The colour alpha of the object's sprite renderers (or materials) and its children's.</summary>
    public static LTDescr alpha(GameObject gameObject, float to, float time) => Add(gameObject, time, () =>
    {
        var renderers = gameObject.GetComponentsInChildren<Renderer>(true);
        var from = Array.ConvertAll(renderers, r => GetColor(r).a);
        return p =>
        {
            for (int i = 0; i < renderers.Length; i++)
            {
                Color c = GetColor(renderers[i]);
                c.a = Lerp(from[i], to, p);
                SetColor(renderers[i], c);
            }
        };
    });

    public static LTDescr color(GameObject gameObject, Color to, float time) => Add(gameObject, time, () =>
    {
        var renderers = gameObject.GetComponentsInChildren<Renderer>(true);
        var from = Array.ConvertAll(renderers, GetColor);
        return p =>
        {
            for (int i = 0; i < renderers.Length; i++)
                SetColor(renderers[i], new Color(Lerp(from[i].r, to.r, p), Lerp(from[i].g, to.g, p), Lerp(from[i].b, to.b, p), Lerp(from[i].a, to.a, p)));
        };
    });

    public static LTDescr move(GameObject gameObject, Vector3 to, float time) => Add(gameObject, time, () =>
    {
        Vector3 from = gameObject.transform.position;
        return p => gameObject.transform.position = Lerp(from, to, p);
    });

    public static LTDescr moveX(GameObject gameObject, float to, float time) => Add(gameObject, time, () =>
    {
        Vector3 from = gameObject.transform.position;
        return p => gameObject.transform.position = new Vector3(Lerp(from.x, to, p), gameObject.transform.position.y, gameObject.transform.position.z);
    });

    public static LTDescr moveLocal(GameObject gameObject, Vector3 to, float time) => Add(gameObject, time, () =>
    {
        Vector3 from = gameObject.transform.localPosition;
        return p => gameObject.transform.localPosition = Lerp(from, to, p);
    });

    public static LTDescr moveLocalX(GameObject gameObject, float to, float time) => Add(gameObject, time, () =>
    {
        float from = gameObject.transform.localPosition.x;
        return p =>
        {
            Vector3 l = gameObject.transform.localPosition;
            gameObject.transform.localPosition = new Vector3(Lerp(from, to, p), l.y, l.z);
        };
    });

    public static LTDescr moveLocalY(GameObject gameObject, float to, float time) => Add(gameObject, time, () =>
    {
        float from = gameObject.transform.localPosition.y;
        return p =>
        {
            Vector3 l = gameObject.transform.localPosition;
            gameObject.transform.localPosition = new Vector3(l.x, Lerp(from, to, p), l.z);
        };
    });

    public static LTDescr rotate(GameObject gameObject, Vector3 to, float time) => Add(gameObject, time, () =>
    {
        Vector3 from = gameObject.transform.eulerAngles;
        return p => gameObject.transform.eulerAngles = Lerp(from, to, p);
    });

    public static LTDescr rotateLocal(GameObject gameObject, Vector3 to, float time) => Add(gameObject, time, () =>
    {
        Vector3 from = gameObject.transform.localEulerAngles;
        return p => gameObject.transform.localEulerAngles = Lerp(from, to, p);
    });

    public static LTDescr rotateY(GameObject gameObject, float to, float time) => Add(gameObject, time, () =>
    {
        Vector3 from = gameObject.transform.localEulerAngles;
        return p => gameObject.transform.localEulerAngles = new Vector3(from.x, Lerp(from.y, to, p), from.z);
    });

    public static LTDescr rotateZ(GameObject gameObject, float to, float time) => Add(gameObject, time, () =>
    {
        Vector3 from = gameObject.transform.localEulerAngles;
        return p => gameObject.transform.localEulerAngles = new Vector3(from.x, from.y, Lerp(from.z, to, p));
    });

    /// <summary>Turns the object by add degrees about the axis (its own), through its pivot.</summary>
    public static LTDescr rotateAround(GameObject gameObject, Vector3 axis, float add, float time) => Add(gameObject, time, () =>
    {
        Quaternion from = gameObject.transform.localRotation;
        return p => gameObject.transform.localRotation = from * Quaternion.AngleAxis(add * p, axis);
    });

    public static LTDescr scale(GameObject gameObject, Vector3 to, float time) => Add(gameObject, time, () =>
    {
        Vector3 from = gameObject.transform.localScale;
        return p => gameObject.transform.localScale = Lerp(from, to, p);
    });

    static LTDescr Add(GameObject target, float time, Func<Action<float>> begin)
    {
        if (!target) Debug.Write("LeanTween: no object to tween; the tween is dropped");
        var d = new LTDescr { tweenId = ++lastId, target = target, duration = time, begin = begin };
        tweens.Add(d);
        return d;
    }

    static void Begin(LTDescr t)
    {
        t.apply = t.begin();
        t.started = true;
    }

    /// <summary>Advances every tween by one frame; called by EngineHost.</summary>
    internal static void Step(float scaledDelta, float realDelta)
    {
        foreach (var t in tweens.ToArray())
        {
            if (!tweens.Contains(t)) continue;
            if (!t.target)
            {
                tweens.Remove(t);
                continue;
            }
            if (t.paused) continue;
            float dt = t.useEstimatedTime ? realDelta : scaledDelta;
            if (!t.started)
            {
                t.delay -= dt;
                if (t.delay > 0f) continue;
                dt = -t.delay;
                Begin(t);
            }
            t.elapsed += dt;
            float p = t.duration <= 0f ? 1f : Math.Min(1f, t.elapsed / t.duration);
            t.apply(t.reversed ? 1f - p : p);
            if (p < 1f) continue;
            t.elapsed = 0f;
            if (t.pingPong && !t.reversed)
            {
                t.reversed = true;
                continue;
            }
            t.reversed = false;
            if (t.loops < 0 || t.loops > 1)
            {
                if (t.loops > 1) t.loops--;
                continue;
            }
            tweens.Remove(t);
            t.onComplete?.Invoke();
        }
    }

    static float Lerp(float a, float b, float p) => a + (b - a) * p;

    static Vector3 Lerp(Vector3 a, Vector3 b, float p) => a + (b - a) * p;

    static Color GetColor(Renderer r) => r is SpriteRenderer s ? s.color : r.material.color;

    static void SetColor(Renderer r, Color c)
    {
        if (r is SpriteRenderer s) s.color = c;
        else r.material.color = c;
    }
}
