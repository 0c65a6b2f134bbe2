/*
 * Highlights this object while an exit hint runs: it swaps to the Fade material, tweens to the
 * hint colour and plays a particle effect, and it reverses all of that when the hint ends.
 */
using UnityEngine;

public class ExitLayer : MonoBehaviour
{

    public UIExit Exit;
    public float DoorZPosition;
    public float DoorYPosition;
    public Color32 LayerColorHint;
    public Color32 LayerColorOriginal;
    private bool b_Ondrag;
    private bool b_Offdrag;

    public bool LeftIn;
    public bool LeftOut;

    public Material Original;
    public Material Fade;
    public ParticleSystem HintParticle;
    // Use this for initialization
    void Start()
    {
        Exit.ExitHintStart += PlayHint;
        Exit.ExitHintEnd += StopHint;
    }

    void PlayHint()
    {
        // The two flags latch each state, so repeated start or end events do the swap only once.
        // Both flags start false, so a StopHint that comes before any PlayHint still runs.
        if (!b_Ondrag)
        {
            b_Ondrag = true;
            b_Offdrag = false;
            if (Fade != null)
            {
                GetComponent<Renderer>().material = Fade;
                LeanTween.color(this.gameObject, LayerColorHint, 0.5f);
            }
        }

if(HintParticle!=null&&!HintParticle.isPlaying)
        {
            HintParticle.Play();
            // Advances the system, including child systems, by one unscaled frame time without
            // restarting it.
            HintParticle.Simulate(Time.unscaledDeltaTime, true, false);
        }

    }

    void StopHint()
    {
        if (!b_Offdrag)
        {
            b_Offdrag = true;
            b_Ondrag = false;
            if (Original != null)
            {
                GetComponent<Renderer>().material = Original;
                LeanTween.color(this.gameObject, LayerColorOriginal, 0.5f);
            }
            if(HintParticle!=null)
            {
                HintParticle.Stop();
                HintParticle.Clear();
            }
        }
    }
}
