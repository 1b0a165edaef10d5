/*
 * Acts as a trigger that, while active, sends EffectDie to any Enemy- or Home-tagged collider it
 * touches, plays the Attack sound and deactivates that object. Start hides it, and Activate shows
 * it and schedules TurnOff two seconds later.
 */
using UnityEngine;
using System.Collections;

public class SonicBlast : MonoBehaviour {
	public static SonicBlast Static;
	public Vector2 startPosition = new Vector2();
	public Vector2 endPosition = new Vector2();
	public float time;
	private Transform lastObstacle;
	private bool paused;
	// Use this for initialization
	void Awake()
	{
		Static = this;
	}
	void Start () {
		paused = false;
		this.gameObject.SetActive (false);
	}

	//on collision
	void OnTriggerEnter2D(Collider2D other)
	{
		if (other.CompareTag ("Enemy") || other.CompareTag("Home")) {
			other.gameObject.SendMessage("EffectDie");
			SoundController.Instance.playSoundFromName("Attack");
			other.gameObject.SetActive(false);
		}
	}

	public void Activate(){
		gameObject.SetActive (true);
		Invoke ("TurnOff", 2.0f);
	}

	public void Reset(){
		StopCoroutine ("Move");
		this.gameObject.SetActive(false);
	}

	public void SetPauseState(bool state){
		paused = state;
	}

	void TurnOff(){
		this.gameObject.SetActive(false);
		// Cancels every pending Invoke on this behaviour, so any extra TurnOff queued by calling
		// Activate again is dropped.
		CancelInvoke ();
	}

	IEnumerator Move()
	{
		yield return 2.0f;
		Reset ();
	}
}
