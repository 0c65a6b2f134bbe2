/*
 * Tests level 7 and 8 parts one at a time: pillars and their detection triggers, a door and its
 * plate, pillar platforms, slot platforms, the crush, a collapsing platform, and the waterfall and
 * rock animations. Build sets up a LevelRig for the chosen level, lays down ground, puts Uri at x
 * -10 and adds a camera animation and the level's audio manager. Each test places trigger boxes
 * along x and moves Uri or a golem into and out of them, stepping a frame after each move so the
 * enter and exit callbacks run before anything is checked. Time then passes through
 * EngineHost.Run. Rig, camera and audio manager are null in the tests that never call Build.
 */
using UnityEngine;
using Xunit;

/// <summary>Level 7 and 8 parts the chapter tests miss. Uri stands at x -10.</summary>
public class ChapterPartsTests : EngineTest
{
    LevelRig rig;
    CameraAnimation cam;
    AudioManager am;

    Transform Uri => rig.Uri.transform;
    bool Walking => rig.UriAnimator.GetBool("Walking");
    /// <summary>
    /// The level counts as reset once the rig's event manager object has been switched off.
    /// </summary>
    bool LevelReset => !rig.EventManager.activeSelf;
    /// <summary>
    /// Y reads the local height, so a part under a moved parent reports its height relative to that
    /// parent (see the raised-parent test).
    /// </summary>
    static float Y(Component c) => c.transform.localPosition.y;

    void Build(bool level8 = false)
    {
        // Levels 7 and 8 get their own Uri animation component and audio manager type; the rest of
        // the rig is the same.
        rig = level8 ? LevelRig.Build<Level8_UriAnimation>() : LevelRig.Build<Level7_UriAnimation>();
        LevelRig.Box("Ground", null, new Vector3(0, -0.5f, 0), new Vector3(100, 1, 4));
        Uri.position = new Vector3(-10, 1, 0);
        cam = new GameObject("Camera").AddComponent<CameraAnimation>();
        var a = new GameObject("Audio");
        am = level8 ? a.AddComponent<Level8_AudioManager>() : a.AddComponent<Level7_AudioManager>();
        am.Mute = rig.Mute;
        LevelRig.Fill(am);
    }

    /// <summary>
    /// A box 2 high centred at y 1 and 4 deep, so an object put at (x, 1, 0) is inside whenever it
    /// lies within half the width of x.
    /// </summary>
    static GameObject Trigger(string name, float x, float width = 1, string tag = "Untagged") =>
        LevelRig.Box(name, null, new Vector3(x, 1, 0), new Vector3(width, 2, 4), tag, 0, true);

    static void Put(Transform t, float x)
    {
        // One frame after the move lets trigger enter and exit callbacks run before the test looks
        // at parents or flags.
        t.position = new Vector3(x, 1, 0);
        EngineHost.Step();
    }

    bool Shaking()
    {
        // The camera is zeroed and stepped once; it moves off zero only if a shake is running. The
        // camera is left wherever the shake put it.
        cam.transform.position = Vector3.zero;
        EngineHost.Step();
        return cam.transform.position != Vector3.zero;
    }

    /// <summary>A pillar rising in 1 s to y 5 (Uri) or 3 (golem); its trigger at x 3.</summary>
    Level7_PillarDetaction Pillar(int type)
    {
        // The pillar starts at local y 0 and rises at speed 1 toward y 5, or toward y 3 when the
        // golem holds it; the asserts below expect y 5 to be reached within 1.3 s.
        var p = new GameObject("Pillar").AddComponent<Level7_8_Pillar>();
        (p.EndPosition, p.GolemPosition, p.Speed, p.AM, p.UICont, p.Camera) = (new Vector3(0, 5, 0), new Vector3(0, 3, 0), 1, (Level7_AudioManager)am, rig.UI, cam);
        var d = Trigger("Detection", 3).AddComponent<Level7_PillarDetaction>();
        (d.Pillar, d.Type) = (p, type);
        return d;
    }

