/*
 * Holds level 8 player-side cinematic steps: clearing the Level8Cinematic animator flag and
 * resuming movement, dropping the stone, moving the lotus and camera, and the fade that carries
 * Uri to the tree scene. ClimbEnd, FadeInFinish and FadeOutFinish run as one chain through
 * LeanTween completion callbacks.
 */
using System.Collections;
using UnityEngine;

public class Level8_UriAnimation : UriAnimation
{
    public Animator StoneAnimator;
    public GameObject Crack;
    public Level8_CameraAnimation CameraAnimation;
    public Level8_Lotus Lotus;
    public Level8_Lotus LotusTree;
    public Level8_AudioManager AM;
    public GameObject FadeFilter;
    public GameObject Camera;
    public Camera MainCamera;
    public GameObject Uri;
    public Level8_Lotus TreeSceneLotus;
    public SpriteRenderer Sky;
    public Animator LotusGirl;

    public void WaterFallLotusAppear()
    {
        Lotus.WaterFall();
    }

    public void WaterFallLookUp()
    {
        this.CameraAnimation.WaterFallCamera3();
    }

    public void WaterFallSceneEnd()
    {
        GetComponent<Animator>().SetBool("Level8Cinematic", false);
        uriMovement.UnPauseMovement(6, 2);
    }

    public void PullStone()
    {
        GetComponent<Animator>().SetBool("Level8Cinematic", false);
        StoneAnimator.SetBool("DropDown", true); //dropstone
        uriMovement.UnPauseMovement(6);//PullStone
        StartCoroutine(StoneCrack());
    }

    IEnumerator StoneCrack()
    {
        // The crack appears 3 seconds after PullStone starts the stone drop.
        yield return new WaitForSeconds(3);
        Crack.SetActive(true);
    }

    /// <summary>
    /// 角色走到卡片試圖做完牆壁行走動畫 結束時渲染
    /// </summary>
    public void ClimbEnd()
    {
        // Fades the filter to opaque over 3 seconds; FadeInFinish then moves everything while the
        // screen is covered.
        AM.FadeOutBGMusic(0.002f);
        FadeFilter.SetActive(true);
        LeanTween.alpha(FadeFilter, 1f, 3f).setOnComplete(FadeInFinish);
    }

    private void FadeInFinish()
    {
        Sky.color = new Color32(111, 111, 111, 255);
        GetComponent<Animator>().SetTrigger("LV8Cinematic3");
        // Uri and the follow camera jump to fixed tree-scene coordinates, with the same sky and
        // main-camera setup Level8_LevelController uses for checkpoint 12.
        Uri.transform.localPosition = new Vector3(166f, 98.5f, 17);
        Camera.transform.localPosition = new Vector3(197, 110, -30);
        MainCamera.orthographicSize = 5;
        MainCamera.transform.localPosition = new Vector3(-30, -9, 0); //TreeTransform
        LeanTween.alpha(FadeFilter, 0f, 3f).setOnComplete(FadeOutFinish);
    }

    private void FadeOutFinish()
    {
        AM.PlayerPreCredit();
        GetComponent<Animator>().SetTrigger("LV8Cinematic4");
        TreeSceneLotus.TreeSceneStart();
    }

    public void LotusMove()
    {
        LotusTree.TreeSceneMove();
    }

    public void Tree_1End()
    {
        this.CameraAnimation.TreeSceneCamera1();
    }

    public void LotuGirlSayBye()
    {
        LotusGirl.SetBool("Bye", true);
    }

    public void LotusFlow()
    {
        // Detaching the lotus from its parent stops it from following that parent while Credit2
        // runs.
        LotusTree.transform.parent = null;
        this.CameraAnimation.Credit2();
    }
}
