/*
 * Steps the fish detail view to the previous or next caught fish; the static currentFish is the
 * shown fish's position in the encrypted "FishNumbers" string. The animated puppet on display is
 * borrowed from its collection button: each release returns it to its button, finds the nearest
 * caught fish in the arrow's direction, moves that fish's puppet under puppetFishParent, and
 * refreshes stars, climate icon, texts and ArrowsFishCollection.pagesSection. Positions up to 104
 * are common fishes, fifteen per page, and the last six characters are legendaries.
 */
using UnityEngine;
using System;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Text;

public class ArrowsFishDescription : MonoBehaviour {
    Vector3 originalSize;
	public bool leftRight;
    /// <summary>
    /// Position of the displayed fish in the progress string, shared statically and used to pick
    /// the collection page.
    /// </summary>
    public static int currentFish;
    /// <summary>
    /// Progress string cached at Start and used only for its length, to locate the legendary
    /// positions.
    /// </summary>
    string totalFishes;

    public GameObject puppetFishParent;
    public GameObject commonFishesButtons;
    public GameObject legendaryFishesButtons;
    public GameObject stars;
    public CancelFishDescription cancelFishDescription;
    public SpriteRenderer typeFishImage;
    public EasyFontTextMesh nameFish;
    public EasyFontTextMesh descriptionFish;
    public Animator[] poings;
    public Sprite[] climateSprites;


	// Use this for initialization
	void Start () {
		originalSize = transform.localScale;
        // Init runs before the first read of the encrypted string.
        EncryptedPlayerPrefs.Init();
        totalFishes = EncryptedPlayerPrefs.GetString("FishNumbers");
	}

    void OnMouseDown()
    {
        transform.localScale *= 0.8f;
    }

