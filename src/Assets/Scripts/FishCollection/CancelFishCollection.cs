/*
 * Closes the fish collection panel on a click or on Escape. It disables the panel's colliders,
 * fades and shrinks the panel, and waits 0.3 seconds. It then restores the aquarium fish
 * colliders, touch particles, scrolling and two aquarium colliders, and deactivates the panel's
 * grandparent.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class CancelFishCollection : MonoBehaviour {
	Vector3 originalSize;
	public GameObject aquarium;
    public GameObject touchParticles;
    public GameObject fishDescriptionBanner;
    public Animator fadeFishColllection;
    public Transform aquariumFishesParent;
    
	// Use this for initialization
	void Start () {
		originalSize = transform.localScale;
	}

    void Update() {

        // Escape closes the panel only while its Execute flag is set, its "Grow" state is on and
        // the description banner is not executing, so Escape leaves the collection alone while a
        // fish description is open.
        if (transform.parent.GetComponent<Execute>().execute && transform.parent.GetComponent<Animator>().GetBool("Grow") && !fishDescriptionBanner.GetComponent<Execute>().execute && Input.GetKeyUp(KeyCode.Escape))
        {
            StartCoroutine(DeactivateFishCollection());

        }
    }
    IEnumerator DeactivateFishCollection() {
        // Passing true also disables colliders on inactive children, so nothing in the panel takes
        // clicks during the close.
        foreach (Collider2D collid in transform.parent.GetComponentsInChildren<Collider2D>(true)) {
            collid.enabled = false;
        }
        fadeFishColllection.SetBool("Fade", false);
        GetComponent<AudioFromAnim>().PlayAudioSFX(0, 1f);
        transform.parent.GetComponent<Animator>().SetBool("Grow",false);
        // The wait lets the shrink animation play before the aquarium is re-enabled and the panel
        // is deactivated.
        yield return new WaitForSeconds(0.3f);
        for (int index = 0; index < aquariumFishesParent.childCount; index++)
        {
            aquariumFishesParent.GetChild(index).GetComponent<CircleCollider2D>().enabled = true;
        }
        touchParticles.SetActive(true);

        aquarium.transform.GetChild(0).GetComponent<AquariumScroll>().enabled = true;
        aquarium.transform.GetChild(1).GetComponent<CircleCollider2D>().enabled = true;
        aquarium.transform.GetChild(2).GetComponent<CircleCollider2D>().enabled = true;
        transform.parent.parent.gameObject.SetActive(false);

    }
	void OnMouseDown(){
		transform.localScale *= 0.8f;
	}

	void OnMouseUp(){
		transform.localScale = originalSize;
        StartCoroutine(DeactivateFishCollection());
       
    }

}
