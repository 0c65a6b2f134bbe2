/*
 * Builds a level 4 scene from code with Level4Scene, wiring each manager, puzzle piece and enemy
 * to one LevelRig, then drives it frame by frame through EngineTest and EngineHost. The tests
 * assert on positions, animator bools and triggers, PlayerPrefs, cloud values, analytics events,
 * scene loads and reported achievements. Build writes the saved stage to PlayerPrefs before any
 * component exists, so the selector places Uri and the camera from it on the first step. Tests
 * move the story on in three ways: Event triggers placed on Uri's path, SendMessage calls standing
 * in for animation events, and UI buttons dragged onto targets with Drop.
 */
using System;
using System.Linq;
using UnityEngine;
using VoxelBusters.NativePlugins;
using Xunit;

/// <summary>
/// The level 4 scene as its managers hold it: the camera rig (scenes 48 apart), the chapter title,
/// the selector with a checkpoint on each stage's spawn point, the event and checkpoint managers,
/// and the puzzle pieces of scenes 1 to 7 on one long ground. Uri walks right; layer 2 is z 20.7.
/// </summary>
class Level4Scene
{
    public LevelRig Rig;
    public Level4_LevelSelector Selector;
    public Level4_EventManager Events;
    public Level4_CheckpointManager Checkpoints;
    public Level4_CameraAnimation CameraAnimation;
    public Level4_AudioManager AM;
    public GameObject CameraRig, Thug;
    public Level4_Theif Thief;
    public Level4_NaughtBoy1 Boy1;
    public Level4_NaughtBoy2 Boy2;
    public Level4_DoorRing DoorRing;
    public Level4_Spider Spider;
    public Level4_WatchGuardTower Tower;
    public Level4_TutorialObject Tutorial;
    public Level4_CablecarRing CarRing;
    public Level4_CablecarOperator Operator;
    public Level4_CableCar Car;
    public Level4_NewPatrolGuard Guard4;
    public Level4_PatrolGuard Guard6;
    public Level4_DogDoor DogDoor;
    public Level4_LastCinematic Last;

    /// <summary>
    /// Makes a bare GameObject at the given point and adds one component to it; there is no
    /// collider or Animator, so callers add those where a piece needs them, as the tower does.
    /// </summary>
    public static T Make<T>(string name, float x, float y, float z = 0) where T : Component
    {
        var go = new GameObject(name);
        go.transform.position = new Vector3(x, y, z);
        return go.AddComponent<T>();
    }

    /// <summary>
    /// Targets are boxes 60 deep centred on z 0, spanning z -30 to 30 and so both layers, with an
    /// Animator added; tests read their triggers through GetComponent&lt;Animator&gt;.
    /// </summary>
    public static T Target<T>(string name, float x, float y, float z = 0) where T : Component
    {
        var go = LevelRig.Box(name, null, new Vector3(x, y, z), new Vector3(2, 2, 60), "Untagged", 0, true);
        go.AddComponent<Animator>();
        return go.AddComponent<T>();
    }

    /// <summary>An Event trigger named after its manager method, across Uri's path on both layers.</summary>
    public static GameObject Trigger(string name, float x, bool active = true)
    {
        // Centred on z 10 with depth 60, the box spans z -20 to 40 and covers both layer 0 and
        // layer 2 at 20.7; it is 4 high around y 1.
        var go = LevelRig.Box(name, null, new Vector3(x, 1, 10), new Vector3(1, 4, 60), "Untagged", 0, true);
        go.AddComponent<Event>().Player = true;
        // Inactive triggers are handed to the pieces that switch them on later, as with
        // Scene2Event7 and Scene2Event6.
        go.SetActive(active);
        return go;
    }

