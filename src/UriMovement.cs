/*
 * Moves a CharacterController character along x and steers it by short raycasts that react to
 * tagged colliders. Each Update casts forward rays that turn it at walls or set off jump, pause
 * and exit objects, a downward ray that makes certain platforms solid while they are stood on, and
 * an upward ray that cuts a jump short at a roof. FixedUpdate then moves the controller by
 * moveDirection and adds gravity along y, or along x once the world has been rotated. The public
 * pause, unpause, turn and jump methods only write moveDirection, the animator and shared flags
 * such as b_UIPause, b_Die and CurrentMoveType, and those flags decide what later calls and frames
 * may do. A rotation started by RotateWorld keeps the character still until FinishRotatingWorld
 * runs.
 */
using UnityEngine;
using System.Collections;

public class UriMovement : MonoBehaviour
{
    /// <summary>
    /// Walking speed; it is multiplied by Direction (+1 or -1) to give moveDirection.x, or
    /// moveDirection.y in a rotated world.
    /// </summary>
    public float MovementSpeed;
    public float RunSpeed;
    /// <summary>
    /// Upward speed that Jumpping writes into moveDirection; Jump and JumpOld overwrite it (13 by
    /// default) before firing their animation trigger.
    /// </summary>
    public float JumpSpeed;
    /// <summary>
    /// Amount taken off the falling axis per second in FixedUpdate; Start also uses it as the first
    /// downward speed.
    /// </summary>
    public float Gravity;
    /// <summary>
    /// Model whose rotation shows the facing; turns tween its rotation, and ChangeModel can swap it
    /// together with the animator.
    /// </summary>
    public GameObject Uri;
    Animator animator;
    CharacterController characterController;
    /// <summary>
    /// Velocity in units per second passed to CharacterController.Move: x is walking and y is
    /// falling or jumping in the normal world, and the two roles swap in a rotated world.
    /// </summary>
    Vector3 moveDirection;

    public UIController uiController;
    public UriAnimation urianimation;

    /// <summary>
    /// Set when a jump object is hit, so a collider seen by several rays or on several frames acts
    /// only once; EndJump and LandingStop clear it.
    /// </summary>
    bool b_Jumping;
    /// <summary>
    /// Blocks new turns while the 0.4 s turn tween runs; TurnFinish clears it, and Reset clears it
    /// if a turn was cut off.
    /// </summary>
    bool b_Turning;
    /// <summary>
    /// True while a pause object or golem pause holds the character: gravity is not added, the
    /// animator is disabled, and UnPauseMovement and UpdateMovement do nothing.
    /// </summary>
    bool b_UIPause;
    /// <summary>
    /// Records that LandingStop zeroed movement, so LandingUnpause resumes only after a real stop.
    /// </summary>
    bool b_LandingStop;
    bool b_RunAway;
    /// <summary>
    /// Once set, Update skips every ray check, turns are refused and UnPauseMovement does nothing
    /// until Reset clears it.
    /// </summary>
    public bool b_Die;
    /// <summary>
    /// While true, FixedUpdate still moves the controller but neither adds gravity nor updates the
    /// OnGround animator flag.
    /// </summary>
    bool b_PauseFreeze;

    /// <summary>
    /// 1 means walking and 2 running; UnPauseMovement and the UpdateMovement methods resume with
    /// this gait, and any other value leaves the speed unchanged.
    /// </summary>
    int CurrentMoveType = 1;

    /// <summary>
    /// Layers the downward, upward and forward rays can hit, in that order.
    /// </summary>
    public LayerMask collisionMaskVertical;
    public LayerMask collisionMaskTop;
    public LayerMask collisionMaskHorizontal;

    /// <summary>
    /// +1 faces positive x and -1 faces negative x; speeds are multiplied by it and the forward
    /// rays point along it.
    /// </summary>
    [HideInInspector]
    public int Direction = 1;

    RaycastHit HitVertical = new RaycastHit();
    /// <summary>
    /// The downward ray starts 0.5 below the pivot and reaches 1 unit, so it finds ground up to 1.5
    /// below the pivot.
    /// </summary>
    float RayLenghtVertical = 1;

    RaycastHit HitTop = new RaycastHit();
    /// <summary>
    /// The upward ray starts 2 above the pivot and reaches 0.3 further.
    /// </summary>
    float RayLenghtTop = .3f;

    /// <summary>
    /// One hit slot per forward ray; the four rays start at heights 1, 0.4, -0.2 and -0.8 relative
    /// to the pivot.
    /// </summary>
    RaycastHit[] HitHorizontal = new RaycastHit[4];
    float RayLenghtHorizontal = 0.5f;

    /// <summary>
    /// Platform made solid while the character stands on it; VerticalCheck turns it back into a
    /// trigger once its downward ray hits nothing.
    /// </summary>
    Collider TempFaithbar;
    Collider TempPause;
    Collider TempMute;
    Collider TempExit;

    /// <summary>
    /// Floor made solid only while under the character, and restored to a trigger in the same way
    /// as TempFaithbar.
    /// </summary>
    Collider TempPenetrateFloor;
    public ParticleSystem UriEffect;

    public GameObject Uricapeobject;
    public GameObject Uriclothobject;
    public GameObject Urihand;
    public GameObject Urileg;
    public GameObject Bird;