    void OnMouseUp()
    {
        transform.localScale = originalSize;
        GetComponent<AudioFromAnim>().PlayAudioSFX(0, 1f);

        char[] currentFishNumbers = EncryptedPlayerPrefs.GetString("FishNumbers").ToCharArray();

        

        for (int index1 = 0; index1 < poings.Length; index1++)
        {
            // Every animator in poings bounces on each press.
            poings[index1].SetTrigger("Boing");
        }
        
        //Para o fish collection comum
       
        if (ArrowsFishDescription.currentFish <= 104) {
            
            // Returns the displayed common puppet: Rebind resets its pose and the animator is
            // disabled before the puppet moves back under child 1 of button currentFish % 15, so
            // fish 37 goes to button 7.
            puppetFishParent.transform.GetChild(0).GetComponent<Animator>().Rebind();
            puppetFishParent.transform.GetChild(0).GetComponent<Animator>().enabled = false;
            puppetFishParent.transform.GetChild(0).parent = commonFishesButtons.transform.GetChild(ArrowsFishDescription.currentFish % 15).GetChild(1);

            // The returned puppet lands last among that button's page puppets, so it is moved to
            // the sibling index of its page; this relies on pagesSection still being the page of
            // the fish being left.
            commonFishesButtons.transform.GetChild(ArrowsFishDescription.currentFish % 15).GetChild(1).GetChild(commonFishesButtons.transform.GetChild(ArrowsFishDescription.currentFish % 15).GetChild(1).childCount - 1).SetSiblingIndex(ArrowsFishCollection.pagesSection);
            commonFishesButtons.transform.GetChild(ArrowsFishDescription.currentFish % 15).GetChild(1).GetChild(ArrowsFishCollection.pagesSection).gameObject.SetActive(false);
            // The button scale and a centred position are restored, and the puppet stays inactive.
            commonFishesButtons.transform.GetChild(ArrowsFishDescription.currentFish % 15).GetChild(1).GetChild(ArrowsFishCollection.pagesSection).localScale = new Vector3(0.8f, 0.8f, 1f);
            commonFishesButtons.transform.GetChild(ArrowsFishDescription.currentFish % 15).GetChild(1).GetChild(ArrowsFishCollection.pagesSection).localPosition = Vector3.zero;
            
            foreach (SpriteRenderer rend in commonFishesButtons.transform.GetChild(ArrowsFishDescription.currentFish % 15).GetChild(1).GetChild(ArrowsFishCollection.pagesSection).GetComponentsInChildren<SpriteRenderer>())
            {
                // Undoes the +12 sorting order applied when the puppet was put on display.
                rend.sortingOrder -= 12;
            }
            
        }

        if (ArrowsFishDescription.currentFish > 104){
            puppetFishParent.transform.GetChild(0).GetComponent<Animator>().Rebind();
            puppetFishParent.transform.GetChild(0).GetComponent<Animator>().enabled = false;
            // Legendary index counts from the sixth-to-last character: with a 111 character
            // string, fish 107 is legendary 2.
            int index = ArrowsFishDescription.currentFish - (totalFishes.Length - 6);
            puppetFishParent.transform.GetChild(0).parent = legendaryFishesButtons.transform.GetChild(index).GetChild(1);
            legendaryFishesButtons.transform.GetChild(index).GetChild(1).GetChild(0).gameObject.SetActive(false);
            legendaryFishesButtons.transform.GetChild(index).GetChild(1).GetChild(0).localScale = new Vector3(0.7f, 0.7f, 1f);
            legendaryFishesButtons.transform.GetChild(index).GetChild(1).GetChild(0).localPosition = Vector3.zero;

            foreach (SpriteRenderer rend in legendaryFishesButtons.transform.GetChild(ArrowsFishDescription.currentFish % 15).GetChild(1).GetChild(0).GetComponentsInChildren<SpriteRenderer>())
            {
                rend.sortingOrder -= 12;
            }

            // For the legendary at length minus 4, four nested sprites of the puppet are disabled
            // before it goes back.
            if (ArrowsFishDescription.currentFish == totalFishes.Length - 4) {
                for (int index1 = 0; index1 < 4; index1++) {
                    legendaryFishesButtons.transform.GetChild(ArrowsFishDescription.currentFish % 15).GetChild(1).GetChild(0).GetChild(0).GetChild(1).GetChild(index1).GetComponent<SpriteRenderer>().enabled = false;
                }
            }
        }


        if (!leftRight) {
            
            // fishJumpAble counts the caught fishes found in this direction, stopping at 2.
            // currentFish moves to the nearest one, and a count of 1 means that fish is the last,
            // so this arrow is hidden; 0 leaves currentFish unchanged. With progress "1020" and
            // currentFish 2, only position 0 is found, so the back arrow hides.
            int fishJumpAble = 0;
            
            for (int index = ArrowsFishDescription.currentFish - 1; index >= 0; index--)
            {
                
                if (currentFishNumbers[index] != '0')
                {
                    if (fishJumpAble == 0)
                    {
                        ArrowsFishDescription.currentFish = index;
                        fishJumpAble = 1;
                    }
                    else if (fishJumpAble == 1) {
                        fishJumpAble = 2;
                    }
                }
            }

            if (fishJumpAble == 1)
            {
                GetComponent<BoxCollider2D>().enabled = false;
                GetComponent<SpriteRenderer>().enabled = false;
                // The opposite arrow, child 1 of the parent, is always re-enabled after a step
                // back.
                transform.parent.GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
                transform.parent.GetChild(1).GetComponent<BoxCollider2D>().enabled = true;
            }
            else {
                GetComponent<BoxCollider2D>().enabled = true;
                GetComponent<SpriteRenderer>().enabled = true;
                transform.parent.GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
                transform.parent.GetChild(1).GetComponent<BoxCollider2D>().enabled = true;
            }
            
        }else {
            int fishJumpAble = 0;
            // Same search going forward; for this arrow the opposite one is child 0.
            for (int index = ArrowsFishDescription.currentFish + 1; index < currentFishNumbers.Length; index++)
            {
                
                if (currentFishNumbers[index] != '0')
                {
                    if (fishJumpAble == 0)
                    {
                        ArrowsFishDescription.currentFish = index;
                        fishJumpAble = 1;
                    }
                    else if(fishJumpAble == 1){
                        fishJumpAble = 2;
                    }
                }
            }
            if (fishJumpAble == 1)
            {
                GetComponent<BoxCollider2D>().enabled = false;
                GetComponent<SpriteRenderer>().enabled = false;
                transform.parent.GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
                transform.parent.GetChild(0).GetComponent<BoxCollider2D>().enabled = true;
            }
            else {
                GetComponent<BoxCollider2D>().enabled = true;
                GetComponent<SpriteRenderer>().enabled = true;
                transform.parent.GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
                transform.parent.GetChild(0).GetComponent<BoxCollider2D>().enabled = true;
            }
        }
        
        // All stars are dimmed to 0.3 alpha, then the first N are lit, N being the fish's digit,
        // so '3' lights children 0 to 2.
        for (int index = 0; index < stars.transform.childCount; index ++) {
            stars.transform.GetChild(index).GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 0.3f);
        }
        
