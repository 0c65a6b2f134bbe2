/*
 * A platform piece that carries the player by parenting on trigger entry and releasing on exit.
 * StartMove is called just before the mechanics move the platform. It disables colliderA for one
 * second and either freezes the rider or, with no rider, also disables colliderB. After that
 * second, DelayEnd re-enables both colliders, unpauses the rider with argument 1 and unparents it.
 * Reset only forgets the rider.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Level7_Platform : MonoBehaviour
{
    GameObject Player;
    public Collider colliderA;
    public Collider colliderB;

    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player")
        {
            Player = other.gameObject;
            Player.transform.parent = gameObject.transform;
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.tag == "Player")
        {
            // A player still parented here would be dragged along by later moves.
            if (other.transform.parent == transform)
            {
                other.transform.parent = null;
            }
            // The rider is forgotten even when another object is the parent, so a later DelayEnd
            // will not unpause this player.
            Player = null;
        }
    }

    public void StartMove()
    {
        colliderA.enabled = false;
        if(Player != null)
        {
            Player.GetComponentInChildren<UriMovement>().PauseMovementFreeze();
        }
        else
        {
            colliderB.enabled = false;
        }
        StartCoroutine(DelayEnd());
    }

    IEnumerator DelayEnd()
    {
        yield return new WaitForSeconds(1f);
        colliderA.enabled = true;
        colliderB.enabled = true;
        if(Player != null)
        {
            Player.GetComponentInChildren<UriMovement>().UnPauseMovement(1);
            // The reference is kept, so the player stays recorded until it exits or Reset runs.
            Player.transform.parent = null;
        }
    }

    public void Reset()
    {
        Player = null;
    }
}