    /// <summary>
    /// The order matters: the stage is saved first, the rig and ground exist before the pieces that
    /// refer to them, and the selector gets its spawn, camera and checkpoint arrays last.
    /// </summary>
    public static Level4Scene Build(int stage)
    {
        PlayerPrefs.SetInt("Level4", stage);
        var s = new Level4Scene { Rig = LevelRig.Build<Level4_UriAnimation>() };
        var rig = s.Rig;
        // The ground is 400 wide around x 150, so it runs from -50 to 350 and covers the first
        // spawn at -20 and the cinematic at 280.
        LevelRig.Box("Ground", null, new Vector3(150, -0.5f, 10), new Vector3(400, 1, 60));
        s.CameraRig = new GameObject("Camera");
        s.CameraRig.transform.position = new Vector3(0, 0, -10);
        // The main camera is parented to the camera rig, so the selector and camera animation move
        // the rig while tests read the camera's orthographic size and local offset.
        rig.MainCamera.transform.parent = s.CameraRig.transform;
        s.CameraAnimation = s.CameraRig.AddComponent<Level4_CameraAnimation>();
        s.CameraAnimation.MainCamera = rig.MainCamera;
        // The last cinematic sits at x 280, past the final spawn at 222; the main test expects the
        // camera rig beyond 264 when it starts.
        s.Last = Make<Level4_LastCinematic>("LastCinematic", 280, 0);
        // The camera animation's LastCinematic animator lives on the cinematic object; the main
        // test looks for its "Start" trigger there.
        s.CameraAnimation.LastCinematic = s.Last.gameObject.AddComponent<Animator>();
        s.Last.gameObject.AddComponent<Level4_Cinematic>().UICont = rig.UI;
        (s.Last.Camera, s.Last.Uri, s.Last.UriCharacter, s.Last.UriMovement) = (s.CameraAnimation, rig.UriAnimator, rig.Uri.gameObject, rig.Uri);

        // The audio manager and event manager share the rig's EventManager object, so SendMessage
        // on s.Events reaches any method on that object.
        s.AM = rig.EventManager.AddComponent<Level4_AudioManager>();
        s.AM.Mute = rig.Mute;
        s.Events = rig.EventManager.AddComponent<Level4_EventManager>();
        s.Checkpoints = rig.CheckpointManager.AddComponent<Level4_CheckpointManager>();
        var e = s.Events;
        var c = s.Checkpoints;
        (e.AM, e.LayerPosition, e.Player, e.PlayerAnimator, e.UICont, e.Camera, e.CS) =
            (s.AM, new[] { 0, 20.7f }, rig.Uri.gameObject, rig.UriAnimator, rig.UI, s.CameraAnimation, new GameObject("CloudSave").AddComponent<CloundSave>());
        // One Animator serves as the broken bridge for both managers, so a bridge started by
        // events and reset by a checkpoint flip the same "Start" bool the tests wait on.
        e.BrokenBridge = c.BrokenBridge = new GameObject("BrokenBridge").AddComponent<Animator>();
        e.WatchGuardAnimator = new GameObject("WatchGuard").AddComponent<Animator>();
        (e.Pause, e.Checkpoint, e.achievement, e.CameraAnimation) = (rig.Pause, c, rig.Achievement, s.CameraAnimation);
        (e.Feithbar, e.Reset, e.Mute, e.Exit) = (rig.FaithBar.gameObject, rig.Reset.gameObject, rig.Mute.gameObject, rig.Exit.gameObject);
        (c.UICont, c.Player, c.Step, c.achievement, c.EventManager, c.CamerAnimation) =
            (rig.UI, rig.Uri, new[] { 3, 3, 3, 3, 3 }, rig.Achievement, e, s.CameraAnimation);

        // The pause button starts out not draggable; the scene 2 test expects it to stay so until
        // achievement "5" is reported.
        rig.Pause.B_Dragable = false;
        // The pause object sits at x 59 and z -12, the spider's x and z, five units below the
        // spider's y of 12.
        var pauseObject = LevelRig.Box("PauseObject", null, new Vector3(59, 7, -12), new Vector3(1, 1, 1), "Untagged", 0, true);
        e.PauseFunction = pauseObject;
        // The thief starts at x -15, five units ahead of Uri's first spawn at -20, on z 5, turned
        // 90 degrees about y.
        s.Thief = Make<Level4_Theif>("Theif", -15, 1, 5);
        s.Thief.transform.eulerAngles = new Vector3(0, 90, 0);
        (s.Thief.Speed, s.Thief.XpositionLimit, c.theif) = (6, 20, s.Thief);

        // Scene 2: the boys at their door, the ring above them, the spider on the pause lock, the
        // watch tower and the tutorial spot.
        s.Boy1 = Make<Level4_NaughtBoy1>("NaughtBoy1", 36, 1, 5);
        // The two boys stand at x 35 and 36 on z 5, between the stage 1 spawn at 30 and the door
        // ring at 44.
        s.Boy2 = Make<Level4_NaughtBoy2>("NaughtBoy2", 35, 1, 5);
        s.Spider = Make<Level4_Spider>("Spider", 59, 12, -12);
        s.Tower = Make<Level4_WatchGuardTower>("WatchGuardTower", 56, 5, 5);
        s.Tower.gameObject.AddComponent<Animator>();
        s.DoorRing = Target<Level4_DoorRing>("DoorRing", 44, 6);
        s.DoorRing.SnapPositionIphone = new Vector3(-4, 6, 0);
        s.Tutorial = Target<Level4_TutorialObject>("TutorialObject", 54, 5);
        // The tutorial object starts inactive; the scene 2 test expects it to appear only once
        // Uri's b_StartTutorial is set.
        s.Tutorial.gameObject.SetActive(false);
        rig.Pause.TutorialObject = s.Tutorial.gameObject;
        // Scene2Event7 is built inactive at x 50 and handed to both the event manager and the
        // spider.
        e.scene2event7 = Trigger("Scene2Event7", 50, false);
        (e.event3, s.Tower.Scene2Event6) = (s.Boy1.Event = new GameObject("Scene2Event1"), Trigger("Scene2Event6", 70, false));
        (e.NaughtBoy1, e.NaughtBoy2, e.Spider, e.WatchGuardTower) = (s.Boy1, s.Boy2, s.Spider, s.Tower);
        (c.NaughtBoy1, c.NaughtBoy2, c.Spider, c.WatchGuardTower, c.DoorRing, c.TutorialObject, c.Puase) =
            (s.Boy1, s.Boy2, s.Spider, s.Tower, s.DoorRing, s.Tutorial, rig.Pause);
        (s.Boy1.NaughtBoy2, s.Boy1.Spider) = (s.Boy2.gameObject, s.Spider);
        (s.DoorRing.NaughtBoy1, s.DoorRing.NaughtBoy2, s.DoorRing.AM, s.DoorRing.Mute) = (s.Boy1, s.Boy2, s.AM, rig.Mute);
        (s.Spider.Player, s.Spider.Pause, s.Spider.PauseObject, s.Spider.Scene2Event7, s.Spider.WatchGuardTower, s.Spider.UIreset) =
            (rig.Uri, rig.Pause, pauseObject, e.scene2event7, s.Tower, rig.Reset);
        (s.Tower._Camera, s.Tower.AM, s.Tower.CollapeTime) = (s.CameraAnimation, s.AM, 6);
        (s.Tutorial.Pause, s.Tutorial.Player, s.Tutorial.AM, s.Tutorial.WatchGuard) = (rig.Pause, rig.Uri, s.AM, e.WatchGuardAnimator);
        (s.Tutorial.FeithBar, s.Tutorial.Reset, s.Tutorial.Mute, s.Tutorial.Exit) = (e.Feithbar, e.Reset, e.Mute, e.Exit);

        // Scene 3: the ring wakes the operator, whose lever sends the car from 108 out to 94.
        s.CarRing = Target<Level4_CablecarRing>("CablecarRing", 90, 6);
        // The cable car ring mirrors the door ring: a target box with an Animator, x 90, y 6.
        s.CarRing.SnapPositionIphone = new Vector3(-6, 6, 0);
        s.Operator = Make<Level4_CablecarOperator>("CablecarOperator", 110, 1, 5);
        // The car is a 3 by 2 by 4 box at x 108 on layer 0; the cable car test expects it back at
        // exactly 108 after the trip.
        s.Car = LevelRig.Box("CableCar", null, new Vector3(108, 1, 0), new Vector3(3, 2, 4), "Untagged", 0, true).AddComponent<Level4_CableCar>();
        (s.CarRing.CablecarOperator, s.CarRing.AM, s.CarRing.Mute, s.Operator.CableCar, s.Operator.AM, s.Car.Player, s.Car.AM) =
            (s.Operator, s.AM, rig.Mute, s.Car, s.AM, rig.Uri.gameObject, s.AM);
        (c.CablecarRing, c.CableCarOperator, c.CableCar) = (s.CarRing, s.Operator, s.Car);

        // Scene 4: the patrol guard faces left with a wide look-out box; scene 5: the dog door.
        s.Guard4 = Guard<Level4_NewPatrolGuard>("PatrolGuard4", 142, 40);
        (s.Guard4.RunSpeed, s.Guard4.Uri, s.Guard4.AM, s.Guard4.LeftStopTime, s.Guard4.RightStopTime) = (60, rig.Uri.gameObject, s.AM, 30, 30);
        // Both patrol guards are placed at z 40, off layer 0 and layer 2, so they do not meet Uri
        // unless a test moves them onto layer 0.
        s.Guard6 = Guard<Level4_PatrolGuard>("PatrolGuard6", 215, 40);
        (s.Guard6.WalkSpeed, s.Guard6.LeftRange, s.Guard6.RightRange, s.Guard6.AudioController) = (30, -4, 4, rig.EventManager);
        // The dog door is on layer 2 at z 20.7, matching the stage 4 spawn at x 174 on the same
        // layer.
        s.DogDoor = Target<Level4_DogDoor>("DogDoor", 200, 6, 20.7f);
        s.DogDoor.animator = s.DogDoor.GetComponent<Animator>();
        s.DogDoor.Pause = rig.Pause;
        e.Scene4_PatrolGuard = s.Guard4;
        e.Scene5_PatrolGuard = Guard<Level4_NewPatrolGuard>("PatrolGuard5", 230, 40);
        (c.PatrolGuard4, c.PatrolGuard5, c.PatrolGuard6, c.DogDoor) = (s.Guard4, e.Scene5_PatrolGuard, s.Guard6, s.DogDoor);
        // The scene 5 thief starts on z 25 at x 230 with a limit of 300, ahead of the stage 5
        // spawn at 222.
        e.Scene5Theif = Make<Level4_Theif>("Scene5Theif", 230, 1, 25);
        e.Scene5Theif.XpositionLimit = 300;

        s.Thug = new GameObject("Thug");
        var thug = s.Thug.AddComponent<Level4_Thug>();
        s.Thug.AddComponent<Animator>();
        // The thug starts inactive; the main test expects it active about a second after
        // EndCinematic.
        s.Thug.SetActive(false);
        // The cast holds because the rig was built with Level4_UriAnimation as its type argument.
        var model = (Level4_UriAnimation)rig.UriModel;
        (model.ThugObject, model.Thug, model.UICont, model.Checkpoint, model.Camera) = (s.Thug, thug, rig.UI, c, s.CameraAnimation);

        var title = new GameObject("ChapterTitle").AddComponent<ChapterTitle>();
        s.Selector = new GameObject("LevelSelector").AddComponent<Level4_LevelSelector>();
        var l = s.Selector;
        (title.LevelController, l.Title, l.UICont, l.Uri, l.UriAnimator, l.Camera, l.Maincamera, l.UIcamera, l.CK) =
            (l, title, rig.UI, rig.Uri.gameObject, rig.UriAnimator, s.CameraRig, rig.MainCamera, rig.UICamera, c);
        (l._level, l.Theif, l.CameraAniamtion4, l.uiPause, l.Scene5Theif, l.PauseFunction) = (3, s.Thief, s.CameraAnimation, rig.Pause, e.Scene5Theif, pauseObject);
        // Camera rig positions step 48 apart in x at z -10: index 0 is (0,0,-10), index 5 is
        // (240,0,-10), as the tree scene test asserts.
        l.CameraPosition = Enumerable.Range(0, 6).Select(i => new Vector3(48 * i, 0, -10)).ToArray();
        // Spawns 0 to 3 are on layer 0 and 4 and 5 on layer 2: index 4 gives (174,1,20.7) and
        // index 5 gives (222,1,20.7).
        l.PlayerPosition = new[] { -20, 30, 78, 126, 174, 222 }.Select((x, i) => new Vector3(x, 1, i < 4 ? 0 : 20.7f)).ToArray();
        // Each spawn gets a 2 by 4 by 60 box named CheckPoint1 to CheckPoint5; the sixth, at the
        // tree scene spawn, is named TreeCheck.
        l.CheckPoint = l.PlayerPosition.Select((p, i) => LevelRig.Box(i < 5 ? "CheckPoint" + (i + 1) : "TreeCheck", null, p, new Vector3(2, 4, 60), "Untagged", 0, true)).ToArray();
        // Only the first five boxes get a CheckPoint component; TreeCheck stays a plain box,
        // though the tree scene test still expects it switched on.
        foreach (var cp in l.CheckPoint.Take(5)) cp.AddComponent<CheckPoint>();
        l.VirtualWall2 = c.VirtualWall2 = new GameObject("VirtualWall2");
        // The selector and checkpoint manager share VirtualWall2, inactive here; resuming at stage
        // 1 is expected to switch it on.
        c.VirtualWall2.SetActive(false);
        // Fill runs after every explicit assignment and receives each Level4 component built here.
        LevelRig.Fill(l, e, c, s.AM, title, s.Boy1, s.Boy2, s.Spider, s.Tower, s.Tutorial, s.DoorRing, s.CarRing, s.Operator, s.Car,
            s.Guard4, s.Guard6, e.Scene5_PatrolGuard, s.DogDoor, s.Last, s.CameraAnimation);
        return s;
    }