    [Fact]
    public void UriRidingAPillarUpResetsTheLevel()
    {
        Build();
        var d = Pillar(1);
        // The listener stands in for the level's own reset: it restores the detection and the
        // pillar, which the second check relies on.
        FadeFilter.ResetEvent += () => { d.Reset(); d.Pillar.Reset(); };
        Put(Uri, 3);
        EngineHost.Run(1.3f);
        // Uri at x 3 stands in the type 1 trigger, so he is carried: he becomes a child of the
        // pillar, it reaches y 5, the level resets, sound 5 plays and the camera shakes.
        Assert.True(Uri.parent == d.Pillar.transform && Y(d.Pillar) == 5 && LevelReset && am.SFX[5].isPlaying && Shaking());
        EngineHost.Run(2.1f);
        // Once the reset has run, Uri is unparented and the pillar is back at y 0.
        Assert.True(Uri.parent == null && Y(d.Pillar) == 0);
    }

    [Fact]
    public void TheGolemLocksTheCarrierAndRidesWithUri()
    {
        Build();
        var d = Pillar(1);
        var golem = Trigger("Golem", -20, 1, "Golem").transform;
        // With the golem already in the trigger, the pillar only rises to the golem height 3,
        // carries no one and does not reset the level.
        Put(golem, 3);
        Put(Uri, 3);
        EngineHost.Run(1.3f);
        Assert.True(Y(d.Pillar) == 3 && golem.parent == null && Uri.parent == null && !LevelReset);
        Assert.True(am.SFX[5].isPlaying && Shaking());
        // Pausing, unpausing and stepping Uri off and back on must not start another rise; the
        // pillar stays at 3.
        d.Pause();
        d.Unpause();
        Put(Uri, 0);
        Put(Uri, 3);
        EngineHost.Run(1.3f);
        Assert.Equal(3, Y(d.Pillar));

        // Return brings the pillar down to 0 in about a second without a reset; after Reset, the
        // same Return is expected to end in a level reset.
        d.Pillar.Return();
        EngineHost.Run(1.1f);
        Assert.True(Y(d.Pillar) == 0 && !LevelReset);
        d.Pillar.Reset();
        d.Pillar.Return();
        EngineHost.Run(1.1f);
        Assert.True(LevelReset);
    }

    [Fact]
    public void APillarButtonSinksUnderUriAndTheGolem()
    {
        Build();
        // Type 0 makes the trigger itself a button that sinks from its start height 1 while
        // something stands on it.
        var d = Pillar(0);
        var golem = Trigger("Golem", -20, 1, "Golem").transform;
        Put(Uri, 3);
        EngineHost.Run(0.5f);
        // After 0.5 s with Uri on it, the button has gone from 1 down to 0.7.
        Assert.Equal(0.7f, Y(d), 4);
        Put(golem, 3);
        Put(Uri, -5);
        EngineHost.Run(1.1f);
        Assert.Equal(0.4f, Y(d), 4);
        // With the golem on the button and Uri off it, the pillar rises to the golem height 3
        // without a level reset, with sound 5 and a shake.
        Assert.True(Y(d.Pillar) == 3 && !LevelReset && am.SFX[5].isPlaying && Shaking());
        d.Pause();
        EngineHost.Step();
        d.Unpause();
        EngineHost.Run(0.6f);
        Assert.Equal(0.1f, Y(d), 4);
        d.Reset();
        // Reset puts the button straight back at its start height 1.
        Assert.Equal(1, Y(d));
    }

    [Fact]
    public void AResetMidRiseFreesUriAndTheGolemAndStopsThePillar()
    {
        Build();
        var d = Pillar(1);
        var golem = Trigger("Golem", -20, 1, "Golem").transform;
        Put(Uri, 3);
        Put(golem, 3);
        EngineHost.Run(0.5f);
        // A reset 0.5 s into the rise frees both riders at once, and the pillar then ends at 0
        // instead of finishing its climb.
        d.Reset();
        d.Pillar.Reset();
        Assert.True(Uri.parent == null && golem.parent == null);
        EngineHost.Run(1.5f);
        Assert.Equal(0, Y(d.Pillar));
    }

    [Fact]
    public void APillarButtonUnderARaisedParentSinksFromItsOwnHeight()
    {
        Build();
        var d = Pillar(0);
        // Setting the parent keeps the trigger's world height 1, so its local y starts at 1 - 2 =
        // -1; after 0.5 s it reads -1.3, the same 0.3 drop as on flat ground.
        d.transform.parent = LevelRig.Child("Base", null, new Vector3(0, 2, 0)).transform;
        Put(Uri, 3);
        EngineHost.Run(0.5f);
        Assert.Equal(-1.3f, Y(d), 4);
    }

