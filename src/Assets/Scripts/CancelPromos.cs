/*
 * Closes the promos banner on tap, or on Escape while the parent's Execute flag is set.
 * DeactivateBanner disables the banner's colliders, shows storePlusSprite again, and fades and
 * shrinks the banner with a sound from PlayAudioSFX2. After 0.3 seconds it re-enables the main
 * menu's colliders and hides the banner's grandparent.
 */
using UnityEngine;
using System.Collections;

public class CancelPromos : MonoBehaviour {

    Vector3 originalSize;
    public GameObject mainMenu;
    public SpriteRenderer storePlusSprite;
    public Animator fadePromos;

    private void Start()
    {
        originalSize = transform.localScale;
    }

    private void Update()
    {
        if (transform.parent.GetComponent<Execute>().execute)
        {
            if (Input.GetKeyUp(KeyCode.Escape))
            {
                StartCoroutine(DeactivateBanner());
            }
        }

    }

    public IEnumerator DeactivateBanner()
    {
        // The colliders go off before the wait, so the banner cannot be tapped while it closes.
        foreach (Collider2D collider in transform.parent.GetComponentsInChildren<Collider2D>())
        {
            collider.enabled = false;
        }

        storePlusSprite.enabled = true;

        fadePromos.SetBool("Fade", false);
        GetComponent<AudioFromAnim>().PlayAudioSFX2(0, 1f);
        transform.parent.GetComponent<Animator>().SetBool("Grow", false);
        yield return new WaitForSeconds(0.3f);
        foreach (Collider2D collider in mainMenu.transform.GetComponentsInChildren<Collider2D>())
        {
            collider.enabled = true;
        }

        transform.parent.parent.gameObject.SetActive(false);
    }


    void OnMouseDown()
    {
        transform.localScale *= 0.9f;
    }

    void OnMouseUp()
    {
        transform.localScale = originalSize;

        StartCoroutine(DeactivateBanner());
    }
}
