using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// One music track of the scene, on its AudioSource; track names which it is.
/// </summary>
public class Music : MonoBehaviour
{
    private static List<Music> listTracks = new List<Music>();

    public MusicList track;

    private AudioSource _audio;

    void Awake()
    {
        useGUILayout = false;
        _audio = GetComponent<AudioSource>();
        listTracks.RemoveAll(item => item == null);
        listTracks.Add(this);
    }

    /// <summary>
    /// Stops the track that plays and plays the one named.
    /// </summary>
    public static void PlayReplace(MusicList track)
    {
        foreach (Music item in listTracks) {
            if (item != null) {
                if (item.track == track) {
                    item._audio.Play();
                } else {
                    item._audio.Stop();
                }
            }
        }
    }
}
