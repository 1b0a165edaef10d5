/*
 * Plays a looping Spine idle or attack animation and spawns random prefabs from su2. Each Update
 * it refreshes isGrounded with a circle overlap against the GroundCheck layer. It then sets the
 * animation from the attack flag. When no spawn is pending, it starts a coroutine that
 * instantiates one prefab after a random delay.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Spine;
using Spine.Unity;

	public class BossAttack : MonoBehaviour
	{
		private string currentAnimation;
		public SkeletonAnimation skeletonAnimation;
		private Animator anim;
		private Rigidbody2D rb;
		public GameObject[] su2;
		private bool attack;
		public float minTime = 5;
		public float maxTime = 15;
		private int numberSu2 = 0;
		public bool isSpawning;
		public GameObject[] enemies;
		public float radius;
		public float moveBoss;
		public bool isGrounded;

		/// <summary>
		/// Runs one delayed spawn; numberSu2 counts spawns started, and clearing isSpawning at the
		/// end lets Update schedule the next one.
		/// </summary>
		private IEnumerator SpawnObject(int index, float seconds){
			numberSu2++;
			yield return new WaitForSeconds (seconds);
			attack = false;
			Instantiate (su2 [index], transform.position, Quaternion.identity);
			isSpawning = false;
		}
		// Use this for initialization
		void Start ()
		{
			anim = GetComponent<Animator> ();
		    skeletonAnimation = GetComponent<SkeletonAnimation>();
		    rb = this.GetComponent<Rigidbody2D>();
    	}

		void OnDrawGizmosSelected ()
		{
			// Draw a yellow sphere at the transform's position
			Gizmos.color = Color.yellow;
			Gizmos.DrawSphere (transform.position, radius);
		}

		// Update is called once per frame
		void Update ()
		{
			// Shifting 1 by the layer index builds a mask with only the GroundCheck layer set.
			isGrounded = Physics2D.OverlapCircle (transform.position, radius, 1 << LayerMask.NameToLayer ("GroundCheck"));

			if (!attack) {
				SetAnimation("idle", true);
				} else {
				SetAnimation("attack", true);
			}
			// isSpawning stays true until SpawnObject finishes, so at most one spawn waits at a
			// time; with defaults the delay falls between 5 and 15 seconds.
			if (!isSpawning) {
				isSpawning = true;
				int valRan = Random.Range (0, su2.Length);
				StartCoroutine (SpawnObject (valRan, Random.Range (minTime, maxTime)));
			}
		}
	    void SetAnimation(string name, bool loop)
	    {
	        // Skipping an unchanged name keeps the looping animation from restarting every frame.
	        if (name == currentAnimation) return;
	        // This is set to track 0
	        skeletonAnimation.state.SetAnimation(0, name, loop);
	        currentAnimation = name;
    	}
	}
