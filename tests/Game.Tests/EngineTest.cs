using System;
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
}
