/*
 * Draws one cat-character button in the character-select menu and handles taps on it. In OnEnable,
 * the slot number picks a cat next to the one stored as selected for this gear index. CatLogic
 * then reads saved level, ownership and selection keys and calls one of five state methods. Each
 * state method sets the state flags and restyles the same fixed child layout. OnMouseUp reads
 * those flags: it opens the description banner for locked or unbought cats, or equips the cat and
 * clears the highlight on the sibling buttons.
 */
using UnityEngine;
using System.Collections;

public class CatCharacterButton : MonoBehaviour {

	private Vector3 originalSize;

	/// <summary>
	/// Gear index whose saved selection this button reads and writes through the "CatSelected" +
	/// gearCat key; puppets[gearCat - 1] is rebuilt on equip, so it must be 1 or more.
	/// </summary>
	public int gearCat = 0;
	/// <summary>
	/// Carousel position: 1 shows the cat before the selected one, 2 the selected cat, 3 the cat
	/// after it; any other value leaves catType as it is.
	/// </summary>
	public int slotCat = 0;

	/// <summary>
	/// Cat shown, 1 to 9 in practice; it indexes catImages, priceCharacters, nameCats and
	/// unlockableValues at catType - 1.
	/// </summary>
	public int catType = 0;

	/// <summary>
	/// State flags written by the state methods and read by OnMouseUp and ActivateBanner. selected
	/// is also cleared directly by sibling buttons.
	/// </summary>
	public bool locked = false;
	public bool bought = false;
	public bool selected = false;
	public bool inUse = false;

	public GameObject descriptionGearBanner;
	public GameObject cancelDescription;
	public GameObject confirmButton;

	public GameObject equipComponents;
	public GameObject catComponents;

	public GameObject climateCircle;
	public GameObject centralTag;
	public Sprite jewelImage;

	public EasyFontTextMesh titleText;
	public EasyFontTextMesh nameItem;
	public EasyFontTextMesh catDescription;
	public EasyFontTextMesh descriptionText;

	public Animator fadeOverGearEquipment;

	public Material pixelPerfect;
	public Material blackWhite;

	/// <summary>
	/// Puppet per gear index; the entry at gearCat - 1 is rebuilt when this button equips a cat.
	/// </summary>
	public CatConstructor[] puppets;

	/// <summary>
	/// Base unlock levels per cat. At least eight entries are needed because the threshold loops
	/// read indices 0 to 7.
	/// </summary>
	public int[] unlockables;
	/// <summary>
	/// Effective unlock levels, rebuilt from unlockables before every use. Entries 0 to 7 are
	/// lowered by 10 per unit of "ExtraSlot" and of "StarterPack", and the last entry is forced to
	/// 99. Example: base 30 with both keys at 1 gives 30 - 20 = 10.
	/// </summary>
	private int[] unlockableValues;
	public int[] priceCharacters;

	public string[] nameCats;
	public Sprite[] catImages;

	/// <summary>
	/// Button-background tints: purple marks a cat that can be bought, blue every other state.
	/// </summary>
	private Color purpleButtonColor = new Color(225f / 255f, 216f / 255f, 237f / 255f, 1f);
	private Color blueButtonColor = new Color(203f / 255f, 236f / 255f, 229f / 255f, 1f);

	/// <summary>
	/// Tag tints: purple for the buy state, blue for equip, in use and locked, green for the
	/// equipped ("Ready") cat.
	/// </summary>
	private Color purpleTag = new Color(127f / 255f, 99f / 255f, 185f / 255f, 1f);
	private Color blueTag = new Color(1f / 255f, 172f / 255f, 200f / 255f, 1f);
	private Color greenTag = new Color(113f / 255f, 188f / 255f, 95f / 255f, 1f);

	/// <summary>
	/// Recomputes catType on every enable, so the carousel follows the current saved selection each
	/// time the menu reopens.
	/// </summary>
	void OnEnable(){

		// Wraps backwards: a selection of 1 shows cat 9, a selection of 5 shows cat 4. An unset
		// selection of 0 gives -1, which CatLogic ignores.
		if (slotCat == 1){
			if (EncryptedPlayerPrefs.GetInt ("CatSelected" + gearCat) == 1) {
				catType = 9;
			} else {
				catType = EncryptedPlayerPrefs.GetInt ("CatSelected" + gearCat) - 1;
			}
		} else if (slotCat == 2){
			catType = EncryptedPlayerPrefs.GetInt ("CatSelected" + gearCat);
		} else if (slotCat == 3){
			// Wraps forwards: a selection of 9 shows cat 1, otherwise the next cat.
			if (EncryptedPlayerPrefs.GetInt ("CatSelected" + gearCat) == 9) {
				catType = 1;
			} else {
				catType = EncryptedPlayerPrefs.GetInt ("CatSelected" + gearCat) + 1;
			}
		}

		// Only now is catType final, so the visual state is chosen after the slot arithmetic.
		CatLogic ();

	}

