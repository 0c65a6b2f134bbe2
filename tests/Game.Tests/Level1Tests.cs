/*
 * Builds a complete Level 1 scene from a LevelRig and wires every component's references by hand,
 * then drives it through its scripted path. Time passes with EngineHost.Run, and the messages that
 * animation clips would send are called with SendMessage. Each test starts from a fresh Build. The
 * checks cover the camera and UI state, the animator triggers fired on Uri, the analytics events,
 * the achievements, the PlayerPrefs unlock and the scenes loaded.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Level 1 (build scene 10): no LevelController; the white filter's fade starts Uri's first
/// cinematic and CinematicController_Level1 sets the start zoom. Uri starts at x -86 on a floor
/// with a gap at -70..-68 that the faith bar has to fill; the triggers stand along his way.
/// </summary>
public class Level1Tests : EngineTest
{
    /// <summary>
    /// The objects a test needs after Build; the Locked and Unlocked sprites are compared by
    /// reference to see which one the reset button shows.
    /// </summary>
    class Scene
    {
        public LevelRig Rig;
        public CameraAnimation_Level1 Cam;
        public GameObject White, Book1, Event1, Event4;
        public CheckpointManager_Level1 CM;
        public Level1_AudioManager AM;
        public Level1_Bridge Bridge;
        public Level1_BookNew Book2;
        public Level1_Leaf Leaf;
        public Level1_Title Title;
        public Sprite Locked = new Sprite(), Unlocked = new Sprite();
        public GameObject Model => Rig.UriModel.gameObject;
    }

    static Scene Build()
    {
        var rig = LevelRig.Build<UriAnimation_Level1>();
        var s = new Scene { Rig = rig };
        // CameraAnimation moves the main camera's parent; the UI stays just in front of Uri's layer.
        var camRig = new GameObject("CameraRig");
        rig.MainCamera.transform.parent = camRig.transform;
        rig.UIRoot.transform.localPosition = new Vector3(0, 0, 19);
        s.Cam = camRig.AddComponent<CameraAnimation_Level1>();
        (s.Cam.MainCamera, s.Cam.Player) = (rig.MainCamera, rig.Uri);
        LevelRig.Fill(s.Cam);
        var cine = new GameObject("Cinematic").AddComponent<CinematicController_Level1>();
        (cine.UICont, cine.PlayerAnimator, cine.Maincamera, cine.UIcamera, cine.cameraanimation1) =
            (rig.UI, rig.UriAnimator, rig.MainCamera, rig.UICamera, s.Cam);

        s.AM = new GameObject("AudioManager").AddComponent<Level1_AudioManager>();
        s.AM.Mute = rig.Mute;
        LevelRig.Fill(s.AM);
        var resetSprite = rig.Reset.GetComponent<SpriteRenderer>();
        // The white filter gets the Locked sprite for the UI, the same sprite the checkpoint
        // manager puts back on the reset button.
        s.White = LevelRig.Sprite("WhiteFilter", null, Vector3.zero);
        var white = s.White.AddComponent<Level1_WhiteFilter>();
        (white.CameraAnimation, white.UICont, white.Resetsprite, white.UISprite, white.Urianimator) =
            (s.Cam, rig.UI, resetSprite, s.Locked, rig.UriAnimator);

        // The bridge sits at y 100, away from Uri's path at y -9; its collapse comes from the
        // event manager and its own messages, not from contact.
        var bridge = LevelRig.Box("Bridge", null, new Vector3(0, 100, 0), new Vector3(1, 1, 1));
        bridge.AddComponent<Animator>();
        s.Bridge = bridge.AddComponent<Level1_Bridge>();
        s.Book1 = new GameObject("Book");
        s.Book1.AddComponent<Animator>();
        (s.Bridge.Book, s.Bridge.Camera, s.Bridge.Boxcollider, s.Bridge.AM) = (s.Book1, s.Cam, bridge.GetComponent<BoxCollider>(), s.AM);
        // Book2 starts switched off at (-78, -8, 0), which is also the InitialPosition that a
        // reset must return it to.
        var book2 = LevelRig.Sprite("BookNew", null, new Vector3(-78, -8, 0));
        s.Book2 = book2.AddComponent<Level1_BookNew>();
        (s.Book2.ResetButton, s.Book2.FeithBar, s.Book2.ResetSprite, s.Book2.UnlockedReset, s.Book2.Uri, s.Book2.AM, s.Book2.InitialPosition) =
            (rig.Reset, rig.FaithBar, resetSprite, s.Unlocked, rig.Uri, s.AM, new Vector3(-78, -8, 0));
        LevelRig.Fill(s.Book2);
        book2.SetActive(false);

        var leaf = new GameObject("Leaf");
        s.Leaf = leaf.AddComponent<Level1_Leaf>();
        s.Title = new GameObject("Title").AddComponent<Level1_Title>();
        (s.Leaf.animator, s.Leaf.Camera, s.Leaf.Title) = (leaf.AddComponent<Animator>(), s.Cam, s.Title);
        s.Title.BigTitle = LevelRig.Sprite("BigTitle", null, Vector3.zero);
        s.Title.SmallTitle = LevelRig.Sprite("SmallTitle", null, Vector3.zero);
        s.Title.BigTitle.GetComponent<SpriteRenderer>().color = s.Title.SmallTitle.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0);

        var model = (UriAnimation_Level1)rig.UriModel;
        (model.cameraAnimation, model.UIcont, model.Leaf, model.Book1, model.Book2, model.Feithbar) =
            (s.Cam, rig.UI, s.Leaf, s.Book1, book2, rig.FaithBar);

        // Uri starts at x -86, so he meets CheckPoint1 at -84 first, then Event1 at -82, Event4 at
        // -78, and after the gap Event2, Event6 and Event3 at -62, -58 and -54.
        s.Event1 = Trigger<Event>("Event1", -82);
        s.Event4 = Trigger<Event>("Event4", -78);
        foreach (var (name, x) in new[] { ("Event2", -62f), ("Event6", -58f), ("Event3", -54f) })
            Trigger<Event>(name, x);
        Trigger<CheckPoint>("CheckPoint1", -84);
        var em = rig.EventManager.AddComponent<EventManager_Level1>();
        (em.Bridge, em.event1, em.event4, em.AM, em.Player, em.PlayerAnimator, em.UICont, em.Camera) =
            (s.Bridge, s.Event1, s.Event4, s.AM, rig.Uri.gameObject, rig.UriAnimator, rig.UI, s.Cam);
        s.CM = rig.CheckpointManager.AddComponent<CheckpointManager_Level1>();
        (s.CM.UICont, s.CM.Player, s.CM.Uri, s.CM.Step, s.CM.event1, s.CM.event4, s.CM.Book2, s.CM.Bridge) =
            (rig.UI, rig.Uri, rig.Uri, new[] { 2 }, s.Event1, s.Event4, s.Book2, s.Bridge);
        (s.CM.FeithBar, s.CM.ResetButton, s.CM.ResetButtonSpriteRender, s.CM.ResetButtonSprite, s.CM.ResetButtonAnimator) =
            (rig.FaithBar, rig.Reset, resetSprite, s.Locked, rig.Reset.GetComponentInChildren<Animator>());
        s.Title.checkpoint = s.CM;
        s.Title.UIcont = rig.UI;

        // Faith bar and reset are locked until the book reaches them; Uri's first faith-bar step is a cinematic.
        rig.FaithBar.B_Dragable = rig.Reset.B_Dragable = false;
        rig.Uri.b_FirstTime = true;
        rig.Uri.transform.position = new Vector3(-86, -9, 0);
        // Floor1 spans x -95 to -70 and Floor2 spans -68 to 0, both with their top at y -10.
        LevelRig.Box("Floor1", null, new Vector3(-82.5f, -10.5f, 0), new Vector3(25, 1, 4));
        LevelRig.Box("Floor2", null, new Vector3(-34, -10.5f, 0), new Vector3(68, 1, 4));
        return s;
    }

    static GameObject Trigger<T>(string name, float x) where T : MonoBehaviour
    {
        // Each trigger is 0.5 wide and 2 high, centred at Uri's height y -9; Event components also
        // get their Player flag set.
        var go = LevelRig.Box(name, null, new Vector3(x, -9, 0), new Vector3(0.5f, 2, 4), "Untagged", 0, true);
        if (go.AddComponent<T>() is Event e) e.Player = true;
        return go;
    }

    [Fact]
    public void WhiteFadeCinematicBookFaithBarAndEndingUnlockLevel1()
    {
        var s = Build();
        var rig = s.Rig;
        EngineHost.Step();
        // After the first frame the start zoom is 5, the camera rig is at (-66.9, -5.5, -20) and
        // the reset button shows the Locked sprite.
        Assert.Equal(5f, rig.MainCamera.orthographicSize);
        Near(new Vector3(-66.9f, -5.5f, -20), s.Cam.transform.localPosition);
        Assert.Same(s.Locked, rig.Reset.GetComponent<SpriteRenderer>().sprite);
        EngineHost.Run(1.5f);
        // 1.5 s in, the white filter is fully clear and its end has fired Cinematic1 on Uri.
        Assert.Equal(0f, Alpha(s.White));
        Assert.Contains("Cinematic1", EngineHost.Triggers(rig.UriAnimator));

        s.Model.SendMessage("Cinematic1End");
        // Ending the cinematic does not move Uri for the first 4.9 s; within 2.5 s more he walks
        // through the checkpoint and the first events.
        EngineHost.Run(4.9f);
        Assert.Equal(-86f, rig.Uri.transform.position.x, 1);
        EngineHost.Run(2.5f);
        // Checkpoint, bridge collapse, and the book pickup that stops Uri.
        Assert.Equal(2, rig.FaithBar.GetTotalPages());
        Assert.True(s.Bridge.GetComponent<Animator>().GetBool("Collasp"));
        Assert.False(s.Event1.activeSelf);
        Assert.False(s.Event4.activeSelf);
        Assert.Contains("PickBook", EngineHost.Triggers(rig.UriAnimator));
        s.Bridge.SendMessage("BookCollasp");
        Assert.True(s.Book1.GetComponent<Animator>().GetBool("Collapse"));
        // Uri's x is kept to show he does not move while the book flies.
        float x = rig.Uri.transform.position.x;

        // UnlockBook hides the first book and flies Book2 in: after 6.1 s it is at (-11.6, 17.7,
        // -8) with sound 1 playing and the bar still locked; 2 s later bar and reset are
        // draggable, the reset shows Unlocked and Book2 is gone.
        s.Model.SendMessage("UnlockBook");
        Assert.False(s.Book1.activeSelf);
        EngineHost.Run(6.1f);
        Near(new Vector3(-11.6f, 17.7f, -8f), s.Book2.transform.localPosition);
        Assert.True(s.AM.SFX[1].isPlaying);
        Assert.False(rig.FaithBar.B_Dragable);
        EngineHost.Run(2f);
        Assert.True(rig.FaithBar.B_Dragable && rig.Reset.B_Dragable);
        Assert.Same(s.Unlocked, rig.Reset.GetComponent<SpriteRenderer>().sprite);
        Assert.False(s.Book2.gameObject.activeSelf);
        Assert.Equal(x, rig.Uri.transform.position.x, 1);

        // A drop at x -69.2 puts the faith bar over the gap at -70..-68; Uri's first step onto it
        // fires WalkingFirst and locks the bar until Unpauseplayer, which also reports achievement
        // 1 at full progress.
        LevelRig.DragTo(rig.FaithBar, new Vector3(-69.2f, -10.5f, 0));
        EngineHost.Run(2.5f);
        Assert.Contains("WalkingFirst", EngineHost.Triggers(rig.UriAnimator));
        Assert.False(rig.FaithBar.B_Dragable);
        Assert.Empty(Achieved());
        s.Model.SendMessage("Unpauseplayer");
        Assert.Equal("1: 100%", Achieved());
        Assert.True(rig.FaithBar.B_Dragable);

        EngineHost.Run(5f);
        // 5 s later Uri is past x -55 and has sent the two pass events, the camera has followed
        // past x -25, the pause button is hidden, the library sound is lowered, the theme plays
        // and Cinematic2 has fired.
        Assert.True(rig.Uri.transform.position.x > -55, "walked " + rig.Uri.transform.position);
        Assert.Equal(new[] { "Pass1-4", "Pass1-5" }, EngineHost.AnalyticsEvents);
        Assert.True(s.Cam.transform.localPosition.x > -25, "camera " + s.Cam.transform.localPosition);
        Assert.Equal(0f, Alpha(rig.Pause.gameObject));
        Assert.True(s.AM.LibrarySound.volume < 1);
        Assert.True(s.AM.ThemeSong.isPlaying);
        Assert.Contains("Cinematic2", EngineHost.Triggers(rig.UriAnimator));

        // The leaf and title messages are sent in clip order; 5 s later the camera has panned up
        // and the small title is opaque, UnlockedLevel is 1, and scene 1 loads only after 3 s
        // more.
        s.Model.SendMessage("LeafStart");
        Assert.Contains("Unpause", EngineHost.Triggers(s.Leaf.animator));
        s.Leaf.SendMessage("CameraPaneUp");
        s.Leaf.SendMessage("BigTitleActive");
        EngineHost.Run(5f);
        Assert.True(rig.MainCamera.transform.localPosition.y > 20, "camera " + rig.MainCamera.transform.localPosition);
        Assert.Equal(1f, Alpha(s.Title.SmallTitle));
        Assert.Equal(1, PlayerPrefs.GetInt("UnlockedLevel"));
        Assert.Empty(EngineHost.SceneLoads);
        EngineHost.Run(3f);
        Assert.Equal(new[] { 1 }, EngineHost.SceneLoads);
    }

    [Fact]
    public void ResetAfterCheckPoint1RebuildsBookBridgeAndEvents()
    {
        var s = Build();
        var rig = s.Rig;
        EngineHost.Step();
        // Unpausing at once skips waiting on the opening cinematic, so Uri walks straight into the
        // checkpoint and the bridge.
        rig.Uri.UnPauseMovement();
        EngineHost.Run(2.5f);
        Assert.Contains("PickBook", EngineHost.Triggers(rig.UriAnimator));
        s.Bridge.SendMessage("BookCollasp");
        s.Bridge.Boxcollider.enabled = false; // as the collapse clip does
        s.Model.SendMessage("UnlockBook");
        EngineHost.Run(3f);

        // Tapping reset after the checkpoint must, within 2 s, put Uri back behind x -84, hide
        // Book2 at its start, restore the first book, Event1 and the bridge collider, clear both
        // collapse flags, stop the reset button's animator and set b_FirstTime again; Event4 only
        // returns 0.5 s later.
        Tap(rig.Reset.gameObject);
        EngineHost.Run(2f);
        Assert.True(rig.Uri.transform.position.x < -84, "back at " + rig.Uri.transform.position);
        Assert.False(s.Book2.gameObject.activeSelf);
        Near(s.Book2.InitialPosition, s.Book2.transform.localPosition);
        Assert.True(s.Book1.activeSelf && s.Event1.activeSelf && s.Bridge.Boxcollider.enabled);
        Assert.False(s.Bridge.GetComponent<Animator>().GetBool("Collasp"));
        Assert.False(s.Book1.GetComponent<Animator>().GetBool("Collapse"));
        Assert.False(s.Event4.activeSelf);
        Assert.False(rig.Reset.GetComponentInChildren<Animator>().enabled);
        Assert.True(rig.Uri.b_FirstTime);
        EngineHost.Run(0.5f);
        Assert.True(s.Event4.activeSelf);

        // Uri walks again 2 s after the reset, through the rebuilt events; the cancelled flight never unlocks.
        EngineHost.Run(4f);
        Assert.True(s.Bridge.GetComponent<Animator>().GetBool("Collasp"));
        // A second PickBook shows Uri went through the rebuilt events again.
        Assert.Equal(2, EngineHost.Triggers(rig.UriAnimator).Count(t => t == "PickBook"));
        Assert.False(rig.FaithBar.B_Dragable || rig.Reset.B_Dragable);
        Assert.Same(s.Locked, rig.Reset.GetComponent<SpriteRenderer>().sprite);
    }

    [Fact]
    public void TheBooksEarlyResetStopsOnlyItsOwnTweens()
    {
        var s = Build();
        EngineHost.Step();
        // Book2 is switched on and started by hand, then reset early 0.5 s into its flight.
        s.Book2.gameObject.SetActive(true);
        s.Book2.StartUnlock();
        EngineHost.Run(0.5f);
        s.Book2.ResetEarly();
        EngineHost.Step();
        // The opening white fade goes on, and its end does not start the cinematic early.
        Assert.InRange(Alpha(s.White), 0.5f, 0.7f);
        Assert.DoesNotContain("Cinematic1", EngineHost.Triggers(s.Rig.UriAnimator));
    }

    [Theory]
    [InlineData("IphoneX", 2436, 1125, 4f, -15f, -66.9f, 11f, -11.6f, 16f)]
    [InlineData("4:3", 1024, 768, 5f, -14f, -69.7f, 16f, -14.2f, 19.5f)]
    public void EachScreenShapeHasItsStartZoomGameZoomAndBookTarget(string shape, int width, int height,
        float startSize, float cameraX, float rigX, float size, float bookX, float bookY)
    {
        var s = Build();
        // The screen shape and size are set before the first frame, so the start zoom and
        // positions checked right after it come from them.
        PlayerPrefs.SetString("ScreenSize", shape);
        EngineHost.SetScreen(width, height);
        EngineHost.Step();
        Assert.Equal(startSize, s.Rig.MainCamera.orthographicSize);
        Assert.Equal(size, s.Rig.UICamera.orthographicSize);
        Near(new Vector3(cameraX, 0, 0), s.Rig.MainCamera.transform.localPosition);
        Near(new Vector3(rigX, -5.5f, -20), s.Cam.transform.localPosition);

        s.Model.SendMessage("Cinematic1End");
        EngineHost.Run(10f);
        // After Cinematic1End and 10 s, the main camera has zoomed to the game size, the same size
        // the UI camera got at the start.
        Assert.Equal(size, s.Rig.MainCamera.orthographicSize, 1);
        s.Model.SendMessage("UnlockBook");
        EngineHost.Run(6.1f);
        Near(new Vector3(bookX, bookY, -8), s.Book2.transform.localPosition);
    }

    [Fact]
    public void EndingKeepsAnUnlockedLevelThatIsAlreadyHigher()
    {
        var s = Build();
        // A stored UnlockedLevel of 4 is higher than level 1's, so the ending must keep 4 and
        // still load scene 1 within 7.5 s.
        PlayerPrefs.SetInt("OldUnlockedLevel", 1);
        PlayerPrefs.SetInt("UnlockedLevel", 4);
        EngineHost.Step();
        s.Leaf.SendMessage("BigTitleActive");
        EngineHost.Run(7.5f);
        Assert.Equal(4, PlayerPrefs.GetInt("UnlockedLevel"));
        Assert.Equal(new[] { 1 }, EngineHost.SceneLoads);
    }

    [Fact]
    public void ExitYesLeavesForTheLevelBook()
    {
        var s = Build();
        // The Yes button is linked to the checkpoint manager; tapping Exit opens the prompt, and
        // pressing Yes loads scene 1 only between 2.2 and 2.4 s later.
        s.Rig.Exit.Y.GetComponent<UIButton>().Ck1 = s.CM;
        EngineHost.Step();
        Tap(s.Rig.Exit.gameObject);
        EngineHost.Press(s.Rig.Exit.Y);
        EngineHost.Run(2.2f);
        Assert.Empty(EngineHost.SceneLoads);
        EngineHost.Run(0.2f);
        Assert.Equal(new[] { 1 }, EngineHost.SceneLoads);
    }

    [Fact]
    public void MuteSilencesTheLibrarySoundAndUnmuteRestoresIt()
    {
        var s = Build();
        EngineHost.Step();
        // The first tap mutes the library sound and sound 0 together; the second tap unmutes both.
        Tap(s.Rig.Mute.gameObject);
        Assert.True(s.AM.LibrarySound.mute && s.AM.SFX[0].mute);
        Tap(s.Rig.Mute.gameObject);
        Assert.False(s.AM.LibrarySound.mute || s.AM.SFX[0].mute);
    }

    [Fact]
    public void FallingPlatformDropsTheFaithBarUnlessMovedAndSkipsAllDuringAReset()
    {
        var s = Build();
        var uri = s.Rig.Uri;
        // The platform starts at y -10, the bar above it at (-73, 5) and the reset button at (-72,
        // 3.5).
        var platform = LevelRig.Sprite("FallingPlatform", null, new Vector3(-75, -10, 0)).AddComponent<Level1_FallingPlatform>();
        var bar = LevelRig.Sprite("FallingBar", null, new Vector3(-73, 5, 0)).AddComponent<Level1_FeithBar>();
        var reset = LevelRig.Sprite("FallingReset", null, new Vector3(-72, 3.5f, 0));
        (bar.Camera, bar.ResetButton) = (s.Cam, reset);
        (platform.FeithBar, platform.Player, platform.Camera) = (bar, uri, s.Cam);
        EngineHost.Step();

        // The early reset before the run lets the platform drop to -12 in 1.2 s, but the bar stays
        // at 5 and Uri stays at x -86.
        platform.ResetEarly();
        platform.RunAnimation();
        EngineHost.Run(1.2f);
        Assert.Equal(-12f, platform.transform.localPosition.y);
        Assert.Equal(5f, bar.transform.localPosition.y);
        Assert.Equal(-86f, uri.transform.position.x, 1);

        // The player has dragged the bar away: the platform still lands and Uri walks on.
        platform.Reset();
        Assert.Equal(-10f, platform.transform.localPosition.y);
        bar.transform.localPosition = new Vector3(-60, 0, 0);
        EngineHost.Step();
        platform.RunAnimation();
        EngineHost.Run(1.2f);
        // The moved bar stays at y 0, the reset button stays at 3.5, and Uri has walked on past x
        // -85.5.
        Assert.Equal(0f, bar.transform.localPosition.y);
        Assert.Equal(3.5f, reset.transform.localPosition.y);
        Assert.True(uri.transform.position.x > -85.5f, "walked " + uri.transform.position);

        // Back at its spot, the bar falls with the reset button 0.2 below it.
        bar.transform.localPosition = new Vector3(-73, 5, 0);
        // With the bar back at (-73, 5) and reset, it falls to -10 and the reset button follows it
        // to -10.2.
        bar.Reset();
        platform.Reset();
        platform.RunAnimation();
        EngineHost.Run(1.2f);
        Assert.Equal(-10f, bar.transform.localPosition.y);
        Assert.Equal(-10.2f, reset.transform.localPosition.y, 3);
    }
}
