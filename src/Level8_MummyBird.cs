/*
 * A singing bird for the stepwise platform. When its trigger function runs it plays one of three
 * random effects, starts its sing animation and ring particles, and asks the music platform to
 * move to this bird's position. It passes its bird number, so the platform only moves when the
 * birds are taken in order. Its animator is switched on only after Delay seconds.
 */
using UnityEngine;
using System.Collections;

public class Level8_MummyBird : MuteObject 
{
    public Animator animator;

    public Level8_MusicPlatform MusicPlatform;
    public int MusicPlatformPosition;
    public int CurrentBird;
    public ParticleSystem RingEffect;
    public int Delay;
    public Level8_AudioManager AM;
    private int RandomSfx;

    protected override void Start()
    {
        StartCoroutine(DelayAnimator(Delay));

        base.Start();
    }

    private IEnumerator DelayAnimator(float delay)
    {
        yield return new WaitForSeconds(delay);
        animator.enabled = true;
    }

    protected override void OnTriggerFunction()
    {
        // The int overload excludes the upper bound, so this picks 11, 12 or 13. The pick is kept
        // so that OffTriggerFunction and Reset stop the same effect.
        RandomSfx = Random.Range(11, 14);
        AM.PlaySoundEffect(RandomSfx);

        animator.SetBool("StartSing", true);
        MusicPlatform.Move(MusicPlatformPosition, CurrentBird);
        RingEffect.Play();
    }

    protected override void OffTriggerFunction()
    {
        AM.StopSoundEffect(RandomSfx);

        animator.SetBool("StartSing", false);
        RingEffect.Stop();
    }

    public override void Reset()
    {
        AM.StopSoundEffect(RandomSfx);
        RingEffect.Stop();
        animator.SetBool("StartSing", false);
        base.Reset();
    }
}
