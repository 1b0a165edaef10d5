using UnityEngine;

/// <summary>
/// The runner: checks the ground under it and loses health to boss weapons; below 0 it dies.
/// </summary>
public class PlayerController : MonoBehaviour
{
    public static PlayerController Static;
    public static float health;
    public float maxHealth = 100f;
    public float damageBossWeapon = 10f;
    public Transform groundCheck;
    public float groundRadius = 0.2f;
    public bool playDie;
    public bool isGrounded;

    void Awake()
    {
        Static = this;
        // Health is full when the level starts.
        health = maxHealth;
        playDie = false;
    }

    void FixedUpdate()
    {
        isGrounded = Physics2D.OverlapCircle(groundCheck.position, groundRadius, 1 << LayerMask.NameToLayer("GroundCheck"));
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (playDie) return;
        if (other.CompareTag("BossWeapon"))
        {
            health -= damageBossWeapon;
            // Below 0 the player dies; BossController.Shoot reads the same rule.
            if (health < 0)
            {
                playDie = true;
            }
        }
    }
}
