using System;
using System.Linq;
using UnityEngine;
using VoxelBusters.NativePlugins;
using Xunit;

/// <summary>
/// Level 7: Uri and the golem. Scene k sits at x 48 (k - 1); the ground runs along y 0; Uri's event
/// and checkpoint triggers and the golem's event triggers lie on layer 0, the golem's walls on
/// layer 10.
/// </summary>
public class Level7Tests : EngineTest
{
    const int GolemWall = 10;
    LevelRig rig;
    Level7_LevelController lc;
    Level7_EventManager em;
    Level7_CheckPointManager ck;
    Level7_GolemEventManager gem;
    Level7_Golem golem;
    Level7_GolemAnimation golemAnimation;
    Level7_CameraAnimation cam;
    Level7_AudioManager am;
    Level7_UriAnimation uriAnimation;
    Level7_FallingBridge bridge;
    Level7_DoorMute muteDoor;
    Level7_DoorPause pauseDoor;
    Level7_DoorExit exitDoor;
    Level7_FallingBalcony balcony;
    GameObject door1;
    GameObject[] scene1Events;

    /// <summary>
    /// Shorthand for the transform of the rig's Uri. Most assertions on Uri's place read its world
    /// position through this.
    /// </summary>
    Transform Uri => rig.Uri.transform;

    /// <summary>
    /// Runs the engine until the condition holds, for at most 20 seconds by default.
    /// </summary>
    static void Until(Func<bool> done, float seconds = 20) => RunUntil(done, seconds);

    /// <summary>
    /// Every trigger is a 1×4×4 box on layer 0, with "Untagged" and the final flag set, centred at
    /// height y (1 unless given). Plates pass -0.3 so that they sit near the ground, whose top is
    /// at y 0.
    /// </summary>
    static GameObject Trigger(string name, float x, float y = 1)
    {
        return LevelRig.Box(name, null, new Vector3(x, y, 0), new Vector3(1, 4, 4), "Untagged", 0, true);
    }

    static GameObject EventTrigger(string name, float x) => Trigger(name, x).AddComponent<Event>().gameObject;

    /// <summary>
    /// Nothing is returned. Golem triggers are used only through their names, such as
    /// "Scene3Event1", and their x place.
    /// </summary>
    static void GolemTrigger(string name, float x) => Trigger(name, x).AddComponent<Level7_GolemEvent>();

    /// <summary>
    /// Lays a plate at ground level and wires its door and audio before LevelRig.Fill runs. The
    /// door may be null, as in the pillar and slot tests, where some other component takes the
    /// plate as its NewDoor.
    /// </summary>
    Level7_NewButton Plate(float x, Level7_NewDoor door) =>
        With<Level7_NewButton>(Trigger("Plate", x, -0.3f), b => (b.NewDoor, b.AM) = (door, am));

    /// <summary>A part of the slot-mode mechanics; each of its colliders is the part's own box.</summary>
    static T Part<T>(GameObject go) where T : MonoBehaviour
    {
        // The one box serves as the part's collider.
        var box = go.AddComponent<BoxCollider>();
        var part = go.AddComponent<T>();
        // Reflection assigns the box to every public field declared exactly as Collider, so a part
        // with several such fields gets the same box in each. Fields typed as a subclass such as
        // BoxCollider are skipped.
        foreach (var f in typeof(T).GetFields().Where(f => f.FieldType == typeof(Collider))) f.SetValue(part, box);
        return part;
    }

    /// <summary>
    /// Adds a component, lets the caller set fields, then calls LevelRig.Fill. The wiring runs
    /// first, so the explicit fields are already set when Fill runs.
    /// </summary>
    static T With<T>(GameObject go, Action<T> wire) where T : MonoBehaviour
    {
        var script = go.AddComponent<T>();
        wire(script);
        LevelRig.Fill(script);
        return script;
    }

    /// <summary>A door: a wall at local (10, -3.8, 6.5) in a slot placed so that it blocks Uri there
    /// and clears him at local y 4.5.</summary>
    static GameObject Door(string name, float x)
    {
        // Worked example for x = 0: the slot sits at (-10, 5, -6.5) and the wall's world position
        // is (0, 1.2, 0). That puts the wall at local (10, -3.8, 6.5), the value the reset test
        // expects door1 to return to.
        return LevelRig.Box(name, LevelRig.Child(name + "Slot", null, new Vector3(x - 10, 5, -6.5f)), new Vector3(x, 1.2f, 0), new Vector3(1, 6, 4), "Wall");
    }

