/*
 * Sets up one bait slot in the gear screen and handles taps on it. On enable it reads the player
 * level, the bait quantity and the selected bait from EncryptedPlayerPrefs. From these it restyles
 * its child sprites and texts into one of four states: locked, empty, owned but not selected, or
 * selected. The locked, empty and selected flags that those methods set decide what a tap does. A
 * locked or empty slot opens the shared description banner through the ActivateBanner coroutine.
 * An owned, unselected bait is saved as the selected bait for gearCat, its siblings are
 * deselected, and the slot turns itself to selected. When baitBanner is true the slot acts as a
 * shop entry offering a pack of 10, and the code depends on a fixed child order: this transform's
 * children 0 to 11, seven BaitButton siblings under the parent, and the puppet path 0/0/9/3.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class BaitButton : MonoBehaviour
{
    /// <summary>
    /// Saved in Start and restored in OnMouseUp, after OnMouseDown has shrunk the button to 80
    /// percent.
    /// </summary>
    private Vector3 originalSize;

    /// <summary>
    /// Suffix for the per-category keys "SelectedBait", "SlotSelectedRod" and "SlotSelectedLine",
    /// and the value passed to ConfirmButton.gearcat when buying.
    /// </summary>
    public int gearCat;
    /// <summary>
    /// Index into unlockables, priceBuy, wormImages, wormBait, baitsTag and climateSymbols, and
    /// suffix of the "BaitQuantity" key; BaitLogic only styles the slot for values 0 to 6.
    /// </summary>
    public int baitType;
    /// <summary>
    /// The state methods set these three flags together, and OnMouseUp checks them in the order
    /// locked, empty, selected.
    /// </summary>
    public bool locked;
    public bool empty;
    public bool selected;
    /// <summary>
    /// In banner mode every unlocked state sets empty to true, so a tap always opens the buy banner
    /// instead of equipping.
    /// </summary>
    public bool baitBanner;
    /// <summary>
    /// Root of the character preview; the equipped bait sprite sits at child path 0/0/9/3 under it.
    /// </summary>
    public GameObject puppetParent;
    public GameObject descriptionGearBanner;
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
    /// <summary>
    /// Player level needed for each bait type, compared against the "Level" pref.
    /// </summary>
    public int[] unlockables;
    /// <summary>
    /// Coin price for each bait type, shown on the central tag and handed to
    /// ConfirmButton.priceCost.
    /// </summary>
    public int[] priceBuy;
    public Sprite[] wormImages;
    public Sprite[] wormBait;
    public SpriteRenderer[] baitsTag;
    public Sprite[] climateSymbols;
    public GearOption gearButton;

    /// <summary>
    /// The purple pair marks the empty "Buy" state, the blue pair marks owned baits and green marks
    /// the equipped one; the Button variants are lighter tints used on children 7 and 8.
    /// </summary>
    private Color purpleButtonColor = new Color(0.88235295f, 0.84705883f, 0.92941177f, 1f);
    private Color blueButtonColor = new Color(0.79607844f, 0.9254902f, 0.8980392f, 1f);
    private Color purpleColor = new Color(0.49803922f, 0.3882353f, 0.7254902f, 1f);
    private Color blueColor = new Color(0.003921569f, 0.6745098f, 0.78431374f, 1f);
    private Color greenColor = new Color(0.44313726f, 0.7372549f, 0.37254903f, 1f);

    /// <summary>
    /// Init runs before any encrypted read, and BaitLogic runs on every enable, so reopening the
    /// screen shows purchases and level-ups.
    /// </summary>
    private void OnEnable()
    {
        EncryptedPlayerPrefs.Init();

        BaitLogic();
    }

    /// <summary>
    /// Captured only once, so a later scale change made elsewhere would be undone by the next
    /// OnMouseUp.
    /// </summary>
    private void Start()
    {
        originalSize = transform.localScale;
    }

    //ESTE SE EJECUTA SI ESTÁ BLOQUEADO POR NIVEL
    void LockedComponents()
    {
        // Clears the other flags so OnMouseUp takes only the locked path.
        locked = true;
        empty = false;
        selected = false;

        // The two sprites under child 0 are the equipped highlight, hidden in every state except
        // selected.
        if (!baitBanner)
        {
            //QUITO ESTO
            for (int i = 0; i <= 1; i++)
            {
                transform.GetChild(0).GetChild(i).gameObject.GetComponent<SpriteRenderer>().enabled = false;
            }

            //LOCKED
            transform.GetChild(1).gameObject.GetComponent<SpriteRenderer>().material = blackWhite;
            transform.GetChild(1).gameObject.GetComponent<SpriteRenderer>().sortingOrder = 13;
            // Language 0 gets a larger label (0.32) than languages 1 and 2 (0.28); any other value
            // keeps the size already set.
            if (PlayerPrefs.GetInt("language") == 0)
            {
                transform.GetChild(1).GetChild(0).GetComponent<EasyFontTextMesh>().Size = 0.32f;
            }
            else if (PlayerPrefs.GetInt("language") == 1 || PlayerPrefs.GetInt("language") == 2)
            {
                transform.GetChild(1).GetChild(0).GetComponent<EasyFontTextMesh>().Size = 0.28f;
            }
            transform.GetChild(1).GetChild(0).GetComponent<EasyFontTextMesh>().Text = LocalizationText.GetText("Locked");

            transform.GetChild(4).gameObject.GetComponent<SpriteRenderer>().material = blackWhite;
            transform.GetChild(4).gameObject.GetComponent<SpriteRenderer>().sortingOrder = 15;
        }
        else
        {
            // The banner layout hides the buy content (children 0 and 1 of child 1) and shows the
            // locked label (child 2) in its place.
            transform.GetChild(1).gameObject.GetComponent<SpriteRenderer>().material = blackWhite;
            transform.GetChild(1).gameObject.GetComponent<SpriteRenderer>().sortingOrder = 13;
            //QUITO ESTO
            transform.GetChild(1).GetChild(0).gameObject.SetActive(false);
            transform.GetChild(1).GetChild(1).gameObject.SetActive(false);
            //PONGO ESTO
            transform.GetChild(1).GetChild(2).gameObject.SetActive(true);
            //LOCKED
            if (PlayerPrefs.GetInt("language") == 0)
            {
                transform.GetChild(1).GetChild(2).GetComponent<EasyFontTextMesh>().Size = 0.26f;
            }
            else if (PlayerPrefs.GetInt("language") == 1 || PlayerPrefs.GetInt("language") == 2)
            {
                transform.GetChild(1).GetChild(2).GetComponent<EasyFontTextMesh>().Size = 0.23f;
            }

            transform.GetChild(4).gameObject.GetComponent<SpriteRenderer>().material = blackWhite;
            transform.GetChild(4).gameObject.GetComponent<SpriteRenderer>().sortingOrder = 15;

            //TAG FONDO
            baitsTag[baitType].material = blackWhite;
        }

        // Swaps the quantity tag (child 2) for the unlock hint (child 3); for example an
        // unlockables entry of 5 gives the "UnlockAt2" text followed by "5".
        transform.GetChild(2).gameObject.SetActive(false);

        transform.GetChild(3).gameObject.SetActive(true);
        transform.GetChild(3).GetComponent<EasyFontTextMesh>().Text = LocalizationText.GetText("UnlockAt2") + unlockables[baitType].ToString();

        // Child 6 is dimmed with a flat gray tint rather than the grayscale material, so
        // EmptyComponents and the others later reset its color, not its material.
        transform.GetChild(6).gameObject.GetComponent<SpriteRenderer>().color = new Color(0.4f, 0.4f, 0.4f, 1f);
        transform.GetChild(6).gameObject.GetComponent<SpriteRenderer>().sortingOrder = 14;
        transform.GetChild(7).gameObject.GetComponent<SpriteRenderer>().material = blackWhite;
        transform.GetChild(7).gameObject.GetComponent<SpriteRenderer>().sortingOrder = 12;
        transform.GetChild(8).gameObject.GetComponent<SpriteRenderer>().material = blackWhite;
        transform.GetChild(8).gameObject.GetComponent<SpriteRenderer>().sortingOrder = 12;
        transform.GetChild(9).gameObject.GetComponent<SpriteRenderer>().material = blackWhite;
        transform.GetChild(9).gameObject.GetComponent<SpriteRenderer>().sortingOrder = 14;
        transform.GetChild(9).GetChild(0).gameObject.GetComponent<SpriteRenderer>().material = blackWhite;
        transform.GetChild(9).GetChild(0).gameObject.GetComponent<SpriteRenderer>().sortingOrder = 15;
        transform.GetChild(10).gameObject.GetComponent<SpriteRenderer>().material = blackWhite;
        transform.GetChild(10).gameObject.GetComponent<SpriteRenderer>().sortingOrder = 13;
    }

    //ESTE SE EJECUTA SI EL CATEGORIA ESTÁ VACIA
    void EmptyComponents()
    {
        // BaitLogic only calls this when the quantity is 0, so in the non-banner branch the tag
        // below ends up as "x00".
        locked = false;
        empty = true;
        selected = false;

        if (!baitBanner)
        {
            //QUITO ESTO
            for (int i = 0; i <= 1; i++)
            {
                transform.GetChild(0).GetChild(i).gameObject.GetComponent<SpriteRenderer>().enabled = false;
            }
            // Resets the grayscale material a previous locked state may have left on child 1.
            transform.GetChild(1).gameObject.GetComponent<SpriteRenderer>().material = pixelPerfect;

            //EMPTY
            transform.GetChild(1).GetComponent<SpriteRenderer>().color = purpleColor;

            //COMPRAR
            transform.GetChild(1).GetChild(0).GetComponent<EasyFontTextMesh>().Text = LocalizationText.GetText("Buy");
            transform.GetChild(1).GetChild(0).GetComponent<EasyFontTextMesh>().Size = 0.26f;

            //TAG NUMERO
            transform.GetChild(2).GetComponent<EasyFontTextMesh>().OutlineColor = purpleColor;
            // Quantity text: 100 or more shows "x99", 0 shows "x00", anything else shows "x" plus
            // the number, so 7 gives "x7" and 42 gives "x42".
            if (EncryptedPlayerPrefs.GetInt("BaitQuantity" + baitType) >= 100)
            {
                transform.GetChild(2).GetComponent<EasyFontTextMesh>().Text = "x99";
            }
            else if (EncryptedPlayerPrefs.GetInt("BaitQuantity" + baitType) == 0)
            {
                transform.GetChild(2).GetComponent<EasyFontTextMesh>().Text = "x0" + EncryptedPlayerPrefs.GetInt("BaitQuantity" + baitType);
            }
            else
            {
                transform.GetChild(2).GetComponent<EasyFontTextMesh>().Text = "x" + EncryptedPlayerPrefs.GetInt("BaitQuantity" + baitType);
            }

            //FONDO TAG
            transform.GetChild(4).gameObject.GetComponent<SpriteRenderer>().material = blackWhite;

            //QUITAR BLUE YA QUE ES EL DEFAULT
            transform.GetChild(6).gameObject.GetComponent<SpriteRenderer>().color = purpleColor;
            transform.GetChild(7).gameObject.GetComponent<SpriteRenderer>().color = purpleButtonColor;
            transform.GetChild(8).gameObject.GetComponent<SpriteRenderer>().color = purpleButtonColor;

            transform.GetChild(9).gameObject.GetComponent<SpriteRenderer>().material = blackWhite;
            transform.GetChild(10).gameObject.GetComponent<SpriteRenderer>().material = blackWhite;
            transform.GetChild(9).GetChild(0).gameObject.GetComponent<SpriteRenderer>().material = blackWhite;
        }
        else
        {
            //DISPONIBLE PARA COMPRAR
            transform.GetChild(1).gameObject.GetComponent<SpriteRenderer>().material = pixelPerfect;

            //COMPRAR
            transform.GetChild(1).GetChild(0).gameObject.SetActive(true);
            transform.GetChild(1).GetChild(1).gameObject.SetActive(true);
            transform.GetChild(1).GetChild(2).gameObject.SetActive(false);

            //TAG NUMERO
            transform.GetChild(2).GetComponent<EasyFontTextMesh>().OutlineColor = blueColor;
            transform.GetChild(2).GetComponent<EasyFontTextMesh>().Text = "x10";

            //FONDO TAG
            transform.GetChild(4).gameObject.GetComponent<SpriteRenderer>().material = pixelPerfect;

            baitsTag[baitType].material = pixelPerfect;

            transform.GetChild(6).gameObject.GetComponent<SpriteRenderer>().color = blueColor;
            transform.GetChild(7).gameObject.GetComponent<SpriteRenderer>().color = blueButtonColor;
            transform.GetChild(8).gameObject.GetComponent<SpriteRenderer>().color = blueButtonColor;

            transform.GetChild(9).gameObject.GetComponent<SpriteRenderer>().material = pixelPerfect;
            transform.GetChild(9).GetChild(0).gameObject.GetComponent<SpriteRenderer>().material = pixelPerfect;
            transform.GetChild(10).gameObject.GetComponent<SpriteRenderer>().material = pixelPerfect;
        }

        // Shared by both branches: shows the quantity tag, hides the unlock hint and undoes the
        // grayscale that LockedComponents puts on children 7 and 8.
        transform.GetChild(2).gameObject.SetActive(true);

        transform.GetChild(3).gameObject.SetActive(false);

        transform.GetChild(7).gameObject.GetComponent<SpriteRenderer>().material = pixelPerfect;
        transform.GetChild(8).gameObject.GetComponent<SpriteRenderer>().material = pixelPerfect;
    }

    //ESTE SE EJECUTA SI EL JUGADOR TIENE CIERTA CANTIDAD DE CEBOS PERO NO ESTÁ SELECCIONADO
    void NoSelectedComponents()
    {
        // Only the non-banner slot becomes a plain owned bait that can be equipped with a tap.
        if (!baitBanner)
        {
            locked = false;
            empty = false;
            selected = false;

            //QUITO ESTO
            for (int i = 0; i <= 1; i++)
            {
                transform.GetChild(0).GetChild(i).gameObject.GetComponent<SpriteRenderer>().enabled = false;
            }

            //NOSELECTED
            transform.GetChild(1).gameObject.GetComponent<SpriteRenderer>().material = pixelPerfect;

            // Blue with the "Equip" text; OnMouseUp uses the same pair when it deselects a
            // sibling.
            transform.GetChild(1).GetComponent<SpriteRenderer>().color = blueColor;

            //COMPRADO
            transform.GetChild(1).GetChild(0).GetComponent<EasyFontTextMesh>().Text = LocalizationText.GetText("Equip");
            transform.GetChild(1).GetChild(0).GetComponent<EasyFontTextMesh>().Size = 0.26f;

            //TAG NUMERO
            if (EncryptedPlayerPrefs.GetInt("BaitQuantity" + baitType) >= 100)
            {
                transform.GetChild(2).GetComponent<EasyFontTextMesh>().Text = "x99";
            }
            else if (EncryptedPlayerPrefs.GetInt("BaitQuantity" + baitType) == 0)
            {
                transform.GetChild(2).GetComponent<EasyFontTextMesh>().Text = "x0" + EncryptedPlayerPrefs.GetInt("BaitQuantity" + baitType);
            }
            else
            {
                transform.GetChild(2).GetComponent<EasyFontTextMesh>().Text = "x" + EncryptedPlayerPrefs.GetInt("BaitQuantity" + baitType);
            }
        }
        else
        {
            // The banner slot flags itself as empty even though the player owns some, so a tap
            // leads to buying another pack of 10.
            locked = false;
            empty = true;
            selected = false;

            //DISPONIBLE PARA COMPRAR
            transform.GetChild(1).gameObject.GetComponent<SpriteRenderer>().material = pixelPerfect;

            //COMPRAR
            transform.GetChild(1).GetChild(0).gameObject.SetActive(true);
            transform.GetChild(1).GetChild(1).gameObject.SetActive(true);
            transform.GetChild(1).GetChild(2).gameObject.SetActive(false);

            //TAG NUMERO
            transform.GetChild(2).GetComponent<EasyFontTextMesh>().Text = "x10";
        }

        // Everything from here on restores the full-color blue look, whatever state the slot had
        // before.
        transform.GetChild(2).gameObject.SetActive(true);
        transform.GetChild(2).GetComponent<EasyFontTextMesh>().OutlineColor = blueColor;

        transform.GetChild(3).gameObject.SetActive(false);

        //FONDO TAG
        transform.GetChild(4).gameObject.GetComponent<SpriteRenderer>().material = pixelPerfect;

        //TAG FONDO
        baitsTag[baitType].material = pixelPerfect;

        transform.GetChild(6).gameObject.GetComponent<SpriteRenderer>().color = blueColor;
        transform.GetChild(7).gameObject.GetComponent<SpriteRenderer>().material = pixelPerfect;
        transform.GetChild(7).gameObject.GetComponent<SpriteRenderer>().color = blueButtonColor;
        transform.GetChild(8).gameObject.GetComponent<SpriteRenderer>().material = pixelPerfect;
        transform.GetChild(8).gameObject.GetComponent<SpriteRenderer>().color = blueButtonColor;
        transform.GetChild(9).gameObject.GetComponent<SpriteRenderer>().material = pixelPerfect;
        transform.GetChild(9).GetChild(0).gameObject.GetComponent<SpriteRenderer>().material = pixelPerfect;
        transform.GetChild(10).gameObject.GetComponent<SpriteRenderer>().material = pixelPerfect;
    }

    //ESTE SE EJECUTA CUANDO EL JUGADOR TIENE EL CEBO Y ESTÁ SELECCIONADO
    void SelectedComponents()
    {
        // Only the non-banner slot can show as equipped; the banner slot falls back to its buy
        // layout.
        if (!baitBanner)
        {
            locked = false;
            empty = false;
            selected = true;

            //SELECTED
            for (int i = 0; i <= 1; i++)
            {
                // Turns on the equipped highlight that the other states hide.
                transform.GetChild(0).GetChild(i).gameObject.GetComponent<SpriteRenderer>().enabled = true;
            }

            transform.GetChild(1).gameObject.GetComponent<SpriteRenderer>().material = pixelPerfect;

            transform.GetChild(1).GetComponent<SpriteRenderer>().color = greenColor;

            // Green button with the "Ready" text marks the bait currently saved under
            // "SelectedBait" plus gearCat.
            transform.GetChild(1).GetChild(0).GetComponent<EasyFontTextMesh>().Text = LocalizationText.GetText("Ready");
            transform.GetChild(1).GetChild(0).GetComponent<EasyFontTextMesh>().Size = 0.26f;

            //TAG NUMERO
            if (EncryptedPlayerPrefs.GetInt("BaitQuantity" + baitType) >= 100)
            {
                transform.GetChild(2).GetComponent<EasyFontTextMesh>().Text = "x99";
            }
            else if (EncryptedPlayerPrefs.GetInt("BaitQuantity" + baitType) == 0)
            {
                transform.GetChild(2).GetComponent<EasyFontTextMesh>().Text = "x0" + EncryptedPlayerPrefs.GetInt("BaitQuantity" + baitType);
            }
            else
            {
                transform.GetChild(2).GetComponent<EasyFontTextMesh>().Text = "x" + EncryptedPlayerPrefs.GetInt("BaitQuantity" + baitType);
            }

            // The bait sprite on the puppet only appears once both the rod and the line slot for
            // this gearCat are nonzero and a puppet has been spawned.
            if (EncryptedPlayerPrefs.GetInt("SlotSelectedRod" + gearCat) != 0 && EncryptedPlayerPrefs.GetInt("SlotSelectedLine" + gearCat) != 0 && puppetParent.transform.childCount != 0)
            {
                puppetParent.transform.GetChild(0).GetChild(0).GetChild(9).GetChild(3).gameObject.GetComponent<SpriteRenderer>().enabled = true;
            }

            if (puppetParent.transform.childCount != 0)
            {
                // The sprite is swapped even when it stays hidden, so it is already right once the
                // rod and line are equipped.
                puppetParent.transform.GetChild(0).GetChild(0).GetChild(9).GetChild(3).gameObject.GetComponent<SpriteRenderer>().sprite = wormBait[baitType];
            }

            // Stops the gear button's "Toing" animation and resets its sprite, then lets
            // readyButton re-check the whole loadout now that a bait is set.
            gearButton.GetComponent<Animator>().SetBool("Toing", false);
            gearButton.GetComponent<SpriteRenderer>().sprite = gearButton.normal;

            readyButton.CheckGear();

            readyMark.enabled = true;
        }
        else
        {
            // Same purchasable layout as the banner branches of the other states, with the
            // highlight forced off.
            locked = false;
            empty = true;
            selected = false;

            //DISPONIBLE PARA COMPRAR
            transform.GetChild(1).gameObject.GetComponent<SpriteRenderer>().material = pixelPerfect;

            //COMPRAR
            transform.GetChild(1).GetChild(0).gameObject.SetActive(true);
            transform.GetChild(1).GetChild(1).gameObject.SetActive(true);
            transform.GetChild(1).GetChild(2).gameObject.SetActive(false);

            //TAG NUMERO
            transform.GetChild(2).GetComponent<EasyFontTextMesh>().Text = "x10";

            //BOTON VERDE DE SELECIONADO
            for (int i = 0; i <= 1; i++)
            {
                transform.GetChild(0).GetChild(i).gameObject.GetComponent<SpriteRenderer>().enabled = false;
            }

            baitsTag[baitType].material = pixelPerfect;
        }

        // Shared tail: quantity tag on in blue outline, unlock hint off, and children 4 and 6 to
        // 10 in full color.
        transform.GetChild(2).gameObject.SetActive(true);
        transform.GetChild(2).GetComponent<EasyFontTextMesh>().OutlineColor = blueColor;

        transform.GetChild(3).gameObject.SetActive(false);

        transform.GetChild(4).gameObject.GetComponent<SpriteRenderer>().material = pixelPerfect;

        transform.GetChild(6).gameObject.GetComponent<SpriteRenderer>().color = blueColor;
        transform.GetChild(7).gameObject.GetComponent<SpriteRenderer>().material = pixelPerfect;
        transform.GetChild(7).gameObject.GetComponent<SpriteRenderer>().color = blueButtonColor;
        transform.GetChild(8).gameObject.GetComponent<SpriteRenderer>().material = pixelPerfect;
        transform.GetChild(8).gameObject.GetComponent<SpriteRenderer>().color = blueButtonColor;
        transform.GetChild(9).gameObject.GetComponent<SpriteRenderer>().material = pixelPerfect;
        transform.GetChild(9).GetChild(0).gameObject.GetComponent<SpriteRenderer>().material = pixelPerfect;
        transform.GetChild(10).gameObject.GetComponent<SpriteRenderer>().material = pixelPerfect;
    }

    /// <summary>
    /// The loop only matches when baitType is 0 to 6; any other value leaves the slot as it is. The
    /// checks run in order: level too low means locked whatever the stock, then zero stock means
    /// empty, then a match with the saved selection means selected, and otherwise not selected. For
    /// example, with Level 3 and an unlockables entry of 5 the slot is locked; with Level 5, 4
    /// baits and "SelectedBait" plus gearCat equal to baitType it is selected.
    /// </summary>
    public void BaitLogic()//ESTE SE EJECUTA DESDE EL PRINCIPIO Y CHECA LOS CEBOS QUE TIENE EL JUGADOR Y ESTABLECE EL ESTADO DEL CEBO
    {
        for (int i = 0; i < 7; i++)
        {
            if (baitType == i)
            {
                if (EncryptedPlayerPrefs.GetInt("Level") < unlockables[i])//SI EL NIVEL DEL JUGADOR ES MENOR QUE EL QUE REQUIERE EL CEBO
                {
                    LockedComponents();
                }
                else if (EncryptedPlayerPrefs.GetInt("BaitQuantity" + baitType) == 0)
                {
                    EmptyComponents();
                }
                else if (EncryptedPlayerPrefs.GetInt("SelectedBait" + gearCat) == baitType)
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
    /// Fills the shared description banner for a locked or empty bait and opens it. Every
    /// Collider2D under the grandparent is disabled first so nothing else can be tapped while the
    /// banner grows. After 0.3 seconds only the confirm and cancel colliders are turned back on;
    /// the others disabled here are not re-enabled by this coroutine.
    /// </summary>
    IEnumerator ActivateBanner()
    {
        // Tells CancelDescription the banner belongs to a bait, and to the shop layout when
        // baitBanner is set.
        cancelDescription.GetComponent<CancelDescription>().baitBool = true;
        if (baitBanner)
        {
            cancelDescription.GetComponent<CancelDescription>().baitBanner = true;
        }

        Collider2D[] cols = transform.parent.parent.GetComponentsInChildren<Collider2D>();

        foreach (Collider2D col in cols) //Access all child game objects.
        {
            col.enabled = false;
        }

        if (locked)
        {
            // In locked mode the confirm button only closes the banner with "Ok"; ConfirmButton's
            // locked flag marks that no purchase is made.
            confirmButton.GetComponent<ConfirmButton>().locked = true;

            confirmButton.transform.GetChild(0).GetComponent<EasyFontTextMesh>().Size = 0.63f;
            confirmButton.transform.GetChild(0).GetComponent<EasyFontTextMesh>().Text = LocalizationText.GetText("Ok");
            titleText.Text = LocalizationText.GetText("ItsLocked");

            //activa
            equipComponents.gameObject.SetActive(true);
            equipComponents.transform.GetChild(0).localPosition = new Vector3(-0.163f, 0.111f, 0f);
            equipComponents.transform.GetChild(0).GetComponent<SpriteRenderer>().material = blackWhite;
            equipComponents.transform.GetChild(0).localScale = new Vector3(1.8f, 1.8f, 1f);
            equipComponents.transform.GetChild(0).localPosition = new Vector3(0, 0.111f, 0);
            equipComponents.transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = wormImages[baitType];

            equipComponents.transform.GetChild(1).GetComponent<SpriteRenderer>().material = blackWhite;

            equipComponents.transform.GetChild(2).gameObject.SetActive(true);
            equipComponents.transform.GetChild(2).GetComponent<EasyFontTextMesh>().OutlineColor = new Color(0.4f, 0.4f, 0.4f, 1f);

            equipComponents.transform.GetChild(3).gameObject.SetActive(true);
            equipComponents.transform.GetChild(3).GetComponent<SpriteRenderer>().material = blackWhite;
            //desactiva
            catComponents.gameObject.SetActive(false);
            //Central tag
            if (PlayerPrefs.GetInt("language") == 0)
            {
                centralTag.transform.GetChild(2).GetComponent<EasyFontTextMesh>().Size = 0.41f;
            }
            else if (PlayerPrefs.GetInt("language") == 1 || PlayerPrefs.GetInt("language") == 2)
            {
                centralTag.transform.GetChild(2).GetComponent<EasyFontTextMesh>().Size = 0.35f;
            }

            // Bait type 0 has no climate symbol, so the circle is hidden; other types show their
            // climateSymbols entry.
            if (baitType == 0)
            {
                climateCircle.gameObject.SetActive(false);
            }
            else
            {
                climateCircle.gameObject.SetActive(true);
                climateCircle.transform.GetChild(0).gameObject.GetComponent<SpriteRenderer>().sprite = climateSymbols[baitType];
            }

            climateCircle.GetComponent<SpriteRenderer>().material = blackWhite;
            climateCircle.transform.GetChild(0).gameObject.GetComponent<SpriteRenderer>().material = blackWhite;

            // The coin icon and price are still filled in but hidden, and the central tag's locked
            // label (child 2) is shown in their place.
            centralTag.transform.GetChild(0).gameObject.SetActive(false);
            centralTag.transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = coinImage;

            centralTag.transform.GetChild(1).gameObject.SetActive(false);
            centralTag.transform.GetChild(1).gameObject.GetComponent<EasyFontTextMesh>().Text = priceBuy[baitType].ToString();

            centralTag.transform.GetChild(2).gameObject.SetActive(true);
            centralTag.transform.GetChild(3).gameObject.GetComponent<SpriteRenderer>().material = blackWhite;
            centralTag.transform.GetChild(4).gameObject.GetComponent<SpriteRenderer>().material = blackWhite;
            centralTag.transform.GetChild(5).gameObject.GetComponent<SpriteRenderer>().material = blackWhite;

            //otros
            nameItem.Text = transform.GetChild(5).GetComponent<EasyFontTextMesh>().Text;
            descriptionText.Text = LocalizationText.GetText("ReachLevel") + unlockables[baitType] + LocalizationText.GetText("ToUnlock");
        }
        else if (empty)
        {
            // Sets up the purchase for ConfirmButton: the price of this bait, buyType 4, and which
            // gearCat and bait index to credit.
            confirmButton.GetComponent<ConfirmButton>().buy = true;
            confirmButton.GetComponent<ConfirmButton>().priceCost = priceBuy[baitType];
            confirmButton.GetComponent<ConfirmButton>().buyType = 4;
            confirmButton.GetComponent<ConfirmButton>().gearcat = gearCat;
            confirmButton.GetComponent<ConfirmButton>().buyNumber = baitType;

            if (PlayerPrefs.GetInt("language") == 0)
            {
                confirmButton.transform.GetChild(0).GetComponent<EasyFontTextMesh>().Size = 0.63f;
            }
            else if (PlayerPrefs.GetInt("language") == 1 || PlayerPrefs.GetInt("language") == 2)
            {
                confirmButton.transform.GetChild(0).GetComponent<EasyFontTextMesh>().Size = 0.5f;
            }
            confirmButton.transform.GetChild(0).GetComponent<EasyFontTextMesh>().Text = LocalizationText.GetText("Buy");
            titleText.Text = LocalizationText.GetText("NeedMore");

            //activa
            equipComponents.gameObject.SetActive(true);
            equipComponents.transform.GetChild(0).localPosition = new Vector3(-0.163f, 0.111f, 0f);
            equipComponents.transform.GetChild(0).GetComponent<SpriteRenderer>().material = pixelPerfect;
            equipComponents.transform.GetChild(0).localScale = new Vector3(1.8f, 1.8f, 1f);
            equipComponents.transform.GetChild(0).localPosition = new Vector3(0, 0.111f, 0);
            equipComponents.transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = wormImages[baitType];

            equipComponents.transform.GetChild(1).GetComponent<SpriteRenderer>().material = pixelPerfect;

            equipComponents.transform.GetChild(2).gameObject.SetActive(true);
            // Outline color from 0/169/198 over 255, matching the full-color style instead of the
            // locked gray.
            equipComponents.transform.GetChild(2).GetComponent<EasyFontTextMesh>().OutlineColor = new Color(0f / 255f, 169f / 255f, 198f / 255f, 1f);

            equipComponents.transform.GetChild(3).gameObject.SetActive(true);
            equipComponents.transform.GetChild(3).GetComponent<SpriteRenderer>().material = pixelPerfect;
            //desactiva
            catComponents.gameObject.SetActive(false);

            if (baitType == 0)
            {
                climateCircle.gameObject.SetActive(false);
            }
            else
            {
                climateCircle.gameObject.SetActive(true);
                climateCircle.transform.GetChild(0).gameObject.GetComponent<SpriteRenderer>().sprite = climateSymbols[baitType];
            }

            climateCircle.GetComponent<SpriteRenderer>().material = pixelPerfect;
            climateCircle.transform.GetChild(0).gameObject.GetComponent<SpriteRenderer>().material = pixelPerfect;

            // In the empty case the coin and price are visible and the locked label is hidden, the
            // reverse of the locked case.
            centralTag.transform.GetChild(0).gameObject.SetActive(true);
            centralTag.transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = coinImage;

            centralTag.transform.GetChild(1).gameObject.SetActive(true);
            centralTag.transform.GetChild(1).gameObject.GetComponent<EasyFontTextMesh>().Text = priceBuy[baitType].ToString();

            centralTag.transform.GetChild(2).gameObject.SetActive(false);
            centralTag.transform.GetChild(3).gameObject.GetComponent<SpriteRenderer>().material = pixelPerfect;
            centralTag.transform.GetChild(4).gameObject.GetComponent<SpriteRenderer>().material = pixelPerfect;
            centralTag.transform.GetChild(5).gameObject.GetComponent<SpriteRenderer>().material = pixelPerfect;

            //otros
            nameItem.Text = transform.GetChild(5).GetComponent<EasyFontTextMesh>().Text;
            descriptionText.Text = LocalizationText.GetText("BaitDescription" + baitType);
        }
        //Se hace para los dos casos el aparecer el banner y mostrar los tres botones

        descriptionGearBanner.SetActive(true);
        descriptionGearBanner.transform.parent.gameObject.SetActive(true);
        GetComponent<AudioFromAnim>().PlayAudioSFX(0, 1f);
        descriptionGearBanner.GetComponent<Animator>().SetBool("Grow", true);
        fadeOverGearEquipment.SetBool("Fade", true);

        // Confirm and cancel stay unclickable until this delay has passed.
        yield return new WaitForSeconds(0.3f);

        confirmButton.GetComponent<BoxCollider2D>().enabled = true;
        cancelDescription.GetComponent<CircleCollider2D>().enabled = true;
    }

    /// <summary>
    /// The Animator is disabled so it cannot override the scale while pressed; for example a scale
    /// of 1 becomes 0.8.
    /// </summary>
    private void OnMouseDown()
    {
        GetComponent<Animator>().enabled = false;
        transform.localScale *= 0.8f;
    }

    /// <summary>
    /// Restores the saved scale and turns the Animator back on before handling the tap.
    /// </summary>
    private void OnMouseUp()
    {
        transform.localScale = originalSize;
        GetComponent<Animator>().enabled = true;

        if (locked)
        {
            //Aparece el banner
            StartCoroutine(ActivateBanner());
        }
        else if (empty)
        {
            //Aparece el banner
            StartCoroutine(ActivateBanner());
        }
        else if (selected)
        {
        }
        else
        {
            // Equipping: saves this bait as the selection for gearCat and puts its sprite on the
            // puppet, read back from the value just saved.
            GetComponent<AudioFromAnim>().PlayAudioSFX(1, 1f);
            EncryptedPlayerPrefs.SetInt("SelectedBait" + gearCat, baitType);

            puppetParent.transform.GetChild(0).GetChild(0).GetChild(9).GetChild(3).gameObject.GetComponent<SpriteRenderer>().sprite = wormBait[EncryptedPlayerPrefs.GetInt("SelectedBait" + gearCat)];

            // Scans the parent's first seven children, each expected to carry a BaitButton, and
            // partly resets any one flagged as selected (highlight off, blue "Equip"), without
            // running its full NoSelectedComponents.
            for (int i = 0; i < 7; i++)
            {
                if (transform.parent.GetChild(i).GetComponent<BaitButton>().selected)
                {
                    //QUITO ESTO
                    for (int k = 0; k <= 1; k++)
                    {
                        transform.parent.GetChild(i).GetChild(0).GetChild(k).gameObject.GetComponent<SpriteRenderer>().enabled = false;
                    }

                    transform.parent.GetChild(i).GetComponent<BaitButton>().selected = false;
                    transform.parent.GetChild(i).GetChild(1).GetComponent<SpriteRenderer>().color = blueColor;
                    transform.parent.GetChild(i).GetChild(1).GetChild(0).GetComponent<EasyFontTextMesh>().Text = LocalizationText.GetText("Equip");
                    //REVISAR SI EL PUPPET YA NO TIENE RAMA LINEA
                    if (EncryptedPlayerPrefs.GetInt("SlotSelectedRod" + gearCat) != 0 && EncryptedPlayerPrefs.GetInt("SlotSelectedLine" + gearCat) != 0)
                    {
                        puppetParent.transform.GetChild(0).GetChild(0).GetChild(9).GetChild(3).gameObject.GetComponent<SpriteRenderer>().enabled = true;
                    }
                }
            }

            // At tutorial step 4, equipping a bait moves the tutorial to step 5, hides this
            // button's child 11 and shrinks the balloon chosen by tutorialTexts.CatSizeBalloon().
            if (EncryptedPlayerPrefs.GetInt("Tutorial") == 4)
            {
                EncryptedPlayerPrefs.SetInt("Tutorial", 5);
                transform.GetChild(11).gameObject.SetActive(false);
                GameLogic.Instance.balloons[GameLogic.Instance.tutorialTexts.CatSizeBalloon()].GetComponent<Animator>().SetBool("Grow", false);
            }

            // Runs after the sibling loop, so the selected flag and highlight it sets on this
            // button are not cleared by that loop.
            SelectedComponents();
        }
    }
}
