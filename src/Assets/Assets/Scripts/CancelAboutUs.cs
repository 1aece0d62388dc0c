/*
 * Closes the About Us banner, either from its own button or from Escape while the banner's Grow
 * flag is set. It disables the colliders under the banner, clears the fade and Grow flags, and
 * waits 0.3 seconds before re-enabling the settings banner's colliders. The music and SFX toggles
 * then have their colliders set again from the saved PlayerPrefs values, and finally the banner's
 * grandparent object is deactivated.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CancelAboutUs : MonoBehaviour
{
    private Vector3 originalSize;
    public GameObject settingsBanner, musicTexts, sfxTexts;
    public Animator fadeAboutUs;

    // Use this for initialization
    void Start()
    {
        originalSize = transform.localScale;
    }

    void Update()
    {
        // Grow on the parent Animator is cleared by DeactivateAboutUs, so Escape only acts while
        // that flag is still set.
        if (transform.parent.GetComponent<Animator>().GetBool("Grow") && Input.GetKeyUp(KeyCode.Escape))
        {
            StartCoroutine(DeactivateAboutUs());
        }
    }

    IEnumerator DeactivateAboutUs()
    {
        Collider2D[] DisableBoxColliders = transform.parent.GetComponentsInChildren<Collider2D>();
        foreach (Collider2D c in DisableBoxColliders)
        {
            c.enabled = false;
        }

        fadeAboutUs.SetBool("Fade", false);
        GetComponent<AudioFromAnim>().PlayAudioSFX(0, 1f);
        transform.parent.GetComponent<Animator>().SetBool("Grow", false);

        yield return new WaitForSeconds(.3f);

        // Re-enabling all settings colliders turns on both children of each toggle, so the checks
        // below switch one child of each pair back off. With music == 1, child 0 is disabled and
        // child 1 enabled, and with 0 the reverse; any other value leaves both enabled.
        Collider2D[] EnableBoxColliders = settingsBanner.transform.GetComponentsInChildren<Collider2D>();
        foreach (Collider2D c in EnableBoxColliders)
        {
            c.enabled = true;
        }

        if (PlayerPrefs.GetInt("music") == 1)
        {
            musicTexts.transform.GetChild(0).GetComponent<BoxCollider2D>().enabled = false;
            musicTexts.transform.GetChild(1).GetComponent<BoxCollider2D>().enabled = true;
        }
        else if (PlayerPrefs.GetInt("music") == 0)
        {
            musicTexts.transform.GetChild(0).GetComponent<BoxCollider2D>().enabled = true;
            musicTexts.transform.GetChild(1).GetComponent<BoxCollider2D>().enabled = false;
        }

        if (PlayerPrefs.GetInt("SFX") == 1)
        {
            sfxTexts.transform.GetChild(0).GetComponent<BoxCollider2D>().enabled = false;
            sfxTexts.transform.GetChild(1).GetComponent<BoxCollider2D>().enabled = true;
        }
        else if (PlayerPrefs.GetInt("SFX") == 0)
        {
            sfxTexts.transform.GetChild(0).GetComponent<BoxCollider2D>().enabled = true;
            sfxTexts.transform.GetChild(1).GetComponent<BoxCollider2D>().enabled = false;
        }

        transform.parent.parent.gameObject.SetActive(false);
    }

    void OnMouseDown()
    {
        transform.localScale = transform.localScale * 0.8f;
    }

    void OnMouseUp()
    {
        transform.localScale = originalSize;
        StartCoroutine(DeactivateAboutUs());
    }
}
