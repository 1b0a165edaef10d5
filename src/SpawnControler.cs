using UnityEngine;

/// <summary>
/// Holds the obstacle prefabs to spawn, reached through Instance.
/// </summary>
public class SpawnControler : MonoBehaviour {

	public Transform[] obstacles;
	public static SpawnControler Instance;
	// Use this for initialization
	
	void Awake()
	{
		Instance = this;
	}
}