    /// <summary>
    /// A stage of -1 leaves whatever "Level7" value PlayerPrefs already holds.
    /// </summary>
    void Build(int stage = -1)
    {
        // The stage is written before the rig is built, so that it is already stored when the
        // level starts.
        if (stage >= 0) PlayerPrefs.SetInt("Level7", stage);
        rig = LevelRig.Build<Level7_UriAnimation>();
        uriAnimation = (Level7_UriAnimation)rig.UriModel;
        // The ground is 500 wide and centred at x 200, so it spans x -50 to 450. It is 1 high with
        // its top at y 0.
        LevelRig.Box("Ground", null, new Vector3(200, -0.5f, 0), new Vector3(500, 1, 4));
        var camRoot = new GameObject("CameraRig");
        camRoot.transform.position = new Vector3(0, 0, -10);
        // The main camera is a child of the rig root, and the root carries Level7_CameraAnimation
        // and is lc.Camera. Camera assertions therefore read cam.transform, not the camera itself.
        rig.MainCamera.transform.parent = camRoot.transform;
        cam = With<Level7_CameraAnimation>(camRoot, c => (c.MainCamera, c.UICont) = (rig.MainCamera, rig.UI));
        am = With<Level7_AudioManager>(new GameObject("Audio"), a => a.Mute = rig.Mute);

        // The golem starts at (60, 1.2, 0), where the stage-9 case expects it to remain.
        var g = LevelRig.Box("Golem", null, new Vector3(60, 1.2f, 0), new Vector3(2, 2, 4), "Golem", 0, true);
        var model = LevelRig.Child("GolemModel", g, Vector3.zero);
        // The model is turned 180° about y. The mute case expects localEulerAngles.y to read 180
        // after the golem turns to the camera.
        model.transform.localEulerAngles = new Vector3(0, 180, 0);
        golem = g.AddComponent<Level7_Golem>();
        (golem.Golem, golem.GolemAnimator) = (model, model.AddComponent<Animator>());
        (golem.Mute, golem.Pause, golem.Exit, golem.ResetButton, golem.Feithbar, golem.UICamera) = (rig.Mute, rig.Pause, rig.Exit, rig.Reset, rig.FaithBar, rig.UIRoot);
        (golem.collisionMaskVertical, golem.collisionMaskHorizontal, golem.Gravity) = (1 << LevelRig.Ground, 1 << GolemWall, 20);
        // Four rune sprites, each at the model's origin, are assigned to Rune1 through Rune4 in
        // order.
        var runes = Enumerable.Range(0, 4).Select(i => LevelRig.Sprite("Rune" + i, model, Vector3.zero).AddComponent<Level7_GolemRune>()).ToArray();
        (golem.Rune1, golem.Rune2, golem.Rune3, golem.Rune4) = (runes[0], runes[1], runes[2], runes[3]);
        LevelRig.Fill(golem);
        // Each of the five UI buttons is given the golem, so a drop onto it can reach the golem.
        foreach (UIBaseClass b in new UIBaseClass[] { rig.Mute, rig.Pause, rig.Exit, rig.Reset, rig.FaithBar }) b.Golem = golem;
        golemAnimation = With<Level7_GolemAnimation>(model, a => (a.UriAnimator, a.Golem, a.Mute, a.MuteEffect, a.Camera, a.UICont, a.LV7Camera, a.AM) =
            (rig.UriAnimator, golem, rig.Mute, golem.MuteEffect, cam, rig.UI, cam, am));

        var bridgeGo = new GameObject("Bridge");
        // The bridge's Animator is added before its component. The last statement of Build hands
        // this Animator to Uri's animation as FaillingBridge.
        bridgeGo.AddComponent<Animator>();
        bridge = With<Level7_FallingBridge>(bridgeGo, b => (b.UriAnimator, b.Camera, b.UICont, b.Uri, b.AM) = (rig.UriAnimator, cam, rig.UI, rig.Uri.gameObject, am));

        // Scene 1: Door1 behind its event, then the mute, pause and exit doors, each behind its event.
        scene1Events = new[] { EventTrigger("Scene1Event1", -16), EventTrigger("Scene1Event2", -4), EventTrigger("Scene1Event3", 4), EventTrigger("Scene1Event4", 12) };
        foreach (var e in scene1Events) e.GetComponent<Event>().Player = true;
        EventTrigger("Scene1Event5", 20).GetComponent<Event>().Player = true;
        // Checkpoint 1 lies at -18, just right of Uri's stage-0 start at x -20.
        Trigger("CheckPoint1", -18).AddComponent<CheckPoint>();
        door1 = Door("Door1", -10);
        // Each door's Event is the trigger just to its left: scene1Events[1] for the mute door,
        // [2] for pause and [3] for exit.
        muteDoor = With<Level7_DoorMute>(Door("MuteDoor", 0), d => (d.Mute, d.Event, d.Uri, d.Camera, d.AM, d.SnapPositionIphone) = (rig.Mute, scene1Events[1], rig.Uri, cam, am, new Vector3(-8, 9.5f, 1)));
        pauseDoor = With<Level7_DoorPause>(Door("PauseDoor", 8), d => (d.Pause, d.Event, d.Uri, d.Camera, d.AM, d.SnapPositionIphone) = (rig.Pause, scene1Events[2], rig.Uri, cam, am, new Vector3(-4, 9.5f, 1)));
        exitDoor = With<Level7_DoorExit>(Door("ExitDoor", 16), d => (d.Exit, d.Event, d.Uri, d.Camera, d.AM, d.SnapPositionIphone) = (rig.Exit, scene1Events[3], rig.Uri, cam, am, new Vector3(0, 9.5f, 1)));

        // Step is given seven entries of 3. The checkpoint manager also holds all three UI doors,
        // door1 and the four scene-1 events, so a reset can restore them.
        ck = With<Level7_CheckPointManager>(rig.CheckpointManager, c =>
        {
            (c.UICont, c.Player, c.Step, c.Golem, c.Ach) = (rig.UI, rig.Uri, new[] { 3, 3, 3, 3, 3, 3, 3 }, golem, rig.Achievement);
            (c.MuteDoor, c.PauseDoor, c.ExitDoor, c.Scene1_Door1) = (muteDoor, pauseDoor, exitDoor, door1);
            (c.scene1event1, c.scene1event2, c.scene1event3, c.scene1event4) = (scene1Events[0], scene1Events[1], scene1Events[2], scene1Events[3]);
        });
        // The torch group and the five torches need no explicit wiring. They are then attached to
        // the group as Torch1 through Torch5.
        var torches = With<Level7_EpicTorchGroup>(new GameObject("Torches"), t => { });
        var torch = Enumerable.Range(0, 5).Select(i => With<Level7_EpicTorch>(new GameObject("Torch" + i), t => { })).ToArray();
        (torches.Torch1, torches.Torch2, torches.Torch3, torches.Torch4, torches.Torch5) = (torch[0], torch[1], torch[2], torch[3], torch[4]);
        em = With<Level7_EventManager>(rig.EventManager, e =>
        {
            (e.Player, e.PlayerAnimator, e.UICont, e.Camera, e.CameraAnimation, e.CheckPoint, e.Golem, e.AM, e.ach) =
                (rig.Uri.gameObject, rig.UriAnimator, rig.UI, cam, cam, ck, golem, am, rig.Achievement);
            (e.scene1event1, e.scene1event2, e.scene1event3, e.scene1event4) = (scene1Events[0], scene1Events[1], scene1Events[2], scene1Events[3]);
            (e.Door1, e.TourchGroup, e.FalingBridge) = (door1, torches.gameObject, bridgeGo);
            // The event manager is given a CloundSave component on its own object. The chapter
            // test then reads the stage back through NPBinding.CloudServices.
            e.CS = new GameObject("CloudSave").AddComponent<CloundSave>();
        });
        balcony = With<Level7_FallingBalcony>(LevelRig.Sprite("Balcony", null, new Vector3(100, 5, 0)), b => (b.Uri, b.UriObject, b.AM) = (rig.Uri, rig.Uri.gameObject, am));
        balcony.gameObject.AddComponent<Animator>();
        // The balcony is built after the checkpoint manager, so it is handed over here. The golem
        // test expects a reset to raise it again.
        ck.Balcony = balcony;
        var escalator = With<Level7_Escalator>(new GameObject("Escalator"), e => (e.Camera, e.Uri, e.Golem, e.AM) = (cam, rig.UriAnimator, golem.GolemAnimator, am));
        // The tag is set in the object initializer, before the component is added.
        gem = With<Level7_GolemEventManager>(new GameObject("GolemEventManager") { tag = "GolemEventManager" }, m =>
            (m.Golem, m.GolemAnimation, m.GolemAnimator, m.UIcont, m.Camera, m.Escalator, m.FallingBalcony) = (golem, golemAnimation, golem.GolemAnimator, rig.UI, cam, escalator, balcony));

        lc = new GameObject("LevelController").AddComponent<Level7_LevelController>();
        (lc.UICont, lc.Uri, lc.UriAnimator, lc.Camera, lc.Maincamera, lc.UIcamera, lc.CK, lc.Level7, lc._level) =
            (rig.UI, rig.Uri.gameObject, rig.UriAnimator, camRoot, rig.MainCamera, rig.UICamera, ck, true, 5);
        (lc.camere7, lc.AM, lc.GolemAnimator, lc.Golem) = (cam, am, golem.GolemAnimator, g);
        // Stage i puts Uri at x 48i - 20, the camera at 48i and the golem at 48i - 14. For
        // example, stage 2 gives Uri (76, 1, 0), the camera (96, 0, -10) and the golem (82, 1.2,
        // 0). Nine entries cover stages 0 to 8.
        lc.PlayerPosition = Enumerable.Range(0, 9).Select(i => new Vector3(48 * i - 20, 1, 0)).ToArray();
        lc.CameraPosition = Enumerable.Range(0, 9).Select(i => new Vector3(48 * i, 0, -10)).ToArray();
        lc.GolemPosition = Enumerable.Range(0, 9).Select(i => new Vector3(48 * i - 14, 1.2f, 0)).ToArray();
        lc.Title = With<ChapterTitle>(new GameObject("Title"), t => t.LevelController = lc);
        LevelRig.Fill(lc);

        (uriAnimation.GolemAnimator, uriAnimation.Camera, uriAnimation.FaillingBridge, uriAnimation.AM, uriAnimation.Golem, uriAnimation.CK, uriAnimation.UICont, uriAnimation.Ach) =
            (golem.GolemAnimator, cam, bridgeGo.GetComponent<Animator>(), am, golem, ck, rig.UI, rig.Achievement);
    }

