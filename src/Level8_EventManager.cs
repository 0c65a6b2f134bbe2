/*
 * Runs level 8's scripted steps: each public method pauses or moves the player, drives camera,
 * audio, model or lotus objects, and most progress steps write a checkpoint number to the
 * PlayerPrefs key "Level8", send the matching "Pass7-N" analytics label and call CS.Save.
 * Level8_LevelController.Start reads that same key on the next load and restores camera, player
 * and lotus from it, so the number each method writes picks the restore point. The Scene11 methods
 * depend on order, since Scene11_Event2 acts only after Scene11_Event1 has enabled the
 * bird-carrying model.
 */
using System.Collections;
using UnityEngine;

public class Level8_EventManager : EventManager
{
    public Level8_InfinityLevel InfinityLevel;
    public Level8_CameraAnimation CameraAnimation;
    public Level8_LotusEntrance LotusEntrance;
    public Level8_AudioManager AM;
    public Level8_DoorSwitch doorswtich;
    public Animator WaterFallStone;
    public Camera UICamera;
    public Level8_CameraAnimation level8camera;
    public GameObject UriWithBird;
    public GameObject Uri;
    public GameObject Bird;
    public Animator AnimatorUriWithBird;
    public GameObject Scene11Event1;
    public GameObject UriCape;
    public GameObject UriCloth;
    public GameObject UriHand;
    public GameObject UriLeg;
    public GameObject UriCapeXBird;
    public GameObject UriClothXBird;
    public GameObject UriHandXBird;
    public GameObject UriLegXBird;
    public GameObject Event4;
    public GameObject Scene11Event3;
    public AchievementBaseclass Achivement;
    public Animator LotusGirl;

    public void Scene1_Event1()//next level
    {
        // Marks the door switch passed, then stores checkpoint 1, so a reload enters case 1 of
        // Level8_LevelController.Start.
        doorswtich.PassLevel = true;
        PlayerPrefs.SetInt("Level8", 1);
        Analytic.SendAnalytic("Pass7-1");
        NextScene(2);
        AM.FadeInBGM();
        CS.Save();
    }

    public void Scene2_Event1() //next level
    {
        PlayerPrefs.SetInt("Level8", 2);
        Analytic.SendAnalytic("Pass7-2");
        NextScene(3);
        CS.Save();
    }

    public void Scene3_Event1() // Go to Stride 2 
    {
        // The four Scene3 exits differ only in the number handed to InfinityLevel.Exit, 1 to 4;
        // each pauses movement first.
        Player.GetComponent<UriMovement>().PauseMovement();
        InfinityLevel.Exit(1);
    }

    public void Scene3_Event2() // Pit Fall 1
    {
        Player.GetComponent<UriMovement>().PauseMovement();
        InfinityLevel.Exit(2);
    }

    public void Scene3_Event3() // Pit Fall 5
    {
        Player.GetComponent<UriMovement>().PauseMovement();
        InfinityLevel.Exit(3);
    }

    public void Scene3_Event4() // Pit Fall 5 to UpScene Top
    {
        Player.GetComponent<UriMovement>().PauseMovement();
        InfinityLevel.Exit(4);
    }

    public void Scene3_Event5() // Upper Down (Reach)
    {
        Player.GetComponent<UriMovement>().PauseMovement();
        // Pauses like the exits but calls ReachEffect instead of Exit.
        InfinityLevel.ReachEffect();
    }

    public void NextScene4()//Infinity finish next level
    {
        PlayerPrefs.SetInt("Level8", 3);
        Analytic.SendAnalytic("Pass7-3");
        // Writes checkpoint 3 and changes scene through NextSceneHardCode with 145 and 4 instead
        // of NextScene.
        NextSceneHardCode(145, 4);
        CS.Save();
    }

    public void Event9()
    {
        // Start's case 4 also calls FadeInSteam and a StartCinematic, so a reload at checkpoint 4
        // rebuilds the state set here.
        AM.FadeInSteam();
        Camera.StartCinematic();
        PlayerPrefs.SetInt("Level8", 4);
        Analytic.SendAnalytic("Pass7-4");
        NextScene(5);
        CS.Save();
    }

