/*
 * Plays a random clip from musicClips and waits until it stops, then starts itself again, so each
 * track is followed by a new random pick, repeats included.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MusicManager : MonoBehaviour
{
    public AudioClip[] musicClips;
    public AudioSource musicSource;

    void Start()
    {
        StartCoroutine(PlayMusic());
    }

    IEnumerator PlayMusic()
    {
        int randomIndex = Random.Range(0, musicClips.Length);
        musicSource.clip = musicClips[randomIndex];
        musicSource.Play();
        musicSource.loop = false;
        yield return new WaitUntil(() => !musicSource.isPlaying);
        StartCoroutine(PlayMusic());
    }
}