    [Fact]
    public void TheChapterRunsFromTheDoorsToTheEnding()
    {
        Build();
        // One step starts the level at stage 0.
        EngineHost.Step();
        Assert.Equal(7, PlayerPrefs.GetInt("Lastplaylevel"));
        // The expected values are Uri at its stage-0 position (-20, 1, 0), a camera size of 5.5
        // and the sand sound playing.
        Assert.Equal(5.5f, rig.MainCamera.orthographicSize);
        Assert.Equal(new Vector3(-20, 1, 0), Uri.position);
        Assert.True(am.SandSound.isPlaying);

        Until(() => rig.UriAnimator.GetBool("Walking"));
        // When Uri reaches Scene1Event1, the event object goes inactive, and the faith bar is
        // expected to hold three pages.
        Until(() => !scene1Events[0].activeSelf);
        Assert.Equal(3, rig.FaithBar.GetCurrentPages());
        float x = Uri.position.x;
        // Uri stays frozen for two seconds at the first event. He then walks through Door1, which
        // has risen to local y 4.8.
        EngineHost.Run(2);
        Assert.Equal(x, Uri.position.x);
        Until(() => Uri.position.x > -9);
        Assert.Equal(4.8f, door1.transform.localPosition.y);

        // Each UI button is dropped at its door's x and y 2. The loop waits for the door's event
        // to switch off, checks that Uri is held for a second, drops the button, and waits until
        // Uri is one unit past the door.
        var drops = new (UIBaseClass button, float x)[] { (rig.Mute, 0), (rig.Pause, 8), (rig.Exit, 16) };
        for (int i = 0; i < 3; i++)
        {
            // Until evaluates the lambda within the same iteration, so capturing the loop variable
            // i gives the intended index.
            Until(() => !scene1Events[i + 1].activeSelf);
            x = Uri.position.x;
            EngineHost.Run(1);
            Assert.Equal(x, Uri.position.x);
            LevelRig.DragTo(drops[i].button, new Vector3(drops[i].x, 2, 0));
            Until(() => Uri.position.x > drops[i].x + 1);
        }
        // Passing scene 1 stores stage 1 in both PlayerPrefs and cloud storage, and reports the
        // single analytics event "Pass6-1".
        Until(() => PlayerPrefs.GetInt("Level7") == 1);
        Assert.Equal(new[] { "Pass6-1" }, EngineHost.AnalyticsEvents);
        Assert.Equal(1, NPBinding.CloudServices.GetDouble("Level7"));

        // Uri's later event triggers, sent as they would be.
        string[] events = { "Scene2Event4", "Scene3Event1", "Scene4Event1", "Scene5Event1", "Scene6Event1", "Scene7Event1", "Scene8Event1" };
        // Each message advances the stored stage by one: index 0 gives 2 and index 6 gives 8. The
        // half-second pause between messages lets each one take effect.
        for (int i = 0; i < events.Length; i++)
        {
            em.SendMessage(events[i]);
            Assert.Equal(i + 2, PlayerPrefs.GetInt("Level7"));
            Assert.Equal(i + 2, NPBinding.CloudServices.GetDouble("Level7"));
            EngineHost.Run(0.5f);
        }
        // 383.9 is just below CameraPosition[8].x = 384. Waiting for it ensures the camera has
        // reached the last scene before the ending events are sent.
        Until(() => cam.transform.position.x > 383.9f);
        em.SendMessage("Scene9Event1");
        Assert.Equal(new[] { "11: 100%" }, AchievementTests.Reported());
        // The golem event manager and the event manager each get their own copies of the Scene9
        // messages. After four seconds the escalator is expected at local y -35.5, to three
        // decimals.
        gem.SendMessage("Scene9Event1");
        EngineHost.Run(4);
        Assert.Equal(-35.5f, gem.Escalator.transform.localPosition.y, 3);
        gem.SendMessage("Scene9Event2");
        em.SendMessage("Scene9Event2");
        Assert.Equal(355, golem.transform.position.x);
        // The expected analytics run from "Pass6-1" to "Pass6-9", one for each passed scene.
        Assert.Equal(Enumerable.Range(1, 9).Select(i => "Pass6-" + i), EngineHost.AnalyticsEvents);
        rig.UriModel.SendMessage("Ending_LoadScene");
        // The scene load is expected after 4.2 s and no later than 4.4 s. Level 6 is unlocked
        // first, and then scene index 1 loads.
        EngineHost.Run(4.2f);
        Assert.Equal(6, PlayerPrefs.GetInt("UnlockedLevel"));
        Assert.Empty(EngineHost.SceneLoads);
        EngineHost.Run(0.2f);
        Assert.Equal(new[] { 1 }, EngineHost.SceneLoads);
    }

