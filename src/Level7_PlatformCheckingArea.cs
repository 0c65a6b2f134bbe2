/*
 * An area that carries the player like Level7_Platform but can be paired through Linkage with a
 * second area, so that both share one rider. Entering parents the player here and copies the rider
 * to the linked area. Leaving clears the rider and the parenting only once the player is in
 * neither area. StartMove and DelayEnd give the same one-second freeze and collider switch as the
 * platform, over one checking and two platform colliders.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Level7_PlatformCheckingArea : MonoBehaviour
{
    public int Type;
    public GameObject Platform;
    public Vector3 RotateVector;
    public Collider CheckingCollider;
    public Collider PlatformCollider_1;
    public Collider PlatformCollider_2;
    GameObject Player;
    bool B_Inside;

    public Level7_PlatformCheckingArea Linkage;

    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player")
        {
            B_Inside = true;
            Player = other.gameObject;
            Player.transform.parent = gameObject.transform;

            // Sharing the rider lets either area's StartMove freeze the player even when it only
            // touched the other area.
            if(Linkage != null)
            {
                Linkage.Player = Player;
            }
            
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.tag == "Player")
        {
            // Example: enter A, then B, then leave A; A returns early because B is inside. Leaving
            // B then finds A not inside, so it clears the rider on both and unparents from either
            // area.
            B_Inside = false;
            // A player still inside the linked area stays the rider of both.
            if (Linkage != null && Linkage.B_Inside)
            {
                return;
            }
            Player = null;
            // A player left parented to either area would be dragged along by later moves.
            if (other.transform.parent == transform || (Linkage != null && other.transform.parent == Linkage.transform))
            {
                other.transform.parent = null;
            }

            if (Linkage != null)
            {
                // Leaving the last area the player was in clears the rider on both.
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
            PlatformCollider_1.enabled = false;
            PlatformCollider_2.enabled = false;
        }
        StartCoroutine(DelayEnd());
    }

    /// <summary>
    /// All three colliders are re-enabled whether or not they were disabled; then a still-recorded
    /// rider is unpaused and unparented.
    /// </summary>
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
        // Clears the rider on both sides but leaves B_Inside and any parenting as they are.
        if(Linkage != null)
        {
            Linkage.Player = null;
        }
        Player = null;
    }
}
