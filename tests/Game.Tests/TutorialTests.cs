/*
 * Drives the tutorial scene through its saved stages on an engine host. The tests check where Uri
 * and the camera start, when the buttons become draggable, which hints fade in, and which scene
 * loads at the end. Build wires a whole scene by hand for a given "Level1" value: the hint, the
 * doors, the event manager, the checkpoint manager, the level controller and the title all share
 * the rig's Uri, camera, UI and audio. Tests set PlayerPrefs before the first EngineHost.Step,
 * advance the clock with Run, and poll with Until. The last three tests skip Build and wire one
 * component alone.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using VoxelBusters.NativePlugins;
using Xunit;

public class TutorialTests : EngineTest
{
    // Part 1 (camera at -211): a pit at -206..-203.5 that the faith bar bridges where the first
    // hints place it. Part 2 (camera at -163): Event8 holds Uri at Door1, which hints 6-8 raise;
    // then the exit, mute and pause doors, each with its Event in front. Part 3 (camera at -115):
    // Event10, the dream's end.
    static readonly Vector3[] Players = { new Vector3(-226, 1, 0), new Vector3(-186, 1, 0), new Vector3(-136, 1, 0) };
    /// <summary>
    /// Indexed by stage: Build(n) is expected to start Uri at Players[n] and the camera at
    /// Cameras[n]. Snap measures door buttons from Cameras[1], so moving part 2's camera also moves
    /// where dropped buttons are expected to land.
    /// </summary>
    static readonly Vector3[] Cameras = { new Vector3(-211, 4.4f, -10), new Vector3(-163, 4.4f, -10), new Vector3(-115, 4.4f, -10) };

    /// <summary>
    /// Keeps the handles the tests read after Build. T maps each trigger name, plus VirtualWall, to
    /// its object, so a test can watch which ones have been deactivated.
    /// </summary>
    class Scene
    {
        public LevelRig Rig;
        public Tutorial_LevelController Level;
        public Tutorial_CheckPointManager Checkpoints;
        public Tutorial_Hint Hint;
        public Tutorial_AudioManager Audio;
        public GameObject Door1;
        public Level7_DoorExit DoorExit;
        public readonly Dictionary<string, GameObject> T = new Dictionary<string, GameObject>();
    }

    /// <summary>The tutorial scene with "Level1" saved at the stage: the rig, ground, the event and
    /// checkpoint triggers, the four doors, the managers, the hints and the chapter title.</summary>
    static Scene Build(int stage)
    {
        // Saved before the first step, because the start spot is picked from it. For example,
        // Build(2) puts Uri at Players[2] on the first Step.
        PlayerPrefs.SetInt("Level1", stage);
        var s = new Scene { Rig = LevelRig.Build<Tutorial_UriAnimation>() };
        var rig = s.Rig;
        rig.UI.DisableDrag();
        // Plain ground sits outside Uri's ray masks, so stepping off the faith bar makes it a trigger again.
        LevelRig.Box("Ground1", null, new Vector3(-228, -0.5f, 0), new Vector3(44, 1, 4), "Untagged", 0);
        // Ground1 spans -250..-206 and Ground2 spans -203.5..-103.5, which leaves the 2.5-wide pit
        // that the faith bar has to bridge.
        LevelRig.Box("Ground2", null, new Vector3(-153.5f, -0.5f, 0), new Vector3(100, 1, 4), "Untagged", 0);
        var cam = rig.MainCamera.gameObject.AddComponent<Tutorial_CameraAnimation>();
        cam.MainCamera = rig.MainCamera;
        var audio = s.Audio = NewAudio(rig);
        var part2 = new GameObject("Part2");
        part2.transform.position = new Vector3(-92, 5.5f, 10);
        // Placed at world x -178 under Part2 at -92, so its local position is (-86, -4.5). The
        // checkpoint-3 reset test expects exactly that again, and a raised door sits at local y
        // 4.5, nine units up.
        s.Door1 = LevelRig.Box("Door1", part2, new Vector3(-178, 1, 0), new Vector3(1, 4, 4), "Untagged", 0);
        // Starts inactive. The checkpoint manager receives it, and the first test expects it
        // active by the time hint 8 shows.
        var wall = LevelRig.Box("VirtualWall", null, new Vector3(-187.5f, 1, 0), new Vector3(1, 6, 4), "Wall");
        wall.SetActive(false);
        // Listed in x order, which is the order Uri meets them walking right from -226. Names
        // starting with "Event" get an Event flagged for the player; the rest get a CheckPoint.
        foreach (var (name, x) in new[] { ("CheckPoint2", -200f), ("Event13", -197f), ("Event4", -191f), ("CheckPoint3", -184f),
            ("Event11", -182f), ("Event8", -180f), ("Event12", -177f), ("Event5", -174f), ("Event6", -168f), ("Event7", -162f), ("Event9", -150f), ("Event10", -128f) })
        {
            var t = s.T[name] = LevelRig.Box(name, null, new Vector3(x, 1, 0), new Vector3(1, 2, 4), "Untagged", 0, true);
            if (name.StartsWith("Event")) t.AddComponent<Event>().Player = true;
            else t.AddComponent<CheckPoint>();
        }
        var T = s.T;
        // Added to the same map so tests check the wall's activeSelf like any trigger.
        T["VirtualWall"] = wall;

        // Both differently cased UI fields receive the same controller.
        var h = s.Hint = new GameObject("Hint").AddComponent<Tutorial_Hint>();
        (h.UIcont, h.UICont, h.Feithbar, h.Reset, h.Pause, h.Camera, h.Player, h.Door1, h.AM) =
            (rig.UI, rig.UI, rig.FaithBar, rig.Reset, rig.Pause, cam, rig.Uri, s.Door1, audio);
        // Each door's Event is the trigger just before it, for example Event5 at -174 for the exit
        // door at -172. Snap(-172) gives (-9, -1.4, 1), the button's spot relative to part 2's
        // camera.
        var exit = s.DoorExit = Door("DoorExit", -172).AddComponent<Level7_DoorExit>();
        (exit.Exit, exit.Event, exit.Uri, exit.Camera, exit.AM, exit.SnapPositionIphone) = (rig.Exit, T["Event5"], rig.Uri, cam, audio, Snap(-172));
        var mute = Door("DoorMute", -166).AddComponent<Level7_DoorMute>();
        (mute.Mute, mute.Event, mute.Uri, mute.Camera, mute.AM, mute.SnapPositionIphone) = (rig.Mute, T["Event6"], rig.Uri, cam, audio, Snap(-166));
        var pause = Door("DoorPause", -160).AddComponent<Level7_DoorPause>();
        (pause.Pause, pause.Event, pause.Uri, pause.Camera, pause.AM, pause.SnapPositionIphone) = (rig.Pause, T["Event7"], rig.Uri, cam, audio, Snap(-160));

        // TutorialDoor1-3 are the Event5-7 triggers, not the door objects themselves.
        var em = rig.EventManager.AddComponent<Tutorial_EventManager>();
        (em.Player, em.PlayerAnimator, em.UICont, em.Camera, em.CS, em.FeithBar, em.ResetButton, em.PauseButton, em.Hint, em.Audio) =
            (rig.Uri.gameObject, rig.UriAnimator, rig.UI, cam, new GameObject("CloundSave").AddComponent<CloundSave>(), rig.FaithBar, rig.Reset, rig.Pause, h, audio);
        (em.TutorialDoor1, em.TutorialDoor2, em.TutorialDoor3, em.event8, em.event11) = (T["Event5"], T["Event6"], T["Event7"], T["Event8"], T["Event11"]);
        var ck = s.Checkpoints = rig.CheckpointManager.AddComponent<Tutorial_CheckPointManager>();
        (ck.UICont, ck.Player, ck.Step, ck.DoorExit, ck.DoorMute, ck.DoorPause, ck.Door1, ck.Hint, ck.VirtualWall) =
            (rig.UI, rig.Uri, new[] { 3, 3 }, exit, mute, pause, s.Door1, h, wall);
        (ck.Event5, ck.Event6, ck.Event7, ck.Event8, ck.Event11) = (T["Event5"], T["Event6"], T["Event7"], T["Event8"], T["Event11"]);

        var lc = s.Level = new GameObject("LevelController").AddComponent<Tutorial_LevelController>();
        var title = new GameObject("ChapterTitle").AddComponent<ChapterTitle>();
        // The title and the controller point at each other, so both have to exist before either is
        // wired.
        title.LevelController = lc;
        (lc.UICont, lc.Title, lc.PlayerPosition, lc.CameraPosition, lc.Uri, lc.UriAnimator, lc.Camera, lc.Maincamera, lc.UIcamera, lc.CK) =
            (rig.UI, title, Players, Cameras, rig.Uri.gameObject, rig.UriAnimator, rig.MainCamera.gameObject, rig.MainCamera, rig.UICamera, ck);
        (lc.Hint, lc.ResetObject, lc.FeithbarObject, lc.PauseObject) = (h, rig.Reset.gameObject, rig.FaithBar.gameObject, rig.Pause.gameObject);
        // Hint1-Hint8, HoldandDrag1-2 and WhiteFilter are read right after this call, so they must
        // be set by then.
        LevelRig.Fill(h, cam, exit, mute, pause, em, ck, lc, title);
        var model = (Tutorial_UriAnimation)rig.UriModel;
        (model.WhiteFilter, model.CK, model.Audio) = (lc.WhiteFilter, ck, audio);
        // Every hint and the white filter start fully transparent, so tests can wait for an alpha
        // of 1 as the sign that a fade has finished.
        foreach (var go in new[] { h.Hint1, h.Hint2, h.Hint3, h.Hint4, h.Hint5, h.Hint6, h.Hint7, h.Hint8, h.HoldandDrag1, h.HoldandDrag2, lc.WhiteFilter })
            go.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0);
        return s;
    }

    static Tutorial_AudioManager NewAudio(LevelRig rig)
    {
        // Mute is set before Fill, so the audio manager and the mute button share the rig's
        // button.
        var audio = new GameObject("Audio").AddComponent<Tutorial_AudioManager>();
        audio.Mute = rig.Mute;
        LevelRig.Fill(audio);
        return audio;
    }

    /// <summary>A door 4 high standing on the ground across Uri's way.</summary>
    static GameObject Door(string name, float x) => LevelRig.Box(name, null, new Vector3(x, 1.5f, 0), new Vector3(1, 4, 4), "Untagged", 0);

    /// <summary>Where a button dropped on the door at x, 3 sits under part 2's camera.</summary>
    static Vector3 Snap(float x) => new Vector3(x - Cameras[1].x, 3 - Cameras[1].y, 1);

    /// <summary>
    /// Polls through RunUntil, with a 30-second limit unless a test asks for more.
    /// </summary>
    static void Until(Func<bool> done, float seconds = 30) => RunUntil(done, seconds);

    static float X(LevelRig rig) => rig.Uri.transform.position.x;

    [Fact]
    public void UriLearnsTheButtonsAndWakesUpInLevel1()
    {
        // Stage 0 runs the whole tutorial from the pit to the wake-up scene load.
        var s = Build(0);
        var (rig, h, T) = (s.Rig, s.Hint, s.T);
        EngineHost.Step();
        // Starting the tutorial is expected to save 2 as the last played level.
        Assert.Equal(2, PlayerPrefs.GetInt("Lastplaylevel"));
        Assert.Equal(Players[0].x, X(rig), 3);
        Assert.Equal(Cameras[0].x, rig.MainCamera.transform.position.x, 3);
        Assert.True(s.Level.BGMusic.isPlaying);

        // The title's chain and the opening fade start the hints; the last one frees the buttons,
        // spawns the pages and lets Uri walk, over the faith bar that the hints placed on the pit.
        Until(() => Alpha(h.Hint3) == 1);
        // Hint 3 is fully shown, yet the bar is still locked and Uri has not moved.
        Assert.False(rig.FaithBar.B_Dragable);
        Assert.Equal(Players[0].x, X(rig), 3);
        Until(() => Alpha(h.Hint4) == 1);
        // The bar frees up between hint 4's full fade and 1.2 s later.
        EngineHost.Run(1.2f);
        Assert.True(rig.FaithBar.B_Dragable);
        Assert.Equal(3, rig.FaithBar.GetCurrentPages());
        // Past x -203, Uri is beyond the pit's far edge, and a y that is still 1 means he crossed
        // on the bar rather than falling.
        Until(() => X(rig) > -203);
        Assert.Equal(1f, rig.Uri.transform.position.y, 1);

        // Dragging the bar swaps hints 1-4 for hint 5; Event13 shows the pause hint, Event4 hides it.
        LevelRig.DragTo(rig.FaithBar, new Vector3(-195, 10, 0));
        // Two seconds give the hint swap time to finish fading.
        EngineHost.Run(2);
        Assert.Equal(0, Alpha(h.Hint1));
        Assert.Equal(1, Alpha(h.Hint5));
        Until(() => Alpha(h.HoldandDrag2) == 1);
        // Reaching CheckPoint2 is expected to save stage 1 locally, to the cloud, and as the
        // "Pass1-1" analytics event.
        Until(() => PlayerPrefs.GetInt("Level1") == 1);
        Assert.Contains("Pass1-1", EngineHost.AnalyticsEvents);
        Assert.Equal(1, NPBinding.CloudServices.GetDouble("Level1"));

        // Part 2: Event11's hints end by raising Door1, where Event8 holds Uri; each button dropped
        // on its door opens it and lets Uri walk on.
        Until(() => Alpha(h.Hint8) == 1);
        Assert.Equal(0, Alpha(h.HoldandDrag2));
        Assert.True(X(rig) < -180);
        Assert.True(T["VirtualWall"].activeSelf);
        // The camera has slid to part 2's spot, give or take 0.2.
        Assert.InRange(rig.MainCamera.transform.position.x, -163.2f, -162.8f);
        Assert.False(T["Event8"].activeSelf);
        // Event5 going inactive marks Uri reaching the exit door.
        Until(() => !T["Event5"].activeSelf);
        Assert.Equal(4.5f, s.Door1.transform.localPosition.y, 3);
        Assert.Equal(0, Alpha(h.Hint8));
        float x = X(rig);
        EngineHost.Run(1);
        // A full second with no movement shows the closed door is holding Uri.
        Assert.Equal(x, X(rig), 3);
        // Dropped at the door's x and y 3, the same spot that Snap(-172) encodes.
        LevelRig.DragTo(rig.Exit, new Vector3(-172, 3, 0));
        Until(() => !T["Event6"].activeSelf);
        Assert.True(s.DoorExit.b_DoorOpen);
        LevelRig.DragTo(rig.Mute, new Vector3(-166, 3, 0));
        // The pause door opens before Uri gets to Event7, so he walks through it.
        LevelRig.DragTo(rig.Pause, new Vector3(-160, 3, 0));
        // Event7 is expected to vanish while Uri is still short of -163.5, more than a unit before
        // the trigger's near edge at -162.5.
        Until(() => !T["Event7"].activeSelf);
        Assert.True(X(rig) < -163.5f);
        Until(() => PlayerPrefs.GetInt("Level1") == 2);
        Assert.Contains("Pass1-2", EngineHost.AnalyticsEvents);
        Assert.True(s.Audio.TutorialVocal.isPlaying);

        // Stage 3 is saved once Uri reaches the end of the dream, and the wake-up cinematic
        // trigger has fired by then.
        Until(() => PlayerPrefs.GetInt("Level1") == 3);
        Assert.Contains("Pass1-3", EngineHost.AnalyticsEvents);
        Assert.Contains("LV1Cinematic3", EngineHost.Triggers(rig.UriAnimator));
        // Sent by hand to stand in for the animation event that ends the cinematic.
        rig.UriModel.gameObject.SendMessage("DreamWakeUp");
        EngineHost.Run(4.9f);
        // Nothing loads at 4.9 s: the white fade is almost done and the vocal is already fading.
        Assert.Empty(EngineHost.SceneLoads);
        Assert.True(Alpha(s.Level.WhiteFilter) > 0.9f);
        Assert.True(s.Audio.TutorialVocal.volume < 1);
        EngineHost.Run(0.3f);
        // Scene 10 loads between 4.9 and 5.2 s after the wake-up.
        Assert.Equal(new[] { 10 }, EngineHost.SceneLoads);
    }

    [Fact]
    public void StageOneStartsUriBeforeTheDoorsWithTheButtonsFree()
    {
        var s = Build(1);
        EngineHost.Step();
        Assert.Equal(Players[1].x, X(s.Rig), 3);
        Assert.Equal(Cameras[1].x, s.Rig.MainCamera.transform.position.x, 3);
        // From stage 1 the bar is draggable at once, with no hints to wait for.
        Assert.True(s.Rig.FaithBar.B_Dragable);
        EngineHost.Run(6);
        Assert.Equal(Players[1].x, X(s.Rig), 3);
        EngineHost.Run(1.5f);
        // Uri waits between 6 and 7.5 s before walking.
        Assert.True(X(s.Rig) > Players[1].x + 1);
        Assert.Equal(0, Alpha(s.Hint.Hint1));
    }

    [Fact]
    public void StageTwoHidesTheExitDoorAndStartsUriInTheDream()
    {
        var s = Build(2);
        EngineHost.Step();
        Assert.False(s.Level.ExitDoor.activeSelf);
        Assert.Equal(Players[2].x, X(s.Rig), 3);
        Assert.Equal(Cameras[2].x, s.Rig.MainCamera.transform.position.x, 3);
        // In the dream the bar stays locked.
        Assert.False(s.Rig.FaithBar.B_Dragable);
        EngineHost.Run(7.5f);
        Assert.True(X(s.Rig) > Players[2].x + 1);
    }

    [Fact]
    public void StageThreeStartsWhiteAndGoesOnToLevel1()
    {
        var s = Build(3);
        EngineHost.Step();
        Assert.Equal(1, Alpha(s.Level.WhiteFilter));
        Assert.False(s.Level.BGMusic.isPlaying);
        // From stage 3 Uri is not moved to a start spot; only the white screen and the timed load
        // follow.
        Assert.Equal(0, X(s.Rig), 3);
        EngineHost.Run(6.3f);
        Assert.Empty(EngineHost.SceneLoads);
        EngineHost.Run(0.4f);
        // The load comes between 6.3 and 6.7 s.
        Assert.Equal(new[] { 10 }, EngineHost.SceneLoads);
    }

    [Fact]
    public void A4To3ScreenGivesTheCameraItsOwnSpots()
    {
        var s = Build(0);
        // Set after Build but before the first Step, which is still early enough for the 4:3 spots
        // and size to apply.
        PlayerPrefs.SetString("ScreenSize", "4:3");
        EngineHost.Step();
        Assert.Equal(new Vector3(-213.5f, -5.5f, -20), s.Rig.MainCamera.transform.position);
        Assert.Equal(16, s.Rig.MainCamera.orthographicSize);
        // Sending Event4 straight to the event manager moves the camera toward part 2's 4:3 spot.
        s.Rig.EventManager.SendMessage("Event4");
        EngineHost.Run(8);
        Assert.InRange(s.Rig.MainCamera.transform.position.x, -160.7f, -160.3f);
    }

    [Fact]
    public void AnIphoneXScreenStartsTheDreamLower()
    {
        var s = Build(2);
        PlayerPrefs.SetString("ScreenSize", "IphoneX");
        EngineHost.Step();
        Assert.Equal(new Vector3(-115, -3, -20), s.Rig.MainCamera.transform.position);
        Assert.Equal(11, s.Rig.MainCamera.orthographicSize);
    }

    [Fact]
    public void AResetAfterCheckPoint2ReplaysTheFirstHints()
    {
        var s = Build(0);
        var (rig, h) = (s.Rig, s.Hint);
        // Allows 40 seconds, since hints 1-4 must finish before Uri walks to CheckPoint2.
        Until(() => !s.T["CheckPoint2"].activeSelf, 40);
        float saved = X(rig);
        EngineHost.Run(0.5f);
        Tap(rig.Reset.gameObject);
        EngineHost.Run(2.3f);
        // The reset returns Uri to within 0.2 of where the checkpoint saved him.
        Assert.InRange(X(rig), saved - 0.2f, saved);
        Assert.Equal(0, Alpha(h.Hint4));
        Assert.False(rig.FaithBar.B_Dragable);
        Until(() => Alpha(h.Hint4) == 1);
        Assert.InRange(X(rig), saved - 0.2f, saved);
        EngineHost.Run(1.5f);
        Assert.True(rig.FaithBar.B_Dragable);
        // The hint chain runs again: the bar stays locked until hint 4 is shown, then Uri walks
        // on.
        Assert.True(X(rig) > saved + 1);
    }

    [Fact]
    public void AResetAfterCheckPoint3ReplaysItsHintsAndClosesItsDoors()
    {
        var s = Build(1);
        var (rig, h, T) = (s.Rig, s.Hint, s.T);
        EngineHost.Step();
        // Sending CheckPoint2 directly stands in for walking over it from stage 1.
        s.Checkpoints.SendMessage("CheckPoint2");
        Until(() => !T["CheckPoint3"].activeSelf);
        float saved = X(rig);
        Until(() => !T["Event5"].activeSelf);
        LevelRig.DragTo(rig.Exit, new Vector3(-172, 3, 0));
        EngineHost.Run(1);
        // The exit door has risen above its base y of 1.5, so the reset has something to undo.
        Assert.True(s.DoorExit.transform.position.y > 1.5f);
        Tap(rig.Reset.gameObject);
        EngineHost.Run(2.5f);
        Assert.InRange(X(rig), saved - 0.2f, saved);
        Assert.Equal(0, Alpha(h.Hint8));
        Assert.Equal(1.5f, s.DoorExit.transform.position.y, 3);
        Assert.False(s.DoorExit.b_DoorOpen);
        // Door1 is back at its lowered local position, and its trigger events are active again,
        // ready to replay.
        Assert.Equal(-4.5f, s.Door1.transform.localPosition.y, 3);
        Assert.Equal(-86, s.Door1.transform.localPosition.x, 3);
        Assert.True(T["Event11"].activeSelf && T["Event5"].activeSelf && T["Event8"].activeSelf);
        // CheckPoint3 unhooked CheckPoint2's reset, which would replay the first hints.
        Until(() => Alpha(h.Hint6) == 1);
        Assert.True(rig.FaithBar.B_Dragable);
        Assert.Equal(0, Alpha(h.Hint1));
    }

    [Fact]
    public void TheQuitDialogLeavesTheTutorialForTheLevelBook()
    {
        var s = Build(2);
        // Hooks the dialog's confirm button to the checkpoint manager.
        s.Rig.Exit.Y.GetComponent<UIButton>().Ck0 = s.Checkpoints;
        EngineHost.Run(1);
        Tap(s.Rig.Exit.gameObject);
        Tap(s.Rig.Exit.Y);
        EngineHost.Run(2.1f);
        // Confirming loads scene 1 within 2.1 s.
        Assert.Equal(new[] { 1 }, EngineHost.SceneLoads);
    }

    [Fact]
    public void TheSymbolsLightUpOnceTogetherAndStartTheWakingCinematic()
    {
        var rig = LevelRig.Build<Tutorial_UriAnimation>();
        var symbol = new GameObject("Symbols").AddComponent<TutorialSymbol>();
        (symbol.AM, symbol.PlayerAnimator, symbol.ResetWhite) = (NewAudio(rig), rig.UriAnimator, new Sprite());
        LevelRig.Fill(symbol);
        foreach (var go in new[] { symbol.Reset, symbol.Pause, symbol.Mute, symbol.Exit })
            go.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0);
        EngineHost.Step();
        symbol.FadeIn();
        // The second FadeIn comes 4 s after the first, and the test expects only one cinematic
        // trigger in the end.
        EngineHost.Run(4);
        symbol.FadeIn();
        EngineHost.Run(3.9f);
        Assert.False(symbol.PSExit.isPlaying);
        // The exit particles start between 3.9 and 4.1 s after the second call.
        EngineHost.Run(0.2f);
        Assert.Equal(1, Alpha(symbol.Exit));
        Assert.True(symbol.PSReset.isPlaying && symbol.PSPause.isPlaying && symbol.PSMute.isPlaying && symbol.PSExit.isPlaying);
        Assert.Same(symbol.ResetWhite, symbol.ResetRenderer.sprite);
        Assert.True(symbol.AM.SFX[4].isPlaying && symbol.AM.TutorialVocal.isPlaying);
        EngineHost.Run(1.9f);
        Assert.DoesNotContain("LV1Cinematic3", EngineHost.Triggers(rig.UriAnimator));
        EngineHost.Run(6);
        // The trigger fires between 6 and 8 s after the lights, and only once.
        Assert.Single(EngineHost.Triggers(rig.UriAnimator), "LV1Cinematic3");
        Assert.True(rig.UriAnimator.GetBool("Level1Cinematic"));
    }

    [Fact]
    public void TheTutorialTrackFollowsTheMuteButton()
    {
        var rig = LevelRig.Build<Tutorial_UriAnimation>();
        var audio = NewAudio(rig);
        EngineHost.Step();
        Tap(rig.Mute.gameObject);
        Assert.True(audio.Tutorial.mute);
        Tap(rig.Mute.gameObject);
        Assert.False(audio.Tutorial.mute);
    }

    [Fact]
    public void HintsShowTheSavedLanguageWhereTheScreenPutsThem()
    {
        // With this saved value the hints are expected to take the _JP sprites.
        PlayerPrefs.SetInt("Languague", 4);
        var rig = LevelRig.Build<Tutorial_UriAnimation>();
        var h = new GameObject("Hint").AddComponent<Tutorial_Hint>();
        (h.Feithbar, h.Reset, h.Hint1_JP, h.HD2_JP) = (rig.FaithBar, rig.Reset, new Sprite(), new Sprite());
        LevelRig.Fill(h);
        EngineHost.Step();
        Assert.Same(h.Hint1_JP, h.Hint1.GetComponent<SpriteRenderer>().sprite);
        Assert.Same(h.HD2_JP, h.HoldandDrag2.GetComponent<SpriteRenderer>().sprite);
        // With no ScreenSize saved, hint 6 takes this local spot.
        Assert.Equal(new Vector3(28, 2, -11), h.Hint6.transform.localPosition);
    }
}
