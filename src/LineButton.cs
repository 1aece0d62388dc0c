/*
 * Controls one purchasable line button in a gear screen. On enable it reads stored progress, keyed
 * by gear category and line type, and puts the button into one of five looks: locked, for sale,
 * broken, owned or equipped. Each look method rewrites the four flags and the same fixed set of
 * child renderers and texts, so the order of this object's children is a hard dependency. A tap
 * shrinks the button while it is held. On release, a locked, unbought or broken line opens a
 * description banner and sets up the confirm button, while an owned line is stored as the selected
 * line, its siblings are deselected and the equipped look is applied.
 */
using UnityEngine;
using System.Collections;

public class LineButton : MonoBehaviour 
{
    /// <summary>
    /// Scale captured in Start and restored on mouse-up, which undoes the 0.8 shrink applied in
    /// OnMouseDown.
    /// </summary>
    Vector3 originalSize;

    //Start Variables
    public int gearCat;
    /// <summary>
    /// gearCat and lineType build the stored keys. With gearCat 2 and lineType 3, the ownership key
    /// is "Slot2Line3" and the life key is "Slot2LineLife3". lineType is 1-based and every array
    /// below is read at lineType - 1, so lineType 1 uses element 0.
    /// </summary>
    public int lineType;
    /// <summary>
    /// Only handed to the confirm button when a repair is offered; the life segments on the button
    /// are driven by the stored life value instead.
    /// </summary>
    public int maxLifeLine;

    /// <summary>
    /// These flags are rewritten by every look method. OnMouseUp and ActivateBanner read them to
    /// choose what a tap does, and sibling buttons clear selected when another line is equipped.
    /// </summary>
    public bool locked;
    public bool bought;
    public bool broken;
    public bool selected;

    public GameObject baitButton;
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
    public Sprite coinImage;

    public EasyFontTextMesh titleText;
    public EasyFontTextMesh nameItem;
    public EasyFontTextMesh descriptionText;

    public Animator fadeOverGearEquipment;

    public Material pixelPerfect;
    public Material blackWhite;

    //Variables de compra           

    private Color purpleButtonColor = new Color(225.0f/255.0f, 216.0f/255.0f, 237.0f/255.0f, 1.0f);
    /// <summary>
    /// Each tint is written as 0-255 channel values divided by 255, to fit Color's 0-1 range; the
    /// purple button tint above follows the same rule.
    /// </summary>
    private Color blueButtonColor = new Color(203.0f/255.0f, 236.0f/255.0f, 229.0f/255.0f, 1.0f);
    private Color redButtonColor = new Color(237.0f/255.0f, 216.0f/255.0f, 223.0f/255.0f, 1.0f);
    private Color purpleTag = new Color(127.0f/255.0f, 99.0f/255.0f, 185.0f/255.0f, 1.0f);
    private Color redTag = new Color(202.0f/255.0f, 1.0f/255.0f, 105.0f/255.0f, 1.0f);
    private Color greenTag = new Color(113.0f/255.0f, 188.0f/255.0f, 95.0f/255.0f, 1.0f);
    private Color blueTag = new Color(1.0f/255.0f, 172.0f/255.0f, 200.0f/255.0f, 1.0f);
    private Color grayOutline = new Color(122.0f/255.0f, 122.0f/255.0f, 122.0f/255.0f, 1.0f);
    private Color blueOutLine = new Color(0.0f, 169.0f/255.0f, 198.0f/255.0f, 1.0f);
    /// <summary>
    /// Level required for each line type. LineLogic compares it with the stored Level, and the
    /// locked texts display it.
    /// </summary>
    public int[] unlockables;
    public int[] priceBuy;
    /// <summary>
    /// Repair cost per line type, handed to the confirm button and shown in the banner when the
    /// line is broken.
    /// </summary>
    public int[] priceRepair;
    public Sprite[] fixedLine;
    public Sprite[] brokenLine;
    /// <summary>
    /// One gradient per line type. It is applied to the preview LineRenderer on equip and indexed
    /// by the stored selected line minus one.
    /// </summary>
    public Gradient[] lineColors;
    public GearOption gearButton;
    public Sprite lineBuoy;

