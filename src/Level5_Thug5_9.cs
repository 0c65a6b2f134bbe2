/*
 * Moves a thug forward every frame after startAI until its local x reaches Xposition, then stops
 * it there. A thug of Type 2 pulls and opens the drawbridge on arrival, while other types just
 * stand. Touching the player freezes the movement and kills the player on the matching side. Reset
 * returns it to its start position facing 90 degrees.
 */
using UnityEngine;

public class Level5_Thug5_9 : MonoBehaviour
{
    public int Type;
    public float Xposition;
    public Animator animator;
    public Level5_DrawBridge_5_9 DrawBridge;
    public GameObject Player;
    Vector3 InitialPosition;
    public Level5_AudioManager AM;
    public bool StartAI;
    public bool StartHit;

    void Start()
    {
        InitialPosition = transform.localPosition;
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Player")
        {
            // Set first so Update stops translating the thug while the hit plays.
            StartHit = true;
            animator.ResetTrigger("Initial");
            animator.SetBool("Hit", true);
            AM.PlaySoundEffect(0);
            if (Player.transform.position.x > transform.position.x)
            {
                LeanTween.rotateY(gameObject, 90, 0.5f);
                Player.gameObject.GetComponent<UriMovement>().Die(0);
            }
            else
            {
                LeanTween.rotateY(gameObject, -90, 0.5f);
                Player.gameObject.GetComponent<UriMovement>().Die(1);
            }
        }
    }

    void Update()
    {
        if (StartAI)
        {
            if (transform.localPosition.x >= Xposition)
            {
                if(Type == 2)
                {
                    animator.ResetTrigger("Initial");
                    animator.SetTrigger("Pull");
                    DrawBridge.Open();
                    // Clearing StartAI makes the arrival branch run only once per start.
                    StartAI = false;
                }
                else
                {
                    animator.ResetTrigger("Initial");
                    animator.SetTrigger("Stand");
                    StartAI = false;
                }
            }
            else if(!StartHit)
            {
                // Moves 10 units per second along the thug's own forward axis; at 60 fps that is
                // about 0.17 per frame.
                transform.Translate(Vector3.forward * Time.deltaTime *10f);
            }
        }
    }

    public void startAI()
    {
        animator.SetTrigger("Initial");
        StartAI = true;
    }

    public void Reset()
    {
        StartAI = false;
        StartHit = false;
        animator.SetBool("Hit", false);
        animator.SetTrigger("Initial");
        transform.localPosition = InitialPosition;
        // Forces a 90 degree facing instead of the stored start rotation, undoing any turn made
        // when the player was hit.
        gameObject.transform.localEulerAngles = new Vector3(0, 90, 0);
    }
}
