using UnityEngine;

/// <summary>
/// A fragment that flies from where it was spawned to target and is destroyed there.
/// </summary>
public class TrungVo : MonoBehaviour
{
    public Vector3 target;
    public float speed = 10f;

    void Update()
    {
        transform.position = Vector3.MoveTowards(transform.position, target, speed * Time.deltaTime);
        if (transform.position == target)
        {
            Destroy(gameObject);
        }
    }
}