    /// <summary>
    /// Recomputes the look every time the button becomes active, so ownership or life changes
    /// stored while it was hidden show on the next enable. On first activation OnEnable runs before
    /// Start, so originalSize is not yet captured when this first executes.
    /// </summary>
    void OnEnable()
    {
        LineLogic();
    }


    // Use this for initialization
    void Start () 
    {
        originalSize = gameObject.transform.localScale;
        
    }

    /// <summary>
    /// Greys the button: blackWhite goes on the body, tag, life indicator and icon, the price group
    /// is hidden, and the status text shows the unlock level, e.g. the "UnlockAt" text followed by
    /// unlockables[lineType - 1]. This is the only look that raises sorting orders, to 14, 15 and
    /// 16.
    /// </summary>
    private void LockedComponents()
    {
        locked = true;
        bought = false;
        broken = false;
        selected = false;
        GetComponent<SpriteRenderer>().material = blackWhite;
        GetComponent<SpriteRenderer>().sortingOrder = 14;
        // Child 0 is a highlight that only SelectedComponents turns on.
        transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
        transform.GetChild(1).GetComponent<SpriteRenderer>().material = blackWhite;
        transform.GetChild(1).GetComponent<SpriteRenderer>().sortingOrder = 16;

        // Languages 0 and 1 get different label sizes; for any other value the size stays as the
        // previous look left it.
        if (PlayerPrefs.GetInt("language") == 0)
        {
            transform.GetChild(1).GetChild(0).GetComponent<EasyFontTextMesh>().Size = 0.25f;
        }
        else if (PlayerPrefs.GetInt("language") == 1)
        {
            transform.GetChild(1).GetChild(0).GetComponent<EasyFontTextMesh>().Size = 0.23f;
        }
         
        transform.GetChild(1).GetChild(0).GetComponent<EasyFontTextMesh>().Text = LocalizationText.GetText("Locked");
        transform.GetChild(2).gameObject.SetActive(true);
        transform.GetChild(2).GetComponent<EasyFontTextMesh>().OutlineColor = grayOutline;
        transform.GetChild(2).GetComponent<EasyFontTextMesh>().Text = LocalizationText.GetText("UnlockAt") + unlockables[lineType - 1]; 
        transform.GetChild(3).GetComponent<EasyFontTextMesh>().OutlineColor = grayOutline; 
        transform.GetChild(4).GetComponent<SpriteRenderer>().material = blackWhite;
        transform.GetChild(4).GetComponent<SpriteRenderer>().sortingOrder = 16;
        transform.GetChild(5).gameObject.SetActive(false);
        // The price text is written even though its group was just hidden.
        transform.GetChild(5).GetChild(1).GetComponent<EasyFontTextMesh>().Text = priceBuy[lineType - 1].ToString("N0");
        transform.GetChild(6).GetComponent<SpriteRenderer>().material = blackWhite;
        transform.GetChild(6).GetComponent<SpriteRenderer>().sortingOrder = 15;
        transform.GetChild(6).GetComponent<SpriteRenderer>().sprite = fixedLine[lineType - 1];

        // Child 4's children are the life segments. In this look all of them are greyed, whatever
        // life is stored.
        for (int i = 0; i < transform.GetChild(4).childCount; i++)
        {
            transform.GetChild(4).GetChild(i).GetComponent<SpriteRenderer>().color = blueTag;
            transform.GetChild(4).GetChild(i).GetComponent<SpriteRenderer>().material = blackWhite;
            transform.GetChild(4).GetChild(i).GetComponent<SpriteRenderer>().sortingOrder = 16;
        }   
    }

    /// <summary>
    /// For-sale look: purple tints, a "Buy" label and the visible price group with priceBuy
    /// formatted by "N0", so 1500 shows with a group separator. The icon stays on blackWhite
    /// because the line is not owned.
    /// </summary>
    private void UnlockComponents()
    {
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
         
        transform.GetChild(1).GetChild(0).GetComponent<EasyFontTextMesh>().Text = LocalizationText.GetText("Buy");
        transform.GetChild(2).gameObject.SetActive(false);
        transform.GetChild(3).GetComponent<EasyFontTextMesh>().OutlineColor = purpleTag;
        transform.GetChild(4).GetComponent<SpriteRenderer>().material = pixelPerfect;
        transform.GetChild(4).GetComponent<SpriteRenderer>().color = purpleTag;
        transform.GetChild(5).gameObject.SetActive(true);
        transform.GetChild(5).GetChild(1).GetComponent<EasyFontTextMesh>().Text = priceBuy[lineType - 1].ToString("N0");
        transform.GetChild(6).GetComponent<SpriteRenderer>().material = blackWhite;
        transform.GetChild(6).GetComponent<SpriteRenderer>().sprite = fixedLine[lineType - 1];

        for (int i = 0; i < transform.GetChild(4).childCount; i++)
        {
            transform.GetChild(4).GetChild(i).GetComponent<SpriteRenderer>().color = purpleTag;
            transform.GetChild(4).GetChild(i).GetComponent<SpriteRenderer>().material = pixelPerfect;
        }   
    }

