/*
 * StartTorch lights five torches in order, one every half second, beginning half a second after
 * the call, so the fifth starts 2.5 seconds in. The sequence runs as a coroutine on this
 * component, so deactivating its object stops it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Level7_EpicTorchGroup : MonoBehaviour
{
    public Level7_EpicTorch Torch1;
    public Level7_EpicTorch Torch2;
    public Level7_EpicTorch Torch3;
    public Level7_EpicTorch Torch4;
    public Level7_EpicTorch Torch5;

    IEnumerator DelayStartTorch()
    {
        yield return new WaitForSeconds(0.5f);
        Torch1.PlayParticle();
        yield return new WaitForSeconds(0.5f);
        Torch2.PlayParticle();
        yield return new WaitForSeconds(0.5f);
        Torch3.PlayParticle();
        yield return new WaitForSeconds(0.5f);
        Torch4.PlayParticle();
        yield return new WaitForSeconds(0.5f);
        Torch5.PlayParticle();
    }

    public void StartTorch()
    {
        StartCoroutine(DelayStartTorch());
    }
}
