/*
 * Guard that chases Uri once she enters its trigger, runs toward her side, and gives up after
 * moving more than Range from its start. It then stands confused for 3.5 s and walks back. While
 * it still holds Uri and she comes within GameOverRange, it attacks once, and 0.7 s later kills
 * her on the side she stands. EarlyReset disables the collider and cancels tweens. Reset stops
 * every coroutine, clears all state, restores facing, and re-enables the colliders 0.3 s later.
 */
using UnityEngine;
using System.Collections;

public class Level2_Guard : EnemyMovement
{
    public float Direction;
    public float Range;
    public float GameOverRange;
    public Level2_AudioManager AM;

    private GameObject Player;

    public bool Playerrun;

    void OnTriggerEnter(Collider other)
    {
        // The !b_Run check ignores re-entry during a chase, but a guard walking back has b_Run
        // false and starts chasing again.
        if (other.gameObject.tag == "Player" && !b_Run)
        {
            Player = other.gameObject;
            if (Playerrun)
            {
                Player.GetComponent<UriMovement>().Runaway();
                StartCoroutine(Player.GetComponent<UriMovement>().Save()); 
            }

            b_Run = true;
            b_Return = false;
            // Uri to the guard's right pairs a -270 turn with Run(1), and the other side pairs -90
            // with Run(-1).
            if (other.transform.position.x > transform.position.x)
            {
                LeanTween.rotateY(this.gameObject, -270, 0.4f);
                Run(1);
            }else{
                LeanTween.rotateY(this.gameObject, -90, 0.4f);
                Run(-1);
            }
        }
    }

    private bool b_Run;
    private bool b_Return;
    private bool b_Confuse;
    private bool b_Attack;

    private bool b_Reset;
    public override void Start () {
        base.Start();
    }

    /// <summary>
    /// Reset stops this wait, so a reset during the 3.5 s does not set b_Return afterward.
    /// </summary>
    IEnumerator DelayGoBack()
    {
        // b_Reset is checked only when the coroutine starts, not after the wait.
        if (!b_Reset)
        {
            yield return new WaitForSeconds(3.5f);
            animator.SetBool("Confuse",false);
            b_Return = true;
        }
    }

    public override void Update () {

        if (b_Run)
        {
            // Example: InitalPosition.x 10 and Range 6; at x 16.5 the distance is 6.5 > 6, so the
            // chase ends and confusion begins.
            if (Mathf.Abs(InitalPosition.x - transform.position.x) > Range)
            {
                b_Confuse = true;
                b_Run = false;
            }
        }

        if (b_Confuse)
        {
            b_Confuse = false;
            Stand();
            animator.SetBool("Confuse", true);
            // Clearing Player skips the attack check below, so a guard that has given up cannot
            // kill Uri.
            Player = null;
            StartCoroutine(DelayGoBack());
        }

        if (b_Return)
        {
            if(transform.position.x  > InitalPosition.x){
                LeanTween.rotateY(this.gameObject, -90, 0.4f);
                Walk2(-1);       
            }else{
                LeanTween.rotateY(this.gameObject, -270, 0.4f);
                Walk2(+1);
            }

            // The walk back ends within 0.1 units of the start x, with the guard turned back to
            // 180 degrees.
            if (Mathf.Abs(InitalPosition.x - transform.position.x) <= 0.1f)
            {
                LeanTween.rotateY(this.gameObject, 180, 0.5f);
                b_Return = false;
                b_Run = false;
                Stand();
            }
        }

        if (Player != null)
        {
            if (Vector3.Distance(Player.transform.position, transform.position) <= GameOverRange)
            {
                // b_Attack latches so Hit starts only once until Reset clears it.
                if (!b_Attack)
                {
                    b_Attack = true;
                    Stand();
                    animator.SetBool("Hit", true);
                    StartCoroutine(Hit(0.7f));
                }
            }
        }

        base.Update();       
    }

    IEnumerator Hit(float Delay)
    {
        yield return new WaitForSeconds(Delay);
        // Uses Player after the delay; Reset, which nulls Player, stops this first.
        if(AM.GetComponent<Level2_AudioManager>() != null)
        {
            AM.GetComponent<Level2_AudioManager>().PlaySoundEffect(0);
        }
        // Die(0) is used when Uri is right of the guard, Die(1) otherwise.
        if (Player.transform.position.x > this.transform.position.x)
        {
            Player.gameObject.GetComponent<UriMovement>().Die(0);
        }
        else
        {
            Player.gameObject.GetComponent<UriMovement>().Die(1);
        }
    }

    public void EarlyReset()
    { 
        // EarlyReset runs before Reset, and disabling the collider keeps OnTriggerEnter from
        // firing while positions are restored. DelayCollider turns it back on.
        LeanTween.cancel(this.gameObject);
        b_Reset = true;
        GetComponent<BoxCollider>().enabled = false;  
    }

    public override void Reset(){
        // Stopping coroutines first cancels a pending Hit or DelayGoBack. DelayCollider is started
        // after this, so it survives.
        StopAllCoroutines();
        Stand();
        StartCoroutine(DelayCollider());
        // Clearing b_Reset lets the next DelayGoBack run its wait again.
        b_Reset = false;
        Player = null;
        b_Return=false;
        b_Run=false;
        b_Confuse=false;
        b_Attack =false;
        animator.SetBool("Hit",false);
        animator.SetBool("Confuse", false);
        LeanTween.cancel(this.gameObject);
        transform.localEulerAngles = new Vector3(0, 180, 0);
        base.Reset();
    }

    IEnumerator DelayCollider()
    {
        yield return new WaitForSeconds(0.3f);
        this.GetComponent<BoxCollider>().enabled = true;
        this.GetComponent<CharacterController>().enabled = true;
    }
}