    [Fact]
    public void ADoorReopenedAsItClosesClosesAgainAndAGolemPlateStaysLevel()
    {
        Build();
        var door = new GameObject("Door").AddComponent<Level7_Door>();
        (door.DoorEndPosition, door.AM, door.Camera) = (new Vector3(0, 5, 0), (Level7_AudioManager)am, cam);
        EngineHost.Step();
        // The door opens toward y 5 and is closed; 0.1 s into closing it is opened again, then
        // closed once more, and 0.4 s later it must be shut at y 0.
        door.OpenDoor();
        EngineHost.Run(3.1f);
        door.CloseDoor();
        EngineHost.Run(0.1f);
        door.OpenDoor();
        EngineHost.Run(3.1f);
        door.CloseDoor();
        EngineHost.Run(0.4f);
        Assert.Equal(0, Y(door));

        var plate = Trigger("Plate", 3).AddComponent<Level7_DoorButton>();
        (plate.Door, plate.B_GolemButton) = (door, true);
        var golem = Trigger("Golem", -20, 1, "Golem").transform;
        Put(golem, 3);
        EngineHost.Run(0.6f);
        Put(golem, -20);
        EngineHost.Run(0.6f);
        plate.Pause();
        plate.Unpause();
        EngineHost.Run(0.6f);
        Assert.Equal(1, Y(plate), 4);
    }

    [Fact]
    public void ALongPillarTriggerCarriesUriWhileInside()
    {
        Build();
        var pillar = new GameObject("Pillar");
        // The long trigger is a child of the pillar object; Uri inside it becomes a child of that
        // pillar and is unparented as soon as he leaves.
        Trigger("Long", 3).AddComponent<Level7_PillarDetectionLong>().transform.parent = pillar.transform;
        Put(Uri, 3);
        Assert.Equal(pillar.transform, Uri.parent);
        Put(Uri, -5);
        Assert.Null(Uri.parent);
    }

    /// <summary>Walking Uri; a platform over x 0..6 running to x 9 and back.</summary>
    Level7_PillarPlatform Platform(int type)
    {
        Build();
        // The platform trigger is 6 wide at x 3, so it covers x 0 to 6, and runs between x 3 and x
        // 9 at speed 1.
        var p = Trigger("PillarPlatform", 3, 6).AddComponent<Level7_PillarPlatform>();
        (p.LeftPostion, p.RightPosition, p.speed, p.Type) = (new Vector3(3, 0, 0), new Vector3(9, 0, 0), 1, type);
        EngineHost.Step();
        // Uri is unpaused after the first frame, so he is already walking when the tests put him
        // on the platform.
        rig.Uri.UnPauseMovement();
        return p;
    }

    [Fact]
    public void AType1PillarPlatformDropsUriAtTheFarEnd()
    {
        // Type 1 stops Uri as soon as he is on it and carries him: after 1.5 s he is a child past
        // x 5.5, and 0.6 s later he has been dropped past x 8.5 and walks again.
        var p = Platform(1);
        Put(Uri, 3);
        Assert.False(Walking);
        EngineHost.Run(1.5f);
        Assert.True(Uri.parent == p.transform && Uri.position.x > 5.5f);
        EngineHost.Run(0.6f);
        Assert.True(Uri.parent == null && Walking && Uri.position.x > 8.5f);
    }

    [Fact]
    public void AnotherPillarPlatformHoldsUriAfterHalfASecond()
    {
        var p = Platform(0);
        // Type 0 only takes Uri after half a second on it: at 0.4 s he is still walking, at 0.5 s
        // he has stopped and is a child of the platform.
        Put(Uri, 1);
        EngineHost.Run(0.4f);
        Assert.True(Walking);
        EngineHost.Run(0.1f);
        Assert.True(!Walking && Uri.parent == p.transform);
        Put(Uri, -10);
        Assert.True(Walking && Uri.parent == null);
        Put(Uri, 3);
        EngineHost.Run(1.5f);
        // Reset drops Uri from the platform and puts it back at x 3, even after 1.5 s of movement.
        p.Reset();
        Assert.True(Uri.parent == null && p.transform.position.x == 3);
    }

