/*
 * Lets several callers share one AudioSource. Each PlayFX adds to a count and starts playback only
 * from zero, and StopFX subtracts, with extra calls clamped at zero. When the count is zero,
 * Update fades the volume and then stops. ForceStop stops at once.
 */
using UnityEngine;

public class MultipleLoopFX : MonoBehaviour {

    //PRIVATE
    private int Count { get; set; }
    private AudioSource  Audio { get; set; }
	
	// Use this for initialization
	void Start () {
        Count = 0;
        Audio = GetComponent<AudioSource>();
	}
    
    //PUBLIC
    public void PlayFX()
    {
        if ( Count == 0 )
        {
            Audio.Play();
        }
        // Restores full volume if a fade was under way when a new caller arrived.
        if( Audio.volume < 1 )
        {
            Audio.volume = 1;
        }
        Count++;
    }

    public void StopFX()
    {
        Count--;
        if( Count < 0 )
        {
            Count = 0;  
        }
    }

    public void ForceStop()
    { 
        Count = 0;
        Audio.Stop();
    }

    void Update()
    {
        if (Count == 0)
        {
            if (Audio.volume > 0)
            {
                // The fade drops 5 volume per second, so it runs for a fifth of a second from full
                // volume.
                float newVolume = Audio.volume - 5 * Time.deltaTime;
                if ( newVolume > 0)
                {
                    Audio.volume = newVolume;
                }
                else
                {
                    Audio.Stop();
                }
            }
        }
    }
}