    /// <summary>
    /// Owned line with no life left: red tints, a "Repair" label, the "Broken" status text, the
    /// broken sprite from brokenLine, and every life segment greyed.
    /// </summary>
    private void BrokenComponents()
    {
        locked = false;
        bought = true;
        broken = true;
        selected = false;
        GetComponent<SpriteRenderer>().material = pixelPerfect;
        GetComponent<SpriteRenderer>().color = redButtonColor;
        transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
        transform.GetChild(1).GetComponent<SpriteRenderer>().color = redTag;
        transform.GetChild(1).GetComponent<SpriteRenderer>().material = pixelPerfect;
        transform.GetChild(1).GetChild(0).GetComponent<EasyFontTextMesh>().Size = 0.25f;
         
        transform.GetChild(1).GetChild(0).GetComponent<EasyFontTextMesh>().Text = LocalizationText.GetText("Repair");
        transform.GetChild(2).gameObject.SetActive(true);
        transform.GetChild(2).GetComponent<EasyFontTextMesh>().OutlineColor = redTag;
        transform.GetChild(2).GetComponent<EasyFontTextMesh>().Text = LocalizationText.GetText("Broken");
        transform.GetChild(3).GetComponent<EasyFontTextMesh>().OutlineColor = redTag;
        transform.GetChild(4).GetComponent<SpriteRenderer>().material = pixelPerfect;
        transform.GetChild(4).GetComponent<SpriteRenderer>().color = redTag;
        transform.GetChild(5).gameObject.SetActive(false);
        transform.GetChild(5).GetChild(1).GetComponent<EasyFontTextMesh>().Text = priceBuy[lineType - 1].ToString("N0");
        transform.GetChild(6).GetComponent<SpriteRenderer>().material = pixelPerfect;
        transform.GetChild(6).GetComponent<SpriteRenderer>().sprite = brokenLine[lineType - 1];

        for (int i = 0; i < transform.GetChild(4).childCount; i++)
        {
            transform.GetChild(4).GetChild(i).GetComponent<SpriteRenderer>().color = blueTag;
            transform.GetChild(4).GetChild(i).GetComponent<SpriteRenderer>().material = blackWhite;
        }   
    }

    /// <summary>
    /// Owned, working but not equipped: blue tints and an "Equip" label, with life segments lit up
    /// to the stored life count.
    /// </summary>
    private void NoSelectedComponents()
    {
        locked = false;
        bought = true;
        broken = false;
        selected = false;
        GetComponent<SpriteRenderer>().material = pixelPerfect;
        GetComponent<SpriteRenderer>().color = blueButtonColor;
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
        transform.GetChild(5).GetChild(1).GetComponent<EasyFontTextMesh>().Text = priceBuy[lineType - 1].ToString("N0");
        transform.GetChild(6).GetComponent<SpriteRenderer>().material = pixelPerfect;
        transform.GetChild(6).GetComponent<SpriteRenderer>().sprite = fixedLine[lineType - 1];
        
        // Segment i is lit when i <= life - 1. With life 3 and five segments, i = 0, 1 and 2 get
        // pixelPerfect and i = 3 and 4 get blackWhite. A life of 0 or below lights none, and a
        // life above the segment count lights them all.
        for (int i = 0; i < transform.GetChild(4).childCount; i++)
        {     
            if (i <= EncryptedPlayerPrefs.GetInt("Slot" + gearCat + "LineLife" + lineType) - 1)
            {
                transform.GetChild(4).GetChild(i).GetComponent<SpriteRenderer>().color = blueTag;
                transform.GetChild(4).GetChild(i).GetComponent<SpriteRenderer>().material = pixelPerfect;
            }
            else 
            {
                transform.GetChild(4).GetChild(i).GetComponent<SpriteRenderer>().color = blueTag;
                transform.GetChild(4).GetChild(i).GetComponent<SpriteRenderer>().material = blackWhite;
            }
        }
    }

