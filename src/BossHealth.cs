using UnityEngine;

public class BossHealth : MonoBehaviour
{
    /// <summary>
    /// Holds the most recently awakened instance; with several bosses only the last one is
    /// reachable here.
    /// </summary>
    public static BossHealth Static;
    public float health = 100f;                         // The boss's health.
    public float repeatDamagePeriod = 2f;               // How frequently the boss can be damaged.
    public float hurtForce = 10f;                       // The force with which the boss is pushed when hurt.
    public float damageAmount = 10f;                    // The amount of damage to take when hit by an enemy.
    public AudioClip[] ouchClips;                       // Array of clips to play when the boss is damaged.
    public SpriteRenderer healthBar;                        // Reference to the UI's health bar.
    private float lastHitTime;                          // Time at which the boss was last hit.
    private Vector3 healthScale;                        // The local scale of the health bar initially (with full health).
    private Animator anim;                              // Reference to the Animator component.

    void Awake()
    {
        Static = this;
        // Setting up references.
        anim = GetComponent<Animator>();
        // The starting scale counts as full health; health 100 maps to that width.
        healthScale = healthBar.transform.localScale;
    }

    void OnCollisionEnter2D(Collision2D col)
    {
        // If the colliding gameobject is an Enemy...
        if (col.gameObject.tag == "Enemy")
        {
            // ... and if the time exceeds the time of the last hit plus the time between hits...
            if(Time.time > lastHitTime + repeatDamagePeriod)
            {
                // ... and if the boss has health left...
                if (health > 0f)
                {
                    // ... take damage and reset the lastHitTime.
                    TakeDamage(col.transform);
                    // lastHitTime is set only when damage is taken, so the repeatDamagePeriod
                    // cooldown starts from the last real hit.
                    lastHitTime = Time.time;

                }
                // If the boss doesn't have health, make it fall through and play the death animation.
                else
                {
                    // Find all of the colliders on the gameobject and set them all to be triggers.
                    Collider2D[] cols = GetComponents<Collider2D>();
                    foreach(Collider2D c in cols)
                    {
                        c.isTrigger = true;
                    }

                    // Move all sprite parts of the boss to the front
                    SpriteRenderer[] spr = GetComponentsInChildren<SpriteRenderer>();
                    foreach(SpriteRenderer s in spr)
                    {
                        s.sortingLayerName = "UI";
                    }

                    // ... Trigger the 'Die' animation state
                    anim.SetTrigger("Die");
                }
            }
        }
    }

    void TakeDamage(Transform enemy)
    {
        // Create a vector that's from the enemy to the boss with an upwards boost.
        Vector3 hurtVector = transform.position - enemy.position + Vector3.up * 5f;

        // Apply a force to boss in this direction with the hurtForce.
        GetComponent<Rigidbody2D>().AddForce(hurtVector * hurtForce);

        // Reduce the boss's health by the damage amount.
        health -= damageAmount;

        // Update what the health bar looks like.
        UpdateHealthBar();
        // Play a random clip of the boss getting hurt.
        int i = Random.Range(0, ouchClips.Length);
        // ouchClips must be non-empty or indexing fails.
        AudioSource.PlayClipAtPoint(ouchClips[i], transform.position);
    }

    public void TakeDamages(float value)
    {
        health -= value;
        UpdateHealthBar();
    }
    public void UpdateHealthBar ()
    {
        // Scale is health times 0.01 of the full width, so 50 health gives half width; it assumes
        // a 100 maximum and goes negative below zero.
        healthBar.transform.localScale = new Vector3(healthScale.x * health * 0.01f, 1, 1);
    }

}
