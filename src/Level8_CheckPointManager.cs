/*
 * Tracks Level 8's checkpoints and decides what a reset restores. Each CheckPointN sets the step
 * or scene and switches objects on or off for the next section. It also moves
 * FadeFilter.ResetEvent from the previous section's SceneN handler to its own, so a reset fired by
 * the filter puts back only the current section's objects. Sections 4 and 10 also add handlers to
 * ResetEventEarly. LoadLevelSelector, RemoveAllFunction and LoadLevel each remove every handler
 * once before a scene change.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
public class Level8_CheckPointManager : CheckpointManager {
    public Level8_DoorSwitch DoorSwitch;
    //Scene2 
    public GameObject VirtualWall_Scene2;
    public Level8_Root1 Root1;
    public Level8_Root2 Root2;
    //Scene3
    public GameObject Event3;
    public GameObject Event4;
    public GameObject Event5;
    public GameObject Event6;
    public Level8_InfinityLevel Infinitylevel;
    //Scene4
    public GameObject VirtualWall_Scene4;
    public Level8_Root3 Root3;
    public BookCharge BookCharge_Scene4;
    //Scene5
    public DoorIn Scene5_Door;
    public GameObject Scene5_Water;
    public GameObject VirtualWall_Scene5;
    public Level8_GrowingPlant GrowingPlant;
    public Level8_Branch1_Animation Branch1;
    //Scene6
    public Level8_MummyBird Mummybird1;
    public Level8_MummyBird Mummybird2;
    public Level8_MummyBird Mummybird3;
    public Level8_MusicPlatform MusicPlatform;



    //Scene9 
    public Level8_Crush Crush;
    public GameObject FlowerPlatform;

    //Scene10

    public BookCharge Scene10_Book1;
    public Animator CrackStone;
    public GameObject Crack;
    public GameObject VirtualWall10;

    //Scene11
    public Level8_CameraAnimation CameraAnimation;
    public GameObject VirtualWall_Scene11;
    public GameObject MusicBird_Scene11;
    public GameObject MusicBirdNoBabay_Scene11;
    public GameObject BabyBird;
    public Level8_MusicPlatform MusicPlatform_Scene11;
    public Level8_MummyBird2 MummyBird_Scene11;
    public GameObject Uri;
    public GameObject UriWithBird;
    public GameObject UriCape;
    public GameObject UriHand;
    public GameObject UriLeg;
    public GameObject UriCloth;
    public GameObject Scene11_Event1;
    public GameObject Scene11_Event2;
    public GameObject Scene11_Event4;


    //audio source
    public AudioSource AS1;
    public AudioSource AS2;
    public AudioSource AS3;



    protected override void Start() {
        base.Start();
    }

    //The first checkpoint is start at first 
    //This checkpoint is used for replay
    void CheckPoint1() {

        // Unlike most checkpoints it calls SetStep and SetCharacterPosition instead of
        // StartNewScene, as CheckPoint6 and CheckPoint11 also do.
        SetStep(1);
        SetCharacterPosition();
        FadeFilter.ResetEvent += Scene1;


    }
    //The latest time you play before you fail
    void Scene1() {

        DoorSwitch.Reset();

    }



    //Second checkpoint
    void CheckPoint2() {
        StartNewScene(2);


        VirtualWall_Scene2.SetActive(true);
        // The swap assumes checkpoints arrive in order. Each -= removes one copy of the previous
        // handler, and removing one that was never added does nothing, so reaching a checkpoint
        // twice would leave its handler subscribed twice.
        FadeFilter.ResetEvent -= Scene1;
        FadeFilter.ResetEvent += Scene2;
    }
    //Your play begin between second and third checkpoint and fail
    void Scene2() {
        Root1.Reset();

        Root2.Reset();
    }
    void CheckPoint3() {
        StartNewScene(3);
        // These four events stay active only through section 3; CheckPoint4 turns them off again.
        Event3.SetActive(true);
        Event4.SetActive(true);
        Event5.SetActive(true);
        Event6.SetActive(true);
        FadeFilter.ResetEvent -= Scene2;
        FadeFilter.ResetEvent += Scene3;

    }
    void Scene3() {
        Infinitylevel.Reset();
    }
    void CheckPoint4() {
        Event3.SetActive(false);
        Event4.SetActive(false);
        Event5.SetActive(false);
        Event6.SetActive(false);
        VirtualWall_Scene4.SetActive(true);
        StartNewScene(4);

        FadeFilter.ResetEvent -= Scene3;
        FadeFilter.ResetEvent += Scene4;
        // The early reset is added here and removed at CheckPoint5 or in the teardown methods.
        // Scene10Early is added at CheckPoint10 and removed only in the teardown methods.
        FadeFilter.ResetEventEarly += Scene4EarlyReset;


    }
    void Scene4() {
        Root3.Reset();
        BookCharge_Scene4.Reset();
        BookCharge_Scene4.gameObject.SetActive(true);
    }
    void Scene4EarlyReset() {
        BookCharge_Scene4.EarlyReset();
    }
    void CheckPoint5() {
        Player.ChangeType(1);

        VirtualWall_Scene5.SetActive(true);
        // The water is on only for section 5; CheckPoint6 turns it off.
        Scene5_Water.SetActive(true);
        StartNewScene(5);
        FadeFilter.ResetEvent -= Scene4;
        FadeFilter.ResetEvent += Scene5;
        FadeFilter.ResetEventEarly -= Scene4EarlyReset;
    }
    void Scene5() {
        Branch1.Reset();
        Scene5_Door.Reset();
        GrowingPlant.Reset();

    }
    void CheckPoint6() {
        SetCharacterPosition();
        SetStep(6);
        UICont.UIFadeIn(true);
        Scene5_Water.SetActive(false);

        FadeFilter.ResetEvent -= Scene5;
        FadeFilter.ResetEvent += Scene6;
    }
    void Scene6() {
        MusicPlatform.Reset();
        Mummybird1.Reset();
        Mummybird2.Reset();
        Mummybird3.Reset();
    }
    void CheckPoint7() {
        // The section 6 music platform is switched off here, which is why Scene8 resets only the
        // three birds.
        MusicPlatform.gameObject.SetActive(false);
        StartNewScene(7);
        FadeFilter.ResetEvent -= Scene6;
        FadeFilter.ResetEvent += Scene7;
    }
    /// <summary>
    /// Resets nothing. Swapping it in still stops a section 7 reset from rerunning Scene6.
    /// </summary>
    void Scene7() {
    }
    void CheckPoint8() {
        StartNewScene(8);
        FadeFilter.ResetEvent -= Scene7;
        FadeFilter.ResetEvent += Scene8;

    }
    void Scene8() {
        Mummybird1.Reset();
        Mummybird2.Reset();
        Mummybird3.Reset();
    }
    void CheckPoint9() {
        // Destroy is permanent, and no later reset handler brings this platform back.
        Destroy(FlowerPlatform);
        StartNewScene(9);
        FadeFilter.ResetEvent -= Scene8;
        FadeFilter.ResetEvent += Scene9;
    }
    void Scene9() {
        Crush.Reset();
    }
    void CheckPoint10() {

        VirtualWall10.SetActive(true);
        StartNewScene(10);
        FadeFilter.ResetEvent -= Scene9;
        FadeFilter.ResetEvent += Scene10;
        FadeFilter.ResetEventEarly += Scene10Early;
    }
    /// <summary>
    /// Recharges and shows the book, clears the stone's DropDown flag and hides the crack, so the
    /// section replays from its starting state.
    /// </summary>
    void Scene10() {
        Scene10_Book1.Reset();
        Scene10_Book1.gameObject.SetActive(true);
        CrackStone.SetBool("DropDown", false);
        Crack.SetActive(false);
    }
    void Scene10Early() {

        Scene10_Book1.EarlyReset();
    }
    /// <summary>
    /// Lowers all three audio sources to 0.4 and freezes the player. It then starts the camera's
    /// three-phase Scene11 move, which ends with the UI fade-in.
    /// </summary>
    void CheckPoint11() {

        AS1.volume = .4f;
        AS2.volume = .4f;
        AS3.volume = .4f;

        Player.PauseMovement();
        SetCharacterPosition();
        SetStep(11);
        VirtualWall_Scene11.SetActive(true);
        CameraAnimation.Scene11();
        FadeFilter.ResetEvent -= Scene10;
        FadeFilter.ResetEvent += Scene11;
    }
    /// <summary>
    /// Shows the baby bird and the bird without a baby in place of the music bird, resets the
    /// platform and mummy bird, and swaps the player model back to Uri's parts. The two Uri objects
    /// are turned to face -90 and 90 degrees.
    /// </summary>
    void Scene11() {
        MusicBird_Scene11.SetActive(false);
        MusicBirdNoBabay_Scene11.SetActive(true);
        BabyBird.SetActive(true);
        MusicPlatform_Scene11.Reset();
        MummyBird_Scene11.Reset();
        Player.ChangeModel(Uri, UriCape, UriCloth, UriHand, UriLeg);
        Uri.SetActive(true);
        // UriWithBird is switched on so its Animator can take the Reset trigger; DelayReset
        // switches it off again 0.5 seconds later.
        UriWithBird.SetActive(true);
        Uri.transform.localEulerAngles = new Vector3(0, -90, 0);
        UriWithBird.transform.localEulerAngles = new Vector3(0, 90, 0);
        UriWithBird.GetComponent<Animator>().SetBool("PutBird", false);
        UriWithBird.GetComponent<Animator>().SetBool("PitBird", false);

        UriWithBird.GetComponent<Animator>().SetTrigger("Reset");
        StartCoroutine(DelayReset());
        Scene11_Event4.SetActive(false);
        Scene11_Event1.SetActive(true);
        Scene11_Event2.SetActive(true);

    }
    IEnumerator DelayReset() {
        yield return new WaitForSeconds(.5f);
        UriWithBird.SetActive(false);
    }
    public void LoadLevelSelector() {
        FadeFilter.ResetEvent -= Scene1;
        FadeFilter.ResetEvent -= Scene2;
        FadeFilter.ResetEvent -= Scene3;
        FadeFilter.ResetEvent -= Scene4;
        FadeFilter.ResetEvent -= Scene5;
        FadeFilter.ResetEvent -= Scene6;
        FadeFilter.ResetEvent -= Scene7;
        FadeFilter.ResetEvent -= Scene8;
        FadeFilter.ResetEvent -= Scene9;
        FadeFilter.ResetEvent -= Scene10;
        FadeFilter.ResetEvent -= Scene11;
        FadeFilter.ResetEventEarly -= Scene4EarlyReset;
        FadeFilter.ResetEventEarly -= Scene10Early;
        // This only schedules a load of build index 1 after 0.3 seconds, so base.LoadLevel runs
        // first, in the same frame.
        StartCoroutine(LoadLevelDelay(1));
        base.LoadLevel();


    }

    /// <summary>
    /// Removing a delegate that is not subscribed is a no-op, so this can be called at any
    /// checkpoint. A handler that was added twice keeps one copy.
    /// </summary>
    public void RemoveAllFunction() {
        FadeFilter.ResetEvent -= Scene1;
        FadeFilter.ResetEvent -= Scene2;
        FadeFilter.ResetEvent -= Scene3;
        FadeFilter.ResetEvent -= Scene4;
        FadeFilter.ResetEvent -= Scene5;
        FadeFilter.ResetEvent -= Scene6;
        FadeFilter.ResetEvent -= Scene7;
        FadeFilter.ResetEvent -= Scene8;
        FadeFilter.ResetEvent -= Scene9;
        FadeFilter.ResetEvent -= Scene10;
        FadeFilter.ResetEvent -= Scene11;
        FadeFilter.ResetEventEarly -= Scene4EarlyReset;
        FadeFilter.ResetEventEarly -= Scene10Early;
    }
    IEnumerator LoadLevelDelay(int scenenumber) {
        yield return new WaitForSeconds(.3f);
        SceneManager.LoadScene(scenenumber);
    }
    /// <summary>
    /// PlayerPrefs.GetInt returns 0 for a missing key, so with no OldUnlockedLevel stored,
    /// UnlockedLevel becomes 7, while a stored 8 leaves it unchanged. SceneManager.LoadScene(9)
    /// takes effect on a later frame, so base.LoadLevel still runs.
    /// </summary>
    public override void LoadLevel() {

        int OldUnlockedLevel = PlayerPrefs.GetInt("OldUnlockedLevel");
        if (OldUnlockedLevel < 7)
        {
            PlayerPrefs.SetInt("UnlockedLevel", 7);
        }
        RemoveAllFunction();
        SceneManager.LoadScene(9);

        base.LoadLevel();



    }
}
