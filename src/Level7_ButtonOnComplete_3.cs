/*
 * Subscribes in Start to the button's UriButtonOnComplete. When it fires, the golem's UI is
 * cleared and, one second later, the golem walks right.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Level7_ButtonOnComplete_3 : MonoBehaviour
{
    public Level7_Golem Golem;
    public Level7_NewButton NewButton;

    private void Start()
    {
        NewButton.UriButtonOnComplete += new Level7_NewButton.oncomplete(OnComplete);
    }

    public void OnComplete()
    {
        Golem.ClearUI();
        StartCoroutine(Golemmove());
    }

    private IEnumerator Golemmove()
    {
        yield return new WaitForSeconds(1f);
        Golem.WalkRight();
    }
}
