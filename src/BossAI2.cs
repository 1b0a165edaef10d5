/*
 * Moves a boss along a graph of PathAIMove waypoints. Each physics step it checks whether the boss
 * is within errNum of the current waypoint on both axes. On the first such step it records the
 * time. After timeNextMove more seconds, ChangeMove jumps to a random successor listed in
 * canNextMove. BossController.BossMoveAnim handles the motion and facing, with posCenter as
 * reference. Attacks are enabled two seconds after Start and then repeat every timeNextAttack
 * seconds.
 */
using UnityEngine;
using System.Collections.Generic;

public class BossAI2 : MonoBehaviour
{
    public BossController controller;
    public List<PathAIMove> pathMove;
    public int pathIndex;
    public Transform posCenter;
    public float errNum = 0.1f;
    public float timeNextAttack = 2f;
    public float timeNextMove = 2f;
    private Transform playerTranform;
    private Transform myTranform;
    private PathAIMove currPathMove;

    private float timeMove;
    private int valRan;
    private bool isChange;
    private float timeAttack;
    private float time;
    private float timeSys;
    private bool isAttack;
    private bool canAttack;

    // Use this for initialization
    void Start()
    {
        myTranform = transform;
        // pathIndex set in the inspector picks the starting waypoint.
        currPathMove = pathMove[pathIndex];
        isChange = false;
        CancelInvoke();
        Invoke("Attack", 2f);
    }

    void Attack()
    {
        canAttack = true;
    }

    void FixedUpdate()
    {
        if (!playerTranform)
        {
            playerTranform = GameObject.FindGameObjectWithTag("Player").transform;
        }
        timeSys = Time.time;
        // The !isChange check records timeMove only once per arrival, so the wait is counted from
        // the first step spent at the waypoint.
        if (Mathf.Abs(currPathMove.posMove.position.x - myTranform.position.x) <= errNum)
        {
            if (Mathf.Abs(currPathMove.posMove.position.y - myTranform.position.y) <= errNum && !isChange)
            {
                isChange = true;
                timeMove = Time.time;
            }
        }
        if (currPathMove.canAttack && isAttack)
        {
            isAttack = false;
        }
        // timeNextMove is the wait set by ChangeMove for the waypoint just reached; the inspector
        // value only applies to the first waypoint.
        if (timeMove + timeNextMove < Time.time && isChange)
        {
            ChangeMove();
        }

        if (canAttack && timeAttack + timeNextAttack < timeSys)
        {
            timeAttack = timeSys;
            controller.AttackPlayer();
        }
        controller.BossMoveAnim(currPathMove.posMove.position, posCenter.position);
    }

    public void ChangeMove()
    {
        // The integer Random.Range excludes its upper bound, so the result indexes canNextMove;
        // e.g. canNextMove {2, 5} with result 1 leads to pathMove[5].
        valRan = Random.Range(0, currPathMove.canNextMove.Length);
        pathIndex = valRan;
        isChange = false;
        currPathMove = pathMove[currPathMove.canNextMove[pathIndex]];
        if (currPathMove.wait)
        {
            timeNextMove = currPathMove.timeWait;
        } else
        {
            // Zero wait makes the boss leave in the first step after it reaches a non-waiting
            // waypoint.
            timeNextMove = 0;
        }
        isAttack = true;
    }
}
