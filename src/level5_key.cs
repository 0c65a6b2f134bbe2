/*
 * A key. Once Unlock is called, it becomes a trigger without gravity and rotates to (270, 90, 0)
 * over 2 s; then every frame it flies toward a local point chosen by the "ScreenSize" preference:
 * (19, 11, 0) for "4:3", (19, 9, 0) for "16:9" and (19, 5.5, 0) for "IphoneX". On arrival, it
 * plays its sound and particles and starts FinishUnlock, which after 1 s makes the exit draggable.
 * Two seconds later, FinishUnlock plays the exit's drag animation, turns Uri, hides the key and
 * HUD buttons, shows the exit tutorial and pauses the player.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class level5_key : MonoBehaviour 
{
    public ParticleSystem ReachEffect;
    public UriMovement Player;
    public Animator PlayerAnimator;
    public GameObject Uri;
    public UIExit Exit;
    public Sprite ExitUnlock;
    public AudioSource Audio;
    public bool b_Unlock;
    public UIReset reset;
    /// <summary>
    /// Read once in Start. Any value other than the three handled leaves the key where it is, and
    /// FinishUnlock never starts.
    /// </summary>
    private string ScreenSize;

    public GameObject Feithbar, Reset, Pause, Mute;

    public void Unlock()
    {
        this.GetComponent<BoxCollider>().isTrigger = true;
        this.GetComponent<Rigidbody>().useGravity = false;
        // b_Unlock is set only when this 2-second rotation completes, so the flight starts
        // afterwards.
        LeanTween.rotateLocal(this.gameObject, new Vector3(270, 90, 0), 2f).setOnComplete(finishTween);
    }

    void finishTween()
    {
        b_Unlock = true;
    }

	// Use this for initialization
	void Start () 
    {
        ScreenSize = PlayerPrefs.GetString("ScreenSize");
	}
	
	// Update is called once per frame
	void Update () 
    {
        if (b_Unlock)
        {
            if (ScreenSize == "4:3")
                this.transform.localPosition = 
                Vector3.MoveTowards(this.transform.localPosition, new Vector3(19f, 11f, 0f), 10f * Time.deltaTime);
            
            else if (ScreenSize == "16:9")
                this.transform.localPosition =
                Vector3.MoveTowards(this.transform.localPosition, new Vector3(19f, 9f, 0f), 10f * Time.deltaTime);

            else if (ScreenSize == "IphoneX")
                this.transform.localPosition =
                Vector3.MoveTowards(this.transform.localPosition, new Vector3(19f, 5.5f, 0f), 10f * Time.deltaTime);
        }

        if (ScreenSize == "IphoneX")
        {
            if (this.transform.localPosition == new Vector3(19f,5.5f,0f) && b_Unlock)
            {
                // Cleared first so the arrival is handled once and the flight stops.
                b_Unlock = false;
                if(!Audio.isPlaying)
                    Audio.Play();
                ReachEffect.Play();
                // Detached from the key so the particles keep playing after FinishUnlock
                // deactivates this object.
                ReachEffect.transform.parent = null;
                StartCoroutine(FinishUnlock());
            }
        }
        else if (ScreenSize == "4:3")
        {
            if (this.transform.localPosition == new Vector3(19f, 11, 0f) && b_Unlock)
            {
                b_Unlock = false;
                if (!Audio.isPlaying)
                    Audio.Play();
                ReachEffect.Play();
                ReachEffect.transform.parent = null;
                StartCoroutine(FinishUnlock());
            }
        }
        else if (ScreenSize == "16:9")
        {
            if (this.transform.localPosition == new Vector3(19f, 9, 0f) && b_Unlock)
            {
                b_Unlock = false;
                if (!Audio.isPlaying)
                    Audio.Play();
                ReachEffect.Play();
                ReachEffect.transform.parent = null;
                StartCoroutine(FinishUnlock());
            }
        }
	}

    IEnumerator FinishUnlock()
    {
        PlayerAnimator.SetBool("Level5Cinematic", false);
        yield return new WaitForSeconds(1f);
        Exit.B_Dragable = true;
        yield return new WaitForSeconds(2f);
        Exit.OnDragAnimation();
        LeanTween.rotateY(Uri, 0f, 1f);
        reset.b_Tranform = false;
        // Deactivating the object stops its coroutines only at the next yield; none follows, so
        // the lines below still run.
        this.gameObject.SetActive(false);

        Feithbar.SetActive(false);
        Reset.SetActive(false);
        Pause.SetActive(false);
        Mute.SetActive(false);
        Exit.TutorialStart();
        Player.PauseMovement();

    }
}
