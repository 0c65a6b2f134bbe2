/*
 * Drives a water object and the plant that drinks from it. WaterFlow plays sound 5, disables
 * WaterCollierA and, half a second later, tells GrowingPlant to start drinking. MoveWaterUp and
 * Reset stop that pending coroutine, re-enable the collider and tell the plant to stop, so
 * drinking that has not yet begun is cancelled.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Level8_Branch1_Animation : MonoBehaviour
{
    public GameObject Water;
    public GameObject WaterCollierA;
    public GameObject WaterColliderB;
    public Level8_GrowingPlant GrowingPlant;
    public Level8_AudioManager AM;

    public void MoveWaterDown() {

        LeanTween.moveLocalY(Water,-1.39f,1);
    }

    public void WaterFlow() {
        AM.PlaySoundEffect(5);
        WaterCollierA.SetActive(false);
        StartCoroutine(DelayDrinkWater());
    }

    IEnumerator DelayDrinkWater() {

        yield return new WaitForSeconds(0.5f);
        GrowingPlant.StartDrinking();
    }

    public void MoveWaterUp() {
        StopAllCoroutines();
        WaterCollierA.SetActive(true);
        LeanTween.moveLocalY(Water, 0, 1);
        GrowingPlant.StopDrinking();
    }

    /// <summary>
    /// Works like MoveWaterUp, but also stops sound 5 and returns the water in 0.1 seconds instead
    /// of 1.
    /// </summary>
    public void Reset() {
        AM.StopSoundEffect(5);
        StopAllCoroutines();
        WaterCollierA.SetActive(true);
        LeanTween.moveLocalY(Water, 0, 0.1f);
        GrowingPlant.StopDrinking();
    }
}
