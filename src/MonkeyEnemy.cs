/*
 * Drives an enemy that scrolls with the level, throws one pooled weapon when something tagged
 * Attack enters its trigger, and shows a pooled death effect and sound when hit by SkillPlayer.
 * The weapon pool is filled in Awake. The attack flag resets only in OnEnable, so each activation
 * throws at most once.
 */
using UnityEngine;
using Spine.Unity;

public class MonkeyEnemy : MonoBehaviour {

    public static MonkeyEnemy monkeyEnemy;
    public bool enableWeapon;
    public ObjPool weaponEnemy;
    public float timeweaponEnemy;
    public Transform spawnWeapon;
    public SkeletonAnimation skeletonAnimation;
    string currentAnimation;
    bool attack;
    Transform _thisTransform;
    public ObjectEffectPool effectPool;
    GameObject go;
    void Awake()
    {
        weaponEnemy.InitObj();
    }
    void Start()
    {
        _thisTransform = transform;
        skeletonAnimation = GetComponent<SkeletonAnimation>();
    }

    void OnEnable()
    {
        attack = false;
    }

    private void SpawnWeaponEnemy()
    {
        if (attack)
            return;
        attack = true;
        SetAnimation("attack", false);
        AddAnimation("dungim", true, 1);

        // The side picks the z of the look direction: a monkey at x 3, y 1 aims along (3, 1, 60);
        // at x 1, y 1 along (1, 1, -60).
        if (transform.position.x > 2)
        {
            weaponEnemy.GetObjWithOtherPosRotate(spawnWeapon.position, Quaternion.LookRotation(new Vector3(_thisTransform.position.x, _thisTransform.position.y, 60f))).SetActive(true);
        }
        else
        {
            weaponEnemy.GetObjWithOtherPosRotate(spawnWeapon.position, Quaternion.LookRotation(new Vector3(_thisTransform.position.x, _thisTransform.position.y, -60f))).SetActive(true);
        }
        
    }

    void Update()
    {

        // scrollingSpeed is a vector moved along per second, scaled by the global grow speed.
        transform.Translate(SpeedController.scrollingSpeed * Time.deltaTime * SpeedController.controller.GetGrowSpeed());
    }

    void SetAnimation(string name, bool loop)
    {
        // Skips a request for the animation already recorded as current, so repeated calls do not
        // restart it.
        if (name == currentAnimation)
            return;
        skeletonAnimation.state.SetAnimation(0, name, loop);
        currentAnimation = name;
    }

    void AddAnimation(string name, bool loop, float delay)
    {
        // The queued name is recorded at once, though it starts only after the delay, so a
        // SetAnimation of the same name meanwhile is skipped.
        if (name == currentAnimation)
            return;
        skeletonAnimation.state.AddAnimation(0, name, loop, delay);
        currentAnimation = name;
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.CompareTag("SkillPlayer"))
        {
            EffectDie();
            SoundController.Instance.playSoundFromName("Monkey");
        }
        
        if (other.CompareTag("Attack"))
        {
            SpawnWeaponEnemy();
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
