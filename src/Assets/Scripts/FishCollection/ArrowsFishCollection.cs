/*
 * Pages through the fish collection with a pair of arrow buttons that share the static
 * pagesSection. Pages 0 to 6 show the fifteen common fish buttons and page 7 shows the legendary
 * buttons. Progress comes from the encrypted "FishNumbers" string, one character per fish: '0'
 * means not caught, and any other digit means caught, its value lighting that many stars.
 * Releasing an arrow moves the page, bounces the visible buttons, then runs ChangeFishNumber,
 * CheckArrowsActivate and CirclesFadeChecker. The two arrows are children 0 and 1 of the same
 * parent.
 */
using UnityEngine;
using System;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Text;



public class ArrowsFishCollection : MonoBehaviour
{
    /// <summary>
    /// Scale captured in Start; OnMouseUp restores it after OnMouseDown shrinks the button.
    /// </summary>
    Vector3 originalSize;
	/// <summary>
	/// False makes this the arrow that goes back a page and resets the screen on enable; true makes
	/// it go forward.
	/// </summary>
	public bool leftRight;

    /// <summary>
    /// Current page, shared by both arrows and also set by ArrowsFishDescription; 0 to 6 are common
    /// pages and 7 is the legendary page.
    /// </summary>
    public static int pagesSection;

    public GameObject comunFishesButtons;
    public GameObject legendaryfishesButtons;
    public GameObject circlePages;
    public EasyFontTextMesh counterText;
    public Material pixelPerfect;
    public Material blackWhite;

    void OnEnable() {

        // Only the back arrow resets to page 0, so the reset runs once when both arrows are
        // enabled together.
        if (!leftRight) {
            pagesSection = 0;
            int fishCounter = 0;
            // Counts caught fishes as characters other than '0'; for "1030" the counter reads 2/4,
            // the total being the string length.
            foreach (char c in EncryptedPlayerPrefs.GetString("FishNumbers").ToCharArray()) {
                if (c != '0') {
                    fishCounter++;
                }
            }
            counterText.Text = fishCounter + "/" + EncryptedPlayerPrefs.GetString("FishNumbers").Length;
            comunFishesButtons.gameObject.SetActive(true);
            legendaryfishesButtons.gameObject.SetActive(false);
            transform.parent.GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
            // Redraws the page dots and the buttons for page 0 after the reset.
            CirclesFadeChecker();
            ChangeFishNumber();
        }
        // Runs for both arrows: on opening, child 0 (the arrow hidden on the first page) is
        // switched off and child 1 switched on, the same state CheckArrowsActivate gives page 0.
        transform.parent.GetChild(0).GetComponent<BoxCollider2D>().enabled = false;
        transform.parent.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
        
        transform.parent.GetChild(1).GetComponent<BoxCollider2D>().enabled = true;
        transform.parent.GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
        
    }

    void Start () {
		originalSize = transform.localScale;
	}
	

