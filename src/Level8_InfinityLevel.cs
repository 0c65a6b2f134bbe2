/*
 * Runs a three-step door puzzle in which CurrentLevel counts correct choices in a row. Exit checks
 * the chosen door against the expected one for the current step: 3, then 2, then 4. A correct
 * choice flies one more bird away and raises CurrentLevel, while a wrong one flies any released
 * birds back and sets CurrentLevel to 0. ExitDoor moves Uri to the door's spot and swaps two
 * groups of event objects, which ReachEffect and Reset swap back. On the third correct choice Uri
 * is paused, and EM.NextScene4 runs when the third bird arrives.
 */
using UnityEngine;

public class Level8_InfinityLevel : MonoBehaviour
{
    public int CurrentLevel;
    public GameObject Uri;
    public GameObject Bird1;
    public GameObject Bird2;
    public GameObject Bird3;
    public GameObject Event3;
    public GameObject Event4;
    public GameObject Event5;
    public GameObject Event6;
    public GameObject Event5_1;
    public GameObject Event5_2;
    public GameObject Event5_3;
    public GameObject Event5_4;


    public Level8_EventManager EM;

    public Level8_AudioManager AM;

    /// <summary>
    /// Example: doors 3, 2, 4 take CurrentLevel from 0 to 1 to 2 to 3. Doors 3 then 1 reach
    /// CurrentLevel 1, and the wrong choice flies Bird1 back and resets the count to 0. Once
    /// CurrentLevel is 3, no branch matches and Exit does nothing.
    /// </summary>
    public void Exit(int DoorNumber) {
        if (CurrentLevel == 0) {

            if (DoorNumber == 3) {
                CorrectEffect();

            }
            else {
                WrongEffect();

            }

            ExitDoor(DoorNumber);
        }

        else if (CurrentLevel == 1) {

            if (DoorNumber == 2) {
                CorrectEffect();

            }
            else {
                WrongEffect();

            }
            ExitDoor(DoorNumber);
        }

        else if (CurrentLevel == 2) {

            // On the third step a correct door skips ExitDoor, so Uri stays where it is and
            // TransferScene takes over when Bird3 lands.
            if (DoorNumber == 4) {
                CorrectEffect();

                
            }
            else {
                WrongEffect();
                ExitDoor(DoorNumber);
            }
        }
        
    }

    /// <summary>
    /// Odd doors call TurnLeftRotate and place Uri at x 120, even doors call TurnRightRotated and
    /// place it at x 70. Doors 1 and 2 use y -4.5 and z 1, doors 3 and 4 use y -10.5 and z -7. Any
    /// other number still swaps the event objects but leaves Uri in place.
    /// </summary>
    public void ExitDoor(int DoorNumber) {

        Event3.SetActive(false);
        Event4.SetActive(false);
        Event5.SetActive(false);
        Event6.SetActive(false);
        Event5_1.SetActive(true);
        Event5_2.SetActive(true);
        Event5_3.SetActive(true);
        Event5_4.SetActive(true);
        switch (DoorNumber) {
           

            case 1:
                Uri.GetComponent<UriMovement>().TurnLeftRotate();
                Uri.transform.position = new Vector3(120, -4.5f, 1);
                break;

            case 2:
                Uri.GetComponent<UriMovement>().TurnRightRotated();
                Uri.transform.position = new Vector3(70, -4.5f, 1);
                break;
            case 3:
                Uri.GetComponent<UriMovement>().TurnLeftRotate();
                Uri.transform.position = new Vector3(120, -10.5f, -7);
                break;

            case 4:
                Uri.GetComponent<UriMovement>().TurnRightRotated();
                Uri.transform.position = new Vector3(70, -10.5f, -7);
                break;



        }

    }