	/// <summary>
	/// Equipped look: the same life display as the owned look, plus the highlight and a green
	/// "Ready" tag. It also updates the shared preview under puppetParent, the ready button and the
	/// gear button. The gradient is picked from the stored selected line, so that key must already
	/// equal lineType before this runs; LineLogic only calls it when they match, and OnMouseUp
	/// stores the key first.
	/// </summary>
	private void SelectedComponents()
    {
        locked = false;
        bought = true;
        broken = false;
        selected = true;
        GetComponent<SpriteRenderer>().material = pixelPerfect;
        GetComponent<SpriteRenderer>().color = blueButtonColor;
        transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
        transform.GetChild(1).GetComponent<SpriteRenderer>().color = greenTag;
        transform.GetChild(1).GetComponent<SpriteRenderer>().sharedMaterial = pixelPerfect;
        transform.GetChild(1).GetChild(0).GetComponent<EasyFontTextMesh>().Size = 0.25f;
         
        transform.GetChild(1).GetChild(0).GetComponent<EasyFontTextMesh>().Text = LocalizationText.GetText("Ready");
        transform.GetChild(2).gameObject.SetActive(false);
        transform.GetChild(3).GetComponent<EasyFontTextMesh>().OutlineColor = blueOutLine;
        transform.GetChild(4).GetComponent<SpriteRenderer>().material = pixelPerfect;
        transform.GetChild(4).GetComponent<SpriteRenderer>().color = blueTag;
        transform.GetChild(5).gameObject.SetActive(false);
        transform.GetChild(5).GetChild(1).GetComponent<EasyFontTextMesh>().Text = priceBuy[lineType - 1].ToString("N0");
        transform.GetChild(6).GetComponent<SpriteRenderer>().material = pixelPerfect;
        transform.GetChild(6).GetComponent<SpriteRenderer>().sprite = fixedLine[lineType - 1];

        for (int i = 0; i < transform.GetChild(4).childCount; i++)
        {     
            // The life count is read from storage on every iteration, using the same key as in
            // NoSelectedComponents.
            if (i <= EncryptedPlayerPrefs.GetInt("Slot" + gearCat + "LineLife" + lineType) - 1)
            {
                transform.GetChild(4).GetChild(i).GetComponent<SpriteRenderer>().color = blueTag;
                transform.GetChild(4).GetChild(i).GetComponent<SpriteRenderer>().material = pixelPerfect;
            }
            else 
            {
                transform.GetChild(4).GetChild(i).GetComponent<SpriteRenderer>().color = blueTag;
                transform.GetChild(4).GetChild(i).GetComponent<SpriteRenderer>().material = blackWhite;
            }
        }

        // The preview object at this fixed child path is shown only when SlotSelectedRod for this
        // category is nonzero. The renderer at child 3 of child 9 is enabled only if SelectedBait
        // is also not -1. Neither is switched off here.
        if (EncryptedPlayerPrefs.GetInt("SlotSelectedRod" + gearCat) != 0)
        {
            puppetParent.transform.GetChild(0).GetChild(0).GetChild(0).GetChild(0).GetChild(1).gameObject.SetActive(true);
            if (EncryptedPlayerPrefs.GetInt("SelectedBait" + gearCat) != -1)
            {
                puppetParent.transform.GetChild(0).GetChild(0).GetChild(9).GetChild(3).GetComponent<SpriteRenderer>().enabled = true;
            }
        }   
        // The buoy sprite and the gradient are set whether or not the rod check passed.
        puppetParent.transform.GetChild(0).GetChild(0).GetChild(9).GetChild(5).GetComponent<SpriteRenderer>().sprite = lineBuoy;
        // The stored selected line must lie between 1 and lineColors.Length for this index to be
        // valid.
        puppetParent.transform.GetChild(0).GetChild(0).GetChild(0).GetChild(0).GetChild(1).GetComponent<LineRenderer>().colorGradient = lineColors[EncryptedPlayerPrefs.GetInt("SlotSelectedLine" + gearCat) - 1];
        // Lets the ready button re-check the gear after this change. The gear button's "Toing"
        // animation is then stopped, its normal sprite restored and the ready mark shown.
        readyButton.CheckGear();
        gearButton.GetComponent<Animator>().SetBool("Toing", false);
        gearButton.GetComponent<SpriteRenderer>().sprite = gearButton.normal;
        readyMark.enabled = true;
    }

