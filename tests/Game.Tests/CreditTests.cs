/*
 * Runs the Lotus credit sequence frame by frame until it loads a scene, or until 90 s of game time
 * have passed, and records the eight credit and preview objects in the order they appear. A credit
 * counts as shown once its sprite is nearly opaque, and a level preview once it is switched on.
 * The test then expects scene 1 to load between 60 and 70 s, the camera to have zoomed out and
 * risen to y 25, the titles and fade filter to be opaque, and achievement 12 to be reported at
 * full progress.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class CreditTests : EngineTest
{
    [Fact]
    public void TheCreditsShowEachCreditAndPreviewInTurnZoomOutAndReturnToTheBook()
    {
        var c = new GameObject("Credit").AddComponent<Credit_Lotus>();
        var chain = "Credit1 Level6 Credit2 Level5 Credit3 Level4 Credit4 Level1".Split(' ').Select(n => BookScene.Make(n, c.gameObject)).ToArray();
        (c.Credit1, c.Level6, c.Credit2, c.Level5, c.Credit3, c.Level4, c.Credit4, c.Level1) =
            (chain[0], chain[1], chain[2], chain[3], chain[4], chain[5], chain[6], chain[7]);
        // The previews start switched off, so the frame they are switched on marks the moment they
        // are shown.
        foreach (var level in new[] { c.Level6, c.Level5, c.Level4, c.Level1 }) level.SetActive(false);
        (c.FadeFilter, c.BigTitle, c.SmallTitle) = (BookScene.Make("FadeFilter", c.gameObject, 1), BookScene.Make("BigTitle", null), BookScene.Make("SmallTitle", null));
        c.Scene1Camera = new GameObject("Scene1Camera");
        var camera = c.Scene1Camera.AddComponent<Camera>();
        c.Scene1Camera.transform.localPosition = new Vector3(0, 0, -10);
        var titles = new[] { c.BigTitle, c.SmallTitle, c.FadeFilter }.Select(t => t.GetComponent<SpriteRenderer>()).ToArray();
        var seen = new List<GameObject>();
        while (EngineHost.SceneLoads.Count == 0 && Time.time < 90)
        {
            EngineHost.Step();
            foreach (var go in chain)
                if (!seen.Contains(go) && (go.name.StartsWith("Level") ? go.activeSelf : Alpha(go) > 0.99f)) seen.Add(go);
        }
        Assert.Equal(chain, seen);
        Assert.Equal(new[] { 1 }, EngineHost.SceneLoads);
        Assert.InRange(Time.time, 60, 70);
        Assert.InRange(camera.orthographicSize, 13, 13.45f);
        Assert.Equal(25f, c.Scene1Camera.transform.localPosition.y);
        Assert.All(titles, t => Assert.Equal(1f, t.color.a, 2));
        Assert.Equal(new[] { "12: 100%" }, AchievementTests.Reported());
    }
}
