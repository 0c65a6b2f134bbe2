/*
 * Controls a thug whose patrol is driven by Level5_ThugEvent2 zones. Event1 runs it one way,
 * Event2 stops and confuses it, Event3 walks it on, and Event4 stops it facing 180 degrees. Event1
 * hides the event3 object and Event2 shows it again, while Event3 hides event1 and Event4 restores
 * it, so the two legs alternate. StartAI and Rotate start its run at most once per reset, and
 * touching the player kills the player.
 */
using UnityEngine;

public class Level5_Thug5_7_1 : EnemyMovement
{
    public bool b_StartAI;
    /// <summary>
    /// Starts true so Rotate acts once; Reset re-arms it.
    /// </summary>
    private bool b_Confuse = true;

    public UriMovement Player;
    public Level5_AudioManager AM;

    public GameObject event1;
    public GameObject event3;

    void Start()
    {
        InitialRotation = transform.localEulerAngles;
        base.Start();
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Player")
        {
            animator.SetTrigger("Initial");
            AM.PlaySoundEffect(0);
            animator.SetBool("Hit", true);
          
            Stand();
            // The player's side sets the turn and the Die argument: 0 when the player has the
            // larger x, 1 otherwise.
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
        if (!b_StartAI)
        {
            b_StartAI = true;
            animator.ResetTrigger("Initial");
            animator.SetTrigger("Confuse");
        }
    }

    public void Rotate()
    {
        if (b_Confuse)
        {
            // The flag is cleared before the tween starts, so calls made while the turn is still
            // playing are ignored as well.
            b_Confuse = false; int id = LeanTween.rotateY(gameObject, -90, 0.5f).id;
            LTDescr descr = LeanTween.descr(id);
            descr.setOnComplete(AIStart);
        }
    }

    private void AIStart()
    {
        Run(-1);
    }

    // Prefab

    public void Event1() // Anmimation 2 patrol: Turn left
    {
        event3.SetActive(false);
        LeanTween.rotateY(gameObject, 90, 0.5f);
        // Depth is snapped to 11 for this leg and to 8 in Event3.
        transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y, 11f);
        Run(1);
    }

    public void Event2() // Animationevent stop 
    {
        // Turns back on the event3 object that Event1 hid.
        event3.SetActive(true);
        Stand();
        animator.SetTrigger("Confuse");
    }

    public void Event3() // Thug 3 patrol (both thug 2 patrol turns to right) 
    {
        event1.SetActive(false);
        LeanTween.rotateY(gameObject, 90, 0.5f);
        transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y, 8f);
        Walk2(1);
    }

    public void Event4()
    {
        event1.SetActive(true);
        LeanTween.rotateY(gameObject, 180, 0.5f);
        // Ends the patrol facing 180 degrees and clears b_StartAI so StartAI can restart the
        // sequence.
        Stand();
        b_StartAI = false;
    }

    public void ResetEarly()
    {
        animator.SetTrigger("Initial");
    }

    public override void Reset()
    {
        Stand();
        // Re-arms Rotate for the next attempt.
        b_Confuse = true;
        b_StartAI = false;
        transform.localEulerAngles = InitialRotation;

        animator.SetBool("Hit", false);
        animator.SetBool("Walk", false);
        animator.SetBool("Run", false);
        base.Reset();
    }
}
