/*
 * Builds the chapter 8 scene from boxes, triggers and sprites, and runs it through xUnit tests on
 * the engine host. Level8Scene.Build starts from a LevelRig, lays out floors and triggers at the
 * level's coordinates, and attaches each Level8 script. It hands every script the objects it
 * reads, then lets LevelRig.Fill supply placeholder objects for whatever is still unset. Most
 * tests seed PlayerPrefs "Level8" with a saved stage before Build. Each test then steps or runs
 * the engine and drives the scene with SendMessage calls, button drags and ResetLevel. It asserts
 * positions, animator flags, audio, saved stages, analytics events and scene loads.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The Level8 scene (build index 8). Saved stage n puts Uri at X[n] (row y 1; stage 6 on the upper
/// row, y 37; stage 12 in the tree) inside checkpoint n, named CheckPoint(n+1) up to stage 3 and
/// CheckPoint(n) from stage 5 (stage 4 has none). Scene 1: the escalator shaft at x 0, the switch
/// over x 4..28, the gate at 31; scene 2: the roots at 54 and 66; the infinity doors land Uri on a
/// lower floor; scene 4: the third root at 148; scene 5: the branch at 242, the plant's launcher at
/// 256, the elevator at 264/268 up to the upper row, where the music platform waits at 256 under
/// the three mummy birds; scene 11: the music bird's platform at 452; the tree floor at y 97.
/// </summary>
public class Level8Scene
{
    /// <summary>
    /// Indexed by saved stage 0..12, so stage n spawns at (X[n], Y(n)). For example, stage 3 gives
    /// (140, 1), stage 6 gives (262, 37) and stage 12 gives (166, 98.5).
    /// </summary>
    public static readonly float[] X = { 0, 44, 84, 140, 188, 236, 262, 300, 340, 380, 420, 460, 166 };
    /// <summary>
    /// Each row's Y sits 1 unit above the top of its floor: Ground's top is 0, Upper's is 36 and
    /// Tree's is 97.5.
    /// </summary>
    public static float Y(int n) => n == 6 ? 37 : n == 12 ? 98.5f : 1;
    public LevelRig Rig;
    public Level8_LevelController Controller;
    public Level8_EventManager Events;
    public Level8_CheckPointManager Checkpoints;
    public Level8_CameraAnimation Cam;
    public Level8_AudioManager Audio;
    public Level8_UriAnimation Model;
    public Level8_DoorSwitch Switch;
    public Level8_Root1 Root1;
    public Level8_Root2 Root2;
    public Level8_Root3 Root3;
    public Level8_InfinityLevel Infinity;
    public Level8_Branch1 Branch;
    public Level8_Branch1_Animation BranchClip;
    public Level8_GrowingPlant Plant;
    public Level8_GrappingPlanAnimation Launcher;
    /// <summary>
    /// Three birds, one per step of the ride; Build fills every slot, and the tests index them
    /// 0..2.
    /// </summary>
    public Level8_MummyBird[] Birds = new Level8_MummyBird[3];
    public Level8_MusicPlatform MusicPlatform;
    public Level8_MummyBird2 MusicBird;
    public Level8_UriAnimationWithBird WithBird;
    public Level8_MummyBird3 Singer;
    public Level8_Lotus Lotus;
    public Level8_Symbol Symbol;
    public Level8_LotusGirl Girl;
    public Level8_LotusEntrance Entrance;
    public GameObject Escalator;
    /// <summary>
    /// One entry per stage 0..11. Index 4 is a bare object with no collider or CheckPoint, so array
    /// indexes still equal stage numbers.
    /// </summary>
    public GameObject[] Points = new GameObject[12];

    /// <summary>
    /// Order matters: Uri, the cameras and the managers must exist before the scripts that
    /// reference them are wired. Fill runs last, so only fields left unwired get placeholders.
    /// </summary>
    public static Level8Scene Build()
    {
        var s = new Level8Scene();
        var rig = s.Rig = LevelRig.Build<Level8_UriAnimation>();
        var m = s.Model = (Level8_UriAnimation)rig.UriModel;
        GameObject uri = rig.Uri.gameObject;
        // Uri starts at y 13.7, 1 unit above the escalator step's top at 12.7, rather than at the
        // rig's (0, 1, 0).
        uri.transform.position = new Vector3(0, 13.7f, 0);
        rig.UI.gameObject.AddComponent<Camera>(); // the UIController sits on the UI camera
        // Floors are 1 unit thick, so a floor centred at y has its top at y + 0.5. Ground spans x
        // 1.5..498.5 with its top at 0.
        Floor("Ground", 250, -0.5f, 497);
        // Spans x 65..125, with its top at -11.5.
        Floor("Lower", 95, -12, 60);
        // Spans x 200..266.5, with its top at 36, the row that stage 6 and the elevator's end
        // position use.
        Floor("Upper", 233.25f, 35.5f, 66.5f);
        // Spans x 150..210, with its top at 97.5; TreeWall stands at its x 200 end.
        Floor("Tree", 180, 97, 60);
        LevelRig.Box("TreeWall", null, new Vector3(200, 100, 0), new Vector3(1, 4, 40), "Wall");

        var cam = new GameObject("Camera");
        cam.transform.position = new Vector3(0, 0, -10);
        // The main camera is parented under this rig object, so Level8_CameraAnimation and the
        // level controller move it through the parent at z -10.
        rig.MainCamera.transform.parent = cam.transform;
        var ca = s.Cam = cam.AddComponent<Level8_CameraAnimation>();
        var am = s.Audio = new GameObject("AudioManager").AddComponent<Level8_AudioManager>();
        am.Mute = rig.Mute;
        // The chapter's managers go onto the rig's tagged manager objects rather than onto new
        // objects.
        var cp = s.Checkpoints = rig.CheckpointManager.AddComponent<Level8_CheckPointManager>();
        var em = s.Events = rig.EventManager.AddComponent<Level8_EventManager>();
        em.CS = rig.EventManager.AddComponent<CloundSave>();
        (ca.MainCamera, ca.UICont, ca.PlayerAnimator, ca.CK) = (rig.MainCamera, rig.UI, rig.UriAnimator, cp);
        (em.Player, em.PlayerAnimator, em.UICont, em.Camera, em.CameraAnimation, em.level8camera, em.AM, em.UICamera, em.Achivement) =
            (uri, rig.UriAnimator, rig.UI, ca, ca, ca, am, rig.UICamera, rig.Achievement);
        (cp.UICont, cp.Player, cp.Step, cp.CameraAnimation) = (rig.UI, rig.Uri, Enumerable.Repeat(4, 11).ToArray(), ca);
        // The name index shifts at stage 4. For example, n 0 gives "CheckPoint1", n 3 gives
        // "CheckPoint4" and n 5 gives "CheckPoint5". Each trigger is centred 1 above its stage's
        // Y, and stage 6's is 14 wide instead of 1.
        for (int n = 0; n < 12; n++)
            if (n == 4) s.Points[n] = new GameObject("Stage4");
            else (s.Points[n] = Trigger("CheckPoint" + (n < 4 ? n + 1 : n), X[n], Y(n) + 1, n == 6 ? 14 : 1)).AddComponent<CheckPoint>();
        // Checkpoints 0 and 6 start inactive. The tests expect a saved stage's checkpoint to be
        // off at first, on after the fade, and off again one step later.
        s.Points[0].SetActive(false);
        s.Points[6].SetActive(false);

        var lc = s.Controller = new GameObject("LevelController").AddComponent<Level8_LevelController>();
        (lc.UICont, lc.Uri, lc.UriAnimator, lc.Camera, lc.Maincamera, lc.UIcamera, lc.CK, lc._level, lc.CameraAnimation, lc.AM) =
            (rig.UI, uri, rig.UriAnimator, cam, rig.MainCamera, rig.UICamera, cp, 6, ca, am);
        lc.CheckPoint = s.Points;
        // Example: stage 1 gives a player position of (44, 1, 0) and a camera position of (44, 0,
        // -10). The camera sits 1 below the spawn and at the camera rig's z.
        lc.PlayerPosition = X.Select((x, n) => new Vector3(x, Y(n), 0)).ToArray();
        // Both arrays come from X and Y, so they have 13 entries, one per stage including 12.
        lc.CameraPosition = X.Select((x, n) => new Vector3(x, Y(n) - 1, -10)).ToArray();
        var title = new GameObject("ChapterTitle").AddComponent<ChapterTitle>();
        (title.LevelController, lc.Title) = (lc, title);
        var shaft = new GameObject("Shaft");
        shaft.transform.position = new Vector3(0, 12.7f, 0);
        lc.Escalator = s.Escalator = LevelRig.Child("Escalator", shaft, Vector3.zero);
        // Box takes a world position. The step's world y 12.2 under Escalator, at local zero of
        // Shaft's (0, 12.7, 0), gives local y -0.5, so its top lies at 12.7.
        LevelRig.Box("Step", s.Escalator, new Vector3(0, 12.2f, 0), new Vector3(3, 1, 40));
        var le = s.Entrance = lc.LotusEntrance = em.LotusEntrance = new GameObject("LotusEntrance").AddComponent<Level8_LotusEntrance>();
        // Eight start positions at x 200, 240 … 480. A saved stage s ≥ 5 uses index s − 5, so
        // stage 5 maps to (200, 10, 0) and stage 11 to (440, 10, 0).
        le.StartPosition = Enumerable.Range(0, 8).Select(i => new Vector3(200 + 40 * i, 10, 0)).ToArray();

        // One switch object is shared by the scene, the checkpoint manager and the event manager.
        // The trigger spans x 4..28.
        var sw = s.Switch = cp.DoorSwitch = em.doorswtich = Trigger("Switch", 16, 2, 24).AddComponent<Level8_DoorSwitch>();
        (sw.Camera, sw.AM) = (ca, am);
        var gate = new GameObject("Gate");
        gate.transform.position = new Vector3(31, 3, 0);
        // TopGate is a solid wall 1 wide and 6 tall, spanning y 0..6 at x 31. BtmGate is only a
        // small trigger at the same point.
        sw.TopGate = LevelRig.Box("TopGate", gate, new Vector3(31, 3, 0), new Vector3(1, 6, 40), "Wall");
        sw.BtmGate = LevelRig.Box("BtmGate", gate, new Vector3(31, 3, 0), new Vector3(1, 1, 1), "Untagged", 0, true);
        // DoorGate is a trigger 3 wide (x 29.5..32.5) parented to TopGate, so it moves with the
        // top gate.
        var dg = LevelRig.Box("DoorGate", sw.TopGate, new Vector3(31, 3, 0), new Vector3(3, 6, 40), "Untagged", 0, true).AddComponent<Level8_DoorGate>();
        (dg.UICont, dg.Switch, dg.Top, dg.Btm) = (rig.UI, sw, sw.TopGate.GetComponent<BoxCollider>(), sw.BtmGate.GetComponent<BoxCollider>());
        EventAt("Scene1_Event1", 38);
        EventAt("Scene2_Event1", 76);
        var r1 = s.Root1 = cp.Root1 = Trigger("Root1", 54, 2, 8).AddComponent<Level8_Root1>();
        var r2 = s.Root2 = cp.Root2 = Trigger("Root2", 66, 2, 8).AddComponent<Level8_Root2>();
        var r3 = s.Root3 = cp.Root3 = Trigger("Root3", 148, 2, 8).AddComponent<Level8_Root3>();
        (r1.Uri, r1.AM, r2.Uri, r2.AM, r3.Uri, r3.AM) = (rig.Uri, am, rig.Uri, am, rig.Uri, am);
        (r3.RootWall = LevelRig.Box("RootWall", null, new Vector3(156, 2, 0), new Vector3(1, 4, 40), "Wall").GetComponent<BoxCollider>()).enabled = false;
        // Centred at x -500, outside the Ground floor's span.
        var book = cp.BookCharge_Scene4 = Trigger("Book", -500).AddComponent<BookCharge>();
        var inf = s.Infinity = em.InfinityLevel = cp.Infinitylevel = new GameObject("Infinity").AddComponent<Level8_InfinityLevel>();
        (inf.Uri, inf.EM, inf.AM) = (uri, em, am);

        var br = s.Branch = Trigger("Branch", 242, 2, 2).AddComponent<Level8_Branch1>();
        var clip = s.BranchClip = cp.Branch1 = new GameObject("BranchClip").AddComponent<Level8_Branch1_Animation>();
        var plant = s.Plant = cp.GrowingPlant = new GameObject("Plant").AddComponent<Level8_GrowingPlant>();
        // The box is 0.2 × 0.2, and the scale of 3 × 3 makes its world footprint 0.6 × 0.6. A z
        // scale of 5 turns depth 8 into 40, matching the other boxes.
        var launcher = LevelRig.Box("Launcher", null, new Vector3(256, 2.5f, 0), new Vector3(0.2f, 0.2f, 8), "Untagged", 0, true);
        launcher.transform.localScale = new Vector3(3, 3, 5);
        s.Launcher = launcher.AddComponent<Level8_GrappingPlanAnimation>();
        (clip.GrowingPlant, clip.AM, plant.Collider, s.Launcher.Uri) = (plant, am, launcher, rig.Uri);
        var open = Trigger("ElevatorOpen", 264).AddComponent<Level8_ElavatorOpen>();
        (open.Uri, open.UICont, open.Scene) = (rig.Uri, rig.UI, 6);
        // Lift sits level with Ground (top at 0). The elevator platform takes it from this
        // recorded start up to y 35.5, Upper's centre line.
        var lift = LevelRig.Box("Lift", null, new Vector3(268, -0.5f, 0), new Vector3(3, 1, 40));
        var ep = Trigger("ElevatorPlatform", 268).AddComponent<Level8_ElavatorPlatform>();
        (ep.Uri, ep.Platform, ep.CameraAnimation, ep.CheckPoint, ep.Type, ep.EndPosition, ep.InitialPosition) =
            (uri, lift, ca, s.Points[6], 1, new Vector3(268, 35.5f, 0), lift.transform.position);

        // The ride's deck top is at y 36, level with Upper's top, under the three birds at y 44.
        var mp = s.MusicPlatform = cp.MusicPlatform = Ride(rig, 256, 36);
        var mpo = mp.gameObject;
        // Starts inactive; the saved-stage tests expect it active only for stage 6.
        mpo.SetActive(false);
        lc.MusicPlatform = open.MusicPlatform = mpo;
        for (int i = 0; i < 3; i++)
        {
            // Bird i stands at x 256 − 6i and is given ride target 250 − 6i and turn i + 1. For
            // example, bird 0 maps to (256, target 250, turn 1) and bird 2 to (244, target 238,
            // turn 3). The snap offset is (-6 − 6i, 8, 1).
            var b = s.Birds[i] = LevelRig.Box("MummyBird" + i, null, new Vector3(256 - 6 * i, 44, 0), new Vector3(3, 3, 40), "Untagged", 0, true).AddComponent<Level8_MummyBird>();
            (b.Mute, b.MusicPlatform, b.MusicPlatformPosition, b.CurrentBird, b.AM, b.SnapPositionIphone) = (rig.Mute, mp, 250 - 6 * i, i + 1, am, new Vector3(-6 - 6 * i, 8, 1));
        }
        (cp.Mummybird1, cp.Mummybird2, cp.Mummybird3) = (s.Birds[0], s.Birds[1], s.Birds[2]);
        var mb = s.MusicBird = cp.MummyBird_Scene11 = Trigger("MusicBird", 450, 8, 3).AddComponent<Level8_MummyBird2>();
        (mb.Mute, mb.MusicPlatform, mb.MusicPlatformPosition, mb.AM, mb.SnapPositionIphone) = (rig.Mute, cp.MusicPlatform_Scene11 = Ride(rig, 452, 0), 440, am, new Vector3(-10, 8, 1));

        // UriWithBird is a child of Uri at his origin and starts inactive. The event manager, the
        // checkpoint manager and Level8_UriAnimationWithBird all share it with the model, which
        // they can swap in and out.
        var carry = LevelRig.Child("UriWithBird", uri, Vector3.zero);
        var wb = s.WithBird = carry.AddComponent<Level8_UriAnimationWithBird>();
        em.AnimatorUriWithBird = carry.AddComponent<Animator>();
        carry.SetActive(false);
        var baby = new GameObject("BirdWithBaby");
        var sing = s.Singer = LevelRig.Child("Singer", baby, Vector3.zero).AddComponent<Level8_MummyBird3>();
        // BirdWithBaby is inactive with the singer bird as its child, so the singer is hidden
        // until the root is turned on.
        baby.SetActive(false);
        (wb.Uri, wb.UriWithBird, wb.UriMovment, wb.BirdWithBaby) = (m.gameObject, carry, rig.Uri, baby);
        (em.Uri, em.UriWithBird, cp.Uri, cp.UriWithBird) = (m.gameObject, carry, m.gameObject, carry);
        (sing.UICont, sing.Uri, sing.AM) = (rig.UI, rig.Uri, am);
        // One Event4 object is shared by the event manager and the singer. The main test expects
        // it active after Scene11_Event2 and inactive about 3 seconds after PutBirdEnd.
        em.Event4 = sing.Event4 = new GameObject("Event4");

        var lotus = s.Lotus = LevelRig.Sprite("TreeLotus", null, new Vector3(170, 100, 17)).AddComponent<Level8_Lotus>();
        var sym = s.Symbol = lotus.Symbol = new GameObject("Symbol").AddComponent<Level8_Symbol>();
        var girl = s.Girl = LevelRig.Sprite("LotusGirl", null, new Vector3(190, 99, 17)).AddComponent<Level8_LotusGirl>();
        var girlAnimator = girl.gameObject.AddComponent<Animator>();
        var sky = LevelRig.Sprite("Sky", null, Vector3.zero).GetComponent<SpriteRenderer>();
        var black = LevelRig.Sprite("Black", null, Vector3.zero);
        // Black starts fully transparent, and it is shared as the fade filter of both the model
        // and the camera animation.
        black.GetComponent<SpriteRenderer>().color = new Color(0, 0, 0, 0);
        (lotus.Camera, lotus.UriAnimator, lotus.UICont, lotus.YellowSky, lotus.Sky, lc.Sky, m.Sky) = (ca, rig.UriAnimator, rig.UI, new Sprite(), sky, sky, sky);
        (girl.Lotus, girl.Uri, m.LotusTree, m.TreeSceneLotus, lc.TreeSceneLotus) = (lotus.gameObject, uri, lotus, lotus, lotus);
        (m.LotusGirl, ca.LostusGirl, em.LotusGirl, m.FadeFilter, ca.FadeFilter) = (girlAnimator, girlAnimator, girlAnimator, black, black);
        (m.Camera, m.MainCamera, m.Uri, m.CameraAnimation, m.AM) = (cam, rig.MainCamera, uri, ca, am);
        // Every Level8 script built above is listed here. Any public engine-object field still
        // null, such as the AudioManager's SFX sources, gets a placeholder.
        LevelRig.Fill(lc, title, ca, am, em, cp, sw, r1, r2, r3, book, inf, br, clip, plant, s.Launcher, open, ep, mp, mb, mb.MusicPlatform, s.Birds[0], s.Birds[1], s.Birds[2], wb, sing, lotus, sym, girl, m);
        return s;
    }

    /// <summary>A music platform at (x, y): the rig that the birds move, its deck, and the boarding trigger.</summary>
    static Level8_MusicPlatform Ride(LevelRig rig, float x, float y)
    {
        // The ride root carries both the deck and the trigger, so moving it moves both. Its
        // starting position is recorded as InitialPosiiton.
        var ride = new GameObject("MusicRig");
        ride.transform.position = new Vector3(x, y, 0);
        // The deck is centred 0.5 below y, so its top lies at y. The trigger is centred at y + 2,
        // covering y..y + 4 above the deck.
        var deck = LevelRig.Box("Platform", ride, new Vector3(x, y - 0.5f, 0), new Vector3(3, 1, 40));
        var mp = Trigger("MusicPlatform", x, y + 2).AddComponent<Level8_MusicPlatform>();
        // The trigger is made unparented at a world position and then reparented, and it keeps
        // that world position.
        mp.transform.parent = ride.transform;
        (mp.Platform, mp.Uri, mp.Dectetion, mp.UICont, mp.InitialPosiiton) = (deck, rig.Uri.gameObject, mp.GetComponent<BoxCollider>(), rig.UI, ride.transform.position);
        return mp;
    }

    /// <summary>
    /// Every floor is 1 unit tall and 40 deep, centred at (x, y).
    /// </summary>
    static void Floor(string name, float x, float y, float width) =>
        LevelRig.Box(name, null, new Vector3(x, y, 0), new Vector3(width, 1, 40));

    /// <summary>
    /// A trigger 4 units tall, 40 deep and width wide, on the Ground layer. With the default y of 2
    /// it covers y 0..4, standing on Ground.
    /// </summary>
    static GameObject Trigger(string name, float x, float y = 2, float width = 1) =>
        LevelRig.Box(name, null, new Vector3(x, y, 0), new Vector3(width, 4, 40), "Untagged", 0, true);

    /// <summary>
    /// A 1-wide trigger at y 0..4 carrying an Event component with Player set.
    /// </summary>
    static void EventAt(string name, float x) => Trigger(name, x).AddComponent<Event>().Player = true;
}

/// <summary>
/// Every test builds a fresh scene, so the saved stage in PlayerPrefs set before Build decides
/// where Uri and the camera start.
/// </summary>
public class Level8Tests : EngineTest
{
    [Fact]
    public void TheEscalatorSwitchRootsDoorsBirdAndLotusBringUriToTheCredits()
    {
        // Fresh save: Uri rides the escalator from stage 0.
        var s = Level8Scene.Build();
        var uri = s.Rig.Uri;
        var anim = s.Rig.UriAnimator;
        EngineHost.Step();
        Assert.Equal(8, PlayerPrefs.GetInt("Lastplaylevel"));
        // After one step Uri is parented to the escalator and the camera has zoomed to size 5 from
        // the rig's 13.45. The test waits until the escalator releases him at (0, 1, 0).
        Assert.Same(s.Escalator.transform, uri.transform.parent);
        Assert.Equal(5f, s.Rig.MainCamera.orthographicSize);
        RunUntil(() => uri.transform.parent == null, 15);
        EngineHost.Step();
        Assert.False(s.Points[0].activeSelf);
        Near(new Vector3(0, 1, 0), uri.transform.position);
        // The rig builds 3 faith bar pages, and the test expects 4 once stage 0 has begun.
        Assert.Equal(4, s.Rig.FaithBar.TotalPages);

        // Walking through the switch raises the top gate and zooms the camera back out past 13.44.
        // Stage 1 is then saved only once Uri is past the gate at x 31.
        RunUntil(() => s.Switch.TopGate.transform.localPosition.y > 0, 30);
        Assert.True(s.Rig.MainCamera.orthographicSize > 13.44f);
        RunUntil(() => PlayerPrefs.GetInt("Level8") == 1, 20);
        Assert.True(uri.transform.position.x > 31 && s.Switch.PassLevel);
        // The cloud save is expected to hold the same stage number as PlayerPrefs.
        Assert.Equal(1, NPBinding.CloudServices.GetDouble("Level8"));
        RunUntil(() => s.Audio.SFX[3].isPlaying, 20);
        Assert.False(anim.GetBool("Walking"));
        RunUntil(() => PlayerPrefs.GetInt("Level8") == 2, 20);
        RunUntil(() => s.Root2.Root2.GetBool("GoUp"));
        Assert.True(s.Root1.Root1.GetBool("GoDown"));
        RunUntil(() => !s.Points[2].activeSelf);

        // The door order the test drives as the correct one, with a one-second run after each. The
        // infinity-door test shows that starting with Scene3_Event2 sends Uri back instead.
        foreach (var door in new[] { "Scene3_Event3", "Scene3_Event5", "Scene3_Event2", "Scene3_Event5", "Scene3_Event4" })
        {
            s.Events.SendMessage(door);
            EngineHost.Run(1f);
        }
        Assert.True(s.Infinity.Bird3.GetComponent<Animator>().GetBool("Fly"));
        RunUntil(() => PlayerPrefs.GetInt("Level8") == 3);
        Near(new Vector3(75, 27, -40), s.Infinity.Bird3.transform.localPosition);
        // Each event sets the saved stage shown beside it. Event9 and Scene5_Event4 both expect
        // stage 4, and none of them expects stages 6 or 9, which the elevator and music platform
        // tests cover.
        foreach (var (e, stage) in new[] { ("Event9", 4), ("Scene5_Event4", 4), ("Scene5_Event2", 5), ("Scene6_Event1", 7), ("Scene7_Event1", 8), ("Scene9_Event1", 10), ("Scene10_Event2", 11) })
        {
            s.Events.SendMessage(e);
            Assert.Equal(stage, PlayerPrefs.GetInt("Level8"));
        }

        // Scene11_Event1 hides the plain model and starts PitBird on the carried-bird animator.
        // PutBirdEnd on UriAnimationWithBird swaps the model back in.
        s.Events.SendMessage("Scene11_Event1");
        Assert.False(s.Model.gameObject.activeSelf);
        Assert.True(s.Events.AnimatorUriWithBird.GetBool("PitBird"));
        s.Events.SendMessage("Scene11_Event2");
        Assert.Contains("6: 100%", Achieved());
        Assert.True(s.Events.Event4.activeSelf && s.Events.AnimatorUriWithBird.GetBool("PutBird"));
        s.WithBird.SendMessage("PutBirdEnd");
        Assert.True(s.Model.gameObject.activeSelf && !s.WithBird.gameObject.activeSelf);
        EngineHost.Run(3.1f);
        // About 3 seconds after PutBirdEnd the singer's platform is expected at local x -116,
        // within 2 decimal places.
        Assert.Equal(-116f, s.Singer.MusicPlatform.transform.localPosition.x, 2);
        Assert.False(s.Events.Event4.activeSelf);
        EngineHost.Run(1.1f);
        Assert.True(anim.GetBool("Walking"));
        s.Events.SendMessage("Scene11_Event3");
        Assert.Equal(12, NPBinding.CloudServices.GetDouble("Level8"));

        // ClimbEnd puts Uri at the stage-12 spawn (166, 98.5), with z 17 as set for the lotus
        // sprites.
        s.Model.SendMessage("ClimbEnd");
        EngineHost.Run(3.1f);
        Near(new Vector3(166, 98.5f, 17), uri.transform.position);
        EngineHost.Run(3f);
        Assert.True(s.Audio.Pre_Credit.isPlaying);
        // Only triggers starting with "LV8" are compared, in the order they fired.
        Assert.Equal(new[] { "LV8Cinematic9", "LV8Cinematic3", "LV8Cinematic4" }, EngineHost.Triggers(anim).Where(t => t.StartsWith("LV8")));
        s.Model.SendMessage("LotusMove");
        EngineHost.Run(2.1f);
        Assert.Same(s.Lotus.Parent.transform, s.Lotus.transform.parent);
        s.Model.SendMessage("Tree_1End");
        RunUntil(() => s.Controller.TreeSceneLotus.Camera.LostusGirl.GetBool("Saw"), 15);
        s.Girl.SendMessage("UriMoveIn");
        s.Girl.SendMessage("LotusFly");
        RunUntil(() => EngineHost.Triggers(anim).Contains("LV8Cinematic7"), 20);
        Assert.Equal(Vector3.zero, s.Symbol.Mute.transform.localScale);
        RunUntil(() => EngineHost.Triggers(anim).Contains("LV8Cinematic8"), 15);
        EngineHost.Run(6f);
        s.Model.SendMessage("LotusFlow");
        // The credits load build index 9 and record 7 as the unlocked level.
        RunUntil(() => EngineHost.SceneLoads.Count > 0, 40);
        Assert.Equal(7, PlayerPrefs.GetInt("UnlockedLevel"));
        Assert.Equal(new[] { 9 }, EngineHost.SceneLoads);
        // The expected analytics order puts 6 before 5 and has no 9.
        Assert.Equal(new[] { 1, 2, 3, 4, 6, 5, 7, 8, 10, 11, 12 }.Select(n => "Pass7-" + n), EngineHost.AnalyticsEvents);
    }

    [Fact]
    public void AGateShuttingOnUriSnapsClosedAndTheResetReopensTheSwitch()
    {
        var s = Level8Scene.Build();
        var uri = s.Rig.Uri.transform;
        var top = s.Switch.TopGate;
        EngineHost.Step();
        RunUntil(() => uri.parent == null, 15);
        EngineHost.Step();
        // x 20 lies inside the switch trigger (x 4..28) and x 28.8 at its edge. At x 29.2, the
        // CharacterController's default 0.5 radius reaches x 29.7, inside DoorGate's span of
        // 29.5..32.5.
        uri.position = new Vector3(20, 1, 0);
        EngineHost.Run(1f);
        uri.position = new Vector3(28.8f, 1, 0);
        EngineHost.Step();
        uri.position = new Vector3(29.2f, 1, 0);
        EngineHost.Run(0.2f);
        // The gate is expected to be down at local y 0 with its collider off. After about 2.5
        // seconds Uri is back at the start, the collider is on again, and the button is at local y
        // -11.7.
        Assert.Equal(0f, top.transform.localPosition.y, 2);
        Assert.False(top.GetComponent<BoxCollider>().enabled);
        EngineHost.Run(2.3f);
        Near(new Vector3(0, 1, 0), uri.position);
        Assert.True(top.GetComponent<BoxCollider>().enabled);
        Assert.Equal(-11.7f, s.Switch.Button.transform.localPosition.y, 2);
    }

    [Fact]
    public void AWrongInfinityDoorCallsTheFlownBirdsBackAndTheResetHomesThemAll()
    {
        // Stage 2: Uri starts at checkpoint 2 before the infinity doors.
        PlayerPrefs.SetInt("Level8", 2);
        var s = Level8Scene.Build();
        var inf = s.Infinity;
        EngineHost.Step();
        RunUntil(() => s.Points[2].activeSelf);
        EngineHost.Step();
        // A wrong first door leaves the level at 0 and no bird flying, and moves Uri to (70, -4.5,
        // 1).
        s.Events.SendMessage("Scene3_Event2");
        Assert.Equal(0, inf.CurrentLevel);
        Assert.False(inf.Bird1.GetComponent<Animator>().GetBool("Fly"));
        Near(new Vector3(70, -4.5f, 1), s.Rig.Uri.transform.position);
        s.Events.SendMessage("Scene3_Event3");
        s.Events.SendMessage("Scene3_Event2");
        EngineHost.Run(3.1f);
        Near(new Vector3(96, 25, -10), inf.Bird2.transform.localPosition);
        // After a correct door has sent bird 2 away, a wrong door brings it back to its perch. A
        // reset then homes bird 3 too and puts Uri back at stage 2's spawn.
        s.Events.SendMessage("Scene3_Event1");
        Assert.Equal(0, inf.CurrentLevel);
        Assert.True(inf.Event5_1.activeSelf);
        EngineHost.Run(2.1f);
        Near(new Vector3(108, 5.8f, 3), inf.Bird1.transform.localPosition);
        Near(new Vector3(106.5f, 6.3f, 2.7f), inf.Bird2.transform.localPosition);
        Assert.False(inf.Bird2.GetComponent<Animator>().GetBool("Fly"));
        s.Rig.UI.ResetLevel();
        EngineHost.Run(2.3f);
        Near(new Vector3(105, 5.8f, 3), inf.Bird3.transform.localPosition);
        Assert.False(inf.Event5_1.activeSelf);
        Near(s.Controller.PlayerPosition[2], s.Rig.Uri.transform.position);
    }

    [Fact]
    public void TheBranchWatersThePlantThatLaunchesUriOnToTheElevator()
    {
        // Stage 5 starts at X[5] = 236, short of the branch trigger at 242 (x 241..243).
        PlayerPrefs.SetInt("Level8", 5);
        var s = Level8Scene.Build();
        var uri = s.Rig.Uri.transform;
        RunUntil(() => s.Branch.animator.GetBool("GoDown"), 20);
        // These two messages would normally come from the branch clip's animation events, so the
        // test sends them in that order.
        s.BranchClip.SendMessage("MoveWaterDown");
        s.BranchClip.SendMessage("WaterFlow");
        Assert.False(s.BranchClip.WaterCollierA.activeSelf);
        RunUntil(() => EngineHost.Triggers(s.Rig.UriAnimator).Contains("Jumpping"));
        Assert.True(s.Plant.animator.GetBool("Growing") && !s.Branch.animator.GetBool("GoDown"));
        Assert.Contains("Jump", EngineHost.Triggers(s.Launcher.GrappingAnimator));
        // The model's Jumpping message is what launches Uri. Within 0.6 seconds he is expected
        // above y 5, and then on the upper row at y 37 with z 5.5.
        s.Model.SendMessage("Jumpping");
        EngineHost.Run(0.6f);
        Assert.True(uri.position.y > 5, "launched " + uri.position);
        RunUntil(() => PlayerPrefs.GetInt("Level8") == 6);
        Assert.Equal("Pass7-9", EngineHost.AnalyticsEvents.Last());
        Assert.True(s.MusicPlatform.gameObject.activeSelf);
        RunUntil(() => s.Points[6].activeSelf);
        Assert.Null(uri.parent);
        Assert.Equal(new Vector2(37, 5.5f), new Vector2(uri.position.y, uri.position.z));
        EngineHost.Step();
        // Checkpoint 6 turns on after the ride up and is expected off again one step later.
        Assert.False(s.Points[6].activeSelf);
    }

    [Fact]
    public void MuteOnEachMummyBirdInTurnSingsTheMusicPlatformAcross()
    {
        PlayerPrefs.SetInt("Level8", 6);
        var s = Level8Scene.Build();
        var uri = s.Rig.Uri.transform;
        var ride = s.MusicPlatform.Platform.transform.parent;
        RunUntil(() => uri.parent != null, 15);
        Assert.True(s.MusicPlatform.animator.GetBool("GetOn"));
        // Bird 2 is dropped on out of turn first. It sings, but the ride stays at 256.
        Drop(s.Rig.Mute, s.Birds[1]);
        Assert.True(s.Birds[1].animator.GetBool("StartSing") && s.Birds[1].RingEffect.isPlaying);
        EngineHost.Run(2.1f);
        Assert.Equal(256f, ride.position.x);
        for (int i = 0; i < 3; i++)
        {
            // Taking the birds in turn moves the ride to 250 − 6i. For example, i 2 lands it at
            // 238. Each new drop stops the previous singer: for i 0 that is the out-of-turn bird
            // 1.
            Drop(s.Rig.Mute, s.Birds[i]);
            Assert.False(s.Birds[i == 0 ? 1 : i - 1].animator.GetBool("StartSing"));
            EngineHost.Run(2.1f);
            Assert.Equal(250f - 6 * i, ride.position.x, 2);
        }
        Assert.Null(uri.parent);
        EngineHost.Run(1.1f);
        Assert.True(s.Rig.UriAnimator.GetBool("Walking"));
        // The reset returns the ride to 256 and re-enables its boarding trigger.
        s.Rig.UI.ResetLevel();
        EngineHost.Run(2.3f);
        Assert.Equal(256f, ride.position.x);
        Assert.True(s.MusicPlatform.Dectetion.enabled);
        Assert.False(s.Birds[2].animator.GetBool("StartSing"));
    }

    [Fact]
    public void TheMusicBirdRidesUriOverAndARetryPutsTheCarriedBirdBack()
    {
        // Stage 11 spawns at x 460, to the right of the ride at 452 and the bird trigger at 450.
        PlayerPrefs.SetInt("Level8", 11);
        var s = Level8Scene.Build();
        var uri = s.Rig.Uri.transform;
        var ride = s.MusicBird.MusicPlatform.Platform.transform.parent;
        EngineHost.Step();
        RunUntil(() => uri.parent != null, 45);
        Drop(s.Rig.Mute, s.MusicBird);
        Assert.True(s.MusicBird.animator.GetBool("StartSing"));
        // About 4 seconds of singing carries the ride from 452 to its 440 target and sets Uri
        // down.
        EngineHost.Run(4.1f);
        Assert.Equal(440f, ride.position.x, 2);
        Assert.Null(uri.parent);
        s.Events.SendMessage("Scene11_Event1");
        Assert.False(s.Model.gameObject.activeSelf);
        // The retry swaps the plain model back in and fires a "Reset" trigger on the carried-bird
        // animator. It also returns the ride to 452 and Uri to the stage-11 spawn.
        s.Rig.UI.ResetLevel();
        EngineHost.Run(2.6f);
        Assert.True(s.Model.gameObject.activeSelf);
        Assert.False(s.WithBird.gameObject.activeSelf || s.MusicBird.animator.GetBool("StartSing"));
        Assert.Contains("Reset", EngineHost.Triggers(s.Events.AnimatorUriWithBird));
        Assert.Equal(452f, ride.position.x);
        Near(s.Controller.PlayerPosition[11], uri.position);
    }

    [Fact]
    public void TheThirdRootWallsTheWayWhileUpAndARetryLowersIt()
    {
        // Stage 3 spawns at x 140, left of the third root at 148.
        PlayerPrefs.SetInt("Level8", 3);
        var s = Level8Scene.Build();
        RunUntil(() => s.Root3.RootWall.enabled, 20);
        // Once RootWall is enabled, the test expects GoUp off and Uri not walking.
        Assert.False(s.Root3.animator.GetBool("GoUp") || s.Rig.UriAnimator.GetBool("Walking"));
        s.Rig.UI.ResetLevel();
        EngineHost.Run(2.3f);
        Assert.False(s.Root3.RootWall.enabled);
        // After the retry the root's GoUp is on, the wall is off and the book trigger is active.
        Assert.True(s.Root3.animator.GetBool("GoUp") && s.Checkpoints.BookCharge_Scene4.gameObject.activeSelf);
        Near(s.Controller.PlayerPosition[3], s.Rig.Uri.transform.position);
    }

    /// <summary>
    /// Stages 4 and 12 have their own tests below, and stage 0 is the escalator start in the first
    /// test.
    /// </summary>
    [Theory]
    [InlineData(1)]
    [InlineData(2)]
    [InlineData(3)]
    [InlineData(5)]
    [InlineData(6)]
    [InlineData(7)]
    [InlineData(8)]
    [InlineData(9)]
    [InlineData(10)]
    [InlineData(11)]
    public void ASavedStagePlacesUriAndTheCameraAndArmsItsCheckpointAfterTheFade(int stage)
    {
        PlayerPrefs.SetInt("Level8", stage);
        var s = Level8Scene.Build();
        var uri = s.Rig.Uri;
        EngineHost.Step();
        Near(s.Controller.CameraPosition[stage], s.Controller.Camera.transform.localPosition);
        Near(s.Controller.PlayerPosition[stage], uri.transform.localPosition);
        // Expected direction: -1 for stages 6, 7, 9, 10 and 11, and 1 for 1, 2, 3, 5 and 8.
        Assert.Equal(stage >= 6 && stage != 8 ? -1 : 1, uri.Direction);
        Assert.Equal(stage == 6, s.MusicPlatform.gameObject.activeSelf);
        // SFX[4] is the fifth of the 16 placeholder sources that Fill gives the audio manager.
        Assert.Equal(stage == 7 || stage == 10, s.Audio.SFX[4].isPlaying);
        if (stage >= 5)
            Assert.Equal(s.Entrance.StartPosition[stage - 5], s.Entrance.transform.localPosition);
        Assert.True(s.Audio.BackgroundMusic.isPlaying);
        Assert.False(s.Points[stage].activeSelf);
        RunUntil(() => s.Points[stage].activeSelf);
        EngineHost.Step();
        Assert.False(s.Points[stage].activeSelf);
    }

    [Fact]
    public void StageFourStartsTheSteamAndTheCinematicBarsAndUriWalksAfterTheFade()
    {
        PlayerPrefs.SetInt("Level8", 4);
        var s = Level8Scene.Build();
        EngineHost.Run(1.1f);
        Assert.True(s.Audio.SFX[4].isPlaying);
        // The top cinematic bar is expected at local y 13. Uri stays still until the fade ends,
        // and the faith bar then reads 3 pages.
        Assert.Equal(13f, s.Cam.TopBar.transform.localPosition.y, 2);
        Near(s.Controller.PlayerPosition[4], s.Rig.Uri.transform.localPosition);
        Assert.False(s.Rig.UriAnimator.GetBool("Walking"));
        RunUntil(() => s.Rig.UriAnimator.GetBool("Walking"));
        Assert.Equal(3, s.Rig.FaithBar.TotalPages);
    }

    [Fact]
    public void StageTwelveReopensTheTreeSceneAndPlaysThePreCreditAfterTheFade()
    {
        PlayerPrefs.SetInt("Level8", 12);
        var s = Level8Scene.Build();
        EngineHost.Step();
        // 111/255 is checked within 3 decimal places against the sky's red channel.
        Assert.Equal(111 / 255f, s.Controller.Sky.color.r, 3);
        Assert.Equal(5f, s.Rig.MainCamera.orthographicSize);
        // The main camera's local offset (-30, -9, 0) is relative to the camera rig, which sits at
        // CameraPosition[12].
        Near(new Vector3(-30, -9, 0), s.Rig.MainCamera.transform.localPosition);
        Near(s.Controller.CameraPosition[12], s.Controller.Camera.transform.localPosition);
        Assert.True(s.Rig.UriAnimator.GetBool("Level8Cinematic"));
        Assert.Equal(new[] { "LV8Cinematic3" }, EngineHost.Triggers(s.Rig.UriAnimator));
        RunUntil(() => s.Audio.Pre_Credit.isPlaying);
        Assert.Equal("LV8Cinematic4", EngineHost.Triggers(s.Rig.UriAnimator).Last());
        Assert.True(s.Lotus.transform.localPosition.y > 100);
    }

    [Fact]
    public void TheLotusBurstsOnlyWhenAllFourButtonsHaveReachedIt()
    {
        var s = Level8Scene.Build();
        // The lotus gets a BoxCollider so it can overlap the button colliders it is moved onto.
        s.Lotus.gameObject.AddComponent<BoxCollider>();
        EngineHost.Step();
        // The four buttons the lotus visits in turn. Each visit should play the firework, and only
        // after the last one should the explosion play. FaithBar is not among them.
        foreach (UIBaseClass b in new UIBaseClass[] { s.Rig.Mute, s.Rig.Pause, s.Rig.Exit, s.Rig.Reset })
        {
            Assert.False(s.Lotus.Explosion.isPlaying);
            s.Lotus.transform.position = b.transform.position;
            EngineHost.Step();
            Assert.True(s.Lotus.FireWork.isPlaying);
        }
        Assert.True(s.Lotus.Explosion.isPlaying);
        Assert.Contains("LV8Cinematic7", EngineHost.Triggers(s.Rig.UriAnimator));
    }

    [Fact]
    public void TheCreditsKeepAHigherUnlock()
    {
        // With OldUnlockedLevel 7 and UnlockedLevel 8, the credits are expected to leave 8 in
        // place rather than write 7.
        PlayerPrefs.SetInt("OldUnlockedLevel", 7);
        PlayerPrefs.SetInt("UnlockedLevel", 8);
        var s = Level8Scene.Build();
        var credit = new GameObject("Credit").AddComponent<Credit_Lotus2>();
        (credit.UICont, credit.CK) = (s.Rig.UI, s.Checkpoints);
        EngineHost.Step();
        credit.LoadScene();
        EngineHost.Run(2.1f);
        Assert.Equal(8, PlayerPrefs.GetInt("UnlockedLevel"));
        Assert.Equal(new[] { 9 }, EngineHost.SceneLoads);
    }

    [Fact]
    public void ABirdOutOfTurnLeavesTheRunningStepToEnd()
    {
        PlayerPrefs.SetInt("Level8", 6);
        var s = Level8Scene.Build();
        var ride = s.MusicPlatform.Platform.transform.parent;
        RunUntil(() => s.Rig.Uri.transform.parent != null, 15);
        // Bird 1 starts the first step. Bird 3 is dropped one second in, and the ride still ends
        // that step at 250 with Move cleared.
        Drop(s.Rig.Mute, s.Birds[0]);
        EngineHost.Run(1f);
        Drop(s.Rig.Mute, s.Birds[2]);
        EngineHost.Run(1.1f);
        Assert.Equal(250f, ride.position.x, 2);
        Assert.False(s.MusicPlatform.animator.GetBool("Move"));
    }

    [Fact]
    public void AResetMidRideStopsThePlatformAndSetsUriDown()
    {
        PlayerPrefs.SetInt("Level8", 11);
        var s = Level8Scene.Build();
        var uri = s.Rig.Uri.transform;
        var ride = s.MusicBird.MusicPlatform.Platform.transform.parent;
        EngineHost.Step();
        RunUntil(() => uri.parent != null, 45);
        // The reset comes 0.5 seconds into the ride, and the ride is expected back at 452 with Uri
        // unparented.
        Drop(s.Rig.Mute, s.MusicBird);
        EngineHost.Run(0.5f);
        s.Rig.UI.ResetLevel();
        EngineHost.Run(2.6f);
        Assert.Equal(452f, ride.position.x);
        Assert.Null(uri.parent);
    }

    [Fact]
    public void LeavingForTheBookAfterTheFourthCheckpointLeavesNoResetBehind()
    {
        PlayerPrefs.SetInt("Level8", 3);
        var s = Level8Scene.Build();
        EngineHost.Step();
        RunUntil(() => s.Points[3].activeSelf);
        EngineHost.Step();
        // The Y button is given the chapter's checkpoint manager. Choosing Y after opening Exit
        // loads build index 1.
        s.Rig.Exit.Y.GetComponent<UIButton>().Ck8 = s.Checkpoints;
        Tap(s.Rig.Exit.gameObject);
        Tap(s.Rig.Exit.Y);
        EngineHost.Run(2.5f);
        Assert.Equal(new[] { 1 }, EngineHost.SceneLoads);
        // A second rig is built after leaving, and ResetLevel is called on it. The test has no
        // assertion here, so it passes as long as this completes without an exception.
        var next = LevelRig.Build<Level8_UriAnimation>();
        EngineHost.Step();
        next.UI.ResetLevel();
    }

    /// <summary>
    /// Drags the UI button onto a scene object's position, then steps once so the drop takes
    /// effect.
    /// </summary>
    static void Drop(UIBaseClass button, Component at)
    {
        LevelRig.DragTo(button, at.transform.position);
        EngineHost.Step();
    }
}
