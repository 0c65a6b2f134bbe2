/*
 * Builds the Level 2 chapter from code on a shared LevelRig and drives it frame by frame through
 * EngineHost to check how the chapter plays. Level2Scene.Build saves the requested stage to
 * PlayerPrefs first, then wires the camera rig, audio, ground, triggers, guards, horse, Uri model,
 * level controller and event manager to each other, and returns handles the tests read. Each test
 * builds one scene, optionally moves guards or replaces checkpoint data, then steps or runs the
 * engine and asserts positions, animator state, saved and cloud progress, achievements, analytics
 * and scene loads. Until, Reported and X do the polling and reading.
 */
using System.Linq;
using UnityEngine;
using VoxelBusters.NativePlugins;
using Xunit;

/// <summary>
/// The Level 2 scene, everything at z 5: the camera rig (CameraAnimation, the main camera its child)
/// at z -15 with the UI root 20 in front of it. Scene 1 (camera x 0): a ledge, a pit with a patrol
/// guard and the faith bar's snap point over it; scenes 2 to 4 follow 48 apart on one long ground.
/// The other guards wait off the path until a test places them.
/// </summary>
public class Level2Scene
{
    public LevelRig Rig;
    public Level2_LevelController Level;
    public Level2_EventManager Events;
    public Level2_CheckpointManager Checkpoints;
    public Level2_CameraAnimation Camera;
    public Level2_AudioManager Audio;
    public Level2_UriAnimation Model;
    public Level2_Horse Horse;
    public ChapterTitle Title;
    public ParallaxScroll Moon, Background;
    /// <summary>
    /// The five Uri part objects in the order arm, cloth body, cape, head, leg; Build hands them to
    /// the model and the level controller by index, so the order here must match those assignments.
    /// </summary>
    public GameObject[] Body;
    /// <summary>
    /// The same object as the checkpoint manager's Guard1, the only guard that stands on the path
    /// at build time.
    /// </summary>
    public Level4_PatrolGuard PitGuard;
    /// <summary>
    /// The same object as Guard5; it starts parked at OffPath, so a test must move it before it can
    /// meet Uri.
    /// </summary>
    public Level2_Guard Chaser;