	void Start () {
		originalSize = transform.localScale;
	}

	/// <summary>
	/// Locked state: the cat is greyed out with the blackWhite material and shows its unlock level
	/// instead of a price. The children are used by index: 0 holds the two highlight sprites, 1 the
	/// tag with its text, 2 the portrait, 3 the price group, 4 the unlock text, 5 to 7 frame
	/// sprites, 8 an extra marker.
	/// </summary>
	void LockedComponents () {
		locked = true;
		bought = false;
		selected = false;
		// Same threshold calculation as CatLogic, repeated so this method is correct on its own.
		unlockableValues = new int[unlockables.Length];
		for (int i = 0; i < 8; i++){
			unlockableValues[i] = unlockables [i] - (10 * EncryptedPlayerPrefs.GetInt ("ExtraSlot") + 10 * EncryptedPlayerPrefs.GetInt ("StarterPack"));
		}
		unlockableValues [unlockableValues.Length - 1] = 99;
		transform.localScale = new Vector3 (0.9f, 0.9f, 1f);
		// Highlight sprites are shown only in the selected state.
		for (int i = 0; i < 2; i++){
			transform.GetChild (0).GetChild (i).GetComponent <SpriteRenderer>().enabled = false;
		}
		transform.GetChild (1).GetComponent <SpriteRenderer> ().color = blueTag;
		transform.GetChild (1).GetComponent <SpriteRenderer> ().material = blackWhite;
		transform.GetChild (1).GetComponent <SpriteRenderer> ().sortingOrder = 14;
		// Language 1 gets a smaller tag font, which fits the longer localized "Locked" word. Other
		// language values keep whatever size was set before.
		if (PlayerPrefs.GetInt ("language") == 0) {
			transform.GetChild (1).GetChild (0).GetComponent <EasyFontTextMesh>().Size = 0.32f;
		} else if (PlayerPrefs.GetInt ("language") == 1) {
			transform.GetChild (1).GetChild (0).GetComponent <EasyFontTextMesh>().Size = 0.28f;
		}
		transform.GetChild (1).GetChild (0).GetComponent <EasyFontTextMesh>().Text = LocalizationText.GetText ("Locked");
		transform.GetChild (2).GetComponent <SpriteRenderer>().sprite = catImages[catType - 1];
		transform.GetChild (2).GetComponent <SpriteRenderer>().material = blackWhite;
		transform.GetChild (2).GetComponent <SpriteRenderer>().sortingOrder = 16;
		// The price group is hidden here, but its text is still filled in so the value is current
		// if another state shows it.
		transform.GetChild (3).gameObject.SetActive (false);
		transform.GetChild (3).GetChild (1).GetComponent <EasyFontTextMesh>().Text = priceCharacters[catType - 1].ToString();
		transform.GetChild (4).gameObject.SetActive (true);
		// Shows the effective unlock level, e.g. "UnlockAt2" text followed by 10.
		transform.GetChild (4).GetComponent <EasyFontTextMesh>().Text = LocalizationText.GetText ("UnlockAt2") + unlockableValues [catType - 1];
		transform.GetChild (5).GetComponent <SpriteRenderer> ().material = blackWhite;
		transform.GetChild (5).GetComponent <SpriteRenderer> ().sortingOrder = 15;
		transform.GetChild (6).GetComponent <SpriteRenderer> ().material = blackWhite;
		transform.GetChild (6).GetComponent <SpriteRenderer> ().sortingOrder = 13;
		transform.GetChild (6).GetComponent <SpriteRenderer> ().color = blueButtonColor;
		transform.GetChild (7).GetComponent <SpriteRenderer> ().material = blackWhite;
		transform.GetChild (7).GetComponent <SpriteRenderer> ().sortingOrder = 13;
		transform.GetChild (7).GetComponent <SpriteRenderer> ().color = blueButtonColor;
		// Child 8 is visible only for cat 9; every state method repeats this check.
		if (catType == 9) {
			transform.GetChild (8).gameObject.SetActive (true);
		} else {
			transform.GetChild (8).gameObject.SetActive (false);
		}
	}

