/*
 * Runs level mechanics end to end in a stepped engine host. Each test builds a rig around the Uri
 * character, lays out tagged box colliders, and then releases movement or drives the UI buttons
 * with taps, presses, drags and releases. It advances simulated time with Step, Run or RunUntil
 * and asserts on positions, flags, animator triggers, page counts, Time.timeScale and scene loads.
 * Each assert depends on the exact amount of time run before it, so changing a Run duration can
 * move a check past the state it tests. The Target<T> helper builds the snap targets that the
 * door-button test drops the four buttons onto.
 */
using UnityEngine;
using Xunit;

public class MechanicsTests : EngineTest
{

    [Fact]
    public void UriWalksAndTurnsAtAWall()
    {
        // The Ground box is centred at y=-0.5 with height 1, so its top is at y=0, and a Uri
        // standing on it reads y=1 in the asserts.
        var rig = LevelRig.Build<UriAnimation_Level1>();
        LevelRig.Box("Ground", null, new Vector3(0, -0.5f, 0), new Vector3(60, 1, 4));
        // The Wall is centred at x=6 with width 1, so it spans x 5.5 to 6.5, and the final assert
        // checks that Uri ends up left of its near face.
        LevelRig.Box("Wall", null, new Vector3(6, 2, 0), new Vector3(1, 6, 4), "Wall");
        // One frame runs with the level in place before movement is released.
        EngineHost.Step();
        rig.Uri.UnPauseMovement();
        EngineHost.Run(1f);
        var x1 = rig.Uri.transform.position.x;
        // After one second Uri must be past x=3 while keeping his standing height of 1 (two
        // decimal places).
        Assert.True(x1 > 3, "walked " + rig.Uri.transform.position);
        Assert.Equal(1f, rig.Uri.transform.position.y, 2);
        // Two more seconds take him into the wall, so Direction must have flipped to -1 and x must
        // be back below the wall's face at 5.5.
        EngineHost.Run(2f);
        Assert.Equal(-1, rig.Uri.Direction);
        Assert.True(rig.Uri.transform.position.x < 5.5f, "turned " + rig.Uri.transform.position);
    }

    [Fact]
    public void UriLandsCrossesAPenetrateFloorAndJumpsFromAJumpingPlatformUnderARoof()
    {
        var rig = LevelRig.Build<UriAnimation_Level1>();
        // Uri starts 4 units up so that the first run checks his fall and landing on the Ground.
        rig.Uri.transform.position = new Vector3(0, 4, 0);
        // This Ground spans x -2 to 6, with its top at y=0.
        LevelRig.Box("Ground", null, new Vector3(2, -0.5f, 0), new Vector3(8, 1, 4));
        // The PenetrateFloor box spans x 6 to 12 and starts as a trigger, and the test watches its
        // isTrigger flag flip as Uri passes over it.
        var floor = LevelRig.Box("Floor", null, new Vector3(9, -0.5f, 0), new Vector3(6, 1, 4), "PenetrateFloor", trigger: true).GetComponent<BoxCollider>();
        // The JumpingPlatform is centred at y=-4.5 with height 1, so its top is at y=-4 and Uri
        // stands on it at y=-3. It spans x 12 to 24.
        LevelRig.Box("Spring", null, new Vector3(18, -4.5f, 0), new Vector3(12, 1, 4), "JumpingPlatform");
        // The Roof spans x 17 to 21 and y 0 to 1, so it sits above the spring.
        LevelRig.Box("Roof", null, new Vector3(19, 0.5f, 0), new Vector3(4, 1, 4), "Roof");
        // Uri is still paused here, so half a second only lets him drop from y=4 onto the Ground.
        EngineHost.Run(0.5f);
        Assert.True(rig.Uri.GetComponent<CharacterController>().isGrounded);
        Assert.Equal(1f, rig.Uri.transform.position.y, 2);
        rig.Uri.UnPauseMovement();
        EngineHost.Run(2f);
        // While Uri walks over the penetrate floor, it has turned solid and holds him at y=1.
        Assert.False(floor.isTrigger, "solid under " + rig.Uri.transform.position);
        Assert.Equal(1f, rig.Uri.transform.position.y, 2);
        EngineHost.Run(1.5f);
        // Once he is past it, the floor is a trigger again and Uri has fallen to the spring top,
        // reading y=-4+1=-3.
        Assert.True(floor.isTrigger);
        Assert.Equal(-3f, rig.Uri.transform.position.y, 2);
        // Landing on the JumpingPlatform records exactly one JumpOld trigger on Uri's animator.
        Assert.Equal(new[] { "JumpOld" }, EngineHost.Triggers(rig.UriAnimator));
        EngineHost.Run(1f);
        // Jumpping is sent to the model directly to start the jump.
        rig.UriModel.SendMessage("Jumpping");
        float top = -3;
        // The Step call sits in the loop increment, so the first sample is taken before any step
        // and the peak height is tracked over 15 frames.
        for (int i = 0; i < 15; i++, EngineHost.Step()) top = System.Math.Max(top, rig.Uri.transform.position.y);
        // The peak must rise only 0.5 to 1 unit above the standing height of -3, and Uri must be
        // back at -3 after the loop.
        Assert.InRange(top, -2.5f, -2f);
        Assert.Equal(-3f, rig.Uri.transform.position.y, 2);
    }

