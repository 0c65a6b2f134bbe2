/*
 * Drives a scripted thug that stays in its initial animation until StartAI switches it to a
 * confused one. Rotate then turns it and starts its walk through a tween callback, and
 * Level5_ThugEvent2 zones steer it further by calling Event1 and Event2. Event2 stops it and makes
 * it pull, then either closes the shared Level5_Gate or, when the gate is paused, plays a confused
 * lever animation with a sound one second later. Touching the player kills the player on the side
 * the thug is facing. Reset restores rotation and animator state and keeps the collider off for
 * half a second.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LEvel5_Thug5_7_2 : EnemyMovement
{
    public bool b_StartAI;
    public Level5_Gate Gate;
    public UriMovement Player;
    public Level5_AudioManager AM;

    void Start()
    {
        // Captured before base.Start so Reset can restore the facing the thug was placed with.
        InitialRotation = transform.localEulerAngles;
        base.Start();
    }
    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Player")
        {
            // Clearing the flag lets a later StartAI call fire Confuse again.
            b_StartAI = false;
            AM.PlaySoundEffect(0);
            animator.SetBool("Hit", true);
            animator.SetBool("Confuse", false);
            Stand();
            // The player's side picks both the turn and the argument to Die: 0 when the player has
            // the larger x, 1 otherwise.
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
    void Update()
    {
        base.Update();
    }

    public void StartAI()
    {
        // The guard makes repeated calls harmless, so only the first call after a reset fires
        // Confuse.
        if (!b_StartAI)
        {
            b_StartAI = true;
            // Clears an Initial trigger still pending from ResetEarly or Reset so it does not
            // compete with Confuse.
            animator.ResetTrigger("Initial");
            animator.SetTrigger("Confuse");
        }
    }

    public void Rotate()
    {
        // Walking starts only once the 0.5 s turn finishes, through the completion callback found
        // by tween id.
        int id = LeanTween.rotateY(gameObject, -90, 0.5f).id;
        LTDescr descr = LeanTween.descr(id);
        descr.setOnComplete(AIStart);     
    }

    private void AIStart()
    {
        Walk2(-1);
    }

    // Prefab

    public void Event1() // Animation 2 patrol: Turn left
    {
        LeanTween.rotateY(gameObject, 100, 0.5f);
        // Snaps depth to 15 so this leg of the patrol always runs on the same lane.
        transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y, 15f);
        Walk2(1);
    }

    public void Event2() // Animationevent stop 
    {
        Stand();
        animator.SetTrigger("Pull");
        // The gate is flagged before the branch, so it is set on both the paused and the closing
        // path.
        Gate.b_ThugClose = true;
        if (Gate.b_Pause)
        {
            animator.SetBool("ConfuseLever", true);
            StartCoroutine(DelaySoundEffect());
        }
        else
        {
            Gate.CloseDoor();
        }
    }

    IEnumerator DelaySoundEffect()
    {
        // Delays the sound by one second after the lever animation is set.
        yield return new WaitForSeconds(1);
        AM.PlaySoundEffect(12);
    }

    public void StopStupid()
    {
        animator.SetBool("ConfuseLever", false);
    }

    public void ResetEarly()
    {
        animator.SetTrigger("Initial");
        GetComponent<BoxCollider>().enabled = false;
    }

    public override void Reset()
    {
        // Cancels a pending DelaySoundEffect or DelayReset left over from the previous run.
        StopAllCoroutines();
        b_StartAI = false;

        Stand();
        transform.localEulerAngles = InitialRotation;

        animator.SetBool("Hit", false);
        animator.SetBool("Walk", false);
        animator.SetBool("Run", false);
        animator.SetBool("ConfuseLever", false);

        animator.ResetTrigger("Confuse");
        animator.ResetTrigger("Pull");

        // The collider comes back after 0.5 s, and this coroutine is also what undoes ResetEarly's
        // disabling.
        StartCoroutine(DelayReset());

        base.Reset();
    }

    IEnumerator DelayReset()
    {
        yield return new WaitForSeconds(.5f);
        GetComponent<BoxCollider>().enabled = true;
    }
}
