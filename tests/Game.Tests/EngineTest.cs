using System;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine stand-in is static, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts on an empty engine, with no reset listeners left from another test.</summary>
public abstract class EngineTest : IDisposable
{
    protected EngineTest()
    {
        EngineHost.Clear();
        FadeFilter.Clear();
    }

    public void Dispose() => EngineHost.Clear();

    /// <summary>A tap: press, one frame, release, one frame.</summary>
    protected static void Tap(GameObject target)
    {
        EngineHost.Press(target);
        EngineHost.Step();
        EngineHost.Release();
        EngineHost.Step();
    }

    protected static float Alpha(GameObject go) => go.GetComponent<SpriteRenderer>().color.a;

    /// <summary>Runs frames until the condition holds; fails past the given seconds.</summary>
    internal static void RunUntil(Func<bool> done, float seconds = 10)
    {
        for (float t = 0; !done(); t += EngineHost.FrameTime)
        {
            Assert.True(t < seconds, "timed out");
            EngineHost.Step();
        }
    }

    protected static void Near(Vector3 expected, Vector3 actual) =>
        Assert.True(Vector3.Distance(expected, actual) < 0.01f, "expected " + expected + ", got " + actual);

    /// <summary>The achievements reported to the game service, as "id: progress%", comma-separated.</summary>
    protected static string Achieved()
    {
        string ids = "";
        NPBinding.GameServices.LoadAchievements((a, e) => ids = string.Join(",", a.Select(x => x.ToString())));
        return ids;
    }
}
