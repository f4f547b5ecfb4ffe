/*
 * Plays a random clip from _clips on the object's audio component. Requests are ignored while a
 * sound is playing or when no clips are set.
 */
using UnityEngine;

public class RandomSingleFX : MonoBehaviour {

    public AudioClip[] _clips;
    
    public void PlayFX()
    {
        if (!audio.isPlaying && _clips.Length > 0)
        {            
            audio.clip = _clips[UnityEngine.Random.Range(0, _clips.Length)];
            audio.Play();
        }
    }

    /// <summary>
    /// Differs from the plain overload only in passing delay on to Play.
    /// </summary>
    public void PlayFX(ulong delay) 
    {
        if (!audio.isPlaying && _clips.Length > 0)
        {
            audio.clip = _clips[UnityEngine.Random.Range(0, _clips.Length)];
            audio.Play(delay);
        }
    }

    public void StopFX()
    {
        audio.Stop();
    }

    

}