    /// <summary>
    /// Picks the look from stored values in priority order: locked by level, not owned (ownership
    /// key is 0), broken (life &lt;= 0), equipped (selected line equals lineType), and otherwise
    /// owned. Example: with unlockables[1] = 5 and Level 7, a lineType 2 button that is owned, has
    /// life 2 and sits in a category whose selected line is 4 ends in NoSelectedComponents.
    /// </summary>
    public void LineLogic()
    {
        // Only the iteration whose i equals lineType does any work, so for lineType 1 to 6 exactly
        // one look method runs per call; any other lineType runs none.
        for (int i = 1; i < 7; i++)
        {
            if (i < 6)
            {
                if (lineType == i)
                {
                    if (EncryptedPlayerPrefs.GetInt("Level") < unlockables[i - 1])
                    {
                        LockedComponents();
                    }
                    else if (EncryptedPlayerPrefs.GetInt("Slot"+ gearCat + "Line" + lineType) == 0) 
                    {
                        UnlockComponents();
                    }
                    else if (EncryptedPlayerPrefs.GetInt("Slot" + gearCat + "LineLife" + lineType) <= 0) 
                    {
                        BrokenComponents();
                    }
                    else if (EncryptedPlayerPrefs.GetInt("SlotSelectedLine" + gearCat) == lineType)
                    {
                        SelectedComponents();
                    }
                    else
                    {
                        NoSelectedComponents();
                    }
                }
            }
            else if (lineType == 6)
            {
                // Type 6 has no for-sale branch. It is locked only while the level is too low and
                // it is not owned. Once the level is reached, or if it is already owned, it goes
                // straight to the life and selection checks, so with life 0 it shows as broken.
                if (EncryptedPlayerPrefs.GetInt("Level") < unlockables[i - 1] && EncryptedPlayerPrefs.GetInt("Slot"+ gearCat + "Line" + lineType) == 0)
                {
                    LockedComponents();
                }
                else if (EncryptedPlayerPrefs.GetInt("Slot" + gearCat + "LineLife" + lineType) <= 0) 
                {
                    BrokenComponents();
                }
                else if (EncryptedPlayerPrefs.GetInt("SlotSelectedLine" + gearCat) == lineType)
                {
                    SelectedComponents();
                }
                else
                {
                    NoSelectedComponents();
                }
            }
        }
    }

