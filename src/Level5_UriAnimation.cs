/*
 * Handlers for Uri's fifth-level cinematic that pass each milestone on to the camera, UI, key or
 * audio manager. LookAroundEnd fades the UI in and starts the camera cinematic. CinematicEnd
 * clears the Level5Cinematic bool, unpauses movement and zooms back.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class Level5_UriAnimation : UriAnimation
{
    public Level5_CameraAnimation camera;
    public UIController UICont;
    public level5_key key;
    public Level5_AudioManager AM;

    public void LookAroundEnd()
    {
        UICont.UIFadeIn(true);
        camera.StartingCinematic();
    }

    public void StartingCinematicEnd()
    {
        key.Unlock();
    }

    public void CinematicEnd()
    {
        GetComponent<Animator>().SetBool("Level5Cinematic", false);
        uriMovement.UnPauseMovement(0, 2);
        camera.EpicSceneZoomBack();
    }

    public void EpicZoomOut()
    {
        camera.EpicSceneZoomOut();
    }

    public void EpicChangeMusic()
    {
        AM.ChangeMusic();
    }

    public void GetPush()
    {
        // Slides Uri's parent object, not Uri itself, to x 290 over one second.
        LeanTween.moveX(transform.parent.gameObject, 290f, 1f);
        StartCoroutine(DelayFadeIn());
    }

    private IEnumerator DelayFadeIn()
    {
        // The six-second wait is counted from GetPush, so the filter fade and LV5Cinematic4 come
        // five seconds after the one-second slide ends.
        yield return new WaitForSeconds(6f);
        UICont.FilterFadeOut();
        GetComponent<Animator>().SetTrigger("LV5Cinematic4");
        GetComponent<Animator>().SetBool("Level5Cinematic", false);
    }

    public void EndPush()
    {
        camera.StartingCinematic();
        uriMovement.Walk();
    }
    
}