    [Fact]
    public void StageOneWakesTheGolemInTheCinematic()
    {
        Build(1);
        // The stage-1 golem position is moved down to the chamber. The chamber floor is centred at
        // -40.3 and is 1 high, so its top is at y -39.8.
        lc.GolemPosition[1] = new Vector3(56, -38.6f, 0);
        LevelRig.Box("Chamber", null, new Vector3(60, -40.3f, 0), new Vector3(40, 1, 4));
        EventTrigger("Scene2Event1", 31).GetComponent<Event>().Player = true;
        EventTrigger("Scene2Event2", 34).GetComponent<Event>().Player = true;
        EngineHost.Step();
        Assert.True(golem.GolemAnimator.GetBool("Cinematic"));
        Assert.Equal((new Vector3(48, 0, -10), new Vector3(28, 1, 0), new Vector3(56, -38.6f, 0)), (cam.transform.position, Uri.position, golem.transform.position));

        Until(() => rig.UriAnimator.GetBool("LV7Cinematic1"));
        Assert.False(rig.UriAnimator.GetBool("Walking"));
        // Each cinematic step is driven by sending the animation event that the clip would send.
        rig.UriModel.SendMessage("GolemWakeUp");
        EngineHost.Run(1.1f);
        Assert.True(golem.GolemAnimator.GetBool("WakeUp"));
        rig.UriModel.SendMessage("BridgeFall");
        Assert.Contains("Collape", EngineHost.Triggers(bridge.GetComponent<Animator>()));
        bridge.SendMessage("Fall");
        EngineHost.Run(0.7f);
        Assert.Equal(new Vector3(47, -38.8f, 0), Uri.position);
        EngineHost.Run(2.1f);
        // After the fall, the camera is expected at size 8 and at (48, -30, -20).
        Assert.Equal((8f, new Vector3(48, -30, -20)), (rig.MainCamera.orthographicSize, cam.transform.position));
        EngineHost.Run(1);
        // Only triggers starting with "LV7" are compared, and they must appear in this order.
        Assert.Equal(new[] { "LV7Cinematic1", "LV7Cinematic2", "LV7Cinematic3" }, EngineHost.Triggers(rig.UriAnimator).Where(t => t.StartsWith("LV7")));
        golem.Golem.SendMessage("HiUri");
        Assert.True(rig.UriAnimator.GetBool("LV7Cinematic4"));
        rig.UriModel.SendMessage("GolemSceneEnd");
        EngineHost.Run(1.1f);
        Assert.True(rig.UriAnimator.GetBool("Walking") && am.BGMusic.isPlaying);
        Assert.True(golem.transform.position.x > 57);
        // At the end of the scene the golem walks on, the music plays, and the camera widens to
        // about 13.45 while Uri moves past x 48.
        Until(() => rig.MainCamera.orthographicSize >= 13.449f);
        Assert.True(Uri.position.x > 48);
    }

