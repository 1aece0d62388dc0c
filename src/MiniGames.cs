/*
 * Opens the mini-games banner when this object is pressed and released: press shrinks it to 90%,
 * and release restores the size captured in Start and starts a coroutine. The coroutine disables
 * every 2D collider under this object's parent and under the aquarium fishes. It then picks which
 * medal sprites to show from the stored MaxScore1 and writes that score to the text. Finally it
 * stops aquarium scrolling and touch particles and fades in and grows the banner.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MiniGames : MonoBehaviour
{

    Vector3 originalSize;

    public GameObject aquariumFishesParent;
    public GameObject miniGamesBanner;
    public GameObject medals;

    public AquariumScroll aquariumScroll;
    public ParticlesAquarium touchAnimation;

    public EasyFontTextMesh scoreText;

    // Start is called before the first frame update
    void Start()
    {
        // Seeds MaxScore1 with 0 on first run, so the GetInt reads in ActivateBanner find a stored
        // key.
        if (!EncryptedPlayerPrefs.HasKey("MaxScore1"))
        {
            EncryptedPlayerPrefs.SetInt("MaxScore1", 0);
        }

        // Captured once, so OnMouseUp can return to this exact size however OnMouseDown scaled it.
        originalSize = transform.localScale;

    }

    public Animator fadeMiniGames;

    IEnumerator ActivateBanner()
    {

        // GetComponentsInChildren on the parent includes this object's own collider, so no further
        // OnMouse events reach this button once the banner starts opening.
        foreach (Collider2D collider in transform.parent.GetComponentsInChildren<Collider2D>())
        {
            collider.enabled = false;
        }

        foreach (Collider2D col in aquariumFishesParent.transform.GetComponentsInChildren<Collider2D>())
        {
            col.enabled = false;
        }

        // Children i and i+3 of medals are always opposites, and each higher score band shows one
        // more of children 0-2. For example, a MaxScore1 of 250 falls in the 245-299 band and
        // shows children 0, 1 and 5.
        if (EncryptedPlayerPrefs.GetInt("MaxScore1") < 144)
        {
            medals.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
            medals.transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = false;
            medals.transform.GetChild(2).GetComponent<SpriteRenderer>().enabled = false;
            medals.transform.GetChild(3).GetComponent<SpriteRenderer>().enabled = true;
            medals.transform.GetChild(4).GetComponent<SpriteRenderer>().enabled = true;
            medals.transform.GetChild(5).GetComponent<SpriteRenderer>().enabled = true;
        }
        else if (EncryptedPlayerPrefs.GetInt("MaxScore1") >= 144 && EncryptedPlayerPrefs.GetInt("MaxScore1") < 245)
        {
            medals.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
            medals.transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = false;
            medals.transform.GetChild(2).GetComponent<SpriteRenderer>().enabled = false;
            medals.transform.GetChild(3).GetComponent<SpriteRenderer>().enabled = false;
            medals.transform.GetChild(4).GetComponent<SpriteRenderer>().enabled = true;
            medals.transform.GetChild(5).GetComponent<SpriteRenderer>().enabled = true;
        }
        else if (EncryptedPlayerPrefs.GetInt("MaxScore1") >= 245 && EncryptedPlayerPrefs.GetInt("MaxScore1") < 300)
        {
            medals.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
            medals.transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
            medals.transform.GetChild(2).GetComponent<SpriteRenderer>().enabled = false;
            medals.transform.GetChild(3).GetComponent<SpriteRenderer>().enabled = false;
            medals.transform.GetChild(4).GetComponent<SpriteRenderer>().enabled = false;
            medals.transform.GetChild(5).GetComponent<SpriteRenderer>().enabled = true;
        }
        else
        {
            medals.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
            medals.transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
            medals.transform.GetChild(2).GetComponent<SpriteRenderer>().enabled = true;
            medals.transform.GetChild(3).GetComponent<SpriteRenderer>().enabled = false;
            medals.transform.GetChild(4).GetComponent<SpriteRenderer>().enabled = false;
            medals.transform.GetChild(5).GetComponent<SpriteRenderer>().enabled = false;
        }
        scoreText.Text = EncryptedPlayerPrefs.GetInt("MaxScore1").ToString();

        aquariumScroll.enabled = false;
        touchAnimation.enabled = false;

        miniGamesBanner.transform.parent.gameObject.SetActive(true);
        fadeMiniGames.SetBool("Fade", true);

        GetComponent<AudioFromAnim>().PlayAudioSFX(0, 1f);

        miniGamesBanner.GetComponent<Animator>().SetBool("Grow", true);

        // The banner's two colliders are only enabled after this 0.3-second wait, so the banner
        // cannot be tapped while it is still growing.
        yield return new WaitForSeconds(0.3f);

        miniGamesBanner.transform.GetChild(0).GetComponent<CircleCollider2D>().enabled = true;
        miniGamesBanner.transform.GetChild(1).GetComponent<BoxCollider2D>().enabled = true;
    }


    private void OnMouseDown()
    {
        // Multiplies the current scale rather than setting a fixed size; OnMouseUp restores the
        // absolute size from Start.
        transform.localScale *= 0.9f;
    }

    private void OnMouseUp()
    {
        transform.localScale = originalSize;
        StartCoroutine(ActivateBanner());
    }

}