    [Fact]
    public void DoorsAndATransferTriggerMoveUriBetweenLayers()
    {
        var rig = LevelRig.Build<UriAnimation_Level1>();
        // The Ground is 40 deep, so Uri stays supported when a layer change moves him in z.
        LevelRig.Box("Ground", null, new Vector3(0, -0.5f, 0), new Vector3(80, 1, 40));
        var em = rig.EventManager.AddComponent<EventManager>();
        (em.LayerPosition, em.Player) = (new float[] { 0, 5 }, rig.Uri.gameObject);
        // The transfer trigger at x=3 spans the full depth, so Uri crosses it whatever his z.
        var transfer = LevelRig.Box("Transfer", null, new Vector3(3, 1, 0), new Vector3(1, 2, 40), "Untagged", 0, true).AddComponent<EventTransferLayer>();
        (transfer.Layer, transfer.EventManager) = (2, em);
        var door = LevelRig.Box("DoorOut", null, new Vector3(20, 1, 0), new Vector3(1, 2, 40), "Untagged", 0, true);
        (door.AddComponent<DoorOut>().Player, door.GetComponent<DoorOut>().TurnRight) = (rig.Uri.gameObject, true);
        // DoorOut at x=20 starts inactive, and the test later expects DoorIn to switch it on.
        door.SetActive(false);
        // DoorIn at x=8 gets the exit door and a target height and z. Those values, y=1 and z=0,
        // are what the later Near check at (20, 1, 0) expects.
        var doorIn = LevelRig.Box("DoorIn", null, new Vector3(8, 1, 0), new Vector3(1, 2, 40), "Untagged", 0, true).AddComponent<DoorIn>();
        (doorIn.door, doorIn.Player, doorIn.PlayerYPosition, doorIn.PlayerZposition) = (door, rig.Uri.gameObject, 1, 0);
        EngineHost.Step();
        rig.Uri.UnPauseMovement();
        EngineHost.Run(1f);
        // After one second Uri has crossed the transfer trigger and moved to z=5.
        Assert.Equal(5f, rig.Uri.transform.position.z);
        EngineHost.Run(1f);
        Assert.True(door.activeSelf);
        // By now Uri has reached DoorIn, and the next second checks that he holds still at the
        // door.
        var x = rig.Uri.transform.position.x;
        EngineHost.Run(1f);
        Assert.Equal(x, rig.Uri.transform.position.x);
        EngineHost.Run(0.6f);
        // After a further 0.6 seconds he appears at DoorOut's position and is back at z=0.
        Near(new Vector3(20, 1, 0), rig.Uri.transform.position);
        EngineHost.Run(1f);
        Assert.False(door.activeSelf);
        // DoorOut deactivates again, and Uri walks beyond its far face at x=20.5.
        Assert.True(rig.Uri.transform.position.x > 20.5f, "walks on from " + rig.Uri.transform.position);
    }