    /// <summary>
    /// Tests pass 0 for the opening cinematic and 1 to 4 to resume at later points; the returned
    /// scene has not been stepped, so no component has run its first frame yet.
    /// </summary>
    public static Level2Scene Build(int stage)
    {
        // Saved before any component is created, so the stage is already in PlayerPrefs whenever
        // the level code reads it.
        PlayerPrefs.SetInt("Level2", stage);
        var s = new Level2Scene { Rig = LevelRig.Build<Level2_UriAnimation>() };
        var rig = s.Rig;
        var cameraRig = new GameObject("Camera");
        // The rig first takes the camera's position and then becomes its parent, so the camera
        // sits at the rig's origin and moving the rig moves the view.
        cameraRig.transform.position = rig.MainCamera.transform.position;
        rig.MainCamera.transform.parent = cameraRig.transform;
        rig.UIRoot.transform.localPosition = new Vector3(0, 0, 19);
        s.Camera = cameraRig.AddComponent<Level2_CameraAnimation>();
        s.Camera.MainCamera = rig.MainCamera;
        s.Audio = new GameObject("Audio").AddComponent<Level2_AudioManager>();
        s.Audio.Mute = rig.Mute;
        LevelRig.Fill(s.Camera, s.Audio);
        (s.Audio.CinematicMusic.volume, s.Audio.BGMusic.volume) = (0, 0.5f);

        // Ledge spans x -26 to -4 with its top at y 0; pit floor x -4 to -2 with its top at -6;
        // ground x -2 to 192 with its top at 0, so the pit is the 2-unit gap at x -4 to -2.
        LevelRig.Box("Ledge", null, new Vector3(-15, -5, 5), new Vector3(22, 10, 4));
        LevelRig.Box("PitFloor", null, new Vector3(-3, -6.5f, 5), new Vector3(2, 1, 4));
        LevelRig.Box("Ground", null, new Vector3(95, -5, 5), new Vector3(194, 10, 4));
        // Slots 1, 2 and 4 are filled, matching the stages whose player positions are x -12, 30
        // and 126; slots 0 and 3 stay null.
        var checkPoints = new GameObject[5];
        foreach (var (name, x, i) in new[] { ("CheckPoint1", -12f, 1), ("CheckPoint2", 30f, 2), ("CheckPoint3", 126f, 4) })
            (checkPoints[i] = Trigger(name, x)).AddComponent<CheckPoint>();
        // Listed in x order, so Event7 at 104 comes before Event4 and Event6 at 150 before Event5
        // at 156.
        foreach (var (name, x) in new[] { ("Event1", 14f), ("Event2", 66f), ("Event3", 100f), ("Event7", 104f), ("Event4", 118f), ("Event6", 150f), ("Event5", 156f) })
            Trigger(name, x).AddComponent<Event>().Player = true;
        // The snap box sits over the pit at x -3 and covers y -2 to 1; its SnapY of -0.5 is where
        // the play-through expects the dragged faith bar to settle.
        var snap = LevelRig.Box("UISnap1", null, new Vector3(-3, -0.5f, 5), new Vector3(4, 3, 4), "Untagged", 0, true).AddComponent<UISnap>();
        (snap.FaithBar, snap.SnapY, snap.ResetButton) = (true, -0.5f, rig.Reset.gameObject);

        // Moon and Background each move by their SceneDistance per 48-unit scene: the moon goes
        // 10, 16, 22, 28 and the background 82, 96, 110, as the tests assert.
        s.Moon = new GameObject("Moon").AddComponent<ParallaxScroll>();
        (s.Moon.transform.position, s.Moon.SceneDistance) = (new Vector3(10, 12, 20), 6);
        s.Background = new GameObject("Background").AddComponent<ParallaxScroll>();
        (s.Background.transform.position, s.Background.SceneDistance) = (new Vector3(82, 8, 1.7f), 14);
        // Stays hidden until scene 3; the play-through asserts it is active once stage 3 is saved.
        s.Background.gameObject.SetActive(false);

        var uri = rig.Uri;
        // Head is a new sprite made under uri.Uri; the other four parts already exist on Uri.
        s.Body = new[] { uri.Urihand, uri.Uriclothobject, uri.Uricapeobject, LevelRig.Sprite("Head", uri.Uri, Vector3.zero), uri.Urileg };
        var cm = s.Checkpoints = rig.CheckpointManager.AddComponent<Level2_CheckpointManager>();
        (cm.UICont, cm.Player, cm.Achivement, cm.Step) = (rig.UI, uri, rig.Achievement, new[] { 3, 3, 3, 3 });
        // Only Guard1 is placed at the pit (x -3); every other patrol guard is parked off the
        // path.
        s.PitGuard = cm.Guard1 = Patrol("Guard1", new Vector3(-3, -5, 5), s.Audio);
        (cm.Guard2, cm.Guard6, cm.Guard3, cm.Guard4, cm.Guard7) = (Patrol("Guard2", OffPath, s.Audio), Patrol("Guard6", OffPath, s.Audio),
            Patrol("Guard3", OffPath, s.Audio), Patrol("Guard4", OffPath, s.Audio), Patrol("Guard7", OffPath, s.Audio));
        // The three chasing guards are also built at OffPath.
        s.Chaser = cm.Guard5 = ChasingGuard("Guard5", s.Audio);
        (cm.Guard8, cm.Guard9) = (ChasingGuard("Guard8", s.Audio), ChasingGuard("Guard9", s.Audio));

        var horse = new GameObject("Horse");
        horse.AddComponent<Animator>();
        s.Horse = horse.AddComponent<Level2_Horse>();
        (s.Horse.Speed, s.Horse.UICont, s.Horse.UIcont, s.Horse.checkpointmanager, s.Horse.AM) = (5, rig.UI, rig.UI, cm, s.Audio);

        // The cast holds because the rig was built with Level2_UriAnimation as its model type.
        var m = s.Model = (Level2_UriAnimation)rig.UriModel;
        (m.UICont, m.Player, m.level2camera, m.Horse, m.AM) = (rig.UI, uri.gameObject, s.Camera, s.Horse, s.Audio);
        (m.Uriarm, m.Uribody, m.Uricape, m.Urihead, m.Urileg) = (s.Body[0], s.Body[1], s.Body[2], s.Body[3], s.Body[4]);

        var lc = s.Level = new GameObject("LevelController").AddComponent<Level2_LevelController>();
        s.Title = new GameObject("Title").AddComponent<ChapterTitle>();
        s.Title.LevelController = lc;
        (lc.UICont, lc.Title, lc.Uri, lc.UriAnimator, lc.Camera, lc.Maincamera, lc.UIcamera, lc.CK, lc.AM, lc._level) =
            (rig.UI, s.Title, uri.gameObject, rig.UriAnimator, cameraRig, rig.MainCamera, rig.UICamera, cm, s.Audio, 1);
        (lc.Moon, lc.BackGround, lc.CheckPoint) = (s.Moon.gameObject, s.Background.gameObject, checkPoints);
        (lc.Uriarm, lc.Uribody, lc.Uricape, lc.Urihead, lc.Urileg) = (s.Body[0], s.Body[1], s.Body[2], s.Body[3], s.Body[4]);
        // Both arrays are indexed by saved stage 0 to 4; from stage 1 on, the camera stops 48
        // apart (0, 48, 96, 144) and Uri starts 12 to 20 units to the left of each stop.
        lc.PlayerPosition = new[] { new Vector3(-16, 1, 5), new Vector3(-12, 1, 5), new Vector3(30, 1, 5), new Vector3(76, 1, 5), new Vector3(126, 1, 5) };
        lc.CameraPosition = new[] { new Vector3(-14, 0, -15), new Vector3(0, 0, -15), new Vector3(48, 0, -15), new Vector3(96, 0, -15), new Vector3(144, 0, -15) };

        var em = s.Events = rig.EventManager.AddComponent<Level2_EventManager>();
        (em.Player, em.PlayerAnimator, em.UICont, em.Camera, em.level2camera, em.PSBackGround, em.AM) =
            (uri.gameObject, rig.UriAnimator, rig.UI, s.Camera, s.Camera, s.Moon, s.Audio);
        (em.CS, em.BG, em.UISnap1, em.Achievement, em.UICamera, em.ResetCollider, em.reset) = (new GameObject("CloudSave").AddComponent<CloundSave>(),
            s.Background.gameObject, snap.gameObject, rig.Achievement, rig.UICamera, rig.Reset.GetComponent<BoxCollider>(), rig.Reset);
        LevelRig.Fill(lc, em, cm, s.Title);
        // Hidden at build time; the play-through waits for it to appear after Cinematic2End.
        em.FlowerGirl.SetActive(false);
        return s;
    }

