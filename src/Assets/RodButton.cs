/*
 * Drives one rod slot on the gear screen. On enable it reads the player's level and the
 * per-category ownership and selection values from EncryptedPlayerPrefs, then restyles the button
 * and its indexed children into one of four looks: locked, buyable, owned or equipped. Each look
 * method also rewrites the locked, bought, broken and selected flags. OnMouseUp reads those flags
 * to decide whether to open the description banner or equip the rod. Equipping stores the rod id
 * for this gearCat, strips the equipped look from sibling buttons and, on the first equip,
 * advances the tutorial. Child indexes 0 to 7 and the 1-based rodType must match the prefab layout
 * and the per-rod arrays.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

// Manages rod selection, purchase, and description banner logic.
public class RodButton : MonoBehaviour {
    // Variables
    private Vector3 originalSize;
    /// <summary>
    /// Button body tints. The tag and outline colours below are given as 0 to 255 channel values
    /// divided by 255, because Color expects floats from 0 to 1.
    /// </summary>
    private Color purpleButtonColor = new Color(225f / 255f, 216f / 255f, 237f / 255f, 1f);
    private Color blueButtonColor = new Color(203f / 255f, 236f / 255f, 229f / 255f, 1f);
    private Color redButtonColor = new Color(237f / 255f, 216f / 255f, 223f / 255f, 1f);
    private Color purpleTag = new Color(127f / 255f, 99f / 255f, 185f / 255f, 1f);
    private Color redTag = new Color(202f / 255f, 1f / 255f, 105f / 255f, 1f);
    private Color greenTag = new Color(113f / 255f, 188f / 255f, 95f / 255f, 1f);
    private Color blueTag = new Color(1f / 255f, 172f / 255f, 200f / 255f, 1f);
    private Color grayOutline = new Color(122f / 255f, 122f / 255f, 122f / 255f, 1f);
    private Color blueOutLine = new Color(0f, 169f / 255f, 198f / 255f, 1f);

    /// <summary>
    /// Appended to preference keys such as "SlotSelectedRod" + gearCat and "Slot" + gearCat + "Rod"
    /// + i, so each category value keeps its own ownership and selection.
    /// </summary>
    public int gearCat;
    /// <summary>
    /// 1-based rod id, where RodLogic only handles 1 to 6. It is offset by one into the per-rod
    /// arrays, so rodType 3 reads unlockables[2], priceBuy[2] and fixedRod[2].
    /// </summary>
    public int rodType;
    /// <summary>
    /// These four flags are written together by the state methods below and read by OnMouseUp and
    /// ActivateBanner. In this class, broken is only ever assigned false.
    /// </summary>
    public bool locked;
    public bool bought;
    public bool broken;
    public bool selected;
    public TutorialButton tutorialButton;
    public GameObject fishingLineButton;
    public GameObject descriptionGearBanner;
    public GameObject puppetParent;
    public GameObject cancelDescription;
    public GameObject confirmButton;
    public GameObject equipComponents;
    public GameObject catComponents;
    public GameObject climateCircle;
    public GameObject centralTag;
    public ReadyButton readyButton;
    public SpriteRenderer readyMark;
    public GearOption gearButton;
    public Sprite coinImage;
    public EasyFontTextMesh titleText;
    public EasyFontTextMesh nameItem;
    public EasyFontTextMesh descriptionText;
    public Animator fadeOverGearEquipment;
    public Material pixelPerfect;
    public Material blackWhite;
    /// <summary>
    /// Level needed to unlock each rod. LockedComponents and ActivateBanner show it, and RodLogic
    /// compares it with the stored "Level".
    /// </summary>
    public int[] unlockables;
    public int[] priceBuy;
    public int[] priceRepair;
    /// <summary>
    /// Indexed by the stored selected rod id minus one, not by this button's rodType, when the
    /// puppet is dressed in SelectedComponents.
    /// </summary>
    public Sprite[] rodSprites;
    public Sprite[] reelSprites;
    public Sprite[] fixedRod;

    // Loads rod button logic.
    private void OnEnable() {
        // Runs every time the button becomes active, so reopening the panel reflects purchases or
        // selections made since it was last shown.
        RodLogic();
    }

    // Sets natural size original.
    private void Start() {
        // Captured once. OnMouseUp restores this value, so the 0.8 shrink from OnMouseDown never
        // compounds across taps.
        originalSize = transform.localScale;
    }

    // Sets rod button state to locked.
    private void LockedComponents() {
        locked = true;
        bought = false;
        broken = false;
        selected = false;
        // Greys the button with the blackWhite material and raises sorting orders to 12 to 14,
        // keeping the greyed layers in a fixed stacking order. Child 0 is the equipped highlight,
        // which is enabled only in SelectedComponents.
        GetComponent<SpriteRenderer>().material = blackWhite;
        GetComponent<SpriteRenderer>().sortingOrder = 12;
        transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
        transform.GetChild(1).GetComponent<SpriteRenderer>().material = blackWhite;
        transform.GetChild(1).GetComponent<SpriteRenderer>().sortingOrder = 13;
        // Font size depends on the "language" pref. Only 0 and 1 are handled; any other value
        // keeps whatever size the label already had.
        if (PlayerPrefs.GetInt("language") == 0) {
            transform.GetChild(1).GetChild(0).GetComponent<EasyFontTextMesh>().Size = 0.25f;
        } else if (PlayerPrefs.GetInt("language") == 1) {
            transform.GetChild(1).GetChild(0).GetComponent<EasyFontTextMesh>().Size = 0.23f;
        }
        transform.GetChild(1).GetChild(0).GetComponent<EasyFontTextMesh>().Text = LocalizationText.GetText("Locked");
        transform.GetChild(2).gameObject.SetActive(true);
        transform.GetChild(2).GetComponent<EasyFontTextMesh>().OutlineColor = grayOutline;
        // Concatenates the localized prefix with the level threshold. For a threshold of 10, the
        // label ends in "10".
        transform.GetChild(2).GetComponent<EasyFontTextMesh>().Text = LocalizationText.GetText("UnlockAt") + unlockables[rodType - 1];
        transform.GetChild(3).GetComponent<EasyFontTextMesh>().OutlineColor = grayOutline;
        transform.GetChild(4).GetComponent<SpriteRenderer>().material = blackWhite;
        transform.GetChild(4).GetComponent<SpriteRenderer>().sortingOrder = 13;
        // The price group is hidden, but its text is still filled, so the value is already set if
        // a later state shows it.
        transform.GetChild(5).gameObject.SetActive(false);
        transform.GetChild(5).GetChild(1).GetComponent<EasyFontTextMesh>().Text = priceBuy[rodType - 1].ToString();
        transform.GetChild(6).GetComponent<SpriteRenderer>().material = blackWhite;
        transform.GetChild(6).GetComponent<SpriteRenderer>().sortingOrder = 14;
        transform.GetChild(6).GetComponent<SpriteRenderer>().sprite = fixedRod[rodType - 1];
        for (int i = 0; i < transform.GetChild(4).childCount; i++) {
            transform.GetChild(4).GetChild(i).GetComponent<SpriteRenderer>().color = blueTag;
            transform.GetChild(4).GetChild(i).GetComponent<SpriteRenderer>().material = blackWhite;
            transform.GetChild(4).GetChild(i).GetComponent<SpriteRenderer>().sortingOrder = 13;
        }
    }

    // Sets rod button state to unlocked.
    private void UnlockComponents() {
        locked = false;
        bought = false;
        broken = false;
        selected = false;
        GetComponent<SpriteRenderer>().material = pixelPerfect;
        GetComponent<SpriteRenderer>().color = purpleButtonColor;
        transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
        transform.GetChild(1).GetComponent<SpriteRenderer>().color = purpleTag;
        transform.GetChild(1).GetComponent<SpriteRenderer>().material = pixelPerfect;
        transform.GetChild(1).GetChild(0).GetComponent<EasyFontTextMesh>().Size = 0.25f;
        // Buyable state: purple tints and a "Buy" label. The price group (child 5) is shown.
        transform.GetChild(1).GetChild(0).GetComponent<EasyFontTextMesh>().Text = LocalizationText.GetText("Buy");
        transform.GetChild(2).gameObject.SetActive(false);
        transform.GetChild(3).GetComponent<EasyFontTextMesh>().OutlineColor = purpleTag;
        transform.GetChild(4).GetComponent<SpriteRenderer>().material = pixelPerfect;
        transform.GetChild(4).GetComponent<SpriteRenderer>().color = purpleTag;
        transform.GetChild(5).gameObject.SetActive(true);
        transform.GetChild(5).GetChild(1).GetComponent<EasyFontTextMesh>().Text = priceBuy[rodType - 1].ToString("N0");
        // The rod picture stays greyed until the rod is bought, even though the rest of the button
        // is in colour.
        transform.GetChild(6).GetComponent<SpriteRenderer>().material = blackWhite;
        transform.GetChild(6).GetComponent<SpriteRenderer>().sprite = fixedRod[rodType - 1];
        for (int i = 0; i < transform.GetChild(4).childCount; i++) {
            transform.GetChild(4).GetChild(i).GetComponent<SpriteRenderer>().color = purpleTag;
            transform.GetChild(4).GetChild(i).GetComponent<SpriteRenderer>().material = pixelPerfect;
        }
    }

    // Sets rod button state to owned, not selected.
    private void NoSelectedComponents() {
        locked = false;
        bought = true;
        broken = false;
        selected = false;
        GetComponent<SpriteRenderer>().material = pixelPerfect;
        GetComponent<SpriteRenderer>().color = blueButtonColor;
        // Owned but not equipped: blue tints, the highlight off and an "Equip" label.
        transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
        transform.GetChild(1).GetComponent<SpriteRenderer>().color = blueTag;
        transform.GetChild(1).GetComponent<SpriteRenderer>().material = pixelPerfect;
        transform.GetChild(1).GetChild(0).GetComponent<EasyFontTextMesh>().Size = 0.25f;
        transform.GetChild(1).GetChild(0).GetComponent<EasyFontTextMesh>().Text = LocalizationText.GetText("Equip");
        transform.GetChild(2).gameObject.SetActive(false);
        transform.GetChild(3).GetComponent<EasyFontTextMesh>().OutlineColor = blueOutLine;
        transform.GetChild(4).GetComponent<SpriteRenderer>().material = pixelPerfect;
        transform.GetChild(4).GetComponent<SpriteRenderer>().color = blueTag;
        transform.GetChild(5).gameObject.SetActive(false);
        transform.GetChild(5).GetChild(1).GetComponent<EasyFontTextMesh>().Text = priceBuy[rodType - 1].ToString();
        transform.GetChild(6).GetComponent<SpriteRenderer>().material = pixelPerfect;
        transform.GetChild(6).GetComponent<SpriteRenderer>().sprite = fixedRod[rodType - 1];
        for (int i = 0; i < transform.GetChild(4).childCount; i++) {
            transform.GetChild(4).GetChild(i).GetComponent<SpriteRenderer>().color = blueTag;
            transform.GetChild(4).GetChild(i).GetComponent<SpriteRenderer>().material = pixelPerfect;
        }
    }

    // Sets rod button state to owned, selected.
    private void SelectedComponents() {
        locked = false;
        bought = true;
        broken = false;
        selected = true;
        GetComponent<SpriteRenderer>().material = pixelPerfect;
        GetComponent<SpriteRenderer>().color = blueButtonColor;
        transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
        transform.GetChild(1).GetComponent<SpriteRenderer>().color = greenTag;
        transform.GetChild(1).GetComponent<SpriteRenderer>().material = pixelPerfect;
        transform.GetChild(1).GetChild(0).GetComponent<EasyFontTextMesh>().Size = 0.25f;
        transform.GetChild(1).GetChild(0).GetComponent<EasyFontTextMesh>().Text = LocalizationText.GetText("Ready");
        transform.GetChild(2).gameObject.SetActive(false);
        transform.GetChild(3).GetComponent<EasyFontTextMesh>().OutlineColor = blueOutLine;
        transform.GetChild(4).GetComponent<SpriteRenderer>().material = pixelPerfect;
        transform.GetChild(4).GetComponent<SpriteRenderer>().color = blueTag;
        transform.GetChild(5).gameObject.SetActive(false);
        transform.GetChild(5).GetChild(1).GetComponent<EasyFontTextMesh>().Text = priceBuy[rodType - 1].ToString();
        transform.GetChild(6).GetComponent<SpriteRenderer>().material = pixelPerfect;
        transform.GetChild(6).GetComponent<SpriteRenderer>().sprite = fixedRod[rodType - 1];
        // Besides restyling the button, the equipped state dresses the shared puppet. It sets the
        // Animator bool "Equipped" and swaps the rod and reel sprites using the stored selected
        // rod id, which is 1-based, so a stored 2 picks element 1.
        puppetParent.transform.GetChild(0).GetChild(0).GetComponent<Animator>().SetBool("Equipped", true);
        puppetParent.transform.GetChild(0).GetChild(0).GetChild(0).GetChild(0).GetComponent<SpriteRenderer>().sprite = rodSprites[EncryptedPlayerPrefs.GetInt("SlotSelectedRod" + gearCat) - 1];
        puppetParent.transform.GetChild(0).GetChild(0).GetChild(0).GetChild(0).GetChild(0).GetComponent<SpriteRenderer>().sprite = reelSprites[EncryptedPlayerPrefs.GetInt("SlotSelectedRod" + gearCat) - 1];
        // The line child under the rod is switched on only when a line is stored for this
        // category. Nothing here switches it off.
        if (EncryptedPlayerPrefs.GetInt("SlotSelectedLine" + gearCat) != 0) {
            puppetParent.transform.GetChild(0).GetChild(0).GetChild(0).GetChild(0).GetChild(1).gameObject.SetActive(true);
        }
        // Refreshes the ready button, stops the gear button's "Toing" animation, resets its sprite
        // to normal and shows the ready mark.
        readyButton.CheckGear();
        gearButton.GetComponent<Animator>().SetBool("Toing", false);
        gearButton.GetComponent<SpriteRenderer>().sprite = gearButton.normal;
        readyMark.enabled = true;
        for (int i = 0; i < transform.GetChild(4).childCount; i++) {
            transform.GetChild(4).GetChild(i).GetComponent<SpriteRenderer>().color = blueTag;
            transform.GetChild(4).GetChild(i).GetComponent<SpriteRenderer>().material = pixelPerfect;
        }
    }

    // Applies logic depending on current rod unlocked/equipped.
    public void RodLogic() {
        // Only the pass whose index matches rodType does anything, and the i == 6 branch acts only
        // when rodType is 6. A rodType outside 1 to 6 calls no state method, so the flags and
        // visuals keep their previous values.
        for (int i = 1; i < 7; i++) {
            if (i < 6) {
                if (rodType == i) {
                    // The checks run in order. A level below the threshold means locked. Otherwise
                    // a stored ownership value of 0 means buyable. Otherwise a match with the
                    // selected id means equipped, and anything else means owned.
                    if (EncryptedPlayerPrefs.GetInt("Level") < unlockables[i - 1]) {
                        LockedComponents();
                    } else if (EncryptedPlayerPrefs.GetInt("Slot" + gearCat + "Rod" + i) == 0) {
                        UnlockComponents();
                    } else if (EncryptedPlayerPrefs.GetInt("SlotSelectedRod" + gearCat) == rodType) {
                        SelectedComponents();
                    } else {
                        NoSelectedComponents();
                    }
                }
            } else if (rodType == 6) {
                // Rod 6 differs from rods 1 to 5. It is locked only when the level is below its
                // threshold and it is also not owned, and it can never reach the buyable state.
                // For example, with level 3, a threshold of 5 and ownership 1, it falls through to
                // the equipped or owned check.
                if (EncryptedPlayerPrefs.GetInt("Level") < unlockables[i - 1] && EncryptedPlayerPrefs.GetInt("Slot" + gearCat + "Rod" + i) == 0) {
                    LockedComponents();
                } else if (EncryptedPlayerPrefs.GetInt("SlotSelectedRod" + gearCat) == rodType) {
                    SelectedComponents();
                } else {
                    NoSelectedComponents();
                }
            }
        }
    }

    // Activates Description Banner animations and actions. Locked and Buy.
    private IEnumerator ActivateBanner() {
        // Marks the CancelDescription component with rodBool before the banner opens.
        cancelDescription.GetComponent<CancelDescription>().rodBool = true;
        // Disables every 2D collider under the grandparent, including this button and its
        // siblings, so nothing behind the banner can be tapped while it is open. Nothing in this
        // class turns them back on.
        foreach (Collider2D col in transform.parent.parent.GetComponentsInChildren<Collider2D>()) {
            col.enabled = false;
        }
        if (locked) {
            // Locked path: the confirm button only acknowledges with "Ok", and the central tag
            // hides the coin and price while showing the level message (child 2).
            confirmButton.GetComponent<ConfirmButton>().locked = true;
            confirmButton.transform.GetChild(0).GetComponent<EasyFontTextMesh>().Size = 0.63f;
            confirmButton.transform.GetChild(0).GetComponent<EasyFontTextMesh>().Text = LocalizationText.GetText("Ok");
            titleText.Text = LocalizationText.GetText("ItsLocked");
            equipComponents.gameObject.SetActive(true);
            equipComponents.transform.GetChild(0).localScale = Vector3.one;
            equipComponents.transform.GetChild(0).localPosition = new Vector3(-0.047f, -0.092f, 0f);
            equipComponents.transform.GetChild(0).GetComponent<SpriteRenderer>().material = blackWhite;
            equipComponents.transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = fixedRod[rodType - 1];
            equipComponents.transform.GetChild(1).GetComponent<SpriteRenderer>().material = blackWhite;
            equipComponents.transform.GetChild(2).gameObject.SetActive(false);
            equipComponents.transform.GetChild(3).gameObject.SetActive(false);
            catComponents.gameObject.SetActive(false);
            climateCircle.gameObject.SetActive(false);
            centralTag.transform.GetChild(0).gameObject.SetActive(false);
            centralTag.transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = coinImage;
            centralTag.transform.GetChild(1).gameObject.SetActive(false);
            // Filled even though hidden, matching the buyable path so the tag's text is always
            // current.
            centralTag.transform.GetChild(1).GetComponent<EasyFontTextMesh>().Text = priceBuy[rodType - 1].ToString();
            centralTag.transform.GetChild(2).gameObject.SetActive(true);
            if (PlayerPrefs.GetInt("language") == 0) {
                centralTag.transform.GetChild(2).GetComponent<EasyFontTextMesh>().Size = 0.41f;
            } else if (PlayerPrefs.GetInt("language") == 1) {
                centralTag.transform.GetChild(2).GetComponent<EasyFontTextMesh>().Size = 0.35f;
            }
            centralTag.transform.GetChild(3).GetComponent<SpriteRenderer>().material = blackWhite;
            centralTag.transform.GetChild(4).GetComponent<SpriteRenderer>().material = blackWhite;
            centralTag.transform.GetChild(5).GetComponent<SpriteRenderer>().material = blackWhite;
            // The item name is copied from this button's own label (child 3) rather than looked up
            // again.
            nameItem.Text = transform.GetChild(3).GetComponent<EasyFontTextMesh>().Text;
            // Reads as the localized "ReachLevel" text, then the threshold, then "ToUnlock". A
            // threshold of 10 puts "10" between the two pieces.
            descriptionText.Text = LocalizationText.GetText("ReachLevel") + unlockables[rodType - 1] + LocalizationText.GetText("ToUnlock");
        } else if (!bought) {
            // Hands the purchase details to ConfirmButton: price, buyType 2, category and rod id.
            // The purchase itself happens in that component when it is confirmed.
            confirmButton.GetComponent<ConfirmButton>().buy = true;
            confirmButton.GetComponent<ConfirmButton>().priceCost = priceBuy[rodType - 1];
            confirmButton.GetComponent<ConfirmButton>().buyType = 2;
            confirmButton.GetComponent<ConfirmButton>().gearcat = gearCat;
            confirmButton.GetComponent<ConfirmButton>().buyNumber = rodType;
            if (PlayerPrefs.GetInt("language") == 0) {
                confirmButton.transform.GetChild(0).GetComponent<EasyFontTextMesh>().Size = 0.63f;
            } else if (PlayerPrefs.GetInt("language") == 1) {
                confirmButton.transform.GetChild(0).GetComponent<EasyFontTextMesh>().Size = 0.5f;
            }
            confirmButton.transform.GetChild(0).GetComponent<EasyFontTextMesh>().Text = LocalizationText.GetText("Buy");
            titleText.Text = LocalizationText.GetText("BuythisItem");
            equipComponents.gameObject.SetActive(true);
            equipComponents.transform.GetChild(0).localScale = Vector3.one;
            equipComponents.transform.GetChild(0).localPosition = new Vector3(-0.047f, -0.092f, 0f);
            equipComponents.transform.GetChild(0).GetComponent<SpriteRenderer>().material = pixelPerfect;
            equipComponents.transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = fixedRod[rodType - 1];
            equipComponents.transform.GetChild(1).GetComponent<SpriteRenderer>().material = pixelPerfect;
            equipComponents.transform.GetChild(2).gameObject.SetActive(false);
            equipComponents.transform.GetChild(3).gameObject.SetActive(false);
            catComponents.gameObject.SetActive(false);
            climateCircle.gameObject.SetActive(false);
            centralTag.transform.GetChild(0).gameObject.SetActive(true);
            centralTag.transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = coinImage;
            centralTag.transform.GetChild(1).gameObject.SetActive(true);
            centralTag.transform.GetChild(1).GetComponent<EasyFontTextMesh>().Text = priceBuy[rodType - 1].ToString("N0");
            centralTag.transform.GetChild(2).gameObject.SetActive(false);
            // Resets the size of the level-message label, which the locked path may have changed
            // for language 1, even though the label is hidden here.
            centralTag.transform.GetChild(2).GetComponent<EasyFontTextMesh>().Size = 0.41f;
            centralTag.transform.GetChild(3).GetComponent<SpriteRenderer>().material = pixelPerfect;
            centralTag.transform.GetChild(4).GetComponent<SpriteRenderer>().material = pixelPerfect;
            centralTag.transform.GetChild(5).GetComponent<SpriteRenderer>().material = pixelPerfect;
            nameItem.Text = transform.GetChild(3).GetComponent<EasyFontTextMesh>().Text;
            // The description key is built from the rod id, for example "RodDescription4" for
            // rodType 4.
            descriptionText.Text = LocalizationText.GetText("RodDescription" + rodType);
        }
        // Shows the banner, plays sound 0 and starts the grow and fade animations.
        descriptionGearBanner.SetActive(true);
        GetComponent<AudioFromAnim>().PlayAudioSFX(0, 1f);
        descriptionGearBanner.GetComponent<Animator>().SetBool("Grow", true);
        fadeOverGearEquipment.SetBool("Fade", true);
        // The confirm and cancel colliders are enabled only after 0.3 seconds, so taps during the
        // grow animation are ignored.
        yield return new WaitForSeconds(0.3f);
        confirmButton.GetComponent<BoxCollider2D>().enabled = true;
        cancelDescription.GetComponent<CircleCollider2D>().enabled = true;
    }

    // Prepares animation for touch input.
    private void OnMouseDown() {
        // The Animator is switched off first so it cannot overwrite the manual scale. The 0.8
        // factor shrinks a scale of (1,1,1) to (0.8,0.8,0.8) as press feedback.
        GetComponent<Animator>().enabled = false;
        transform.localScale *= 0.8f;
    }

    // Reverts to original size.
    private void OnMouseUp() {
        transform.localScale = originalSize;
        GetComponent<Animator>().enabled = true;
        // A locked, unbought or broken rod opens the description banner. An owned rod is equipped
        // instead.
        if (locked) {
            StartCoroutine(ActivateBanner());
        } else if (!bought) {
            StartCoroutine(ActivateBanner());
        } else if (broken) {
            StartCoroutine(ActivateBanner());
        } else if (EncryptedPlayerPrefs.GetInt("SlotSelectedRod" + gearCat) != rodType) {
            GetComponent<AudioFromAnim>().PlayAudioSFX(1, 1f);
            // Stored before SelectedComponents runs, because that method reads this key to choose
            // the puppet's rod and reel sprites.
            EncryptedPlayerPrefs.SetInt("SlotSelectedRod" + gearCat, rodType);
            // Assumes the parent's first six children each carry a RodButton. Any sibling still
            // flagged as selected gets only the highlight, tag colour and label of the owned look,
            // not a full NoSelectedComponents pass.
            for (int i = 0; i < 6; i++) {
                if (transform.parent.GetChild(i).GetComponent<RodButton>().selected) {
                    transform.parent.GetChild(i).GetComponent<RodButton>().selected = false;
                    transform.parent.GetChild(i).GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
                    transform.parent.GetChild(i).GetChild(1).GetComponent<SpriteRenderer>().color = blueTag;
                    transform.parent.GetChild(i).GetChild(1).GetChild(0).GetComponent<EasyFontTextMesh>().Text = LocalizationText.GetText("Equip");
                }
            }
            SelectedComponents();
            // On the first equip, when no "Tutorial" key exists yet, the key is written so this
            // block runs once. It then hides this button's child 7 and disables its own collider.
            // It enables the fishing line button's collider and its first two children, and tells
            // the balloon chosen by CatSizeBalloon to stop growing.
            if (!EncryptedPlayerPrefs.HasKey("Tutorial")) {
                EncryptedPlayerPrefs.SetInt("Tutorial", 1);
                transform.GetChild(7).gameObject.SetActive(false);
                GetComponent<BoxCollider2D>().enabled = false;
                fishingLineButton.GetComponent<BoxCollider2D>().enabled = true;
                fishingLineButton.transform.GetChild(0).gameObject.SetActive(true);
                fishingLineButton.transform.GetChild(1).gameObject.SetActive(true);
                GameLogic.Instance.balloons[GameLogic.Instance.tutorialTexts.CatSizeBalloon()].GetComponent<Animator>().SetBool("Grow", false);
            }
        }
    }
}