    /// <summary>
    /// Shows the dot whose child index equals the page at full opacity and dims every other dot to
    /// 0.2 alpha, so the dots must be ordered like the pages.
    /// </summary>
    public void CirclesFadeChecker() {
        for (int index = 0; index < circlePages.transform.childCount; index++) {
            if (index == ArrowsFishCollection.pagesSection)
            {
                circlePages.transform.GetChild(index).GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 1f);
            }
            else {
                circlePages.transform.GetChild(index).GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 0.2f);
            }
        }
    }

    /// <summary>
    /// OnMouseUp does not clamp pagesSection, so the page stays in 0 to 7 because the arrow that
    /// would leave that range loses its sprite and collider on the first and last page; between
    /// them both arrows are enabled.
    /// </summary>
    public void CheckArrowsActivate() {
        if (ArrowsFishCollection.pagesSection == 0)
        {
            transform.parent.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
            transform.parent.GetChild(0).GetComponent<BoxCollider2D>().enabled = false;

            transform.parent.GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
            transform.parent.GetChild(1).GetComponent<BoxCollider2D>().enabled = true;
        }
        else if (ArrowsFishCollection.pagesSection == 7)
        {
            transform.parent.GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
            transform.parent.GetChild(0).GetComponent<BoxCollider2D>().enabled = true;

            transform.parent.GetChild(1).GetComponent<SpriteRenderer>().enabled = false;
            transform.parent.GetChild(1).GetComponent<BoxCollider2D>().enabled = false;
        }
        else {
            transform.parent.GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
            transform.parent.GetChild(0).GetComponent<BoxCollider2D>().enabled = true;

            transform.parent.GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
            transform.parent.GetChild(1).GetComponent<BoxCollider2D>().enabled = true;
        }
    }

    /// <summary>
    /// Restyles the buttons for the current page. Each button is expected to have child 0 and
    /// children 5 to 7 using the grey or normal material, children 2 to 4 as its three stars, and
    /// child 1 holding the fish puppets. Uncaught fishes get blackWhite, stars at 0.3 alpha and
    /// black puppet sprites; caught fishes get pixelPerfect and white puppets.
    /// </summary>
    public void ChangeFishNumber() {

        if (ArrowsFishCollection.pagesSection == 7)
        {
            comunFishesButtons.gameObject.SetActive(false);
            legendaryfishesButtons.gameObject.SetActive(true);
            // Legendary characters follow the common ones, so button i reads position i plus
            // GameLogic.Instance.fishes.Count; with 105 common fishes, button 2 reads character
            // 107.
            for (int index = 0; index < legendaryfishesButtons.transform.childCount; index ++)
            {
                legendaryfishesButtons.transform.GetChild(index).GetChild(1).GetChild(0).gameObject.SetActive(true);
                if (EncryptedPlayerPrefs.GetString("FishNumbers")[index + GameLogic.Instance.fishes.Count] == '0')
                {
                    legendaryfishesButtons.transform.GetChild(index).GetChild(0).GetComponent<SpriteRenderer>().sharedMaterial = blackWhite;
                    legendaryfishesButtons.transform.GetChild(index).GetChild(5).GetComponent<SpriteRenderer>().sharedMaterial = blackWhite;
                    legendaryfishesButtons.transform.GetChild(index).GetChild(6).GetComponent<SpriteRenderer>().sharedMaterial = blackWhite;
                    legendaryfishesButtons.transform.GetChild(index).GetChild(7).GetComponent<SpriteRenderer>().sharedMaterial = blackWhite;
                    SpriteRenderer[] sprites = legendaryfishesButtons.transform.GetChild(index).GetChild(1).GetChild(0).GetComponentsInChildren<SpriteRenderer>();
                    for (int index1 = 2; index1 < 5; index1++)
                    {
                        legendaryfishesButtons.transform.GetChild(index).GetChild(index1).GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 0.3f);
                    }
                    for (int index2 = 0; index2 < sprites.Length; index2++)
                    {
                        sprites[index2].color = Color.black;
                    }
                }
                else
                {
                    legendaryfishesButtons.transform.GetChild(index).GetChild(0).GetComponent<SpriteRenderer>().sharedMaterial = pixelPerfect;
                    legendaryfishesButtons.transform.GetChild(index).GetChild(5).GetComponent<SpriteRenderer>().sharedMaterial = pixelPerfect;
                    legendaryfishesButtons.transform.GetChild(index).GetChild(6).GetComponent<SpriteRenderer>().sharedMaterial = pixelPerfect;
                    legendaryfishesButtons.transform.GetChild(index).GetChild(7).GetComponent<SpriteRenderer>().sharedMaterial = pixelPerfect;
                    SpriteRenderer[] sprites = legendaryfishesButtons.transform.GetChild(index).GetChild(1).GetChild(0).GetComponentsInChildren<SpriteRenderer>();
                    for (int index1 = 2; index1 < 5; index1++)
                    {
                        // A caught legendary shows all three stars at full alpha, without reading
                        // a star count.
                        legendaryfishesButtons.transform.GetChild(index).GetChild(index1).GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 1f);
                    }
                    for (int index2 = 0; index2 < sprites.Length; index2++)
                    {
                        sprites[index2].color = Color.white;
                    }
                }

            }
        }
        else {
            comunFishesButtons.gameObject.SetActive(true);
            legendaryfishesButtons.gameObject.SetActive(false);
            // Copy of the progress string used for the star counts below.
            char[] fishNumbers = EncryptedPlayerPrefs.GetString("FishNumbers").ToCharArray();
            for (int index = 0; index < comunFishesButtons.transform.childCount; index++)
            {
                // Each FishButton lists one fish per page; the entry for the current page supplies
                // the id used as fishNumber and for the star lookup.
                comunFishesButtons.transform.GetChild(index).GetComponent<FishButton>().fishNumber = comunFishesButtons.transform.GetChild(index).GetComponent<FishButton>().fishes[ArrowsFishCollection.pagesSection].fishID;
                // Child 1 holds seven puppets, one per common page; only the one whose index
                // matches the page stays active.
                for (int index1 = 0; index1 < 7; index1++){
                    if (index1 == ArrowsFishCollection.pagesSection)
                    {
                        comunFishesButtons.transform.GetChild(index).GetChild(1).GetChild(index1).gameObject.SetActive(true);
                        // Caught state is read by position on the page, button index plus 15 per
                        // page, so page 2, button 4 reads character 34.
                        if (EncryptedPlayerPrefs.GetString("FishNumbers")[index + 15 * ArrowsFishCollection.pagesSection] == '0')
                        {
                            comunFishesButtons.transform.GetChild(index).GetChild(0).GetComponent<SpriteRenderer>().sharedMaterial = blackWhite;
                            comunFishesButtons.transform.GetChild(index).GetChild(5).GetComponent<SpriteRenderer>().sharedMaterial = blackWhite;
                            comunFishesButtons.transform.GetChild(index).GetChild(6).GetComponent<SpriteRenderer>().sharedMaterial = blackWhite;
                            comunFishesButtons.transform.GetChild(index).GetChild(7).GetComponent<SpriteRenderer>().sharedMaterial = blackWhite;
                            SpriteRenderer[] sprites = comunFishesButtons.transform.GetChild(index).GetChild(1).GetChild(index1).GetComponentsInChildren<SpriteRenderer>();
                            for (int index2 = 2; index2 < 5; index2++)
                            {
                                comunFishesButtons.transform.GetChild(index).GetChild(index2).GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 0.3f);
                            }
                            for (int index2 = 0; index2 < sprites.Length; index2++)
                            {
                                sprites[index2].color = Color.black;
                            }
                        }
                        else
                        {
                            comunFishesButtons.transform.GetChild(index).GetChild(0).GetComponent<SpriteRenderer>().sharedMaterial = pixelPerfect;
                            comunFishesButtons.transform.GetChild(index).GetChild(5).GetComponent<SpriteRenderer>().sharedMaterial = pixelPerfect;
                            comunFishesButtons.transform.GetChild(index).GetChild(6).GetComponent<SpriteRenderer>().sharedMaterial = pixelPerfect;
                            comunFishesButtons.transform.GetChild(index).GetChild(7).GetComponent<SpriteRenderer>().sharedMaterial = pixelPerfect;
                            SpriteRenderer[] sprites = comunFishesButtons.transform.GetChild(index).GetChild(1).GetChild(index1).GetComponentsInChildren<SpriteRenderer>();
                            for (int index2 = 2; index2 < 5; index2++)
                            {
                                // All three stars are dimmed first; the loop below then lights the
                                // first N of them.
                                comunFishesButtons.transform.GetChild(index).GetChild(index2).GetComponent<SpriteRenderer>().color = new Color((1f), 1f, 1, 0.3f);
                            }
                            // The star count is read at the fish id rather than at the page
                            // position; a digit of 2 lights children 2 and 3, since star k is
                            // child 1 + k.
                            if (Char.GetNumericValue(fishNumbers[comunFishesButtons.transform.GetChild(index).GetComponent<FishButton>().fishNumber]) != 0)
                            {
                                for (int index2 = 1; index2 <= Char.GetNumericValue(fishNumbers[comunFishesButtons.transform.GetChild(index).GetComponent<FishButton>().fishNumber]); index2 ++)
                                {
                                    comunFishesButtons.transform.GetChild(index).GetChild(1 + index2).GetComponent<SpriteRenderer>().color = new Color(1f, 1, 1, 1f);
                                }
                            }
                            for (int index2 = 0; index2 < sprites.Length; index2++)
                            {
                                sprites[index2].color = Color.white;
                            }
                        }
                    }
                    else {
                        comunFishesButtons.transform.GetChild(index).GetChild(1).GetChild(index1).gameObject.SetActive(false);
                    }
                }
                
            }

        }
    }
        

	void OnMouseDown(){
		// Press feedback: the arrow shrinks to 80 percent until release.
		transform.localScale *= 0.8f;
	}

	void OnMouseUp(){
		transform.localScale = originalSize;
        GetComponent<AudioFromAnim>().PlayAudioSFX(0, 1f);
        if (!leftRight)
        {
            // Going back from page 7 always lands on a common page, so the common set is shown and
            // the legendary set hidden.
            ArrowsFishCollection.pagesSection--;
            comunFishesButtons.gameObject.SetActive(true);
            legendaryfishesButtons.gameObject.SetActive(false);
            for (int index = 0; index  < comunFishesButtons.transform.childCount; index ++)
            {
                comunFishesButtons.transform.GetChild(index).GetComponent<Animator>().SetTrigger("Boing");
            }
        }
        else
        {
            ArrowsFishCollection.pagesSection++;
            // Reaching page 7 swaps to the legendary set before bouncing it; earlier pages bounce
            // the common buttons.
            if (ArrowsFishCollection.pagesSection == 7)
            {
                comunFishesButtons.gameObject.SetActive(false);
                legendaryfishesButtons.gameObject.SetActive(true);
                for (int index = 0; index < legendaryfishesButtons.transform.childCount; index++)
                {
                    legendaryfishesButtons.transform.GetChild(index).GetComponent<Animator>().SetTrigger("Boing");
                }
            }
            else
            {
                for (int index = 0; index < comunFishesButtons.transform.childCount; index++)
                {
                    comunFishesButtons.transform.GetChild(index).GetComponent<Animator>().SetTrigger("Boing");
                }
            }
        }
        // Refresh order: button content first, then arrow visibility, then the page dots; all
        // three read the updated pagesSection.
        ChangeFishNumber();
        CheckArrowsActivate();
        CirclesFadeChecker();
        
	}
}
