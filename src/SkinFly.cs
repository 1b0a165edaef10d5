/*
 * Kills the Enemy and Home objects it touches and hurts bosses by 5 per contact, without ever
 * switching itself off, while it plays its SkinFly animation every frame.
 */
using UnityEngine;

public class SkinFly : MonoBehaviour
{
    public Animation animation;
    void Start()
    {
        // Replaces any inspector value with the Animation on this object.
        animation = GetComponent<Animation>();
    }
    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.CompareTag("Enemy") || other.CompareTag("Home"))
        {
            other.gameObject.SendMessage("EffectDie");
            SoundController.Instance.playSoundFromName("Attack");
            other.gameObject.SetActive(false);
        }
        else if (other.CompareTag("Boss"))
        {
            // Only the Boss tag is handled here, and the object must have a BossController.
            other.GetComponent<BossController>().GetHurt(5);
        }

    }
    private void Update()
    {
        // Play runs every frame to keep the SkinFly clip going.
        animation.Play("SkinFly");
    }
}
