/*
 * Makes a stationary thug deadly on contact. When the player enters its trigger, it plays the hit,
 * turns toward the player's side and kills the player, disabling its collider so it fires once.
 * Reset restores its rotation and turns the collider back on after 0.3 s.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Level5_ThugStand : MonoBehaviour
{
    public Animator animator;
    public UriMovement Player;
    public Level5_AudioManager AM;

    Vector3 InitialRotation;

    // Start is called before the first frame update
    void Start()
    {
        InitialRotation = transform.localEulerAngles;
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Player")
        {
            AM.PlaySoundEffect(0);
            // Disabling the collider first prevents further hits while the player is still inside
            // it.
            GetComponent<BoxCollider>().enabled = false;
            animator.SetBool("Hit", true);
            // 0 is passed to Die when the player has the larger x, 1 otherwise, matching the turn
            // direction.
            if (Player.transform.position.x > transform.position.x)
            {
                LeanTween.rotateY(gameObject, 90, 0.5f);
                Player.gameObject.GetComponent<UriMovement>().Die(0);
            }
            else
            {
                LeanTween.rotateY(gameObject, -90, 0.5f);
                Player.gameObject.GetComponent<UriMovement>().Die(1);
            }
        }
    }

    IEnumerator DelayReset()
    {
        yield return new WaitForSeconds(0.3f);
        GetComponent<BoxCollider>().enabled = true;
    }

    public void Reset()
    {
        transform.localEulerAngles = InitialRotation;
        StartCoroutine(DelayReset());
        animator.SetBool("Hit", false);
    }
}
