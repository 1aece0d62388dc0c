/*
 * Plays clips from this object's sound array through AudioSources on the main camera, with each
 * method bound to a fixed source index: 0 and 1 for background, 2 for one-shot effects, 3 and 4
 * for further effects, and 5 for a loop. Every method reads the PlayerPrefs key SFX. The methods
 * that assign a clip still play it at volume 0 when SFX is not 1, while the one-shot methods skip
 * playing.
 */
using UnityEngine;

public class AudioFromAnim : MonoBehaviour {
    public AudioClip[] sound;
    /// <summary>
    /// Static, so every instance shares the sources found by the most recent Awake. The camera
    /// needs at least six AudioSources for every method here to find its index.
    /// </summary>
    private static AudioSource[] cameraSources;

    void Awake() {
        cameraSources = Camera.main.GetComponents<AudioSource>();
    }

    public void PlayAudioBackground1(int audioToPlay, float volume) {
        if (sound != null) {
            cameraSources[0].clip = sound[audioToPlay];
            if (PlayerPrefs.GetInt("SFX") == 1) {
                cameraSources[0].volume = volume;
            } else {
                cameraSources[0].volume = 0;
            }
            cameraSources[0].Play();
        }
    }

    public void PlayAudioBackground2(int audioToPlay, float volume) {
        if (sound != null) {
            cameraSources[1].clip = sound[audioToPlay];
            if (PlayerPrefs.GetInt("SFX") == 1) {
                cameraSources[1].volume = volume;
            } else {
                cameraSources[1].volume = 0;
            }
            cameraSources[1].Play();
        }
    }

    public void PlayAudioSFX(int audioToPlay, float volume = 1f) {
        if (sound != null && PlayerPrefs.GetInt("SFX") == 1) {
            cameraSources[2].PlayOneShot(sound[audioToPlay], volume);
        }
    }


    public void PlayAudioSFX2(int audioToPlay, float volume) {
        if (sound != null) {
            cameraSources[3].clip = sound[audioToPlay];

			if (PlayerPrefs.GetInt("SFX") == 1) {
                cameraSources[3].volume = volume;
            } else {
                cameraSources[3].volume = 0;
            }
            cameraSources[3].Play();
        }
    }

    public void PlayAudioSFX3(int audioToPlay, float volume, float pitch) {
        if (sound != null) {
            cameraSources[4].clip = sound[audioToPlay];

			if (PlayerPrefs.GetInt("SFX") == 1) {
                cameraSources[4].volume = volume;
				// Pitch is only set when SFX is on, so a muted call leaves the source's previous
				// pitch in place.
				cameraSources[4].pitch = pitch;
            } else {
                cameraSources[4].volume = 0;
            }
            cameraSources[4].Play();
        }
    }

	/// <summary>
	/// Reads two digit characters: the first picks the clip and the second gives the volume in
	/// tenths, so "37" plays sound[3] at 0.7.
	/// </summary>
	public void PlayAnimationAudio(string audioToPlay) {
		int audioLocationInt = (int)char.GetNumericValue (audioToPlay [0]);
		float audioVolumeFloat = ((float)char.GetNumericValue (audioToPlay [1])) / 10;

		if (sound != null && PlayerPrefs.GetInt("SFX") == 1) {
			cameraSources[2].PlayOneShot(sound[audioLocationInt], audioVolumeFloat);
		}
	}

    public void PlayAudioLoop(int audioToPlay, float volume) {
        if (sound != null) {
            cameraSources[5].clip = sound[audioToPlay];
            if (PlayerPrefs.GetInt("SFX") == 1) {
                cameraSources[5].volume = volume;
            } else {
                cameraSources[5].volume = 0;
            }
            // Play is skipped while this source is already playing.
            if (!cameraSources[5].isPlaying) {
                cameraSources[5].Play();
            }
        }
    }

    public void StopAudioLoop() {
        if (sound != null) {
            cameraSources[5].Stop();
        }
    }
}