    static T Guard<T>(string name, float x, float z) where T : EnemyMovement
    {
        // Guards stand at y 1 on the given z; the caller sets speeds, ranges and audio after this
        // returns.
        var guard = Make<T>(name, x, 1, z);
        guard.gameObject.AddComponent<CharacterController>();
        var look = guard.gameObject.AddComponent<BoxCollider>();
        (look.isTrigger, look.size, guard.Gravity) = (true, new Vector3(10, 2, 4), -10);
        guard.transform.eulerAngles = new Vector3(0, -90, 0);
        return guard;
    }

    /// <summary>Runs frames until the condition holds, at most the given seconds.</summary>
    public static void Until(Func<bool> done, float seconds) => EngineTest.RunUntil(done, seconds);
}

public class Level4Tests : EngineTest
{
    /// <summary>
    /// ids stays null unless the callback runs before the method returns; tests compare the result
    /// at once, so they rely on the callback running during the call.
    /// </summary>
    static string[] Reported()
    {
        string[] ids = null;
        NPBinding.GameServices.LoadAchievementDescriptions((d, _) => ids = d.Select(a => a.ToString()).ToArray());
        return ids;
    }

    [Fact]
    public void TheThiefLeadsUriThroughFiveScenesToTheCinematicAndTheBookOpensAgain()
    {
        // Stage 0 starts at the first spawn (-20,1,0), with camera index 0 and the chapter title
        // playing.
        var s = Level4Scene.Build(0);
        var uri = s.Rig.Uri;
        // The triggers are placed in order of x along Uri's path, not by name: Scene4Event2 at 208
        // comes after Scene4Event3 at 180.
        foreach (var (name, x) in new[] { ("Scene1Event2", -5), ("Scene1Event3", 20), ("Scene2Event4", 66), ("Scene3Event1", 114), ("Scene4Event1", 162),
            ("Scene4Event3", 180), ("Scene4Event2", 208), ("Scene5Event2", 225), ("Scene5Event3", 235), ("Scene5Event1", 255), ("Scene6Event2", 262), ("Scene6Event1", 270) })
            Level4Scene.Trigger(name, x);
        EngineHost.Step();
        Assert.Equal(5, PlayerPrefs.GetInt("Lastplaylevel"));
        Assert.Equal(5f, s.Rig.MainCamera.orthographicSize);
        // Checkpoint 0 is expected off until the title fades, then back on within 8 seconds, after
        // which the thief has started.
        Assert.False(s.Selector.CheckPoint[0].activeSelf);
        Assert.Equal(new Vector3(-20, 1, 0), uri.transform.position);

        Level4Scene.Until(() => s.Selector.CheckPoint[0].activeSelf, 8);
        Assert.True(s.Thief.B_Start);
        EngineHost.Step();
        Assert.True(s.Rig.Achievement.B_StartAchivement);
        // The bridge "Start" bool turns true only once Uri has walked past about x -6, beyond the
        // Scene1Event2 trigger at -5.
        Level4Scene.Until(() => s.Events.BrokenBridge.GetBool("Start"), 20);
        Assert.True(uri.transform.position.x > -6);
        EngineHost.Step();
        Assert.True(s.Rig.UriAnimator.GetBool("Running"));
        // Each stage reached must save "Level4" in PlayerPrefs, log "Pass4-n" as the newest
        // analytics event, and store the same number in cloud storage, for stages 1 to 5 in turn.
        for (int stage = 1; stage <= 5; stage++)
        {
            Level4Scene.Until(() => PlayerPrefs.GetInt("Level4") == stage, 60);
            Assert.Equal("Pass4-" + stage, EngineHost.AnalyticsEvents.Last());
            Assert.Equal(stage, NPBinding.CloudServices.GetDouble("Level4"));
        }
        Assert.False(s.Thief.gameObject.activeSelf);
        Assert.Equal(13.45f, s.Rig.MainCamera.orthographicSize, 1);
        // A run with no hit reports exactly one achievement id, "7", by the end of stage 5.
        Assert.Equal(new[] { "7" }, Reported());
        Level4Scene.Until(() => s.Rig.UriAnimator.GetBool("Level4Cinematic"), 20);
        // When the cinematic starts Uri is on layer 2, the background music is turned down and the
        // cinematic audio is playing.
        Assert.Equal(20.7f, uri.transform.position.z);
        Assert.True(s.AM.BGMusic.volume < 1 && s.AM.CinematicAudio.isPlaying);
        Assert.True(s.CameraRig.transform.position.x > 264);

        // These messages stand in for animation events: one on Uri's model, then each cinematic
        // clip name on LastCinematic, with a second of frames after each.
        s.Rig.UriModel.gameObject.SendMessage("StartCinematic");
        EngineHost.Run(5);
        Assert.Contains("Start", EngineHost.Triggers(s.CameraAnimation.LastCinematic));
        foreach (var clip in new[] { "UriTemper", "PanningCamere_1", "CameraShake", "PanningCamere_2", "PanningCamere_3", "UriHelpTheif", "Ending" })
        {
            s.Last.gameObject.SendMessage(clip);
            EngineHost.Run(1);
        }
        EngineHost.Run(2);
        Assert.Equal(1f, Alpha(s.Rig.Fade.gameObject), 2);
        // The cinematic ends with Uri at x 272.5 facing left, the fade fully opaque and the camera
        // zoomed in to size 3.
        Assert.Equal((272.5f, -1), (uri.transform.position.x, uri.Direction));
        Assert.Equal(3f, s.Rig.MainCamera.orthographicSize, 1);
        Assert.Equal(new[] { "Level4Cinematic4", "Level4Cinematic1", "Level4Cinematic2" }, EngineHost.Triggers(s.Rig.UriAnimator).TakeLast(3));
        s.Rig.UriModel.gameObject.SendMessage("EndCinematic");
        EngineHost.Run(1.1f);
        Assert.True(s.Thug.activeSelf);
        EngineHost.Run(4.7f);
        // With no higher unlock saved, finishing the chapter stores 4 and loads scene 1 once; the
        // unlock test checks that a saved 6 is kept instead.
        Assert.Equal(4, PlayerPrefs.GetInt("UnlockedLevel"));
        Assert.Equal(new[] { 1 }, EngineHost.SceneLoads);
    }