    /// <summary>
    /// 40 below the ground, so parked guards cannot meet Uri until a test moves them.
    /// </summary>
    static readonly Vector3 OffPath = new Vector3(0, -40, 5);

    /// <summary>
    /// A 1-wide, 2-high box centred at y 1, so it spans y 0 to 2, directly on top of the ground.
    /// </summary>
    static GameObject Trigger(string name, float x) =>
        LevelRig.Box(name, null, new Vector3(x, 1, 5), new Vector3(1, 2, 4), "Untagged", 0, true);

    /// <summary>
    /// Each guard also gets a CharacterController, and its animator field is set to its own new
    /// Animator so tests can read bools such as Hit, Run and Confuse.
    /// </summary>
    static T Guard<T>(string name, Vector3 position, float width, float height) where T : EnemyMovement
    {
        var go = LevelRig.Box(name, null, position, new Vector3(width, height, 4), "Untagged", 0, true);
        go.AddComponent<CharacterController>();
        var guard = go.AddComponent<T>();
        guard.animator = go.AddComponent<Animator>();
        return guard;
    }

    /// <summary>
    /// The tests expect the pit guard, placed at x -3 with ranges of ±0.4, to stay between -3.45
    /// and -2.55 while it patrols.
    /// </summary>
    static Level4_PatrolGuard Patrol(string name, Vector3 position, Level2_AudioManager audio)
    {
        var guard = Guard<Level4_PatrolGuard>(name, position, 1.6f, 3);
        (guard.WalkSpeed, guard.LeftRange, guard.RightRange, guard.AudioController) = (5, -0.4f, 0.4f, audio.gameObject);
        return guard;
    }

