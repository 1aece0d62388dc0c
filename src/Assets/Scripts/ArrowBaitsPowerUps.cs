/*
 * Switches a panel between a bait menu (1) and a power-ups menu (2) when one of two arrow buttons
 * is tapped. menuNumber is static, so every instance shares it. Enabling resets it to 1 and shows
 * the bait menu. Releasing a button restores its scale, plays a sound, picks the menu from
 * leftRight and reruns ChangeMenu.
 */
using UnityEngine;
using System.Collections;


public class ArrowBaitsPowerUps : MonoBehaviour {

    Vector3 originalSize;
    public bool leftRight;
    static int menuNumber;

    public GameObject baitComponents;
    public GameObject powerupsComponents;

    public EasyFontTextMesh titleText;
    public EasyFontTextMesh descriptionText;

    public Animator baitCountTag;
    public Animator[] poings1;
    public Animator[] poings2;

    

    private void OnEnable()
    {
        menuNumber = 1;
        StartCoroutine(ChangeMenu());
    }

    void Start () {

        originalSize = transform.localScale;
    }


    /// <summary>
    /// Each branch swaps which of the parent's first two children is visible and tappable, and
    /// swaps the bait and power-up groups. It also sets the bait-count tag's Enter flag and
    /// triggers Boing on that menu's animators.
    /// </summary>
    IEnumerator ChangeMenu()
    {

        if(menuNumber == 1)
        {
            titleText.Text = LocalizationText.GetText("GetMoreBait");
            descriptionText.Text = LocalizationText.GetText("SomeFishes");

            transform.parent.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
            transform.parent.GetChild(0).GetComponent<BoxCollider2D>().enabled = false;

            transform.parent.GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
            transform.parent.GetChild(1).GetComponent<BoxCollider2D>().enabled = true;

            powerupsComponents.gameObject.SetActive(false);
            baitComponents.gameObject.SetActive(true);

            baitCountTag.SetBool("Enter", true);
            for (int i = 0; i < poings1.Length; i++)
            {
                poings1[i].SetTrigger("Boing");
            }

            // Bait colliders come on only after the half-second wait, so taps during the
            // transition do not reach them.
            yield return new WaitForSeconds(0.5f);
            foreach (Collider2D collider in baitComponents.GetComponentsInChildren<Collider2D>())
            {
                collider.enabled = true;
            }
        } else if(menuNumber == 2)
        {

            titleText.Text = LocalizationText.GetText("PowerUps");
            // The shown count is 2000 minus the stored VIPMember value. With 500 stored, the text
            // reads the first part, then 1500, then the second part.
            descriptionText.Text = LocalizationText.GetText("BecomeVIP1-1") + (2000 - (EncryptedPlayerPrefs.GetInt("VIPMember"))) + LocalizationText.GetText("BecomeVIP1-2");

            foreach (Collider2D collider in baitComponents.GetComponentsInChildren<Collider2D>())
            {
                collider.enabled = false;
            }


            transform.parent.GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
            transform.parent.GetChild(0).GetComponent<BoxCollider2D>().enabled = true;

            transform.parent.GetChild(1).GetComponent<SpriteRenderer>().enabled = false;
            transform.parent.GetChild(1).GetComponent<BoxCollider2D>().enabled = false;

            powerupsComponents.gameObject.SetActive(true);
            baitComponents.gameObject.SetActive(false);

            baitCountTag.SetBool("Enter", false);

            for (int i = 0; i < poings2.Length; i++)
            {
                poings2[i].SetTrigger("Boing");
            }

            yield return new WaitForSeconds(0.5f);

        }

    }


    void OnMouseDown()
    {
        // A pressed button shrinks to 80% until OnMouseUp restores the scale saved in Start.
        transform.localScale *= 0.8f;
    }

    void OnMouseUp()
    {

        transform.localScale = originalSize;

        GetComponent<AudioFromAnim>().PlayAudioSFX(0, 1f);


        if (!leftRight)
        {
            menuNumber = 1;
        }
        else
        {
            menuNumber = 2;
        }


        StartCoroutine(ChangeMenu());
    }
}