    [Fact]
    public void AButtonHeldWithAPageLeftIsDraggedWhileTimeStandsAndItsReleaseSpendsThePage()
    {
        // The rig is built with 1, and the release below leaves GetCurrentPages at 0, so this test
        // spends one page.
        var rig = LevelRig.Build<UriAnimation_Level1>(1);
        var mute = rig.Mute;
        EngineHost.Step();
        rig.UI.Spawn();
        // Press holds the button down without releasing it, so the following runs measure how long
        // the hold lasts.
        EngineHost.Press(mute.gameObject);
        EngineHost.Run(0.1f);
        // After 0.1 seconds of holding, the button is not dragging yet.
        Assert.False(mute.B_Drag);
        EngineHost.Run(0.1f);
        // At 0.2 seconds the button has lifted to (-8, 11, 1), and its collider is off. The pause
        // effect is growing, but time still runs at full scale.
        Assert.Equal(new Vector3(-8, 11, 1), mute.transform.localPosition);
        Assert.False(mute.GetComponent<BoxCollider>().enabled);
        Assert.InRange(mute.DragPauseEffect.transform.localScale.x, 1.5f, 5.5f);
        Assert.Equal(1f, Time.timeScale);
        EngineHost.Run(0.2f);
        // At 0.4 seconds the effect has reached scale 6 and time is frozen.
        Assert.Equal(6f, mute.DragPauseEffect.transform.localScale.x);
        Assert.Equal(0f, Time.timeScale);
        // A drag to a far-off screen point leaves the button at (-22.5, 12, 1) rather than
        // following the pointer.
        EngineHost.Drag(new Vector2(-100, 5000));
        EngineHost.Step();
        Assert.Equal(new Vector3(-22.5f, 12, 1), mute.transform.localPosition);
        // Dragging to the screen point of world (3, -1.5, 0) lands the button at local (3, 0, 1).
        EngineHost.Drag(LevelRig.ScreenPoint(new Vector3(3, -1.5f, 0)));
        EngineHost.Step();
        Near(new Vector3(3, 0, 1), mute.transform.localPosition);
        // Releasing restores the time scale and the collider and takes the page. Mute stays false,
        // so a drag-release does not toggle mute.
        EngineHost.Release();
        EngineHost.Step();
        Assert.Equal(1f, Time.timeScale);
        Assert.True(mute.GetComponent<BoxCollider>().enabled);
        Assert.Equal(0, rig.FaithBar.GetCurrentPages());
        Assert.False(mute.Mute);
        EngineHost.Run(0.5f);
        // Within half a second of the release, the pause effect has shrunk back to scale 0.
        Assert.Equal(0f, mute.DragPauseEffect.transform.localScale.x);
        // With no page left, holding Pause for half a second leaves it at (-4, 9.5, 1) and time
        // keeps running.
        EngineHost.Press(rig.Pause.gameObject);
        EngineHost.Run(0.5f);
        Assert.Equal(new Vector3(-4, 9.5f, 1), rig.Pause.transform.localPosition);
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void MuteTapsMuteTheLevelAndDroppedInUrisWayItIsASpringboardAgainAfterEachLanding()
    {
        var rig = LevelRig.Build<UriAnimation_Level1>();
        LevelRig.Box("Ground", null, new Vector3(0, -0.5f, 0), new Vector3(60, 1, 4));
        // This wall spans x 10.5 to 11.5, which is past the drop point, so Uri turns there and
        // comes back over the button.
        LevelRig.Box("Wall", null, new Vector3(11, 2, 0), new Vector3(1, 6, 4), "Wall");
        var am = new GameObject("AudioManager").AddComponent<AudioManager>();
        // The AudioManager gets the rig's mute button before Fill, and the taps below then show in
        // its first SFX source.
        am.Mute = rig.Mute;
        LevelRig.Fill(am);
        EngineHost.Step();
        rig.UI.Spawn();
        // Each tap toggles both the mute logo and SFX[0].mute, so two taps restore both.
        Tap(rig.Mute.gameObject);
        Assert.True(rig.Mute.MuteLogo.activeSelf);
        Assert.True(am.SFX[0].mute);
        Tap(rig.Mute.gameObject);
        Assert.False(rig.Mute.MuteLogo.activeSelf);
        Assert.False(am.SFX[0].mute);
        var button = rig.Mute.GetComponentInChildren<Animator>();
        // The mute button is dropped at x=5 in Uri's path.
        LevelRig.DragTo(rig.Mute, new Vector3(5, 0.5f, 0));
        EngineHost.Run(1.1f);
        // About 1.1 seconds later Uri reaches it, and the button's animator records one Jump
        // trigger.
        Assert.Equal(new[] { "Jump" }, EngineHost.Triggers(button));
        // Forwarding Jump to the button's object sets Uri's Jumpping bool. Sending Jumpping to the
        // model then starts the jump, which clears y=3 within 0.4 seconds.
        button.gameObject.SendMessage("Jump");
        Assert.True(rig.UriAnimator.GetBool("Jumpping"));
        rig.UriModel.SendMessage("Jumpping");
        EngineHost.Run(0.4f);
        Assert.True(rig.Uri.transform.position.y > 3, "jumped to " + rig.Uri.transform.position);
        EngineHost.Run(1f);
        Assert.Equal(1f, rig.Uri.transform.position.y, 2);
        // LandingStop holds Uri in place. The half-second check confirms x does not change until
        // LandingUnpause is sent.
        rig.UriModel.SendMessage("LandingStop");
        var x = rig.Uri.transform.position.x;
        EngineHost.Run(0.5f);
        Assert.Equal(x, rig.Uri.transform.position.x);
        rig.UriModel.SendMessage("LandingUnpause");
        EngineHost.Run(3f);
        // In three seconds Uri reaches the wall, turns to Direction -1 and crosses the button
        // again, which produces the second Jump trigger.
        Assert.Equal(-1, rig.Uri.Direction);
        Assert.Equal(new[] { "Jump", "Jump" }, EngineHost.Triggers(button));
    }

    [Fact]
    public void PauseTapsOpenAndCloseThePauseMenuAndDroppedInUrisWayItHoldsHimUntilDraggedAway()
    {
        var rig = LevelRig.Build<UriAnimation_Level1>();
        LevelRig.Box("Ground", null, new Vector3(0, -0.5f, 0), new Vector3(60, 1, 4));
        EngineHost.Step();
        rig.UI.Spawn();
        // A one-second filter fade starts here, and the pause checks below show that it stalls
        // while time is frozen.
        rig.UI.FilterFadeOut(1f);
        Tap(rig.Pause.gameObject);
        // Opening the pause menu shows its filter, sets the time scale to 0 and disables the mute
        // button's collider.
        Assert.True(rig.Pause.PauseMenu.activeSelf && rig.PauseFilter.activeSelf);
        Assert.Equal(0f, Time.timeScale);
        Assert.False(rig.Mute.GetComponent<BoxCollider>().enabled);
        var alpha = Alpha(rig.Fade.gameObject);
        EngineHost.Run(1f);
        // With the time scale at 0, a full second of running leaves the fade alpha unchanged.
        Assert.Equal(alpha, Alpha(rig.Fade.gameObject));
        Tap(rig.Pause.gameObject);
        Assert.False(rig.Pause.PauseMenu.activeSelf || rig.PauseFilter.activeSelf);
        Assert.Equal(1f, Time.timeScale);
        Assert.True(rig.Mute.GetComponent<BoxCollider>().enabled);
        EngineHost.Run(1f);
        // Once time runs again, the remaining fade completes within a second.
        Assert.Equal(0f, Alpha(rig.Fade.gameObject));
        Tap(rig.Pause.gameObject);
        // Escape closes a menu opened by a tap and restores both the time scale and the mute
        // collider.
        EngineHost.KeyDown(KeyCode.Escape);
        EngineHost.Step();
        Assert.False(rig.Pause.PauseMenu.activeSelf);
        Assert.Equal(1f, Time.timeScale);
        Assert.True(rig.Mute.GetComponent<BoxCollider>().enabled);
        // The Pause button is dropped at x=5 in Uri's path.
        LevelRig.DragTo(rig.Pause, new Vector3(5, 1, 0));
        EngineHost.Run(1.5f);
        var x = rig.Uri.transform.position.x;
        Assert.True(x > 3.5f, "walked to " + x);
        EngineHost.Run(1f);
        // For the next second Uri holds his x, his animator is disabled and Pause becomes a child
        // of Uri's transform with its Pause bool set.
        Assert.Equal(x, rig.Uri.transform.position.x);
        Assert.False(rig.UriAnimator.enabled);
        Assert.Same(rig.Uri.transform, rig.Pause.transform.parent);
        Assert.True(rig.Pause.GetComponentInChildren<Animator>().GetBool("Pause"));
        // Dragging Pause away releases him, and he moves more than a unit within half a second.
        LevelRig.DragTo(rig.Pause, new Vector3(-5, 5, 0));
        EngineHost.Run(0.5f);
        Assert.True(rig.Uri.transform.position.x > x + 1, "walks on from " + rig.Uri.transform.position);
        Assert.True(rig.UriAnimator.enabled);
    }

    [Fact]
    public void AnExitTapAsksToQuitWhereNoCarriesOnAndYesFadesToTheLevelBook()
    {
        var rig = LevelRig.Build<UriAnimation_Level1>();
        // The Y button's Ck1 field gets a newly added CheckpointManager_Level1, which is set
        // before the first Step.
        rig.Exit.Y.GetComponent<UIButton>().Ck1 = rig.CheckpointManager.AddComponent<CheckpointManager_Level1>();
        // The fade sprite starts fully transparent, so the alpha of 1 asserted later comes from
        // the quit fade.
        rig.Fade.GetComponent<SpriteRenderer>().color = new Color(0, 0, 0, 0);
        EngineHost.Step();
        Tap(rig.Exit.gameObject);
        // An exit tap shows the quit prompt, both answers and the filter, freezes time and
        // disables the mute collider.
        Assert.True(rig.Exit.Quit.activeSelf && rig.Exit.Y.activeSelf && rig.Exit.N.activeSelf && rig.PauseFilter.activeSelf);
        Assert.Equal(0f, Time.timeScale);
        Assert.False(rig.Mute.GetComponent<BoxCollider>().enabled);
        // Answering N hides the prompt and restores the time scale and the collider.
        Tap(rig.Exit.N);
        Assert.False(rig.Exit.Quit.activeSelf || rig.Exit.Y.activeSelf || rig.PauseFilter.activeSelf);
        Assert.Equal(1f, Time.timeScale);
        Assert.True(rig.Mute.GetComponent<BoxCollider>().enabled);
        Tap(rig.Exit.gameObject);
        Tap(rig.Exit.Y);
        // After Y the time scale is 1, so the fade that follows advances with the Run calls.
        Assert.Equal(1f, Time.timeScale);
        // At 2.1 seconds the screen is fully faded but no scene has loaded yet. By 2.5 seconds
        // exactly one load of scene index 1 is recorded.
        EngineHost.Run(2.1f);
        Assert.Equal(1f, Alpha(rig.Fade.gameObject));
        Assert.Empty(EngineHost.SceneLoads);
        EngineHost.Run(0.4f);
        Assert.Equal(new[] { 1 }, EngineHost.SceneLoads);
    }

    [Fact]
    public void DroppedOnAnExitWallTheExitIsADoorThatTakesUriToTheOtherLayerAndBack()
    {
        var rig = LevelRig.Build<UriAnimation_Level1>();
        LevelRig.Box("Ground", null, new Vector3(0, -0.5f, 0), new Vector3(80, 1, 40));
        // The wall at x=-3 spans the full 40 depth, so it stands at both z=0 and z=5.
        LevelRig.Box("Wall", null, new Vector3(-3, 2, 0), new Vector3(1, 6, 40), "Wall");
        // The ExitWall trigger at x=6 is only 1 deep. DoorZPosition 3 becomes the z of the opened
        // door.
        var wall = LevelRig.Box("ExitWall", null, new Vector3(6, 2, 0), new Vector3(2, 4, 1), "ExitWall", 0, true).AddComponent<ExitLayer>();
        (wall.Exit, wall.DoorZPosition, wall.LeftOut) = (rig.Exit, 3, true);
        var transfer = rig.Exit.GetComponentInChildren<UIExitFunction>().GetComponent<BoxCollider>();
        // Making the exit function's collider 20 deep lets it reach Uri at both z=0 and z=5.
        transfer.size = new Vector3(1, 1, 20);
        EngineHost.Step();
        rig.UI.Spawn();
        // Dropping the exit on the wall opens the door at once, shows ExitDoor at local z 3 and
        // records a Start trigger.
        LevelRig.DragTo(rig.Exit, new Vector3(6, 1, 0));
        EngineHost.Step();
        Assert.True(rig.Exit.b_DoorOpen && rig.Exit.ExitDoor.activeSelf);
        Assert.Equal(3f, rig.Exit.ExitDoor.transform.localPosition.z);
        Assert.Equal(new[] { "Start" }, EngineHost.Triggers(rig.Exit.ExitDoor.GetComponent<Animator>()));
        // The animation event names are sent by hand. animationStartIn hides the exit button's own
        // sprite.
        rig.Exit.ExitDoor.SendMessage("animationStartIn");
        Assert.False(rig.Exit.GetComponent<SpriteRenderer>().enabled);
        // 2.5 seconds later the exit fade is past half, but Uri is still at z=0.
        EngineHost.Run(2.5f);
        Assert.True(Alpha(rig.Exit.ExitFade) > 0.5f);
        Assert.Equal(0f, rig.Uri.transform.position.z);
        EngineHost.Run(0.6f);
        // After another 0.6 seconds he is at z=5, facing -1, with the exit on layer 2. His cloth
        // sprite's red channel reads 0.
        Assert.Equal((5f, -1, 2), (rig.Uri.transform.position.z, rig.Uri.Direction, rig.Exit.CurrentLayer));
        Assert.Equal(0f, rig.Uri.Uriclothobject.GetComponent<SpriteRenderer>().color.r);
        rig.Exit.ExitDoor.SendMessage("animationStartOut");
        // animationStartOut brings the exit fade to full alpha.
        Assert.Equal(1f, Alpha(rig.Exit.ExitFade));
        EngineHost.Run(5f);
        // Five seconds later Uri is back at z=0, facing +1, with the exit on layer 1 and the fade
        // cleared.
        Assert.Equal((0f, 1, 1), (rig.Uri.transform.position.z, rig.Uri.Direction, rig.Exit.CurrentLayer));
        Assert.Equal(0f, Alpha(rig.Exit.ExitFade));
        var x = rig.Uri.transform.position.x;
        EngineHost.Run(1.2f);
        // Uri walks more than half a unit in 1.2 seconds, so he is moving again after the round
        // trip.
        Assert.True(rig.Uri.transform.position.x > x + 0.5f, "walks on from " + x);
        // Dragging the exit off the wall closes the door. animationEnd then hides the door and
        // shows the button sprite again.
        LevelRig.DragTo(rig.Exit, new Vector3(-10, 5, 0));
        Assert.False(rig.Exit.b_DoorOpen);
        rig.Exit.ExitDoor.SendMessage("animationEnd");
        Assert.False(rig.Exit.ExitDoor.activeSelf);
        Assert.True(rig.Exit.GetComponent<SpriteRenderer>().enabled);
    }

    [Fact]
    public void SpentPagesLeaveTheBarGreyTheButtonsAndShowThePetalsUntilABookChargeAddsAPage()
    {
        var rig = LevelRig.Build<UriAnimation_Level1>(2);
        LevelRig.Box("Ground", null, new Vector3(0, -0.5f, 0), new Vector3(60, 1, 4));
        // The petal is a child sprite of the reset button at local (1, 0, 0), and it starts fully
        // transparent.
        var petal = LevelRig.Sprite("uri_petal", rig.Reset.gameObject, new Vector3(1, 0, 0)).AddComponent<UIPetal>();
        (petal.ResetButton, petal.Speed, rig.Reset.uipetal) = (rig.Reset.gameObject, 90, new[] { petal });
        petal.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0);
        // The book trigger at x=6 spans x 5.5 to 6.5 and charges one page.
        var book = LevelRig.Box("Book", null, new Vector3(6, 1, 0), new Vector3(1, 2, 4), "Untagged", 0, true).AddComponent<BookCharge>();
        (book.Player, book.FeithBar, book.ResetButton, book.ChargeNumber) = (rig.Uri, rig.FaithBar, rig.Reset.gameObject, 1);
        LevelRig.Fill(book);
        EngineHost.Step();
        rig.UI.Spawn();
        EngineHost.Step();
        var pages = rig.FaithBar.GetComponentsInChildren<UIPage>();
        // With two pages, the bar lays them out at local x 0 and 1.
        Assert.Equal(new[] { 0f, 1f }, System.Array.ConvertAll(pages, p => p.transform.localPosition.x));
        // Two drags spend both pages, leaving both counters at 0.
        LevelRig.DragTo(rig.Mute, new Vector3(-10, 5, 0));
        LevelRig.DragTo(rig.Pause, new Vector3(-14, 5, 0));
        Assert.Equal((0, 0), (rig.FaithBar.GetCurrentPages(), rig.FaithBar.ReturnPageNumber()));
        // With no pages, the exit sprite's red channel is 79/255 rather than 1.
        Assert.Equal(79 / 255f, rig.Exit.GetComponent<SpriteRenderer>().color.r, 3);
        EngineHost.Run(1.5f);
        // 1.5 seconds later the petal is opaque and has moved, and Uri's LookUp bool is set.
        Assert.Equal(1f, Alpha(petal.gameObject));
        Assert.NotEqual(new Vector3(13, 9.5f, 0), petal.transform.position);
        Assert.True(rig.UriAnimator.GetBool("LookUp"));
        EngineHost.Run(3.5f);
        // The old page objects compare equal to null under Unity's destroyed-object check. The bar
        // now holds the single page the book charged.
        Assert.True(pages[0] == null && pages[1] == null);
        Assert.Equal((1, 1), (rig.FaithBar.GetCurrentPages(), rig.FaithBar.ReturnPageNumber()));
        // With a page back, the exit colour returns to full red and the petal fades to 0.
        Assert.Equal(1f, rig.Exit.GetComponent<SpriteRenderer>().color.r);
        Assert.Equal(0f, Alpha(petal.gameObject));
        EngineHost.Run(1f);
        // A second later the book has deactivated, and Uri has passed its far face at 6.5.
        Assert.False(book.gameObject.activeSelf);
        Assert.True(rig.Uri.transform.position.x > 6.5f, "walks on from " + rig.Uri.transform.position);
    }

