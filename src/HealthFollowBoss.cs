using UnityEngine;

public class HealthFollowBoss : MonoBehaviour {
	public Vector3 offset  ;      // Khoảng cách đặt healthBar với Player
	Transform player ;

	void Start()
	{
		// An active Boss-tagged object must exist at Start, or this throws NullReferenceException.
		player = GameObject.FindGameObjectWithTag ("Boss").transform;
	}
	void Update () {
		transform.position = player.position + offset;
	}
}
