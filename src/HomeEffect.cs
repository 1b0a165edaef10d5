/*
 * Marks a home object that, when touched by a collider tagged SkillPlayer or SkinFly, plays the
 * Home sound, shows a pooled coin at its position and places a pooled death effect there. The coin
 * pool is filled in Awake, so it is ready before any trigger.
 */
using UnityEngine;

public class HomeEffect : MonoBehaviour {

    public ObjectEffectPool effectPool;
    GameObject go;
    public ObjPool coinAttack;
    Transform myTransform;
	// Use this for initialization
	void Awake () 
    {
        myTransform = transform;
        coinAttack.InitObj();
	}

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.CompareTag("SkillPlayer") || other.CompareTag("SkinFly"))
        {
            SoundController.Instance.playSoundFromName("Home");
            GameObject obj = coinAttack.GetObjWithOtherPos(myTransform.position);
            obj.SetActive(true);
            // Layer -1 and normalized time 0 restart Point from its first frame, even if the
            // reused coin last stopped mid-animation.
            obj.GetComponent<Animator>().Play("Point", -1, 0);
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
