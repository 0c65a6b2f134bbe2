/*
 * A platform the player rides. Entering its detection trigger pauses the player, parents them to
 * Platform and disables detection. Birds then call Move: the int overload tweens the parent object
 * one step at a time by bird number and drops the player off once step 3 is reached, while the
 * float overload tweens after a delay and drops the player off whenever detection has been
 * disabled. Update copies whether the player is aboard into UICont.b_FirstDrag, and Reset restores
 * position, count and detection.
 */
using UnityEngine;

public class Level8_MusicPlatform : MonoBehaviour 
{
    public GameObject Platform;
    public Animator animator;
    public GameObject Uri;
    public BoxCollider Dectetion;
    public Vector3 InitialPosiiton;
    public UIController UICont;

    /// <summary>
    /// Step count along the bird sequence: 0 at the start and after Reset.
    /// </summary>
    private int CurrentNumber;
    private bool b_PlayerTrigger;
    private bool B_Moving;

    void OnTriggerEnter(Collider other)
    {
	    if (other.tag == "Player")
        {
            b_PlayerTrigger = true;
            Uri.GetComponent<UriMovement>().PauseMovement();
            // Parenting the player to Platform makes them travel with the tween applied to
            // Platform's parent.
            Uri.transform.parent = Platform.transform;
            animator.SetBool("GetOn", true);
            // Turning detection off keeps re-entry from firing this again, and FinishMove2 uses it
            // as the sign that the player got on.
            Dectetion.enabled = false;
        }
    }

    /// <summary>
    /// XPosition is the local X target. CurrentNumber only steps by one:
    /// from 0, bird 1 moves it to 1; bird 3 from 2 reaches 3.
    /// </summary>
    public void Move(int XPosition, int BirdNum)
    {
        // Cancels any running tween so two moves never fight over the position; a bird out of
        // turn starts no move, so it leaves the running one to finish.
        if (CurrentNumber + 1 == BirdNum || CurrentNumber - 1 == BirdNum)
            LeanTween.cancel(Platform.transform.parent.gameObject);
        if (CurrentNumber + 1 == BirdNum)
        {
            CurrentNumber = CurrentNumber + 1;
            animator.SetBool("Move", true);
            LeanTween.moveLocalX(Platform.transform.parent.gameObject, XPosition, 2.0f).setOnComplete(FinishMove);
        }
        // This test uses the count as already updated above, so the two branches never both run
        // for one call: from 0 with bird 1 the count becomes 1, and 1 - 1 is 0, not 1.
        if (CurrentNumber - 1 == BirdNum)
        {
            CurrentNumber = CurrentNumber - 1;
            // A step down that lands on 3 (from 4 with bird 3) lowers the count but starts no
            // tween.
            if (CurrentNumber != 3)
            {
                animator.SetBool("Move", true);
                LeanTween.moveLocalX(Platform.transform.parent.gameObject, XPosition, 2.0f).setOnComplete(FinishMoveDeduct);
            }
        }
    }

    private void FinishMove()
    {
        B_Moving = false;
        // Only reaching step 3 releases the player: the parent is cleared, movement resumes and
        // the get-on animation ends.
        if (CurrentNumber == 3)
        {
            b_PlayerTrigger = false;
            Uri.transform.parent = null;
            Uri.GetComponent<UriMovement>().UnPauseMovement(1.0f);
            animator.SetBool("GetOn", false);
        }
        animator.SetBool("Move", false);
    }

    private void FinishMoveDeduct()
    {
        B_Moving = false;
        if (CurrentNumber == 3)
        {
            b_PlayerTrigger = false;
            Uri.transform.parent = null;
            Uri.GetComponent<UriMovement>().UnPauseMovement(1.0f);
            animator.SetBool("GetOn", false);
        }
        animator.SetBool("Move", false);
    }

    public void Move(float XPosition)
    {
        animator.SetBool("Move", true);
        // The one-second delay holds the ride back before the three-second slide.
        LeanTween.moveLocalX(Platform.transform.parent.gameObject, XPosition, 3.0f).setOnComplete(FinishMove2).setDelay(1.0f);
    }

    private void FinishMove2()
    {
        if (!Dectetion.enabled)
        {
            Uri.transform.parent = null;
            Uri.GetComponent<UriMovement>().UnPauseMovement(1.0f);
            animator.SetBool("Move", false);
        }
    }

    public void Update()
    {
        if (UICont != null)
            UICont.b_FirstDrag = b_PlayerTrigger;
    }

    public void Reset()
    {
        B_Moving = false;
        b_PlayerTrigger = false;
        Dectetion.enabled = true;
        // A ride under way stops, and a player still aboard is set down.
        LeanTween.cancel(Platform.transform.parent.gameObject);
        if (Uri.transform.parent == Platform.transform)
            Uri.transform.parent = null;
        // Moves Platform's parent, the object the tweens drive, not Platform itself.
        Platform.transform.parent.transform.localPosition = InitialPosiiton;
        CurrentNumber = 0;
        animator.SetBool("GetOn", false);
        animator.SetBool("Move", false);
    }
}