    [Fact]
    public void AHeldPressWithNoPageLeftSpendsNothingSoATwoPageBookAllowsTwoDrags()
    {
        var rig = LevelRig.Build<UriAnimation_Level1>(0);
        LevelRig.Box("Ground", null, new Vector3(0, -0.5f, 0), new Vector3(60, 1, 4));
        var book = LevelRig.Box("Book", null, new Vector3(6, 1, 0), new Vector3(1, 2, 4), "Untagged", 0, true).AddComponent<BookCharge>();
        (book.Player, book.FeithBar, book.ResetButton, book.ChargeNumber) = (rig.Uri, rig.FaithBar, rig.Reset.gameObject, 2);
        LevelRig.Fill(book);
        EngineHost.Step();
        rig.UI.Spawn();
        EngineHost.Step();
        Vector3 exitAt = rig.Exit.transform.localPosition;
        // With no page left, dragging the exit leaves it where it was, and the page count stays at
        // 0.
        LevelRig.DragTo(rig.Exit, new Vector3(-10, 5, 0));
        Assert.Equal(exitAt, rig.Exit.transform.localPosition);
        Assert.Equal(0, rig.FaithBar.GetCurrentPages());
        // Within five seconds Uri reaches the book, and ChargeNumber 2 gives the bar two current
        // pages.
        EngineHost.Run(5f);
        Assert.Equal((2, 2), (rig.FaithBar.GetCurrentPages(), rig.FaithBar.ReturnPageNumber()));
        LevelRig.DragTo(rig.Mute, new Vector3(-10, 5, 0));
        LevelRig.DragTo(rig.Pause, new Vector3(-14, 5, 0));
        // The second drag still lands, so each of the two charged pages pays for one drag before
        // the counts reach 0.
        Near(new Vector3(-14, 5, 1), rig.Pause.transform.localPosition);
        Assert.Equal((0, 0), (rig.FaithBar.GetCurrentPages(), rig.FaithBar.ReturnPageNumber()));
    }