    /// <summary>
    /// True after UriTurnBlack; it makes UriCapeOff fade the cape to black instead of grey.
    /// </summary>
    public bool ShadowLayer;
    /// <summary>
    /// When set, the first landing on a faith platform disables dragging of that bar and stops the
    /// character with a 'WalkingFirst' animation, then the flag clears itself.
    /// </summary>
    public bool b_FirstTime;
    public AchievementBaseclass achivementbaseclass;
    /// <summary>
    /// While true, Update skips all ray checks; Reset clears it.
    /// </summary>
    public bool b_StartTutorial;
    /// <summary>
    /// Set by the pause calls and cleared by the unpause calls; GolemPauseMovement saves it so
    /// GolemUnpauseMovement resumes only a character that was moving.
    /// </summary>
    bool b_CharacterPause;
    bool b_InitialPauseCheck;
    /// <summary>
    /// Axis mapping for the rotated world: type 1 pulls toward -x and walks along -Direction on y,
    /// other types pull toward +x and walk along Direction, and type 3 returns to the normal world.
    /// </summary>
    int RotateWorldType = 0;
    /// <summary>
    /// True once a rotation finishes with a type other than 3; it selects the rotated ray check and
    /// the x-axis gravity.
    /// </summary>
    bool b_RotateWorld;
    /// <summary>
    /// False between RotateWorld and FinishRotatingWorld, and while false FixedUpdate does not move
    /// the character at all.
    /// </summary>
    bool b_FinishRotateWorld = true;

    /// <summary>
    /// The character starts already falling at the full Gravity speed; the animator is found on a
    /// child, and ChangeModel replaces it later.
    /// </summary>
    void Start()
	{
		moveDirection.y = -Gravity;
		characterController = GetComponent<CharacterController>();
        animator = GetComponentInChildren<Animator>();
	}
   

    /// <summary>
    /// Fades the cape to white over 0.5 s; UriCapeOff fades it back.
    /// </summary>
    public void UriCapeOn()
    {
        LeanTween.color(Uricapeobject, new Color32(255, 255, 255, 255), 0.5f);
    }

    /// <summary>
    /// Fades the cape over 1 s to grey, or to black when ShadowLayer is set so it matches a
    /// blackened body.
    /// </summary>
    public void UriCapeOff()
    {
        if (!ShadowLayer)
        {
            LeanTween.color(Uricapeobject, new Color32(80, 80, 80, 255), 1f);
        }
        else
        {
            LeanTween.color(Uricapeobject, new Color32(0, 0, 0, 255), 1f);
        }

    }

    /// <summary>
    /// Sets ShadowLayer first so later UriCapeOff calls keep the cape black, then fades the bird,
    /// cape, cloth, hand and leg to black over 0.5 s.
    /// </summary>
    public void UriTurnBlack()
    {
        ShadowLayer = true;
        LeanTween.color(Bird, new Color32(0, 0, 0, 255), 0.5f);
        LeanTween.color(Uricapeobject, new Color32(0, 0, 0, 255), 0.5f);
        LeanTween.color(Uriclothobject, new Color32(0, 0, 0, 255), 0.5f);
        LeanTween.color(Urihand, new Color32(0, 0, 0, 255), 0.5f);
        LeanTween.color(Urileg, new Color32(0, 0, 0, 255), 0.5f);
    }

    /// <summary>
    /// Clears ShadowLayer, fades the bird back to white and sets cloth, hand and leg to grey at
    /// once with a 0 s tween; the cape is left to UriCapeOff.
    /// </summary>
    public void UriTurnWhite()
    {
        ShadowLayer = false;
        LeanTween.color(Bird, new Color32(255, 255, 255, 255), 0.5f);
        LeanTween.color(Uriclothobject, new Color32(96, 96, 96, 255), 0.0f);
        LeanTween.color(Urihand, new Color32(96, 96, 96, 255), 0.0f);
        LeanTween.color(Urileg, new Color32(96, 96, 96, 255), 0.0f);
    }

    /// <summary>
    /// Ends a UI pause with no check of b_UIPause and, unlike UnpauseCharacter, does not restart
    /// movement.
    /// </summary>
    public void StopPause()
    {
        UriCapeOff();
        b_UIPause = false;
        animator.enabled = true;
    }

    /// <summary>
    /// Casts four forward rays along Direction and reacts to the tag each one hits; the turn, jump
    /// and pause reactions are guarded by b_Turning, b_Jumping or b_UIPause, so a repeated hit does
    /// not repeat them.
    /// </summary>
    void HorizontalCheck()
    {
        for (int i = 0; i < HitHorizontal.Length; i++)
        {
            // Example: i = 2 gives an offset of y = 1 - 1.2 = -0.2.
            Vector3 offset = new Vector3(0, 1-(i * 0.6f), 0);
      
            Ray ray = new Ray();
            // Rays point toward +x for Direction 1 and toward -x otherwise; the Vector2 becomes a
            // Vector3 with z 0.
            if (Direction == 1)
            {
                ray = new Ray(transform.position+ offset, Vector2.right);
                Debug.DrawRay(transform.position + offset, Vector2.right * RayLenghtHorizontal ,Color.green);
            }
            else
            {
                ray = new Ray(transform.position + offset, -Vector2.right);
                Debug.DrawRay(transform.position + offset, -Vector2.right * RayLenghtHorizontal, Color.green);
            }
            Physics.Raycast(ray, out HitHorizontal[i], RayLenghtHorizontal, collisionMaskHorizontal);
                  
            if (HitHorizontal[i].collider != null)
            {
                // A wall reverses the facing; TurnLeft and TurnRight ignore the call while a turn
                // is still running.
                if (HitHorizontal[i].collider.tag == "Wall")
                {
                    if (Direction == 1)
                    {
                        TurnLeft();
                    }
                    else
                    {
                        TurnRight();
                    }
                }
                else if (HitHorizontal[i].collider.tag == "FeithPlatform")
                {
                    // Forward hits on this tag are ignored, and continue moves on to the next ray.
                    continue;
                }
                else if (HitHorizontal[i].collider.tag == "MuteJump")
                {
                    // The flag lets the effects run once per contact until EndJump or LandingStop
                    // clears it; UnPauseMovement restarts walking first in case the character was
                    // stopped.
                    if (!b_Jumping)
                    {
                        UnPauseMovement();
                        UriCapeOn();
                        HitHorizontal[i].collider.gameObject.GetComponentInParent<UIBaseClass>().PlayEffectSound();
                        b_Jumping = true;
                        uiController.PlayMuteEffect();
                    }
                }
                else if (HitHorizontal[i].collider.tag == "PauseStop")
                {
                    // Stops in place: UIPauseMovement zeroes x (and y if airborne), the animator
                    // freezes, and the hit object's parent is reparented under the character at
                    // local (0, 1, -5) so it travels with it.
                    if (!b_UIPause)
                    {
                        UriCapeOn();
                        HitHorizontal[i].collider.gameObject.GetComponentInParent<UIBaseClass>().PlayEffectSound();
                        b_UIPause = true;
                        UIPauseMovement();
                        animator.enabled = false;
                        uiController.PlayerPauseEffect();
                        HitHorizontal[i].transform.parent.parent = this.transform;
                        HitHorizontal[i].transform.parent.localPosition = new Vector3(0, 1, -5f);
                        
                    }
                }
                else if (HitHorizontal[i].collider.tag == "ExitTransfer")
                {
                    // Only an open exit door reacts; its UIExit component sits on the hit object's
                    // parent.
                    if (HitHorizontal[i].transform.parent.GetComponent<UIExit>().b_DoorOpen)
                    {
                        HitHorizontal[i].collider.gameObject.GetComponentInParent<UIBaseClass>().PlayEffectSound();
                        HitHorizontal[i].transform.parent.GetComponent<UIExit>().DoorStart();
                    }
                }
            }  
        }
    }