    /// <summary>
    /// Range 5 and GameOverRange 1.5 show up in the tests: a guard placed at x 40 gives up the
    /// chase at x 35, and it hits Uri when it is 1 to 1.5 units ahead of him.
    /// </summary>
    static Level2_Guard ChasingGuard(string name, Level2_AudioManager audio)
    {
        var guard = Guard<Level2_Guard>(name, OffPath, 12, 2);
        (guard.RunSpeed, guard.WalkSpeed, guard.Range, guard.GameOverRange, guard.AM) = (6, 3, 5, 1.5f, audio);
        return guard;
    }
}

public class Level2Tests : EngineTest
{
    /// <summary>
    /// Steps one frame at a time, adding FrameTime to a clock, until done holds or the time runs
    /// out; it checks done once more at the end, so the result reflects the last frame, and it
    /// takes no step if done already holds.
    /// </summary>
    static bool Until(System.Func<bool> done, float seconds)
    {
        for (float t = 0; t < seconds && !done(); t += EngineHost.FrameTime) EngineHost.Step();
        return done();
    }

    /// <summary>
    /// ids stays null unless LoadAchievements runs its callback before returning; the tests'
    /// Contains and Empty checks depend on it having run.
    /// </summary>
    static string[] Reported()
    {
        string[] ids = null;
        NPBinding.GameServices.LoadAchievements((a, e) => ids = a.Select(x => x.ToString()).ToArray());
        return ids;
    }

    static float X(Component c) => c.transform.position.x;

