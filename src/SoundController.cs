using UnityEngine;

/// <summary>
/// Plays the clips of the scene by name through one AudioSource.
/// </summary>
public class SoundController : MonoBehaviour
{
    public static SoundController Instance;
    public AudioClip[] sounds;
    AudioSource audioSource;

    void Awake()
    {
        Instance = this;
        audioSource = GetComponent<AudioSource>();
    }

    public void playSoundFromName(string name)
    {
        for (int i = 0; i < sounds.Length; i++)
        {
            if (sounds[i].name == name)
            {
                audioSource.PlayOneShot(sounds[i]);
                return;
            }
        }
    }
}
