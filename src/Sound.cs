using UnityEngine;

/// <summary>
/// A sound effect on an AudioSource of its own, gone once it has played.
/// </summary>
public class Sound : MonoBehaviour
{
    private AudioSource _audio;

    void Awake()
    {
        useGUILayout = false;
    }

    void Update()
    {
        if (!_audio.isPlaying) {
            Destroy(gameObject);
        }
    }

    public static void Play(AudioClip clip)
    {
        Play(clip, 0f);
    }

    /// <summary>
    /// The clip sounds after delay seconds.
    /// </summary>
    public static void Play(AudioClip clip, float delay)
    {
        GameObject go = new GameObject("Sound");
        AudioSource source = go.AddComponent<AudioSource>();
        source.clip = clip;
        source.PlayDelayed(delay);
        go.AddComponent<Sound>()._audio = source;
    }

    public static void Play(AudioClip[] clips)
    {
        Play(clips[Random.Range(0, clips.Length)]);
    }
}
