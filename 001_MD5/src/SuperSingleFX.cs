/*
 * Plays its clip with the music muted. PlayFX sets Music volume to 0 and flags a restore, and
 * Update puts Constants.MusicVolume back once playback ends. The delayed overload does not mute
 * the music.
 */
using UnityEngine;

public class SuperSingleFX : MonoBehaviour {

    bool _restoreMusic = false;

    public void PlayFX()
    {
        if (!audio.isPlaying)
        {
            GameLogic.SoundManager.Music.volume = 0;
            _restoreMusic = true;
            audio.Play();
        }
    }

    public void PlayFX(ulong delay)
    {
        if (!audio.isPlaying)
        {
            audio.Play(delay);
        }
    }

    public void StopFX()
    {
        audio.Stop();
    }

    void Update()
    {
        // The flag makes Update restore the volume only after a muting PlayFX, not after the
        // delayed overload.
        if ( _restoreMusic && !audio.isPlaying) {
            _restoreMusic = false;
            GameLogic.SoundManager.Music.volume = Constants.MusicVolume;
        }
    }

}