    [Fact]
    public void Level2PlaysFromTheOpeningCinematicToTheHorse()
    {
        // Stage 0 starts the opening cinematic: the body parts are hidden, the camera is zoomed in
        // to size 5 and LV2Cinematic1 is the only Uri trigger.
        var s = Level2Scene.Build(0);
        var (uri, rig) = (s.Rig.Uri, s.Rig);
        EngineHost.Step();
        Assert.Equal(3, PlayerPrefs.GetInt("Lastplaylevel"));
        Assert.All(s.Body, b => Assert.False(b.activeSelf));
        Assert.Equal(5f, rig.MainCamera.orthographicSize);
        Assert.Equal(new[] { "LV2Cinematic1" }, EngineHost.Triggers(rig.UriAnimator));
        EngineHost.Run(9.2f);
        Assert.Equal(0f, Alpha(rig.Fade.gameObject));
        Assert.Equal(new[] { "StartCinematic" }, EngineHost.Triggers(s.Level.UriAnimator2));
        Assert.False(rig.UriAnimator.GetBool("Level2Cinematic"));

        // Ending the first cinematic by message shows the body parts; 4.5 s later the camera has
        // zoomed out to about 13.45 near x 0.
        s.Model.gameObject.SendMessage("Cinematic1End");
        EngineHost.Run(4.5f);
        Assert.All(s.Body, b => Assert.True(b.activeSelf));
        Assert.InRange(rig.MainCamera.orthographicSize, 13.44f, 13.45f);
        Assert.InRange(X(s.Camera), -0.1f, 0);
        Assert.Equal(new Vector3(-20, 1, 5), uri.transform.position);
        Assert.True(Until(() => PlayerPrefs.GetInt("Level2") == 1, 8));
        Assert.True(rig.Achievement.B_StartAchivement);

        // The faith bar is dropped over the pit snap box at y 0.5; a tenth of a second later it
        // has moved down to SnapY -0.5.
        LevelRig.DragTo(rig.FaithBar, new Vector3(-3.2f, 0.5f, 5));
        EngineHost.Run(0.1f);
        Assert.Equal(-0.5f, rig.FaithBar.transform.position.y, 3);
        // With the bar bridging the pit, Uri passes x -1 still at y 1 and alive, then reaches
        // checkpoint 2, which saves stage 2 both locally and to the cloud.
        Assert.True(Until(() => X(uri) > -1, 5));
        Assert.Equal(1f, uri.transform.position.y, 2);
        Assert.False(uri.b_Die);
        Assert.True(Until(() => PlayerPrefs.GetInt("Level2") == 2, 5));
        Assert.Equal(2, NPBinding.CloudServices.GetDouble("Level2"));
        // 4 s later the camera is on scene 2 at x 48 and the moon has moved one SceneDistance,
        // from 10 to 16.
        EngineHost.Run(4f);
        Assert.Equal(48f, X(s.Camera), 0);
        Assert.Equal(16f, X(s.Moon), 0);

        Assert.True(Until(() => PlayerPrefs.GetInt("Level2") == 3, 30));
        Assert.True(s.Background.gameObject.activeSelf);
        EngineHost.Run(4f);
        Assert.Equal(96f, X(s.Camera), 0);
        Assert.Equal(22f, X(s.Moon), 0);
        Assert.Equal(96f, X(s.Background), 0);
        Assert.True(s.Audio.CinematicMusic.volume > 0.5f);
        Assert.Equal(0f, s.Audio.BGMusic.volume, 2);

        // Once LV2Cinematic2 fires, Uri holds his x for a full second until Cinematic2End is sent.
        Assert.True(Until(() => EngineHost.Triggers(rig.UriAnimator).Contains("LV2Cinematic2"), 10));
        var stop = X(uri);
        EngineHost.Run(1f);
        Assert.Equal(stop, X(uri));
        s.Model.gameObject.SendMessage("Cinematic2End");
        Assert.True(Until(() => s.Events.FlowerGirl.activeSelf, 2));
        Assert.True(Until(() => PlayerPrefs.GetInt("Level2") == 4, 5));
        EngineHost.Run(4f);
        Assert.Equal(144f, X(s.Camera), 0);
        Assert.Equal(28f, X(s.Moon), 0);
        Assert.Equal(110f, X(s.Background), 0);
        Assert.Equal(1f, Alpha(s.Events.FlowerGirl));
        Assert.Equal(0.5f, s.Audio.BGMusic.volume, 2);

        // Waits for the reset collider to be switched off; the "2: 100%" achievement and
        // LV2Cinematic3 must follow, and the four Pass2 events must have been logged in that
        // order.
        Assert.True(Until(() => !rig.Reset.GetComponent<BoxCollider>().enabled, 40));
        Assert.Contains("2: 100%", Reported());
        Assert.True(Until(() => EngineHost.Triggers(rig.UriAnimator).Contains("LV2Cinematic3"), 3));
        Assert.True(rig.Reset.DisableReset);
        Assert.Equal(new[] { "Pass2-1", "Pass2-2", "Pass2-3", "Pass2-4" }, EngineHost.AnalyticsEvents);
        EngineHost.Run(4f);
        Assert.True(rig.MainCamera.orthographicSize < 5.1f);
        // The third cinematic steps are sent as messages: after following Uri for 5 s the camera's
        // local y is about -6.8, and Cinematic3End hides the model and sends the horse its Start
        // trigger.
        s.Model.gameObject.SendMessage("Cinematic3FollowUri");
        EngineHost.Run(5f);
        Assert.Equal(-6.8f, rig.MainCamera.transform.localPosition.y, 1);
        s.Model.gameObject.SendMessage("Cinematic3End");
        Assert.False(s.Model.gameObject.activeSelf);
        Assert.Equal(new[] { "Start" }, EngineHost.Triggers(s.Horse.GetComponent<Animator>()));
        // animatorstart sets UnlockedLevel to 2 at once; at 4.9 s no scene has loaded, and by 5.1
        // s build index 1 has loaded.
        s.Horse.gameObject.SendMessage("animatorstart");
        Assert.Equal(2, PlayerPrefs.GetInt("UnlockedLevel"));
        EngineHost.Run(4.9f);
        Assert.Empty(EngineHost.SceneLoads);
        Assert.Equal(24.5f, s.Horse.transform.position.z, 0);
        EngineHost.Run(0.2f);
        Assert.Equal(new[] { 1 }, EngineHost.SceneLoads);
    }

