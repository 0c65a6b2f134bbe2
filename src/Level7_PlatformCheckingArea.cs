using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Checking area for a moving platform group; it tracks the rider and shares them with a linked
/// area so either can freeze them.
/// </summary>
public class Level7_PlatformCheckingArea : MonoBehaviour
{
    public int Type;
    public GameObject Platform;
    public Vector3 RotateVector;
    public Collider CheckingCollider;
    public Collider PlatformCollider_1;
    public Collider PlatformCollider_2;
    GameObject Player;

    public Level7_PlatformCheckingArea Linkage;

    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player")
        {
            Player = other.gameObject;
            Player.transform.parent = gameObject.transform;

            if(Linkage != null)
            {
                // Copies the rider to the linked area, so a StartMove on either one finds the
                // player.
                Linkage.Player = Player;
            }
            
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.tag == "Player")
        {
            Player = null;

            if (Linkage != null)
            {
                // Exiting clears the rider on both areas, even if the player is still inside the
                // linked one.
                Linkage.Player = Player;
            }
        }
    }

    public void StartMove()
    {
        CheckingCollider.enabled = false;
        if (Player != null)
        {
            Player.GetComponentInChildren<UriMovement>().PauseMovementFreeze();
        }
        else
        {
            // Platform colliders stay on while carrying a rider, so the rider does not fall
            // through.
            PlatformCollider_1.enabled = false;
            PlatformCollider_2.enabled = false;
        }
        StartCoroutine(DelayEnd());
    }

    IEnumerator DelayEnd()
    {
        yield return new WaitForSeconds(1f);
        CheckingCollider.enabled = true;
        PlatformCollider_1.enabled = true;
        PlatformCollider_2.enabled = true;
        if (Player != null)
        {
            Player.GetComponentInChildren<UriMovement>().UnPauseMovement(1);
            Player.transform.parent = null;
        }
    }

    public void Reset()
    {
        if(Linkage != null)
        {
            Linkage.Player = null;
        }
        Player = null;
    }
}
