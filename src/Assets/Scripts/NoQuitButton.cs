/*
 * Makes this object a press button that, on release, swaps the quit prompt back to the pause
 * prompt. Its buttons' colliders are briefly disabled so none can be tapped mid-animation.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.Advertisements;

public class NoQuitButton : MonoBehaviour
{
    Vector3 originalSize;
    public GameObject resumeButton, releaseButton, yesQuitButton;
    public Animator pauseText, quitText;

    // Use this for initialization
    void Start ()
    {
        // Stored once so OnMouseUp can restore the exact resting scale rather than undoing the 0.8
        // shrink by division.
        originalSize = transform.localScale;
    }
	
	/// <summary>
	/// Realtime waits keep this working while Time.timeScale is 0; the 0.3 second delay lets resume
	/// and release grow before they accept taps.
	/// </summary>
	IEnumerator DeactivateQuit()
    {
        pauseText.SetBool("Fade", true);
        quitText.SetBool("Fade", false);
        GetComponent<BoxCollider2D>().enabled = false;
        GetComponent<Animator>().SetBool("Grow", false);
        yesQuitButton.GetComponent<BoxCollider2D>().enabled = false;
        yesQuitButton.GetComponent<Animator>().SetBool("Grow", false);
        resumeButton.GetComponent<Animator>().SetBool("Grow", true);
        releaseButton.GetComponent<Animator>().SetBool("Grow", true);
        yield return new WaitForSecondsRealtime(0.3f);
        resumeButton.GetComponent<BoxCollider2D>().enabled = true;
        releaseButton.GetComponent<BoxCollider2D>().enabled = true;
    }

    void OnMouseDown()
    {
        // The Animator is switched off while held so it cannot overwrite the manual 80% scale.
        GetComponent<Animator>().enabled = false;
        transform.localScale = transform.localScale * .8f;
    }

    void OnMouseUp()
    {
        transform.localScale = originalSize;
        GetComponent<Animator>().enabled = true;
        GetComponent<AudioFromAnim>().PlayAudioSFX(0, 1f);
        StartCoroutine(DeactivateQuit());
    }
}