    [Fact]
    public void TheGolemStopsAtItsTriggerAndTakesTheDroppedButtons()
    {
        Build(2);
        // The golem's trigger lies at 92, ten units right of its stage-2 start at 82. Uri at 76 is
        // boxed in between walls at 70 and 86, while the plates at 200 and 210 lie out of reach.
        GolemTrigger("Scene3Event1", 92);
        Trigger("CheckPoint3", 76.5f).AddComponent<CheckPoint>();
        ck.FinalDoor_3 = With<Level7_NewDoor>(new GameObject("NewDoor"), d => (d.Button1, d.Button2) = (Plate(200, d), Plate(210, d)));
        LevelRig.Box("Wall", null, new Vector3(70, 1, 0), new Vector3(1, 6, 4), "Wall");
        LevelRig.Box("Wall", null, new Vector3(86, 1, 0), new Vector3(1, 6, 4), "Wall");
        EngineHost.Step();
        Assert.Equal((new Vector3(96, 0, -10), new Vector3(76, 1, 0), new Vector3(82, 1.2f, 0)), (cam.transform.position, Uri.position, golem.transform.position));
        Assert.True(am.BGMusic.isPlaying);
        Until(() => golem.GolemAnimator.GetBool("Tutorial"));
        // stop records where the trigger halted the golem. The reset at the end expects the golem
        // back at that x.
        float stop = golem.transform.position.x, x;
        EngineHost.Run(1);
        Assert.Equal(stop, golem.transform.position.x);
        Until(() => rig.MainCamera.orthographicSize <= 7.1f);
        golem.Golem.SendMessage("TutorialEnd");
        // The drops begin only once the faith bar shows three pages again.
        Until(() => rig.FaithBar.GetCurrentPages() == 3);

        // Mute: the walking golem stops, turns to the camera, and its mute clip drops the balcony.
        golem.WalkRight();
        EngineHost.Run(0.6f);
        // The mute button is dropped onto the golem's current position.
        LevelRig.DragTo(rig.Mute, golem.transform.position);
        EngineHost.Run(0.6f);
        Assert.True(golem.GolemAnimator.GetBool("Mute_On") && golem.MuteEffect.isPlaying);
        Assert.Equal((180f, false), (golem.Golem.transform.localEulerAngles.y, golem.GolemAnimator.GetBool("Walk")));
        golem.Golem.SendMessage("MuteParticle");
        EngineHost.Step();
        Assert.True(balcony.GetComponent<Animator>().GetBool("Falling"));

        // Pause: a tap sends the golem off alone while Uri stays frozen.
        LevelRig.DragTo(rig.Pause, golem.transform.position);
        EngineHost.Run(0.6f);
        Assert.False(golem.GolemAnimator.GetBool("Mute_On"));
        // A pause button dropped on the golem becomes a child of the golem's model.
        Assert.Equal(golem.Golem.transform, rig.Pause.transform.parent);
        // Each tap toggles between moving the golem and moving Uri. The first tap also reports the
        // achievement.
        Tap(rig.Pause.gameObject);
        Assert.Equal(new[] { "10: 100%" }, AchievementTests.Reported());
        (x, float uriX) = (golem.transform.position.x, Uri.position.x);
        EngineHost.Run(1);
        Assert.True(golem.transform.position.x > x + 2);
        Assert.Equal(uriX, Uri.position.x);
        Tap(rig.Pause.gameObject);
        x = golem.transform.position.x;
        EngineHost.Run(1);
        Assert.Equal(x, golem.transform.position.x);
        Assert.NotEqual(uriX, Uri.position.x);

        // Exit: it rides on the golem, its door open.
        LevelRig.DragTo(rig.Exit, golem.transform.position);
        EngineHost.Run(0.6f);
        Assert.True(rig.Exit.b_DoorOpen && rig.Exit.ExitDoor.activeSelf);
        // Dropping the exit button returns the pause button to the UI root.
        Assert.Equal(rig.UIRoot.transform, rig.Pause.transform.parent);
        golem.WalkRight();
        EngineHost.Run(0.6f);
        (x, float exitX) = (golem.transform.position.x, rig.Exit.transform.position.x);
        EngineHost.Run(1);
        // The exit button is expected to move exactly as far as the golem, to three decimals,
        // because it rides on the golem.
        Assert.Equal(golem.transform.position.x - x, rig.Exit.transform.position.x - exitX, 3);

        // A reset after CheckPoint3 puts the golem back where its trigger stopped it, the exit back
        // in the UI and the balcony up.
        Tap(rig.Reset.gameObject);
        // After 2.5 seconds the golem is back at stop, the exit button is back under the UI root
        // and the balcony is up.
        EngineHost.Run(2.5f);
        Assert.Equal(stop, golem.transform.position.x);
        Assert.Equal(rig.UIRoot.transform, rig.Exit.transform.parent);
        Assert.False(balcony.GetComponent<Animator>().GetBool("Falling"));
    }

