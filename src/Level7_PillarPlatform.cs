/*
 * A horizontal platform that loops from Start between LeftPostion.x and RightPosition.x, each leg
 * lasting speed seconds after its own delay. A player who enters is parented to it and paused, at
 * once for Type 1 or after 0.5 seconds otherwise; leaving unpauses and unparents the player. For
 * Type 1, each new leftward leg also releases the stored player. Reset cancels the loop, drops the
 * player, snaps back to the start position and restarts.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Level7_PillarPlatform : MonoBehaviour
{
    public Vector3 LeftPostion;
    public Vector3 RightPosition;
    Vector3 InitialPosition;

    public int speed;
    public int DelayLeft;
    public int DelayRight;
    public int Type;
    GameObject Player;

    // Start is called before the first frame update
    void Start()
    {
        InitialPosition = transform.localPosition;
        StartTween();
    }

    /// <summary>
    /// The parameter hides the Player field, so this pauses whichever object it was given.
    /// </summary>
    IEnumerator DelayPauseMovement(float Delay, GameObject Player)
    {
        yield return new WaitForSeconds(Delay);
        Player.GetComponent<UriMovement>().PauseMovement();
    }

    public void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player")
        {
            if (Type != 1)
            {
                StartCoroutine(DelayPauseMovement(0.5f, other.gameObject));
            }
            else
            {
                other.GetComponent<UriMovement>().PauseMovement();
            }
            other.transform.parent = transform;
            // Stored at once, so an exit during the 0.5-second delay still unparents and unpauses.
            Player = other.gameObject;
        }
    }

    public void OnTriggerExit(Collider other)
    {
        // Releases the stored player when the player leaves, and stops a pending delayed pause.
        if (Player != null && other.tag == "Player")
        {
            StopAllCoroutines();
            Player.GetComponent<UriMovement>().UnPauseMovement();
            Player.transform.parent = null;
            Player = null;
        }
    }

    public void StartTween()
    {
        if (Type == 1)
        {
            // StartTween runs when the rightward leg ends, so a Type 1 rider is dropped at the
            // right end. On the first call from Start, Player is still null.
            if (Player != null)
            {
                Player.GetComponent<UriMovement>().UnPauseMovement();
                Player.transform.parent = null;
                // With no parent, localPosition is the world position, so this zeroes the world Z
                // and keeps X and Y.
                Player.transform.localPosition = new Vector3(Player.transform.localPosition.x, Player.transform.localPosition.y, 0);
                Player = null;
            }
        }
        // The delays are whole seconds, spent before each leg starts moving.
        LeanTween.moveLocalX(gameObject, LeftPostion.x, speed).setOnComplete(EndTween).setDelay(DelayLeft);
    }

    public void EndTween()
    {
        LeanTween.moveLocalX(gameObject, RightPosition.x, speed).setOnComplete(StartTween).setDelay(DelayRight);
    }

    public void Reset()
    {
        LeanTween.cancel(gameObject);
        if (Player != null)
        {
            Player.transform.parent = null;
            Player = null;
        }
        transform.localPosition = InitialPosition;
        StartTween();
    }
}
