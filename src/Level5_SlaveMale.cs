/*
 * A prisoner. When its trigger turns on, it starts sound 11, sets "Shouting" and starts the thug's
 * AI; when the trigger turns off, the sound and shouting stop. GetHit stops the sound and sets
 * "Beat". GetHitEnd records the achievement, starts the brick area's drop sequence and shakes the
 * camera. ResetEarly clears both animator flags apart from Reset, which stops the sound and wave
 * effect.
 */
using UnityEngine;

public class Level5_SlaveMale : MuteObject {

    public Level5_Thug5_6 Thug;
    public Level5_CameraAnimation Camera;
    public Level5_BrickActiveArea Brick;
    public ParticleSystem WaveEffect;
    public Level5_AudioManager AM;
    public AchievementBaseclass achievement;
	// Use this for initialization
	protected override void Start () {
        base.Start();
	}

    public void PlayWaveEffect()
    {
        WaveEffect.Play();
    }

    
    public void GetHitEnd()
    {
        achievement.PrisonerGetHit();
        // The coroutine runs on this component rather than on the brick area, so it stops if this
        // object is disabled.
        StartCoroutine(Brick.DelayBrickDrop());
        Camera.Shake();
    }

    public void GetHit()
    {
        // The shout sound ends as the beating starts; "Shouting" itself stays set until
        // OffTriggerFunction or ResetEarly.
        AM.StopSoundEffect(11);
        GetComponent<Animator>().SetBool("Beat", true);
    }

    protected override void OnTriggerFunction()
    {
        AM.PlaySoundEffect(11);
        GetComponent<Animator>().SetBool("Shouting", true);
        Thug.StartAI();
        base.OnTriggerFunction();
    }

    protected override void OffTriggerFunction()
    {
        AM.StopSoundEffect(11);
        GetComponent<Animator>().SetBool("Shouting", false);
        base.OffTriggerFunction();
    }

    public void ResetEarly()
    {
        GetComponent<Animator>().SetBool("Beat", false);
        GetComponent<Animator>().SetBool("Shouting", false);
    }

    public override void Reset()
    {
        AM.StopSoundEffect(11);
        WaveEffect.Stop();
        base.Reset();
    }
}
