/*
 * Drives one tiered achievement button. It reads a saved progress stat and compares it with the
 * target for the current tier. It then redraws a progress bar, a count label, tier markers, a
 * reward price and a Claim or Locked badge. The tier (0 to 5) and a final-tier flag are stored in
 * EncryptedPlayerPrefs under keys ending in achievementNumber, and Awake creates both before
 * anything reads them. AchievementProgressLogic enables the BoxCollider2D once the target is met,
 * which makes the badge clickable. A click then runs OnMouseDown and OnMouseUp, which pay the
 * reward, advance the tier, recompute levelButton's shared notification flag from the sibling
 * buttons and call AchievementProgressLogic again to redraw.
 */
using UnityEngine;

/// <summary>
/// Expects this hierarchy. Child 0 holds the bar (0/0) and the count text (0/1), and child 1 holds
/// up to five tier markers. Child 2 is the badge: it has an Animator, three sprites (2/0 to 2/2),
/// the status label (2/3) and the price group (2/4), whose first child is the price text.
/// </summary>
public class AchievementButton : MonoBehaviour
{
    public GameObject storeButton;

    /// <summary>
    /// Shared with the other achievement buttons: a claimable tier sets its notif to true, and
    /// CheckNotification is called after every redraw.
    /// </summary>
    public LevelButton levelButton;

    /// <summary>
    /// Scale of the badge (child 2), cached in Awake and restored in OnMouseUp after the 0.9 shrink
    /// applied on press.
    /// </summary>
    Vector3 originalSize;

    /// <summary>
    /// Put on the badge's three sprites while the current tier can be claimed; blackWhite replaces
    /// it in every branch where the target is not yet met.
    /// </summary>
    public Material pixelPerfect;
    public Material blackWhite;

    /// <summary>
    /// EncryptedPlayerPrefs key of the progress stat that is compared against the tier targets.
    /// </summary>
    public string PPAchievement;

    /// <summary>
    /// Suffix of this button's save keys. It also picks the reward currency (1 to 3 jewels, 4 to 8
    /// coins) and adds a "%" to the count text when it is 3.
    /// </summary>
    public int achievementNumber;

    /// <summary>
    /// Target per tier, indexed by the saved tier. Indexes 0 to 4 are read, so it needs at least
    /// five entries.
    /// </summary>
    public int[] numberAchievement;
    /// <summary>
    /// Reward per tier, read with the same index as numberAchievement, both for the price label and
    /// for the payout in OnMouseUp.
    /// </summary>
    public int[] priceAchievement;

    Vector3 startPosition;

    float startWidth;

    /// <summary>
    /// An x scale of 7 equals what the progress formula gives at zero progress.
    /// </summary>
    Vector3 EmptyBar = new Vector3(7, 0.55f, 1);
    /// <summary>
    /// An x scale of 0 is where the progress formula ends when the target is reached, so a met
    /// target snaps the bar to this value.
    /// </summary>
    Vector3 fullBar = new Vector3(0, 0.55f, 1);

	/// <summary>
	/// Writes 0 for the tier and the final-tier flag only when the keys are absent, so saved
	/// progress survives each load. Init runs before any key is touched.
	/// </summary>
	void Awake()
	{
        EncryptedPlayerPrefs.Init();
		if (!EncryptedPlayerPrefs.HasKey("MasteryAchievement" + achievementNumber))
		{
			EncryptedPlayerPrefs.SetInt("MasteryAchievement" + achievementNumber, 0);
		}
		if (!EncryptedPlayerPrefs.HasKey("MaxLevel" + achievementNumber))
		{
			EncryptedPlayerPrefs.SetInt("MaxLevel" + achievementNumber, 0);
		}
		// Caches the badge scale, the price group's position and the price text width before any
		// redraw changes them.
		originalSize = transform.GetChild(2).localScale;
		startPosition = transform.GetChild(2).GetChild(4).localPosition;
		startWidth = transform.GetChild(2).GetChild(4).GetChild(0).GetComponent<EasyFontTextMesh>().wordWidth;
	}