	/// <summary>
	/// Reached once the level requirement is met but the cat is not owned. It shows the purple
	/// "Buy" tag and the price group, and the portrait stays black and white until the cat is
	/// bought.
	/// </summary>
	void UnlockCharacter () {
		locked = false;
		bought = false;
		inUse = false;
		selected = false;
		transform.localScale = new Vector3 (0.9f, 0.9f, 1f);
		for (int i = 0; i < 2; i++){
			transform.GetChild (0).GetChild (i).GetComponent <SpriteRenderer>().enabled = false;
		}
		transform.GetChild (1).GetComponent <SpriteRenderer> ().color = purpleTag;
		transform.GetChild (1).GetComponent <SpriteRenderer> ().material = pixelPerfect;
		transform.GetChild (1).GetChild (0).GetComponent <EasyFontTextMesh>().Size = 0.32f;
		transform.GetChild (1).GetChild (0).GetComponent <EasyFontTextMesh>().Text = LocalizationText.GetText ("Buy");
		transform.GetChild (2).GetComponent <SpriteRenderer>().sprite = catImages[catType - 1];
		transform.GetChild (2).GetComponent <SpriteRenderer>().material = blackWhite;
		transform.GetChild (2).GetComponent <SpriteRenderer> ().sortingOrder = 16;
		// The price is shown only in this state.
		transform.GetChild (3).gameObject.SetActive (true);
		transform.GetChild (3).GetChild (1).GetComponent <EasyFontTextMesh>().Text = priceCharacters[catType - 1].ToString();
		transform.GetChild (4).gameObject.SetActive (false);
		transform.GetChild (5).GetComponent <SpriteRenderer> ().material = blackWhite;
		transform.GetChild (5).GetComponent <SpriteRenderer> ().sortingOrder = 15;
		transform.GetChild (6).GetComponent <SpriteRenderer> ().material = pixelPerfect;
		transform.GetChild (6).GetComponent <SpriteRenderer> ().color = purpleButtonColor;
		transform.GetChild (7).GetComponent <SpriteRenderer> ().material = pixelPerfect;
		transform.GetChild (7).GetComponent <SpriteRenderer> ().color = purpleButtonColor;
		if (catType == 9) {
			transform.GetChild (8).gameObject.SetActive (true);
		} else {
			transform.GetChild (8).gameObject.SetActive (false);
		}
	}

	/// <summary>
	/// Owned cat not equipped anywhere: portrait in colour, blue "Equip" tag. Tapping it equips the
	/// cat through OnMouseUp.
	/// </summary>
	void NoSelectedComponents () {
		locked = false;
		bought = true;
		inUse = false;
		selected = false;
		transform.localScale = new Vector3 (0.9f, 0.9f, 1f);
		for (int i = 0; i < 2; i++) {
			transform.GetChild (0).GetChild (i).GetComponent <SpriteRenderer> ().enabled = false;
		}
		transform.GetChild (1).GetComponent <SpriteRenderer> ().color = blueTag;
		transform.GetChild (1).GetComponent <SpriteRenderer> ().material = pixelPerfect;
		transform.GetChild (1).GetChild (0).GetComponent <EasyFontTextMesh> ().Size = 0.32f;
		transform.GetChild (1).GetChild (0).GetComponent <EasyFontTextMesh> ().Text = LocalizationText.GetText ("Equip");
		transform.GetChild (2).GetComponent <SpriteRenderer> ().sprite = catImages [catType - 1];
		transform.GetChild (2).GetComponent <SpriteRenderer> ().material = pixelPerfect;
		// Price and unlock texts are hidden for owned cats.
		transform.GetChild (3).gameObject.SetActive(false);
		transform.GetChild (3).GetChild (1).GetComponent <EasyFontTextMesh> ().Text = priceCharacters [catType - 1].ToString ();
		transform.GetChild (4).gameObject.SetActive (false);
		transform.GetChild (5).GetComponent <SpriteRenderer> ().material = pixelPerfect;
		transform.GetChild (6).GetComponent <SpriteRenderer> ().material = pixelPerfect;
		transform.GetChild (6).GetComponent <SpriteRenderer> ().color = blueButtonColor;
		transform.GetChild (7).GetComponent <SpriteRenderer> ().material = pixelPerfect;
		transform.GetChild (7).GetComponent <SpriteRenderer> ().color = blueButtonColor;
		if (catType == 9) {
			transform.GetChild (8).gameObject.SetActive (true);
		} else {
			transform.GetChild (8).gameObject.SetActive (false);
		}
	}

