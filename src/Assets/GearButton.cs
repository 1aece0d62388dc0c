/*
 * Opens the bait and power-up banner when this button is released, after shrinking it to 80% while
 * held. Awake hides the banner's parent. The coroutine shows it, disables the menu's colliders,
 * fades, grows the banner and sets its text. After 0.3 seconds it enables the store button, the
 * banner's child 0 collider and every bait collider.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GearButton : MonoBehaviour
{
    private Vector3 originalSize;

    public GameObject baitsPowerupsBanner;
    public GameObject baitComponents;
    public GameObject powerupsComponents;
    public BoxCollider2D storeButton;
    public Animator fadeBaitsBanner;

    void Awake()
    {
        baitsPowerupsBanner.transform.parent.gameObject.SetActive(false);
    }

    void Start()
    {
        originalSize = transform.localScale;
    }

    IEnumerator ActivateBanner()
    {
        foreach (var collider in transform.parent.GetComponentsInChildren<Collider2D>())
        {
            collider.enabled = false;
        }
        baitsPowerupsBanner.transform.parent.gameObject.SetActive(true);
        fadeBaitsBanner.SetBool("Fade", true);
        GetComponent<AudioFromAnim>().PlayAudioSFX(0, 1f);
        baitsPowerupsBanner.GetComponent<Animator>().SetBool("Grow", true);
        baitsPowerupsBanner.transform.GetChild(4).GetComponent<EasyFontTextMesh>().Text = LocalizationText.GetText("GetMoreBait");
        // The banner's buttons stay inert until the grow animation has run for 0.3 seconds.
        yield return new WaitForSeconds(0.3f);
        storeButton.enabled = true;
        baitsPowerupsBanner.transform.GetChild(0).GetComponent<CircleCollider2D>().enabled = true;
        foreach (var collider in baitComponents.GetComponentsInChildren<Collider2D>())
        {
            collider.enabled = true;
        }
    }

    private void OnMouseDown()
    {
        transform.localScale *= 0.8f;
    }

    private void OnMouseUp()
    {
        transform.localScale = originalSize;
        StartCoroutine(ActivateBanner());
    }
}