	/// <summary>
	/// Sets the badge label from the collider state whenever the button is shown again, using the
	/// same rules as the end of AchievementProgressLogic.
	/// </summary>
	void OnEnable()
    {
        if (GetComponent<BoxCollider2D>().enabled == true)
        {
            transform.GetChild(2).GetComponent<Animator>().SetBool("Toing", true);
            transform.GetChild(2).GetChild(3).GetComponent<EasyFontTextMesh>().Size = 0.27f;
            transform.GetChild(2).GetChild(3).GetComponent<EasyFontTextMesh>().Text = LocalizationText.GetText("Claim");
        }

        else
        {
            transform.GetChild(2).GetComponent<Animator>().SetBool("Toing", false);
            transform.GetChild(2).GetChild(3).GetComponent<EasyFontTextMesh>().Text = LocalizationText.GetText("Locked");

            // Language 0 gets size 0.27 and languages 1 and 2 get 0.23. Any other value leaves the
            // size unchanged.
            if (PlayerPrefs.GetInt("language") == 0)
            {
                transform.GetChild(2).GetChild(3).GetComponent<EasyFontTextMesh>().Size = 0.27f;
            }

            else if (PlayerPrefs.GetInt("language") == 1 || PlayerPrefs.GetInt("language") == 2)
            {
                transform.GetChild(2).GetChild(3).GetComponent<EasyFontTextMesh>().Size = 0.23f;
            }
        }


    }

