using UnityEngine;

/// <summary>
/// The world's scroll velocity and the game-speed factor, which rises with play time up to a cap.
/// </summary>
public class SpeedController : MonoBehaviour
{
    public static SpeedController controller;
    public static Vector3 scrollingSpeed;
    public Vector3 speed = new Vector3(-5f, 0, 0);
    public float growPerSecond = 0.01f;
    public float maxGrowSpeed = 2f;

    void Awake()
    {
        controller = this;
        scrollingSpeed = speed;
    }

    public float GetGrowSpeed()
    {
        return Mathf.Min(1f + Time.timeSinceLevelLoad * growPerSecond, maxGrowSpeed);
    }
}
