/*
 * Mute-object crowd scene. The on-trigger function awards the achievement, plays sound 3,
 * collapses the sign board, starts the crowd and plays the ring effect. The off-trigger function
 * stops only the sound and the ring. Reset undoes everything before the base reset.
 * HintPlayerZoomIn plays the hint particle after three seconds, for four seconds.
 */
using UnityEngine;
using System.Collections;

public class Level3_ShoutingGuy : MuteObject {

    public Animator Crowd;
    public ParticleSystem RingEffect;
    public Level3_SignBoard SignBoard;

    public Level3_AudioManager AM;
    public AchievementBaseclass achievement;

    protected override void OnTriggerFunction()
    {
        achievement.Banjo();
        AM.PlaySoundEffect(3);
        SignBoard.Collape();
        Crowd.SetBool("StartAnimation", true);
        RingEffect.Play();
    }

    protected override void OffTriggerFunction()
    {
        // The crowd animation and collapsed sign board stay as they are; only Reset restores them.
        AM.StopSoundEffect(3);
        RingEffect.Stop();
    }

    public override void Reset()
    {
        AM.StopSoundEffect(3);
        Crowd.SetBool("StartAnimation", false); 
        RingEffect.Stop();
        SignBoard.Reset();
        base.Reset();
    }

    public IEnumerator HintPlayerZoomIn()
    {
        yield return new WaitForSeconds(3f);
        HintParticle.Play();
        yield return new WaitForSeconds(4f);
        HintParticle.Stop();
    }
}