    [Fact]
    public void UriLeavingAPillarPlatformWithinHalfASecondWalksOn()
    {
        Platform(0);
        Put(Uri, 1);
        EngineHost.Run(0.2f);
        // Leaving after 0.2 s, before the half second is up, means Uri is never held and is still
        // walking 0.4 s later.
        Put(Uri, -10);
        EngineHost.Run(0.4f);
        Assert.True(Walking);
    }

    [Fact]
    public void AGolemRuneSpinsAtASteadyRate()
    {
        var rune = new GameObject("Rune").AddComponent<Level7_GolemRune>().transform;
        EngineHost.Run(1);
        float early = rune.localEulerAngles.z;
        EngineHost.Run(10);
        float z = rune.localEulerAngles.z;
        EngineHost.Run(1);
        // The angle gained in the first second must equal the angle gained in a later second;
        // adding 360 and taking the remainder covers a wrap past 360 between the two readings.
        Assert.Equal(early, (rune.localEulerAngles.z - z + 360) % 360, 2);
    }

    [Fact]
    public void AFloatingPlatformBobsAfterItsDelay()
    {
        var p = Trigger("Floating", 0).AddComponent<Level7_PlatformFloathing>();
        (p.delay, p.Ylocation) = (1, 1.5f);
        EngineHost.Run(4);
        Assert.Equal(2.5f, Y(p), 1);
        EngineHost.Run(3);
        Assert.Equal(1, Y(p), 1);
    }

    static T Part<T>(GameObject go) where T : MonoBehaviour
    {
        // Adds a BoxCollider and the component, then uses reflection to set each public field of
        // type Collider on the component to that box.
        var (box, part) = (go.AddComponent<BoxCollider>(), go.AddComponent<T>());
        foreach (var f in typeof(T).GetFields()) if (f.FieldType == typeof(Collider)) f.SetValue(part, box);
        return part;
    }

    [Fact]
    public void ThePauseAndExitSlotsSetPatternsOneAndThree()
    {
        Build();
        var m = new GameObject("Mechanics").AddComponent<Level7_Mechanics>();
        (m.Camera, m.UICont) = (cam, rig.UI);
        LevelRig.Fill(m);
        Part<Level7_Platform>(m.Object1);
        Part<Level7_Platform>(m.Object2);
        Part<Level7_PlatformCheckingArea>(m.Object3);
        // Both of Object4's checking-area fields point to one component, since a single box serves
        // here.
        m.Object4Checking1 = m.Object4Checking2 = Part<Level7_PlatformCheckingArea>(m.Object4);
        var pause = Trigger("PauseSlot", 16).AddComponent<Level7_Mechanics_Pause>();
        var exit = Trigger("ExitSlot", -16).AddComponent<Level7_Mehanics_Exit>();
        (pause.Pause, pause.Mechanics, exit.Exit, exit.Mechanics) = (rig.Pause, m, rig.Exit, m);
        LevelRig.Fill(pause, exit);
        EngineHost.Step();
        rig.UI.Spawn();
        LevelRig.DragTo(rig.Pause, pause.transform.position);
        EngineHost.Run(1.1f);
        // Dropping the pause button on its slot is expected to put Object1 at (-0.5, -2, 0) within
        // 1.1 s; dropping the exit button on its slot puts it at (-5, 1, 0).
        Assert.Equal(new Vector3(-0.5f, -2, 0), m.Object1.transform.localPosition);
        EngineHost.Run(0.5f);
        LevelRig.DragTo(rig.Exit, exit.transform.position);
        EngineHost.Run(1.1f);
        Assert.Equal(new Vector3(-5, 1, 0), m.Object1.transform.localPosition);
    }

