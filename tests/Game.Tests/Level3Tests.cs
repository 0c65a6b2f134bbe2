/*
 * Builds the Level 3 street from code and runs it through EngineHost to check the chapter: the
 * cart ride in, the bird and tutorial, the sign board over the gap, the snake guy and his guard,
 * the cloth, the flower girl and the final unlock and scene load. Tests choose the stage by
 * writing PlayerPrefs "Level3" before calling Level3Scene.Build. CheckX feeds the checkpoint
 * triggers and both of the controller's position arrays, so stage n's trigger, player position and
 * camera stop stay in step. Puzzles are solved by dragging the mute button onto world points with
 * Drop. Assertions read positions, animator state, saved and cloud progress, achievements,
 * analytics and scene loads.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The Level3 scene (build index 4) laid out along one street: scene n's camera stop is at x
/// 48(n-1), and checkpoint n stands where saved stage n puts Uri. Scene 1 has a wall behind the
/// start; scene 2 the bird and the tutorial drop point; scene 3 the shouting guy above a gap that
/// the fallen sign bridges; scene 4 the snake guy, his guard (in a lane behind Uri's) and the
/// cloth; scene 5 the flower girl.
/// </summary>
public class Level3Scene
{
    /// <summary>
    /// Indexed by stage 0 to 5: stages 0 and 1 share x 0, and stage 5 (x 170) gets no trigger
    /// because the checkpoint loop stops at 4.
    /// </summary>
    public static readonly float[] CheckX = { 0, 0, 28, 74, 124, 170 };
    public LevelRig Rig;
    public Level3_LevelController Controller;
    public Level3_EventManager Events;
    public Level3_CheckpointManager Checkpoints;
    public Level3_Horse Horse;
    public Level3_Bird Bird;
    public Level3_TutorialObject Tutorial;
    public Level3_ShoutingGuy ShoutingGuy;
    public Level3_SignBoard SignBoard;
    public Level3_SnakeGuy SnakeGuy;
    public Level3_Guard Guard;
    public Level3_JumpingCloth Cloth;
    public Level3_FlowerGirl FlowerGirl;
    public Level3_AudioManager Audio;
    /// <summary>
    /// Points[0] is a bare object with no CheckPoint component; slots 1 to 4 are triggers at
    /// CheckX.
    /// </summary>
    public GameObject[] Points = new GameObject[5];
    public GameObject Cart, Theif, Lotus;

    public static Level3Scene Build()
    {
        var s = new Level3Scene();
        var rig = s.Rig = LevelRig.Build<Level3_UriAnimation>();
        GameObject uri = rig.Uri.gameObject;
        // The mute starts undraggable; the stage theory expects it draggable only once it is
        // unlocked (stages 3 and 4).
        rig.Mute.B_Dragable = false;
        rig.Reset.DragEffect = new GameObject("PinkEffect").AddComponent<ParticleSystem>();
        // Ground covers x -50 to 90 and Ground2 x 96 to 260, both with tops at y 0; the sign
        // collider, 6 wide and centred at 93, fills the gap at 90 to 96 exactly.
        LevelRig.Box("Ground", null, new Vector3(20, -0.5f, 0), new Vector3(140, 1, 40));
        LevelRig.Box("Ground2", null, new Vector3(178, -0.5f, 0), new Vector3(164, 1, 40));
        LevelRig.Box("Wall", null, new Vector3(-3, 2, 0), new Vector3(1, 4, 40), "Wall");

        var cam = new GameObject("Camera");
        // The rig is placed before the camera is parented, and Unity keeps a child's world
        // position when its parent changes.
        cam.transform.position = new Vector3(0, 0, -10);
        rig.MainCamera.transform.parent = cam.transform;
        var ca = cam.AddComponent<Level3_CameraAnimation>();
        (ca.MainCamera, ca.Player, ca.UIcont) = (rig.MainCamera, uri, rig.UI);

        var cp = s.Checkpoints = rig.CheckpointManager.AddComponent<Level3_CheckpointManager>();
        var em = s.Events = rig.EventManager.AddComponent<Level3_EventManager>();
        var am = s.Audio = new GameObject("AudioManager").AddComponent<Level3_AudioManager>();
        am.Mute = rig.Mute;
        s.Points[0] = new GameObject("CheckPoint0");
        for (int n = 1; n < 5; n++)
            (s.Points[n] = Trigger("CheckPoint" + n, CheckX[n])).AddComponent<CheckPoint>();

        var lc = s.Controller = new GameObject("LevelController").AddComponent<Level3_LevelController>();
        (lc.UICont, lc.Uri, lc.UriAnimator, lc.Camera, lc.Maincamera, lc.UIcamera, lc.CK, lc.uiMute, lc._level) =
            (rig.UI, uri, rig.UriAnimator, cam, rig.MainCamera, rig.UICamera, cp, rig.Mute, 2);
        lc.CheckPoint = s.Points;
        // Stages 0 and 1 put Uri in lane z 0 and later stages in z 1; for example stage 3 gives
        // (74, 1, 1).
        lc.PlayerPosition = CheckX.Select((x, i) => new Vector3(x, 1, i < 2 ? 0 : 1)).ToArray();
        // Camera x is 48·max(0, i−1): stages 0 and 1 stop at 0, stage 3 at 96 and stage 5 at 192.
        lc.CameraPosition = CheckX.Select((x, i) => new Vector3(48 * Math.Max(0, i - 1), 0, -10)).ToArray();
        (lc.MuteDefault, lc.MuteXDefault) = (new Sprite(), new Sprite());
        var title = new GameObject("ChapterTitle").AddComponent<ChapterTitle>();
        (title.LevelController, lc.Title) = (lc, title);

        var horse = new GameObject("Horse");
        horse.transform.position = new Vector3(-60, -8.3f, -8);
        horse.transform.eulerAngles = new Vector3(0, 90, 0);
        s.Horse = horse.AddComponent<Level3_Horse>();
        s.Cart = LevelRig.Child("Cart", horse, Vector3.zero);
        s.Cart.AddComponent<Animator>();
        (s.Horse.Camera, s.Horse.Cart, s.Horse.Player, lc.Horse) = (ca, s.Cart, uri, s.Horse);

        em.CS = rig.EventManager.AddComponent<CloundSave>();
        (em.Player, em.PlayerAnimator, em.UICont, em.Camera, em.CameraAnimation, em.Checkpoint, em.AM) =
            (uri, rig.UriAnimator, rig.UI, ca, ca, cp, am);
        (em.Mute, em.FeithBar, em.Reset, em.Pause, em.Exit) =
            (rig.Mute, rig.FaithBar.gameObject, rig.Reset.gameObject, rig.Pause.gameObject, rig.Exit.gameObject);
        em.LayerPosition = new float[] { 0, 0, 0, 1 };
        em.scene1event2 = EventAt("Scene1Event2", 6);
        EventAt("Scene1Event1", 12);
        em.scene2event3 = EventAt("Scene2Event3", 34);
        EventAt("Scene2Event4", 60);
        EventAt("Scene3Event1", 110);
        EventAt("Scene4Event2", 160);
        em.scene5event1 = EventAt("Scene5Event1", 190);

        // The same bird is referenced by the event manager, checkpoint manager and camera
        // animation; a retry must bring it back to this position.
        var bird = s.Bird = LevelRig.Sprite("Bird", null, new Vector3(53, 9, -12)).AddComponent<Level3_Bird>();
        (bird.Player, bird.Mute, bird.eventmanager, bird.AM, bird.UIfeithbar, bird.UIreset, em.Bird, cp.Bird, ca.Level3Bird) =
            (uri, rig.Mute, em, am, rig.FaithBar, rig.Reset, bird, bird, bird);
        (bird.MuteDefault, bird.MutePressed, bird.MuteDefaultUnlock, bird.MutePressedUnlock) = (new Sprite(), new Sprite(), new Sprite(), new Sprite());
        (bird.Scene2Event6 = EventAt("Scene2Event6", 38)).SetActive(false);

        // The tutorial trigger, 2 wide at x 44, is hidden until the level shows it; dropping the
        // mute at (44, 1) lands on it.
        var tut = s.Tutorial = Trigger("TutorialObject", 44, 2).AddComponent<Level3_TutorialObject>();
        (tut.Mute, tut.Player, tut.Reset, tut.Feithbar, tut.Pause, tut.Exit) = (rig.Mute, rig.Uri, em.Reset, em.FeithBar, em.Pause, em.Exit);
        (rig.Mute.TutorialObject = tut.gameObject).SetActive(false);

        // The shouting guy's trigger is centred at y 8, which is why the mute is dropped at (100,
        // 8).
        var guy = s.ShoutingGuy = Trigger("ShoutingGuy", 100, 2, 8).AddComponent<Level3_ShoutingGuy>();
        var sign = s.SignBoard = new GameObject("SignBoard").AddComponent<Level3_SignBoard>();
        sign.Animator_SignBoard = sign.gameObject.AddComponent<Animator>();
        (sign.Collider = LevelRig.Box("SignCollider", null, new Vector3(93, -0.5f, 0), new Vector3(6, 1, 40))).SetActive(false);
        (sign.CameraAnimation, sign.AM, ca.SignBoard, ca.Shoutingguy) = (ca, am, sign, guy);
        (guy.Mute, guy.AM, guy.achievement, guy.SignBoard, guy.SnapPositionIphone) = (rig.Mute, am, rig.Achievement, sign, new Vector3(4, 8, 1));

        // The guard's lane is z 15, behind Uri's. At walk speed 4 it covers the 8 units from x 150
        // to SnakePosition 142 in 2 s, inside the tests' 2.5 s wait.
        var guard = s.Guard = LevelRig.Box("Guard", null, new Vector3(150, 1, 15), new Vector3(2, 2, 2), "Untagged", 0, true).AddComponent<Level3_Guard>();
        guard.gameObject.AddComponent<CharacterController>();
        guard.transform.eulerAngles = new Vector3(0, 180, 0);
        (guard.WalkSpeed, guard.SnakePosition, guard.AM) = (4, new Vector3(142, 1, 15), am);
        // Dropping the mute at (140, 8) puts it on the snake guy; moving it to (126, 8) takes it
        // off again.
        var snake = s.SnakeGuy = Trigger("SnakeGuy", 140, 2, 8).AddComponent<Level3_SnakeGuy>();
        (snake.Mute, snake.Guard, snake.AM, snake.achievement, snake.SnapPositionIphone) = (rig.Mute, guard, am, rig.Achievement, new Vector3(-4, 8, 1));
        var cloth = s.Cloth = Trigger("Cloth", 150).AddComponent<Level3_JumpingCloth>();
        (cloth.animator, cloth.Uri, cloth.AM) = (cloth.gameObject.AddComponent<Animator>(), rig.Uri, am);

        var girl = LevelRig.Sprite("LotusGirl", null, new Vector3(196, 1, 2));
        girl.AddComponent<Animator>();
        var fg = s.FlowerGirl = girl.AddComponent<Level3_FlowerGirl>();
        (fg.PlayerAnimator, fg.UICont, fg.Checkpoint, fg.FlowerGirl, fg.AM, fg.Rendere, em.FlowerGirl) =
            (rig.UriAnimator, rig.UI, cp, girl, am, girl.GetComponent<SpriteRenderer>(), girl);
        (fg.ResetButton, fg.ResetSprite) = (rig.Reset.GetComponentInChildren<Animator>(), LevelRig.Sprite("ResetSprite", rig.Reset.gameObject, Vector3.zero));
        var model = (Level3_UriAnimation)rig.UriModel;
        (model.Theif = s.Theif = new GameObject("Theif")).SetActive(false);
        (em.Theif = s.Theif.AddComponent<Level3_Theif>()).Speed = 8;
        (model.LotusGirl, model.Lotus) = (girl, s.Lotus = new GameObject("Lotus"));

        // Placed at x -500, far from the street.
        var book = LevelRig.Box("Book", null, new Vector3(-500, 0, 0), new Vector3(1, 1, 1), "Untagged", 0, true).AddComponent<BookCharge>();
        (book.Player, book.FeithBar, book.ResetButton) = (rig.Uri, rig.FaithBar, rig.Reset.gameObject);
        var door = new GameObject("Door").AddComponent<DoorIn>();
        (cp.UICont, cp.Player, cp.Step, cp.Book, cp.Door, cp.Mute, cp.CameraAnimation, cp.Tutorialobject, cp.ShoutingGuy, cp.Guard, cp.SnakeGuy) =
            (rig.UI, rig.Uri, new[] { 1, 2, 2, 2 }, book, door.gameObject, rig.Mute, ca, tut, guy, guard, snake);
        LevelRig.Fill(lc, title, s.Horse, em, am, bird, tut, guy, sign, guard, snake, cloth, fg, ca, cp, book, door);
        return s;
    }

    /// <summary>
    /// Boxes are 4 high and 40 deep, so at the default y 2 a trigger spans y 0 to 4 and z -20 to
    /// 20, covering Uri's lanes and the guard's lane at z 15.
    /// </summary>
    static GameObject Trigger(string name, float x, float width = 1, float y = 2) =>
        LevelRig.Box(name, null, new Vector3(x, y, 0), new Vector3(width, 4, 40), "Untagged", 0, true);

    static GameObject EventAt(string name, float x)
    {
        var go = Trigger(name, x);
        go.AddComponent<Event>().Player = true;
        return go;
    }
}

public class Level3Tests : EngineTest
{
    [Fact]
    public void TheCartRideLeadsToTheFlowerGirlAndUnlocksTheNextChapter()
    {
        // No stage is written here; after 7 s Uri is still hidden in the cart, and he appears with
        // stage 1 saved and the cart's FallOff trigger sent.
        var s = Level3Scene.Build();
        var uri = s.Rig.Uri;
        EngineHost.Run(7f);
        Assert.Equal(4, PlayerPrefs.GetInt("Lastplaylevel"));
        Assert.False(uri.gameObject.activeSelf);
        RunUntil(() => uri.gameObject.activeSelf);
        Assert.Equal(1, PlayerPrefs.GetInt("Level3"));
        Assert.Contains("FallOff", EngineHost.Triggers(s.Cart.GetComponent<Animator>()));

        // Reaching checkpoint 2 saves stage 2 locally and to the cloud and moves Uri into lane z
        // 1.
        RunUntil(() => PlayerPrefs.GetInt("Level3") == 2, 40);
        Assert.False(s.Points[1].activeSelf);
        Assert.Equal(2, NPBinding.CloudServices.GetDouble("Level3"));
        Assert.Equal(1, uri.transform.position.z);

        RunUntil(() => s.Bird.Scene2Event6.activeSelf, 40);
        Assert.Contains("3: 100%", Achieved());
        // While the tutorial is up, the pause button is hidden; dropping the mute onto the
        // tutorial at (44, 1) hides it and brings back pause and reset.
        RunUntil(() => s.Tutorial.gameObject.activeSelf);
        Assert.False(s.Rig.Pause.gameObject.activeSelf);
        Drop(s.Rig.Mute, 44, 1);
        Assert.False(s.Tutorial.gameObject.activeSelf);
        Assert.True(s.Rig.Pause.gameObject.activeSelf && s.Rig.Reset.gameObject.activeSelf);
        // The mute's Jump trigger and Uri's Jumpping step are sent as messages; half a second
        // later Uri is above y 4, so the mute acted as a springboard.
        RunUntil(() => EngineHost.Triggers(s.Rig.Mute.GetComponentInChildren<Animator>()).Contains("Jump"));
        s.Rig.Mute.GetComponentInChildren<UIMuteAnimator>().SendMessage("Jump");
        s.Rig.UriModel.SendMessage("Jumpping");
        EngineHost.Run(0.5f);
        Assert.True(uri.transform.position.y > 4, "springboard " + uri.transform.position);
        RunUntil(() => PlayerPrefs.GetInt("Level3") == 3, 20);
        s.Rig.UriModel.SendMessage("EndJump");

        // Once the faith bar has pages, the mute goes onto the shouting guy; the sign collapses
        // and bridges the gap, so Uri reaches stage 4 still at y 1.
        RunUntil(() => s.Rig.FaithBar.GetCurrentPages() > 0, 40);
        Drop(s.Rig.Mute, 100, 8);
        RunUntil(() => EngineHost.Triggers(s.SignBoard.Animator_SignBoard).Contains("Collape"));
        s.SignBoard.SendMessage("EnableCollider");
        RunUntil(() => PlayerPrefs.GetInt("Level3") == 4, 20);
        Assert.Equal(1f, uri.transform.position.y, 2);

        RunUntil(() => s.Rig.FaithBar.GetCurrentPages() > 0, 20);
        // The mute on the snake guy gives "4: 100%" and draws the guard to x 142 before the cloth
        // is ready to jump.
        Drop(s.Rig.Mute, 140, 8);
        Assert.Contains("4: 100%", Achieved());
        RunUntil(() => s.Cloth.animator.GetBool("Jump"));
        Assert.Equal(142f, s.Guard.transform.position.x, 0);
        // The cloth lifts Uri above y 4, after which stage 5 is saved and exactly four Pass3
        // events have been logged.
        s.Cloth.SendMessage("Jump");
        s.Rig.UriModel.SendMessage("Jumpping");
        EngineHost.Run(0.5f);
        Assert.True(uri.transform.position.y > 4, "cloth " + uri.transform.position);
        RunUntil(() => PlayerPrefs.GetInt("Level3") == 5, 20);
        Assert.Equal(5, NPBinding.CloudServices.GetDouble("Level3"));
        Assert.Equal(new[] { "Pass3-1", "Pass3-2", "Pass3-3", "Pass3-4" }, EngineHost.AnalyticsEvents);

        // Once the cinematic starts, TheifRun hides the lotus within 2 s, and EndAnimation sends
        // StartPink to the reset button and moves it to (-19, 9, 1).
        RunUntil(() => s.Rig.UriAnimator.GetBool("Level3Cinematic"), 20);
        s.Rig.UriModel.SendMessage("TheifRun");
        EngineHost.Run(2f);
        Assert.False(s.Lotus.activeSelf);
        s.FlowerGirl.SendMessage("EndAnimation");
        Assert.Contains("StartPink", EngineHost.Triggers(s.FlowerGirl.ResetButton));
        Assert.Equal(new Vector3(-19, 9, 1), s.Rig.Reset.transform.localPosition);
        // After ChaseTheif, 6 s is enough to unlock level 3, log Pass3-5 and load build index 1.
        s.Rig.UriModel.SendMessage("ChaseTheif");
        EngineHost.Run(6f);
        Assert.Equal(3, PlayerPrefs.GetInt("UnlockedLevel"));
        Assert.Equal("Pass3-5", EngineHost.AnalyticsEvents.Last());
        Assert.Equal(new[] { 1 }, EngineHost.SceneLoads);
    }

    [Fact]
    public void StageOneDropsUriFromTheCartIntoTheFirstCheckpoint()
    {
        PlayerPrefs.SetInt("Level3", 1);
        var s = Level3Scene.Build();
        EngineHost.Step();
        Assert.False(s.Rig.Uri.gameObject.activeSelf);
        Assert.Equal(7f, s.Rig.MainCamera.orthographicSize);
        Assert.Equal(new Vector3(-18, -8.3f, -8), s.Horse.transform.localPosition);
        Assert.False(s.Points[1].activeSelf);
        RunUntil(() => s.Points[1].activeSelf);
        RunUntil(() => s.Rig.Uri.gameObject.activeSelf);
        Assert.Equal(s.Controller.PlayerPosition[1], s.Rig.Uri.transform.localPosition);
        EngineHost.Step();
        Assert.False(s.Points[1].activeSelf);
    }

    [Theory]
    [InlineData(2, true)]
    [InlineData(3, false)]
    [InlineData(4, false)]
    public void AMidChapterStagePlacesUriInItsCheckpointAndArmsItAfterTheFade(int stage, bool muteLocked)
    {
        PlayerPrefs.SetInt("Level3", stage);
        var s = Level3Scene.Build();
        EngineHost.Step();
        Assert.Equal(s.Controller.CameraPosition[stage], s.Controller.Camera.transform.localPosition);
        Assert.Equal(s.Controller.PlayerPosition[stage], s.Rig.Uri.transform.localPosition);
        Assert.Equal(muteLocked, s.Controller.Mute.sprite == s.Controller.MuteDefault);
        Assert.Equal(!muteLocked, s.Rig.Mute.B_Dragable);
        Assert.False(s.Points[stage].activeSelf);
        RunUntil(() => s.Points[stage].activeSelf);
        EngineHost.Step();
        Assert.False(s.Points[stage].activeSelf);
        Assert.Equal(2, s.Rig.FaithBar.TotalPages);
    }

    [Fact]
    public void TheLastStageShowsTheCinematicBarsAndLetsUriWalkAfterTheFade()
    {
        PlayerPrefs.SetInt("Level3", 5);
        var s = Level3Scene.Build();
        EngineHost.Run(6f);
        Assert.Equal(13f, s.Controller.Camera.GetComponent<CameraAnimation>().TopBar.transform.localPosition.y, 2);
        Assert.Equal(170f, s.Rig.Uri.transform.position.x, 2);
        RunUntil(() => s.Rig.Uri.transform.position.x > 171);
    }

    [Fact]
    public void ARetryAfterTheBirdLocksTheMuteAgain()
    {
        PlayerPrefs.SetInt("Level3", 2);
        var s = Level3Scene.Build();
        EngineHost.Run(7f);
        s.Events.SendMessage("Scene2Event3");
        EngineHost.Run(7f);
        Assert.True(s.Rig.Mute.B_Dragable && s.Events.MuteUnlock);
        Assert.Equal(s.Bird.MuteDefaultUnlock, s.Bird.MuteDefaultRenderer.sprite);
        Assert.False(s.Bird.gameObject.activeSelf);
        s.Rig.UI.ResetLevel();
        EngineHost.Run(2.5f);
        Assert.True(s.Bird.gameObject.activeSelf);
        Assert.Equal(new Vector3(53, 9, -12), s.Bird.transform.localPosition);
        Assert.False(s.Rig.Mute.B_Dragable || s.Events.MuteUnlock || s.Bird.Scene2Event6.activeSelf);
        Assert.Equal(s.Bird.MuteDefault, s.Bird.MuteDefaultRenderer.sprite);
        Assert.Equal(28f, s.Rig.Uri.transform.position.x, 1);
    }

    [Fact]
    public void ARetryAtTheSignPutsItBackUpAndTheMuteBringsItDownAgain()
    {
        PlayerPrefs.SetInt("Level3", 3);
        var s = Level3Scene.Build();
        var sign = s.SignBoard.Animator_SignBoard;
        RunUntil(() => s.Rig.FaithBar.GetCurrentPages() > 0, 40);
        Drop(s.Rig.Mute, 100, 8);
        RunUntil(() => EngineHost.Triggers(sign).Contains("Collape"));
        s.SignBoard.SendMessage("EnableCollider");
        Assert.True(s.Audio.SFX[3].isPlaying);
        s.Rig.UI.ResetLevel();
        EngineHost.Run(2.5f);
        Assert.False(s.SignBoard.Collider.activeSelf);
        Assert.True(s.SignBoard.TopCollider.activeSelf);
        Assert.Equal("Reset", EngineHost.Triggers(sign).Last());
        Assert.False(s.Audio.SFX[3].isPlaying || s.ShoutingGuy.Crowd.GetBool("StartAnimation"));
        Assert.Equal(74f, s.Rig.Uri.transform.position.x, 1);
        Drop(s.Rig.Mute, 100, 8);
        RunUntil(() => EngineHost.Triggers(sign).Count(t => t == "Collape") == 2);
    }

    [Fact]
    public void TheGuardWatchesTheSnakeOnlyWhileTheMuteStaysOnItsCharmer()
    {
        PlayerPrefs.SetInt("Level3", 4);
        var s = Level3Scene.Build();
        RunUntil(() => s.Rig.FaithBar.GetCurrentPages() > 0);
        Drop(s.Rig.Mute, 140, 8);
        EngineHost.Run(2.5f);
        Assert.Equal(142f, s.Guard.transform.position.x, 0);
        Assert.False(s.Guard.animator.GetBool("Walk"));
        Assert.True(s.SnakeGuy.snake1.GetBool("Unpause"));
        Assert.DoesNotContain("4: 100%", Achieved());
        // Moving the mute to x 126 sends the guard back to 150 facing 180°, pauses the snake and
        // stops its sound.
        Drop(s.Rig.Mute, 126, 8);
        EngineHost.Run(3.5f);
        Assert.Equal(150f, s.Guard.transform.position.x, 0);
        Assert.False(s.SnakeGuy.snake1.GetBool("Unpause") || s.Audio.SFX[4].isPlaying);
        Assert.Equal(180f, s.Guard.transform.eulerAngles.y, 0);
    }

    [Fact]
    public void ARetryAtTheSnakeSendsTheGuardHomeAndStillsTheSnakes()
    {
        PlayerPrefs.SetInt("Level3", 4);
        var s = Level3Scene.Build();
        RunUntil(() => s.Rig.FaithBar.GetCurrentPages() > 0);
        Drop(s.Rig.Mute, 140, 8);
        EngineHost.Run(2.5f);
        s.Rig.UI.ResetLevel();
        EngineHost.Run(2.5f);
        Assert.Equal(new Vector3(150, 1, 15), s.Guard.transform.position);
        Assert.Contains("Initial", EngineHost.Triggers(s.SnakeGuy.snake1));
        Assert.False(s.SnakeGuy.snake1.GetBool("Unpause") || s.Audio.SFX[4].isPlaying);
        Assert.Equal(124f, s.Rig.Uri.transform.position.x, 1);
    }

    [Fact]
    public void TheGuardKillsUriWhoWalksIntoHim()
    {
        PlayerPrefs.SetInt("Level3", 4);
        var s = Level3Scene.Build();
        s.Guard.transform.position = new Vector3(130, 1, 1);
        RunUntil(() => s.Rig.Uri.b_Die, 20);
        Assert.Contains("HitFront", EngineHost.Triggers(s.Rig.UriAnimator));
        Assert.True(s.Guard.animator.GetBool("Hit") && s.Audio.SFX[1].isPlaying);
    }

    [Fact]
    public void TheFlowerGirlKeepsAHigherUnlockAndStillLeavesForTheBook()
    {
        PlayerPrefs.SetInt("Level3", 5);
        PlayerPrefs.SetInt("OldUnlockedLevel", 4);
        PlayerPrefs.SetInt("UnlockedLevel", 4);
        var s = Level3Scene.Build();
        EngineHost.Run(6f);
        s.FlowerGirl.StartFadeOut();
        EngineHost.Run(5.5f);
        Assert.Equal(4, PlayerPrefs.GetInt("UnlockedLevel"));
        Assert.Equal(new[] { 1 }, EngineHost.SceneLoads);
    }

    [Fact]
    public void UriLooksUpAtTheGuardFromTheDeadEndUntilTheMuteIsHis()
    {
        PlayerPrefs.SetInt("Level3", 2);
        var s = Level3Scene.Build();
        var uri = s.Rig.Uri;
        EngineHost.Run(7f);
        s.Events.SendMessage("Scene2Event1");
        Assert.DoesNotContain("LookUp", EngineHost.Triggers(s.Rig.UriAnimator));
        uri.TurnLeft();
        s.Events.SendMessage("Scene2Event1");
        Assert.Contains("LookUp", EngineHost.Triggers(s.Rig.UriAnimator));
        EngineHost.Run(3.5f);
        Assert.Equal(1, uri.Direction);
        // With the mute unlocked the event adds no second LookUp; Uri stops, then after 3.1 s
        // faces right and walks.
        s.Events.MuteUnlock = true;
        uri.TurnLeft();
        s.Events.SendMessage("Scene2Event1");
        Assert.Single(EngineHost.Triggers(s.Rig.UriAnimator), "LookUp");
        Assert.False(s.Rig.UriAnimator.GetBool("Walking"));
        EngineHost.Run(3.1f);
        Assert.True(uri.Direction == 1 && s.Rig.UriAnimator.GetBool("Walking"));
    }

    [Fact]
    public void AHintHoldsUriWithoutTheButtonsForEightSeconds()
    {
        PlayerPrefs.SetInt("Level3", 5);
        var s = Level3Scene.Build();
        EngineHost.Run(7f);
        foreach (var (hint, shown) in new[] { ("Scene2Event5", s.Events.Hint1), ("Scene3Event2", s.Events.Hint2) })
        {
            s.Events.SendMessage(hint);
            EngineHost.Run(1f);
            Assert.False(s.Rig.UriAnimator.GetBool("Walking"));
            Assert.Equal(0f, Alpha(s.Rig.Mute.gameObject));
            EngineHost.Run(7.1f);
            Assert.True(s.Rig.UriAnimator.GetBool("Walking"));
            Assert.False(shown.activeSelf);
            EngineHost.Run(2f);
            Assert.Equal(1f, Alpha(s.Rig.Mute.gameObject));
        }
    }

    /// <summary>Drags the button onto the world point; its triggers meet there a frame later.</summary>
    static void Drop(UIBaseClass button, float x, float y)
    {
        // z 0 lies within every trigger's 40-unit depth, so only x and y decide what the button
        // lands on.
        LevelRig.DragTo(button, new Vector3(x, y, 0));
        EngineHost.Step();
    }
}
