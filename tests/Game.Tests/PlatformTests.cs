/*
 * Covers three platform-facing pieces. The native rate-prompt call must run without throwing. The
 * debugger's screenshot coroutine must fill the static ScreenshotData with a PNG at the current
 * screen size. Twirl and Vortex must copy their settings into their material each frame.
 * ScreenshotData is cleared before and after its test so no other test sees those bytes.
 */
using System;
using System.Buffers.Binary;
using System.Reflection;
using System.Text;
using SRDebugger.Internal;
using UnityEngine;
using UnityStandardAssets.ImageEffects;
using Xunit;

public class PlatformTests : EngineTest
{
    [Fact]
    public void RateUsReachesTheNativePrompt()
    {
        IOS_Bridge.RateUS();
    }

    [Fact]
    public void AScreenshotIsAPngOfTheScreenAndASecondOneReplacesIt()
    {
        BugReportScreenshotUtil.ScreenshotData = null;
        var host = new GameObject("debugger").AddComponent<MonoBehaviour>();
        EngineHost.SetScreen(640, 480);
        host.StartCoroutine(BugReportScreenshotUtil.ScreenshotCaptureCo());
        // The capture waits for a frame, so there is no data until the next Step.
        Assert.Null(BugReportScreenshotUtil.ScreenshotData);
        EngineHost.Step();
        AssertPng(640, 480);
        Assert.Empty(EngineHost.Log);

        // A second capture over existing data replaces it and logs exactly one warning.
        EngineHost.SetScreen(320, 200);
        host.StartCoroutine(BugReportScreenshotUtil.ScreenshotCaptureCo());
        EngineHost.Step();
        AssertPng(320, 200);
        Assert.Equal(new[] { "Warning: [SRDebugger] Warning, overriding existing screenshot data." }, EngineHost.Log);
        BugReportScreenshotUtil.ScreenshotData = null;
    }

    static void AssertPng(int width, int height)
    {
        byte[] png = BugReportScreenshotUtil.ScreenshotData;
        // Compares the first eight bytes with a fixed signature. Following the PNG layout, it then
        // reads the IHDR chunk type at offset 12 and the big-endian width and height at offsets 16
        // and 20.
        Assert.Equal(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, png[..8]);
        Assert.Equal("IHDR", Encoding.ASCII.GetString(png, 12, 4));
        Assert.Equal(width, BinaryPrimitives.ReadInt32BigEndian(png.AsSpan(16)));
        Assert.Equal(height, BinaryPrimitives.ReadInt32BigEndian(png.AsSpan(20)));
    }

    [Fact]
    public void TwirlAndVortexHandTheirDistortionToTheRendererEachFrame()
    {
        var camera = new GameObject("Main Camera") { tag = "MainCamera" };
        camera.AddComponent<Camera>();
        var twirl = camera.AddComponent<Twirl>();
        var vortex = camera.AddComponent<Vortex>();
        twirl.angle = 90;
        twirl.center = new Vector2(0.25f, 0.75f);
        EngineHost.Step();
        // Vortex, left at its defaults, is expected to send angle 50, centre (0.5, 0.5) and radius
        // 0.4, while Twirl's radius is 0.3.
        AssertDistortion(twirl, 90, 0.25f, 0.75f, 0.3f);
        AssertDistortion(vortex, 50, 0.5f, 0.5f, 0.4f);

        vortex.angle = 200;
        EngineHost.Step();
        AssertDistortion(vortex, 200, 0.5f, 0.5f, 0.4f);
    }

    static void AssertDistortion(ImageEffectBase effect, float angle, float x, float y, float radius)
    {
        // material is a non-public instance property of ImageEffectBase, so it is read by
        // reflection.
        var material = (Material)typeof(ImageEffectBase).GetProperty("material", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(effect);
        Assert.Equal(angle, material.GetFloat("_Angle"));
        Assert.Equal(x, material.GetFloat("_CenterX"));
        Assert.Equal(y, material.GetFloat("_CenterY"));
        Assert.Equal(radius, material.GetFloat("_RadiusX"));
        Assert.Equal(radius, material.GetFloat("_RadiusY"));
        Assert.IsType<RenderTexture>(material.mainTexture);
    }
}