    /// <summary>
    /// Builds a 2×2×4 box at (x, 0, 0), adds T to it, fills the component with Fill and sets its
    /// SnapPositionIphone to (x, -3, 0) by reflection. Type.GetField(string) finds only public
    /// fields, so T must declare a public field of that name or SetValue throws. The test below
    /// expects each button to end at this x and y=-3.
    /// </summary>
    static T Target<T>(float x) where T : MonoBehaviour
    {
        var target = LevelRig.Box(typeof(T).Name, null, new Vector3(x, 0, 0), new Vector3(2, 2, 4), "Untagged", 0).AddComponent<T>();
        LevelRig.Fill(target);
        typeof(T).GetField("SnapPositionIphone").SetValue(target, new Vector3(x, -3, 0));
        return target;
    }

    [Fact]
    public void DroppedOnItsObjectAButtonSnapsThereTriggersItAndDraggedAwayLetsGo()
    {
        var rig = LevelRig.Build<UriAnimation_Level1>(5);
        var cam = new GameObject("Camera").AddComponent<CameraAnimation>();
        // The four targets are placed at x -12, -8, -4 and 8, and these are the x values asserted
        // for the four buttons.
        var mute = Target<Level7_DoorMute>(-12);
        (mute.Mute, mute.Camera, mute.Uri) = (rig.Mute, cam, rig.Uri);
        var pause = Target<Level7_DoorPause>(-8);
        (pause.Pause, pause.Camera, pause.Uri) = (rig.Pause, cam, rig.Uri);
        var exit = Target<Level7_DoorExit>(-4);
        (exit.Exit, exit.Camera, exit.Uri) = (rig.Exit, cam, rig.Uri);
        Target<Level7_DoorReset>(8).ResetButton = rig.Reset;
        EngineHost.Step();
        rig.UI.Spawn();
        var buttons = new UIBaseClass[] { rig.Mute, rig.Pause, rig.Exit, rig.Reset };
        // Each button is dropped 4 units left and 9 units down from its current local position.
        foreach (var b in buttons)
            LevelRig.DragTo(b, b.transform.localPosition + new Vector3(-4, -9, 0));
        EngineHost.Step();
        // After one frame, the mute, pause and exit targets report their doors open.
        Assert.True(mute.b_DoorOpen && pause.b_DoorOpen && exit.b_DoorOpen);
        EngineHost.Run(0.6f);
        foreach (var b in buttons)
        {
            // After 0.6 seconds every button has snapped to y=-3, from SnapPositionIphone, and its
            // animator's OnDrag bool is set.
            Assert.Equal(-3f, b.transform.localPosition.y, 3);
            Assert.True(b.GetComponentInChildren<Animator>().GetBool("OnDrag"), b.name);
        }
        Assert.Equal(new float[] { -12, -8, -4, 8 }, System.Array.ConvertAll(buttons, b => b.transform.localPosition.x));
        EngineHost.Run(4.5f);
        // After 4.5 more seconds the exit target has risen to local y 4.5, and the mute target's
        // Event object is inactive.
        Assert.Equal(4.5f, exit.transform.localPosition.y);
        Assert.False(mute.Event.activeSelf);
        EngineHost.Press(rig.Mute.gameObject);
        EngineHost.Run(0.3f);
        // Holding the snapped mute button for 0.3 seconds plays its target's hint particle.
        Assert.True(mute.HintParticle.isPlaying);
        EngineHost.Drag(LevelRig.ScreenPoint(new Vector3(-16, 0, 0)));
        EngineHost.Step();
        // Dragging the button to x=-16 and releasing it stops the particle. The button settles at
        // (-16, 1.5, 1), which is off its target.
        EngineHost.Release();
        EngineHost.Run(1f);
        Assert.False(mute.HintParticle.isPlaying);
        Near(new Vector3(-16, 1.5f, 1), rig.Mute.transform.localPosition);
    }

