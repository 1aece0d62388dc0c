/*
 * Moves the game from the main menu to the aquarium when this button is released, after shrinking
 * it to 80% while held. A coroutine locks the menu's colliders, muffles the camera's music, fades
 * to black and fills the aquarium. After 0.7 seconds it swaps the backgrounds, fades back in,
 * turns on the aquarium's scrolling and buttons, and hides the menu. The "NewFish" flag that
 * drives the badge is cleared once the aquarium opens.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FishCollectorButton : MonoBehaviour
{
    /// <summary>
    /// Captured in Start and restored on release, undoing the 0.8 press scale.
    /// </summary>
    private Vector3 originalSize;

    public GameObject bGMainMenu;
    public GameObject bGAquarium;
    public GameObject aquarium;
    public Animator fadeBlack;
    public Transform coinTarget;
    public Transform jewelTarget;
    public CoinParticle coinParticles;
    public CoinParticle jewelParticles;

    void Start()
    {
        originalSize = transform.localScale;
    }

    void OnEnable()
    {
        // Checked on every enable, so the badge on child 0 matches the flag each time the menu
        // reappears.
        if (EncryptedPlayerPrefs.GetInt("NewFish") == 1) // New Fish shows Icon
        {
            transform.GetChild(0).gameObject.SetActive(true);
        }
        else
        {
            transform.GetChild(0).gameObject.SetActive(false);
        }
    }

    IEnumerator GotoCollector()
    {
        // Colliders under the menu are disabled first, so a second tap cannot start another
        // transition during the fade.
        foreach (var collider in transform.parent.GetComponentsInChildren<Collider2D>())
        {
            collider.enabled = false;
        }

        Camera.main.GetComponents<AudioSource>()[0].Stop();
        Camera.main.GetComponents<AudioSource>()[1].Stop();
        Camera.main.transform.GetChild(0).GetComponent<AudioReverbFilter>().enabled = true;
        Camera.main.transform.GetChild(0).GetComponent<AudioLowPassFilter>().enabled = true;
        coinParticles.Target = coinTarget;
        jewelParticles.Target = jewelTarget;
        fadeBlack.SetBool("Fade", true);
        GameLogic.Instance.FillAquarium();
        // This wait lets the fade to black cover the scene swap.
        yield return new WaitForSeconds(0.7f);
        bGMainMenu.gameObject.SetActive(false);
        bGAquarium.gameObject.SetActive(true);
        aquarium.gameObject.SetActive(true);
        GetComponent<AudioFromAnim>().PlayAudioBackground1(1, 0.1f);
        fadeBlack.SetBool("Fade", false);
        aquarium.transform.GetChild(0).GetComponent<AquariumScroll>().enabled = true;
        aquarium.transform.GetChild(1).GetComponent<CircleCollider2D>().enabled = true;
        aquarium.transform.GetChild(2).GetComponent<CircleCollider2D>().enabled = true;
        aquarium.transform.GetChild(3).GetComponent<CircleCollider2D>().enabled = true;
        // Deactivating the parent also deactivates this object, but no yield follows, so the lines
        // after this one still run in the same frame.
        transform.parent.gameObject.SetActive(false);
        EncryptedPlayerPrefs.SetInt("NewFish", 0);
        foreach (var collider in bGAquarium.GetComponentsInChildren<Collider2D>())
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
        GetComponent<AudioFromAnim>().PlayAudioSFX(0, 0.5f);
        StartCoroutine(GotoCollector());
    }
}
