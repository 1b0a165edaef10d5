/*
 * Drives a boss in two phases, one step per physics tick. In the first phase it eases toward
 * posMoveTo through BossController.BossMoveTo. On arrival it stores that point as the controller's
 * root position and schedules Attack two seconds later. After that it cycles movement modes,
 * builds a target vector whose Y comes from the moveY curve and passes it to
 * BossController.BossMove. Once Attack has run, it also asks the controller to attack every
 * timeNextAttack seconds.
 */
using UnityEngine;

public class BossAI1 : MonoBehaviour
{
    public BossController controller;
    public TypeMove typeMove;
    /// <summary>
    /// Amount added to time each step, so time walks along the moveY curve from 0 toward 1 and
    /// wraps back to 0; with 0.1 this takes roughly ten steps per cycle.
    /// </summary>
    public float stepTime = 0.1f;
    public float timeRandomPos = 1f;
    public float timeNextAttack = 2f;
    public float timeChangeTypeMove = 5f;
    public Vector2 moveRandomX;
    public Vector2 flyPosDown;
    public AnimationCurve moveY;
    public Vector3 posMoveTo;
    /// <summary>
    /// Time.time of the last random X pick in MoveRandom mode.
    /// </summary>
    private float timeNextRandom;
	private float timeTypeMove;
    public bool canAttack;
    private float timeAttack;

    private float time;
    private float timeSys;
    private Vector3 bossMove;
    private Transform playerTranform;
    private Transform myTranform;
    private bool canMoveY;
    private bool AttackPlayer;

    // Use this for initialization
    void Start()
    {
        myTranform = transform;
        time = 0;
        bossMove = Vector3.zero;
        canAttack = false;
        AttackPlayer = false;
        typeMove = TypeMove.MoveRandom;
        CancelInvoke();
    }

    void Attack()
    {
        canAttack = true;
    }

    void FixedUpdate()
    {
        // Freezes movement, mode changes and attacks while the player is dead.
        if (PlayerController.Static.playDie) return;
        // Intro phase: nothing below runs until the boss has reached posMoveTo.
        if (!AttackPlayer)
        {
            if (controller.BossMoveTo(posMoveTo))
            {
                controller.SetRootPos(posMoveTo);
                // canAttack only turns true through this Invoke, so the first attack comes at
                // least two seconds after arrival.
                Invoke("Attack", 2f);
                AttackPlayer = true;
            }
            return;
        }
        if (!playerTranform)
        {
            playerTranform = GameObject.FindGameObjectWithTag("Player").transform;
        }
        timeSys = Time.time;
        // Vertical offset for this step; outside FlyDown, BossMove treats it as an offset from the
        // root Y, so the curve makes the boss bob.
        bossMove.y = moveY.Evaluate(time) * 2f;
        switch (typeMove)
        {
            case TypeMove.MovePosXPlayer:
                timeChangeTypeMove = 15;
                bossMove.x = playerTranform.position.x;
                canMoveY = false;
                break;
            case TypeMove.MoveRandom:
                timeChangeTypeMove = 15;
                // Picks a new X at most once per timeRandomPos seconds; with 1 and a last pick at
                // 3.0, the next pick waits until Time.time passes 4.0, and bossMove.x keeps its
                // old value in between.
                if (timeNextRandom + timeRandomPos < timeSys)
                {
                    timeNextRandom = timeSys;
                    bossMove.x = controller.GetRootPos().x + Random.Range(moveRandomX.x, moveRandomX.y);
                }
                canMoveY = false;
                break;
            case TypeMove.FlyDown:
                timeChangeTypeMove = 5f;
                // Replaces the curve value with a fixed height, and canMoveY makes BossMove skip
                // pulling Y back toward the root; X stays at whatever the previous mode left.
                bossMove.y = flyPosDown.y;
                canMoveY = true;
                break;
            default:
                bossMove.x = playerTranform.position.x;
                canMoveY = false;
                break;
        }
        // timeAttack starts at 0, so the first attack fires in the first step after canAttack
        // becomes true once Time.time exceeds timeNextAttack.
        if(canAttack && timeAttack + timeNextAttack < timeSys)
        {
            timeAttack = timeSys;
            controller.AttackPlayer();
        }

		// timeChangeTypeMove was just overwritten by the current mode, so each mode sets its own
		// duration.
		if(timeTypeMove + timeChangeTypeMove < timeSys){
			timeTypeMove = timeSys;
			ChangeMove ();
		}
        controller.BossMove(bossMove, canMoveY);
        // Wraps time to 0 once the next step would pass 1, keeping it inside the curve's range.
        time = time + stepTime > 1f ? 0 : time + stepTime;
    }

	/// <summary>
	/// Mode order is MoveRandom, then MovePosXPlayer, then FlyDown, then back to MovePosXPlayer, so
	/// MoveRandom is only used until the first change; any other value is left unchanged.
	/// </summary>
	public void ChangeMove(){
		switch (typeMove) {
		case TypeMove.MovePosXPlayer:
                typeMove = TypeMove.FlyDown;
			break;
		case TypeMove.MoveRandom:
                typeMove = TypeMove.MovePosXPlayer;
			break;
		case TypeMove.FlyDown:
                typeMove = TypeMove.MovePosXPlayer;
			break;
		}
	}
}
