/*
 * Trigger hits on Enemy- or Home-tagged colliders send EffectDie, play the Attack sound and
 * deactivate the target.
 */
using UnityEngine;

public class Fire : MonoBehaviour {

	[HideInInspector]
	void OnTriggerEnter2D(Collider2D other)
	{
		if (other.CompareTag ("Enemy") || other.CompareTag ("Home")) {
			other.gameObject.SendMessage ("EffectDie");
			SoundController.Instance.playSoundFromName ("Attack");
			other.gameObject.SetActive (false);
		}
	}
}
