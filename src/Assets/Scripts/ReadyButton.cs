/*
 * Drives the ready button for one gear category. On enable it sizes the label by language and
 * calls CheckGear, which clears a bait selection with no stock left. CheckGear then either
 * activates the button with a repeating bounce animation or greys it out, depending on whether
 * rod, line and bait are all chosen. Releasing the button spends one bait, starts the catch
 * through GameLogic and moves the category button to phase 2. It also updates the tutorial, launch
 * and share counters.
 */
using System.Collections;
using UnityEngine;

public class ReadyButton : MonoBehaviour
{
    /// <summary>
    /// Scale captured in Start, restored on release after the 0.8 press shrink.
    /// </summary>
    Vector3 originalSize;
    /// <summary>
    /// One-based category index; catButtons is read at gearCat - 1.
    /// </summary>
    public int gearCat;
    public GameObject mainMenu;
    public GameObject[] catButtons;
    public CancelGear cancelGear;
    public Material pixelPerfect, blackWhite;
    public Transform puppetParent;

    void OnEnable()
    {
        // Language values 3 and 4 get a smaller label size.
        if (PlayerPrefs.GetInt("language") == 3 || PlayerPrefs.GetInt("language") == 4)
            transform.GetChild(0).GetComponent<EasyFontTextMesh>().Size = 0.45f;

        else
            transform.GetChild(0).GetComponent<EasyFontTextMesh>().Size = 0.63f;

        CheckGear();
    }

    void Start()
    {
        originalSize = transform.localScale;
    }

    public void CheckGear()
    {
        // A selected bait whose quantity reached 0 is deselected as -1, which keeps the button
        // disabled below.
        if (EncryptedPlayerPrefs.GetInt("BaitQuantity" + EncryptedPlayerPrefs.GetInt("SelectedBait" + gearCat)) == 0)
        {
            EncryptedPlayerPrefs.SetInt("SelectedBait" + gearCat, -1);

            if (puppetParent.childCount != 0)
                puppetParent.GetChild(0).GetChild(0).GetChild(9).GetChild(3).GetComponent<SpriteRenderer>().sprite = null;
        }

        // Ready only when rod and line slots are nonzero and a bait is selected.
        if (EncryptedPlayerPrefs.GetInt("SlotSelectedRod" + gearCat) != 0 && EncryptedPlayerPrefs.GetInt("SlotSelectedLine" + gearCat) != 0 &&
            EncryptedPlayerPrefs.GetInt("SelectedBait" + gearCat) != -1)
        {
            GetComponent<Animator>().enabled = true;
            GetComponent<BoxCollider2D>().enabled = true;
            GetComponent<SpriteRenderer>().sharedMaterial = pixelPerfect;
            // Stops any running IdleButton loop so repeated CheckGear calls never stack bounce
            // loops.
            StopAllCoroutines();
            StartCoroutine(IdleButton());

            // At tutorial step 5 the parent's child 18 is shown while the button is usable.
            if (EncryptedPlayerPrefs.GetInt("Tutorial") == 5)
                transform.parent.GetChild(18).gameObject.SetActive(true);
        }

        else
        {
            GetComponent<Animator>().enabled = false;
            GetComponent<BoxCollider2D>().enabled = false;
            GetComponent<SpriteRenderer>().sharedMaterial = blackWhite;
            GetComponent<SpriteRenderer>().sortingOrder = 13;
        }
    }

    /// <summary>
    /// Restarts itself, triggering "Toing" every 1.5 seconds until stopped.
    /// </summary>
    IEnumerator IdleButton()
    {
        yield return new WaitForSeconds(1.5f);
        GetComponent<Animator>().SetTrigger("Toing");
        StartCoroutine(IdleButton());
    }

    IEnumerator ActivateIdle()
    {
        yield return new WaitForSeconds(0.2f);
        catButtons[gearCat - 1].GetComponent<CatsButton>().ActivateIdle();
    }

    void OnMouseDown()
    {
        GetComponent<Animator>().enabled = false;
        transform.localScale *= 0.8f;
    }

    void OnMouseUp()
    {
        transform.localScale = originalSize;
        // Spends one unit of the currently selected bait for this category.
        EncryptedPlayerPrefs.SetInt("BaitQuantity" + EncryptedPlayerPrefs.GetInt("SelectedBait" + gearCat), EncryptedPlayerPrefs.GetInt("BaitQuantity" + EncryptedPlayerPrefs.GetInt("SelectedBait" + gearCat)) - 1);
        cancelGear.StartCoroutine(cancelGear.DeactivateBanner(true));

        GameLogic.Instance.CaptureFishLogic(gearCat);

        catButtons[gearCat - 1].GetComponent<CatsButton>().phase = 2;
        StartCoroutine(ActivateIdle());

        if (EncryptedPlayerPrefs.GetInt("Tutorial") == 5)
        {
            EncryptedPlayerPrefs.SetInt("Tutorial", 6);
            transform.parent.GetChild(18).gameObject.SetActive(false);
        }

        // The first launch only creates the counter at 0; later launches increment it and store
        // the new total for this category.
        if (!EncryptedPlayerPrefs.HasKey("RodLaunches"))
            EncryptedPlayerPrefs.SetInt("RodLaunches", 0);

        else
        {
            EncryptedPlayerPrefs.SetInt("RodLaunches", EncryptedPlayerPrefs.GetInt("RodLaunches") + 1);
            EncryptedPlayerPrefs.SetInt("RodLaunchCat" + gearCat, EncryptedPlayerPrefs.GetInt("RodLaunches"));
        }

       // Counts 0 to 15 then wraps: 14 becomes 15, 15 resets to 0.
       if (EncryptedPlayerPrefs.GetInt("ShareApp") <= 14)
            EncryptedPlayerPrefs.SetInt("ShareApp", EncryptedPlayerPrefs.GetInt("ShareApp") + 1);

        else
            EncryptedPlayerPrefs.SetInt("ShareApp", 0);
    }
}
