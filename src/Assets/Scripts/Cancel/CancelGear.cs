/*
 * Closes the gear panel and returns the equipped cat into its menu slot, then may open a follow-up
 * banner. DeactivateBanner disables every collider under the panel, fades and shrinks it, and
 * after 0.1 s moves puppetParent's first child under catSlots[SlotCat-1]. It then adjusts that
 * slot's child at index 2: transform reset, layer 8, sorting lowered by 4, nested line hidden and
 * "Equipped" cleared. After another 0.2 s, and only when ready is true, the stored RodLaunches
 * count picks a food, remember, instant-catch, promo or power-up banner, each of which disables
 * the main-menu colliders. Otherwise the main-menu colliders are re-enabled. The three
 * PowerUpNComponents helpers fill one shared power-up banner.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CancelGear : MonoBehaviour{

	private Vector3 originalSize;
	/// <summary>
	/// 1-based index into catSlots; 0 or a value above catSlots.Length makes DeactivateBanner throw
	/// when it indexes SlotCat-1.
	/// </summary>
	public int SlotCat;
	public GameObject mainMenu;
	public GameObject puppetParent;
	public GameObject bottleParent;
	public GameObject gearDescription;
	public GameObject foodFishBanner;
	public GameObject powerUpBanner;
	public GameObject rememberBanner;
	public GameObject instantCatchBanner;
	public SpriteRenderer plusStore;
	public PowerUpButton powerUpButton;
	public GameObject[] catSlots;

	/// <summary>
	/// Needs at least three sprites, because the helpers use indices 0, 1 and 2.
	/// </summary>
	public Sprite[] powerUpImages;

	public PromoButton promoButton;

	public Animator fadeGear;
	public Animator fadeFoodFish;
	public Animator fadePowerUps;
	public Animator fadeRemember;
	public Animator fadeInstantCatch;
	
	void Start(){
		originalSize = transform.localScale;
	}

	void Update(){
		// Escape closes only while this panel is grown, the gear description is not executing, and
		// Tutorial is 9. It passes ready=false, so no follow-up banner can open.
		if(transform.parent.GetComponent<Animator>().GetBool("Grow") && !gearDescription.GetComponent<Execute>().execute && Input.GetKeyUp(KeyCode.Escape) && EncryptedPlayerPrefs.GetInt("Tutorial") == 9){
			StartCoroutine(DeactivateBanner(false));
		}
	}

	/// <summary>
	/// Opens the power-up banner for power-up 1: it enables the colliders on the first two
	/// children, sets powerupNumber, and places the sprite at a per-power-up height. The price text
	/// comes from the IAP store when the network is reachable and the store controller exists;
	/// otherwise it shows "-".
	/// </summary>
	private void PowerUp1Components(){
		powerUpBanner.transform.parent.gameObject.SetActive(true);
		fadePowerUps.SetBool("Fade", true);
		powerUpBanner.GetComponent<Animator>().SetBool("Grow", true);
		powerUpBanner.transform.GetChild(0).GetComponent<CircleCollider2D>().enabled = true;
		powerUpBanner.transform.GetChild(1).GetComponent<BoxCollider2D>().enabled = true;
		powerUpButton.powerupNumber = 1;
		powerUpBanner.transform.GetChild(2).GetComponent<SpriteRenderer>().sprite = powerUpImages[0];
		powerUpBanner.transform.GetChild(2).localPosition = new Vector3(0, 0.627f, 0);
		if(Application.internetReachability != NetworkReachability.NotReachable && IAPManager.m_StoreController != null){
			powerUpBanner.transform.GetChild(3).GetComponent<EasyFontTextMesh>().Text = IAPManager.m_StoreController.products.WithID("powerup1_id").metadata.localizedPriceString;
		}else{
			powerUpBanner.transform.GetChild(3).GetComponent<EasyFontTextMesh>().Text = "-";
		}
		powerUpBanner.transform.GetChild(4).GetComponent<EasyFontTextMesh>().Text = LocalizationText.GetText("PowerUpName1");
		powerUpBanner.transform.GetChild(5).GetComponent<EasyFontTextMesh>().Text = LocalizationText.GetText("PowerUpDescription1Banner");
	}

	/// <summary>
	/// Same steps as PowerUp1Components for power-up 2, with sprite index 1, height 0.897 and
	/// product "powerup2_id".
	/// </summary>
	private void PowerUp2Components(){
		powerUpBanner.transform.parent.gameObject.SetActive(true);
		fadePowerUps.SetBool("Fade", true);
		powerUpBanner.GetComponent<Animator>().SetBool("Grow", true);
		powerUpBanner.transform.GetChild(0).GetComponent<CircleCollider2D>().enabled = true;
		powerUpBanner.transform.GetChild(1).GetComponent<BoxCollider2D>().enabled = true;
		powerUpButton.powerupNumber = 2;
		powerUpBanner.transform.GetChild(2).GetComponent<SpriteRenderer>().sprite = powerUpImages[1];
		powerUpBanner.transform.GetChild(2).localPosition = new Vector3(0, 0.897f, 0);
		if(Application.internetReachability != NetworkReachability.NotReachable && IAPManager.m_StoreController != null){
			powerUpBanner.transform.GetChild(3).GetComponent<EasyFontTextMesh>().Text = IAPManager.m_StoreController.products.WithID("powerup2_id").metadata.localizedPriceString;
		}else{
			powerUpBanner.transform.GetChild(3).GetComponent<EasyFontTextMesh>().Text = "-";
		}
		powerUpBanner.transform.GetChild(4).GetComponent<EasyFontTextMesh>().Text = LocalizationText.GetText("PowerUpName2");
		powerUpBanner.transform.GetChild(5).GetComponent<EasyFontTextMesh>().Text = LocalizationText.GetText("PowerUpDescription2Banner");
	}

	/// <summary>
	/// Same steps for power-up 3, with sprite index 2, height 0.782 and product "powerup3_id".
	/// </summary>
	private void PowerUp3Components(){
		powerUpBanner.transform.parent.gameObject.SetActive(true);
		fadePowerUps.SetBool("Fade", true);
		powerUpBanner.GetComponent<Animator>().SetBool("Grow", true);
		powerUpBanner.transform.GetChild(0).GetComponent<CircleCollider2D>().enabled = true;
		powerUpBanner.transform.GetChild(1).GetComponent<BoxCollider2D>().enabled = true;
		powerUpButton.powerupNumber = 3;
		powerUpBanner.transform.GetChild(2).GetComponent<SpriteRenderer>().sprite = powerUpImages[2];
		powerUpBanner.transform.GetChild(2).localPosition = new Vector3(0, 0.782f, 0);
		if(Application.internetReachability != NetworkReachability.NotReachable && IAPManager.m_StoreController != null){
			powerUpBanner.transform.GetChild(3).GetComponent<EasyFontTextMesh>().Text = IAPManager.m_StoreController.products.WithID("powerup3_id").metadata.localizedPriceString;
		}else{
			powerUpBanner.transform.GetChild(3).GetComponent<EasyFontTextMesh>().Text = "-";
		}
		powerUpBanner.transform.GetChild(4).GetComponent<EasyFontTextMesh>().Text = LocalizationText.GetText("PowerUpName3");
		powerUpBanner.transform.GetChild(5).GetComponent<EasyFontTextMesh>().Text = LocalizationText.GetText("PowerUpDescription3Banner");
	}

	public IEnumerator DeactivateBanner(bool ready){
		// Disabling every panel collider first blocks input during both waits.
		Collider2D[] gearColliders = transform.parent.GetComponentsInChildren<Collider2D>();
		foreach(Collider2D gearCollider in gearColliders){
			gearCollider.enabled = false;
		}
		fadeGear.SetBool("Fade", false);
		GetComponent<AudioFromAnim>().PlayAudioSFX(0,1);
		transform.parent.GetComponent<Animator>().SetBool("Grow", false);
		yield return new WaitForSeconds(0.1f);
		// Moves puppetParent's first child under the chosen slot. The following lines work on the
		// slot's child at index 2 and reset its local position and scale.
		puppetParent.transform.GetChild(0).parent = catSlots[SlotCat-1].transform;
		catSlots[SlotCat-1].transform.GetChild(2).localPosition = Vector3.zero;
		catSlots[SlotCat-1].transform.GetChild(2).localScale = Vector3.one;

		Component[] componentsChild = catSlots[SlotCat-1].transform.GetChild(2).
			GetComponentsInChildren<Transform>(true);
		foreach(Transform child in componentsChild){
			// The true argument includes inactive descendants, so hidden parts also move to layer
			// 8.
			child.gameObject.layer = 8;
		}

		Component[] spriteRenderers = catSlots[SlotCat-1].transform.GetChild(2).
			GetComponentsInChildren<SpriteRenderer>(true);
		foreach(SpriteRenderer spriteRenderer in spriteRenderers){
			// Each sprite is lowered by 4, for example an order of 10 becomes 6.
			spriteRenderer.sortingOrder -= 4;
		}

		// This nested object is handled separately because its LineRenderer is not a
		// SpriteRenderer, so the loop above misses it. It gets layer 8 and the same minus-4
		// sorting shift, then is deactivated.
		catSlots[SlotCat-1].transform.GetChild(2).GetChild(0).GetChild(0).GetChild(0).GetChild(1).gameObject.layer = 8;
		LineRenderer lineRenderer = catSlots[SlotCat-1].transform.GetChild(2).GetChild(0).GetChild(0).GetChild(0).
			GetChild(1).GetComponent<LineRenderer>();
		lineRenderer.sortingOrder -= 4;
		catSlots[SlotCat-1].transform.GetChild(2).GetChild(0).GetChild(0).GetChild(0).GetChild(1).gameObject.SetActive(false);

		// Both branches clear "Equipped"; the ready branch also sets RandomIdle to 2 first.
		if(!ready){
			catSlots[SlotCat-1].transform.GetChild(2).GetChild(0).GetComponent<Animator>().SetBool("Equipped", false);
		}else{
			catSlots[SlotCat-1].transform.GetChild(2).GetChild(0).GetComponent<Animator>().SetInteger("RandomIdle", 2);
			catSlots[SlotCat-1].transform.GetChild(2).GetChild(0).GetComponent<Animator>().SetBool("Equipped", false);
		}		
		yield return new WaitForSeconds(0.2f);
		// Follow-up banners are chosen from RodLaunches only when closing with ready=true.
		if(ready){
			if(EncryptedPlayerPrefs.GetInt("RodLaunches") == 3){
				// The ShowFoodBanner flag limits the food banner to one showing; ShowTaskBanner
				// does the same for the remember banner below.
				if(EncryptedPlayerPrefs.GetInt("ShowFoodBanner") == 0){
					EncryptedPlayerPrefs.SetInt("ShowFoodBanner" , 1);
					Collider2D[] mainMenuColliders = mainMenu.transform.GetComponentsInChildren<Collider2D>();
					foreach(Collider2D mainMenuCollider in mainMenuColliders){
						mainMenuCollider.enabled = false;
					}
					foodFishBanner.transform.parent.gameObject.SetActive(true);
					fadeFoodFish.SetBool("Fade", true);
					foodFishBanner.GetComponent<Animator>().SetBool("Grow", true);
					GetComponent<AudioFromAnim>().PlayAudioSFX(0,1);
					foodFishBanner.transform.GetChild(0).GetComponent<CircleCollider2D>().enabled = true;
				}
			}else if(EncryptedPlayerPrefs.GetInt("RodLaunches") == 5){
				if(EncryptedPlayerPrefs.GetInt("ShowTaskBanner") == 0){
					EncryptedPlayerPrefs.SetInt("ShowTaskBanner" , 1);
					Collider2D[] mainMenuColliders = mainMenu.transform.GetComponentsInChildren<Collider2D>();
					foreach(Collider2D mainMenuCollider in mainMenuColliders){
						mainMenuCollider.enabled = false;
					}
					rememberBanner.transform.parent.gameObject.SetActive(true);
					fadeRemember.SetBool("Fade", true);
					rememberBanner.GetComponent<Animator>().SetBool("Grow", true);
					GetComponent<AudioFromAnim>().PlayAudioSFX(0,1);
					rememberBanner.transform.GetChild(0).GetComponent<CircleCollider2D>().enabled = true;
				}
			}else if(EncryptedPlayerPrefs.GetInt("RodLaunches") == 6){
				Collider2D[] mainMenuColliders = mainMenu.transform.GetComponentsInChildren<Collider2D>();
				foreach(Collider2D mainMenuCollider in mainMenuColliders){
					mainMenuCollider.enabled = false;
				}
				plusStore.enabled = false;
				instantCatchBanner.transform.parent.gameObject.SetActive(true);
				fadeInstantCatch.SetBool("Fade", true);
				instantCatchBanner.GetComponent<Animator>().SetBool("Grow", true);
				GetComponent<AudioFromAnim>().PlayAudioSFX(0,1);
				instantCatchBanner.transform.GetChild(0).GetComponent<BoxCollider2D>().enabled = true;
			}else if(EncryptedPlayerPrefs.GetInt("RodLaunches") > 9 && EncryptedPlayerPrefs.GetInt("RodLaunches") % 10 == 0 && 
				EncryptedPlayerPrefs.GetInt("Tutorial") == 9){
				Collider2D[] mainMenuColliders = mainMenu.transform.GetComponentsInChildren<Collider2D>();
				foreach(Collider2D mainMenuCollider in mainMenuColliders){
					mainMenuCollider.enabled = false;
				}
				if(!EncryptedPlayerPrefs.HasKey("PromoPowerups")){
					EncryptedPlayerPrefs.SetInt("PromoPowerups", 0);
				}
				// PromoPowerups cycles through 0 to 5. Even values show the promo banner and step
				// up by one; 1, 3 and 5 offer a power-up and advance to 2, 4 and 0. Example: at 10
				// launches 0 gives promo and becomes 1, at 20 1 gives an offer and becomes 2, at
				// 30 2 gives promo and becomes 3.
				if(EncryptedPlayerPrefs.GetInt("PromoPowerups") == 0 || EncryptedPlayerPrefs.GetInt("PromoPowerups") == 2 ||
					EncryptedPlayerPrefs.GetInt("PromoPowerups") == 4){
					promoButton.StartCoroutine(promoButton.ActivateBanner());
					EncryptedPlayerPrefs.SetInt("PromoPowerups", EncryptedPlayerPrefs.GetInt("PromoPowerups") + 1);
				}else if(EncryptedPlayerPrefs.GetInt("PromoPowerups") == 1){
					EncryptedPlayerPrefs.SetInt("PromoPowerups", 2);
					// Step 1 checks power-up 1 first, then 2, then 3, and falls back to the promo
					// banner if none matches. Steps 3 and 5 rotate the starting point to 2 and to
					// 3.
					if(EncryptedPlayerPrefs.GetInt("PowerUp1") == 0){
						PowerUp1Components();
					}else if(EncryptedPlayerPrefs.GetInt("PowerUp1") != 0 && EncryptedPlayerPrefs.GetInt("PowerUp2") == 0){
						PowerUp2Components();
					}else if(EncryptedPlayerPrefs.GetInt("PowerUp1") != 0 && EncryptedPlayerPrefs.GetInt("PowerUp2") == 1 && EncryptedPlayerPrefs.GetInt("PowerUp3") == 0){
						PowerUp3Components();
					}else{
						promoButton.StartCoroutine(promoButton.ActivateBanner());
					}
				}else if(EncryptedPlayerPrefs.GetInt("PromoPowerups") == 3){
					EncryptedPlayerPrefs.SetInt("PromoPowerups", 4);
					if(EncryptedPlayerPrefs.GetInt("PowerUp2") == 0){
						PowerUp2Components();
					}else if(EncryptedPlayerPrefs.GetInt("PowerUp2") == 1 && EncryptedPlayerPrefs.GetInt("PowerUp3") == 0){
						PowerUp3Components();
					}else if(EncryptedPlayerPrefs.GetInt("PowerUp2") == 1 && EncryptedPlayerPrefs.GetInt("PowerUp3") == 1 && EncryptedPlayerPrefs.GetInt("PowerUp1") == 0){
						PowerUp1Components();
					}else{
						promoButton.StartCoroutine(promoButton.ActivateBanner());
					}
				}else if(EncryptedPlayerPrefs.GetInt("PromoPowerups") == 5){
					EncryptedPlayerPrefs.SetInt("PromoPowerups", 0);
					if(EncryptedPlayerPrefs.GetInt("PowerUp3") == 0){
						PowerUp3Components();
					}else if(EncryptedPlayerPrefs.GetInt("PowerUp3") == 1 && EncryptedPlayerPrefs.GetInt("PowerUp1") == 0){
						PowerUp1Components();
					}else if(EncryptedPlayerPrefs.GetInt("PowerUp3") == 1 && EncryptedPlayerPrefs.GetInt("PowerUp1") == 1 && EncryptedPlayerPrefs.GetInt("PowerUp2") == 0){
						PowerUp2Components();
					}else{
						promoButton.StartCoroutine(promoButton.ActivateBanner());
					}
				}
			}else{
				// With ready set but no banner chosen, the main menu becomes clickable again.
				Collider2D[] mainMenuColliders = mainMenu.GetComponentsInChildren<Collider2D>();
				foreach(Collider2D mainMenuCollider in mainMenuColliders){
					mainMenuCollider.enabled = true;
				}
			}
		}else{
			// Closing without ready always re-enables the main menu.
			Collider2D[] mainMenuColliders = mainMenu.GetComponentsInChildren<Collider2D>();
			foreach(Collider2D mainMenuCollider in mainMenuColliders){
				mainMenuCollider.enabled = true;
			}
		}

		// Runs whatever ready is: at 1 or 2 launches the bottle object is shown.
		if(EncryptedPlayerPrefs.GetInt("RodLaunches") == 1 || EncryptedPlayerPrefs.GetInt("RodLaunches") == 2){
			bottleParent.gameObject.SetActive(true);
		}
		// Hiding the grandparent makes this object inactive, which fires OnDisable.
		transform.parent.parent.gameObject.SetActive(false);
	}

	/// <summary>
	/// Runs whenever this object goes inactive, including the end of DeactivateBanner, and
	/// deactivates the parent panel too.
	/// </summary>
	void OnDisable(){
		transform.parent.gameObject.SetActive(false);
	}

	void OnMouseDown(){
		transform.localScale *= 0.8f;
	}
		
	void OnMouseUp(){
		transform.localScale = originalSize;		
		// A click closes with ready=false, so only the main menu is re-enabled.
		StartCoroutine(DeactivateBanner(false));
	}
}
