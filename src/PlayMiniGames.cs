/*
 * Starts the mini-game from the banner's play button. On release it plays a sound, disables its
 * own collider and its sibling's, and fades to black. After 0.5 seconds, while the screen is dark,
 * it resets the aquarium scroll and background and closes the banner and its fade. It then swaps
 * the aquarium and its fishes for the mini-game aquarium and deactivates this button's
 * grandparent.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PlayMiniGames : MonoBehaviour
{
    Vector3 originalSize;

    public GameObject aquarium;
    public GameObject bgAquarium;
    public GameObject aquariumFishesParent;
    public GameObject miniGameAquarium;

    public AquariumScroll aquariumScroll;
    public ParticlesAquarium touchAnimation;

    public Animator fadeBlack;
    public Animator fadeMiniGames;

    // Start is called before the first frame update
    void Start()
    {
        originalSize = transform.localScale;
    }

    IEnumerator ActivateMiniGame()
    {

        GetComponent<AudioFromAnim>().PlayAudioSFX(0, 0.5f);
        GetComponent<BoxCollider2D>().enabled = false;
        // Also disabling the sibling's circle collider means neither control can be pressed again
        // during the fade.
        transform.parent.GetChild(0).GetComponent<CircleCollider2D>().enabled = false;

        fadeBlack.SetBool("Fade", true);

        yield return new WaitForSeconds(0.5f);


        aquariumScroll.fPosy = 0;

        // Children 8 and 9 are raised relative to their current position, so every run adds
        // another 29.249 local units; their first three children are hidden.
        bgAquarium.transform.GetChild(8).localPosition = new Vector3(bgAquarium.transform.GetChild(8).localPosition.x, bgAquarium.transform.GetChild(8).localPosition.y + 29.249f, bgAquarium.transform.GetChild(8).localPosition.z);
        bgAquarium.transform.GetChild(8).GetChild(0).gameObject.SetActive(false);
        bgAquarium.transform.GetChild(8).GetChild(1).gameObject.SetActive(false);
        bgAquarium.transform.GetChild(8).GetChild(2).gameObject.SetActive(false);
        bgAquarium.transform.GetChild(9).localPosition = new Vector3(bgAquarium.transform.GetChild(9).localPosition.x, bgAquarium.transform.GetChild(9).localPosition.y + 29.249f, bgAquarium.transform.GetChild(9).localPosition.z);
        bgAquarium.transform.GetChild(9).GetChild(0).gameObject.SetActive(false);
        bgAquarium.transform.GetChild(9).GetChild(1).gameObject.SetActive(false);
        bgAquarium.transform.GetChild(9).GetChild(2).gameObject.SetActive(false);

        bgAquarium.transform.localPosition = Vector3.zero;

        fadeMiniGames.SetBool("Fade", false);
        transform.parent.GetComponent<Animator>().SetBool("Grow", false);
        fadeBlack.SetBool("Fade", false);

        aquariumFishesParent.gameObject.SetActive(false);
        miniGameAquarium.gameObject.SetActive(true);
        touchAnimation.enabled = true;

        aquarium.gameObject.SetActive(false);

        miniGameAquarium.transform.GetChild(1).gameObject.SetActive(true);
        // Deactivating the grandparent also deactivates this object and stops this coroutine, so
        // this must remain the last step.
        transform.parent.parent.gameObject.SetActive(false);
    }

    private void OnMouseDown()
    {
        transform.localScale *= 0.8f;

    }

    private void OnMouseUp()
    {
        transform.localScale = originalSize;
        StartCoroutine(ActivateMiniGame());
    }

}