    [Fact]
    public void TheFaithBarDroppedOverAGapSnapsIntoPlaceAndUriWalksAcrossIt()
    {
        var rig = LevelRig.Build<UriAnimation_Level1>();
        // The two grounds span x -16 to 4 and 6 to 26, which leaves a gap from 4 to 6 that the
        // snap trigger at x=5 fills.
        LevelRig.Box("Ground", null, new Vector3(-6, -0.5f, 0), new Vector3(20, 1, 4));
        LevelRig.Box("Ground", null, new Vector3(16, -0.5f, 0), new Vector3(20, 1, 4));
        var snap = LevelRig.Box("Snap", null, new Vector3(5, -0.5f, 0), new Vector3(2, 3, 4), "Untagged", 0, true).AddComponent<UISnap>();
        (snap.FaithBar, snap.SnapY, snap.ResetButton) = (true, -0.5f, rig.Reset.gameObject);
        EngineHost.Step();
        rig.UI.Spawn();
        // The faith bar is dropped at (4.8, 0.3). Snapping moves it to SnapY -0.5 and keeps x 4.8.
        LevelRig.DragTo(rig.FaithBar, new Vector3(4.8f, 0.3f, 0));
        EngineHost.Run(0.1f);
        Near(new Vector3(4.8f, -0.5f, 1), rig.FaithBar.transform.localPosition);
        // The reset button is placed at (+1, -1.5) from the bar, at (5.8, -2).
        Near(new Vector3(5.8f, -2, 1), rig.Reset.transform.localPosition);
        var platform = System.Array.Find(rig.FaithBar.GetComponentsInChildren<BoxCollider>(), b => b.tag == "FaithPlatform");
        // The bar's FaithPlatform collider starts as a trigger and becomes solid about 1.2 seconds
        // later. By then Uri stands on it over the gap at y=1.
        Assert.True(platform.isTrigger);
        EngineHost.Run(1.2f);
        Assert.False(platform.isTrigger);
        Assert.True(rig.Reset.GetComponentInChildren<Animator>().GetBool("OnDrag"));
        Assert.InRange(rig.Uri.transform.position.x, 4.5f, 5.5f);
        Assert.Equal(1f, rig.Uri.transform.position.y, 2);
        // Tapping reset sets b_Reset, and Uri goes on past x=6.5 onto the far ground.
        Tap(rig.Reset.gameObject);
        Assert.True(rig.Reset.b_Reset);
        EngineHost.Run(1f);
        Assert.True(rig.Uri.transform.position.x > 6.5f);
        Assert.Equal(1f, rig.Uri.transform.position.y, 2);
    }

