/*
 * Bobs a platform 0.3 units up and down with a ping-pong LeanTween loop, and drops it to local y
 * -38.8 two seconds after the player touches it. Pause also disables the collider and freezes the
 * countdown, because Update counts Delay down only while unpaused. Reset cancels the tweens,
 * restores the starting position and restarts the bob.
 */
using UnityEngine;

public class Level7_FloatingPlatform : MonoBehaviour
{
    bool b_Pause;
    bool b_FallDown;
    float Delay;
    Vector3 InitialPosition;

    // Use this for initialization
    void Start()
    {
        InitialPosition = transform.localPosition;
        Floating();
    }

    public void OnTriggerEnter(Collider other)
    {
        if(other.tag == "Player")
        {
            // A second touch before the drop restarts the countdown at 2 seconds.
            Delay = 2;
            b_FallDown = true;
        }
    }

    private void FallDown()
    {
        LeanTween.cancel(gameObject);
        LeanTween.moveLocalY(gameObject, -38.8f, 0.3f);
    }

    public void Floating()
    {
        // Delay is 0 when this is called from Start or Reset, so the bob starts at once. Its
        // target is 0.3 above the current height.
        LeanTween.moveLocalY(gameObject, transform.localPosition.y + 0.3f, 1f).setLoopType(LeanTweenType.easeOutElastic).setLoopPingPong().setDelay(Delay);
    }

    public void Pause()
    {
        GetComponent<BoxCollider>().enabled = false;
        b_Pause = true;
    }

    public void Unpause()
    {
        GetComponent<BoxCollider>().enabled = true;
        b_Pause = false;
    }

    public void Update()
    {
        if(b_FallDown)
        {
            if(Delay > 0)
            {
                if(!b_Pause)
                {
                    Delay -= Time.deltaTime;
                }
            }
            else
            {
                // Clearing the flag first ensures FallDown runs only once per touch.
                b_FallDown = false;
                FallDown();
            }
        }
    }

    public void Reset()
    {
        LeanTween.cancel(gameObject);
        b_FallDown = false;
        b_Pause = false;
        Delay = 0;
        transform.localPosition = InitialPosition;
        Floating();
    }
}
