/*
 * Defines the PathAIMove waypoint data and BossController, which carries out moves, Spine
 * animations, shooting, damage and death for the boss AI scripts. Spine track 0 holds looping base
 * animations, track 1 plays attack or jump, and track 2 plays hurt or die. The Complete callback
 * on track 1 turns a finished attack into a shot, or into a one-second activation of objShoot.
 * Damage goes to BossHealth, and reaching zero health ends the game through ObstacleController.
 */
using UnityEngine;
using System.Collections;
using Spine;
using Spine.Unity;
using System;
using System.Collections.Generic;


/// <summary>
/// Serializable so lists of waypoints can be edited in the inspector.
/// </summary>
[Serializable]
public class PathAIMove
{
    public Transform posMove;
    [Tooltip("Id other posMove")]
    public int[] canNextMove;
    public bool canAttack;
    public bool wait;
    public float timeWait;
}

public class BossController : MonoBehaviour
{
    public float speed = 2f;
    private string currentAnimation;
    private Vector3 rootPos;
    public SkeletonAnimation skeletonAnimation;
    private BossHealth bossHealth;
    public BossType bossType;
    public GameObject objShoot;
    public bool checkGround;
    public Transform posCheckGround;
    public GameObject animDie;
    public bool isBoss1;
    public bool isBoss2;
    public bool isBoss3;
    public bool isBoss4;
    public bool isGun;
    public float timeEnemy;
    public Transform posGun;
    private Transform myTransform;
    private bool isGrounded;
    /// <summary>
    /// Negative X scale mirrors the sprite to face left.
    /// </summary>
    private Vector3 localScaleLeft = new Vector3(-1, 1, 1);
    private Vector3 localScaleRight = new Vector3(1, 1, 1);
    private Vector3 localRotateLeft = new Vector3(0, 0, -90f);
    private Vector3 localRotateRight = new Vector3(0, 0, 90f);
    /// <summary>
    /// Maximum distance moved per BossMoveAnim call; only changed when checkGround is on.
    /// </summary>
    private float timeSpeed = 0.1f;
    private bool isDie;
    private Rigidbody2D rb;

    void Awake()
    {
        // Awake runs before any Start, so ObstacleController gets this boss's timeEnemy before
        // play begins.
        ObstacleController._static.timeEnemy = timeEnemy;
    }

    void Start()
    {
        isDie = false;
        if (isBoss4)
        {
            objShoot.SetActive(false);
        }
        rootPos = transform.position;
        myTransform = transform;
        skeletonAnimation = GetComponent<SkeletonAnimation>();
        bossHealth = GetComponent<BossHealth>();
        rb = GetComponent<Rigidbody2D>();
        // subscribe to Spine's callback for animation end event
        skeletonAnimation.state.Complete += CompleteAnimation;
    }

    /// <summary>
    /// Complete fires for every track, so only track 1, which carries the attack or jump, leads to
    /// a shot or attack; other tracks finishing do nothing here.
    /// </summary>
    public void CompleteAnimation(Spine.AnimationState state, int track, int loopCount)
    {
        switch (bossType)
        {
            case BossType.Boss1:
                if (track == 1)
                {
                    Shoot();
                }
                break;
            case BossType.BossDaiBang:
                if (track == 1)
                {
                    StartCoroutine(AttackBoss4());
                }
                break;
            case BossType.Boss2:
                if (track == 1)
                {
                    Shoot();
                }
                break;
            case BossType.BossGauTruc:
                if (track == 1)
                {
                    Shoot();

                }
                break;
            case BossType.Boss4:
                break;
        }
    }

    public Vector3 GetRootPos()
    {
        return rootPos;
    }

    /// <summary>
    /// Moves 1% of the remaining distance per call, e.g. 10 units away becomes 9.9, so the step
    /// shrinks as the boss nears; reports arrival once both axes are within 0.5.
    /// </summary>
    public bool BossMoveTo(Vector3 pos)
    {
        myTransform.position = Vector3.LerpUnclamped(myTransform.position, pos, 0.01f);
        if (Mathf.Abs(myTransform.position.x - pos.x) <= 0.5f)
        {
            if(Mathf.Abs(myTransform.position.y - pos.y) <= 0.5f)
            {
                return true;
            }
        }
        return false;
    }

    public void SetRootPos(Vector3 pos)
    {
        rootPos = pos;
    }

