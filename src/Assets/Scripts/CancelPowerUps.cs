/*
 * Closes the power-ups banner on tap. Every collider under the banner is disabled, and the banner
 * fades and shrinks with a sound. After 0.3 seconds the main menu's colliders return and the
 * banner's grandparent is hidden.
 */
using UnityEngine;
using System.Collections;

public class CancelPowerUps : MonoBehaviour {

    Vector3 originalSize;
    public GameObject mainMenu;
    public Animator fadePowerUps;

    private void Start()
    {
        originalSize = transform.localScale;
    }


    /// <summary>
    /// Being public, this method lets other scripts start the same close.
    /// </summary>
    public IEnumerator DeactivateBanner()
    {
        foreach (Collider2D collider in transform.parent.GetComponentsInChildren<Collider2D>())
        {
            collider.enabled = false;
        }

       
        fadePowerUps.SetBool("Fade", false);
        GetComponent<AudioFromAnim>().PlayAudioSFX(0, 1f);
        transform.parent.GetComponent<Animator>().SetBool("Grow", false);
        yield return new WaitForSeconds(0.3f);
        foreach (Collider2D collider in mainMenu.GetComponentsInChildren<Collider2D>())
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