    /// <summary>
    /// 準備跳waterfall
    /// </summary>
    public void Scene5_Event1()
    {
        // The Level8Cinematic flag set here is cleared again by Level8_UriAnimation methods such
        // as WaterFallSceneEnd and PullStone, which also resume movement.
        Player.GetComponent<UriMovement>().PauseMovement();
        PlayerAnimator.SetBool("Level8Cinematic", true);
        PlayerAnimator.SetTrigger("LV8Cinematic1");
    }

    /// <summary>
    /// 重置前一場景相機
    /// </summary>
    public void Scene5_Event2()
    {
        AM.FadeOutSteam();
        PlayerPrefs.SetInt("Level8", 5);
        Analytic.SendAnalytic("Pass7-5");
        NextScene(6);
        CS.Save();
    }

    /// <summary>
    /// 水聲水花往上的鏡頭
    /// </summary>
    public void Scene5_Event3()
    {
        this.CameraAnimation.WaterFallCamera1();
    }

    /// <summary>
    /// 風和水聲往下鏡頭 透視到基石出現
    /// </summary>
    public void Scene5_Event4()
    {
        this.CameraAnimation.WaterFallCamera2();
        // Sends "Pass7-6" without writing a "Level8" value.
        Analytic.SendAnalytic("Pass7-6");
    }

    public void Scene6_Event1() // 角色自動走 翻牆 lotus 已經換圖
    {
        // Fades sound effects 11, 12 and 13 at 0.05 and stores checkpoint 7; the camera jump uses
        // the fixed value 192, the same one Scene9_Event1 uses.
        AM.FadeOutSFX(11, 0.05f);
        AM.FadeOutSFX(12, 0.05f);
        AM.FadeOutSFX(13, 0.05f);
        AM.FadeInSteam();
        PlayerPrefs.SetInt("Level8", 7);
        Analytic.SendAnalytic("Pass7-7");
        Camera.MoveNextSceneHardcode(192);
        UICont.UIFadeOut();
        UICont.RemoveAllPages();
        CS.Save();
    }

    public void Scene6_Event2()
    {
        // Scene6_Event2, Scene7_Event2 and Scene10_Event3 only call UICont.ResetLevel, each paired
        // by name with an event that fades the UI out and removes all pages.
        UICont.ResetLevel();
    }

    public void Scene7_Event1() // 角色自動走 按下第2個鍵
    {
        AM.FadeOutSteam();
        PlayerPrefs.SetInt("Level8", 8);
        Analytic.SendAnalytic("Pass7-8");
        Camera.MoveNextSceneHardcode(240);
        UICont.UIFadeOut();
        UICont.RemoveAllPages();
        CS.Save();
    }

    public void Scene7_Event2()
    {
        UICont.ResetLevel();
    }

    public void Scene9_Event1() // 不自動走了
    {
        AM.FadeInSteam();
        PlayerPrefs.SetInt("Level8", 10);
        Analytic.SendAnalytic("Pass7-10");
        Camera.MoveNextSceneHardcode(192);
        UICont.UIFadeOut();
        UICont.RemoveAllPages();
        CS.Save();
    }

    /// <summary>
    /// 準備走樹送花 花接近 情緒波動
    /// </summary>
    public void Scene10_Event1()
    {
        Player.GetComponent<UriMovement>().PauseMovement();
        PlayerAnimator.SetBool("Level8Cinematic", true);
        PlayerAnimator.SetTrigger("LV8Cinematic2");
    }

    /// <summary>
    /// 送達鏡頭
    /// </summary>
    public void Scene10_Event2()
    {
        AM.FadeOutSteam();
        PlayerPrefs.SetInt("Level8", 11);
        Analytic.SendAnalytic("Pass7-11");
        Camera.MoveNextSceneHardcode(145);
        UICont.UIFadeOut();
        UICont.RemoveAllPages();
        CS.Save();
        // On the IphoneX layout the UI camera is set to size 13, the same size Start gives both
        // cameras when restoring checkpoint 11 on that layout.
        if (ScreenSize == "IphoneX")
        {
            StartCoroutine(level8camera.IphoneXLastScene());
            UICamera.orthographicSize = 13f;
        }
    }

    public void Scene10_Event3()
    {
        UICont.ResetLevel();
    }