    /// <summary>
    /// Rotated-world form of HorizontalCheck: gravity runs along x, so the four rays are spaced
    /// along x and point up or down y, chosen from both Direction and RotateWorldType.
    /// </summary>
    void HorizontalCheck_Rotated()
    {
        
        for (int i = 0; i < HitHorizontal.Length; i++)
        {
            // Example: i = 3 gives an offset of x = 1 - 1.8 = -0.8.
            Vector3 offset = new Vector3(1-(i * 0.6f), 0, 0);
            Ray ray = new Ray();
            if (Direction == 1)
            {
                // With RotateWorldType 1 walking runs along -Direction on y, so a Direction 1
                // character looks down; other types look up.
                if (RotateWorldType == 1)
                {
                    ray = new Ray(transform.position + offset, Vector2.down);
                    Debug.DrawRay(transform.position + offset, Vector2.down * RayLenghtHorizontal, Color.red);
                }
                else
                {
                    ray = new Ray(transform.position + offset, Vector2.up);
                    Debug.DrawRay(transform.position + offset, Vector2.up * RayLenghtHorizontal, Color.red);
                }
            }
            else
            {
                if (RotateWorldType == 1)
                {
                    ray = new Ray(transform.position + offset, Vector2.up);
                    Debug.DrawRay(transform.position + offset, Vector2.up * RayLenghtHorizontal, Color.green);
                }
                else
                {
                    ray = new Ray(transform.position + offset, Vector2.down);
                    Debug.DrawRay(transform.position + offset, Vector2.down * RayLenghtHorizontal, Color.green);
                }
            }
            Physics.Raycast(ray, out HitHorizontal[i], RayLenghtHorizontal, collisionMaskHorizontal);

            if (HitHorizontal[i].collider != null)
            {
                // Walls use the rotated turns, which recompute the y speed and tween the local
                // rotation.
                if (HitHorizontal[i].collider.tag == "Wall")
                {
                    if (Direction == 1)
                    {
                        TurnLeftRotate();
                    }
                    else
                    {
                        TurnRightRotated();
                    }
                }
                else if (HitHorizontal[i].collider.tag == "FeithPlatform")
                {
                    continue;
                }
                else if (HitHorizontal[i].collider.tag == "MuteJump")
                {
                    // Same as the unrotated case, except that walking is not restarted first.
                    if (!b_Jumping)
                    {
                        UriCapeOn();
                        HitHorizontal[i].collider.gameObject.GetComponentInParent<UIBaseClass>().PlayEffectSound();
                        b_Jumping = true;
                        uiController.PlayMuteEffect();
                    }
                }
                else if (HitHorizontal[i].collider.tag == "PauseStop")
                {
                    // Unlike the unrotated case, the pause object is not reparented to the
                    // character.
                    if (!b_UIPause)
                    {
                        UriCapeOn();
                        HitHorizontal[i].collider.gameObject.GetComponentInParent<UIBaseClass>().PlayEffectSound();
                        b_UIPause = true;
                        UIPauseMovement();
                        animator.enabled = false;
                        uiController.PlayerPauseEffect();
                    }
                }
                else if (HitHorizontal[i].collider.tag == "ExitTransfer")
                {
                    if (HitHorizontal[i].transform.parent.GetComponent<UIExit>().b_DoorOpen)
                    {
                        UriCapeOn();
                        HitHorizontal[i].collider.gameObject.GetComponentInParent<UIBaseClass>().PlayEffectSound();
                        HitHorizontal[i].transform.parent.GetComponent<UIExit>().DoorStart();
                    }
                }
            }
        }
    }