    /// <summary>
    /// Redraws the button for the saved tier. A met target enables the collider; a missed one
    /// leaves it as it was, so only OnMouseUp turns a claim off.
    /// </summary>
    public void AchievementProgressLogic()
    {
        // Tier 0 sizes its bar with 6.93 instead of the 7 used by later tiers.
        if (EncryptedPlayerPrefs.GetInt("MasteryAchievement" + achievementNumber) == 0)
        {
            // Reaching the tier's target sets notif, enables clicks, fills the bar and switches
            // the badge sprites to the pixelPerfect material.
            if (EncryptedPlayerPrefs.GetInt(PPAchievement) >= numberAchievement[EncryptedPlayerPrefs.GetInt("MasteryAchievement" + achievementNumber)])
            {
                levelButton.notif = true;
                GetComponent<BoxCollider2D>().enabled = true;
                transform.GetChild(0).GetChild(0).localScale = fullBar;
                transform.GetChild(2).GetChild(0).GetComponent<SpriteRenderer>().material = pixelPerfect;
                transform.GetChild(2).GetChild(1).GetComponent<SpriteRenderer>().material = pixelPerfect;
                transform.GetChild(2).GetChild(2).GetComponent<SpriteRenderer>().material = pixelPerfect;
            }

            else
            {
				// The bar shrinks linearly with progress and is clamped to 0 to 6.93. For example,
				// a target of 10 and progress of 4 give 6.93 - 0.693 * 4 = 4.158.
				transform.GetChild(0).GetChild(0).localScale = new Vector3(Mathf.Clamp(6.93f - ((6.93f / numberAchievement[0]) * EncryptedPlayerPrefs.GetInt(PPAchievement)), 0, 6.93f), 0.55f, 1);
                transform.GetChild(2).GetChild(0).GetComponent<SpriteRenderer>().material = blackWhite;
                transform.GetChild(2).GetChild(1).GetComponent<SpriteRenderer>().material = blackWhite;
                transform.GetChild(2).GetChild(2).GetComponent<SpriteRenderer>().material = blackWhite;
			}

			// Achievement 3 is shown as a percentage, for example "40/100%". The others show a
			// plain "40/100".
			if (achievementNumber == 3)
			{
				transform.GetChild(0).GetChild(1).GetComponent<EasyFontTextMesh>().Text = EncryptedPlayerPrefs.GetInt(PPAchievement) + "/"
				+ numberAchievement[EncryptedPlayerPrefs.GetInt("MasteryAchievement" + achievementNumber)] + "%";
			}
			else
			{
				transform.GetChild(0).GetChild(1).GetComponent<EasyFontTextMesh>().Text = EncryptedPlayerPrefs.GetInt(PPAchievement) + "/"
				+ numberAchievement[EncryptedPlayerPrefs.GetInt("MasteryAchievement" + achievementNumber)];
			}
			// "N0" formats the reward with group separators and no decimals for the current
			// culture, for example 1500 becomes "x1,500" where the comma is the separator.
			transform.GetChild(2).GetChild(4).GetChild(0).GetComponent<EasyFontTextMesh>().Text = "x" + priceAchievement[EncryptedPlayerPrefs.GetInt("MasteryAchievement" + achievementNumber)].ToString("N0"); ;
        }

        else if (EncryptedPlayerPrefs.GetInt("MasteryAchievement" + achievementNumber) == 1)
        {
            // Tiers 1 to 4 repeat the tier-0 steps with a bar 7 wide and numberAchievement[tier],
            // and also light one marker under child 1 for each tier already claimed.
            if (EncryptedPlayerPrefs.GetInt(PPAchievement) >= numberAchievement[EncryptedPlayerPrefs.GetInt("MasteryAchievement" + achievementNumber)])
            {
                levelButton.notif = true;
                GetComponent<BoxCollider2D>().enabled = true;
                transform.GetChild(0).GetChild(0).localScale = fullBar;
                transform.GetChild(2).GetChild(0).GetComponent<SpriteRenderer>().material = pixelPerfect;
                transform.GetChild(2).GetChild(1).GetComponent<SpriteRenderer>().material = pixelPerfect;
                transform.GetChild(2).GetChild(2).GetComponent<SpriteRenderer>().material = pixelPerfect;
            }

            else
            {
                // For example, a target of 20 and progress of 5 give 7 - 0.35 * 5 = 5.25. Progress
                // at or past the target would give 0, but that case is caught by the branch above.
                transform.GetChild(0).GetChild(0).localScale = new Vector3(Mathf.Clamp(7f - ((7f / numberAchievement[EncryptedPlayerPrefs.GetInt("MasteryAchievement" + achievementNumber)]) * EncryptedPlayerPrefs.GetInt(PPAchievement)), 0, 7), 0.55f, 1);
                transform.GetChild(2).GetChild(0).GetComponent<SpriteRenderer>().material = blackWhite;
                transform.GetChild(2).GetChild(1).GetComponent<SpriteRenderer>().material = blackWhite;
                transform.GetChild(2).GetChild(2).GetComponent<SpriteRenderer>().material = blackWhite;
            }

			if (achievementNumber == 3)
			{
				transform.GetChild(0).GetChild(1).GetComponent<EasyFontTextMesh>().Text = EncryptedPlayerPrefs.GetInt(PPAchievement) + "/"
				+ numberAchievement[EncryptedPlayerPrefs.GetInt("MasteryAchievement" + achievementNumber)] + "%";
			}
			else
			{
				transform.GetChild(0).GetChild(1).GetComponent<EasyFontTextMesh>().Text = EncryptedPlayerPrefs.GetInt(PPAchievement) + "/"
				+ numberAchievement[EncryptedPlayerPrefs.GetInt("MasteryAchievement" + achievementNumber)];
			}

			// Marker 0 turns opaque white to show that one tier has been claimed.
			transform.GetChild(1).GetChild(0).GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1);

            transform.GetChild(2).GetChild(4).GetChild(0).GetComponent<EasyFontTextMesh>().Text = "x" + priceAchievement[EncryptedPlayerPrefs.GetInt("MasteryAchievement" + achievementNumber)].ToString("N0"); ;
        }