    /// <summary>
    /// X and Y first move 1% toward pos; when moveY is false, Y is then pulled 10% toward rootPos.y
    /// + pos.y, so pos.y acts as an offset from the root, e.g. root 2 and pos.y 1 aim for 3.
    /// </summary>
    public void BossMove(Vector3 pos, bool moveY)
    {
        myTransform.position = Vector3.Lerp(myTransform.position, pos, 0.01f);
        if (!moveY)
        {
            myTransform.position = Vector3.Lerp(myTransform.position, 
                new Vector3(myTransform.position.x, rootPos.y+pos.y, myTransform.position.z), 0.1f);
        }
    }
    /// <summary>
    /// Grounded, the boss faces posCenter with either pos.y branch; airborne, it turns 90 degrees
    /// toward the target's side, flips by direction and moves at 0.5 per call instead of 0.1.
    /// </summary>
    public void BossMoveAnim(Vector3 pos, Vector3 posCenter)
    {
        if (checkGround == true)
        {
            isGrounded = Physics2D.OverlapCircle(posCheckGround.position, 0.2F, 1 << LayerMask.NameToLayer("GroundCheck"));
            if (isGrounded == true)
            {
                if(pos.y > myTransform.position.y)
                {
                    if (posCenter.x > myTransform.position.x)
                    {
                        myTransform.localScale = localScaleRight;
                    }
                    else if (posCenter.x < myTransform.position.x)
                    {
                        myTransform.localScale = localScaleLeft;
                    }
                }
                else
                {
                    if (posCenter.x > myTransform.position.x)
                    {
                        myTransform.localScale = localScaleRight;
                    }
                    else if (posCenter.x < myTransform.position.x)
                    {
                        myTransform.localScale = localScaleLeft;
                    }
                }
                timeSpeed = 0.1f;
            }
            else
            {
                timeSpeed = 0.5f;
                if (myTransform.position.x > pos.x)
                {
                    myTransform.localEulerAngles = localRotateLeft;
                }
                else if (myTransform.position.x < pos.x)
                {
                    myTransform.localEulerAngles = localRotateRight;
                }
                if (pos.y > myTransform.position.y)
                {
                    if (pos.x > myTransform.position.x)
                    {
                        myTransform.localScale = localScaleLeft;
                    }
                    else if (pos.x < myTransform.position.x)
                    {
                        myTransform.localScale = localScaleRight;
                    }
                }
                else
                {
                    if (pos.x > myTransform.position.x)
                    {
                        myTransform.localScale = localScaleRight;
                    }
                    else if (pos.x < myTransform.position.x)
                    {
                        myTransform.localScale = localScaleLeft;
                    }
                }

            }

        }
        // MoveTowards moves at most timeSpeed per call and stops exactly on pos without
        // overshooting.
        myTransform.position = Vector3.MoveTowards(myTransform.position, pos, timeSpeed);
    }

    private void Shoot()
    {
        // No shot while the boss is below y 0, for Boss4, or once the player's health is negative;
        // health of exactly 0 still allows it.
        if (myTransform.position.y < 0) return;
        if (isBoss4) return;
        if (PlayerController.health < 0) return;
        if (!isGun)
        {
            Instantiate(objShoot, transform.position, Quaternion.identity);
        } else
        {
            Instantiate(objShoot, posGun.position, Quaternion.identity);
        }
    }

    IEnumerator AttackBoss4()
    {
        objShoot.SetActive(true);
        yield return new WaitForSeconds(1f);
        objShoot.SetActive(false);
    }

    public void AttackPlayer()
    {
        if (bossType != BossType.Boss4)
        {
            // Non-looping on track 1 so it completes and triggers CompleteAnimation.
            SetAnimation(1, "attack", false, 0);
        }
        else
        {
            SetAnimation(1, "jump", false, 0);
        }
    }

    public void NormalRun()
    {
        SetAnimation(0, "run", true, 0);
    }

    public void JumpAnim()
    {
        SetAnimation(0, "jump", true, 0);
    }

    public void NormalIdle()
    {
        SetAnimation(0, "idle", true, 0);
    }

    /// <summary>
    /// Plays the hurt animation and sound, applies damage, and handles death once; isDie blocks
    /// further hits and a second death.
    /// </summary>
    public void GetHurt(float damage)
    {
        if (isDie) return;

        if (bossType != BossType.Boss4)
        {
            SetAnimation(2, "get_hurt", false, 0);
            SoundController.Instance.playSoundFromName("HurtBoss");
        }
        else
        {
            SetAnimation(2, "run_get_hurt", false, 0);
            SoundController.Instance.playSoundFromName("HurtBoss");
        }
        bossHealth.TakeDamages(damage);
        if (bossHealth.health <= 0)
        {
            if(!isDie)
            {
                isDie = true;
                if (isBoss4)
                {
                    SetAnimation(2, "die", false, 0);
                    StartCoroutine(Boss4Die());
                }
                else
                {
                    Instantiate(animDie, myTransform.position, Quaternion.identity);
                    // Unity delays the actual destroy until later in the frame, so the
                    // CompleteGame call below still runs.
                    Destroy(gameObject);
                    ObstacleController._static.CompleteGame();
                }
            }
        }
    }

    /// <summary>
    /// Waits one second so the die animation can play before removal and game completion.
    /// </summary>
    IEnumerator Boss4Die()
    {
        yield return new WaitForSeconds(1f);
        Destroy(gameObject);
        ObstacleController._static.CompleteGame();
    }
    /// <summary>
    /// Resets bones to the setup pose before each new animation so poses from the previous one do
    /// not linger; unlike BossAttack, it does not skip an animation already playing and restarts
    /// it.
    /// </summary>
    void SetAnimation(int track, string name, bool loop, float time)
    {
        skeletonAnimation.skeleton.SetBonesToSetupPose();
        skeletonAnimation.state.SetAnimation(track, name, loop);
        currentAnimation = name;
    }
}
