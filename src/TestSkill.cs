/*
 * Makes a tinted mirror copy of the player that follows it each frame, reflected across x = 0, and
 * removes enemies or homes it touches. Player references are found by tag in Start, so a
 * Player-tagged object must exist by then.
 */
using UnityEngine;
using Spine.Unity;

public class TestSkill : MonoBehaviour {

    public Transform trans;
    Transform myTrans;
    SkeletonAnimation skeleton;
    public Animation myAnimation;
    PlayerController playerController;
    string currentAnimation;
    public Color32 color;
    void Start()
    {
        skeleton = GetComponent<SkeletonAnimation>();
        skeleton.skeleton.SetColor(color);
        myTrans = transform;
        myAnimation = GetComponent<Animation>();
        trans = GameObject.FindGameObjectWithTag("Player").transform;
        playerController = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerController>();
        
    }

    void Update()
    {
        // Negating x mirrors the position; flipping the x scale mirrors the sprite to match.
        myTrans.position = new Vector3(- trans.position.x, trans.position.y, trans.position.z);
        myTrans.localScale = new Vector3(-trans.localScale.x, trans.localScale.y, trans.localScale.z);
        // Rotation is copied unchanged; only position and scale are mirrored.
        myTrans.localEulerAngles = trans.localEulerAngles;
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.CompareTag("Enemy") || other.CompareTag("Home"))
        {
            // EffectDie runs on the touched object before it is deactivated, so its pooled effect
            // appears at its last position.
            other.gameObject.SendMessage("EffectDie");
            SoundController.Instance.playSoundFromName("Attack");
            other.gameObject.SetActive(false);
        }
    }
    
}