    [Fact]
    public void TheGolemAndUriPlatesOpenTheNewDoor()
    {
        Build(2);
        // The trigger at 90 stops the golem between Uri's plate at 80 and the golem's plate at
        // 100.
        GolemTrigger("Scene3Event1", 90);
        var door = With<Level7_NewDoor>(new GameObject("NewDoor"), d => (d.Uri, d.Golem, d.Camera, d.AM, d.UICont) = (rig.Uri, golem, cam, am, rig.UI));
        (door.Button1, door.Button2) = (Plate(80, door), Plate(100, door));
        (door.Button1.b_UriDoor, door.Button2.b_GolemDoor) = (true, true);
        With<Level7_ButtonOnComplete_3>(new GameObject("OnComplete3"), c => (c.Golem, c.NewButton) = (golem, door.Button1));
        Until(() => golem.GolemAnimator.GetBool("Tutorial"));
        rig.Uri.UnPauseMovement();
        // Uri is unpaused and walks until he sinks Button1. The plate's local y equals its world
        // y, since it has no parent, so it must fall below -0.5 from its start at -0.3.
        Until(() => door.Button1.transform.localPosition.y < -0.5f);
        float x = Uri.position.x;
        EngineHost.Run(1.1f);
        Assert.True(golem.GolemAnimator.GetBool("Walk"));
        // The golem walks on to its own plate and stops past x 97.
        Until(() => !golem.GolemAnimator.GetBool("Walk"));
        Assert.True(golem.transform.position.x > 97);
        // While the golem door opens to local y -24, Uri's door is expected at y 8 and Uri has not
        // moved. Both then move on together.
        Until(() => door.GolemDoor.transform.localPosition.y == -24);
        Assert.Equal((8f, x), (door.UriDoor.transform.localPosition.y, Uri.position.x));
        EngineHost.Run(0.6f);
        Assert.True(Uri.position.x > x + 1 && golem.GolemAnimator.GetBool("Walk"));
    }

    [Fact]
    public void AResetSinceCheckPoint1RestoresScene1AndCostsTheAchievement()
    {
        Build();
        // Levels 6 and 7 are stored as the old and the current unlocked level, so the check at the
        // end can show that a reset-affected ending leaves level 7 unlocked.
        PlayerPrefs.SetInt("OldUnlockedLevel", 6);
        PlayerPrefs.SetInt("UnlockedLevel", 7);
        EngineHost.Step();
        Until(() => !scene1Events[1].activeSelf);
        // The mute button is dropped at the mute door's x before the reset.
        LevelRig.DragTo(rig.Mute, new Vector3(0, 2, 0));
        EngineHost.Step();
        Assert.True(muteDoor.b_DoorOpen);
        Tap(rig.Reset.gameObject);
        EngineHost.Run(2.1f);
        // After the reset, door1 is back at its closed local place (see Door), the mute door is
        // shut, and Uri is back near x -20.
        Assert.Equal(new Vector3(10, -3.8f, 6.5f), door1.transform.localPosition);
        Assert.False(muteDoor.b_DoorOpen);
        Assert.True(Uri.position.x < -17);
        EngineHost.Run(0.5f);
        // The scene-1 events reactivate half a second later, and Uri stops again before Door1.
        Assert.True(scene1Events.All(e => e.activeSelf));
        Until(() => !scene1Events[0].activeSelf);
        Assert.True(Uri.position.x < -10);
        em.SendMessage("Scene9Event1");
        // Since a reset was used, no achievement is reported here.
        ck.LoadLevel();
        Assert.Empty(AchievementTests.Reported());
        Assert.Equal(7, PlayerPrefs.GetInt("UnlockedLevel"));
    }

    [Fact]
    public void LeavingByASceneNumberDropsTheCheckpointResetHandlers()
    {
        Build();
        EngineHost.Step();
        Until(() => !scene1Events[0].activeSelf);
        ck.LoadLevel(1);
        // This reads the private static ResetEvent delegate on FadeFilter by reflection. It passes
        // when the delegate is null or when no handler's target is the checkpoint manager.
        var handlers = (Delegate)typeof(FadeFilter).GetField("ResetEvent", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).GetValue(null);
        Assert.True(handlers == null || handlers.GetInvocationList().All(h => h.Target != ck));
    }

    [Fact]
    public void EachLaterStagePlacesUriTheCameraAndTheGolem()
    {
        // EngineHost.Clear runs before each build, so every stage starts from an empty host.
        for (int stage = 3; stage <= 9; stage++)
        {
            EngineHost.Clear();
            Build(stage);
            EngineHost.Step();
            bool placed = stage < 9;
            // Stages 3 to 8 use the line-142 positions. Stage 9 expects the camera at (0, 0, -10),
            // Uri at (0, 1, 0) and the golem left at its build position.
            Assert.Equal(placed ? (lc.CameraPosition[stage], lc.PlayerPosition[stage], lc.GolemPosition[stage]) : (new Vector3(0, 0, -10), new Vector3(0, 1, 0), new Vector3(60, 1.2f, 0)),
                (cam.transform.position, Uri.position, golem.transform.position));
            // Door i is expected inactive only when i equals the stage and the stage is 7 or less.
            // Stages 8 and 9 keep every door active.
            Assert.Equal(lc.Door.Select((d, i) => i != stage || stage > 7), lc.Door.Select(d => d.activeSelf));
            Assert.Equal(placed, am.BGMusic.isPlaying);
            EngineHost.Run(8);
            // After eight seconds, the golem is walking in every placed stage, but Uri walks only
            // in stage 8, which is also the only stage whose top bar sits at y 13.
            Assert.Equal((placed, stage == 8), (golem.GolemAnimator.GetBool("Walk"), rig.UriAnimator.GetBool("Walking")));
            Assert.Equal(stage == 8 ? 13 : 0, cam.TopBar.transform.localPosition.y);
        }
    }

