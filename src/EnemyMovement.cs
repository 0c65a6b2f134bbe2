/*
 * Moves an enemy each frame through a CharacterController, by moveDirection scaled by frame time.
 * Run, Walk, Walk2, Stand and Stop set only the horizontal part, and some of them also set
 * animator flags.
 */
using UnityEngine;

public class EnemyMovement : MonoBehaviour
{
    public float RunSpeed;
    public float WalkSpeed;
    public float Gravity;

    public Animator animator;

    private CharacterController Controller;
    protected Vector3 InitalPosition;
    protected Vector3 InitialRotation;
    protected Vector3 moveDirection;

    public virtual void Start()
    {
        Controller = GetComponent<CharacterController>();
        InitalPosition = transform.localPosition;
        InitialRotation = transform.localEulerAngles;
        // Gravity is applied as a fixed vertical speed, not an acceleration; no method here
        // changes moveDirection.y after this.
        moveDirection.y = Gravity;
    }
    public virtual void Update()
    {
        if (Controller != null)
        {
            Controller.Move(moveDirection * Time.deltaTime);
        }
    }

    public virtual void Reset()
    {
        animator.SetBool("Walk", false);
        animator.SetBool("Run", false);
        // Only the transform is restored. moveDirection keeps its last x, so Stand or Stop is
        // needed to halt horizontal motion.
        transform.localPosition = InitalPosition;
        transform.localEulerAngles = InitialRotation;
    }

    public void Run(float Direction)
    {
        if (animator != null)
        {
            animator.SetBool("Walk", false);
            animator.SetBool("Run", true);
        }
        moveDirection.x = Direction * RunSpeed;
    }

    /// <summary>
    /// Unlike Walk2, this leaves the animator flags untouched.
    /// </summary>
    public void Walk(float Direction)
    {

        moveDirection.x = Direction * WalkSpeed;
    }

    public void Walk2(float Direction)
    {
        animator.SetBool("Walk", true);
        animator.SetBool("Run", false);

        moveDirection.x = Direction * WalkSpeed;
    }

    public void Stand()
    {
        animator.SetBool("Walk", false);
        animator.SetBool("Run", false);
        moveDirection.x = 0f;
    }

    public void Stop()
    {
        moveDirection.x = 0f;
    }
}