    /// <summary>
    /// Fills the shared description banner and the confirm button for the current flags, then shows
    /// the banner. Every Collider2D under this button's grandparent, this one included, is disabled
    /// first, which blocks taps on them while the banner is up. After 0.3 seconds, only tutorial
    /// steps 2 and 9 re-enable any colliders here. If none of locked, not bought or broken holds,
    /// no content is written but the sound and banner still play.
    /// </summary>
    private IEnumerator ActivateBanner()
    {
        cancelDescription.GetComponent<CancelDescription>().linesBool = true;
        
        Collider2D[] allColliders;

        allColliders = transform.parent.parent.GetComponentsInChildren<Collider2D>();

        foreach (Collider2D col in allColliders)
        {
            col.enabled = false;
        }

        if (locked)
        {
            // Locked banner: the confirm button is flagged locked with an "Ok" label, the icon and
            // tag art are greyed, the price is hidden and central child 2 is shown. The
            // description is "ReachLevel" plus the level plus "ToUnlock".
            confirmButton.GetComponent<ConfirmButton>().locked = true;
            confirmButton.transform.GetChild(0).GetComponent<EasyFontTextMesh>().Size = 0.63f;
             
            confirmButton.transform.GetChild(0).GetComponent<EasyFontTextMesh>().Text = LocalizationText.GetText("Ok");
            titleText.Text = LocalizationText.GetText("ItsLocked");
            equipComponents.gameObject.SetActive(true);
            equipComponents.transform.GetChild(0).localScale = Vector3.one;
            equipComponents.transform.GetChild(0).localPosition = new Vector3(0.15f, 0.06f, 0.0f);
            equipComponents.transform.GetChild(0).GetComponent<SpriteRenderer>().material = blackWhite;
            equipComponents.transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = fixedLine[lineType - 1];
            equipComponents.transform.GetChild(1).GetComponent<SpriteRenderer>().material = blackWhite;
            equipComponents.transform.GetChild(2).gameObject.SetActive(false);
            equipComponents.transform.GetChild(3).gameObject.SetActive(false);
            catComponents.gameObject.SetActive(false);
            climateCircle.gameObject.SetActive(false);
            centralTag.transform.GetChild(0).gameObject.SetActive(false);
            // The coin sprite and price are still assigned although both objects are hidden in
            // this case.
            centralTag.transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = coinImage;
            centralTag.transform.GetChild(1).gameObject.SetActive(false);
            centralTag.transform.GetChild(1).GetComponent<EasyFontTextMesh>().Text = priceBuy[lineType - 1].ToString("N0");
            centralTag.transform.GetChild(2).gameObject.SetActive(true);

            // Same language rule as on the button: 0 and 1 pick a size, and other values keep the
            // current one.
            if (PlayerPrefs.GetInt("language") == 0)
            {
                centralTag.transform.GetChild(2).GetComponent<EasyFontTextMesh>().Size = 0.41f;
            }
            else if (PlayerPrefs.GetInt("language") == 1)
            {
                centralTag.transform.GetChild(2).GetComponent<EasyFontTextMesh>().Size = 0.35f;
            }

            centralTag.transform.GetChild(3).GetComponent<SpriteRenderer>().material = blackWhite;
            centralTag.transform.GetChild(4).GetComponent<SpriteRenderer>().material = blackWhite;
            centralTag.transform.GetChild(5).GetComponent<SpriteRenderer>().material = blackWhite;
            // The item name is copied from this button's own child 3 text, so the banner shows
            // whatever that text currently holds.
            nameItem.Text = transform.GetChild(3).GetComponent<EasyFontTextMesh>().Text;
            descriptionText.Text = LocalizationText.GetText("ReachLevel") + unlockables[lineType-1] + LocalizationText.GetText("ToUnlock");
        }
        else if (!bought)
        {
            // Purchase setup: the confirm button gets buy set, the price from priceBuy, buyType 3,
            // this category and lineType as buyNumber. Nothing here resets locked or repair on the
            // confirm button.
            confirmButton.GetComponent<ConfirmButton>().buy = true;
            confirmButton.GetComponent<ConfirmButton>().priceCost = priceBuy[lineType - 1];
            confirmButton.GetComponent<ConfirmButton>().buyType = 3;
            confirmButton.GetComponent<ConfirmButton>().gearcat = gearCat;
            confirmButton.GetComponent<ConfirmButton>().buyNumber = lineType;

            if (PlayerPrefs.GetInt("language") == 0)
            {
                confirmButton.transform.GetChild(0).GetComponent<EasyFontTextMesh>().Size = 0.63f;
            }
            else if (PlayerPrefs.GetInt("language") == 1)
            {
                confirmButton.transform.GetChild(0).GetComponent<EasyFontTextMesh>().Size = 0.50f;
            }
             
            confirmButton.transform.GetChild(0).GetComponent<EasyFontTextMesh>().Text = LocalizationText.GetText("Buy");
            titleText.Text = LocalizationText.GetText("BuythisItem");
            equipComponents.gameObject.SetActive(true);
            equipComponents.transform.GetChild(0).localScale = Vector3.one;
            equipComponents.transform.GetChild(0).localPosition = new Vector3(0.15f, 0.06f, 0.0f);
            equipComponents.transform.GetChild(0).GetComponent<SpriteRenderer>().material = pixelPerfect;
            equipComponents.transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = fixedLine[lineType - 1];
            equipComponents.transform.GetChild(1).GetComponent<SpriteRenderer>().material = pixelPerfect;
            equipComponents.transform.GetChild(2).gameObject.SetActive(false);
            equipComponents.transform.GetChild(3).gameObject.SetActive(false);
            catComponents.gameObject.SetActive(false);
            climateCircle.gameObject.SetActive(false);
            centralTag.transform.GetChild(0).gameObject.SetActive(true);
            centralTag.transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = coinImage;
            centralTag.transform.GetChild(1).gameObject.SetActive(true);
            centralTag.transform.GetChild(1).GetComponent<EasyFontTextMesh>().Text = priceBuy[lineType - 1].ToString("N0");
            centralTag.transform.GetChild(2).gameObject.SetActive(false);
            centralTag.transform.GetChild(2).GetComponent<EasyFontTextMesh>().Size = 0.41f;
            centralTag.transform.GetChild(3).GetComponent<SpriteRenderer>().material = pixelPerfect;
            centralTag.transform.GetChild(4).GetComponent<SpriteRenderer>().material = pixelPerfect;
            centralTag.transform.GetChild(5).GetComponent<SpriteRenderer>().material = pixelPerfect;
            nameItem.Text = transform.GetChild(3).GetComponent<EasyFontTextMesh>().Text;
            // The description key is built from lineType, e.g. "LineDescription3" for the third
            // line.
            descriptionText.Text = LocalizationText.GetText("LineDescription" + lineType);
        }
        else if (broken)
        {
            // Repair setup mirrors the purchase setup: repair is set, priceRepair supplies the
            // cost, and maxLifeLine is passed along.
            if (PlayerPrefs.GetInt("language") == 0)
            {
                confirmButton.transform.GetChild(0).GetComponent<EasyFontTextMesh>().Size = 0.63f;
            }
            else if (PlayerPrefs.GetInt("language") == 1)
            {
                confirmButton.transform.GetChild(0).GetComponent<EasyFontTextMesh>().Size = 0.50f;
            }
             
            confirmButton.transform.GetChild(0).GetComponent<EasyFontTextMesh>().Text = LocalizationText.GetText("Repair");
            titleText.Text = LocalizationText.GetText("ItsBroken");
            equipComponents.gameObject.SetActive(true);
            confirmButton.GetComponent<ConfirmButton>().repair = true;
            confirmButton.GetComponent<ConfirmButton>().priceCost = priceRepair[lineType - 1];
            confirmButton.GetComponent<ConfirmButton>().buyType = 3;
            confirmButton.GetComponent<ConfirmButton>().gearcat = gearCat;
            confirmButton.GetComponent<ConfirmButton>().buyNumber = lineType;
            confirmButton.GetComponent<ConfirmButton>().maxLineLife = maxLifeLine;

            equipComponents.transform.GetChild(0).localScale = Vector3.one;
            equipComponents.transform.GetChild(0).localPosition = new Vector3(0.15f, 0.06f, 0.0f);
            equipComponents.transform.GetChild(0).GetComponent<SpriteRenderer>().material = pixelPerfect;
            equipComponents.transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = brokenLine[lineType - 1];
            equipComponents.transform.GetChild(1).GetComponent<SpriteRenderer>().material = pixelPerfect;
            equipComponents.transform.GetChild(2).gameObject.SetActive(false);
            equipComponents.transform.GetChild(3).gameObject.SetActive(false);
            catComponents.gameObject.SetActive(false);
            climateCircle.gameObject.SetActive(false);
            centralTag.transform.GetChild(0).gameObject.SetActive(true);
            centralTag.transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = coinImage;
            centralTag.transform.GetChild(1).gameObject.SetActive(true);
            centralTag.transform.GetChild(1).GetComponent<EasyFontTextMesh>().Text = priceRepair[lineType - 1].ToString();
            centralTag.transform.GetChild(2).gameObject.SetActive(false);
            centralTag.transform.GetChild(2).GetComponent<EasyFontTextMesh>().Size = 0.41f;
            centralTag.transform.GetChild(3).GetComponent<SpriteRenderer>().material = pixelPerfect;
            centralTag.transform.GetChild(4).GetComponent<SpriteRenderer>().material = pixelPerfect;
            centralTag.transform.GetChild(5).GetComponent<SpriteRenderer>().material = pixelPerfect;
            nameItem.Text = transform.GetChild(3).GetComponent<EasyFontTextMesh>().Text;
            descriptionText.Text = LocalizationText.GetText("BrokenDescription");
        }

        // The sound, the banner's "Grow" and the "Fade" overlay all start at once; tutorial
        // colliders are handled only after the wait.
        GetComponent<AudioFromAnim>().PlayAudioSFX(0);
        descriptionGearBanner.SetActive(true);
        descriptionGearBanner.GetComponent<Animator>().SetBool("Grow", true);
        fadeOverGearEquipment.SetBool("Fade", true);

        // At tutorial step 2 this enables the confirm collider and its child 1; at step 9 it
        // enables the confirm and cancel colliders. At any other step every collider disabled
        // above stays off as far as this method goes.
        yield return new WaitForSeconds (0.3f); 
        if (EncryptedPlayerPrefs.GetInt("Tutorial") == 2)
        {
            confirmButton.GetComponent<BoxCollider2D>().enabled = true;
            confirmButton.transform.GetChild(1).gameObject.SetActive(true);  
        }
        else if (EncryptedPlayerPrefs.GetInt("Tutorial") == 9)
        {
            confirmButton.GetComponent<BoxCollider2D>().enabled = true;
            cancelDescription.GetComponent<CircleCollider2D>().enabled = true;
        }
    }

