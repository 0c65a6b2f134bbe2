/*
 * Bird that unlocks the mute control. Unlock disables dragging of the faith bar and reset UI, and
 * two seconds later the bird flies toward a target chosen by the stored ScreenSize. The targets
 * are x 63, z -12, with y 7.6 for "IphoneX", 9 for "16:9" and 10.5 for "4:3"; any other value
 * leaves it unmoved. On arrival it plays audio and the reach effect, then FinishUnlock reports
 * progress, makes the mute button draggable with unlock sprites, and later turns Uri right and
 * restores the other drags. FinishUnlock ends by swapping this object for Scene2Event6. Reset puts
 * sprites, position, drags and flags back.
 */
using UnityEngine;
using System.Collections;

public class Level3_Bird : MonoBehaviour {

    public GameObject Bird;
    public GameObject Player;
    public ParticleSystem ReachEffect;
    public UIMute Mute;
    public Sprite MuteDefault;
    public Sprite MutePressed;
    public Sprite MuteDefaultUnlock;
    public Sprite MutePressedUnlock;
    public SpriteRenderer MuteDefaultRenderer;
    public SpriteRenderer MutePressedRenderer; 
    public Level3_EventManager eventmanager;

    public AudioSource Audio;

    private bool b_Unlock=false;
    private Vector3 InitialPosition;
    private string ScreenSize;
    public Level3_AudioManager AM;

    public UIFeithBar UIfeithbar;
    public UIReset UIreset;
    public float OldTimer;

    public GameObject Scene2Event6;

	void Start () {
        OldTimer = Time.time;
        // The start position is kept for Reset.
        InitialPosition = transform.localPosition;
        ScreenSize = PlayerPrefs.GetString("ScreenSize");
	}

    IEnumerator DelayUnlock()
    {
        yield return new WaitForSeconds(2f);
        b_Unlock = true;
    }
    public void Unlock()
    {
        UIfeithbar.B_Dragable = false;
        UIreset.B_Dragable = false;
        StartCoroutine(DelayUnlock());
    }

    void Update()
    {
        if(b_Unlock){
            // At 60 fps this is about 0.17 units per frame. MoveTowards stops exactly on the
            // target, so the equality checks below are met on arrival.
            float speed = 10*Time.deltaTime;
            if (ScreenSize == "IphoneX")
            {
                transform.localPosition = Vector3.MoveTowards(transform.localPosition, new Vector3(63, 7.6f, -12f), speed);
            }
            else if(ScreenSize == "16:9")
            {
                transform.localPosition = Vector3.MoveTowards(transform.localPosition, new Vector3(63, 9f, -12f), speed);
            }else if(ScreenSize == "4:3"){
                transform.localPosition = Vector3.MoveTowards(transform.localPosition, new Vector3(63, 10.5f, -12f), speed);
            }
        }

        if (ScreenSize == "IphoneX")
        {
            if (transform.localPosition == new Vector3(63, 7.6f, -12f) && b_Unlock)
            {
                if (!Audio.isPlaying)
                {
                    Audio.Play();
                }

                // Clearing b_Unlock stops the flight and keeps this arrival block from running
                // again.
                b_Unlock = false;
                ReachEffect.Play();
                // Unparenting keeps the effect playing after the bird is deactivated at the end of
                // FinishUnlock.
                ReachEffect.transform.parent = null;
                StartCoroutine(FinishUnlock());
            }
        }else if(ScreenSize == "16:9")
        {
            if(transform.localPosition == new Vector3(63, 9f, -12f) && b_Unlock){
                if (!Audio.isPlaying)
                {
                    Audio.Play();
                }
                
                b_Unlock = false;
                ReachEffect.Play();
                ReachEffect.transform.parent = null;
                StartCoroutine(FinishUnlock());
            }
        }else if(ScreenSize == "4:3"){
            if (transform.localPosition == new Vector3(63, 10.5f, -12f) && b_Unlock)
            {
                     Archivement.ReportProgress("3");
                if (!Audio.isPlaying)
                {
                    Audio.Play();
                }
                
                b_Unlock = false;
                ReachEffect.Play();
                ReachEffect.transform.parent = null;
                StartCoroutine(FinishUnlock());
            }
        }
    }

    IEnumerator FinishUnlock(){
                        Archivement.ReportProgress("3");

        yield return new WaitForSeconds(1f);
        // Mute becomes usable one second after arrival, and the drag animation plays two seconds
        // after that.
        eventmanager.MuteUnlock = true;
        Mute.B_Dragable = true;
        MuteDefaultRenderer.sprite = MuteDefaultUnlock;
        MutePressedRenderer.sprite = MutePressedUnlock;

        yield return new WaitForSeconds(2);
        Mute.OnDragAnimation();

        Player.GetComponent<UriMovement>().TurnRight();

        UIfeithbar.B_Dragable = true;
        UIreset.B_Dragable = true;

       this.gameObject.SetActive(false);
        Scene2Event6.SetActive(true);
    }

    public void Reset()
    {
         UIfeithbar.B_Dragable = true;
        UIreset.B_Dragable = true;

        Audio.Stop();
        MuteDefaultRenderer.sprite = MuteDefault;
        MutePressedRenderer.sprite = MutePressed;
        Mute.DisableAnimator();
        transform.localPosition = InitialPosition;
        b_Unlock = false;
        // Also clears the event manager's unlock flag and hides Scene2Event6, undoing
        // FinishUnlock's results.
        eventmanager.MuteUnlock = false;
        Scene2Event6.SetActive(false);
    }
}
