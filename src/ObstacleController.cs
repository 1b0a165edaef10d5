using UnityEngine;

/// <summary>
/// Spawns a random obstacle from SpawnControler every timeEnemy seconds until the level is won.
/// </summary>
public class ObstacleController : MonoBehaviour
{
    public static ObstacleController _static;
    public float timeEnemy = 3f;
    bool isComplete;

    void Awake()
    {
        _static = this;
    }

    void Start()
    {
        // timeEnemy may have been set by a boss in its Awake.
        Invoke("SpawnObstacle", timeEnemy);
    }

    void SpawnObstacle()
    {
        if (isComplete) return;
        Transform[] obstacles = SpawnControler.Instance.obstacles;
        Instantiate(obstacles[Random.Range(0, obstacles.Length)], transform.position, Quaternion.identity);
        Invoke("SpawnObstacle", timeEnemy);
    }

    /// <summary>
    /// The level is won: spawning stops and the game goes back to the map, which moves on a level.
    /// </summary>
    public void CompleteGame()
    {
        isComplete = true;
        CancelInvoke();
        ChangeScenesEvent.eventchange = EventChange.NextMap;
        LoadingSceneEffect.load.LoadNextScreen("MainMenu");
    }
}
