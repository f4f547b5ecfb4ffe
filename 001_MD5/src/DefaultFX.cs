/*
 * Plays one clip at a time from _fxs on this object's AudioSource, fetched on first use. Clips are
 * picked at random, but a pick that repeats the previous clip moves to the next index.
 * PlayDelayedFX defers a play by a real-time delay that Update checks each frame. A new delay
 * replaces any pending one.
 */
using UnityEngine;

public class DefaultFX : MonoBehaviour {

    public AudioClip[] _fxs;
    AudioSource _audioSource;
    int _lastPlayed;
    float? _delay = null;
    float _time = 0;

	void Start () {
	}

    public void PlayFX(float volume)
    {
        if (_audioSource == null) { _audioSource = GetComponent<AudioSource>(); }
        _audioSource.volume = volume;
        PlayFX();
    }

    public bool IsPlaying
    {
        get
        {
            if (_audioSource == null) { _audioSource = GetComponent<AudioSource>(); }
            return _audioSource.isPlaying;
        }
    }

    public void PlayDelayedFX(float delay)
    {
        _delay = delay;
        _time = Time.realtimeSinceStartup;
    }

	void Update () {
        if (_delay != null && Time.realtimeSinceStartup - _time > _delay)
        {
            _delay = null;
            PlayFX();
        }
    }

    public void PlayFX()
    {
        int newClip = UnityEngine.Random.Range(0, _fxs.Length);
        // With three clips and last index 2, a repeated pick of 2 wraps to 0. Because _lastPlayed
        // starts at 0, the first call with several clips never plays index 0.
        if (_fxs.Length != 1 && newClip == _lastPlayed)
        {
            newClip = (newClip + 1) % _fxs.Length;
        }

        if (_audioSource == null) { _audioSource = GetComponent<AudioSource>(); }

        if (_audioSource.isPlaying) { 
            _audioSource.Stop(); 
        }
        _audioSource.clip = _fxs[newClip];
        _audioSource.Play();
        _lastPlayed = newClip;
    }

    public void StopFX()
    {
        if (_audioSource != null)
        {
            _audioSource.Stop();
        }
    }
}
