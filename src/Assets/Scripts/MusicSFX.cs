/*
 * Drives one of four audio toggle buttons, chosen by musicSfx: 1 turns music on, 2 turns it off, 3
 * turns sound effects on and 4 turns them off, with the choice stored as 1 or 0 under the "music"
 * and "SFX" player prefs. OnEnable paints the button matching the stored setting red and
 * unclickable, and its partner gray and clickable. OnMouseUp saves the new setting, starts or
 * stops the audio, and hands the clickable state to the sibling button.
 */
using UnityEngine;

public class MusicSFX : MonoBehaviour {

	/// <summary>
	/// Captured in OnEnable, so the shrink applied by OnMouseDown is undone exactly by OnMouseUp.
	/// </summary>
	private Vector3 originalSize; 
	public int musicSfx;
	Color redText = new Color (1f, 98f / 255f, 59f / 255f, 1f);

	// Use this for initialization
	void OnEnable () 
	{
		originalSize = transform.localScale;
		// PlayerPrefs.GetInt returns 0 for a missing key, so before any choice is saved the off
		// buttons (2 and 4) show as selected; a stored value other than 0 or 1 leaves the button
		// untouched.
		if (PlayerPrefs.GetInt ("music") == 0) {
			if (musicSfx == 1) {
				GetComponent<EasyFontTextMesh> ().FontColorTop = Color.gray;
				GetComponent<BoxCollider2D> ().enabled = true;
			} else if (musicSfx == 2) {
				GetComponent<EasyFontTextMesh> ().FontColorTop = redText;
				GetComponent<BoxCollider2D> ().enabled = false;
			}
		} else if (PlayerPrefs.GetInt ("music") == 1) {
			if (musicSfx == 1) {
				GetComponent<EasyFontTextMesh> ().FontColorTop = redText;
				GetComponent<BoxCollider2D> ().enabled = false;
			} else if (musicSfx == 2) {
				GetComponent<EasyFontTextMesh> ().FontColorTop = Color.gray;
				GetComponent<BoxCollider2D> ().enabled = true;
			}
		}

		// Sound effects use the same scheme on the "SFX" key, so each of buttons 1 to 4 is handled
		// by exactly one of the two blocks.
		if (PlayerPrefs.GetInt ("SFX") == 0) {
			if (musicSfx == 3) {
				GetComponent<EasyFontTextMesh> ().FontColorTop = Color.gray;
				GetComponent<BoxCollider2D> ().enabled = true;
			} else if (musicSfx == 4) {
				GetComponent<EasyFontTextMesh> ().FontColorTop = redText;
				GetComponent<BoxCollider2D> ().enabled = false;
			}
		} else if (PlayerPrefs.GetInt ("SFX") == 1) {
			if (musicSfx == 3) {
				GetComponent<EasyFontTextMesh> ().FontColorTop = redText;
				GetComponent<BoxCollider2D> ().enabled = false;
			} else if (musicSfx == 4) {
				GetComponent<EasyFontTextMesh> ().FontColorTop = Color.gray;
				GetComponent<BoxCollider2D> ().enabled = true;
			}
		}
	}

	void OnMouseDown ()
	{
		transform.localScale *= 0.9f;
	}

	void OnMouseUp ()
	{
		transform.localScale = originalSize;
		GetComponent<AudioFromAnim> ().PlayAudioSFX (0, 1f);
		// The pressed button becomes the selected one, red with its collider off, so it can't be
		// pressed again until its partner is chosen.
		GetComponent<EasyFontTextMesh> ().FontColorTop = redText;
		GetComponent<BoxCollider2D> ().enabled = false;
		if (musicSfx == 1) {
			PlayerPrefs.SetInt ("music", 1);
			// A fresh enumerator is stored in musicLoop before being started, giving GameLogic a
			// handle to the running loop.
			GameLogic.Instance.musicLoop = GameLogic.Instance.MusicLoop ();
			GameLogic.Instance.StartCoroutine (GameLogic.Instance.musicLoop);
			// Re-enables the sibling at index 1 as the now-unselected partner; the off branches
			// use index 0 instead, so the on button is expected to come first under the parent.
			transform.parent.GetChild (1).GetComponent<BoxCollider2D> ().enabled = true;
			transform.parent.GetChild (1).GetComponent<EasyFontTextMesh> ().FontColorTop = Color.gray;
		} else if (musicSfx == 2) {
			PlayerPrefs.SetInt ("music", 0);
			// StopAllCoroutines halts every coroutine running on GameLogic, not only the music
			// loop, and the main camera's child audio source is stopped directly as well.
			GameLogic.Instance.StopAllCoroutines ();
			Camera.main.transform.GetChild (0).GetComponent<AudioSource> ().Stop ();
			transform.parent.GetChild (0).GetComponent<BoxCollider2D> ().enabled = true;
			transform.parent.GetChild (0).GetComponent<EasyFontTextMesh> ().FontColorTop = Color.gray;
		} else if (musicSfx == 3) {
			PlayerPrefs.SetInt ("SFX", 1);
			Camera.main.GetComponents<AudioSource> () [0].Play();
			// The 0.5 volume is replaced just below: source 0 ends at 0.7 when ActualClimate is 3
			// and at 0.3 otherwise.
			Camera.main.GetComponents<AudioSource> () [0].volume = 0.5f;
			Camera.main.GetComponents<AudioSource> () [1].Play ();
			if (EncryptedPlayerPrefs.GetInt ("ActualClimate") == 3) {
				Camera.main.GetComponents<AudioSource> () [0].volume = 0.7f;
			} else{
				Camera.main.GetComponents<AudioSource> () [0].volume = 0.3f;
			}
			transform.parent.GetChild (1).GetComponent<BoxCollider2D> ().enabled = true;
			transform.parent.GetChild (1).GetComponent<EasyFontTextMesh> ().FontColorTop = Color.gray;
		} else if (musicSfx == 4) {
			PlayerPrefs.SetInt ("SFX", 0);
			Camera.main.GetComponents<AudioSource> () [0].Stop();
			Camera.main.GetComponents<AudioSource> () [1].Stop ();
			transform.parent.GetChild (0).GetComponent<BoxCollider2D> ().enabled = true;
			transform.parent.GetChild (0).GetComponent<EasyFontTextMesh> ().FontColorTop = Color.gray;
		}
	}
}
