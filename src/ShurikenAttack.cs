/*
 * Moves a spinning projectile toward a target every physics step, and deactivates it on a hit or
 * after 1.5 seconds, so the same object can be enabled again. Start picks its sprite from the
 * saved selected-player index, and OnEnable restarts the lifetime timer. OnTriggerEnter2D decides
 * what a hit does from the other collider's tag.
 */
using UnityEngine;

public class ShurikenAttack : MonoBehaviour
{
    public Transform player;
    public Transform enemy;
    public float speedAttack;
    public float rotateSpeed;
    Vector3 normlizeDir;
    Transform _transforn;
    /// <summary>
    /// Needs at least five entries: index 4 is used for player 0, indexes 1 to 3 for players 1 to
    /// 3, and index 0 is not used here.
    /// </summary>
    public Sprite[] shuriken;
    // Start is called before the first frame update
    void Start()
    {
        _transforn = transform;
        // Values outside 0 to 3 keep whatever sprite the renderer already has.
        switch (PlayerPrefs.GetInt("isSelecedPlayer", 0))
        {
            case 0:
                GetComponent<SpriteRenderer>().sprite = shuriken[4];
                break;
            case 1:
                GetComponent<SpriteRenderer>().sprite = shuriken[1];
                break;
            case 2:
                GetComponent<SpriteRenderer>().sprite = shuriken[2];
                break;
            case 3:
                GetComponent<SpriteRenderer>().sprite = shuriken[3];
                break;
            default:
                break;
        }
    }

    private void OnEnable()
    {
        // Clearing pending invokes first gives each enable exactly one fresh 1.5-second lifetime.
        CancelInvoke();
        Invoke("DestroyObject", 1.5f);
    }
    /// <summary>
    /// Deactivates instead of destroying, and cancels the timer so an early hit leaves no pending
    /// call behind.
    /// </summary>
    void DestroyObject()
    {
        CancelInvoke();
        gameObject.SetActive(false);
    }
    void FixedUpdate()
    {
        
        // Inside FixedUpdate, Time.deltaTime is the fixed step. With speedAttack 10, a 0.02 s step
        // and a growth factor of 1, the shuriken moves 0.2 units per step. enemy must be set
        // before the first step.
        _transforn.position = Vector2.MoveTowards(_transforn.position, enemy.position, speedAttack * Time.deltaTime*SpeedController.controller.GetGrowSpeed());
        _transforn.Rotate(Vector3.forward * rotateSpeed * Time.deltaTime);
    }
    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.CompareTag("Destroy"))
        {
            DestroyObject();
        }
        else if (other.CompareTag("Enemy") || other.CompareTag("Home"))
        {
            // EffectDie is sent while the target is still active; the target is switched off
            // afterwards.
            other.gameObject.SendMessage("EffectDie");
            SoundController.Instance.playSoundFromName("Attack");

            other.gameObject.SetActive(false);
            DestroyObject();
        }
        else if (other.CompareTag("Boss") || other.CompareTag("Boss5"))
        {
            // Boss and Boss5 objects must carry a BossController, and each hit deals 8.
            other.GetComponent<BossController>().GetHurt(8);
            DestroyObject();
        }
        else if (other.CompareTag("BossWeapon"))
        {
            // Boss weapons are destroyed outright rather than deactivated.
            Destroy(other.gameObject);
            DestroyObject();
        }
    }
}
