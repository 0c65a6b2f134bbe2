/*
 * Orbits a petal around ResetButton's position about the -Z axis at Speed degrees per second,
 * starting Index seconds after Start, and fades its alpha with LeanTween.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UIPetal : MonoBehaviour
{
    public GameObject ResetButton;
    public float Speed;
    public float Index;
    bool b_StartRotation;
    void Start()
    {
        StartCoroutine(StartRotation());
    }

    IEnumerator StartRotation()
    {
        yield return new WaitForSeconds(Index);
        b_StartRotation = true;
    }
    public void FadeIn()
    {
        LeanTween.alpha(gameObject, 1, 1);
    }
    public void FadeOut(float time)
    {
        // Cancelling lets a fade-out replace an unfinished fade-in.
        LeanTween.cancel(gameObject);
        LeanTween.alpha(gameObject, 0, time);
    }
    void Update()
    {
        if(b_StartRotation == true)
        transform.RotateAround(ResetButton.transform.position, -Vector3.forward, Speed*Time.deltaTime);
    }
}
