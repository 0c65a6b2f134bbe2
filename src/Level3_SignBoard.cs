/*
 * Animates a sign board and three birds. Tweens fly the birds to a perch, and when they land the
 * sign's Animator gets a "Hint" or "Collape" trigger. Collape runs once until Reset, which returns
 * the birds to BirdFlyAway's targets, swaps the colliders back and triggers "Reset".
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Level3_SignBoard : MonoBehaviour {
    public GameObject Bird1, Bird2, Bird3;
    public Animator Animator_SignBoard;
    public CameraAnimation CameraAnimation;

    bool b_Collape;
    public GameObject Collider, TopCollider;
    public Level3_AudioManager AM;
    public void BirdFlyIn(Action Finish) {
        Bird1.GetComponent<Animator>().SetBool("Fly", true);
        Bird2.GetComponent<Animator>().SetBool("Fly", true);
        Bird3.GetComponent<Animator>().SetBool("Fly", true);
        // Only Bird1's tween, the longest at 2 s, reports completion, so Finish runs after all
        // three birds have landed (the others take 1.6 and 1.8 s).
        LeanTween.moveLocal(Bird1, new Vector3(99f, 9.3f, 5f), 2f).setOnComplete(Finish);
        LeanTween.moveLocal(Bird2, new Vector3(101f, 9.3f, 5f), 1.6f);
        LeanTween.moveLocal(Bird3, new Vector3(100f, 9.3f, 5f), 1.8f);
    }
    public void BirdFlyIn2(Action Finish) {
        Bird1.GetComponent<Animator>().SetBool("Fly", true);
        Bird2.GetComponent<Animator>().SetBool("Fly", true);
        Bird3.GetComponent<Animator>().SetBool("Fly", true);
        LeanTween.moveLocal(Bird1, new Vector3(100.5f, 8.3f, 5f), 2f).setOnComplete(Finish);
        LeanTween.moveLocal(Bird2, new Vector3(99.9f, 8.2f, 5f), 1.6f);
        LeanTween.moveLocal(Bird3, new Vector3(99.3f, 8.1f, 5f), 1.8f);
    }
    public void BirdFlyAway() {
        Bird1.GetComponent<Animator>().SetBool("Fly", true);
        Bird2.GetComponent<Animator>().SetBool("Fly", true);
        Bird3.GetComponent<Animator>().SetBool("Fly", true);
        LeanTween.moveLocal(Bird1, new Vector3(103f, 20f, 5f), 2f).setOnComplete(ResetBirdAnimator);
        LeanTween.moveLocal(Bird2, new Vector3(108f, 20f, 5f), 2f);
        LeanTween.moveLocal(Bird3, new Vector3(98f, 20f, 5f), 2f);
    }
    void ResetBirdAnimator() {
        Bird1.GetComponent<Animator>().SetBool("Fly", false);
        Bird2.GetComponent<Animator>().SetBool("Fly", false);
        Bird3.GetComponent<Animator>().SetBool("Fly", false);
    }
    public void PlayCollapeSound() {
        AM.PlaySoundEffect(0);
    }
    public IEnumerator Hint() {
        yield return new WaitForSeconds(3f);
        BirdFlyIn(HintComplete);
    }
    void HintComplete() {
        ResetBirdAnimator();
        Animator_SignBoard.SetTrigger("Hint");
    }
    public void Collape() {
        // The flag keeps the collapse to one run until Reset clears it. Clearing a pending "Reset"
        // trigger keeps it from firing after the collapse starts.
        if(b_Collape == false) {
            Animator_SignBoard.ResetTrigger("Reset");
            b_Collape = true;
            BirdFlyIn2(CollapeComplete);
        }
    }
    void CollapeComplete() {
        ResetBirdAnimator();
        // The collapse trigger fires 1 s after the birds land.
        StartCoroutine(CollapeDelay());
    }
    IEnumerator CollapeDelay() {
        yield return new WaitForSeconds(1f);
        Animator_SignBoard.SetTrigger("Collape");
    }
    /// <summary>
    /// Swaps colliders: Collider on, TopCollider off. Reset swaps them back.
    /// </summary>
    public void EnableCollider() {
        Collider.SetActive(true);
        TopCollider.SetActive(false);
    }
    public void CameraShake() {
        CameraAnimation.Shake();
    }
    public void Reset() {
        // These positions match BirdFlyAway's targets, so a reset board looks like one whose birds
        // have flown away.
        Bird1.transform.localPosition = new Vector3(103f, 20f, 5f);
        Bird2.transform.localPosition = new Vector3(108f, 20f, 5f);
        Bird3.transform.localPosition = new Vector3(98f, 20f, 5f);
        ResetBirdAnimator();
        b_Collape = false;
        Collider.SetActive(false);
        TopCollider.SetActive(true);
        Animator_SignBoard.SetTrigger("Reset");
    }
}
