/*
 * Scripts a thug through a cell sequence driven by Level5_ThugEvent zones. Event1 sends it
 * walking, and Event2 stops it and opens the cell door. The animation event AnimatorEvent2 closes
 * the door and sends it back, and Event3 makes it run until Event4 trips it and has the thief play
 * its key animation. Other animation events stop it and strike the slave, while StartAI followed
 * by Rotate turns it and sets it running. Contact with the player kills the player. Reset rebuilds
 * the door, zone and animator state, with the collider held off for half a second.
 */
using System.Collections;
using UnityEngine;

public class Level5_Thug5_6 : EnemyMovement
{
    public GameObject CellDoor;
    public GameObject ThugEvent1;
    public Level5_SlaveMale Slave;
    public UriMovement Player;
    public Level5_Theif Theif;
    public bool b_StartAI;
    public Level5_AudioManager AM;
    public BoxCollider boxcollider;

    void Start()
    {
        // Stored before base.Start so Reset can turn the thug back to its placed facing.
        InitialRotation = transform.localEulerAngles;
        base.Start();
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
        // Running starts only once the 0.5 s turn completes.
        LeanTween.rotateY(gameObject, -90, 0.5f).setOnComplete(AIStart);
    }

    public void AnimatorEvent2() // Turn L and patrol 1
    {
        // Both door bools are set so the door animator leaves the Open state set by Event2.
        CellDoor.GetComponent<Animator>().SetBool("Close", true);
        CellDoor.GetComponent<Animator>().SetBool("Open", false);
        LeanTween.rotateY(gameObject, -90, 0.5f);
        Walk2(-1);
    }

    public void AnimatorEvent3() // Stop And start attack
    {
        Stand();
    }

    public void AnimatorEvent4() // Attack slave
    {
        Slave.GetHit();
    }

    public void PunchSound()
    {
        AM.PlaySoundEffect(0);
    }

    private void AIStart()
    {
        Run(-1);
    }

    // Prefab

    public void Event1()
    {
        // Deactivates the first event object, so its trigger stays off until Reset reactivates it.
        ThugEvent1.SetActive(false);
        LeanTween.rotateY(gameObject, 90, 0.5f);
        // Depth is fixed at 12 here and at 7 in Event3, which puts each leg of the route on its
        // own lane.
        transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y, 12f);
        Walk2(1);
    }

    public void Event2() // Turn right and Open door
    {
        Stand();
        LeanTween.rotateY(gameObject, 0, 0.5f);
        animator.SetTrigger("Entercell");
        CellDoor.GetComponent<Animator>().SetBool("Open", true);

        AM.PlaySoundEffect(4);
    }

    public void Event3() // Turn left, run!, and hit the cell prfab
    {
        LeanTween.rotateY(gameObject, 90, 0.5f);
        transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y, 7f);
        Run(1);
    }

    public void Event4()
    {
        // Disables the assigned collider as the trip starts; Reset re-enables it.
        boxcollider.enabled = false;
        animator.SetBool("Trip", true);
        Theif.GetKeyAnimation(); // call thief to get key
        AM.PlaySoundEffect(3);
       }

    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Player")
        {
            animator.SetBool("Hit", true);
            Stand();
            AM.PlaySoundEffect(0);

            // The player's side chooses the turn and the Die argument: 0 when the player has the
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

    public void ResetEarly()
    {
        animator.SetTrigger("Initial");
        // Clearing the flag lets StartAI fire Confuse again.
        b_StartAI = false;
        Stand();
    }

    public override void Reset()
    {
        // Restores every object the sequence changed: the collider disabled in Event4, the first
        // event object, and the cell door, whose Close and Open bools are both cleared before its
        // Initial trigger.
        boxcollider.enabled = true;
        ThugEvent1.SetActive(true);
        CellDoor.GetComponent<Animator>().SetBool("Close", false);
        CellDoor.GetComponent<Animator>().SetBool("Open", false);
        CellDoor.GetComponent<Animator>().SetTrigger("Initial");

        animator.SetBool("Trip", false);
        animator.SetBool("Hit", false);

        // Switched off here and back on by DelayCollider after 0.5 s, so no trigger fires right
        // after the reset.
        GetComponent<BoxCollider>().enabled = false;

        transform.localEulerAngles = InitialRotation;

        StartCoroutine(DelayCollider());

        Stand();
        base.Reset();
    }

    IEnumerator DelayCollider()
    {
        yield return new WaitForSeconds(.5f);
        GetComponent<BoxCollider>().enabled = true;
    }
}