    [Fact]
    public void ResumedAtTheFirstCheckpointUriFallsToThePitGuardWithoutTheBarAndTheResetBringsBothBack()
    {
        var s = Level2Scene.Build(1);
        var (uri, guard, checkPoint) = (s.Rig.Uri, s.PitGuard, s.Level.CheckPoint[1]);
        EngineHost.Step();
        Assert.Equal(new Vector3(-12, 1, 5), uri.transform.position);
        Assert.Equal(new Vector3(0, 0, -15), s.Camera.transform.position);
        Assert.False(checkPoint.activeSelf);
        Assert.True(Until(() => checkPoint.activeSelf, 7));
        EngineHost.Step();
        Assert.False(checkPoint.activeSelf);
        Assert.True(s.Rig.Achievement.B_StartAchivement);

        // Without the faith bar over the pit, Uri falls below y -2 and dies at the pit guard,
        // which plays Hit and the first SFX.
        Assert.True(Until(() => uri.b_Die, 12));
        Assert.True(guard.animator.GetBool("Hit"));
        Assert.True(s.Audio.SFX[0].isPlaying);
        Assert.True(uri.transform.position.y < -2);
        // Tapping reset revives Uri within 2.1 s at the checkpoint, returns the guard to x -3 with
        // Hit cleared, and the guard is patrolling again a second later.
        Tap(s.Rig.Reset.gameObject);
        Assert.True(Until(() => !uri.b_Die, 2.1f));
        Assert.Equal(new Vector3(-12, 1, 5), uri.transform.position);
        Assert.Equal(new Vector3(-3, -5, 5), guard.transform.position);
        Assert.False(guard.animator.GetBool("Hit"));
        EngineHost.Run(1f);
        Assert.NotEqual(-3f, X(guard));

        // Sending Event6 at this point reports no achievement.
        s.Rig.EventManager.SendMessage("Event6");
        Assert.Empty(Reported());
    }

    [Fact]
    public void ResumedAtTheSecondCheckpointAGuardCatchesUriAndOnlyTheSecondScenesGuardsReset()
    {
        var s = Level2Scene.Build(2);
        s.Checkpoints.Step = new[] { 3, 4, 3, 3 };
        var (uri, guard, checkPoint) = (s.Rig.Uri, s.Chaser, s.Level.CheckPoint[2]);
        guard.transform.position = new Vector3(40, 1, 5);
        EngineHost.Step();
        Assert.Equal(new Vector3(30, 1, 5), uri.transform.position);
        Assert.Equal(new Vector3(48, 0, -15), s.Camera.transform.position);
        Assert.Equal(4, s.Rig.FaithBar.TotalPages);
        Assert.False(checkPoint.activeSelf);
        EngineHost.Run(1f);
        // Sending CheckPoint1 a second in is followed by checkpoint 2 turning on within 6 s and
        // off a frame later.
        s.Rig.CheckpointManager.SendMessage("CheckPoint1");
        Assert.True(Until(() => checkPoint.activeSelf, 6));
        EngineHost.Step();
        Assert.False(checkPoint.activeSelf);

        // The chaser runs, then hits Uri when 1 to 1.5 units ahead of him (GameOverRange 1.5); Uri
        // is dead 0.7 s later.
        Assert.True(Until(() => guard.animator.GetBool("Run"), 8));
        Assert.True(Until(() => guard.animator.GetBool("Hit"), 2));
        Assert.InRange(X(guard) - X(uri), 1, 1.5f);
        EngineHost.Run(0.7f);
        Assert.True(uri.b_Die);
        Assert.True(s.Audio.SFX[0].isPlaying);
        // The tap switches the guard's collider off at once and it is back on within 0.3 s of Uri
        // reviving; the guard returns to x 40, where the test placed it, not to OffPath.
        Tap(s.Rig.Reset.gameObject);
        Assert.False(guard.GetComponent<BoxCollider>().enabled);
        Assert.True(Until(() => !uri.b_Die, 2.1f));
        Assert.Equal(new Vector3(30, 1, 5), uri.transform.position);
        Assert.Equal(new Vector3(40, 1, 5), guard.transform.position);
        Assert.False(guard.animator.GetBool("Hit"));
        // The first scene's pit guard was neither put back nor stopped: it patrols on.
        Assert.NotEqual(-3f, X(s.PitGuard));
        Assert.InRange(X(s.PitGuard), -3.45f, -2.55f);
        EngineHost.Run(0.3f);
        Assert.True(guard.GetComponent<BoxCollider>().enabled);
    }