    [Fact]
    public void SlotPlatformsLetGoOfUriOnlyOnceHeIsOffThem()
    {
        Build();
        Trigger("Platform", 3).AddComponent<Level7_Platform>();
        Put(Uri, 3);
        // Uri steps onto a plain slot platform and off again, and must end with no parent.
        Put(Uri, -5);
        Assert.Null(Uri.parent);

        var floor = LevelRig.Box("Floor", null, new Vector3(20, -0.5f, 0), new Vector3(4, 1, 4)).GetComponent<BoxCollider>();
        var a = Trigger("AreaA", 20, 2).AddComponent<Level7_PlatformCheckingArea>();
        var b = Trigger("AreaB", 21.5f, 2).AddComponent<Level7_PlatformCheckingArea>();
        // The two checking areas point to each other as Linkage, and each uses its own box as the
        // checking collider and the shared floor for both platform colliders.
        foreach (var (x, y) in new[] { (a, b), (b, a) })
            (x.Linkage, x.CheckingCollider, x.PlatformCollider_1, x.PlatformCollider_2) = (y, x.GetComponent<BoxCollider>(), floor, floor);
        // At x 20.75 Uri is inside both areas (20 ± 1 and 21.5 ± 1); at x 22 he is only in B, so B
        // starting to move while he is still in it must leave the floor enabled.
        Put(Uri, 20.75f);
        Put(Uri, 22);
        b.StartMove();
        Assert.True(floor.enabled);
    }

    [Fact]
    public void TheCrushFallsOnUriOnceTillReset()
    {
        Build(true);
        var c = Trigger("Crush", 3).AddComponent<Level8_Crush>();
        (c.animator, c._Collider) = (c.gameObject.AddComponent<Animator>(), c.GetComponent<BoxCollider>());
        Put(Uri, 3);
        // Entering the crush sets its Crush flag and disables its collider; it only fires again
        // after Reset has cleared the flag.
        Assert.True(c.animator.GetBool("Crush") && !c._Collider.enabled);
        Put(Uri, -5);
        c.Reset();
        Assert.False(c.animator.GetBool("Crush"));
        Put(Uri, 3);
        Assert.True(c.animator.GetBool("Crush"));
    }

    [Fact]
    public void AFreePlatformCollapsesAndRaisesTheWater()
    {
        Build(true);
        var p = Trigger("Platform", 3).AddComponent<Level8_CollpatePlatform>();
        (p.animator, p.Collider, p.B_Hold) = (p.gameObject.AddComponent<Animator>(), p.GetComponent<BoxCollider>(), true);
        var water = (p.WaterParticle = new GameObject("Water")).transform;
        Put(Uri, 3);
        Assert.False(p.animator.GetBool("Collap"));
        Put(Uri, -5);
        p.Reset();
        Put(Uri, 3);
        Assert.True(p.animator.GetBool("Collap") && !p.Collider.enabled);
        EngineHost.Run(0.9f);
        // 0.9 s after the collapse the water has risen to y 68, and Reset must put it back at
        // (144.5, 74, 6) with the platform restored.
        Assert.Equal(68, water.localPosition.y);
        p.Reset();
        Assert.True(!p.animator.GetBool("Collap") && p.Collider.enabled && water.localPosition == new Vector3(144.5f, 74, 6));
    }

    [Fact]
    public void TheWaterfallWavesLoopAtThreeUnitsASecond()
    {
        var w = new GameObject("WaterFall").AddComponent<Level8_WaterFallAnimation>();
        w.EndPosition = new Vector3(0, -3, 0);
        LevelRig.Fill(w);
        // Wave1 starts at 0 and Wave2 at -1.5, halfway to the end at -3; after 0.5 s both have
        // dropped 1.5, so Wave2 is at the end and on the next frame loops back to zero.
        w.Wave2.transform.localPosition = new Vector3(0, -1.5f, 0);
        EngineHost.Run(0.5f);
        Assert.Equal(-1.5f, Y(w.Wave1), 4);
        Assert.Equal(-3, Y(w.Wave2), 4);
        EngineHost.Step();
        Assert.Equal(Vector3.zero, w.Wave2.transform.localPosition);
    }

    [Fact]
    public void TheRockClipShakesAndPlaysSounds8And9()
    {
        Build(true);
        var s = new GameObject("Rocks").AddComponent<Level8_AnimationCameraShake>();
        s.gameObject.AddComponent<Animator>();
        (s.CameraAnimation, s.AM) = (cam, (Level8_AudioManager)am);
        EngineHost.Step();
        // SendMessage calls the animation event methods by name, as the rock clip would.
        s.SendMessage("RockFall");
        Assert.True(am.SFX[8].isPlaying && !am.SFX[9].isPlaying);
        s.SendMessage("RockRoll");
        // RockRoll plays sound 9 without shaking the camera; only CameraShake starts the shake.
        Assert.True(am.SFX[9].isPlaying && !Shaking());
        s.SendMessage("CameraShake");
        Assert.True(Shaking());
    }
}
