/*
 * Reacts to the MuteObject on/off trigger. When on, it starts the snakes, ring particles, crowd
 * animation, the guard's look and sound effect 4, and reports the Flute achievement. When off or
 * reset, it undoes these.
 */
using UnityEngine;

public class Level3_SnakeGuy : MuteObject {

    public ParticleSystem RingEffect;
    public Animator snake1, snake2;
    public Level3_Guard Guard;
    public Animator NPC_Crowd;
    public Level3_AudioManager AM;
    public AchievementBaseclass achievement;
    bool PlaySFX;
    protected override void OnTriggerFunction() {
        // The flag keeps sound effect 4 from restarting on repeated on-calls until an off-call or
        // Reset clears it.
        if (!PlaySFX) {
            PlaySFX = true;
            AM.PlaySoundEffect(4);
        }
        Guard.LookSnake();
        snake1.SetBool("Unpause", true);
        snake2.SetBool("Unpause", true);
        RingEffect.Play();
        base.OnTriggerFunction();
        NPC_Crowd.SetBool("StartAnimation", true);
        achievement.Flute();
    }

    protected override void OffTriggerFunction() {
        AM.StopSoundEffect(4);
        PlaySFX = false;

        Guard.NoLookSnake();
        snake1.SetBool("Unpause", false);
        snake2.SetBool("Unpause", false);
        RingEffect.Stop();
        base.OffTriggerFunction();
        NPC_Crowd.SetBool("StartAnimation", false);
    }

    public override void Reset() {
        AM.StopSoundEffect(4);
        PlaySFX = false;

        snake1.SetBool("Unpause", false);
        snake2.SetBool("Unpause", false);
        snake1.SetTrigger("Initial");
        snake2.SetTrigger("Initial");
        RingEffect.Stop();
        NPC_Crowd.SetBool("StartAnimation", false);
        base.Reset();
    }
}
