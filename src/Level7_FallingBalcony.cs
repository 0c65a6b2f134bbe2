/*
 * Drives a balcony's Falling animator bool. ObjectCollape arms the collapse unless EarlyReset was
 * called. Update then sets Falling at once if Uri is off the trigger; while Uri is on it, Falling
 * is set only once Uri's local x is below 97 and Direction is 1. B_Jump tracks Player overlap and
 * gates UriJump. Reset clears all flags and, half a second later, moves the balcony back.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Level7_FallingBalcony : MonoBehaviour
{
    public GameObject Wall1;
    public GameObject Wall2;
    public GameObject Wall3;
    public UriMovement Uri;
    public GameObject UriObject;
    bool B_Jump;
    bool B_Collape;
    bool B_EalyReset;
    public Level7_AudioManager AM;

    private void Update()
    {
        if(B_Collape)
        {
            if (B_Jump)
            {
                // For example, with Uri on the trigger at x 98 the balcony holds. It falls once
                // Uri reaches x 96 while Direction is 1.
                if (UriObject.transform.localPosition.x < 97f && Uri.Direction == 1)
                {
                    GetComponent<Animator>().SetBool("Falling", true);
                }
            }
            else
            {
                GetComponent<Animator>().SetBool("Falling", true);
            }
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Player")
        {
            B_Jump = true;
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.gameObject.tag == "Player")
        {
            B_Jump = false;
        }
    }

    public void UriJump()
    {
        if(B_Jump)
        {
            Uri.Jumpping(20f);
        }
    }

    public void ObjectCollape()
    {
        if(!B_EalyReset)
        {
            if (!B_Collape)
            {
                B_Collape = true;
            }
        }
    }

    public void End()
    {
        // End and Delay place the balcony at two fixed local positions; End also hides the three
        // walls.
        transform.localPosition = new Vector3(0.08f, 3f, -3.3f);
        Wall1.SetActive(false);
        Wall2.SetActive(false);
        Wall3.SetActive(false);
    }

    public void EarlyReset()
    {
        // Only Reset clears this, so after EarlyReset, ObjectCollape does nothing until the next
        // Reset.
        B_EalyReset = true;
    }

    public void Reset()
    {
        Wall1.SetActive(true);
        Wall2.SetActive(true);
        Wall3.SetActive(true);
        B_Jump = false;
        B_Collape = false;
        B_EalyReset = false;
        GetComponent<Animator>().SetBool("Falling", false);
        StartCoroutine(Delay());
    }

    private IEnumerator Delay()
    {
        yield return new WaitForSeconds(0.5f);
        transform.localPosition = new Vector3(0.08f, 0, 7f);
    }

    public void PlaySoundEffect()
    {
        AM.PlaySoundEffect(7);
    }
}
