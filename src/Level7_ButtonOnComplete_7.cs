/*
 * On the button's UriButtonOnComplete, detaches Uri from its parent and enables _Collider. It
 * starts Mechanics.Deactive as a coroutine on this component, clears the golem's UI and slot mode,
 * and walks the golem right one second later.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Level7_ButtonOnComplete_7 : MonoBehaviour
{
    public Level7_Mechanics Mechanics;
    public Level7_Golem Golem;
    public Level7_NewButton NewButton;
    public GameObject Uri;
    public GameObject _Collider;

    private void Start()
    {
        NewButton.UriButtonOnComplete += new Level7_NewButton.oncomplete(OnComplete);
    }

    public void OnComplete()
    {
        Uri.transform.parent = null;
        _Collider.SetActive(true);
        StartCoroutine(Mechanics.Deactive());
        Golem.ClearUI();
        Golem.SlotModeOff();
        StartCoroutine(Golemmove());
    }

    private IEnumerator Golemmove()
    {
        yield return new WaitForSeconds(1f);
        Golem.WalkRight();
    }
}