    /// <summary>
    /// Shrinks the button to 80% while pressed, e.g. a scale of 1 becomes 0.8. The Animator stays
    /// off until OnMouseUp restores originalSize and turns it back on.
    /// </summary>
    void OnMouseDown()
    {
        GetComponent<Animator>().enabled = false;        
        transform.localScale *= 0.8f;
    }

    void OnMouseUp()
    {
        transform.localScale = originalSize;
        GetComponent<Animator>().enabled = true;

        // These three checks run in the same order as in ActivateBanner, so the banner content
        // always matches the case that started it.
        if (locked)
        {
            StartCoroutine(ActivateBanner());
        }
        else if (!bought)
        {
            StartCoroutine(ActivateBanner());
        }
        else if (broken)
        {
            StartCoroutine(ActivateBanner());
            // For lineType 1, a tap on a broken line also hides child 7.
            if (lineType == 1)
                transform.GetChild(7).gameObject.SetActive(false);
        }
        else if (EncryptedPlayerPrefs.GetInt("SlotSelectedLine" + gearCat) != lineType)
        {
            // An owned, working line that is not already stored as selected gets equipped here.
            // Tapping the line that is already equipped falls through every branch and does
            // nothing beyond the scale reset.
            GetComponent<AudioFromAnim>().PlayAudioSFX(1);

            // Stored before SelectedComponents runs, because that method reads this key to choose
            // the line gradient.
            EncryptedPlayerPrefs.SetInt("SlotSelectedLine" + gearCat, lineType);

            // Assumes the parent's first six children each carry a LineButton. The one flagged
            // selected is switched back by hand to the owned look (highlight off, blue tag,
            // "Equip" label), and its life segments are left as they were.
            for (int i = 0; i < 6; i++)
            {
                if (transform.parent.GetChild(i).GetComponent<LineButton>().selected)
                {
                    transform.parent.GetChild(i).GetComponent<LineButton>().selected = false;
                    transform.parent.GetChild(i).GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
                    transform.parent.GetChild(i).GetChild(1).GetComponent<SpriteRenderer>().color = blueTag;
                    transform.parent.GetChild(i).GetChild(1).GetChild(0).GetComponent<EasyFontTextMesh>().Text = LocalizationText.GetText("Equip");
                    if (EncryptedPlayerPrefs.GetInt("SlotSelectedRod" + gearCat) != 0)
                    {
                        puppetParent.transform.GetChild(0).GetChild(0).GetChild(0).GetChild(0).GetChild(1).gameObject.SetActive(true);
                    }
                }
            }

            // Because the flag loop above ran first, at most this button keeps selected set among
            // the six siblings.
            SelectedComponents();

            // Tutorial step 3 moves to 4: this button's collider and child 7 are turned off, and
            // the bait button's collider and its first two children are turned on.
            if (EncryptedPlayerPrefs.GetInt("Tutorial") == 3)
            {
                EncryptedPlayerPrefs.SetInt("Tutorial", 4);
                GetComponent<BoxCollider2D>().enabled = false;
                transform.GetChild(7).gameObject.SetActive(false);
                baitButton.GetComponent<BoxCollider2D>().enabled = true;
                baitButton.transform.GetChild(0).gameObject.SetActive(true);
                baitButton.transform.GetChild(1).gameObject.SetActive(true);
            }
        }
    }
}