    /// <summary>The saved stage's spawn: Uri, camera, its checkpoint off until the title has faded.</summary>
    static Level4Scene Resume(int stage)
    {
        var s = Level4Scene.Build(stage);
        EngineHost.Step();
        Assert.Equal(s.Selector.PlayerPosition[stage], s.Rig.Uri.transform.position);
        Assert.Equal(s.Selector.CameraPosition[stage], s.CameraRig.transform.position);
        Assert.False(s.Selector.CheckPoint[stage].activeSelf);
        Level4Scene.Until(() => s.Selector.CheckPoint[stage].activeSelf, 8);
        return s;
    }

    /// <summary>
    /// One step after the drag lets the dropped button's handler run before the caller asserts.
    /// </summary>
    static void Drop(UIBaseClass button, Vector3 at)
    {
        LevelRig.DragTo(button, at);
        EngineHost.Step();
    }

    [Fact]
    public void TheRingFreesThePauseForItsTutorialAndTheFallenTowerResetsSceneTwo()
    {
        // Scene2Event3 is placed at x 40 and given to the spider, so Uri reaches it on the way to
        // the door ring at 44.
        var s = Resume(1);
        var uri = s.Rig.Uri;
        s.Spider.Event = Level4Scene.Trigger("Scene2Event3", 40);
        Assert.True(s.Checkpoints.VirtualWall2.activeSelf);
        Assert.False(s.Events.PauseFunction.GetComponent<BoxCollider>().enabled);
        // After 13 seconds the pause button is still expected to be locked; it unlocks only after
        // achievement "5".
        EngineHost.Run(13);
        Assert.False(s.Rig.Pause.B_Dragable);
        Drop(s.Rig.Mute, s.DoorRing.transform.position);
        Assert.Contains("StartAnimation", EngineHost.Triggers(s.DoorRing.GetComponent<Animator>()));
        Assert.True(s.AM.SFX[1].isPlaying);
        // The ring's animation events are sent by hand; after EndAnimation the mute button is
        // expected muted and both boys gone within 8 seconds.
        s.DoorRing.gameObject.SendMessage("PlayRingEffect");
        s.DoorRing.gameObject.SendMessage("EndAnimation");
        Assert.True(s.Rig.Mute.Mute);
        Level4Scene.Until(() => !s.Boy1.gameObject.activeSelf, 8);
        Assert.False(s.Boy2.gameObject.activeSelf);
        // The spider is expected to drop to y -10.5 once the boys leave, freeing the pause object
        // below it.
        Level4Scene.Until(() => s.Spider.transform.position.y == -10.5f, 3);

        Level4Scene.Until(() => Reported().Contains("5"), 40);
        Assert.True(s.Rig.Pause.B_Dragable);
        Assert.True(s.Events.PauseFunction.GetComponent<BoxCollider>().enabled);
        Assert.False(s.Spider.gameObject.activeSelf);
        Level4Scene.Until(() => uri.b_StartTutorial, 10);
        Assert.True(s.Tutorial.gameObject.activeSelf);
        Assert.False(s.Rig.Mute.gameObject.activeSelf);
        Assert.False(s.Events.WatchGuardAnimator.enabled);
        // Dropping pause on the tutorial ends it: the tutorial hides, the mute button and faith
        // bar return, the watch guard animator is enabled again, and Uri moves more than 3 units
        // in the next second.
        Drop(s.Rig.Pause, s.Tutorial.transform.position);
        Assert.False(uri.b_StartTutorial);
        Assert.False(s.Tutorial.gameObject.activeSelf);
        Assert.True(s.Rig.Mute.gameObject.activeSelf && s.Rig.FaithBar.gameObject.activeSelf);
        Assert.True(s.Events.WatchGuardAnimator.enabled);
        float x = uri.transform.position.x;
        EngineHost.Run(1);
        Assert.True(uri.transform.position.x > x + 3);

        // When the tower collapses, Scene2Event6 turns on and Uri dies; 2.5 seconds later he is
        // back at the stage 1 spawn with the boys, spider and Scene2Event2 restored and pause
        // locked again.
        Level4Scene.Until(() => EngineHost.Triggers(s.Tower.GetComponent<Animator>()).Contains("Collapse"), 12);
        Assert.True(s.Tower.Scene2Event6.activeSelf);
        Assert.False(s.Tower.Scene2Event2.activeSelf || s.Tower.Collider.activeSelf);
        Level4Scene.Until(() => uri.b_Die, 5);
        EngineHost.Run(2.5f);
        Assert.Equal(new Vector3(30, 1, 0), uri.transform.position);
        Assert.False(uri.b_Die || s.Rig.Pause.B_Dragable);
        Assert.True(s.Boy1.gameObject.activeSelf && s.Spider.gameObject.activeSelf && s.Tower.Scene2Event2.activeSelf);
        Assert.Equal(new Vector3(59, 12, -12), s.Spider.transform.position);
    }

