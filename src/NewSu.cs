/*
 * Each time the object is enabled it instantiates three manhVo fragments at its position and gives
 * each a TrungVo target: one down-left, one at target, one down-right.
 */
using UnityEngine;
using Spine;
using Spine.Unity;

public class NewSu : MonoBehaviour
{

    string currentAnimation;
    public float timeAttack;
    public float speedAttack;
    public Vector3 target;
    public GameObject manhVo;
    Transform vectorManhVo;
    Transform _transforn;
    Vector3[] dir = new Vector3[3];
    void OnEnable()
    {
        Attack();
    }


    void Awake()
    {
        _transforn = transform;
    }

    void Attack()
    {

        // Offsets are random between 1 and 5 units; x 2 and y 3 from (0, 0) give targets (-2, -3)
        // and (2, -3).
        float x = UnityEngine.Random.Range(1f, 5f);
        float y = UnityEngine.Random.Range(1f, 5f);
        dir[0] = new Vector3(-x + _transforn.position.x, -y + _transforn.position.y);
        dir[2] = new Vector3(x + _transforn.position.x, -y + _transforn.position.y);
        dir[1] = target;
        for (int i = 0; i < 3; i++)
        {
          GameObject ob = Instantiate(manhVo, transform.position, Quaternion.identity);
          ob.GetComponent<TrungVo>().target = dir[i];
        }

    }

}
