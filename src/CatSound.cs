/*
 * Plays the cat sound when any script sets the shared playAudio flag, unless it is already
 * playing, then clears the flag.
 */
using UnityEngine;

public class CatSound : MonoBehaviour
{
    public AudioSource audioSource;

    public static bool playAudio;
    
    void Update()
    {
        if (playAudio == true)
        {
            if (!audioSource.isPlaying) audioSource.Play();
            playAudio = false;
        }
	}
}
