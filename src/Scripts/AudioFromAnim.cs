using UnityEngine;

public class AudioFromAnim : MonoBehaviour {
    public AudioClip[] sound;
    private static AudioSource[] mainCamera;

    void Awake() {
        mainCamera = Camera.main.GetComponents<AudioSource>();
    }

    public void PlayAudioBackground1(int audioToPlay, float volume) {
        if (sound != null) {
            mainCamera[0].clip = sound[audioToPlay];
            if (PlayerPrefs.GetInt("SFX") == 1) {
                mainCamera[0].volume = volume;
            } else {
                mainCamera[0].volume = 0;
            }
            mainCamera[0].Play();
        }
    }

    public void PlayAudioBackground2(int audioToPlay, float volume) {
        if (sound != null) {
            mainCamera[1].clip = sound[audioToPlay];
            if (PlayerPrefs.GetInt("SFX") == 1) {
                mainCamera[1].volume = volume;
            } else {
                mainCamera[1].volume = 0;
            }
            mainCamera[1].Play();
        }
    }

    public void PlayAudioSFX(int audioToPlay, float volume = 1f) {
        if (sound != null && PlayerPrefs.GetInt("SFX") == 1) {
            mainCamera[2].PlayOneShot(sound[audioToPlay], volume);
        }
    }


    public void PlayAudioSFX2(int audioToPlay, float volume) {
        if (sound != null) {
            mainCamera[3].clip = sound[audioToPlay];

			if (PlayerPrefs.GetInt("SFX") == 1) {
                mainCamera[3].volume = volume;
            } else {
                mainCamera[3].volume = 0;
            }
            mainCamera[3].Play();
        }
    }

    public void PlayAudioSFX3(int audioToPlay, float volume, float pitch) {
        if (sound != null) {
            mainCamera[4].clip = sound[audioToPlay];

			if (PlayerPrefs.GetInt("SFX") == 1) {
                mainCamera[4].volume = volume;
				mainCamera[4].pitch = pitch;
            } else {
                mainCamera[4].volume = 0;
            }
            mainCamera[4].Play();
        }
    }

	public void PlayAnimationAudio(string audioToPlay) {
		int audioLocationInt = (int)char.GetNumericValue (audioToPlay [0]);
		float audioVolumeFloat = ((float)char.GetNumericValue (audioToPlay [1])) / 10;

		if (sound != null && PlayerPrefs.GetInt("SFX") == 1) {
			mainCamera[2].PlayOneShot(sound[audioLocationInt], audioVolumeFloat);
		}
	}

    public void PlayAudioLoop(int audioToPlay, float volume) {
        if (sound != null) {
            mainCamera[5].clip = sound[audioToPlay];
            if (PlayerPrefs.GetInt("SFX") == 1) {
                mainCamera[5].volume = volume;
            } else {
                mainCamera[5].volume = 0;
            }
            if (!mainCamera[5].isPlaying) {
                mainCamera[5].Play();
            }
        }
    }

    public void StopAudioLoop() {
        if (sound != null) {
            mainCamera[5].Stop();
        }
    }
}