    /// <summary>
    /// Casts one short ray down from below the pivot and reacts to what the character stands on;
    /// when the ray finds nothing, any collider it had made solid turns back into a trigger and the
    /// cape fades.
    /// </summary>
    void VerticalCheck()
    {
        Ray ray = new Ray();
        ray = new Ray(transform.position - new Vector3(0, 0.5f, 0), -Vector2.up);
        Debug.DrawRay(transform.position - new Vector3(0, 0.5f, 0), -Vector2.up * RayLenghtVertical, Color.green);

        Physics.Raycast(ray, out HitVertical, RayLenghtVertical, collisionMaskVertical);
        if (HitVertical.collider != null)
        {
            // Runs on every frame the ray hits the platform; turning isTrigger off lets the
            // CharacterController stand on it, and TempFaithbar lets the empty-ray branch restore
            // it.
            if (HitVertical.collider.tag == "FaithPlatform")
            {
                 
                UriCapeOn();
                 HitVertical.collider.isTrigger = false;
                 TempFaithbar = HitVertical.collider;
                 uiController.PlayResetEffect();
                // One-time step: dragging of the bar is disabled and the character stops until a
                // later unpause call.
                if (b_FirstTime)
                {
                    HitVertical.transform.parent.GetComponent<UIFeithBar>().DisableDragable();
                    b_FirstTime = false;
                    PauseMovement();
                    animator.SetTrigger("WalkingFirst");
                }

                 
            }
            else if (HitVertical.collider.tag == "MuteJump")
            {
                // From below, a jump object restarts movement and plays its effect once per
                // b_Jumping cycle, without the sound that the forward rays play.
                if (!b_Jumping)
                {
                    UnPauseMovement();
                    UriCapeOn();
                    
                    b_Jumping = true;
                    uiController.PlayMuteEffect();
                }
            }
            else if (HitVertical.collider.tag == "PauseStop") { }
            else if (HitVertical.collider.tag == "ExitTransfer") { }
            else if (HitVertical.collider.tag == "PenetrateFloor")
            {
                // Solid only while the character is above it; the empty-ray branch turns it back
                // into a trigger so it can be passed through at other times.
                HitVertical.collider.isTrigger = false;
                TempPenetrateFloor = HitVertical.collider;
            }
            else if (HitVertical.collider.tag == "JumpingPlatform")
            {
                // JumpOld only sets JumpSpeed and fires the animation trigger; moveDirection
                // changes only when Jumpping runs.
                if (!b_Jumping)
                {
                    JumpOld();
                    b_Jumping = true;
                }
            }
        }
        else
        {
            // The ray hit nothing, so each remembered collider turns back into a trigger and is
            // forgotten; the null checks matter because this branch runs on every airborne frame.
            if (TempFaithbar != null)
            {
                UriCapeOff();
                TempFaithbar.isTrigger = true;
                TempFaithbar = null;
                uiController.StopResetEffect();
            }

            if (TempPause != null)
            {
                UriCapeOff();
                TempPause.isTrigger = true;
                TempPause = null;
            }

            if (TempMute != null)
            {
                UriCapeOff();
                TempMute.isTrigger = true;
                TempMute = null;
            }

            if (TempPenetrateFloor != null)
            {
                TempPenetrateFloor.isTrigger = true;
                TempPenetrateFloor = null;
            }
        }
    }

    /// <summary>
    /// Casts a 0.3-unit ray up from 2 above the pivot; hitting a Roof ends the rise through
    /// StopJump.
    /// </summary>
    void TopCheck()
    {
        Ray ray = new Ray();

        ray = new Ray(transform.position - new Vector3(0, -2, 0), Vector2.up);
        Debug.DrawRay(transform.position - new Vector3(0, -2, 0), Vector2.up * RayLenghtTop, Color.cyan);

        Physics.Raycast(ray, out HitTop, RayLenghtTop, collisionMaskTop);
        if (HitTop.collider != null)
        {
            if (HitTop.collider.tag == "Roof")
            {
                StopJump();
                
            }
            
        }
    }

