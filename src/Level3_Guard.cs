/*
 * Guard that kills Uri on any trigger contact. The attack is handled in the next Update: the guard
 * stands, plays Hit, faces Uri, and calls Die with her side. LookSnake walks it left toward
 * SnakePosition, stopping within 0.5 units on x. NoLookSnake walks it right back to its start,
 * stopping and turning to 180 degrees within the same margin. Reset clears the target and flags
 * and turns it back to 180 degrees.
 */
using UnityEngine;

public class Level3_Guard : EnemyMovement {

    public Vector3 SnakePosition;
    public bool b_LookSnake;
    public bool b_NoLookSnake;
    private GameObject Player;
    private bool b_Attack;

    public Level3_AudioManager AM;

    public override void Start () {
        base.Start();
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Player")
        {
            Player = other.gameObject;
            // Player and b_Attack are set together, so Update never reads Player while it is null.
            b_Attack = true;
        }
    }

    public void LookSnake()
    {
        b_LookSnake = true;
        b_NoLookSnake = false;
        Walk2(-1);
        LeanTween.rotateY(this.gameObject, -90, 0.4f);
    }

    public void NoLookSnake()
    {
        b_NoLookSnake = true;
        b_LookSnake = false;
        Walk2(1);
        b_LookSnake = false;
        LeanTween.rotateY(this.gameObject, -270, 0.4f);
    }

    public override void Update() {
        // An attack takes over that frame and clears both walk flags, so the guard stops heading
        // to the snake or back.
        if (b_Attack)
        {
            b_NoLookSnake = false;
            b_LookSnake = false;
            Stand();
            animator.SetBool("Hit", true);
			// Uri to the right gives a -270 turn and Die(0); otherwise -90 and Die(1). Clearing
			// b_Attack makes it one kill per trigger entry.
			if (Player.transform.position.x > transform.position.x) {
				if(b_Attack)
                {
                    AM.PlaySoundEffect(1);
                    b_Attack = false;
                    LeanTween.rotateY(this.gameObject, -270, 0.4f);
                    Player.gameObject.GetComponent<UriMovement>().Die(0);
                }
			} else {
                if(b_Attack)
                {
                    AM.PlaySoundEffect(1);
                    b_Attack = false;
                    LeanTween.rotateY(this.gameObject, -90, 0.4f);
                    Player.gameObject.GetComponent<UriMovement>().Die(1);
                }
			}           
        }
        else
        {        
            if (b_LookSnake)
            {
                // Stand is called every frame while the guard is within 0.5 units of SnakePosition
                // on x.
                if (Mathf.Abs(transform.position.x - SnakePosition.x) <= 0.5f)
                {
                    Stand();
                }
            }
            if (b_NoLookSnake)
            {
                if (Mathf.Abs(transform.position.x - InitalPosition.x) <= 0.5f)
                {
                    LeanTween.rotateY(this.gameObject, 180, 0.4f);
                    Stand();
                }
            }
        }

        base.Update();       
    }

    public override void Reset()
    {      
        Player = null;
        b_Attack = false;
        b_NoLookSnake = false;
        b_LookSnake = false;
        // Facing returns to 180 degrees over 0.1 s rather than instantly.
        LeanTween.rotateY(this.gameObject, 180, 0.1f);
        animator.SetBool("Hit", false);
        base.Reset();
    }
}
