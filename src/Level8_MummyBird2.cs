/*
 * The same singing bird as Level8_MummyBird, but without the start delay. Its position is a float,
 * which selects the platform's Move(float) overload: a delayed tween with no bird ordering.
 */
using UnityEngine;

public class Level8_MummyBird2 : MuteObject 
{
    public Animator animator;

    public Level8_MusicPlatform MusicPlatform;
    public float MusicPlatformPosition;
    public ParticleSystem RingEffect;
    public Level8_AudioManager AM;
    private int RandomSfx;

    protected override void OnTriggerFunction()
    {
        // Picks 11, 12 or 13 and keeps it for stopping later; before any trigger the field is
        // still 0, so Reset then stops effect 0.
        RandomSfx = Random.Range(11, 14);
        AM.PlaySoundEffect(RandomSfx);

        animator.SetBool("StartSing", true);
        MusicPlatform.Move(MusicPlatformPosition);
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
