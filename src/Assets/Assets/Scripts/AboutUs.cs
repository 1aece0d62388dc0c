/*
 * Opens the About Us banner when this button is released. While pressed the button shrinks to 80%,
 * and on release it returns to the scale saved in Start. A coroutine then disables the colliders
 * of the menu the button sits in and starts the banner's fade and Grow animations. After 0.3
 * seconds it re-enables the banner's own colliders.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AboutUs : MonoBehaviour
{
    /// <summary>
    /// Every release restores this saved scale, so the 0.8 shrink from OnMouseDown does not build
    /// up over repeated clicks.
    /// </summary>
    private Vector3 originalSize;
    public GameObject aboutUsBanner;
    public Animator fadeAboutUs;

    // Use this for initialization
    void Start()
    {
        originalSize = transform.localScale;
    }

    IEnumerator ActivateAboutus()
    {
        // Every collider under the parent is disabled, this button's included, so the menu takes
        // no clicks while the banner animates in.
        Collider2D[] DisableBoxColliders = transform.parent.GetComponentsInChildren<Collider2D>();
        foreach (Collider2D c in DisableBoxColliders)
        {
            c.enabled = false;
        }

        aboutUsBanner.transform.parent.gameObject.SetActive(true);
        fadeAboutUs.SetBool("Fade", true);
        GetComponent<AudioFromAnim>().PlayAudioSFX(0, 1f);
        aboutUsBanner.GetComponent<Animator>().SetBool("Grow", true);

        yield return new WaitForSeconds(.3f);

        Collider2D[] EnableBoxColliders = aboutUsBanner.GetComponentsInChildren<Collider2D>();
        foreach (Collider2D c in EnableBoxColliders)
        {
            c.enabled = true;
        }
    }

    void OnMouseDown()
    {
        transform.localScale = transform.localScale * 0.8f;
    }

    void OnMouseUp()
    {
        transform.localScale = originalSize;
        StartCoroutine(ActivateAboutus());
    }
}