	/// <summary>
	/// Owned cat already equipped on another gear index. bought is true but inUse is true, so
	/// OnMouseUp will not equip it here.
	/// </summary>
	void InUseComponents () {
		locked = false;
		bought = true;
		inUse = true;
		selected = false;
		transform.localScale = new Vector3 (0.9f, 0.9f, 1f);
		for (int i = 0; i < 2; i++){
			transform.GetChild (0).GetChild (i).GetComponent <SpriteRenderer>().enabled = false;
		}
		transform.GetChild (1).GetComponent <SpriteRenderer> ().color = blueTag;
		// Only the tag is greyed out; the portrait stays in colour to show the cat is owned.
		transform.GetChild (1).GetComponent <SpriteRenderer> ().material = blackWhite;
		transform.GetChild (1).GetComponent <SpriteRenderer> ().sortingOrder = 14;
		transform.GetChild (1).GetChild (0).GetComponent <EasyFontTextMesh> ().Size = 0.32f;
		transform.GetChild (1).GetChild (0).GetComponent <EasyFontTextMesh> ().Text = LocalizationText.GetText ("InUse");
		transform.GetChild (2).GetComponent <SpriteRenderer> ().sprite = catImages [catType - 1];
		transform.GetChild (2).GetComponent <SpriteRenderer> ().material = pixelPerfect;
		transform.GetChild (3).gameObject.SetActive(false);
		transform.GetChild (3).GetChild (1).GetComponent <EasyFontTextMesh> ().Text = priceCharacters [catType - 1].ToString ();
		transform.GetChild (4).gameObject.SetActive (false);
		transform.GetChild (5).GetComponent <SpriteRenderer> ().material = pixelPerfect;
		transform.GetChild (6).GetComponent <SpriteRenderer> ().material = pixelPerfect;
		transform.GetChild (6).GetComponent <SpriteRenderer> ().color = blueButtonColor;
		transform.GetChild (7).GetComponent <SpriteRenderer> ().material = pixelPerfect;
		transform.GetChild (7).GetComponent <SpriteRenderer> ().color = blueButtonColor;
		if (catType == 9) {
			transform.GetChild (8).gameObject.SetActive (true);
		} else {
			transform.GetChild (8).gameObject.SetActive (false);
		}
	}

	/// <summary>
	/// Cat equipped for this gear index. Full scale, highlight sprites on, green "Ready" tag.
	/// </summary>
	void SelectedComponents () {
		locked = false;
		bought = true;
		inUse = false;
		selected = true;
		// Unlike the other states, which use 0.9, this one is drawn at full scale so the equipped
		// cat stands out.
		transform.localScale = new Vector3 (1f, 1f, 1f);
		for (int i = 0; i < 2; i++){
			transform.GetChild (0).GetChild (i).GetComponent <SpriteRenderer>().enabled = true;
		}
		transform.GetChild (1).GetComponent <SpriteRenderer> ().color = greenTag;
		transform.GetChild (1).GetComponent <SpriteRenderer> ().material = pixelPerfect;
		transform.GetChild (1).GetChild (0).GetComponent <EasyFontTextMesh> ().Size = 0.32f;
		transform.GetChild (1).GetChild (0).GetComponent <EasyFontTextMesh> ().Text = LocalizationText.GetText ("Ready");
		transform.GetChild (2).GetComponent <SpriteRenderer> ().sprite = catImages [catType - 1];
		transform.GetChild (2).GetComponent <SpriteRenderer> ().material = pixelPerfect;
		transform.GetChild (3).gameObject.SetActive(false);
		transform.GetChild (3).GetChild (1).GetComponent <EasyFontTextMesh> ().Text = priceCharacters [catType - 1].ToString ();
		transform.GetChild (4).gameObject.SetActive (false);
		transform.GetChild (5).GetComponent <SpriteRenderer> ().material = pixelPerfect;
		transform.GetChild (6).GetComponent <SpriteRenderer> ().material = pixelPerfect;
		transform.GetChild (6).GetComponent <SpriteRenderer> ().color = blueButtonColor;
		transform.GetChild (7).GetComponent <SpriteRenderer> ().material = pixelPerfect;
		transform.GetChild (7).GetComponent <SpriteRenderer> ().color = blueButtonColor;
		// The description is keyed by the saved selection, not by catType. The two match when this
		// runs from CatLogic or from OnMouseUp.
		catDescription.Text = LocalizationText.GetText ("CatDescription" + EncryptedPlayerPrefs.GetInt ("CatSelected" + gearCat));
		if (catType == 9) {
			transform.GetChild (8).gameObject.SetActive (true);
		} else {
			transform.GetChild (8).gameObject.SetActive (false);
		}
	}

