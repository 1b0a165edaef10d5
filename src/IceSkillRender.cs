/*
 * Ends an ice skill attached to an enemy, either after a one-second run animation or at once; both
 * paths hide the enemy and re-enable its collider.
 */
using UnityEngine;
using Spine.Unity;

public class IceSkillRender : MonoBehaviour {
    public GameObject objEnemy;
    public SkeletonAnimation skeletonx;
    public void DestroyObj()
    {
        objEnemy.SetActive(false);
        GetComponent<BoxCollider2D>().enabled = false;
        objEnemy.GetComponent<BoxCollider2D>().enabled = true;
        // Detaching keeps this object active while its former parent is hidden, so the run
        // animation can still play.
        transform.SetParent(null);
        skeletonx.state.SetAnimation(0, "run", false);
        Destroy(gameObject, 1);
    }

    public void DestroySkill()
    {
        objEnemy.SetActive(false);
        objEnemy.GetComponent<BoxCollider2D>().enabled = true;
        Destroy(gameObject);
    }
}
