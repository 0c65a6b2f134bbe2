/*
 * When the button's UriButtonOnComplete fires, plays sound 4, starts a camera earthquake, lowers
 * all four pillars and clears the golem's UI. Five seconds later sound 4 is replaced by sound 5
 * and the golem walks right.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Level7_ButtonOnComplete_5 : MonoBehaviour
{
    public Level7_Pillar Pillar_1;
    public Level7_Pillar Pillar_2;
    public Level7_Pillar Pillar_3;
    public Level7_Pillar Pillar_4;
    public Level7_Golem Golem;
    public CameraAnimation Camera;
    public Level7_NewButton NewButton;
    public Level7_AudioManager AM;

    private void Start()
    {
        NewButton.UriButtonOnComplete += new Level7_NewButton.oncomplete(OnComplete);
    }

    public void OnComplete()
    {
        AM.PlaySoundEffect(4);
        Camera.Earthquake();
        Pillar_1.GoDown();
        Pillar_2.GoDown();
        Pillar_3.GoDown();
        Pillar_4.GoDown();
        Golem.ClearUI();
        StartCoroutine(Golemmove());
    }

    private IEnumerator Golemmove()
    {
        // Sound 4 plays throughout this five-second wait and is stopped only here.
        yield return new WaitForSeconds(5f);
        AM.StopSoundEffect(4);
        AM.PlaySoundEffect(5);
        Golem.WalkRight();
    }

}