	/// <summary>
	/// Chooses the visual state in order: locked if the saved "Level" is below the threshold and
	/// the cat is unowned; buyable if unowned; selected if it is this gear's choice; otherwise
	/// equip or in-use, depending on the other gear indices.
	/// </summary>
	public void CatLogic () {
		unlockableValues = new int[unlockables.Length];
		for (int i = 0; i < 8; i++) {
			unlockableValues [i] = unlockables [i] - (10 * EncryptedPlayerPrefs.GetInt ("ExtraSlot") + 10 * EncryptedPlayerPrefs.GetInt("StarterPack"));
		}
		unlockableValues [unlockableValues.Length - 1] = 99;
		// The loop acts only when j equals catType, so a catType outside 1 to 9 (e.g. 0 or -1 from
		// OnEnable) changes no visuals.
		for (int j = 1; j < 10; j++) {
			if (j == catType) {
				// Ownership overrides the level: an owned cat is never shown as locked, even below
				// its threshold.
				if (EncryptedPlayerPrefs.GetInt ("Level") < unlockableValues [j - 1] && EncryptedPlayerPrefs.GetInt ("CatCharacter" + j) == 0) {
					LockedComponents ();
				} else if (EncryptedPlayerPrefs.GetInt ("CatCharacter" + j) == 0) {
					UnlockCharacter ();
				} else if (EncryptedPlayerPrefs.GetInt ("CatSelected" + gearCat) == catType) {
					SelectedComponents ();
				} else {
					// Counts how many of gear indices 1 to 3, other than this one, have this cat
					// saved as their selection. Any match means the cat is in use elsewhere.
					int coincidence = 0;
					for (int i = 1; i < 4; i++) {
						if (i != gearCat && EncryptedPlayerPrefs.GetInt ("CatSelected" + i) == catType) {
							coincidence += 1;
						}
					}
					if (coincidence == 0) {
						NoSelectedComponents ();
					} else {
						InUseComponents ();
					}
				}
			}
		}
	}