        if (Char.GetNumericValue(currentFishNumbers[ArrowsFishDescription.currentFish]) != 0)
        {
            for (int index = 1; index <= Char.GetNumericValue(currentFishNumbers[ArrowsFishDescription.currentFish]); index ++) {
                stars.transform.GetChild(index - 1).GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 1f);
            }
        }


        // The page is currentFish / 15 for common fishes, so 37 gives page 2, and 7 for every
        // legendary.
        if (ArrowsFishDescription.currentFish >= 0 && ArrowsFishDescription.currentFish <= 14) {
            ArrowsFishCollection.pagesSection = 0;
        }
        else if (ArrowsFishDescription.currentFish >= 15 && ArrowsFishDescription.currentFish <= 29) {
            ArrowsFishCollection.pagesSection = 1;
        }
        else if (ArrowsFishDescription.currentFish >= 30 && ArrowsFishDescription.currentFish <= 44)
        {
            ArrowsFishCollection.pagesSection = 2;
        }
        else if (ArrowsFishDescription.currentFish >= 45 && ArrowsFishDescription.currentFish <= 59)
        {
            ArrowsFishCollection.pagesSection = 3;
        }
        else if (ArrowsFishDescription.currentFish >= 60 && ArrowsFishDescription.currentFish <= 74)
        {
            ArrowsFishCollection.pagesSection = 4;
        }
        else if (ArrowsFishDescription.currentFish >= 75 && ArrowsFishDescription.currentFish <= 89)
        {
            ArrowsFishCollection.pagesSection = 5;
        }
        else if (ArrowsFishDescription.currentFish >= 90 && ArrowsFishDescription.currentFish <= 104)
        {
            ArrowsFishCollection.pagesSection = 6;
        }
        else if (ArrowsFishDescription.currentFish >= 105) {
            ArrowsFishCollection.pagesSection = 7;
        }

        if (ArrowsFishDescription.currentFish <= 104)
        {
            // Borrows the page's puppet from button currentFish % 15 and shows it at 1.5 scale
            // under puppetFishParent, which is then expected to hold it as child 0.
            commonFishesButtons.transform.GetChild(ArrowsFishDescription.currentFish % 15).GetChild(1).GetChild(ArrowsFishCollection.pagesSection).parent = puppetFishParent.transform;
            puppetFishParent.transform.GetChild(0).gameObject.SetActive(true);
            puppetFishParent.transform.GetChild(0).localScale = new Vector3(1.5f, 1.5f, 1f);
            puppetFishParent.transform.GetChild(0).localPosition = Vector3.zero;
            for (int index = 0; index < 15; index++) {
                if (ArrowsFishDescription.currentFish % 15 == index) {
                    // Only the matching button is read; its fishes entry for the page gives a
                    // climateNumber counted from 1, so climate 1 uses climateSprites[0].
                    int typeFish = commonFishesButtons.transform.GetChild(index).GetComponent<FishButton>().fishes[((ArrowsFishDescription.currentFish - index) / 15)].climateNumber;
                    typeFishImage.sprite = climateSprites[typeFish - 1];
                }
            }
            // Text keys append the string position, for example FishName37.
            nameFish.Text = LocalizationText.GetText("FishName" + ArrowsFishDescription.currentFish);
            descriptionFish.Text = LocalizationText.GetText("FishDescription" + ArrowsFishDescription.currentFish);
        }
        else if (ArrowsFishDescription.currentFish > 104)
        {
            int index = ArrowsFishDescription.currentFish - (totalFishes.Length - 6);
            // A legendary's puppet is child 0 under its button's child 1 and is shown at scale 1.
            legendaryFishesButtons.transform.GetChild(index).GetChild(1).GetChild(0).parent = puppetFishParent.transform;
            puppetFishParent.transform.GetChild(0).gameObject.SetActive(true);
            puppetFishParent.transform.GetChild(0).localScale = new Vector3(1f, 1f, 1f);
            // Vertical offset by legendary index: 0 gets 0.9; 1, 2, 4 and 5 get 0.5; 3 gets 0.4.
            if (ArrowsFishDescription.currentFish == totalFishes.Length - 6)
            {
                puppetFishParent.transform.GetChild(0).localPosition = new Vector3(0f, 0.9f, 0f);
            }
            else if (ArrowsFishDescription.currentFish == totalFishes.Length - 5 || ArrowsFishDescription.currentFish == totalFishes.Length - 4 || ArrowsFishDescription.currentFish == totalFishes.Length - 2 || ArrowsFishDescription.currentFish == totalFishes.Length - 1)
            {
                puppetFishParent.transform.GetChild(0).localPosition = new Vector3(0f, 0.5f, 0f);
            }
            else {
                puppetFishParent.transform.GetChild(0).localPosition = new Vector3(0f, 0.4f, 0f);
            }
            // Legendaries take their climate icon from their own button and key their texts by
            // legendary index, such as LegendName2.
            typeFishImage.sprite = legendaryFishesButtons.transform.GetChild(index).GetComponent<FishButton>().climateSprites[0];
            nameFish.Text = LocalizationText.GetText("LegendName" + index);
            descriptionFish.Text = LocalizationText.GetText("LegendDescription" + index);
        }
        // Re-enables the animator that was disabled when the previous puppet was returned.
        puppetFishParent.transform.GetChild(0).GetComponent<Animator>().enabled = true;


        foreach (SpriteRenderer rend in puppetFishParent.transform.GetChild(0).GetComponentsInChildren<SpriteRenderer>())
        {
            // Raises the displayed puppet by 12 sorting layers, matched by the -12 applied when it
            // goes back to its button.
            rend.sortingOrder += 12;
        }


        
        


        
	}
}
