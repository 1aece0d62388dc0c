/*
 * Returns from the aquarium to the main menu, from this button or from the Escape key. Update
 * ignores Escape while the collection banner's Execute flag or Grow parameter is set.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class HomeAquariumButton : MonoBehaviour
{
    Vector3 originalSize;
    public GameObject bGMainMenu, bGAquarium, mainMenu, fishCollectionBanner;
    public AquariumScroll aquariumScroll;
    public Animator fadeBlack;
    public GameObject storeCount;
    public CoinParticle coinParticles, jewelParticles;

    void Start()
    {
        originalSize = transform.localScale;
    }

    private void Update()
    {
        if (Input.GetKeyUp(KeyCode.Escape) && !fishCollectionBanner.GetComponent<Execute>().execute && !fishCollectionBanner.GetComponent<Animator>().GetBool("Grow"))
        {
            StartCoroutine(ReturnMainMenu());
        }
    }

    IEnumerator ReturnMainMenu()
    {
        GetComponent<AudioFromAnim>().PlayAudioSFX(0, 0.3f);

        // Colliders under the parent go off first so nothing can be tapped during the 0.7-second
        // fade.
        foreach (var collider in transform.parent.GetComponentsInChildren<Collider2D>())
        {
            collider.enabled = false;
        }

        // Coin and jewel particles are retargeted to children 3 and 4 of storeCount.
        coinParticles.Target = storeCount.transform.GetChild(3);
        jewelParticles.Target = storeCount.transform.GetChild(4);

        fadeBlack.SetBool("Fade", true);
        // The reverb and low-pass filters on the camera's first child are turned off as the scene
        // changes.
        Camera.main.transform.GetChild(0).GetComponent<AudioReverbFilter>().enabled = false;
        Camera.main.transform.GetChild(0).GetComponent<AudioLowPassFilter>().enabled = false;

        yield return new WaitForSeconds(0.7f);
        bGAquarium.gameObject.SetActive(false);
        bGMainMenu.gameObject.SetActive(true);
        mainMenu.gameObject.SetActive(true);
        fadeBlack.SetBool("Fade", false);

        foreach (var collider in mainMenu.transform.GetComponentsInChildren<Collider2D>())
        {
            collider.enabled = true;
        }
        // Deactivating the parent also hides this button.
        transform.parent.gameObject.SetActive(false);
    }

    private void OnMouseDown()
    {
        aquariumScroll.enabled = false;
        transform.localScale *= 0.8f;
    }
    private void OnMouseUp()
    {
        transform.localScale = originalSize;
        StartCoroutine(ReturnMainMenu());
    }

}