	/// <summary>
	/// Fills and opens the shared description banner for a locked or unbought cat. It sets up the
	/// shared ConfirmButton for that case and blocks input to the rest of the menu. If the cat is
	/// neither locked nor unbought, the banner opens with no content changes, but OnMouseUp does
	/// not call it in that case.
	/// </summary>
	IEnumerator ActivateBanner () {

		unlockableValues = new int[unlockables.Length];
		for (int i = 0; i < 8; i++){
			unlockableValues[i] = unlockables [i] - (10 * EncryptedPlayerPrefs.GetInt("ExtraSlot") + 10 * EncryptedPlayerPrefs.GetInt("StarterPack"));
		}
		unlockableValues [unlockableValues.Length - 1] = 99;

		// Tells the shared cancel control that the banner was opened from a cat button.
		cancelDescription.GetComponent <CancelDescription>().catBool = true;
		// Disables every 2D collider under the ancestor four levels up, so other buttons cannot be
		// tapped while the banner is open.
		foreach (Collider2D c in transform.parent.parent.parent.parent.GetComponentsInChildren <Collider2D> ()) {
			c.enabled = false;
		}

		// Locked: the confirm button only acknowledges ("Ok"), and the text tells the player which
		// level unlocks the cat.
		if (locked == true) {
			confirmButton.GetComponent <ConfirmButton> ().locked = true;
			confirmButton.transform.GetChild (0).GetComponent <EasyFontTextMesh> ().Size = 0.63f;
			confirmButton.transform.GetChild (0).GetComponent <EasyFontTextMesh> ().Text = LocalizationText.GetText ("Ok");
			titleText.Text = LocalizationText.GetText ("ItsLocked");
			equipComponents.gameObject.SetActive(false);
			catComponents.gameObject.SetActive (true);
			catComponents.transform.GetChild (0).GetComponent <SpriteRenderer> ().material = blackWhite;
			catComponents.transform.GetChild (0).GetComponent <SpriteRenderer> ().sprite = catImages[catType - 1];
			catComponents.transform.GetChild (1).GetComponent <SpriteRenderer> ().material = blackWhite;
			catComponents.transform.GetChild (2).GetComponent <SpriteRenderer> ().material = blackWhite;
			catComponents.transform.GetChild (3).GetComponent <SpriteRenderer> ().material = blackWhite;
			climateCircle.gameObject.SetActive (false);
			centralTag.transform.GetChild (0).gameObject.SetActive (false);
			// The jewel icon and price are filled in but left hidden; child 2 of the tag shows the
			// locked label instead.
			centralTag.transform.GetChild (0).GetComponent <SpriteRenderer> ().sprite = jewelImage;
			centralTag.transform.GetChild (1).gameObject.SetActive (false);
			centralTag.transform.GetChild (1).GetComponent <EasyFontTextMesh> ().Text = priceCharacters [catType - 1].ToString ();
			centralTag.transform.GetChild (2).gameObject.SetActive (true);
			if (PlayerPrefs.GetInt ("language") == 0) {
				centralTag.transform.GetChild (2).GetComponent <EasyFontTextMesh> ().Size = 0.32f;
			} else if (PlayerPrefs.GetInt ("language") == 1) {
				centralTag.transform.GetChild (2).GetComponent <EasyFontTextMesh> ().Size = 0.28f;
			}
			centralTag.transform.GetChild (3).GetComponent <SpriteRenderer> ().material = blackWhite;
			centralTag.transform.GetChild (4).GetComponent <SpriteRenderer> ().material = blackWhite;
			centralTag.transform.GetChild (5).GetComponent <SpriteRenderer> ().material = blackWhite;
			nameItem.Text = nameCats [catType - 1];
			descriptionText.Text = LocalizationText.GetText("ReachLevel") + unlockableValues[catType - 1] + LocalizationText.GetText ("ToUnlock");
		} else if (bought == false) {
			confirmButton.GetComponent <ConfirmButton> ().buy = true;
			confirmButton.GetComponent <ConfirmButton> ().priceCost = priceCharacters [catType - 1];
			confirmButton.GetComponent <ConfirmButton> ().buyType = 1;
			confirmButton.GetComponent <ConfirmButton> ().gearcat = gearCat;
			confirmButton.GetComponent <ConfirmButton> ().buyNumber = catType;
			if (PlayerPrefs.GetInt ("language") == 0) {
				confirmButton.transform.GetChild (0).GetComponent <EasyFontTextMesh> ().Size = 0.63f;
			} else if (PlayerPrefs.GetInt ("language") == 1) {
				confirmButton.transform.GetChild (0).GetComponent <EasyFontTextMesh> ().Size = 0.50f;
			}
			confirmButton.transform.GetChild (0).GetComponent <EasyFontTextMesh> ().Text = LocalizationText.GetText ("Buy");
			titleText.Text = LocalizationText.GetText ("BuythisItem");
			equipComponents.gameObject.SetActive(false);
			catComponents.gameObject.SetActive (true);
			catComponents.transform.GetChild (0).GetComponent <SpriteRenderer> ().material = pixelPerfect;
			catComponents.transform.GetChild (0).GetComponent <SpriteRenderer> ().sprite = catImages[catType - 1];
			catComponents.transform.GetChild (1).GetComponent <SpriteRenderer> ().material = pixelPerfect;
			catComponents.transform.GetChild (2).GetComponent <SpriteRenderer> ().material = pixelPerfect;
			catComponents.transform.GetChild (3).GetComponent <SpriteRenderer> ().material = pixelPerfect;
			climateCircle.gameObject.SetActive (false);
			centralTag.transform.GetChild (0).gameObject.SetActive (true);
			centralTag.transform.GetChild (0).GetComponent <SpriteRenderer> ().sprite = jewelImage;
			centralTag.transform.GetChild (1).gameObject.SetActive (true);
			centralTag.transform.GetChild (1).GetComponent <EasyFontTextMesh> ().Text = priceCharacters [catType - 1].ToString ();
			centralTag.transform.GetChild (2).gameObject.SetActive (false);
			centralTag.transform.GetChild (2).GetComponent <EasyFontTextMesh> ().Size = 0.32f;
			centralTag.transform.GetChild (3).GetComponent <SpriteRenderer> ().material = pixelPerfect;
			centralTag.transform.GetChild (4).GetComponent <SpriteRenderer> ().material = pixelPerfect;
			centralTag.transform.GetChild (5).GetComponent <SpriteRenderer> ().material = pixelPerfect;
			nameItem.Text = nameCats [catType - 1];
			descriptionText.Text = LocalizationText.GetText ("CatDescription" + catType);
		}
		// Sound index 0 plays on opening; equipping uses indices 1 or 2.
		GetComponent <AudioFromAnim> ().PlayAudioSFX (0, 1f);
		descriptionGearBanner.SetActive (true);
		descriptionGearBanner.GetComponent <Animator> ().SetBool ("Grow", true);
		fadeOverGearEquipment.SetBool ("Fade", true);
		// These colliders are switched on after the collider sweep above, so the banner can still
		// be confirmed or dismissed even if the sweep reached them.
		confirmButton.GetComponent <BoxCollider2D> ().enabled = true;
		cancelDescription.GetComponent <CircleCollider2D> ().enabled = true;
		yield return new WaitForSeconds (0.3f);
	}
		
