/*
 * A lever gate that can be paused. OpenDoor and CloseDoor each start a timed coroutine that moves
 * the lever animator, then the gate animator, with sounds in between; opening also starts the
 * thug's AI. b_Pause, true while the pause trigger is on, blocks new open or close requests but
 * does not stop a sequence already running. When the pause ends with b_ThugClose set, the gate
 * closes and the thug's StopStupid is called. Reset cancels running sequences, clears both flags
 * and sets every animator to closed.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Level5_Gate : PauseObject 
{
    public Animator Lever, Gate;
	public bool b_Pause;
    public bool b_ThugClose;
    public LEvel5_Thug5_7_2 Thug;
    public Level5_AudioManager AM;
	
    protected override void OnTriggerFunction()
    {
        b_Pause = true;
        base.OnTriggerFunction();
    }

    protected override void OffTriggerFunction()
    {
        b_Pause = false;
        base.OffTriggerFunction();
        // CloseDoor is reached only after b_Pause was cleared above, so its own guard lets the
        // close through.
        if(b_ThugClose)
        {
            CloseDoor();
            Thug.StopStupid();
        }
    }

    public void OpenDoor()
    {
        if (!b_Pause)
        {
            StartCoroutine(I_OpenDoor());
        }
    }

    /// <summary>
    /// Timeline: sound 7 and lever at 0.5 s, gate and sound 9 at 0.5 + 1 = 1.5 s, thug AI at 1.8 s,
    /// and sound 9 stopped at 3.0 s.
    /// </summary>
    IEnumerator I_OpenDoor()
    {
        yield return new WaitForSeconds(0.5f);
        AM.PlaySoundEffect(7);
        Lever.SetBool("Open", true);
        Lever.SetBool("Close", false);
        yield return new WaitForSeconds(1f);
        AM.PlaySoundEffect(9);
        Gate.SetBool("Open", true);
        Gate.SetBool("Close", false);
        yield return new WaitForSeconds(0.3f);
        Thug.StartAI();
        yield return new WaitForSeconds(1.2f);
        AM.StopSoundEffect(9);
    }

    public void CloseDoor()
    {
        if (!b_Pause)
        {
            StartCoroutine(I_CloseDoor());
        }
    }

    /// <summary>
    /// Same timing as opening without the thug: lever at 0.5 s, gate at 1.5 s, and sound 9 stopped
    /// at 3.0 s.
    /// </summary>
    IEnumerator I_CloseDoor()
    {
        yield return new WaitForSeconds(0.5f);
        AM.PlaySoundEffect(7);
        Lever.SetBool("Open", false);
        Lever.SetBool("Close", true);
        yield return new WaitForSeconds(1f);
        AM.PlaySoundEffect(9);
        Gate.SetBool("Open", false);
        Gate.SetBool("Close", true);
        yield return new WaitForSeconds(1.5f);
        AM.StopSoundEffect(9);
    }

    public override void Reset()
    {
        // This halts a half-finished open or close so that it cannot set animator flags after the
        // reset.
        StopAllCoroutines();
        AM.StopSoundEffect(7);
        AM.StopSoundEffect(9);
        Lever.SetBool("Open",false);
        Gate.SetBool("Open", false);
        Lever.SetBool("Close", true);
        Gate.SetBool("Close", true);
        b_Pause = false;
        b_ThugClose = false; 
        base.Reset();

    }
}
