/*
 * Opens the fish collection banner and freezes the aquarium behind it. Pressing stops the scroll,
 * the aquarium fish colliders and the touch particles, and shrinks the button. Releasing restores
 * the size and runs the opening coroutine.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FishInventory : MonoBehaviour
{
    Vector3 originalSize;
    public GameObject fishCollectionBanner, arrowsFishCollection, touchParticles;
    public AquariumScroll aquariumScroll;
    public Animator fadeFishCollection;
    public Transform aquiariumFishesParent;
    void Awake()
    {
        fishCollectionBanner.transform.parent.gameObject.SetActive(false);
    }
    void Start()
    {
        originalSize = transform.localScale;
    }

    IEnumerator ActivateFishCollectorBanner()
    {
        // This button and its sibling at index 1 lose their colliders so neither can be pressed
        // while the banner opens.
        GetComponent<CircleCollider2D>().enabled = false;
        transform.parent.GetChild(1).GetComponent<CircleCollider2D>().enabled = false;

        fishCollectionBanner.transform.parent.gameObject.SetActive(true);
        fadeFishCollection.SetBool("Fade", true);
        GetComponent<AudioFromAnim>().PlayAudioSFX(0, 1.0f);
        fishCollectionBanner.GetComponent<Animator>().SetBool("Grow", true);
        yield return new WaitForSeconds(0.3f);

        // After 0.3 seconds every banner collider, inactive ones included, is enabled. The first
        // arrow's collider is then turned off again.
        foreach (var col in fishCollectionBanner.transform.GetComponentsInChildren<Collider2D>(true))
        {
            col.enabled = true;
        }

        arrowsFishCollection.transform.GetChild(0).GetComponent<BoxCollider2D>().enabled = false;
    }
    private void OnMouseDown()
    {
        aquariumScroll.enabled = false;
        for (int i = 0; i < aquiariumFishesParent.childCount; i++)
        {
            aquiariumFishesParent.GetChild(i).GetComponent<CircleCollider2D>().enabled = false;
        }
        touchParticles.SetActive(false);
        transform.localScale *= 0.8f;
    }
    private void OnMouseUp()
    {
        transform.localScale = originalSize;

        StartCoroutine(ActivateFishCollectorBanner());
    }
}