    [Fact]
    public void AResetWhileTheNewDoorOpensPutsItsHalvesBack()
    {
        Build(2);
        var door = With<Level7_NewDoor>(new GameObject("NewDoor"), d => (d.Uri, d.Golem, d.Camera, d.AM, d.UICont) = (rig.Uri, golem, cam, am, rig.UI));
        (door.Button1, door.Button2) = (Plate(200, door), Plate(210, door));
        EngineHost.Step();
        // Both halves start opening together.
        door.UriDoorActive();
        door.GolemDoorActive();
        Until(() => door.UriDoor.transform.localPosition.y > 4);
        // The reset comes mid-motion, once Uri's half is past local y 4. Both halves are expected
        // back at local y 0 within 1.1 seconds.
        door.Reset();
        EngineHost.Run(1.1f);
        Assert.Equal((0f, 0f), (door.UriDoor.transform.localPosition.y, door.GolemDoor.transform.localPosition.y));
    }

    [Fact]
    public void TheGolemWalksOnAfterATeleportAndLeftFromAWall()
    {
        Build(3);
        EngineHost.Step();
        rig.UI.Spawn();
        LevelRig.DragTo(rig.Pause, golem.transform.position);
        EngineHost.Run(0.6f);
        // Dropping the pause button onto the golem sets B_PauseTouch before the teleport.
        Assert.True(golem.B_PauseTouch);
        golem.Pre_Teleport();
        golem.Teleport(200);
        // The wall uses layer 10 and "Untagged", so only the golem's horizontal mask can see it.
        LevelRig.Box("Wall", null, new Vector3(204, 1, 0), new Vector3(1, 6, 4), "Untagged", GolemWall);
        EngineHost.Run(2);
        float x = golem.transform.position.x;
        // The golem is expected to walk on past x 201 after the teleport to 200.
        Assert.True(x > 201);
        golem.StopMove();
        // After being stopped, the golem is expected to walk more than one unit left within 1.5
        // seconds.
        golem.WalkLeft();
        EngineHost.Run(1.5f);
        Assert.True(golem.transform.position.x < x - 1);
    }

    [Fact]
    public void TheGolemPausedOnADoorButtonHoldsTheDoorOpen()
    {
        Build(3);
        // The golem's trigger lies at 134, the golem button at 140 and the gate at 150. The gate's
        // open local y of 4.5 is DoorEndPosition.
        GolemTrigger("Scene4Event1", 134);
        var gate = With<Level7_Door>(Door("Gate", 150), d => (d.Uri, d.Camera, d.AM, d.DoorEndPosition) = (rig.Uri, cam, am, new Vector3(0, 4.5f, 0)));
        gem.Scene4Button = With<Level7_DoorButton>(Trigger("DoorButton", 140, -0.3f), b => (b.Door, b.B_GolemButton) = (gate, true));
        // Scene4DoorButton is given a plate with no door.
        gem.Scene4DoorButton = Plate(200, null);
        Until(() => rig.FaithBar.GetCurrentPages() == 3);
        LevelRig.DragTo(rig.Pause, golem.transform.position);
        EngineHost.Run(0.6f);
        Tap(rig.Pause.gameObject);
        Until(() => golem.transform.position.x > 140);
        // While the golem merely walks past the button, the gate stays closed at local y -3.8.
        Assert.Equal(-3.8f, gate.transform.localPosition.y);
        // A second tap stops the golem on the button. The gate is expected fully open after 3.1
        // seconds.
        Tap(rig.Pause.gameObject);
        EngineHost.Run(3.1f);
        Assert.Equal(4.5f, gate.transform.localPosition.y);
    }

    [Fact]
    public void UrisPlateSinksThePillarsAndSendsTheGolemOn()
    {
        Build(4);
        // The plate has no door. Level7_ButtonOnComplete_5 takes it as its NewButton and drives
        // the pillars.
        var plate = Plate(176, null);
        var pillars = Enumerable.Range(0, 4).Select(i => With<Level7_Pillar>(new GameObject("Pillar" + i), p =>
            (p.TopPostion, p.EndPosition, p.speed, p.B_StartTween, p.AM) = (new Vector3(0, 3, 0), new Vector3(0, -9, 0), 1, true, am))).ToArray();
        With<Level7_ButtonOnComplete_5>(new GameObject("OnComplete5"), c =>
            (c.Pillar_1, c.Pillar_2, c.Pillar_3, c.Pillar_4, c.Golem, c.Camera, c.NewButton, c.AM) = (pillars[0], pillars[1], pillars[2], pillars[3], golem, cam, plate, am));
        Until(() => golem.GolemAnimator.GetBool("Walk"));
        // The golem is stopped and Uri is released, so only Uri reaches the plate at 176.
        golem.StopMove();
        rig.Uri.UnPauseMovement();
        Until(() => !rig.UriAnimator.GetBool("Walking"));
        EngineHost.Run(1.1f);
        Assert.True(pillars.All(p => p.transform.localPosition.y == -9));
        // The golem is expected still stopped 4.9 s after Uri halts and walking again by 5.1 s.
        EngineHost.Run(3.8f);
        Assert.False(golem.GolemAnimator.GetBool("Walk"));
        EngineHost.Run(0.2f);
        Assert.True(golem.GolemAnimator.GetBool("Walk"));
    }

