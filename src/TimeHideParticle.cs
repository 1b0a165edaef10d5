/*
 * Deactivates its object 0.4 seconds after each enable.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class TimeHideParticle : MonoBehaviour {
	private float time = 0.4f ;
	// Use this for initialization
	void Start () {
		CancelInvoke ();
		Invoke ("SetDisnable",time) ;
	}


	void OnEnable()
	{
		// Cancels any pending call first, so re-enabling restarts the 0.4 second timer.
		CancelInvoke ();
		Invoke ("SetDisnable",time) ;
	}

	void SetDisnable()
	{
		this.gameObject.SetActive (false);
	} 
}