    [Fact]
    public void AResetTapFadesOutAndBringsUriThePagesAndTheCheckpointsObjectsBack()
    {
        var rig = LevelRig.Build<UriAnimation_Level1>();
        LevelRig.Box("Ground", null, new Vector3(0, -0.5f, 0), new Vector3(60, 1, 4));
        var cm = rig.CheckpointManager.AddComponent<CheckpointManager_Level1>();
        var bridge = LevelRig.Box("Bridge", null, new Vector3(20, 0, 0), new Vector3(2, 1, 4), "Untagged", 0);
        bridge.AddComponent<Animator>();
        (cm.UICont, cm.Player, cm.Uri, cm.Step, cm.FeithBar, cm.ResetButton) = (rig.UI, rig.Uri, rig.Uri, new[] { 2 }, rig.FaithBar, rig.Reset);
        (cm.Book2, cm.Bridge) = (new GameObject("Book").AddComponent<Level1_BookNew>(), bridge.AddComponent<Level1_Bridge>());
        cm.Bridge.Boxcollider = bridge.GetComponent<BoxCollider>();
        LevelRig.Fill(cm, cm.Bridge);
        EngineHost.Step();
        rig.Fade.FadeInSpawn();
        rig.Uri.UnPauseMovement();
        EngineHost.Run(2f);
        Assert.Equal(0f, Alpha(rig.Fade.gameObject), 3);
        cm.SendMessage("CheckPoint1");
        Assert.Equal(2, rig.FaithBar.TotalPages);
        // Before dying, Uri changes several things: event1 is switched off, the bridge collapses,
        // the book starts unlocking and the mute button is dragged. The reset is expected to undo
        // all of these.
        cm.event1.SetActive(false);
        cm.Bridge.BridgeCollasp();
        cm.Book2.StartUnlock();
        LevelRig.DragTo(rig.Mute, new Vector3(-10, 5, 0));
        rig.Uri.Die(0);
        // Tapping reset disables the event manager and the mute collider at once and empties the
        // page count.
        Tap(rig.Reset.gameObject);
        Assert.False(rig.EventManager.activeSelf || rig.Mute.GetComponent<BoxCollider>().enabled);
        Assert.Equal(0, rig.FaithBar.ReturnPageNumber());
        // At 1.9 seconds Uri is still dead and the fade is above 0.9.
        EngineHost.Run(1.9f);
        Assert.True(rig.Uri.b_Die);
        Assert.True(Alpha(rig.Fade.gameObject) > 0.9f);
        EngineHost.Run(0.2f);
        // By 2.1 seconds Uri stands alive at (8, 1, 0). Mute is back at (-8, 9.5, 1), the two
        // pages are restored, event1 is active, the bridge is uncollapsed and the book is at y=0.
        Near(new Vector3(8, 1, 0), rig.Uri.transform.position);
        Assert.False(rig.Uri.b_Die);
        Near(new Vector3(-8, 9.5f, 1), rig.Mute.transform.localPosition);
        Assert.Equal(2, rig.FaithBar.GetCurrentPages());
        Assert.True(cm.event1.activeSelf);
        Assert.False(bridge.GetComponent<Animator>().GetBool("Collasp"));
        Assert.Equal(0, cm.Book2.transform.localPosition.y);
        EngineHost.Run(0.6f);
        // The event manager only comes back after another 0.6 seconds. The fade clears 1.5 seconds
        // after that.
        Assert.True(rig.EventManager.activeSelf);
        EngineHost.Run(1.5f);
        Assert.Equal(0f, Alpha(rig.Fade.gameObject), 3);
        Assert.True(rig.Uri.transform.position.x > 8.5f);
    }

    [Fact]
    public void UriWalksThroughACheckpointAndAnEventIntoAGuardWhoKillsHim()
    {
        var rig = LevelRig.Build<UriAnimation_Level1>();
        LevelRig.Box("Ground", null, new Vector3(0, -0.5f, 0), new Vector3(60, 1, 4));
        var cm = rig.CheckpointManager.AddComponent<CheckpointManager_Level1>();
        (cm.UICont, cm.Player, cm.Step) = (rig.UI, rig.Uri, new[] { 4 });
        var em = rig.EventManager.AddComponent<EventManager_Level1>();
        (em.Player, em.PlayerAnimator) = (rig.Uri.gameObject, rig.UriAnimator);
        // The checkpoint is at x=3, the event at x=6 and the guard at x=10, all on Uri's path.
        var checkpoint = LevelRig.Box("CheckPoint1", null, new Vector3(3, 1, 0), new Vector3(1, 2, 4), "Untagged", 0, true);
        checkpoint.AddComponent<CheckPoint>();
        LevelRig.Box("Event3", null, new Vector3(6, 1, 0), new Vector3(1, 2, 4), "Untagged", 0, true).AddComponent<Event>().Player = true;
        var guard = LevelRig.Box("Guard", null, new Vector3(10, 1, 0), new Vector3(1, 2, 4), "Untagged", 0, true).AddComponent<Level4_PatrolGuard>();
        LevelRig.Fill(guard);
        rig.Achievement.StartAchievement();
        EngineHost.Step();
        rig.Uri.UnPauseMovement();
        EngineHost.Run(0.7f);
        // Within 0.7 seconds Uri has passed the checkpoint, which deactivates it and sets the page
        // total to Step's 4.
        Assert.False(checkpoint.activeSelf);
        Assert.Equal(4, rig.FaithBar.TotalPages);
        EngineHost.Run(0.8f);
        // The event fires Cinematic2, and Uri's x stays fixed for the next half second.
        Assert.Equal(new[] { "Cinematic2" }, EngineHost.Triggers(rig.UriAnimator));
        var x = rig.Uri.transform.position.x;
        EngineHost.Run(0.5f);
        Assert.Equal(x, rig.Uri.transform.position.x);
        rig.Uri.UnPauseMovement();
        EngineHost.Run(1f);
        // After unpausing, Uri meets the guard and dies. HitFront is the second trigger recorded,
        // the guard's Hit bool is set and the achievement records the hit.
        Assert.True(rig.Uri.b_Die);
        Assert.Equal("HitFront", EngineHost.Triggers(rig.UriAnimator)[1]);
        Assert.True(guard.animator.GetBool("Hit"));
        Assert.True(rig.Achievement.B_GetHit);
        x = rig.Uri.transform.position.x;
        // Unpausing a dead Uri leaves his x unchanged.
        rig.Uri.UnPauseMovement();
        EngineHost.Run(1f);
        Assert.Equal(x, rig.Uri.transform.position.x);
    }

    [Fact]
    public void AButtonDroppedOnAnotherIsPushedOffIt()
    {
        var rig = LevelRig.Build<UriAnimation_Level1>(5);
        EngineHost.Step();
        rig.UI.Spawn();
        LevelRig.DragTo(rig.Pause, new Vector3(0, 0, 0));
        // Mute is dropped half a unit from Pause, and within 0.1 seconds the two are at least a
        // unit apart.
        LevelRig.DragTo(rig.Mute, new Vector3(0.5f, 0, 0));
        EngineHost.Run(0.1f);
        Assert.True(Vector3.Distance(rig.Mute.transform.position, rig.Pause.transform.position) >= 1, "pushed apart");
        LevelRig.DragTo(rig.Reset, new Vector3(8, 0, 0));
        // Exit is dropped half a unit from Reset and ends at (8.5, -3, 1).
        LevelRig.DragTo(rig.Exit, new Vector3(8.5f, 0, 0));
        EngineHost.Run(0.1f);
        Near(new Vector3(8.5f, -3, 1), rig.Exit.transform.localPosition);
    }