    [Fact]
    public void AGuardThatLosesUriBeyondItsRangeWalksHome()
    {
        var s = Level2Scene.Build(2);
        var (uri, guard) = (s.Rig.Uri, s.Chaser);
        (guard.transform.position, guard.Playerrun) = (new Vector3(40, 1, 5), true);
        Assert.True(Until(() => guard.animator.GetBool("Run"), 15));
        Assert.Equal(-1, uri.Direction);
        Assert.True(s.Rig.UriAnimator.GetBool("Running"));
        // The guard gives up at x 35, five units (its Range) from its start at 40, holds still for
        // 2.4 s, then walks back to 40 and stops; Uri survives.
        Assert.True(Until(() => guard.animator.GetBool("Confuse"), 1));
        Assert.Equal(35f, X(guard), 0);
        EngineHost.Run(1f);
        Assert.True(s.Rig.UriAnimator.GetBool("Walking"));
        var lost = X(guard);
        EngineHost.Run(2.4f);
        Assert.Equal(lost, X(guard));
        Assert.True(Until(() => guard.animator.GetBool("Walk"), 0.2f));
        Assert.True(Until(() => !guard.animator.GetBool("Walk"), 2));
        Assert.Equal(40f, X(guard), 0);
        Assert.False(uri.b_Die);
    }

    [Fact]
    public void AGuardTouchedOnItsWayHomeChasesAgain()
    {
        var s = Level2Scene.Build(2);
        var (uri, guard) = (s.Rig.Uri, s.Chaser);
        (guard.transform.position, guard.Playerrun) = (new Vector3(40, 1, 5), true);
        Assert.True(Until(() => guard.animator.GetBool("Confuse"), 16));
        Assert.True(Until(() => X(guard) > 37, 5));
        float x = X(guard);
        uri.transform.position = new Vector3(x - 3, 1, 5);
        Assert.True(Until(() => guard.animator.GetBool("Hit"), 2));
        Assert.True(X(guard) < x, "guard at " + X(guard));
    }

    [Fact]
    public void LeavingFromTheSecondCheckpointLeavesNoResetBehind()
    {
        var s = Level2Scene.Build(2);
        EngineHost.Step();
        // Passing checkpoint 2 and then leaving for the level selector loads build index 1 within
        // 3.1 s.
        s.Rig.CheckpointManager.SendMessage("CheckPoint2");
        s.Checkpoints.LoadLevelSelector();
        EngineHost.Run(3.1f);
        Assert.Equal(new[] { 1 }, EngineHost.SceneLoads);
        // The next scene's reset runs only its own listeners.
        LevelRig.Build<UriAnimation>().Fade.FadeOutReset();
    }

    [Fact]
    public void ResumedInTheCinematicUriWalksOnWithoutTheUI()
    {
        var s = Level2Scene.Build(3);
        var uri = s.Rig.Uri;
        EngineHost.Step();
        Assert.Equal(new Vector3(76, 1, 5), uri.transform.position);
        Assert.Equal(new Vector3(96, 0, -15), s.Camera.transform.position);
        Assert.Equal(new Vector3(96, 8, 1.7f), s.Background.transform.position);
        // For 6.4 s Uri stays put while the cinematic music plays and the top bar sits at y 13; a
        // second later he has walked past x 78 and the faith bar has no pages.
        EngineHost.Run(6.4f);
        Assert.Equal(76f, X(uri));
        Assert.Equal(22f, X(s.Moon), 0);
        Assert.True(s.Audio.CinematicMusic.volume > 0.5f);
        Assert.Equal(13f, s.Camera.TopBar.transform.localPosition.y);
        EngineHost.Run(1f);
        Assert.True(X(uri) > 78);
        Assert.Equal(0, s.Rig.FaithBar.GetCurrentPages());
    }

