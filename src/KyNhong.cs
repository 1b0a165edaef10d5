/*
 * Shows a pooled effect at this object's position when the player touches it while airborne;
 * contact while grounded does nothing. GetEffectObj may return null, and then no effect shows.
 */
using UnityEngine;

public class KyNhong : MonoBehaviour
{

    public ObjectEffectPool effectPool;
    GameObject go;
    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.CompareTag("Player") && !PlayerController.Static.isGrounded)
        {
            EffectDie();
        }
    }

    public void EffectDie()
    {
        go = effectPool.objpool.GetEffectObj();

        if (go != null)
        {
            go.transform.position = transform.position;
            go.SetActive(true);
        }
    }
}