    public void Scene11_Event1() // silhouette recast
    {
        Player.GetComponent<UriMovement>().PauseMovement();
        // Swaps the player to the bird-carrying model with its cape, cloth, hand and leg parts,
        // hides the separate Uri and Bird objects, then resumes movement with 4.
        Player.GetComponent<UriMovement>().ChangeModel(UriWithBird, UriCape, UriCloth, UriHand, UriLeg);
        Scene11Event1.SetActive(false);
        UriWithBird.SetActive(true);
        Uri.SetActive(false);
        Bird.SetActive(false);
        AnimatorUriWithBird.SetBool("PitBird", true);
        Player.GetComponent<UriMovement>().UnPauseMovement(4);//takebird
    }
    public void Scene11_Event2()//XD BIRD鏡頭往右邊砸
    {
        // Acts only while the bird-carrying model is active in the hierarchy, which Scene11_Event1
        // turns on and Scene11_Event3 turns off; otherwise the call does nothing.
        if (AnimatorUriWithBird.gameObject.activeInHierarchy == true)
        {
            Archivement.ReportProgress("6");
            Event4.SetActive(true);
            Player.GetComponent<UriMovement>().PauseMovement();
            Player.GetComponent<UriMovement>().TurnRight(true); // turnRight
            AnimatorUriWithBird.SetBool("PutBird", true); //hold
        }
    }
    public void Scene11_Event3() // 抱鳥鏡頭聚焦
    {
        // Stops sounds 11 to 13, stores checkpoint 12 and swaps back to the plain Uri object with
        // the XBird part set; Start's case 12 restores from here into the tree-scene cinematic.
        AM.StopSoundEffect(11);
        AM.StopSoundEffect(12);
        AM.StopSoundEffect(13);
        Scene11Event3.SetActive(false);
        PlayerPrefs.SetInt("Level8", 12);
        Analytic.SendAnalytic("Pass7-12");
        UICont.UIFadeOut();
        this.CameraAnimation.StartCinematic();
        this.CameraAnimation.Scene11_Cinematic();
        Player.GetComponent<UriMovement>().PauseMovement();
        Player.GetComponent<UriMovement>().ChangeModel(Uri,UriCapeXBird,UriClothXBird,UriHandXBird,UriLegXBird);
        UriWithBird.SetActive(false);
        Uri.SetActive(true);
        PlayerAnimator.SetBool("Level8Cinematic", true);
        PlayerAnimator.SetTrigger("LV8Cinematic9");
        CS.Save();
    }

    public void Scene11_Event4() //map.levelClear
    {
        Player.GetComponent<UriMovement>().PauseMovement();
    }

    public void Scene12_Event1() //SHOWSILHOUETTE
    {
        Player.GetComponent<UriMovement>().PauseMovement();
        PlayerAnimator.SetTrigger("LV8Cinematic6");
        StartCoroutine(Delay());
    }

    IEnumerator Delay()
    {
        // Waits one second after LV8Cinematic6 is triggered before setting the lotus girl's Hold
        // flag.
        yield return new WaitForSeconds(1);
        LotusGirl.SetBool("Hold", true);
    }


    public void LotusEvent_1()
    {
        // The seven LotusEvent methods forward their step number, 1 to 7, to LotusEntrance.Move;
        // step 4 also fades sound effects 11 to 13 like Scene6_Event1.
        LotusEntrance.Move(1);
    }

    public void LotusEvent_2()
    {
        LotusEntrance.Move(2);
    }

    public void LotusEvent_3()
    {
        LotusEntrance.Move(3);
    }

    public void LotusEvent_4()
    {
        AM.FadeOutSFX(11, 0.05f);
        AM.FadeOutSFX(12, 0.05f);
        AM.FadeOutSFX(13, 0.05f);
        LotusEntrance.Move(4);
    }

    public void LotusEvent_5()
    {
        LotusEntrance.Move(5);
    }

    public void LotusEvent_6()
    {
        LotusEntrance.Move(6);
    }

    public void LotusEvent_7()
    {
        // Only this step checks for an unassigned LotusEntrance; the other six call it without a
        // check.
        if (LotusEntrance != null)
        {
            LotusEntrance.Move(7);
        }
    }
}
