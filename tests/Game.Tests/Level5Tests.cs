/*
 * Builds the Level5 scene from plain GameObjects and its level scripts, then steps it through
 * EngineHost to test the chapter's cinematics, saved-stage restores, puzzles, deaths and ending.
 * Level5Scene.Build places every object at a fixed x and links references by hand where a field
 * holds a GameObject or where several scripts share a type. Wire then fills each remaining
 * component field that exactly one scene script matches. Each test builds a scene, places Uri or
 * the camera, sends the clip-event messages by name, and asserts on animator flags, trigger lists,
 * PlayerPrefs, analytics, achievements and scene loads. The static Stages list is shared by all
 * tests and is cleared by the chapter test before the runs it checks.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using VoxelBusters.NativePlugins;
using Xunit;

/// <summary>
/// The Level5 scene's objects, wired as the scene wires them. Uri's walk (x 0 to 70) holds the
/// checkpoint and scene event triggers; the puzzles stand further on (x 680 to 940).
/// </summary>
public class Level5Scene
{
    /// <summary>
    /// Shared rig objects: Uri, the cameras, the UI buttons, and the event and checkpoint manager
    /// objects that Build adds Level5 scripts to.
    /// </summary>
    public LevelRig Rig;
    public Level5_LevelController Level;
    public Level5_EventManager EM;
    public Level5_CheckPointManager CK;
    public Level5_AudioManager AM;
    public Level5_CameraAnimation Cam;
    public Level5_UriAnimation Model;
    public level5_key Key;
    public Level5_Cat Cat;
    public Level5_TutorialObject Tutorial;
    /// <summary>
    /// Nine slots, one for each saved stage from 0 to 8, with CheckPoint5 at both index 4 and index
    /// 5.
    /// </summary>
    public GameObject[] CheckPoints;
    public Level5_Lock Lock;
    public Level5_ThugPetrol Patrol;
    public Level5_ThugStand Stand;
    public Level5_SlaveMale Slave;
    public Level5_Thug5_6 Thug;
    public Level5_Theif Theif;
    public Level5_Brick[] Bricks;
    public GameObject ThugEvent4;
    public Level5_Gate Gate;
    public LEvel5_Thug5_7_2 GateThug;
    public Levl5_WatchTower Tower;
    /// <summary>
    /// Four tower guards at x 790 to 793, all inactive until the tower starts them.
    /// </summary>
    public Level5_Thug5_9[] Guards;
    public Level5_DrawBridge_5_9 Bridge;
    /// <summary>
    /// Every script Build adds; Wire fills fields only on these, and they make up most of its
    /// candidate pool.
    /// </summary>
    readonly List<MonoBehaviour> made = new List<MonoBehaviour>();
    static readonly Vector3 One = new Vector3(1, 1, 1);

    /// <summary>
    /// Trigger names in walking order. Build spaces them 3 apart from x 3, with 6 after DoorIn, so
    /// CheckPoint1 is at 3, DoorIn at 18, DoorOut at 24 where the door sprite stands, and
    /// Scene9Event1 at 60.
    /// </summary>
    public static readonly string[] Walk = { "CheckPoint1", "Scene1Event1", "CheckPoint2", "Scene2Event2", "CheckPoint3", "DoorIn", "DoorOut",
        "Scene3Event1", "CheckPoint4", "Scene4Event1", "Scene5Event1", "Scene5Event2", "CheckPoint5", "CheckPoint6", "Scene7Event1",
        "CheckPoint7", "Scene8Event1", "CheckPoint8", "Scene9Event1" };

    /// <summary>
    /// The order matters. Objects are created before Wire so it sees every script. Fields that Wire
    /// could not resolve (two patrols, two stands) are set before it runs. GameObject, Animator and
    /// camera fields, which Wire never fills, are set after it.
    /// </summary>
    public static Level5Scene Build(int stage)
    {
        // Written first, so the saved stage is already in PlayerPrefs when the scripts are
        // created.
        PlayerPrefs.SetInt("Level5", stage);
        var s = new Level5Scene();
        var rig = s.Rig = LevelRig.Build<Level5_UriAnimation>();
        GameObject uri = rig.Uri.gameObject;
        // Floor from x -200 to 1000, under both the walk and the puzzles.
        LevelRig.Box("Ground", null, new Vector3(400, -0.5f, 0), new Vector3(1200, 1, 60));
        s.Cam = s.Make<Level5_CameraAnimation>("CameraHolder", 0, 0, Vector3.zero);
        s.Cam.transform.position = new Vector3(0, 0, -10);
        // With the main camera parented to the holder, moving the holder moves the view. The main
        // camera's localPosition is then relative to the holder, which the iPhone X test checks.
        rig.MainCamera.transform.parent = s.Cam.transform;
        s.Model = (Level5_UriAnimation)rig.UriModel;
        s.made.Add(s.Model);
        s.EM = s.Add<Level5_EventManager>(rig.EventManager);
        s.CK = s.Add<Level5_CheckPointManager>(rig.CheckpointManager);
        s.CK.Step = new[] { 3, 3, 3, 3, 3, 3, 3, 3 };
        s.AM = s.Make<Level5_AudioManager>("Audio", 0, 0, Vector3.zero);
        s.Make<CloundSave>("Cloud", 0, 0, Vector3.zero);
        s.Level = s.Make<Level5_LevelController>("LevelController", 0, 0, Vector3.zero);
        (s.Level._level, s.Level.Uri, s.Level.Camera, s.Level.ExitSprite) = (4, uri, s.Cam.gameObject, new Sprite());
        // Stage i puts Uri at x 7i and the camera at x 48i. Stage 2 gives (14,1,0) and (96,0,-10),
        // and stage 6 gives camera x 288. Stage 9 indexes past these nine entries, and the restore
        // test expects Uri at the origin then.
        s.Level.PlayerPosition = Enumerable.Range(0, 9).Select(i => new Vector3(i * 7, 1, 0)).ToArray();
        s.Level.CameraPosition = Enumerable.Range(0, 9).Select(i => new Vector3(i * 48, 0, -10)).ToArray();
        s.Make<ChapterTitle>("Title", 0, 0, Vector3.zero);

        float x = 3;
        foreach (var name in Walk)
        {
            // Each trigger is 1 wide, so neighbours 3 apart never overlap.
            var t = LevelRig.Box(name, null, new Vector3(x, 1, 0), new Vector3(1, 4, 4), "Untagged", 0, true);
            // Scene* names become player events and CheckPoint* names become checkpoints. DoorIn
            // and DoorOut match neither prefix and get their door scripts below.
            if (name.StartsWith("Scene")) t.AddComponent<Event>().Player = true;
            else if (name.StartsWith("Check")) t.AddComponent<CheckPoint>();
            // The wider gap after DoorIn puts DoorOut at 24, level with the door sprite.
            x += name == "DoorIn" ? 6 : 3;
        }
        // GameObject.Find only returns active objects, so these lookups run before CheckPoint1 is
        // switched off.
        var cp = Enumerable.Range(1, 8).Select(i => GameObject.Find("CheckPoint" + i)).ToList();
        // Repeating CheckPoint5 turns eight checkpoints into nine slots, so stage n maps to slot
        // n: CP1, CP2, CP3, CP4, CP5, CP5, CP6, CP7, CP8.
        cp.Insert(4, cp[4]);
        s.CheckPoints = cp.ToArray();
        // Starts off; the chapter test and the cinematic test both expect the opening to switch it
        // on.
        s.CheckPoints[0].SetActive(false);
        var doorIn = s.Add<DoorIn>(GameObject.Find("DoorIn"));
        (doorIn.door, doorIn.PlayerYPosition) = (LevelRig.Sprite("Door", null, new Vector3(24, 1, 0)), 1);
        doorIn.door.SetActive(false);
        s.Add<DoorOut>(GameObject.Find("DoorOut")).TurnRight = true;

        // The cat starts far left of the walk and carries the key as a child. The chapter test
        // expects the key unparented with gravity on, and the cat hidden, after the opening.
        s.Cat = s.Make<Level5_Cat>("Cat", -80, 8, Vector3.zero);
        s.Cat.transform.eulerAngles = new Vector3(0, -90, 0);
        // Passing false makes the key's box solid, unlike the trigger boxes used elsewhere.
        s.Key = s.Make<level5_key>("Key", -80, 8, One, false);
        s.Key.gameObject.AddComponent<Rigidbody>();
        s.Key.transform.parent = s.Cat.transform;
        s.Cat.Key = s.Key.gameObject;
        s.Cat.gameObject.SetActive(false);
        // The tutorial box becomes the exit's drop target and stays hidden until the key sequence
        // shows it.
        s.Tutorial = s.Make<Level5_TutorialObject>("Tutorial", 4, 6, new Vector3(2, 2, 10));
        rig.Exit.TutorialObject = s.Tutorial.gameObject;
        s.Tutorial.gameObject.SetActive(false);
        (s.Key.Feithbar, s.Key.Reset, s.Key.Pause, s.Key.Mute, s.Key.Uri) =
            (rig.FaithBar.gameObject, rig.Reset.gameObject, rig.Pause.gameObject, rig.Mute.gameObject, rig.Uri.Uri);
        (s.Tutorial.FeithBar, s.Tutorial.Reset, s.Tutorial.Pause, s.Tutorial.Mute) = (s.Key.Feithbar, s.Key.Reset, s.Key.Pause, s.Key.Mute);

        // The puzzle area starts here: the lock at 700, the patrol at 720, and the standing thug
        // at 730. The second patrol and stand sit at 920 and 930 with unit boxes.
        s.Lock = s.Make<Level5_Lock>("Lock", 700, 5, new Vector3(2, 2, 10));
        s.Lock.Door = LevelRig.Sprite("LockDoor", null, new Vector3(700, 5, 0));
        s.Lock.Door.SetActive(false);
        s.Patrol = s.Enemy<Level5_ThugPetrol>("Patrol", 720, new Vector3(8, 2, 4));
        (s.Patrol.RunSpeed, s.Patrol.LeftStopTime, s.Patrol.RightStopTime) = (100, 3, 3);
        var patrol2 = s.Enemy<Level5_ThugPetrol>("Patrol2", 920, One);
        s.Stand = s.Make<Level5_ThugStand>("Stand", 730, 1, new Vector3(1, 2, 4));
        var stand2 = s.Make<Level5_ThugStand>("Stand2", 930, 1, One);

        s.Slave = s.Make<Level5_SlaveMale>("Slave", 740, 5, new Vector3(2, 2, 10));
        s.Slave.gameObject.AddComponent<Animator>();
        // The cell thug gets three event triggers, at 746, 754 and 744. The last two sit at z 12,
        // which is where the mute test finds the thug after it turns.
        s.Thug = s.Enemy<Level5_Thug5_6>("Thug", 750, new Vector3(1, 2, 1));
        s.Thug.boxcollider = s.Thug.GetComponent<BoxCollider>();
        s.Thug.ThugEvent1 = s.ThugEvent<Level5_ThugEvent>(746, 0, "Event1");
        s.ThugEvent<Level5_ThugEvent>(754, 12, "Event2");
        s.ThugEvent<Level5_ThugEvent>(744, 12, "Event3");
        // ThugEvent4 starts off. The brick area at 736 turns it on when Uri walks in, as the
        // bricks test checks.
        s.ThugEvent4 = s.ThugEvent<Level5_ThugEvent>(756, 7, "Event4");
        s.ThugEvent4.SetActive(false);
        // The bricks stack at x 755 and y 6, 7 and 8, and stay kinematic until the scene lets them
        // fall.
        s.Bricks = new[] { 1, 2, 3 }.Select(i => s.Make<Level5_Brick>("Brick" + i, 755, 5 + i, Vector3.zero)).ToArray();
        foreach (var b in s.Bricks) b.gameObject.AddComponent<Rigidbody>().isKinematic = true;
        var area = s.Make<Level5_BrickActiveArea>("BrickArea", 736, 1, new Vector3(1, 4, 4));
        (area.Brick1, area.Brick2, area.Brick3, area.ThugEvent4, s.Cam.Brick1) = (s.Bricks[0], s.Bricks[1], s.Bricks[2], s.ThugEvent4, s.Bricks[0]);
        s.Theif = s.Make<Level5_Theif>("Theif", 280, 1, Vector3.zero);
        s.Theif.gameObject.AddComponent<Animator>();
        s.Make<Level5_CollapeObject>("Collapse", 290, 1, Vector3.zero);

        s.Gate = s.Make<Level5_Gate>("Gate", 770, 5, new Vector3(2, 2, 10));
        s.GateThug = s.Enemy<LEvel5_Thug5_7_2>("GateThug", 780, new Vector3(1, 2, 1));
        s.Enemy<Level5_Thug5_7_1>("Thug571", 940, new Vector3(2, 2, 1));
        s.ThugEvent<Level5_ThugEvent2>(776, 0, "Event2");
        // One trigger object is shared by both managers; the gate test sends Scene7Event2 to the
        // event manager directly.
        s.EM.scene7event2 = s.CK.scene7event2 = s.Make<Event>("Scene7Event2", 766, 1, new Vector3(1, 4, 4)).gameObject;

        s.Tower = s.Make<Levl5_WatchTower>("Tower", 800, 10, Vector3.zero);
        s.Tower.ThugAnimator = s.Tower.gameObject.AddComponent<Animator>();
        // Every guard waits at x 790 plus its index with Xposition 796. The tower test expects
        // them all at 796 or beyond once started, and the first back at 790 after a reset.
        s.Guards = Enumerable.Range(0, 4).Select(i => s.Make<Level5_Thug5_9>("Guard" + i, 790 + i, 1, new Vector3(1, 2, 1))).ToArray();
        foreach (var g in s.Guards)
        {
            (g.Xposition, g.transform.eulerAngles, g.Player) = (796, new Vector3(0, 90, 0), uri);
            g.gameObject.SetActive(false);
        }
        // Only the first guard gets Type 2; the tower test expects the Pull trigger on that guard.
        s.Guards[0].Type = 2;
        (s.Tower.Thug1, s.Tower.Thug2, s.Tower.Thug3, s.Tower.Thug4) = (s.Guards[0], s.Guards[1], s.Guards[2], s.Guards[3]);
        s.Bridge = s.Make<Level5_DrawBridge_5_9>("Bridge", 810, 1, Vector3.zero);
        // Placed at 786, two units ahead of where the tower test puts Uri.
        s.EM.scene9event2 = s.CK.scene9event2 = s.Make<Event>("Scene9Event2", 786, 1, new Vector3(1, 4, 4)).gameObject;
        s.EM.scene7event2.GetComponent<Event>().Player = s.EM.scene9event2.GetComponent<Event>().Player = true;

        (s.EM.ThugPetrol1, s.EM.ThugPetrol2, s.CK.ThugPetrol1, s.CK.ThugPetrol2) = (s.Patrol, patrol2, s.Patrol, patrol2);
        (s.CK.ThugStand3, s.CK.Thug4, s.CK.ThugStand4, s.CK.Thug5, s.CK.Lock1, s.CK.Lock2) = (s.Stand, s.Stand, stand2, stand2, s.Lock, s.Lock);
        // Runs after every script exists and after the ambiguous fields are set. Because Wire
        // fills only unset fields, those earlier choices stay.
        s.Wire(rig);
        (s.Level.CheckPoint, s.Level.Cat, s.Level.ExitRenderer) = (s.CheckPoints, s.Cat.gameObject, rig.Exit.GetComponent<SpriteRenderer>());
        doorIn.Player = uri;
        (s.EM.Player, s.Theif.Uri, s.Theif.UriBody, GameObject.Find("DoorOut").GetComponent<DoorOut>().Player) = (uri, uri, rig.Uri.Uri, uri);
        (s.Level.UriAnimator, s.Level.Maincamera, s.Level.UIcamera, s.Cam.MainCamera, s.Cam.UICamera) = (rig.UriAnimator, rig.MainCamera, rig.UICamera, rig.MainCamera, rig.UICamera);
        (s.EM.PlayerAnimator, s.Key.PlayerAnimator, s.Patrol.Uri) = (rig.UriAnimator, rig.UriAnimator, uri);
        LevelRig.Fill(s.made.ToArray());
        return s;
    }

    /// <summary>
    /// Every script that Wire should see must be added through this method, since only made is
    /// scanned.
    /// </summary>
    T Add<T>(GameObject go) where T : MonoBehaviour
    {
        var c = go.AddComponent<T>();
        made.Add(c);
        return c;
    }

    /// <summary>
    /// A zero size gives a plain child with no box. Any other size gives a box, a trigger unless
    /// trigger is false. Everything sits at z 0.
    /// </summary>
    T Make<T>(string name, float x, float y, Vector3 size, bool trigger = true) where T : MonoBehaviour
    {
        var go = size == Vector3.zero ? LevelRig.Child(name, null, new Vector3(x, y, 0))
            : LevelRig.Box(name, null, new Vector3(x, y, 0), size, "Untagged", 0, trigger);
        return Add<T>(go);
    }

    /// <summary>A guard tagged Thug that moves with a CharacterController and hits through a trigger box.</summary>
    T Enemy<T>(string name, float x, Vector3 hitBox) where T : EnemyMovement
    {
        // The hit box is the box that Make builds; y is fixed at 1.
        var thug = Make<T>(name, x, 1, hitBox);
        (thug.gameObject.tag, thug.RunSpeed, thug.WalkSpeed) = ("Thug", 8, 4);
        thug.gameObject.AddComponent<CharacterController>();
        thug.animator = thug.gameObject.AddComponent<Animator>();
        return thug;
    }

    /// <summary>
    /// Makes a 1×4×2 trigger at (x,1,z) and sets the named public field of the new script to true.
    /// If flag is not a public field of T, GetField returns null and SetValue throws. Every such
    /// object is named ThugEvent, so callers keep the returned object rather than find it by name.
    /// </summary>
    GameObject ThugEvent<T>(float x, float z, string flag) where T : MonoBehaviour
    {
        var e = LevelRig.Box("ThugEvent", null, new Vector3(x, 1, z), new Vector3(1, 4, 2), "Untagged", 0, true);
        typeof(T).GetField(flag).SetValue(Add<T>(e), true);
        return e;
    }

    /// <summary>Sets every unset script field of the scene's scripts that exactly one scene script fits.</summary>
    void Wire(LevelRig rig)
    {
        // The rig's UI scripts join the pool as candidates only; their own fields are not filled.
        var pool = made.Concat(new MonoBehaviour[] { rig.UI, rig.Mute, rig.Pause, rig.Exit, rig.Reset, rig.Achievement, rig.Uri }).ToList();
        foreach (var script in made)
            foreach (var f in script.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
            {
                // IsInstanceOfType also accepts subclasses, so a field typed as a base class
                // counts every derived script in the pool.
                var fits = pool.Where(f.FieldType.IsInstanceOfType).ToList();
                // Only component-typed fields are considered, so GameObject and array fields are
                // left to Build. A type with two or more candidates keeps whatever Build gave it.
                // The cast goes to UnityEngine.Object, whose null check skips any field already
                // set.
                if (typeof(Component).IsAssignableFrom(f.FieldType) && fits.Count == 1 && (f.GetValue(script) as Object) == null)
                    f.SetValue(script, fits[0]);
            }
    }
}

public class Level5Tests : EngineTest
{
    /// <summary>
    /// Static, so it persists across tests. Only the chapter test reads it, after clearing it.
    /// </summary>
    static readonly List<int> Stages = new List<int>();

    /// <summary>Runs frames until the condition holds (at most the given seconds), noting each Level5 stage written.</summary>
    static new void RunUntil(System.Func<bool> done, float seconds = 30)
    {
        for (float t = 0; t < seconds && !done(); t += EngineHost.FrameTime)
        {
            EngineHost.Step();
            int stage = PlayerPrefs.GetInt("Level5");
            // A value is added only when it changes. A run that stays on 3 and then writes 4 adds
            // just 3 and 4.
            if (Stages.Count == 0 || Stages[^1] != stage) Stages.Add(stage);
        }
        // Checked once more after the loop, so hitting the time limit fails with the limit named.
        Assert.True(done(), "not reached in " + seconds + " s");
    }

    static List<string> Reported()
    {
        var ids = new List<string>();
        // The callback appends to ids, so the result holds only what the callback added before
        // LoadAchievements returned.
        NPBinding.GameServices.LoadAchievements((a, e) => ids.AddRange(a.Select(x => x.ToString())));
        return ids;
    }

    [Fact]
    public void UriIsFreedByTheCatsKeyAndWalksTheChapterToTheLevelBook()
    {
        var s = Level5Scene.Build(0);
        var rig = s.Rig;
        PlayerPrefs.SetInt("OldUnlockedLevel", 4);
        EngineHost.Step();
        // The first step runs the level's start, which stores 6 as Lastplaylevel and sets the
        // camera size to 5.
        Assert.Equal(6, PlayerPrefs.GetInt("Lastplaylevel"));
        Assert.Equal(5f, rig.MainCamera.orthographicSize);
        EngineHost.Run(7f);
        Assert.True(s.CheckPoints[0].activeSelf);
        Assert.Equal(2, EngineHost.Triggers(rig.UriAnimator).Count(t => t == "LV5Cinematic1"));
        Assert.Null(s.Key.transform.parent);
        Assert.True(s.Key.GetComponent<Rigidbody>().useGravity);
        Assert.False(s.Cat.gameObject.activeSelf);

        // Clip events reach the model through SendMessage, each followed by enough run time for
        // the cue it starts.
        s.Model.SendMessage("StartingCinematicEnd");
        EngineHost.Run(10f);
        s.Model.SendMessage("LookAroundEnd");
        EngineHost.Run(5.5f);
        // The key lands at (19,9,0) and hides, the exit becomes draggable, and the tutorial shows
        // while mute is hidden.
        Assert.Equal(new Vector3(19, 9, 0), s.Key.transform.position);
        Assert.False(s.Key.gameObject.activeSelf);
        Assert.True(rig.Exit.B_Dragable);
        Assert.True(s.Tutorial.gameObject.activeSelf);
        Assert.False(rig.Mute.gameObject.activeSelf);
        LevelRig.DragTo(rig.Exit, s.Tutorial.transform.position);
        EngineHost.Step();
        Assert.False(s.Tutorial.gameObject.activeSelf);
        Assert.True(rig.Mute.gameObject.activeSelf);

        // Cleared here so the list covers only the walk from the second cinematic to the end of
        // the chapter.
        Stages.Clear();
        RunUntil(() => EngineHost.Triggers(rig.UriAnimator).Contains("LV5Cinemtaic2"), 60);
        foreach (var clipEvent in new[] { "EpicChangeMusic", "EpicZoomOut", "CinematicEnd" })
        {
            s.Model.SendMessage(clipEvent);
            EngineHost.Run(4f);
        }
        Assert.True(s.AM.BackgroundMusic2.isPlaying);
        // Waits until the CheckPoint5 object, held in slots 4 and 5, turns off before sending the
        // thief's ObjectCollap.
        RunUntil(() => !s.CheckPoints[5].activeSelf);
        s.Theif.SendMessage("ObjectCollap");
        RunUntil(() => EngineHost.SceneLoads.Count > 0, 90);
        // Every stage from 0 to 8 was written in order, with none skipped or repeated.
        Assert.Equal(new[] { 0, 1, 2, 3, 4, 5, 6, 7, 8 }, Stages);
        Assert.Equal(Enumerable.Range(1, 9).Select(i => "Pass5-" + i), EngineHost.AnalyticsEvents);
        // With OldUnlockedLevel set to 4 at the start, the unlock rises to 5. Compare the death
        // test, where 6 leaves it at 0.
        Assert.Equal(8, NPBinding.CloudServices.GetDouble("Level5"));
        Assert.Equal(5, PlayerPrefs.GetInt("UnlockedLevel"));
        Assert.Equal(new[] { "9: 100%" }, Reported());
        Assert.Equal(new[] { 1 }, EngineHost.SceneLoads);
    }

    static Level5Scene Restore(int stage, string screen = "16:9")
    {
        // Clear runs before Build. ScreenSize is written after Build but before the first Step.
        EngineHost.Clear();
        var s = Level5Scene.Build(stage);
        PlayerPrefs.SetString("ScreenSize", screen);
        EngineHost.Step();
        return s;
    }

    [Fact]
    public void ASavedStagePlacesUriTheCameraAndItsCheckpoint()
    {
        // Stage 2 uses index 2 of the position arrays: 2×7=14 for Uri and 2×48=96 for the camera.
        var s = Restore(2);
        Assert.Equal(new Vector3(14, 1, 0), s.Rig.Uri.transform.position);
        Assert.Equal(new Vector3(96, 0, -10), s.Cam.transform.position);
        Assert.False(s.CheckPoints[2].activeSelf);
        // The stage's checkpoint turns on only when the fade-out finishes.
        s.Level.SendMessage("FinishFadeOut");
        Assert.True(s.CheckPoints[2].activeSelf);
        Assert.False(s.AM.BackgroundMusic2.isPlaying);

        // Stage 4 starts Uri at x 28. After the fade he walks past 29 within half a second.
        s = Restore(4);
        s.Level.SendMessage("FinishFadeOut");
        EngineHost.Run(0.5f);
        Assert.True(s.Rig.Uri.transform.position.x > 29);

        // Stage 6 on IphoneX puts the camera at 6×48=288 with y −2.5 and size 11, and background
        // music 2 plays instead of the first track.
        s = Restore(6, "IphoneX");
        Assert.Equal(new Vector3(288, -2.5f, -10), s.Cam.transform.position);
        Assert.Equal(11f, s.Rig.MainCamera.orthographicSize);
        Assert.False(s.CheckPoints[6].activeSelf);
        Assert.True(s.AM.BackgroundMusic2.isPlaying);
        Assert.False(s.AM.BackgroundMusic.isPlaying);

        // Stage 9 leaves every slot after the first active, and the puzzle tests restore to it.
        s = Restore(9);
        Assert.Equal(new Vector3(0, 1, 0), s.Rig.Uri.transform.position);
        Assert.True(s.CheckPoints.Skip(1).All(c => c.activeSelf));
    }

    [Fact]
    public void TheExitOnTheLockOpensItsDoorAndTheStandingThugHitsUriUntilTheSceneResets()
    {
        var s = Restore(9);
        var uri = s.Rig.Uri;
        (uri.transform.position, s.Cam.transform.position) = (new Vector3(726, 1, 0), new Vector3(700, 0, -10));
        // The checkpoint manager's Lock1 and Lock2 both refer to this one lock.
        s.CK.SendMessage("CheckPoint4");
        LevelRig.DragTo(s.Rig.Exit, s.Lock.transform.position);
        EngineHost.Step();
        Assert.True(s.Lock.Door.activeSelf);
        Assert.True(s.Lock.animator.GetBool("Open"));
        Assert.True(s.AM.SFX[1].isPlaying);

        // Walking on from 726, Uri reaches the standing thug's box at 730 within 1.5 s.
        uri.UnPauseMovement();
        EngineHost.Run(1.5f);
        Assert.True(uri.b_Die);
        Assert.True(s.Stand.animator.GetBool("Hit"));
        Assert.False(s.Stand.GetComponent<BoxCollider>().enabled);
        s.Rig.UI.ResetLevel();
        EngineHost.Run(2.5f);
        Assert.False(s.Lock.Door.activeSelf);
        Assert.False(s.Stand.animator.GetBool("Hit"));
        Assert.True(s.Stand.GetComponent<BoxCollider>().enabled);
        Assert.False(uri.b_Die);
        // The reset returns Uri to 726, where the test placed him, not to a stage position.
        Assert.Equal(726f, uri.transform.position.x);
    }

    [Fact]
    public void ThePatrolRunsAtUriOnceHeComesIntoItsSight()
    {
        // Uri at 712 is eight units from the patrol at 720. Its run speed of 100 carries it below
        // 719 toward him.
        var s = Restore(9);
        s.Rig.Uri.transform.position = new Vector3(712, 1, 0);
        s.EM.SendMessage("Scene3Event2");
        s.Rig.Uri.UnPauseMovement();
        EngineHost.Run(1.5f);
        Assert.True(s.Rig.Uri.b_Die);
        Assert.True(s.Patrol.animator.GetBool("Hit"));
        Assert.True(s.Patrol.transform.position.x < 719);
        Assert.True(s.AM.SFX[0].isPlaying);
    }

    /// <summary>
    /// Restores stage 9, moves the camera over the puzzle at x, and spawns Uri through the UI
    /// before one step.
    /// </summary>
    static Level5Scene Puzzle(float x)
    {
        var s = Restore(9);
        s.Cam.transform.position = new Vector3(x, 0, -10);
        s.Rig.UI.Spawn();
        EngineHost.Step();
        return s;
    }

    [Fact]
    public void MuteOnTheSlaveBringsTheThugToBeatHimAndTheBricksTripTheThug()
    {
        var s = Puzzle(740);
        // CheckPoint5 sets up the cell puzzle before mute is dropped on the slave.
        s.CK.SendMessage("CheckPoint5");
        LevelRig.DragTo(s.Rig.Mute, s.Slave.transform.position);
        EngineHost.Step();
        var slave = s.Slave.GetComponent<Animator>();
        Assert.True(slave.GetBool("Shouting"));
        Assert.True(s.AM.SFX[11].isPlaying);
        Assert.Contains("Confuse", EngineHost.Triggers(s.Thug.animator));
        // Rotate is the thug's clip event; after it the thug walks to the z 12 event triggers.
        s.Thug.SendMessage("Rotate");
        EngineHost.Run(2.5f);
        Assert.Equal(12f, s.Thug.transform.position.z);
        Assert.True(s.Thug.CellDoor.GetComponent<Animator>().GetBool("Open"));
        // The three clip events are sent in the order 3, 4, 2.
        foreach (var clipEvent in new[] { "AnimatorEvent3", "AnimatorEvent4", "AnimatorEvent2" })
            s.Thug.SendMessage(clipEvent);
        Assert.True(slave.GetBool("Beat"));
        Assert.False(s.AM.SFX[11].isPlaying);
        s.Slave.SendMessage("GetHitEnd");
        EngineHost.Run(4f);
        Assert.False(s.Bricks[1].GetComponent<Rigidbody>().isKinematic);
        Assert.True(s.Thug.animator.GetBool("Trip"));
        Assert.Contains("GetKey", EngineHost.Triggers(s.Theif.GetComponent<Animator>()));
        // This route reports no achievement; the bricks test below reports 8.
        Assert.Empty(Reported());
        s.Rig.UI.ResetLevel();
        // The beating flag clears straight after the reset; the other states need the 2.5 s run.
        Assert.False(slave.GetBool("Beat"));
        EngineHost.Run(2.5f);
        Assert.False(s.Thug.animator.GetBool("Trip"));
        Assert.Equal(750f, s.Thug.transform.position.x);
        Assert.False(s.ThugEvent4.activeSelf);
        Assert.True(s.Bricks[1].GetComponent<Rigidbody>().isKinematic);
    }

    [Fact]
    public void BricksDroppedByUriTripTheThugWithThePrisonerUnhurt()
    {
        var s = Puzzle(740);
        // Uri starts two units before the brick area at 736, so walking on triggers it.
        s.Rig.Uri.transform.position = new Vector3(734, 1, 0);
        s.Rig.Uri.UnPauseMovement();
        EngineHost.Run(1f);
        Assert.True(s.ThugEvent4.activeSelf);
        // Calling Event3 directly drops the bricks, and this route reports achievement 8.
        s.Thug.Event3();
        EngineHost.Run(1f);
        Assert.Equal(new[] { "8: 100%" }, Reported());
    }

    [Fact]
    public void PauseOnTheGateKeepsTheThugFromClosingItUntilThePauseIsLifted()
    {
        var s = Puzzle(770);
        s.EM.SendMessage("Scene7Event2");
        EngineHost.Run(2f);
        Assert.True(s.Gate.Gate.GetBool("Open"));
        // Pause dropped on the gate holds it open while the thug turns to the lever.
        LevelRig.DragTo(s.Rig.Pause, s.Gate.transform.position);
        s.GateThug.SendMessage("Rotate");
        EngineHost.Run(3f);
        Assert.True(s.GateThug.animator.GetBool("ConfuseLever"));
        Assert.False(s.Gate.Gate.GetBool("Close"));
        // Dragging pause away to x 760 lifts the hold, so the thug closes the gate.
        LevelRig.DragTo(s.Rig.Pause, new Vector3(760, 0, 0));
        EngineHost.Run(2f);
        Assert.True(s.Gate.Gate.GetBool("Close"));
        Assert.False(s.GateThug.animator.GetBool("ConfuseLever"));
    }

    [Fact]
    public void TheWatchTowerSendsItsGuardsAndTheDrawBridgeComesDown()
    {
        var s = Restore(9);
        // Uri at 784 walks into Scene9Event2 at 786, which switches that trigger off.
        s.Rig.Uri.transform.position = new Vector3(784, 1, 0);
        s.CK.SendMessage("CheckPoint8");
        s.Rig.Uri.UnPauseMovement();
        EngineHost.Run(1f);
        Assert.False(s.EM.scene9event2.activeSelf);
        Assert.Contains("Start", EngineHost.Triggers(s.Tower.ThugAnimator));
        // ThugStartAI activates the guards and sends them toward Xposition 796.
        s.Tower.SendMessage("ThugStartAI");
        EngineHost.Run(1f);
        Assert.True(s.Guards.All(g => g.gameObject.activeSelf && g.transform.position.x >= 796));
        Assert.Contains("Pull", EngineHost.Triggers(s.Guards[0].animator));
        Assert.True(s.Bridge.DrawBridgeAnimator.GetBool("Open"));
        EngineHost.Run(7f);
        Assert.True(s.AM.SFX[10].isPlaying);
        Assert.True(s.Rig.Uri.b_Die);
        s.Rig.UI.ResetLevel();
        EngineHost.Run(2.5f);
        Assert.False(s.Bridge.DrawBridgeAnimator.GetBool("Open"));
        Assert.DoesNotContain(s.Guards, g => g.animator.GetBool("Hit"));
        Assert.Equal(790f, s.Guards[0].transform.position.x);
        Assert.True(s.EM.scene9event2.activeSelf);
    }

    [Fact]
    public void TheThiefsSceneShowsTheGuardThenWalksUriToTheGate()
    {
        var s = Restore(9);
        var uri = s.Rig.Uri;
        // Placed at −40, so the later wait for x above −39 detects the walk toward the gate.
        uri.transform.position = new Vector3(-40, 1, 0);
        s.EM.SendMessage("Scene6Event2");
        Assert.Contains("Start", EngineHost.Triggers(s.Theif.GetComponent<Animator>()));
        EngineHost.Run(5f);
        // The scene zooms in to about 3 during the first five seconds, then out to about 13.45
        // after the thief points.
        Assert.InRange(s.Rig.MainCamera.orthographicSize, 3f, 3.2f);
        s.Theif.SendMessage("PointToGuard");
        RunUntil(() => uri.transform.position.x > -39);
        Assert.False(s.Bricks[0].GetComponent<Rigidbody>().isKinematic);
        Assert.InRange(s.Rig.MainCamera.orthographicSize, 13.445f, 13.45f);
        EngineHost.Run(3.5f);
        s.Theif.SendMessage("OpenDoor");
        Assert.True(s.Theif.CellDoor.GetBool("Open"));
        // The 5 s limit bounds the walk into the cell at z 24, which ends at x 285.5 with size 7.
        RunUntil(() => uri.transform.position.z == 24, 5);
        Assert.Equal(285.5f, uri.transform.position.x);
        Assert.Equal(7f, s.Rig.MainCamera.orthographicSize);
        EngineHost.Run(0.6f);
        Assert.Contains("OpenGate", EngineHost.Triggers(s.Theif.GetComponent<Animator>()));
        s.Model.SendMessage("GetPush");
        EngineHost.Run(6.5f);
        // Compared to three decimal places, since the push moves Uri to 290 by interpolation.
        Assert.Equal(290f, uri.transform.position.x, 3);
        Assert.Contains("LV5Cinematic4", EngineHost.Triggers(s.Rig.UriAnimator));
        s.Model.SendMessage("EndPush");
        EngineHost.Run(0.5f);
        Assert.True(uri.transform.position.x > 291);
    }

    [Fact]
    public void TheGuardByTheGateStartsAfterItsCueAndRunsDownUri()
    {
        var s = Restore(9);
        var thug = s.EM.Thug5_7;
        // The only enemy at 940 is six units ahead of Uri at 934.
        s.Rig.Uri.transform.position = new Vector3(934, 1, 0);
        s.EM.SendMessage("Scene7Event3");
        EngineHost.Run(0.7f);
        Assert.True(s.AM.SFX[6].isPlaying);
        Assert.Contains("Confuse", EngineHost.Triggers(thug.animator));
        thug.SendMessage("Rotate");
        EngineHost.Run(1.5f);
        Assert.True(s.Rig.Uri.b_Die);
        Assert.True(thug.animator.GetBool("Hit"));
    }

    [Fact]
    public void TheCinematicControllerOpensOnTheFilterAndArmsTheFirstCheckpoint()
    {
        var s = Level5Scene.Build(9);
        // The controller is created after Build, so it is not in made and Wire never saw it; its
        // fields are set here.
        var c = new GameObject("Cinematic").AddComponent<Level5_CinematicController>();
        (c.UICont, c.Camera, c.Title, c.UriAnimator, c.ExitRenderer, c.CheckPoint1, c.B_Cinematic1) =
            (s.Rig.UI, s.Cam, s.Level.Title, s.Rig.UriAnimator, s.Level.ExitRenderer, s.CheckPoints[0], true);
        EngineHost.Step();
        Assert.True(s.Rig.UriAnimator.GetBool("Level5Cinematic"));
        EngineHost.Run(2.1f);
        Assert.False(s.Rig.UriAnimator.GetBool("Level5Cinematic"));
        EngineHost.Run(2f);
        Assert.True(s.CheckPoints[0].activeSelf);
    }

    [Fact]
    public void AfterADeathTheEndReportsNo9AndKeepsAHigherUnlock()
    {
        var s = Restore(9);
        // 6 is above the 5 this chapter would unlock.
        PlayerPrefs.SetInt("OldUnlockedLevel", 6);
        s.CK.SendMessage("CheckPoint1");
        s.Rig.Uri.Die(0);
        s.EM.SendMessage("Scene9Event1");
        EngineHost.Run(8.5f);
        Assert.Empty(Reported());
        // Reads 0, the GetInt default, so the higher unlock is not lowered to 5.
        Assert.Equal(0, PlayerPrefs.GetInt("UnlockedLevel"));
        Assert.Equal(new[] { 1 }, EngineHost.SceneLoads);
    }

    [Fact]
    public void QuittingFromTheExitDialogLoadsTheBookWithoutUnlocking()
    {
        var s = Restore(9);
        // The exit dialog's Y button gets the checkpoint manager here, because Wire only fills
        // scripts in made.
        s.Rig.Exit.Y.GetComponent<UIButton>().Ck5 = s.CK;
        Tap(s.Rig.Exit.gameObject);
        Tap(s.Rig.Exit.Y);
        EngineHost.Run(2.5f);
        Assert.Equal(new[] { 1 }, EngineHost.SceneLoads);
        Assert.Equal(0, PlayerPrefs.GetInt("UnlockedLevel"));
    }

    [Fact]
    public void OnIphoneXTheEpicZoomBackEndsAndLeavesTheCameraToLaterMoves()
    {
        var s = Restore(9, "IphoneX");
        s.Cam.EpicSceneZoomOut();
        EngineHost.Run(10f);
        s.Cam.EpicSceneZoomBack();
        EngineHost.Run(10f);
        // After zooming out and back, the size returns to about the 11 set for IphoneX.
        Assert.InRange(s.Rig.MainCamera.orthographicSize, 11f, 11.01f);
        s.Cam.PushUri();
        EngineHost.Step();
        // Local to CameraHolder, so PushUri sets an offset from the holder rather than a world
        // position.
        Assert.Equal(new Vector3(-8, -6, 0), s.Rig.MainCamera.transform.localPosition);
    }

    [Fact]
    public void TheCatHiddenPastItsWalkComesBackAtItsStartOnReset()
    {
        var s = Restore(0);
        // The opening walk hides the cat within 8 s.
        RunUntil(() => !s.Cat.gameObject.activeSelf, 8);
        s.Cat.Reset();
        EngineHost.Step();
        Assert.True(s.Cat.gameObject.activeSelf);
        // Above −81 means near its start at −80, not where it was hidden.
        Assert.True(s.Cat.transform.position.x > -81, "cat at " + s.Cat.transform.position);
    }

    [Fact]
    public void TheCageSwingsAndTheDoorOpensAfterItsRandomWait()
    {
        // Standalone objects outside Level5Scene; only the cage and door scripts run.
        var cage = new GameObject("Cage").AddComponent<Level5_Cage>();
        cage.transform.eulerAngles = new Vector3(270, 300, 0);
        var door = new GameObject("Door").AddComponent<Level5_RandomStartAnimation>();
        door.animator = door.gameObject.AddComponent<Animator>();
        var turns = new List<float>();
        // 600 frames, with the y angle sampled before each step.
        for (int i = 0; i < 600; i++, EngineHost.Step()) turns.Add(cage.transform.eulerAngles.y);
        // Starting at 270, the cage swings up to about 320 and back.
        Assert.InRange(turns.Max(), 319.5f, 320.5f);
        Assert.InRange(turns.Min(), 269.5f, 270.5f);
        Assert.True(door.animator.GetBool("Open"));
    }
}
