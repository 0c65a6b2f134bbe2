/*
 * Player cinematic callbacks for level 4. StartCinematic hands off to the camera's
 * Level4_Cinematic2. EndCinematic waits 1 s, activates and starts the thug, then waits 1.5 s more,
 * stores CurrentUnlockLevel 4 and passes Checkpoint.LoadLevel to a 3-second filter fade.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Level4_UriAnimation : UriAnimation {
    public GameObject ThugObject;
    public Level4_Thug Thug;
    public UIController UICont;
    public Level4_CheckpointManager Checkpoint;
    public Level4_CameraAnimation Camera;
	
    public void StartCinematic()
    {
        Camera.Level4_Cinematic2();
    }

    public void EndCinematic()
    {
        StartCoroutine(DelayEnding());
    }

    IEnumerator DelayEnding()
    {
        yield return new WaitForSeconds(1f);
        ThugObject.SetActive(true);
        Thug.StartAI();

        yield return new WaitForSeconds(1.5f);
        PlayerPrefs.SetInt("CurrentUnlockLevel", 4);
        UICont.FilterFadeIn(Checkpoint.LoadLevel, 3f);
    }
}