    [Fact]
    public void TheCableCarRingWakesTheOperatorAndTheCarCarriesUri()
    {
        // At stage 2 the pause button is already draggable, unlike the stage 1 start.
        var s = Resume(2);
        var uri = s.Rig.Uri;
        Assert.True(s.Rig.Pause.B_Dragable);
        EngineHost.Run(1);
        Drop(s.Rig.Mute, s.CarRing.transform.position);
        Assert.Contains("Wakeup", EngineHost.Triggers(s.Operator.animator));
        Assert.True(s.CarRing.GetComponent<Animator>().GetBool("StartAnimation"));
        // CablecarStart stands in for the operator's animation event; from then on Uri is expected
        // to keep within 0.3 of the car's x.
        s.Operator.gameObject.SendMessage("CablecarStart");
        Level4Scene.Until(() => uri.transform.position.x > 100, 20);
        Assert.Equal(s.Car.transform.position.x, uri.transform.position.x, 0.3f);
        Assert.True(s.Car.animator.GetBool("Backward"));
        // Uri boards before the car reaches 94: the return ends the trip out, whose end would stop its sound.
        Level4Scene.Until(() => uri.transform.position.x > 103, 10);
        Assert.True(s.AM.SFX[6].isPlaying);
        Assert.False(s.Car.animator.GetBool("Forward"));
        Level4Scene.Until(() => uri.transform.position.x > 109, 10);
        // The car ends back at its start, 108, once Uri is carried past 109.
        Assert.Equal(108, s.Car.transform.position.x);
    }

