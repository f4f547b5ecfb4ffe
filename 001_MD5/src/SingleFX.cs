/*
 * Plays the object's own audio clip, optionally delayed, unless it is already playing; StopFX
 * halts it.
 */
using UnityEngine;

public class SingleFX : MonoBehaviour {
    
    public void PlayFX()
    {
        if (!audio.isPlaying)
        {
            audio.Play();
        }
    }

    public void PlayFX(ulong  delay)
    {
        if (!audio.isPlaying)
        {
            audio.PlayDelayed(delay);
        }
    }


    public void StopFX()
    {
        audio.Stop();
    }

}
