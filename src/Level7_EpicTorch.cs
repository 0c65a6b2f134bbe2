/*
 * PlayParticle starts the particles. Update then raises the light by 0.1 each frame until the
 * intensity is no longer below 2, so the fade-up depends on frame rate.
 */
using UnityEngine;

public class Level7_EpicTorch : MonoBehaviour
{
    public ParticleSystem PS;
    public Light _Light;
    private bool b_Start;

    void Start()
    {

    }

    public void PlayParticle()
    {
        b_Start = true;
        PS.Play();
    }

    void Update()
    {
        if (b_Start && _Light.intensity < 2)
        {
            _Light.intensity += 0.1f;
        }
    }
}