    [Fact]
    public void ThePatrolGuardChasesUriAndCatchesHim()
    {
        var s = Resume(3);
        // The guard is moved from z 40 onto layer 0 at x 136, ahead of the stage 3 spawn at 126;
        // it is expected to run left below 135 before the hit.
        s.Guard4.transform.position = new Vector3(136, 1, 0);
        Level4Scene.Until(() => s.Rig.Uri.b_Die, 30);
        Assert.True(s.Guard4.transform.position.x < 135);
        Assert.True(s.Guard4.animator.GetBool("Hit"));
        Assert.True(s.AM.SFX[3].isPlaying);
        Assert.True(s.Rig.Achievement.B_GetHit);
    }

    [Fact]
    public void PauseOnTheDogDoorHoldsItUntilThePauseIsDraggedAgain()
    {
        var s = Resume(4);
        var door = s.DogDoor;
        EngineHost.Run(1);
        // A box tagged Enemy_Dog 0.8 right of the door is expected to open it on the next step.
        LevelRig.Box("Dog", null, door.transform.position + new Vector3(0.8f, 0, 0), new Vector3(1, 1, 1), "Enemy_Dog", 0);
        EngineHost.Step();
        Assert.True(door.animator.GetBool("Open"));
        // Pause dropped on the open door closes it, fires Reset, turns off its collider and shows
        // the lock; pressing pause is expected to undo the collider and lock within 0.3 seconds.
        Drop(s.Rig.Pause, door.transform.position);
        Assert.False(door.animator.GetBool("Open"));
        Assert.Contains("Reset", EngineHost.Triggers(door.animator));
        Assert.False(door.GetComponent<BoxCollider>().enabled);
        Assert.True(door.LockCollider.activeSelf);
        EngineHost.Press(s.Rig.Pause.gameObject);
        EngineHost.Run(0.3f);
        Assert.True(door.GetComponent<BoxCollider>().enabled);
        Assert.False(door.LockCollider.activeSelf);
    }

