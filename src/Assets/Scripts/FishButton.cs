/*
 * Opens the description banner for one collected fish when its button is tapped. It fills in the
 * climate icon, localized texts, the capture-level icons and the arrows, and moves the display
 * fish into the banner. OnEnable reloads the capture string and, for objects named with "Leg",
 * derives fishNumber from the string's six trailing characters. Releasing the press starts
 * ActivateDescription only for a non-zero entry. The coroutine leaves banner colliders off until
 * its animations have had time to run.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FishButton : MonoBehaviour
{
    Vector3 originalSize;
    string totalFishes;
    public int fishNumber;

    public GameObject fishDescriptionBanner, fishCollectorBanner,
                        arrowsFishDescription, puppetFishParent;
    public CancelFishDescription cancelFishDescription;
    public SpriteRenderer typeFishImage;
    public EasyFontTextMesh nameFish, descriptionFish;
    public Animator fadeFishDescription;
    public Sprite[] climateSprites;

    public List<Fishes> fishes = new List<Fishes>();

    private void OnEnable()
    {
        EncryptedPlayerPrefs.Init();

        totalFishes = EncryptedPlayerPrefs.GetString("FishNumbers");

        if (gameObject.name.Contains("Leg"))
        {
            // For example, with a 66-character string, sibling index 2 gives fishNumber 60 + 2 =
            // 62.
            fishNumber = totalFishes.Length - 6 + transform.GetSiblingIndex();
        }
    }

    void Start()
    {
        originalSize = transform.localScale;
    }
    IEnumerator ActivateDescription()
    {
        // Collector colliders, inactive ones included, go off so the collection cannot be tapped
        // behind the banner.
        foreach (var col in fishCollectorBanner.GetComponentsInChildren<Collider2D>(true))
        {
            col.enabled = false;
        }

        int count = 0;

        char[] fishCapture = EncryptedPlayerPrefs.GetString("FishNumbers").ToCharArray();



        // count includes the six trailing characters.
        for (int i = 0; i < fishCapture.Length; i++)
        {
            if (fishCapture[i] != ('0'))
            {
                count++;
            }
        }

        // With one captured entry both arrows are hidden. Otherwise the left arrow shows only if
        // an earlier entry is non-zero, and the right only if a later one is.
        if (count == 1)
        {
            arrowsFishDescription.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
            arrowsFishDescription.transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = false;
        }
        else
        {
            int capturedBefore = 0;
            for (int i = fishNumber - 1; i >= 0; i--)
            {
                if (fishCapture[i] != ('0'))
                {
                    capturedBefore = 1;
                }
            }
            if (capturedBefore == 1)
            {
                arrowsFishDescription.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
            }
            else
            {
                arrowsFishDescription.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
            }

            int capturedAfter = 0;
            for (int i = fishNumber + 1; i < fishCapture.Length; i++)
            {
                if (fishCapture[i] != ('0'))
                {
                    capturedAfter = 1;
                }
            }
            if (capturedAfter == 1)
            {
                arrowsFishDescription.transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
            }
            else
            {
                arrowsFishDescription.transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = false;
            }
        }

        // (fishNumber - fishNumber % 15) / 15 is fishNumber / 15 rounded down, so fish 37 reads
        // fishes[2]. climateNumber 1 to 6 picks climateSprites[0] to [5]; other values leave the
        // sprite as it was.
        if (fishNumber < totalFishes.Length - 6)
        {

            if (fishes[(fishNumber - fishNumber % 15) / 15].climateNumber == 1)
            {
                typeFishImage.sprite = climateSprites[0];
            }
            else if (fishes[(fishNumber - fishNumber % 15) / 15].climateNumber == 2)
            {
                typeFishImage.sprite = climateSprites[1];

            }
            else if (fishes[(fishNumber - fishNumber % 15) / 15].climateNumber == 3)
            {
                typeFishImage.sprite = climateSprites[2];

            }
            else if (fishes[(fishNumber - fishNumber % 15) / 15].climateNumber == 4)
            {
                typeFishImage.sprite = climateSprites[3];
            }
            else if (fishes[(fishNumber - fishNumber % 15) / 15].climateNumber == 5)
            {
                typeFishImage.sprite = climateSprites[4];
            }
            else if (fishes[(fishNumber - fishNumber % 15) / 15].climateNumber == 6)
            {
                typeFishImage.sprite = climateSprites[5];
            }

            nameFish.Text = LocalizationText.GetText("FishName" + fishNumber);
            descriptionFish.Text = LocalizationText.GetText("FishDescription" + fishNumber);
        }
        else
        {
            // Trailing entries use the first climate sprite and text keys built from the sibling
            // index.
            typeFishImage.sprite = climateSprites[0];
            nameFish.Text = LocalizationText.GetText("LegendName" + transform.GetSiblingIndex());
            descriptionFish.Text = LocalizationText.GetText("LegendDescription" + transform.GetSiblingIndex());
        }

        // Child 4 holds the capture-level icons. All are dimmed to 0.3 alpha, then the first N are
        // made opaque, where N is this entry's digit; 2 lights children 0 and 1.
        for (int i = 0; i < fishDescriptionBanner.transform.GetChild(4).childCount; i++)
        {
            fishDescriptionBanner.transform.GetChild(4).GetChild(i).GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 0.3f);
        }

        if ((int)char.GetNumericValue(fishCapture[fishNumber]) != 0)
        {
            for (int i = 1; i <= (int)char.GetNumericValue(fishCapture[fishNumber]); i++)
            {
                fishDescriptionBanner.transform.GetChild(4).GetChild(i - 1).GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 1f);
            }
        }

        ArrowsFishDescription.currentFish = fishNumber;

        fishDescriptionBanner.transform.parent.gameObject.SetActive(true);
        fadeFishDescription.SetBool("Fade", true);
        GetComponent<AudioFromAnim>().PlayAudioSFX(0, 1.0f);
        fishDescriptionBanner.GetComponent<Animator>().SetBool("Grow", true);
        yield return new WaitForSeconds(0.05f);

        // Active children under this button's second child are reparented to puppetFishParent,
        // which moves the button's fish into the banner.
        for (int i = 0; i < transform.GetChild(1).childCount; i++)
        {
            if (transform.GetChild(1).GetChild(i).gameObject.activeSelf)
            {
                transform.GetChild(1).GetChild(i).parent = puppetFishParent.transform;
            }
        }

        // Regular fish get scale 1.5 at the origin. Trailing entries keep scale 1 and sit at y 0.9
        // for Length - 6, 0.4 for Length - 3, and 0.5 for the rest.
        if (fishNumber < totalFishes.Length - 6)
        {
            puppetFishParent.transform.GetChild(0).localScale = new Vector3(1.5f, 1.5f, 1f);
            puppetFishParent.transform.GetChild(0).localPosition = Vector3.zero;
        }
        else
        {
            puppetFishParent.transform.GetChild(0).localScale = new Vector3(1f, 1f, 1f);

            if (fishNumber == totalFishes.Length - 6)
            {
                puppetFishParent.transform.GetChild(0).localPosition = new Vector3(0f, 0.9f, 0f);
            }
            else if (fishNumber == totalFishes.Length - 5
                    || fishNumber == totalFishes.Length - 4
                    || fishNumber == totalFishes.Length - 2
                    || fishNumber == totalFishes.Length - 1)
            {
                puppetFishParent.transform.GetChild(0).localPosition = new Vector3(0f, 0.5f, 0f);
            }
            else
            {
                puppetFishParent.transform.GetChild(0).localPosition = new Vector3(0f, 0.4f, 0f);
            }
        }

        puppetFishParent.transform.GetChild(0).GetComponent<Animator>().enabled = true;

        // The 12 is added to each part's existing order, so the parts keep their order relative to
        // each other.
        foreach (var sp in puppetFishParent.transform.GetChild(0).GetComponentsInChildren<SpriteRenderer>())
        {
            sp.sortingOrder += 12;
        }

        yield return new WaitForSeconds(0.25f);

        // Arrows whose sprite was hidden above get their BoxCollider2D switched off again after
        // this blanket enable.
        foreach (var col in fishDescriptionBanner.GetComponentsInChildren<Collider2D>())
        {
            col.enabled = true;
        }

        if (arrowsFishDescription.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled == false)
        {
            arrowsFishDescription.transform.GetChild(0).GetComponent<BoxCollider2D>().enabled = false;
        }
        if (arrowsFishDescription.transform.GetChild(1).GetComponent<SpriteRenderer>().enabled == false)
        {
            arrowsFishDescription.transform.GetChild(1).GetComponent<BoxCollider2D>().enabled = false;
        }
    }

    /// <summary>
    /// The press shrinks the button to 80% with its Animator off; the release restores the size
    /// saved in Start.
    /// </summary>
    private void OnMouseDown()
    {
        GetComponent<Animator>().enabled = false;
        transform.localScale *= 0.8f;
    }
    private void OnMouseUp()
    {
        transform.localScale = originalSize;
        GetComponent<Animator>().enabled = true;

        if (EncryptedPlayerPrefs.GetString("FishNumbers")[fishNumber] != ('0'))
        {
            StartCoroutine(ActivateDescription());
        }
    }
}