    public void CorrectEffect() {

        
        // The switch reads CurrentLevel before it is raised, so the released bird matches the step
        // just passed: Bird1 at step 0, Bird2 at step 1, Bird3 at step 2.
        switch (CurrentLevel) {
            case 0:
                AM.PlaySoundEffect(0);
                Bird1.GetComponent<Animator>().SetBool("Fly",true);
                LeanTween.moveLocal(Bird1,new Vector3(110,23,-4),3);
                break;

            case 1:
                AM.PlaySoundEffect(1);
                Bird2.GetComponent<Animator>().SetBool("Fly", true);
                LeanTween.moveLocal(Bird2,new Vector3(96,25,-10),3);
                break;

            case 2:
                AM.PlaySoundEffect(0);
                Bird3.GetComponent<Animator>().SetBool("Fly", true);
                LeanTween.moveLocal(Bird3, new Vector3(75, 27, -40), 3).setOnComplete(TransferScene);
                Uri.GetComponent<UriMovement>().PauseMovement();

                break;
        }

        // With CurrentLevel 2 this becomes 3, and the puzzle stops reacting to Exit.
        CurrentLevel++;
    }

    void TransferScene() {

        EM.NextScene4();
        Uri.GetComponent<UriMovement>().UnPauseMovement();
    }
    public void WrongEffect() {

        
        // Birds fly back to the same positions Reset uses. At CurrentLevel 1 only Bird1 returns,
        // and at 2 both Bird1 and Bird2 return. At 0 no bird has flown, so only the counter is
        // reset.
        switch (CurrentLevel) {

            case 1:
                AM.PlaySoundEffect(0);
                Bird1.GetComponent<Animator>().SetBool("Fly", true);
                LeanTween.moveLocal(Bird1, new Vector3(108, 5.8f, 3), 2).setOnComplete(ReachBird1);
                break;
            case 2:
                AM.PlaySoundEffect(1);
                Bird1.GetComponent<Animator>().SetBool("Fly", true);
                Bird2.GetComponent<Animator>().SetBool("Fly", true);
                LeanTween.moveLocal( Bird1,new Vector3(108, 5.8f, 3), 2).setOnComplete(ReachBird1);
                LeanTween.moveLocal(Bird2,new Vector3(106.5f, 6.3f, 2.7f), 2).setOnComplete(ReachBird2);

                break;
        }
        CurrentLevel = 0;
    }

    public void ReachBird1() {
        Bird1.GetComponent<Animator>().SetBool("Fly", false);
    }
    public void ReachBird2() {
        Bird2.GetComponent<Animator>().SetBool("Fly", false);
    }
    public void ReachBird3() {
        Bird3.GetComponent<Animator>().SetBool("Fly", false);
    }

    public void ReachEffect() {
        // Undoes the event swap made by ExitDoor and unpauses Uri with argument 2.
        Uri.GetComponent<UriMovement>().UnPauseMovement(2);
        Event3.SetActive(true);
        Event4.SetActive(true);
        Event5.SetActive(true);
        Event6.SetActive(true);
        Event5_1.SetActive(false);
        Event5_2.SetActive(false);
        Event5_3.SetActive(false);
        Event5_4.SetActive(false);
    }

    public void Reset() {
        // Sends the birds back over 0.1 seconds, clears their Fly flags and restores the event
        // objects to the state ReachEffect leaves them in.
        CurrentLevel = 0;

        LeanTween.moveLocal(Bird1, new Vector3(108, 5.8f, 3), 0.1f);
        LeanTween.moveLocal(Bird2, new Vector3(106.5f, 6.3f, 2.7f), 0.1f);
        LeanTween.moveLocal(Bird3, new Vector3(105, 5.8f, 3), 0.1f);

        Bird1.GetComponent<Animator>().SetBool("Fly", false);
        Bird2.GetComponent<Animator>().SetBool("Fly", false);
        Bird3.GetComponent<Animator>().SetBool("Fly", false);

        Event3.SetActive(true);
        Event4.SetActive(true);
        Event5.SetActive(true);
        Event6.SetActive(true);
        Event5_1.SetActive(false);
        Event5_2.SetActive(false);
        Event5_3.SetActive(false);
        Event5_4.SetActive(false);
    }
}