    [Fact]
    public void TheTreeSceneResumesWithTheThiefRunningAndUriWalking()
    {
        // Stage 5 has no checkpoint component, so the checks are written out here rather than
        // through Resume.
        var s = Level4Scene.Build(5);
        EngineHost.Step();
        Assert.Equal(new Vector3(222, 1, 20.7f), s.Rig.Uri.transform.position);
        Assert.Equal(new Vector3(240, 0, -10), s.CameraRig.transform.position);
        Level4Scene.Until(() => s.Events.Scene5Theif.B_Start, 8);
        Assert.True(s.Selector.CheckPoint[5].activeSelf);
        EngineHost.Run(2);
        Assert.True(s.Rig.Uri.transform.position.x > 228);
        // In the tree scene the camera's top bar is expected at local y 13 and the camera at local
        // y about 1.5.
        Assert.Equal(13f, s.CameraAnimation.TopBar.transform.localPosition.y);
        Assert.Equal(1.5f, s.Rig.MainCamera.transform.localPosition.y, 0.1f);
    }

    [Fact]
    public void AHitSinceTheFirstCheckpointWithholdsTheAchievement()
    {
        var s = Level4Scene.Build(0);
        // Guard6 is moved from z 40 onto layer 0 at x -8, ahead of the first spawn at -20, so Uri
        // walks into it.
        s.Guard6.transform.position = new Vector3(-8, 1, 0);
        Level4Scene.Until(() => s.Rig.Uri.b_Die, 30);
        Assert.True(s.Rig.Achievement.B_StartAchivement);
        Assert.True(s.Guard6.animator.GetBool("Hit"));
        Assert.True(s.AM.SFX[3].isPlaying);
        // Scene5Event2 is sent straight to the event manager; after a hit no achievement is
        // expected, unlike the "7" of the hitless run.
        s.Events.SendMessage("Scene5Event2");
        Assert.Empty(Reported());
    }

