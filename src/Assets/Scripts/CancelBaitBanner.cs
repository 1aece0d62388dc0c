/*
 * Closes the bait banner when this button is released. Escape also closes it while the parent's
 * Execute flag is set and the gear description banner is neither growing nor executing.
 * DeactivateBaitBanner disables every collider in the banner, fades it, clears the bait-count tag,
 * plays a sound and shrinks it. After half a second it re-enables the main menu's colliders and
 * hides the banner's grandparent.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using System.Collections;
using System.Collections.Generic;

public class CancelBaitBanner : MonoBehaviour {

    
    Vector3 originalSize;
    public GameObject mainMenu;
    public GameObject gearDescriptionBanner;
    public Animator baitCountTag;
    public Animator fadeBaitsBanner;

    private void Start()
    {
        originalSize = transform.localScale;


    }

    void Update()
    {
        
            
            if (transform.parent.GetComponent<Execute>().execute)
            {
                if (Input.GetKeyUp(KeyCode.Escape))
                {
                  if(!gearDescriptionBanner.GetComponent<Animator>().GetBool("Grow") && !gearDescriptionBanner.GetComponent<Execute>().execute)
                    StartCoroutine(DeactivateBaitBanner());
                }
            }



    }



    IEnumerator DeactivateBaitBanner()
    {

        // Disabling the colliders first blocks further taps during the half-second close.
        foreach (Collider2D collider in transform.parent.GetComponentsInChildren<Collider2D>())
        {
            collider.enabled = false;
        }

        fadeBaitsBanner.SetBool("Fade", false);
        baitCountTag.SetBool("Enter", false);


        GetComponent<AudioFromAnim>().PlayAudioSFX(0, 1f);
        transform.parent.GetComponent<Animator>().SetBool("Grow", false);



        yield return new WaitForSeconds(0.5f);
        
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

        StartCoroutine(DeactivateBaitBanner());

    }
}
