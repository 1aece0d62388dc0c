/*
 * Closes the next-update banner on tap. It fades and shrinks with a sound, and after 0.3 seconds
 * it restores the main menu's colliders and hides the banner's grandparent.
 */
using UnityEngine;
using System.Collections;

public class CancelNextUpdate : MonoBehaviour {

    Vector3 originalSize;
    public GameObject mainMenu;
    public BoxCollider2D facebookButton;
    public SpriteRenderer plusStore;
    public Animator fadeNextUpdate;

    private void Start()
    {
        originalSize = transform.localScale;
    }



    public IEnumerator DeactivateBanner()
    {
        // As the banner starts closing, facebookButton's collider is turned off, this button's
        // collider is turned off against repeat taps, and the store's plus sprite is shown again.
        facebookButton.enabled = false;
        GetComponent<CircleCollider2D>().enabled = false;
        plusStore.enabled = true;

        fadeNextUpdate.SetBool("Fade", false);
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
