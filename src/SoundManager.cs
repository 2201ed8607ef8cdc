using UnityEngine;

public class SoundManager : MonoBehaviour
{
    public static SoundManager instance;
    /// <summary>
    /// The music: off in the scene until the race starts.
    /// </summary>
    public AudioSource bgAudioSource;
    public AudioSource effectsAudioSource;
    public AudioClip victory;
    public AudioClip lose;
    public AudioClip wood;
    public AudioClip stone;
    public AudioClip cart;
    public AudioClip drum;

    void Start()
    {
        if (!instance)
        {
            instance = this;
        }
    }

    public void PlayClip(AudioClip clip)
    {
        effectsAudioSource.PlayOneShot(clip);
    }
}