    [Fact]
    public void ARotatingPlatformTurnsUrisWorld()
    {
        Build(5);
        // The platform turns by 90° about z.
        var platform = With<Level7_RotatePlatform>(Trigger("Rotate", 224), p => (p.Uri, p.Golem, p.Rotation, p.Type, p.AM, p._camera) = (rig.Uri, golem, new Vector3(0, 0, 90), 1, am, cam));
        EngineHost.Step();
        rig.Uri.UnPauseMovement();
        // While the platform carries Uri, he is its child and the rotate-world status reads false.
        // Both change once he is released.
        Until(() => Uri.parent == platform.transform);
        Assert.False(rig.Uri.GetRotateWorldStatus());
        Until(() => Uri.parent == null);
        Assert.Equal(90, platform.transform.localEulerAngles.z);
        Assert.True(rig.Uri.GetRotateWorldStatus() && golem.GolemAnimator.GetBool("Walk"));
    }

    [Fact]
    public void SlotModeDropsSetThePlatformPatterns()
    {
        Build(6);
        var m = With<Level7_Mechanics>(new GameObject("Mechanics"), x => (x.Camera, x.UICont, x.Golem) = (cam, rig.UI, golem));
        (_, _, _) = (Part<Level7_Platform>(m.Object1), Part<Level7_Platform>(m.Object2), Part<Level7_PlatformCheckingArea>(m.Object3));
        (m.Object4Checking1, m.Object4Checking2) = (Part<Level7_PlatformCheckingArea>(m.Object4), Part<Level7_PlatformCheckingArea>(new GameObject("Checking2")));
        golem.Mechanics = m;
        GolemTrigger("Scene7Event1", 280);
        // Besides the golem trigger at 280, a mute slot stands at (300, 8). The plate at 270
        // between walls at 266 and 272 starts inactive.
        var slot = With<Level7_Mechanics_Mute>(Trigger("MuteSlot", 300, 8), x => (x.Mute, x.Mechanics, x.SnapPositionIphone) = (rig.Mute, m, new Vector3(-8, 9.5f, 1)));
        foreach (float x in new[] { 266f, 272 }) LevelRig.Box("Wall", null, new Vector3(x, 1, 0), new Vector3(1, 6, 4), "Wall");
        var plate = Plate(270, null);
        plate.gameObject.SetActive(false);
        With<Level7_ButtonOnComplete_7>(new GameObject("OnComplete7"), c => (c.Mechanics, c.Golem, c.NewButton, c.Uri) = (m, golem, plate, rig.Uri.gameObject));

        Until(() => golem.GolemAnimator.GetBool("Slot") && rig.FaithBar.GetCurrentPages() == 3);
        LevelRig.DragTo(rig.Pause, golem.transform.position);
        // A pause drop on the golem in slot mode moves Object1 and Object4 to a first pattern and
        // triggers "SPause". The pause button then returns to the UI root.
        EngineHost.Run(1.1f);
        Assert.Equal((new Vector3(-0.5f, -2, 0), new Vector3(1, -5, 0)), (m.Object1.transform.localPosition, m.Object4.transform.localPosition));
        Assert.Contains("SPause", EngineHost.Triggers(golem.GolemAnimator));
        EngineHost.Run(0.5f);
        Assert.Equal(rig.UIRoot.transform, rig.Pause.transform.parent);
        LevelRig.DragTo(rig.Mute, slot.transform.position);
        // A mute drop on the slot sets a second pattern for Object1 and Object4.
        EngineHost.Run(1.1f);
        Assert.Equal((new Vector3(0.6f, 6, 0), new Vector3(9.4f, -4.8f, 0)), (m.Object1.transform.localPosition, m.Object4.transform.localPosition));

        // Activating the plate ends slot mode. Object1 is then expected at local y -12.79, to four
        // decimals, and the golem walks.
        plate.gameObject.SetActive(true);
        Until(() => !golem.GolemAnimator.GetBool("Slot"));
        EngineHost.Run(1.1f);
        Assert.Equal(-12.79f, m.Object1.transform.localPosition.y, 4);
        Assert.True(golem.GolemAnimator.GetBool("Walk"));
    }

    [Fact]
    public void AFloatingPlatformDropsTwoSecondsAfterUriLandsLessPausedTime()
    {
        Build(7);
        var platform = With<Level7_FloatingPlatform>(Trigger("Floating", 320, -0.3f), p => { });
        EngineHost.Step();
        rig.Uri.UnPauseMovement();
        EngineHost.Run(1.5f);
        // Pausing after 1.5 seconds holds the platform above y -1 for three seconds. The paused
        // time is not counted toward the drop.
        platform.Pause();
        EngineHost.Run(3);
        Assert.True(platform.transform.position.y > -1);
        platform.Unpause();
        EngineHost.Run(1.7f);
        // 1.7 seconds after unpausing, the platform has dropped to y -38.8.
        Assert.Equal(-38.8f, platform.transform.position.y);
    }
}
