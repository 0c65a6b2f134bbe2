/*
 * A scripted bird: StartSing plays effect 11 and slides the MusicPlatform object to local X -116
 * over 3 seconds, with music particles and the sing animation running. When the tween ends,
 * Complete stops all of that, hides Event4 and resumes Uri's movement.
 */
using UnityEngine;

public class Level8_MummyBird3 : MonoBehaviour 
{
    public GameObject MusicPlatform;
    public UIController UICont;
    public Animator animator;
    public ParticleSystem MusicParticle;
    public UriMovement Uri;
    public Level8_AudioManager AM;
    public GameObject Event4;

    public void StartSing()
    {
        AM.PlaySoundEffect(11);
        LeanTween.moveLocalX(MusicPlatform, -116.0f, 3.0f).setOnComplete(Complete);
        MusicParticle.Play();
        animator.SetBool("StartSing", true);
    }

    public void Complete()
    {
        AM.StopSoundEffect(11);
        Event4.SetActive(false);
        Uri.UnPauseMovement(1.0f);
        MusicParticle.Stop();
        animator.SetBool("StartSing", false);
    }
}
