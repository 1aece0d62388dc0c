/*
 * Closes the settings banner from its button or from Escape. It disables the banner's colliders,
 * clears the fade and Grow flags, and after 0.3 seconds re-enables the main menu's colliders and
 * deactivates the banner's grandparent object. The press shrink here is 0.9 rather than 0.8.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CancelSettings : MonoBehaviour
{
    private Vector3 originalSize;
    public GameObject mainMenu, tipSecretsBanner, aboutusBanner;
    public Animator fadeSettings;

    // Use this for initialization
    void Start()
    {
        originalSize = transform.localScale;
    }

    void Update()
    {
        // Escape closes settings only when the parent's Execute flag and Grow are both set and
        // neither the tips banner nor the About Us banner has its Execute flag set. Escape is
        // therefore not acted on here while either of those banners has its flag set.
        if (transform.parent.GetComponent<Execute>().execute && transform.parent.GetComponent<Animator>().GetBool("Grow")
           && !tipSecretsBanner.GetComponent<Execute>().execute && Input.GetKeyUp(KeyCode.Escape)
           && !aboutusBanner.GetComponent<Execute>().execute)
        {
            StartCoroutine(DeactivateSettings());
        }
    }

    IEnumerator DeactivateSettings()
    {
        Collider2D[] DisableBoxColliders = transform.parent.GetComponentsInChildren<Collider2D>();
        foreach (Collider2D c in DisableBoxColliders)
        {
            c.enabled = false;
        }

        fadeSettings.SetBool("Fade", false);
        GetComponent<AudioFromAnim>().PlayAudioSFX(0, 1f);
        transform.parent.GetComponent<Animator>().SetBool("Grow", false);

        yield return new WaitForSeconds(.3f);

        Collider2D[] EnableBoxColliders = mainMenu.GetComponentsInChildren<Collider2D>();
        foreach (Collider2D c in EnableBoxColliders)
        {
            c.enabled = true;
        }

        transform.parent.parent.gameObject.SetActive(false);
    }

    void OnMouseDown()
    {
        transform.localScale = transform.localScale * 0.9f;
    }

    void OnMouseUp()
    {
        transform.localScale = originalSize;
        StartCoroutine(DeactivateSettings());
    }
}
