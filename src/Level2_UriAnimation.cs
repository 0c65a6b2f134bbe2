/*
 * Animation callbacks that chain the level 2 cinematic endings. Cinematic1End waits 1.5 s, fades
 * the filter in over 0.5 s and ends the camera cinematic. The fade completion then moves Uri to
 * (-20, 20, 5) after one second, re-enables the body parts hidden at step 0, shows the UI, and
 * fades the filter out into a UI fade-in. Cinematic3End starts the horse and deactivates this
 * object.
 */
using UnityEngine;
using System.Collections;

public class Level2_UriAnimation : UriAnimation {

    public UIController UICont;
    public GameObject Player;
    public Level2_CameraAnimation level2camera;
    public Level2_Horse Horse;
    public Level2_AudioManager AM;
    public GameObject Uriarm;
    public GameObject Uribody;
    public GameObject Uricape;
    public GameObject Urihead;
    public GameObject Urileg;

    protected override void Start()
    {
        base.Start();
    }

    IEnumerator DelayCinematic1End()
    {
        yield return new WaitForSeconds(1.5f);
        UICont.FilterFadeIn(FadeInFinish, 0.5f);
        level2camera.EndCinematic();
    }

    public void Cinematic1End()
    {
        StartCoroutine(DelayCinematic1End());
    }

    /// <summary>
    /// Only plays sound effect 1; movement is resumed separately by Cinematic2End.
    /// </summary>
    public void Cinematci2End()
    {
        AM.PlaySoundEffect(1);
    }

    void FadeInFinish()
    {
        level2camera.Level2_Cinematic1End();
        StartCoroutine(I_FadeInFinish());
    }

    IEnumerator I_FadeInFinish()
    {
        yield return new WaitForSeconds(1f);
        Player.transform.position = new Vector3(-20, 20, 5);
        Uriarm.SetActive(true);
        Uribody.SetActive(true);
        Uricape.SetActive(true);
        Urihead.SetActive(true);
        Urileg.SetActive(true);
        UICont.UIactive();
        UICont.FilterFadeOut(FadeOutFinish,1f);
    }

    void FadeOutFinish()
    {
        UICont.UIFadeIn(true);
    }

    public void Cinematic2End()
    {
        uriMovement.UnPauseMovement();
    }

    public void Cinematic3FollowUri()
    {
        level2camera.Level2_CinematicFollowUri();
    }

    public void Cinematic3End()
    {
        Horse.HorseStart();
        // Deactivating the object also stops any coroutine still running on this component.
        this.gameObject.SetActive(false);
    }
}