    [Fact]
    public void AResetWhileACollectedBookWaitsLeavesTheBookBackAndUriStill()
    {
        var rig = LevelRig.Build<UriAnimation_Level1>(0);
        LevelRig.Box("Ground", null, new Vector3(0, -0.5f, 0), new Vector3(60, 1, 4));
        var book = LevelRig.Box("Book", null, new Vector3(6, 1, 0), new Vector3(1, 2, 4), "Untagged", 0, true).AddComponent<BookCharge>();
        (book.Player, book.FeithBar, book.ResetButton, book.ChargeNumber) = (rig.Uri, rig.FaithBar, rig.Reset.gameObject, 1);
        LevelRig.Fill(book);
        EngineHost.Step();
        rig.UI.Spawn();
        rig.Uri.UnPauseMovement();
        // RunUntil stops on the frame when Uri has collected the book's one page.
        RunUntil(() => rig.FaithBar.GetCurrentPages() == 1);
        // EarlyReset, Uri.Reset and then book.Reset are called in that order.
        book.EarlyReset();
        rig.Uri.Reset(new Vector3(0, 1, 0), Vector3.zero, 1);
        book.Reset();
        EngineHost.Run(2f);
        // Two seconds later the book is active again at its starting position, and Uri's x has
        // stayed at 0.
        Assert.True(book.gameObject.activeSelf);
        Assert.Equal(new Vector3(6, 1, 0), book.transform.position);
        Assert.Equal(0f, rig.Uri.transform.position.x);
    }

    [Fact]
    public void AButtonWithNoAnimatorTogglesItsPressedSprite()
    {
        var rig = LevelRig.Build<UriAnimation_Level1>();
        // DestroyImmediate removes the child Animator object right away rather than at the end of
        // the frame, so Spawn runs without it.
        Object.DestroyImmediate(rig.Mute.GetComponentInChildren<Animator>().gameObject);
        rig.Mute.PressedSprite = new Sprite();
        var sprite = rig.Mute.GetComponent<SpriteRenderer>();
        EngineHost.Step();
        rig.UI.Spawn();
        Tap(rig.Mute.gameObject);
        // The first tap swaps in the pressed sprite, and the second tap puts the original sprite,
        // null here, back. Two taps leave Mute false.
        Assert.Same(rig.Mute.PressedSprite, sprite.sprite);
        Tap(rig.Mute.gameObject);
        Assert.Null(sprite.sprite);
        Assert.False(rig.Mute.Mute);
    }

    [Fact]
    public void EscapeUnpausesLikeATapAndAResumeOpensThePauseMenuOnlyWhenNotPaused()
    {
        var rig = LevelRig.Build<UriAnimation_Level1>();
        EngineHost.Step();
        rig.UI.Spawn();
        var function = rig.Pause.PauseFunction.GetComponent<SpriteRenderer>();
        // A pause followed by a resume opens the pause menu and raises the pause function's
        // sorting order to 11.
        EngineHost.ApplicationPause(true);
        EngineHost.ApplicationPause(false);
        Assert.True(rig.Pause.PauseMenu.activeSelf);
        Assert.Equal(11, function.sortingOrder);
        EngineHost.KeyDown(KeyCode.Escape);
        EngineHost.Step();
        // Escape closes the menu, resets the sorting order to 0 and the time scale to 1.
        Assert.Equal((false, 0, 1f), (rig.Pause.PauseMenu.activeSelf, function.sortingOrder, Time.timeScale));
        EngineHost.ApplicationPause(true);
        EngineHost.ApplicationPause(false);
        Assert.True(rig.Pause.PauseMenu.activeSelf);
        EngineHost.KeyDown(KeyCode.Escape);
        EngineHost.Step();
        // Escape closes the reopened menu, and the tap then pauses again. A resume while paused
        // keeps Pause set, the menu open and time frozen.
        Tap(rig.Pause.gameObject);
        EngineHost.ApplicationPause(true);
        EngineHost.ApplicationPause(false);
        Assert.True(rig.Pause.Pause && rig.Pause.PauseMenu.activeSelf);
        Assert.Equal(0f, Time.timeScale);
    }

    [Fact]
    public void InAWorldRotatedTowardPlusXUriJumpsOffTheFloorRunsWhereHeProbesAndPassesAClosedExit()
    {
        var rig = LevelRig.Build<UriAnimation_Level1>();
        // The floor is a vertical slab spanning x 1.5 to 2.5 and y -30 to 30.
        LevelRig.Box("Floor", null, new Vector3(2, 0, 0), new Vector3(1, 60, 4));
        // The wall spans x 0 to 0.4 and y -6.5 to -5.5.
        LevelRig.Box("Wall", null, new Vector3(0.2f, -6, 0), new Vector3(0.4f, 1, 4), "Wall");
        EngineHost.Step();
        rig.Uri.RotateWorld(2);
        // After the rotation finishes, Uri settles at x=1 against the slab, and the Jumpping
        // message carries him below x=0.
        rig.Uri.FinishRotatingWorld();
        EngineHost.Run(0.5f);
        Assert.Equal(1f, rig.Uri.transform.position.x, 2);
        rig.UriModel.SendMessage("Jumpping");
        EngineHost.Run(0.2f);
        Assert.True(rig.Uri.transform.position.x < 0, "jumped to " + rig.Uri.transform.position);
        EngineHost.Run(1.5f);
        // The exit is moved to (1, 8, 0) on Uri's route, and he starts facing -1 with
        // ChangeType(2).
        rig.Exit.transform.position = new Vector3(1, 8, 0);
        rig.Uri.Direction = -1;
        rig.Uri.UnPauseMovement();
        rig.Uri.ChangeType(2);
        // RunUntil stops on the frame Uri's y passes 8. By then Direction is 1 and the exit's
        // audio is not playing.
        RunUntil(() => rig.Uri.transform.position.y > 8);
        Assert.Equal(1, rig.Uri.Direction);
        Assert.False(rig.Exit.GetComponent<AudioSource>().isPlaying);
    }
}
