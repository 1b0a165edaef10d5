/*
 * Spins the object about z at speed degrees per second.
 */
using UnityEngine;

public class ItemShuriken : MonoBehaviour {

    public float speed;
	void Update () {
        transform.Rotate(new Vector3(0, 0, speed * Time.deltaTime));
	}
}
