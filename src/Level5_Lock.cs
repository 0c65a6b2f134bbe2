/*
 * An exit object. Its trigger shows Door, sets the animator's "Open" flag and plays effect 1
 * before the base handling runs. Reset hides the door and clears the flag before the base reset.
 */
using UnityEngine;

public class Level5_Lock : ExitObject
{
    public GameObject Door;
    public Animator animator;
    public Level5_AudioManager AM;
    protected override void OnTriggerFunction()
    {
        Door.SetActive(true);
        animator.SetBool("Open", true);
        AM.PlaySoundEffect(1);
        base.OnTriggerFunction();
    }

    public override void Reset()
    {
        Door.SetActive(false);
        animator.SetBool("Open", false);
        base.Reset();
    }
}