    [Fact]
    public void ResumedInTheLastSceneTheThirdCheckpointWaitsForTheFade()
    {
        var s = Level2Scene.Build(4);
        s.Checkpoints.Step = new[] { 3, 3, 5, 3 };
        var checkPoint = s.Level.CheckPoint[4];
        EngineHost.Step();
        Assert.Equal(new Vector3(126, 1, 5), s.Rig.Uri.transform.position);
        Assert.Equal(new Vector3(144, 0, -15), s.Camera.transform.position);
        Assert.Equal(new Vector3(110, 8, 1.7f), s.Background.transform.position);
        Assert.Equal(13.45f, s.Rig.MainCamera.orthographicSize);
        Assert.False(checkPoint.activeSelf);
        Assert.True(Until(() => checkPoint.activeSelf, 7));
        EngineHost.Step();
        Assert.False(checkPoint.activeSelf);
        Assert.Equal(5, s.Rig.FaithBar.TotalPages);
        Assert.Equal(28f, X(s.Moon), 0);
    }

    [Fact]
    public void OnIphoneXTheLastSceneIsWiderLiveAndWhenResumed()
    {
        var s = Level2Scene.Build(3);
        PlayerPrefs.SetString("ScreenSize", "IphoneX");
        EngineHost.Step();
        Assert.Equal(11f, s.Rig.MainCamera.orthographicSize);
        // Event4 sets the UI camera to 13 at once, while the main camera eases to 13 within 3 s.
        s.Rig.EventManager.SendMessage("Event4");
        Assert.Equal(13f, s.Rig.UICamera.orthographicSize);
        EngineHost.Run(3f);
        Assert.InRange(s.Rig.MainCamera.orthographicSize, 12.99f, 13f);

        // Clear resets the engine before the second build; resuming at stage 4 on this screen
        // starts both cameras at 13.
        EngineHost.Clear();
        s = Level2Scene.Build(4);
        PlayerPrefs.SetString("ScreenSize", "IphoneX");
        EngineHost.Step();
        Assert.Equal(13f, s.Rig.MainCamera.orthographicSize);
        Assert.Equal(13f, s.Rig.UICamera.orthographicSize);
    }

    [Fact]
    public void TheHorseLeavesAHigherUnlockedLevelAlone()
    {
        var s = Level2Scene.Build(4);
        PlayerPrefs.SetInt("OldUnlockedLevel", 2);
        PlayerPrefs.SetInt("UnlockedLevel", 5);
        EngineHost.Step();
        s.Horse.gameObject.SendMessage("animatorstart");
        EngineHost.Run(5.1f);
        Assert.Equal(5, PlayerPrefs.GetInt("UnlockedLevel"));
        Assert.Equal(new[] { 1 }, EngineHost.SceneLoads);
    }

    [Fact]
    public void TheCinematicControllerStartsTheOpeningOnceThoughAskedEveryFrame()
    {
        var s = Level2Scene.Build(1);
        var c = new GameObject("Cinematic").AddComponent<Level2_CinematicController>();
        (c.B_Cinematic1, c.UICont, c.Title, c.PlayerAnimator) = (true, s.Rig.UI, s.Title, s.Rig.UriAnimator);
        s.Rig.UriAnimator.SetBool("Level2Cinematic", true);
        EngineHost.Run(2.9f);
        Assert.True(c.B_Cinematic1);
        EngineHost.Run(2f);
        Assert.False(c.B_Cinematic1);
        Assert.Equal(new[] { "LV2Cinematic1" }, EngineHost.Triggers(s.Rig.UriAnimator));
        Assert.False(s.Rig.UriAnimator.GetBool("Level2Cinematic"));
        Assert.Equal(0f, Alpha(s.Rig.Fade.gameObject), 2);
    }

    [Fact]
    public void TheMuteButtonMutesTheMusic()
    {
        var s = Level2Scene.Build(1);
        EngineHost.Step();
        Tap(s.Rig.Mute.gameObject);
        Assert.True(s.Audio.BGMusic.mute);
        Tap(s.Rig.Mute.gameObject);
        Assert.False(s.Audio.BGMusic.mute);
    }
}