	/// <summary>
	/// Press feedback: shrinks the current scale by 10 percent; OnMouseUp sets an absolute scale
	/// again.
	/// </summary>
	void OnMouseDown() {
		transform.localScale = transform.localScale * 0.9f;
	}

	/// <summary>
	/// Locked and unbought cats open the banner. Owned cats are equipped only if they are not
	/// already this gear's choice and not in use on another gear index.
	/// </summary>
	void OnMouseUp () {
		if (locked == true) {
			StartCoroutine (ActivateBanner ());
		} else if (bought == false) {
			StartCoroutine (ActivateBanner ());
		} else {
			// Saves the new choice first, so SelectedComponents below reads the updated key for
			// its description.
			if (EncryptedPlayerPrefs.GetInt ("CatSelected" + gearCat) != catType && inUse == false) {
				EncryptedPlayerPrefs.SetInt ("CatSelected" + gearCat, catType);
				// The integer overload of Random.Range excludes the upper bound, so this picks
				// sound 1 or 2.
				int rand = Random.Range (1, 3);
				GetComponent <AudioFromAnim> ().PlayAudioSFX (rand, 1f);
				// The grandparent is expected to hold three slot objects, each with a
				// CatCharacterButton as its first child. The one still marked selected is reset to
				// the plain equip look by hand, without calling CatLogic.
				for (int i = 0; i < 3; i++) {
					if (transform.parent.parent.GetChild(i).GetChild (0).GetComponent <CatCharacterButton> ().selected == true) {
						transform.parent.parent.GetChild(i).GetChild (0).transform.localScale = new Vector3 (0.9f, 0.9f, 1f);
						for (int j = 0; j < 2; j++){
							transform.parent.parent.GetChild(i).GetChild (0).GetChild (0).GetChild (j).GetComponent <SpriteRenderer>().enabled = false;
						}
						transform.parent.parent.GetChild(i).GetChild (0).GetComponent <CatCharacterButton> ().selected = false;
						transform.parent.parent.GetChild(i).GetChild (0).GetChild (1).GetComponent <SpriteRenderer> ().color = blueTag;
						transform.parent.parent.GetChild(i).GetChild (0).GetChild (1).GetChild (0).GetComponent <EasyFontTextMesh> ().Text = LocalizationText.GetText ("Equip");
					}
				}
				// Rebuilds the puppet for this gear index so the preview shows the newly equipped
				// cat.
				puppets[gearCat - 1].BuildCat ();
				SelectedComponents ();
			}
		}
		// Undoes the OnMouseDown shrink: full size if selected, otherwise the standard 0.9 size.
		if (selected == true) {
			transform.localScale = new Vector3 (1f, 1f, 1f);
		} else {
			transform.localScale = new Vector3 (0.9f, 0.9f, 1f);
		}
	}
}