    [Fact]
    public void AFallInSceneOneRebuildsTheBridgeAndBringsTheThiefBack()
    {
        var s = Level4Scene.Build(0);
        // Without Scene1Event3 at 20, Uri is expected to fall after the Scene1Event1 trigger at 5
        // and reset.
        Level4Scene.Trigger("Scene1Event2", -5);
        Level4Scene.Trigger("Scene1Event1", 5);
        Level4Scene.Until(() => s.Events.BrokenBridge.GetBool("Start"), 30);
        // Once the bridge "Start" bool clears, the thief and Uri are expected back at their built
        // positions, (-15,1,5) and (-20,1,0).
        Level4Scene.Until(() => !s.Events.BrokenBridge.GetBool("Start"), 10);
        Assert.True(s.Thief.gameObject.activeSelf);
        Assert.Equal(new Vector3(-15, 1, 5), s.Thief.transform.position);
        Assert.Equal(new Vector3(-20, 1, 0), s.Rig.Uri.transform.position);
    }

    [Fact]
    public void AHigherUnlockIsKeptWhenTheChapterEnds()
    {
        var s = Level4Scene.Build(5);
        // A saved unlock of 6, above this chapter's 4, is expected to survive LoadLevel, which
        // still loads scene 1.
        PlayerPrefs.SetInt("OldUnlockedLevel", 4);
        PlayerPrefs.SetInt("UnlockedLevel", 6);
        EngineHost.Step();
        s.Checkpoints.LoadLevel();
        EngineHost.Run(0.4f);
        Assert.Equal(6, PlayerPrefs.GetInt("UnlockedLevel"));
        Assert.Equal(new[] { 1 }, EngineHost.SceneLoads);
    }

    [Fact]
    public void TheBoyTurnsUriBackUntilTheBoysHaveGoneHome()
    {
        var s = Resume(1);
        var uri = s.Rig.Uri;
        // Uri faces left before Scene2Event1; 4.6 seconds later he is expected facing right, with
        // event3 on and Boy2 showing "Reject".
        uri.TurnLeft(true);
        s.Events.SendMessage("Scene2Event1");
        Assert.False(s.Events.event3.activeSelf);
        EngineHost.Run(4.6f);
        Assert.Equal(1, uri.Direction);
        Assert.True(s.Events.event3.activeSelf);
        Assert.Contains("Reject", EngineHost.Triggers(s.Boy2.animator));
        uri.TurnLeft(true);
        // Once the boys have gone home the same event leaves Uri facing left and event3 off.
        s.Boy1.GoBackHouse();
        s.Events.SendMessage("Scene2Event1");
        EngineHost.Run(4.6f);
        Assert.Equal(-1, uri.Direction);
        Assert.False(s.Events.event3.activeSelf);
    }

    [Fact]
    public void TheWatchGuardTurnsToAndFroAndStrikesUriOnTouch()
    {
        var s = Level4Scene.Build(0);
        // The watch guard is placed at x -10 on layer 0, ahead of the first spawn; its walk is
        // expected on at 3.4 seconds and off by 4.5.
        var guard = Level4Scene.Target<Level4_WatchGuard>("WatchGuard", -10, 1);
        var audio = guard.AudioController = Level4Scene.Make<Level4_AudioController>("AudioController", 0, 0).gameObject;
        audio.GetComponent<Level4_AudioController>().Mute = s.Rig.Mute;
        LevelRig.Fill(guard, audio.GetComponent<Level4_AudioController>());
        EngineHost.Run(3.4f);
        Assert.True(guard.animator.GetBool("Walk"));
        EngineHost.Run(1.1f);
        Assert.False(guard.animator.GetBool("Walk"));
        Level4Scene.Until(() => s.Rig.Uri.b_Die, 30);
        Assert.True(guard.animator.GetBool("Hit"));
        Assert.True(audio.GetComponent<Level4_AudioController>().GuardHit.isPlaying);
    }

    [Fact]
    public void TheBrothersBellAndThePlankEachShowTheirDoor()
    {
        var s = Resume(2);
        var brother = Level4Scene.Target<Level4_Brother2>("Brother2", 90, 6);
        var plank = Level4Scene.Target<Level4_Plank>("Plank", 100, 6);
        (brother.Mute, plank.Exit, plank.PlankObject) = (s.Rig.Mute, s.Rig.Exit, plank.gameObject.AddComponent<MeshRenderer>());
        LevelRig.Fill(brother, plank);
        // Both doors are hidden first, so seeing them active after the drops shows each drop
        // revealed its own door, and the plank's renderer is turned off.
        brother.Door.SetActive(false);
        plank.Door.SetActive(false);
        EngineHost.Run(1);
        Drop(s.Rig.Mute, brother.transform.position);
        Drop(s.Rig.Exit, plank.transform.position);
        Assert.True(brother.RingEffect.isPlaying && brother.Door.activeSelf);
        Assert.True(plank.Door.activeSelf);
        Assert.False(plank.PlankObject.enabled);
    }
}
