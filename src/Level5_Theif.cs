/*
 * Drives the thief's escape in level 5. OpenDoor opens the cell, turns the thief and sets
 * MoveLeft; Update then walks the thief forward until x passes 284, and at that point, once,
 * places the player at x 285.5, calls StopPause, sets Direction 1, and fades the filter out into
 * the OpenGate trigger. ObjectCollap collapses the platform and, through EndAnimation after the
 * fade, calls Event.Scene6Event1 and pushes the camera. Reset returns the thief and its animators
 * to their start state.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Level5_Theif : MonoBehaviour {

	Vector3 InitialPosition;
    Vector3 InitialRotatin;
    public Animator CellDoor; 
    public Animator CollapsingPlatform;
    public Animator Gate;
    public Level5_CameraAnimation Camera;
    bool MoveLeft;
    bool b_PushUri;

    public GameObject Uri;
    public GameObject UriBody;
    public UIController UICont;
    public GameObject Wall;
    public Level5_EventManager Event;
    public Level5_AudioManager AM;
    /// <summary>
    /// Reset does not set this back, so PointToGuard moves the camera at most once for this object.
    /// </summary>
    bool pointguard=true;
    /// <summary>
    /// Also left as it is by Reset, so the gate hand-over in Update runs at most once.
    /// </summary>
    bool b_OpenGate = true;

	public void PointToGuard()
    {
        if (pointguard)
        {
            Camera.PointToGuard();
            pointguard = false;
        }
    }

    public void OpenDoor()
    {
        CellDoor.SetBool("Open",true);
        AM.PlaySoundEffect(4);
        // World z becomes 23 while x and y are kept, and the 1-second tween turns the thief to a y
        // angle of 90, which points its forward along world +x.
        this.transform.position = new Vector3(transform.position.x, transform.position.y, 23);
        LeanTween.rotateY(this.gameObject, 90, 1f);
        MoveLeft = true;
        Wall.SetActive(false);
        UICont.FilterFadeIn(2f);
        Uri.GetComponent<UriMovement>().PauseMovement();
    }

    public void OpenGate()
    {
        AM.PlaySoundEffect(12);
        Gate.SetBool("Open",true);
        Camera.Shake();
    }

    public void ObjectCollap()
    {
        Camera.ObjectCollap();
        CollapsingPlatform.SetBool("Open",true);
        UICont.FilterFadeIn(EndAnimation,3);
    }

    public void EndAnimation()
    {
        Event.Scene6Event1();
        Camera.PushUri();
    }

    IEnumerator GatCloseDelay()
    {
        yield return new WaitForSeconds(1f);
        Gate.SetBool("Close", true);
        Camera.Shake();
    }

    public void GetClose()
    {
        StartCoroutine(GatCloseDelay());
    }

    public void PushUri()
    {
        UriBody.GetComponent<Animator>().SetBool("Level5Cinematic", true);
        UriBody.GetComponent<Animator>().SetTrigger("LV5Cinematic3");
    }

    public void StartAnimation()
    {
        GetComponent<Animator>().SetTrigger("Start");
    }

    public void GetKeyAnimation()
    {
        UICont.UIFadeOut();
        // Clears an "Initial" trigger left pending by Reset, so it cannot fire after "GetKey".
        GetComponent<Animator>().ResetTrigger("Initial");
        GetComponent<Animator>().SetTrigger("GetKey");
        AM.StopSoundEffect(11);
    }

    void OpenGateAnimation()
    {
        GetComponent<Animator>().SetTrigger("OpenGate");
    }


	void Start () 
    {
        InitialPosition = transform.position;
        InitialRotatin = this.transform.eulerAngles;
	}
	
	// Update is called once per frame
	void Update () 
    {
        if(MoveLeft)
        {
            // Moves at 5 units per second along local forward, which is +x after the turn, until x
            // is greater than 284.
            if(transform.position.x <=284)
            {
                this.transform.Translate(Vector3.forward * Time.deltaTime * 5f);
            }
            else if(b_OpenGate)
            {
                // Cleared first so the hand-over below runs once, even though MoveLeft stays true.
                b_OpenGate = false;
                
                Uri.transform.position = new Vector3(285.5f, Uri.transform.position.y, 24);
                Uri.GetComponent<UriMovement>().UriTurnWhite();
                UriBody.transform.localEulerAngles = new Vector3(0, 90, 0);
                Uri.GetComponent<UriMovement>().StopPause();
                Uri.GetComponent<UriMovement>().Direction = 1;
                Camera.OpenGate();
                UICont.FilterFadeOut(OpenGateAnimation, 0.5f);
            }
        }
	}

    public void Reset()
    {
        GetComponent<Animator>().SetTrigger("Initial");
        MoveLeft = false;
        transform.position = InitialPosition;
        this.transform.eulerAngles = InitialRotatin;
        CellDoor.SetBool("Open", false);
        Gate.SetBool("Close", false);
        CollapsingPlatform.SetBool("Open", false);
        Gate.SetBool("Open", false);
    }
}
