/*
 * Closes the weather panel on Escape, while the parent's Execute flag is set, or on click release.
 * DeactivateBanner disables the panel's colliders, fades it out, plays a sound and clears Grow.
 * After 0.3 s it goes one of three ways: it hands over to climateLogic, shows the next-update
 * banner once, or returns to the main menu. Every branch ends by hiding the grandparent.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CancelWeather : MonoBehaviour {

    private Vector3 originalSize;
    /// <summary>
    /// When set, the next close calls climateLogic.ChangeComponents instead of restoring the menu;
    /// the close clears the flag, so it applies once.
    /// </summary>
    public bool changeClimate;
    public GameObject mainMenu;
    public GameObject nextUpdateBanner;

    public SpriteRenderer plusStore;
    public ClimateLogic climateLogic;
    public Animator fadeWeather, fadeNextUpdate;
    // Use this for initialization
    void Start () 
	{
		originalSize = transform.localScale;
	}

	void Update () 
	{
		if (transform.parent.GetComponent<Execute> ().execute)
		{
			if (Input.GetKeyUp(KeyCode.Escape))
			{
				StartCoroutine(DeactivateBanner());
			}
		}
	}

	public IEnumerator DeactivateBanner()
	{
        Collider2D[] colls = transform.parent.GetComponentsInChildren<Collider2D>();
        for (int i = 0; i < colls.Length; i++)
        {
            colls[i].enabled = false;
        }
        fadeWeather.SetBool("Fade", false);
		GetComponent<AudioFromAnim> ().PlayAudioSFX2 (0,1f);
		transform.parent.GetComponent<Animator> ().SetBool ("Grow", false);
		yield return new WaitForSeconds (0.3f);
        // Example: with changeClimate false and the saved NextUpdate not yet 1, the first close
        // shows the next-update banner and stores 1, so every later close takes the plain
        // return-to-menu branch.
        if (changeClimate)
        {
            changeClimate = false;
            climateLogic.activateBanner = true;
            climateLogic.ChangeComponents();
        }
        else if (EncryptedPlayerPrefs.GetInt("NextUpdate") != 1)
        {
            // This branch opens the next-update banner with its fade and Grow set and hides
            // plusStore, and it does not re-enable the mainMenu colliders.
            EncryptedPlayerPrefs.SetInt("NextUpdate", 1);
            transform.parent.GetChild(1).gameObject.SetActive(true);
            transform.parent.GetChild(8).gameObject.SetActive(true);
            nextUpdateBanner.transform.parent.gameObject.SetActive(true);
            fadeNextUpdate.SetBool("Fade", true);
            plusStore.enabled = false;
            nextUpdateBanner.GetComponent<Animator>().SetBool("Grow", true);
        }
        else
        {
            // This branch re-activates the parent's children 1 and 8 and re-enables every collider
            // under mainMenu.
            transform.parent.GetChild(1).gameObject.SetActive(true);
            transform.parent.GetChild(8).gameObject.SetActive(true);
            Collider2D[] collOn = mainMenu.transform.GetComponentsInChildren<Collider2D>();
            for (int i = 0; i < collOn.Length; i++)
            {
                collOn[i].enabled = true;
            }
        }
        transform.parent.parent.gameObject.SetActive (false);
	}

	void OnMouseDown()
	{
		transform.localScale = transform.localScale * 0.8f;
	}

	void OnMouseUp()
	{
		transform.localScale = originalSize;

		StartCoroutine (DeactivateBanner ());
	}
}