        else if (EncryptedPlayerPrefs.GetInt("MasteryAchievement" + achievementNumber) == 2)
        {
            if (EncryptedPlayerPrefs.GetInt(PPAchievement) >= numberAchievement[EncryptedPlayerPrefs.GetInt("MasteryAchievement" + achievementNumber)])
            {
                levelButton.notif = true;
                GetComponent<BoxCollider2D>().enabled = true;
                transform.GetChild(0).GetChild(0).localScale = fullBar;
                transform.GetChild(2).GetChild(0).GetComponent<SpriteRenderer>().material = pixelPerfect;
                transform.GetChild(2).GetChild(1).GetComponent<SpriteRenderer>().material = pixelPerfect;
                transform.GetChild(2).GetChild(2).GetComponent<SpriteRenderer>().material = pixelPerfect;
            }

            else
            {
                transform.GetChild(0).GetChild(0).localScale = new Vector3(Mathf.Clamp(7f - ((7f / numberAchievement[EncryptedPlayerPrefs.GetInt("MasteryAchievement" + achievementNumber)]) * EncryptedPlayerPrefs.GetInt(PPAchievement)), 0, 7), 0.55f, 1);
                transform.GetChild(2).GetChild(0).GetComponent<SpriteRenderer>().material = blackWhite;
                transform.GetChild(2).GetChild(1).GetComponent<SpriteRenderer>().material = blackWhite;
                transform.GetChild(2).GetChild(2).GetComponent<SpriteRenderer>().material = blackWhite;
            }

			if (achievementNumber == 3)
			{
				transform.GetChild(0).GetChild(1).GetComponent<EasyFontTextMesh>().Text = EncryptedPlayerPrefs.GetInt(PPAchievement) + "/"
				+ numberAchievement[EncryptedPlayerPrefs.GetInt("MasteryAchievement" + achievementNumber)] + "%";
			}
			else
			{
				transform.GetChild(0).GetChild(1).GetComponent<EasyFontTextMesh>().Text = EncryptedPlayerPrefs.GetInt(PPAchievement) + "/"
				+ numberAchievement[EncryptedPlayerPrefs.GetInt("MasteryAchievement" + achievementNumber)];
			}

			transform.GetChild(1).GetChild(0).GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1);
            transform.GetChild(1).GetChild(1).GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1);

            transform.GetChild(2).GetChild(4).GetChild(0).GetComponent<EasyFontTextMesh>().Text = "x" + priceAchievement[EncryptedPlayerPrefs.GetInt("MasteryAchievement" + achievementNumber)].ToString("N0"); ;
        }

        else if (EncryptedPlayerPrefs.GetInt("MasteryAchievement" + achievementNumber) == 3)
        {
            if (EncryptedPlayerPrefs.GetInt(PPAchievement) >= numberAchievement[EncryptedPlayerPrefs.GetInt("MasteryAchievement" + achievementNumber)])
            {
                levelButton.notif = true;
                GetComponent<BoxCollider2D>().enabled = true;
                transform.GetChild(0).GetChild(0).localScale = fullBar;
                transform.GetChild(2).GetChild(0).GetComponent<SpriteRenderer>().material = pixelPerfect;
                transform.GetChild(2).GetChild(1).GetComponent<SpriteRenderer>().material = pixelPerfect;
                transform.GetChild(2).GetChild(2).GetComponent<SpriteRenderer>().material = pixelPerfect;
                // From tier 3 on, the branches also set the "Toing" flag, but the block after the
                // tier chain sets it again from the collider state.
                transform.GetChild(2).GetComponent<Animator>().SetBool("Toing", true);
            }

            else
            {
                transform.GetChild(0).GetChild(0).localScale = new Vector3(Mathf.Clamp(7f - ((7f / numberAchievement[EncryptedPlayerPrefs.GetInt("MasteryAchievement" + achievementNumber)]) * EncryptedPlayerPrefs.GetInt(PPAchievement)), 0, 7), 0.55f, 1);
                transform.GetChild(2).GetChild(0).GetComponent<SpriteRenderer>().material = blackWhite;
                transform.GetChild(2).GetChild(1).GetComponent<SpriteRenderer>().material = blackWhite;
                transform.GetChild(2).GetChild(2).GetComponent<SpriteRenderer>().material = blackWhite;
                transform.GetChild(2).GetComponent<Animator>().SetBool("Toing", false);
            }

			if (achievementNumber == 3)
			{
				transform.GetChild(0).GetChild(1).GetComponent<EasyFontTextMesh>().Text = EncryptedPlayerPrefs.GetInt(PPAchievement) + "/"
				+ numberAchievement[EncryptedPlayerPrefs.GetInt("MasteryAchievement" + achievementNumber)] + "%";
			}
			else
			{
				transform.GetChild(0).GetChild(1).GetComponent<EasyFontTextMesh>().Text = EncryptedPlayerPrefs.GetInt(PPAchievement) + "/"
				+ numberAchievement[EncryptedPlayerPrefs.GetInt("MasteryAchievement" + achievementNumber)];
			}

			transform.GetChild(1).GetChild(0).GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1);
            transform.GetChild(1).GetChild(1).GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1);
            transform.GetChild(1).GetChild(2).GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1);

            transform.GetChild(2).GetChild(4).GetChild(0).GetComponent<EasyFontTextMesh>().Text = "x" + priceAchievement[EncryptedPlayerPrefs.GetInt("MasteryAchievement" + achievementNumber)].ToString("N0"); ;
        }

        else if (EncryptedPlayerPrefs.GetInt("MasteryAchievement" + achievementNumber) == 4)
        {
            if (EncryptedPlayerPrefs.GetInt(PPAchievement) >= numberAchievement[EncryptedPlayerPrefs.GetInt("MasteryAchievement" + achievementNumber)])
            {
                levelButton.notif = true;
                GetComponent<BoxCollider2D>().enabled = true;
                transform.GetChild(0).GetChild(0).localScale = fullBar;
                transform.GetChild(2).GetChild(0).GetComponent<SpriteRenderer>().material = pixelPerfect;
                transform.GetChild(2).GetChild(1).GetComponent<SpriteRenderer>().material = pixelPerfect;
                transform.GetChild(2).GetChild(2).GetComponent<SpriteRenderer>().material = pixelPerfect;
                transform.GetChild(2).GetComponent<Animator>().SetBool("Toing", true);

            }

            else
            {
                transform.GetChild(0).GetChild(0).localScale = new Vector3(Mathf.Clamp(7f - ((7f / numberAchievement[EncryptedPlayerPrefs.GetInt("MasteryAchievement" + achievementNumber)]) * EncryptedPlayerPrefs.GetInt(PPAchievement)), 0, 7), 0.55f, 1);
                transform.GetChild(2).GetChild(0).GetComponent<SpriteRenderer>().material = blackWhite;
                transform.GetChild(2).GetChild(1).GetComponent<SpriteRenderer>().material = blackWhite;
                transform.GetChild(2).GetChild(2).GetComponent<SpriteRenderer>().material = blackWhite;
                // Tier 4 sets "Toing" to true even when the target is missed; the collider-based
                // block below decides the final value.
                transform.GetChild(2).GetComponent<Animator>().SetBool("Toing", true);
            }

			if (achievementNumber == 3)
			{
				transform.GetChild(0).GetChild(1).GetComponent<EasyFontTextMesh>().Text = EncryptedPlayerPrefs.GetInt(PPAchievement) + "/"
				+ numberAchievement[EncryptedPlayerPrefs.GetInt("MasteryAchievement" + achievementNumber)] + "%";
			}
			else
			{
				transform.GetChild(0).GetChild(1).GetComponent<EasyFontTextMesh>().Text = EncryptedPlayerPrefs.GetInt(PPAchievement) + "/"
				+ numberAchievement[EncryptedPlayerPrefs.GetInt("MasteryAchievement" + achievementNumber)];
			}

			transform.GetChild(1).GetChild(0).GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1);
            transform.GetChild(1).GetChild(1).GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1);
            transform.GetChild(1).GetChild(2).GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1);
            transform.GetChild(1).GetChild(3).GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1);

            transform.GetChild(2).GetChild(4).GetChild(0).GetComponent<EasyFontTextMesh>().Text = "x" + priceAchievement[EncryptedPlayerPrefs.GetInt("MasteryAchievement" + achievementNumber)].ToString("N0"); ;
        }

        else if (EncryptedPlayerPrefs.GetInt("MasteryAchievement" + achievementNumber) == 5)
        {
            // Tier 5 has no new target: it keeps comparing against numberAchievement[4] and also
            // needs the final-tier flag to still be 0.
            if (EncryptedPlayerPrefs.GetInt(PPAchievement) >= numberAchievement[4] && EncryptedPlayerPrefs.GetInt("MaxLevel" + achievementNumber) == 0)
            {
                levelButton.notif = true;
                GetComponent<BoxCollider2D>().enabled = true;
                transform.GetChild(0).GetChild(0).localScale = fullBar;
                transform.GetChild(2).GetChild(0).GetComponent<SpriteRenderer>().material = pixelPerfect;
                transform.GetChild(2).GetChild(1).GetComponent<SpriteRenderer>().material = pixelPerfect;
                transform.GetChild(2).GetChild(2).GetComponent<SpriteRenderer>().material = pixelPerfect;
                transform.GetChild(2).GetComponent<Animator>().SetBool("Toing", true);

            }

            else if (EncryptedPlayerPrefs.GetInt(PPAchievement) < numberAchievement[4] && EncryptedPlayerPrefs.GetInt("MaxLevel" + achievementNumber) == 0)
            {
                // Same shrinking bar as the earlier tiers, measured against the last target.
                transform.GetChild(0).GetChild(0).localScale = new Vector3(Mathf.Clamp(7f - ((7f / numberAchievement[4]) * EncryptedPlayerPrefs.GetInt(PPAchievement)), 0, 7), 0.55f, 1);
                transform.GetChild(2).GetChild(0).GetComponent<SpriteRenderer>().material = blackWhite;
                transform.GetChild(2).GetChild(1).GetComponent<SpriteRenderer>().material = blackWhite;
                transform.GetChild(2).GetChild(2).GetComponent<SpriteRenderer>().material = blackWhite;
                transform.GetChild(2).GetComponent<Animator>().SetBool("Toing", false);
            }

            else
            {
                // Final state, reached once MaxLevel is 1. It centres sprite 2/1 and hides sprite
                // 2/2, the label and the price group, and it never enables the collider, so no
                // further claim is offered.
                transform.GetChild(0).GetChild(0).localScale = new Vector3(Mathf.Clamp(7f - ((7f / numberAchievement[4]) * EncryptedPlayerPrefs.GetInt(PPAchievement)), 0, 7), 0.55f, 1);
                transform.GetChild(2).GetChild(0).GetComponent<SpriteRenderer>().material = blackWhite;

                transform.GetChild(2).GetChild(1).localPosition = Vector3.zero;
                transform.GetChild(2).GetChild(1).GetComponent<SpriteRenderer>().material = blackWhite;
                transform.GetChild(2).GetChild(2).gameObject.SetActive(false);
                transform.GetChild(2).GetChild(2).GetComponent<SpriteRenderer>().material = blackWhite;
                transform.GetChild(2).GetChild(3).gameObject.SetActive(false);
                transform.GetChild(2).GetChild(4).gameObject.SetActive(false);
            }

			// The count text uses the fixed last target, with the same "%" rule for achievement 3.
			if (achievementNumber == 3)
			{
				transform.GetChild(0).GetChild(1).GetComponent<EasyFontTextMesh>().Text = EncryptedPlayerPrefs.GetInt(PPAchievement) + "/"
				+ numberAchievement[4] + "%";
			}
			else
			{
				transform.GetChild(0).GetChild(1).GetComponent<EasyFontTextMesh>().Text = EncryptedPlayerPrefs.GetInt(PPAchievement) + "/" + numberAchievement[4];
			}

			// All five markers are lit at tier 5.
			transform.GetChild(1).GetChild(0).GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1);
            transform.GetChild(1).GetChild(1).GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1);
            transform.GetChild(1).GetChild(2).GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1);
            transform.GetChild(1).GetChild(3).GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1);
            transform.GetChild(1).GetChild(4).GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1);

            // The price text is still written with the last reward, even though the final-state
            // branch hides its group.
            transform.GetChild(2).GetChild(4).GetChild(0).GetComponent<EasyFontTextMesh>().Text = "x" + priceAchievement[4].ToString("N0"); ;
        }

        // Runs after every tier branch and sets "Toing" and the label from the collider,
        // overriding any "Toing" value set above.
        if (GetComponent<BoxCollider2D>().enabled == true)
        {
			transform.GetChild(2).GetComponent<Animator>().SetBool("Toing", true);
			transform.GetChild(2).GetChild(3).GetComponent<EasyFontTextMesh>().Size = 0.27f;
            transform.GetChild(2).GetChild(3).GetComponent<EasyFontTextMesh>().Text = LocalizationText.GetText("Claim");
        }

        else
        {
			transform.GetChild(2).GetComponent<Animator>().SetBool("Toing", false);
			transform.GetChild(2).GetChild(3).GetComponent<EasyFontTextMesh>().Text = LocalizationText.GetText("Locked");

            if (PlayerPrefs.GetInt("language") == 0)
            {
                transform.GetChild(2).GetChild(3).GetComponent<EasyFontTextMesh>().Size = 0.27f;
            }

            else if (PlayerPrefs.GetInt("language") == 1 || PlayerPrefs.GetInt("language") == 2)
            {
                transform.GetChild(2).GetChild(3).GetComponent<EasyFontTextMesh>().Size = 0.23f;
            }
        }

        // Called after notif may have been set above so the level button can refresh its
        // indicator.
        levelButton.CheckNotification();
        // The width is read after the price text is set, so the group stays right-aligned to the
        // new price. For example, a width of 0.5 places it at x = -(0.25 + 0.1242) = -0.3742.
        float width = transform.GetChild(2).GetChild(4).GetChild(0).GetComponent<EasyFontTextMesh>().wordWidth;
        transform.GetChild(2).GetChild(4).localPosition = new Vector3(-(width / 2 + 0.1242f), -0.326f, 0);
    }

    /// <summary>
    /// The Animator is turned off first so it cannot overwrite the 0.9 press scale on its next
    /// update.
    /// </summary>
    void OnMouseDown()
    {
        transform.GetChild(2).GetComponent<Animator>().enabled = false;
        transform.GetChild(2).localScale *= 0.9f;
    }

    /// <summary>
    /// Pays out the current tier and advances the button. Turning the collider off first stops a
    /// second claim and keeps this button out of the sibling count below.
    /// </summary>
    void OnMouseUp()
    {
        GetComponent<BoxCollider2D>().enabled = false;
        transform.GetChild(2).localScale = originalSize;
        // Sets the shared spawn point the coin particles read before they are emitted.
        CoinParticle.particlePosition = transform.GetChild(2).position;

        // Achievements 1 to 3 play sound 1, emit particle type 0 and add to jewel_currency_ID.
        // Achievements 4 to 8 play sound 0, emit type 1 and add to coin_currency_ID. Any other
        // number pays nothing but still advances the tier.
        if (achievementNumber == 1)
        {
            GetComponent<AudioFromAnim>().PlayAudioSFX(1,1f);

            // The reward is read with the tier before it is incremented below, so the player
            // receives the reward for the tier just completed.
            CoinParticle.CallNonStaticEmission(priceAchievement[EncryptedPlayerPrefs.GetInt("MasteryAchievement" + achievementNumber)], 0);
            EncryptedPlayerPrefs.SetInt("jewel_currency_ID", EncryptedPlayerPrefs.GetInt("jewel_currency_ID") + priceAchievement[EncryptedPlayerPrefs.GetInt("MasteryAchievement" + achievementNumber)]);
        }

        else if (achievementNumber == 2)
        {
			GetComponent<AudioFromAnim>().PlayAudioSFX(1, 1f);

			CoinParticle.CallNonStaticEmission(priceAchievement[EncryptedPlayerPrefs.GetInt("MasteryAchievement" + achievementNumber)], 0);
            EncryptedPlayerPrefs.SetInt("jewel_currency_ID", EncryptedPlayerPrefs.GetInt("jewel_currency_ID") + priceAchievement[EncryptedPlayerPrefs.GetInt("MasteryAchievement" + achievementNumber)]);
        }

        else if (achievementNumber == 3)
        {
			GetComponent<AudioFromAnim>().PlayAudioSFX(1, 1f);

			CoinParticle.CallNonStaticEmission(priceAchievement[EncryptedPlayerPrefs.GetInt("MasteryAchievement" + achievementNumber)], 0);
            EncryptedPlayerPrefs.SetInt("jewel_currency_ID", EncryptedPlayerPrefs.GetInt("jewel_currency_ID") + priceAchievement[EncryptedPlayerPrefs.GetInt("MasteryAchievement" + achievementNumber)]);
        }

        else if (achievementNumber == 4)
        {
			GetComponent<AudioFromAnim>().PlayAudioSFX(0, 1f);

			CoinParticle.CallNonStaticEmission(priceAchievement[EncryptedPlayerPrefs.GetInt("MasteryAchievement" + achievementNumber)], 1);
            EncryptedPlayerPrefs.SetInt("coin_currency_ID", EncryptedPlayerPrefs.GetInt("coin_currency_ID") + priceAchievement[EncryptedPlayerPrefs.GetInt("MasteryAchievement" + achievementNumber)]);
        }

        else if (achievementNumber == 5)
        {
			GetComponent<AudioFromAnim>().PlayAudioSFX(0, 1f);

			CoinParticle.CallNonStaticEmission(priceAchievement[EncryptedPlayerPrefs.GetInt("MasteryAchievement" + achievementNumber)], 1);
            EncryptedPlayerPrefs.SetInt("coin_currency_ID", EncryptedPlayerPrefs.GetInt("coin_currency_ID") + priceAchievement[EncryptedPlayerPrefs.GetInt("MasteryAchievement" + achievementNumber)]);
        }

        else if (achievementNumber == 6)
        {
			GetComponent<AudioFromAnim>().PlayAudioSFX(0, 1f);

			CoinParticle.CallNonStaticEmission(priceAchievement[EncryptedPlayerPrefs.GetInt("MasteryAchievement" + achievementNumber)], 1);
            EncryptedPlayerPrefs.SetInt("coin_currency_ID", EncryptedPlayerPrefs.GetInt("coin_currency_ID") + priceAchievement[EncryptedPlayerPrefs.GetInt("MasteryAchievement" + achievementNumber)]);
        }

        else if (achievementNumber == 7)
        {
			GetComponent<AudioFromAnim>().PlayAudioSFX(0, 1f);

			CoinParticle.CallNonStaticEmission(priceAchievement[EncryptedPlayerPrefs.GetInt("MasteryAchievement" + achievementNumber)], 1);
            EncryptedPlayerPrefs.SetInt("coin_currency_ID", EncryptedPlayerPrefs.GetInt("coin_currency_ID") + priceAchievement[EncryptedPlayerPrefs.GetInt("MasteryAchievement" + achievementNumber)]);
        }

        else if (achievementNumber == 8)
        {
			GetComponent<AudioFromAnim>().PlayAudioSFX(0, 1f);

			CoinParticle.CallNonStaticEmission(priceAchievement[EncryptedPlayerPrefs.GetInt("MasteryAchievement" + achievementNumber)], 1);
            EncryptedPlayerPrefs.SetInt("coin_currency_ID", EncryptedPlayerPrefs.GetInt("coin_currency_ID") + priceAchievement[EncryptedPlayerPrefs.GetInt("MasteryAchievement" + achievementNumber)]);
        }

        // The increment stops at 5, so claims made here never push the tier past the last branch
        // of AchievementProgressLogic.
        if (EncryptedPlayerPrefs.GetInt("MasteryAchievement" + achievementNumber) <= 4)
        {
            EncryptedPlayerPrefs.SetInt("MasteryAchievement" + achievementNumber, EncryptedPlayerPrefs.GetInt("MasteryAchievement" + achievementNumber) + 1);
        }

        // The flag is set in the same click that reaches tier 5, so the redraw at the end falls
        // into tier 5's final-state branch.
        if (EncryptedPlayerPrefs.GetInt("MasteryAchievement" + achievementNumber) == 5)
        {
            EncryptedPlayerPrefs.SetInt("MaxLevel" + achievementNumber, 1);
        }

        // Clears the bounce and gives the badge back to its Animator now that the scale has been
        // restored.
        transform.GetChild(2).GetComponent<Animator>().SetBool("Toing", false);
        transform.GetChild(2).GetComponent<Animator>().enabled = true;

        // Rebuilds the shared flag by counting the siblings that are still claimable.
        int notifCounter = 0;

        // Reads parent children 6 to 13, so the parent needs at least 14 children and each of
        // those must carry a BoxCollider2D.
        for (int i = 6; i < 14; i++)
        {
            if (transform.parent.GetChild(i).GetComponent<BoxCollider2D>().enabled)
            {
                notifCounter++;
            }
        }

        // notif stays true while at least one sibling still has its collider enabled, and is
        // cleared only when the count is zero.
        if (notifCounter == 0)
        {
            levelButton.notif = false;
        }

        else
        {
            levelButton.notif = true;
        }

        // Redraws for the new tier. If the stat already meets the next target, the collider turns
        // back on at once. For example, a stat of 50 with targets 10 and 25 is claimable again
        // straight after claiming tier 0.
        AchievementProgressLogic();
    }
}
