/*
 * Runs a patrolling thug that StartAI sets hovering. While hovering it faces one way, counts down
 * that side's stop time, then turns with a walk animation and switches sides. A player entering
 * its trigger switches it to chase, calling Run with -0.1 or 0.1 by direction. Each frame of the
 * chase it checks whether the player is within 2 units on x, and if so plays the hit and kills the
 * player. Reset stops both modes at once, but Direction and the base state are restored only half
 * a second later.
 */
using System.Collections;
using UnityEngine;

public class Level5_ThugPetrol : EnemyMovement
{
    public float LeftStopTime;
    public float RightStopTime;
    private float LeftTimer;
    private float RightTimer;
    public GameObject Uri;
    public float DelayValue;
    public float InitialDirection;
    /// <summary>
    /// 0 counts down LeftTimer and then turns to -270, while 1 counts down RightTimer and then
    /// turns to -90; any other value makes Hover and DelayChase do nothing.
    /// </summary>
    private float Direction;

    private bool b_Hover;
    private bool b_Stop;
    private bool b_Chase;

    public Level5_AudioManager AM;


    public override void Start()
    {
        LeftTimer = LeftStopTime;
        RightTimer = RightStopTime;
        Direction = InitialDirection;
        base.Start();
    }

    public override void Update()
    {      
        if (b_Hover)
        { 
            Hover();
        }

        if (b_Chase)
        {
            Attack();
        }

        base.Update();
    }

    IEnumerator DelayChase()
    {
        // Even with a zero wait the coroutine yields, so the chase starts after the trigger
        // callback has returned.
        yield return new WaitForSeconds(0);
        b_Chase = true;
        b_Hover = false;
        // Direction 0 runs with -0.1 and 1 with 0.1.
        if (Direction == 0)
        {
            Run(-.1f);
        }
        else if (Direction == 1)
        {
            Run(.1f);
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        if(other.gameObject.tag == "Player")
        {
            StartCoroutine(DelayChase());
        }
    }
    private void Hover()
    {
        if (Direction == 0)
        {
            // Example: with LeftStopTime 3 the thug stands for about 3 seconds, then turns over
            // 0.4 s, with the walk bool on until OnCompleteRotate clears it.
            if (LeftTimer > 0)
            {
                LeftTimer -= Time.deltaTime;

            }
            else
            {
                b_Chase = false;
                b_Hover = true;
                StopCoroutine(DelayChase());
                animator.SetBool("Walk", true);
                LeftTimer = LeftStopTime;
                LeanTween.rotateY(gameObject, -270, 0.4f).setOnComplete(OnCompleteRotate);
                // Switching sides hands the next countdown to RightTimer, which was refilled when
                // that side last finished.
                Direction = 1;
            }
        }
        else if(Direction == 1)
        {
            if (RightTimer > 0)
            {
                RightTimer -= Time.deltaTime;
            
            }
            else
            {
                b_Chase = false;
                b_Hover = true;
                StopCoroutine(DelayChase());
                animator.SetBool("Walk", true);
                RightTimer = RightStopTime;
                LeanTween.rotateY(gameObject, -90, 0.4f).setOnComplete(OnCompleteRotate);
                Direction = 0;
            }
        }
    }

    private void OnCompleteRotate()
    {
        animator.SetBool("Walk", false);
    }

    private void Attack()
    {
        // Compares local x only, so depth does not matter. For example, a player at x 5 and a thug
        // at x 6.5 gives 1.5, which kills the player.
        if(Mathf.Abs(Uri.transform.localPosition.x -transform.localPosition.x) <2)
        {
            AM.PlaySoundEffect(0);
            // Clearing b_Chase stops this check from repeating, so the kill fires once.
            b_Chase = false;
            Stop();
            animator.SetBool("Hit", true);
            if (Uri.transform.localPosition.x > transform.localPosition.x)
            {
                Uri.gameObject.GetComponent<UriMovement>().Die(0);
            }
            else
            {
                Uri.gameObject.GetComponent<UriMovement>().Die(1);
            }
        }
    }

    public void StartAI()
    {
        b_Hover = true;
    }

    public void StartAI(float timer)
    {
        // Only the left countdown is overridden; after it runs out it refills from LeftStopTime.
        LeftTimer = timer;
        b_Hover = true;
    }

    IEnumerator DelayStartAI()
    {
        yield return new WaitForSeconds(DelayValue);
        if(DelayValue != 0)
        {
            b_Hover = true;
        }
        else
        {
            b_Hover = false;
        }
    }

    public override void Reset()
    {
        b_Chase = false;
        b_Hover = false;
        Stop();
        RightTimer = RightStopTime;
        LeftTimer = LeftStopTime;
        animator.SetBool("Hit", false);
        // Direction and base.Reset wait 0.5 s, so for that half second the thug is stopped but
        // keeps its last direction.
        StartCoroutine(I_ResetDelay());
    }

    IEnumerator I_ResetDelay()
    {
        yield return new WaitForSeconds(.5f);
        Direction = InitialDirection;
        base.Reset();
    }

    public void ShowRotate()
    {
        StartCoroutine(I_ShowRotate());
    }

    /// <summary>
    /// Plays a fixed patrol demo lasting 4 s in total: wait 0.5 s, turn to -90 (Direction 0) with
    /// the walk bool on for 0.5 s, pause 2 s, then turn to -270 (Direction 1) with the walk bool on
    /// for 0.5 s, and a final 0.5 s wait.
    /// </summary>
    IEnumerator I_ShowRotate()
    {
        yield return new WaitForSeconds(.5f);
        animator.SetBool("Walk", true);
        LeanTween.rotateY(gameObject, -90, 0.5f);
        Direction = 0;
        yield return new WaitForSeconds(.5f);
        animator.SetBool("Walk", false);
        yield return new WaitForSeconds(2f);
        animator.SetBool("Walk", true);
        LeanTween.rotateY(gameObject, -270, 0.5f);
        Direction = 1;
        yield return new WaitForSeconds(.5f);
        animator.SetBool("Walk", false);
        yield return new WaitForSeconds(.5f);
    }
}
