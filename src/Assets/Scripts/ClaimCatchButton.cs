/*
 * Claim button on the instant-catch banner: releasing it pays 3 jewels with a sound and a coin
 * burst, then closes the banner. Its own collider goes off first, so a second tap cannot pay again
 * while the close plays.
 */
using System.Collections;
using UnityEngine;
public class ClaimCatchButton : MonoBehaviour
{
    private Vector3 originalSize;
    public GameObject mainMenu;
    public SpriteRenderer plusStore;
    public Animator fadeInstantCatch;
    public GameObject[] paymentTags;

    void Start()
    {
        originalSize = transform.localScale;
    }

    IEnumerator DeactivateBanner()
    {
        for(int i = 0; i < paymentTags.Length; i++)
        {
            paymentTags[i].gameObject.SetActive(true);
        }
        plusStore.enabled = true;
        fadeInstantCatch.SetBool("Fade", false);
        transform.parent.GetComponent<Animator>().SetBool("Grow", false);
        // The menu colliders return only after the shrink has had 0.3 seconds to play.
        // Deactivating the grandparent, which contains this object, comes last and also ends this
        // coroutine.
        yield return new WaitForSeconds(0.3f);
        
        foreach (Collider2D col in mainMenu.GetComponentsInChildren<Collider2D>()) 
        {
            col.enabled = true;
        }
        transform.parent.parent.gameObject.SetActive(false);
    }
    private void OnMouseDown()
    {
        transform.localScale *= 0.8f;
    }

    private void OnMouseUp()
    {
        transform.localScale = originalSize;
        GetComponent<BoxCollider2D>().enabled = false;
        GetComponent<AudioFromAnim>().PlayAudioSFX(0, 1f);
        CoinParticle.particlePosition = transform.position;
        CoinParticle.CallNonStaticEmission(3, 0);
        EncryptedPlayerPrefs.SetInt("jewel_currency_ID", EncryptedPlayerPrefs.GetInt("jewel_currency_ID") + 3);
        StartCoroutine(DeactivateBanner());
    }
}
