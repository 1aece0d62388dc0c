/*
 * Closes an enlarged fish description and returns the displayed puppet fish to its slot in the
 * collection grid. It closes either on Escape while the parent animator's "Grow" bool is set, or
 * on a click release, and both routes start DeactivateFishDescription. That coroutine disables the
 * panel's colliders and reverses the fade and grow animations. After 0.1 s it moves the first
 * child of puppetFishParent back under the matching common or legendary button, then asks
 * ArrowsFishCollection to refresh. After 0.2 s more it re-enables the banner colliders and hides
 * the grandparent object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CancelFishDescription : MonoBehaviour
{
    /// <summary>
    /// Captured in Start so OnMouseUp can undo the 0.8 shrink applied on press.
    /// </summary>
    private Vector3 originalSize;

    [HideInInspector]
    public GameObject fishCollectionBanner,commonFishesButtons,legendaryFishesButtons,arrowsFishCollection,puppetFishParent;
    [HideInInspector]
    public Animator fadeFishDescription;

    // Start is called before the first frame update
    void Start()
    {
        originalSize = transform.localScale;
    }
    private void Update()
    {
        // Escape is ignored unless the parent animator reports the grown state; setting "Grow"
        // false in the coroutine also stops repeated key presses from restarting it.
        if(transform.parent.GetComponent<Animator>().GetBool("Grow"))
        {
            if(Input.GetKeyUp(KeyCode.Escape))
                StartCoroutine(DeactivateFishDescription());
        }
        
    }
    IEnumerator DeactivateFishDescription()
    {
        // Turning colliders off first keeps clicks on the panel from starting a second close while
        // the animations run.
        foreach (Collider2D col in transform.parent.GetComponentsInChildren<Collider2D>())
        {
            col.enabled = false;
        }
        fadeFishDescription.SetBool("Fade", false);
        GetComponent<AudioFromAnim>().PlayAudioSFX(0, 1);
        transform.parent.GetComponent<Animator>().SetBool("Grow", false);
        // The short wait lets the close animations start before the fish is moved out of the
        // panel.
        yield return new WaitForSeconds(0.1f);
        // The common branch picks the button on the current page as currentFish % 15; for example,
        // fish 20 gives button 5.
        if(ArrowsFishDescription.currentFish <= 104)
        {
            // Rebind resets the animator to its default pose before it is disabled, so the fish
            // sits still in the grid.
            puppetFishParent.transform.GetChild(0).GetComponent<Animator>().Rebind();
            puppetFishParent.transform.GetChild(0).GetComponent<Animator>().enabled = false;
            puppetFishParent.transform.GetChild(0).parent = commonFishesButtons.transform.GetChild(ArrowsFishDescription.currentFish % 15).GetChild(1);
            // The reparented fish is appended as the last child, then moved to sibling index
            // pagesSection, so the next lines reach it through GetChild(pagesSection).
            commonFishesButtons.transform.GetChild(ArrowsFishDescription.currentFish % 15).GetChild(1).GetChild(commonFishesButtons.transform.GetChild(ArrowsFishDescription.currentFish % 15).GetChild(1).childCount - 1).SetSiblingIndex(ArrowsFishCollection.pagesSection);
            commonFishesButtons.transform.GetChild(ArrowsFishDescription.currentFish % 15).GetChild(1).GetChild(ArrowsFishCollection.pagesSection).localScale = new Vector3(0.8f, 0.8f, 1);
            commonFishesButtons.transform.GetChild(ArrowsFishDescription.currentFish % 15).GetChild(1).GetChild(ArrowsFishCollection.pagesSection).localPosition = Vector3.zero;
            foreach (SpriteRenderer renderer in commonFishesButtons.transform.GetChild(ArrowsFishDescription.currentFish % 15).GetChild(1).GetChild(ArrowsFishCollection.pagesSection).GetComponentsInChildren<SpriteRenderer>())
            {
                // Every sprite under the returned fish drops 12 in sorting order.
                renderer.sortingOrder -= 12;
            }
        }
        else
        {
            // The stored string's length serves as the fish total, and the last six positions map
            // onto legendary buttons.
            char[] totalFishes = EncryptedPlayerPrefs.GetString("FishNumbers").ToCharArray();
            puppetFishParent.transform.GetChild(0).GetComponent<Animator>().Rebind();
            puppetFishParent.transform.GetChild(0).GetComponent<Animator>().enabled = false;
            // Example: with a 111-character string and currentFish 107, index = 107 − 105 = 2.
            int index = (ArrowsFishDescription.currentFish - (totalFishes.Length - 6));
            puppetFishParent.transform.GetChild(0).parent = legendaryFishesButtons.transform.GetChild(index).GetChild(1);
            // Legendary fish go back at 0.7 scale, against 0.8 for common ones.
            legendaryFishesButtons.transform.GetChild(index).GetChild(1).GetChild(0).localScale = new Vector3(0.7f, 0.7f, 1);
            legendaryFishesButtons.transform.GetChild(index).GetChild(1).GetChild(0).localPosition = Vector3.zero;
            foreach (SpriteRenderer renderer in legendaryFishesButtons.transform.GetChild(ArrowsFishDescription.currentFish % 15).GetChild(1).GetComponentsInChildren<SpriteRenderer>())
            {
                renderer.sortingOrder -= 12;               
            }
            // Only for the fish at position length − 4, four sprite renderers deep under its
            // button are switched off.
            if (ArrowsFishDescription.currentFish == (totalFishes.Length - 4))
            {
                for(int i = 0; i < 4; i++)
                {
                    legendaryFishesButtons.transform.GetChild(ArrowsFishDescription.currentFish % 15).GetChild(1).GetChild(0).GetChild(0).GetChild(1).GetChild(i).GetComponent<SpriteRenderer>().enabled = false;
                }
            }
        }
        // These grid refreshes run after the fish is back in place.
        arrowsFishCollection.transform.GetChild(0).GetComponent<ArrowsFishCollection>().ChangeFishNumber();
        arrowsFishCollection.transform.GetChild(0).GetComponent<ArrowsFishCollection>().CirclesFadeChecker();
        arrowsFishCollection.transform.GetChild(0).GetComponent<ArrowsFishCollection>().CheckArrowsActivate();
        yield return new WaitForSeconds(0.2f);
        // Passing true also finds colliders on inactive children, so every banner collider is
        // turned back on.
        foreach (Collider2D col in fishCollectionBanner.GetComponentsInChildren<Collider2D>(true))
        {
            col.enabled = true;
        }
        // An arrow whose sprite is hidden gets its collider turned off again, undoing the blanket
        // re-enable above.
        if(!arrowsFishCollection.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled)
        {
            arrowsFishCollection.transform.GetChild(0).GetComponent<BoxCollider2D>().enabled = false;
        }
        if (!arrowsFishCollection.transform.GetChild(1).GetComponent<SpriteRenderer>().enabled)
        {
            arrowsFishCollection.transform.GetChild(1).GetComponent<BoxCollider2D>().enabled = false;
        }
        // Hiding the grandparent also deactivates this object, which ends the coroutine, so this
        // must stay the last step.
        transform.parent.parent.gameObject.SetActive(false);
    }
    private void OnMouseDown()
    {
        // Pressing shrinks the button; the release handler restores originalSize before closing.
        transform.localScale *= 0.8f;
    }
    private void OnMouseUp()
    {
        transform.localScale = originalSize;
        StartCoroutine(DeactivateFishDescription());
    }


}
