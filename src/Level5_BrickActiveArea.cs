/*
 * A trigger area. When an object tagged "Player" enters, it waits 0.5 s, activates ThugEvent4 and
 * drops Brick2 and Brick3, then after another 0.5 s calls PlaySoundEffect(2). Brick1 is only reset
 * here, never dropped. Level5_SlaveMale also starts DelayBrickDrop directly.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Level5_BrickActiveArea : MonoBehaviour {

    public Level5_Brick Brick1, Brick2, Brick3;
    public GameObject ThugEvent4;
    public Level5_AudioManager AM;

    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player")
        {
            StartCoroutine(DelayBrickDrop());
        }
    }

    public IEnumerator DelayBrickDrop()
    {
        yield return new WaitForSeconds(0.5f);
        ThugEvent4.SetActive(true);
        Brick2.StartDropBrick();
        Brick3.StartDropBrick();

        yield return new WaitForSeconds(0.5f);
        AM.PlaySoundEffect(2);
    }

    public void Reset()
    {
        Brick1.Reset();
        Brick2.Reset();
        Brick3.Reset();
        ThugEvent4.SetActive(false);
    }
}