    /// <summary>
    /// Moves the controller by moveDirection and adds gravity; nothing moves while a world rotation
    /// is in progress.
    /// </summary>
    void FixedUpdate()
    {
        if (!b_RotateWorld)
        {
            if (b_FinishRotateWorld)
            {
                
                // The result is written back into moveDirection, so it is passed through the
                // character's rotation on every step; Reset sets that rotation to zero.
                moveDirection = transform.TransformDirection(moveDirection);
                characterController.Move(moveDirection * Time.deltaTime);
                if (!b_PauseFreeze)
                {
                    if (!characterController.isGrounded)
                    {
                        // No gravity during a UI pause, so a character paused in the air stays
                        // there.
                        if (!b_UIPause)
                        {
                            // Fall speed grows by Gravity per second but stops at -13; e.g. with
                            // Gravity 20 and a 0.02 s step, y goes from -12.8 to -13.2 and then
                            // holds.
                            if (moveDirection.y > -13)
                            {
                                moveDirection.y -= Gravity * Time.deltaTime;
                            }
                        }
                        animator.SetBool("OnGround", false);
                    }
                    else
                    {
                        animator.SetBool("OnGround", true);
                    }
                }
                    
            }
               
	    }
        else
        {
            // In the rotated world gravity runs along x, and touching anything at the sides counts
            // as standing on ground.
            if (b_FinishRotateWorld)
            {
                if (!b_UIPause)
                {
                    // A UI pause stops all motion here, not only walking.
                    characterController.Move(moveDirection * Time.deltaTime);
                }

                if ((characterController.collisionFlags & CollisionFlags.Sides) != 0)
                {
                    animator.SetBool("OnGround", true);
                }
                else
                {
                    animator.SetBool("OnGround", false);
                    if (!b_UIPause)
                    {
                        // Type 1 pulls toward -x and other types toward +x, each capped at a speed
                        // of 13.
                        if (RotateWorldType == 1)
                        {
                            if (moveDirection.x > -13)
                            {
                                moveDirection.x -= Gravity * Time.deltaTime;
                            }
                        }
                        else
                        {
                            if (moveDirection.x < 13)
                            {
                                moveDirection.x += Gravity * Time.deltaTime;
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Ray checks run only when no tutorial is active and the character is alive; the rotated world
    /// uses only the forward check, so floors, jump platforms and roofs are not sensed there.
    /// </summary>
    void Update()
    {
        if (!b_StartTutorial && !b_Die)
        {
            if (!b_RotateWorld)
            {
                HorizontalCheck();
                VerticalCheck();
                TopCheck();
            }
            else
            {
                HorizontalCheck_Rotated();
            }
        }
        else
        {
           
        }
    }

    /// <summary>
    /// Runs when a turn tween completes and allows the next turn.
    /// </summary>
    public void TurnFinish()
    {
        b_Turning = false;
    }

    /// <summary>
    /// Changes only the local z; the overload below also sets the local y.
    /// </summary>
    public void SetPositionZ(float Zvalue)
    {
        transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y, Zvalue);
    }

    public void SetPositionZ(float Zvalue, float Yvalue)
    {
        transform.localPosition = new Vector3(transform.localPosition.x, Yvalue, Zvalue);
    }

    /// <summary>
    /// Refused while turning or dead; otherwise sets Direction to -1, applies the current gait's
    /// speed leftward at once (unless UI-paused) and tweens the model to Y 270 over 0.4 s.
    /// </summary>
    public void TurnLeft()
    {
        if (!b_Turning & !b_Die)
        {
            b_Turning = true;
            Direction = -1;
            UpdateMovement();
            LeanTween.rotateY(Uri, 270, 0.4f).setOnComplete(TurnFinish);
        }
    }

    /// <summary>
    /// Same turn, but a coroutine applies the new speed after delay seconds, so the old velocity
    /// holds until then.
    /// </summary>
    public void TurnLeft(float delay)
    {
        if (!b_Turning & !b_Die)
        {
            b_Turning = true;
            Direction = -1;
            UpdateMovement(delay);
            LeanTween.rotateY(Uri, 270, 0.4f).setOnComplete(TurnFinish);
        }
    }

    /// <summary>
    /// Snaps the facing with no tween and no speed change, ignoring b_Turning and b_Die; the bool
    /// value is not read.
    /// </summary>
    public void TurnLeft(bool nomove)
    {
        Direction = -1;
        Uri.transform.localEulerAngles = new Vector3(0, 270, 0);
    }

    /// <summary>
    /// Snaps to Y -270, the facing that TurnRight tweens to.
    /// </summary>
    public void TurnRight(bool nomove)
    {
        Direction = 1;
        Uri.transform.localEulerAngles = new Vector3(0, -270, 0);
    }

    public void TurnRight()
    {
        if (!b_Turning & !b_Die)
        {
            b_Turning = true;
            Direction = 1;
            UpdateMovement();
            LeanTween.rotateY(Uri, -270, 0.4f).setOnComplete(TurnFinish);
        }
    }

    public void TurnRight(float delay)
    {
        if (!b_Turning & !b_Die)
        {
            b_Turning = true;
            Direction = 1;
            UpdateMovement(delay);
            LeanTween.rotateY(Uri, -270, 0.4f).setOnComplete(TurnFinish);
        }
    }

    /// <summary>
    /// Rotated-world left turn: the y speed is recomputed from RotateWorldType and the model's
    /// local rotation is tweened to (0, 270, 0).
    /// </summary>
    public void TurnLeftRotate()
    {
        if (!b_Turning & !b_Die)
        {
            b_Turning = true;
            Direction = -1;
            UpdateMovementRotated();
            LeanTween.rotateLocal(Uri, new Vector3(0, 270, 0), 0.4f).setOnComplete(TurnFinish);
        }
    }

    /// <summary>
    /// Tweens the local rotation to (0, 90, 0), the same heading as the -270 used in the normal
    /// world.
    /// </summary>
    public void TurnRightRotated()
    {
        if (!b_Turning & !b_Die)
        {
            b_Turning = true;
            Direction = 1;
            UpdateMovementRotated();
            LeanTween.rotateLocal(Uri, new Vector3(0, 90, 0), 0.4f).setOnComplete(TurnFinish);
        }
    }

    /// <summary>
    /// Stops walking and turns the model to Y 0 over 0.5 s, then calls Finish.
    /// </summary>
    public void TurnMidIn(System.Action Finish)
    {
        PauseMovement();
        LeanTween.rotateY(Uri, 0, 0.5f).setOnComplete(Finish);
    }

    /// <summary>
    /// Stops walking and turns the model to Y 180 over 0.1 s, with no completion callback.
    /// </summary>
    public void TurnMidOut()
    {
        PauseMovement();
        LeanTween.rotateY(Uri, 180, 0.1f);
    }

    /// <summary>
    /// Restores a respawn state: clears the pause, death, tutorial and rotation flags, makes the
    /// model white again, stops coroutines and tweens, then places the character and schedules its
    /// restart.
    /// </summary>
    public void Reset(Vector3 Position ,Vector3 Rotation, int direction)
    {
        b_StartTutorial = false;
        if(transform.parent != null)
        {
            // Detaches from any parent so the position set below is not carried by it.
            transform.parent = null;
        }
        b_CharacterPause = false;
        b_PauseFreeze = false;
        b_RotateWorld = false;
        b_FinishRotateWorld = true;
        b_Die = false;
        b_UIPause = false;
        animator.enabled = true;
        // Clears any pending jump trigger so the respawned character does not jump on arrival.
        animator.ResetTrigger("Jumpping");
        animator.SetTrigger("Initial");
        ShadowLayer = false;
        // ShadowLayer is cleared before UriCapeOff, so the cape fades to grey and not black.
        UriCapeOff();
        UriTurnWhite();
        if (b_RunAway)
        {
            b_RunAway = false;
            // A run started by Runaway goes back to walking speed.
            CurrentMoveType = 1;
        }
        PauseMovement();
        if (b_Turning)
        {
            b_Turning = false;
        }
        
        // Stops delayed unpauses and moves from the previous life before the new ones start below.
        StopAllCoroutines();

        LeanTween.cancel(this.gameObject);
        transform.localEulerAngles = new Vector3(0, 0, 0);
        transform.position = Position;
        
        Direction = direction;
        // Movement restarts after 6 s only if uiController.b_FirstDrag is still false then;
        // DelayReset applies the model rotation after 0.2 s.
        UnPauseMovmentSpawnUI(6);
        StartCoroutine(DelayReset(Rotation));
    }

    /// <summary>
    /// Applies the requested model rotation 0.2 s after Reset.
    /// </summary>
    IEnumerator DelayReset(Vector3 Rotation)
    {
        yield return new WaitForSeconds(0.2f);
        Uri.transform.localEulerAngles = Rotation;
    }

    /// <summary>
    /// Switches to running and then turns away from the current facing; the turn applies RunSpeed
    /// again in the new direction.
    /// </summary>
    public void Runaway()
    {
        b_RunAway = true;
        Run();
        if(Direction == 1)
        {
            TurnLeft();
        }
        else
        {
            TurnRight();
        }
    }

    /// <summary>
    /// As a coroutine, returns to walking 1 s after it starts.
    /// </summary>
    public IEnumerator Save()
    {
        yield return new WaitForSeconds(1f);
        b_RunAway = false;
        Walk();
    }

    /// <summary>
    /// Acts only while UI-paused; unlike StopPause it also restarts walking or running.
    /// </summary>
    public void UnpauseCharacter()
    {
        if (b_UIPause)
        {
            UriCapeOff();
            b_UIPause = false;
            animator.enabled = true;
            UnPauseMovement();
        }
    }

    public void PlayPause()
    {
    }

    public void PlayMute()
    {
    }

    public void PlayExit()
    {
    }

    public void LookUp()
    {
        PauseMovement();
        animator.SetTrigger("LookUp");
    }
    /// <summary>
    /// Sets the walking animation and speed along Direction and records walking as the gait; it
    /// does nothing when x already equals MovementSpeed exactly.
    /// </summary>
    public void Walk()
    {
        if (moveDirection.x != MovementSpeed)
        {
            animator.SetBool("Walking", true);
            animator.SetBool("Running", false);
            moveDirection.x = MovementSpeed * Direction;
            CurrentMoveType = 1;
        }
    }

    public void Run()
    {
        if(moveDirection.x != RunSpeed)
        {
            animator.SetBool("Walking", false);
            animator.SetBool("Running", true);
            moveDirection.x = RunSpeed * Direction;
            CurrentMoveType = 2;
        }
    }

    /// <summary>
    /// Rotated-world walk along y, reversed for RotateWorldType 1; like Walk, it skips when y
    /// already equals MovementSpeed.
    /// </summary>
    public void WalkRotate()
    {
        if (moveDirection.y != MovementSpeed)
        {
            animator.SetBool("Walking", true);
            animator.SetBool("Running", false);
            if (RotateWorldType == 1)
            {
                moveDirection.y = MovementSpeed * -Direction;
            }
            else
            {
                moveDirection.y = MovementSpeed * Direction;
            }
            CurrentMoveType = 1;
        }
    }

    public void RunRotate()
    {

    }

    /// <summary>
    /// Only stores the speed and fires the 'Jumpping' trigger; moveDirection changes when Jumpping
    /// runs.
    /// </summary>
    public void Jump()
    {
        JumpSpeed = 13f;
        animator.SetTrigger("Jumpping");
    }

    public void Jump(int Speed)
    {
        JumpSpeed = Speed;
        animator.SetTrigger("Jumpping");
    }

    /// <summary>
    /// Same as Jump but fires the 'JumpOld' trigger; VerticalCheck uses it for jump platforms.
    /// </summary>
    public void JumpOld()
    {
        JumpSpeed = 13f;
        animator.SetTrigger("JumpOld");
    }

    public void JumpOld(int speed)
    {
        JumpSpeed = speed;
        animator.SetTrigger("JumpOld");
    }

    /// <summary>
    /// Stops achievements on every call, but the rest runs once per life: it clears a UI pause,
    /// marks death, stops walking and picks a hit animation from the model's facing.
    /// </summary>
    public void Die(int direction)
    {
        if(achivementbaseclass != null)
        {
            achivementbaseclass.StopAchivement();
        }
        
        if (!b_Die)
        {
            UnpauseCharacter();
            b_Die = true;
            PauseMovement();
            // Type 0 reads local yaw: 270 or more (left-facing after TurnLeft) plays HitFront,
            // while right-facing reads as 90 because -270 is stored as 90; type 1 reads world yaw
            // and swaps the two animations.
            if(direction == 0)
            {
                //DIE 0 = default | 1 = type 1
                if (Uri.transform.localEulerAngles.y >= 270)
                {
                    animator.SetTrigger("HitFront");
                }
                else
                {
                    animator.SetTrigger("HitBehind");
                }
                
            }else if(direction == 1)
            {
                if (Uri.transform.eulerAngles.y >= 270)
                {
                    animator.SetTrigger("HitBehind");
                }
                else
                {
                    animator.SetTrigger("HitFront"); 
                }
            }
            

        }
    }

    /// <summary>
    /// Zeroes only the vertical speed; gravity builds it again on the next airborne step unless
    /// frozen or UI-paused.
    /// </summary>
    public void PauseY()
    {
        moveDirection.y = 0;
        b_CharacterPause = true;
    }

    /// <summary>
    /// Stops horizontal motion without touching the animator; the parameter is not read.
    /// </summary>
    public void PauseMovement(bool NonAnimation)
    {
        moveDirection.x = 0;
        b_CharacterPause = true;
    }

    /// <summary>
    /// Stops both axes and sets b_PauseFreeze, so FixedUpdate also stops adding gravity until
    /// UnPauseMovement or Reset.
    /// </summary>
    public void PauseMovementAll()
    {
        moveDirection.x = 0;
        moveDirection.y = 0;
        b_CharacterPause = true;
        b_PauseFreeze = true;
    }

    public void UnPuaseMovementAll()
    {
    }

    /// <summary>
    /// Stops horizontal motion and clears the walking and running animations; CurrentMoveType is
    /// kept so UnPauseMovement resumes the same gait.
    /// </summary>
    public void PauseMovement()
    {
        animator.SetBool("Walking", false);
        animator.SetBool("Running", false);
        moveDirection.x = 0;
        b_CharacterPause = true;
    }
    /// <summary>
    /// As PauseMovement, plus b_PauseFreeze so gravity stops as well.
    /// </summary>
    public void PauseMovementFreeze()
    {
        animator.SetBool("Walking", false);
        animator.SetBool("Running", false);
        moveDirection.x = 0;
        b_CharacterPause = true;
        b_PauseFreeze = true;
    }

    /// <summary>
    /// Zeroes y only when airborne; together with skipping gravity during b_UIPause, this holds the
    /// character still in mid-air.
    /// </summary>
    void UIPauseMovement()
    {
        b_CharacterPause = true;
        if (!characterController.isGrounded)
        {
            moveDirection.y = 0;
        }
        moveDirection.x = 0;
    }

    /// <summary>
    /// Same freeze as a pause object, but it saves b_CharacterPause so GolemUnpauseMovement resumes
    /// only a character that was moving; it does not set b_CharacterPause itself.
    /// </summary>
    public void GolemPauseMovement()
    {
        b_UIPause = true;
        animator.enabled = false;
        b_InitialPauseCheck = b_CharacterPause;
        if (!characterController.isGrounded)
        {
            moveDirection.y = 0;
        }
        moveDirection.x = 0;
    }

    public void GolemUnpauseMovement()
    {
        b_UIPause = false;
        animator.enabled = true;
        if (!b_InitialPauseCheck)
        {
            UnPauseMovement();
        }
    }

    /// <summary>
    /// Resumes the stored gait for the current world and clears the freeze; ignored while dead or
    /// UI-paused, and a gait other than 1 or 2 leaves the speed at zero.
    /// </summary>
    public void UnPauseMovement()
    {
        if (!b_Die & !b_UIPause)
        {
            b_CharacterPause = false;
            b_PauseFreeze = false;
            if (!b_RotateWorld)
            {
                if (CurrentMoveType == 1)
                {
                    Walk();
                }
                else if (CurrentMoveType == 2)
                {
                    Run();
                }
            }
            else
            {
                if (CurrentMoveType == 1)
                {
                    WalkRotate();
                }
                else if (CurrentMoveType == 2)
                {
                    RunRotate();
                }
            }

            
            
        }
    }

    /// <summary>
    /// Clears b_CharacterPause now, then after delay seconds switches to MoveType and moves, with
    /// no check of death or pause state.
    /// </summary>
    public void UnPauseMovement(float delay, int MoveType)
    {
        b_CharacterPause = false;
        StartCoroutine(E_unpausedelaychgtype(delay, MoveType));
    }

    /// <summary>
    /// Clears the flag now and calls UnPauseMovement after delay, which then applies its own death
    /// and pause checks.
    /// </summary>
    public void UnPauseMovement(float delay)
    {
        b_CharacterPause = false;
        StartCoroutine(E_unpausedelay(delay));
    }

    public void UnPauseMovmentSpawnUI(float delay)
    {
        b_CharacterPause = false;
        StartCoroutine(E_unpausedelaySpawnUI(delay));
    }

    /// <summary>
    /// Skips the unpause when uiController.b_FirstDrag is already true; otherwise sets it, so this
    /// unpause happens once.
    /// </summary>
    IEnumerator E_unpausedelaySpawnUI(float delay)
    {
        yield return new WaitForSeconds(delay);
        if (!uiController.b_FirstDrag)
        {
            uiController.b_FirstDrag = true;
            UnPauseMovement();
        }
        
    }

    IEnumerator E_unpausedelay(float delay)
    {
        yield return new WaitForSeconds(delay);
        UnPauseMovement();
    }

    IEnumerator E_unpausedelaychgtype(float delay, int MoveType)
    {
        yield return new WaitForSeconds(delay);
        if (MoveType == 1)
        {
            CurrentMoveType = 1;
            Walk();
        }
        else if (MoveType == 2)
        {
            CurrentMoveType = 2;
            Run();
        }
    }

    /// <summary>
    /// Delayed form of UpdateMovement, without its UI pause check.
    /// </summary>
    IEnumerator DelayUpdateMovement(float Delay)
    {
        yield return new WaitForSeconds(Delay);
        if (CurrentMoveType == 1)
        {
            animator.SetBool("Walking", true);
            animator.SetBool("Running", false);
            moveDirection.x = (MovementSpeed) * Direction;
            CurrentMoveType = 1;
        }
        else if (CurrentMoveType == 2)
        {
            animator.SetBool("Walking", false);
            animator.SetBool("Running", true);
            moveDirection.x = (RunSpeed) * Direction;
            CurrentMoveType = 2;
        }
    }

    /// <summary>
    /// Applies the current gait's speed along Direction again; the turns call it so the velocity
    /// flips with the facing, and it does nothing during a UI pause.
    /// </summary>
    public void UpdateMovement()
    {
        if (!b_UIPause)
        {
            if (CurrentMoveType == 1)
            {
                animator.SetBool("Walking", true);
                animator.SetBool("Running", false);
                moveDirection.x = (MovementSpeed) * Direction;
                CurrentMoveType = 1;
            }
            else if (CurrentMoveType == 2)
            {
                animator.SetBool("Walking", false);
                animator.SetBool("Running", true);
                moveDirection.x = (RunSpeed) * Direction;
                CurrentMoveType = 2;
            }
        }
        
    }

    /// <summary>
    /// Rotated-world form: the speed goes on y and is negated for RotateWorldType 1, e.g. running
    /// with Direction 1 and type 1 gives y = -RunSpeed.
    /// </summary>
    public void UpdateMovementRotated()
    {
        if (CurrentMoveType == 1)
        {
            animator.SetBool("Walking", true);
            animator.SetBool("Running", false);
            if (RotateWorldType == 1)
            {
                moveDirection.y = (MovementSpeed) * -Direction;
            }
            else
            {
                moveDirection.y = (MovementSpeed) * Direction;
            }
            CurrentMoveType = 1;
        }
        else if (CurrentMoveType == 2)
        {
            animator.SetBool("Walking", false);
            animator.SetBool("Running", true);
            if (RotateWorldType == 1)
            {
                moveDirection.y = (RunSpeed) * -Direction;
            }
            else
            {
                moveDirection.y = (RunSpeed) * Direction;
            }
            CurrentMoveType = 2;
        }
    }

    public void UpdateMovement(float Delay)
    {
        StartCoroutine(DelayUpdateMovement(Delay));
    }

    /// <summary>
    /// Allows jump objects to act again by clearing b_Jumping.
    /// </summary>
    public void EndJump()
    {
        b_Jumping = false;
    }

    /// <summary>
    /// Applies the stored JumpSpeed to the axis opposite gravity; in the normal world it replaces
    /// y, and gravity in FixedUpdate then wears it down.
    /// </summary>
    public void Jumpping()
    {
        if (!b_RotateWorld)
        {
            moveDirection.y = JumpSpeed;
        }
        else
        {
            // In the rotated world up is along x, against gravity: +x for type 1, -x otherwise.
            if (RotateWorldType == 1)
            {
                moveDirection.x = JumpSpeed;
            }
            else
            {
                moveDirection.x = -JumpSpeed;
            }
        }
    }

    /// <summary>
    /// Launches forward at twice walking speed with the given upward speed; does nothing in a
    /// rotated world.
    /// </summary>
    public void Jumpping(float jumpspeed)
    {
        if (!b_RotateWorld)
        {
            moveDirection.x = MovementSpeed * 2 * Direction;
            moveDirection.y = jumpspeed;
        }
    }

    /// <summary>
    /// Replaces the upward speed with a downward speed of a quarter of Gravity, so a roof hit ends
    /// the rise at once; e.g. Gravity 20 gives y = -5.
    /// </summary>
    public void StopJump()
    {
        moveDirection.y = (-Gravity / 4);
    }

    /// <summary>
    /// Stops movement along the walking axis (x, or y when rotated) and allows new jumps;
    /// LandingUnpause resumes later.
    /// </summary>
    public void LandingStop()
    {
        b_LandingStop = true;
        b_Jumping = false;
        if (!b_RotateWorld)
        {
            moveDirection.x = 0;
        }
        else
        {
            moveDirection.y = 0;
        }
    }

    /// <summary>
    /// Resumes only after a LandingStop, so repeated calls, or calls with no stop before them, do
    /// nothing.
    /// </summary>
    public void LandingUnpause()
    {
        if (b_LandingStop)
        {
            b_LandingStop = false;
            UnPauseMovement();
        }
    }

    public bool GetRotateWorldStatus()
    {
        return b_RotateWorld;
    }

    /// <summary>
    /// Starts a world rotation: stores the type, stops motion in FixedUpdate and zeroes the
    /// velocity; only FinishRotatingWorld or Reset lets the character move again.
    /// </summary>
    public void RotateWorld(int type)
    {
        RotateWorldType = type;
        b_FinishRotateWorld = false;
        moveDirection.y = 0;
        moveDirection.x = 0;
    }

    /// <summary>
    /// Type 3 ends in the normal world and any other type in the rotated one; b_RotateWorld changes
    /// only here, after the rotation completes.
    /// </summary>
    public void FinishRotatingWorld()
    {
        b_FinishRotateWorld = true;
        if(RotateWorldType != 3)
        {
            b_RotateWorld = true;
        }else{
            b_RotateWorld = false;
        }
        
    }

    /// <summary>
    /// Sets the gait used by later unpause or update calls without changing the current speed.
    /// </summary>
    public void ChangeType(int type)
    {
        CurrentMoveType = type;
    }

    /// <summary>
    /// Swaps the model and the parts tinted by the colour methods, and takes the animator from the
    /// new model itself rather than from a child.
    /// </summary>
    public void ChangeModel(GameObject NewModel, GameObject Cape, GameObject Cloth, GameObject Hand, GameObject Leg)
    {
        Uri = NewModel;
        Uricapeobject = Cape;
        Uriclothobject = Cloth;
        Urihand = Hand;
        Urileg = Leg;
        animator = NewModel.GetComponent<Animator>();

    }
}
