/*
 * Close button for a gear description banner. Releasing the mouse on it, or pressing Escape when
 * allowed, runs DeactivateBanner. That coroutine clears the confirm button's flags, plays a sound,
 * shrinks the parent banner and fades the overlay. After 0.3 s it re-enables the gear category
 * buttons and item colliders. The public flags are read in the order baitBanner, catBool, rodBool,
 * linesBool, baitBool, and the first one set picks the branch and is cleared. It then asks
 * ReadyButton to check gear unless the baits banner is still grown, and hides the parent banner.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CancelDescription : MonoBehaviour{

	/// <summary>
	/// Recorded in Start so OnMouseUp can undo the 0.8 press shrink.
	/// </summary>
	private Vector3 originalSize;

	public bool catBool;
	public bool rodBool;
	public bool linesBool;
	public bool baitBool;

	public bool baitBanner;

	public TutorialButton tutorialButton;
	public Animator storeCount;
	public GameObject baitsBanner;

	public GameObject catComponents;
	public GameObject rodComponents;
	public GameObject linesComponents;
	public GameObject baitComponents;

	public GameObject confirmButton;

	public BoxCollider2D catCharacterButton;
	public BoxCollider2D rodButton;
	public BoxCollider2D fishingLineButton;
	public BoxCollider2D baitButton;

	public CircleCollider2D cancelGear;
	public ReadyButton readyButton;

	public Animator fadeOverGearEquipment;

	void Start(){
		originalSize = transform.localScale;
	}

	void Update(){
		// Escape closes only while the parent's Execute flag is on and the stored Tutorial value
		// is 9.
		if(transform.parent.GetComponent<Execute>().execute && Input.GetKeyUp(KeyCode.Escape) && EncryptedPlayerPrefs.GetInt("Tutorial") == 9){
			StartCoroutine(DeactivateBanner());
		}
	}
		
	public IEnumerator DeactivateBanner(){
		confirmButton.GetComponent<ConfirmButton>().locked = false;
		confirmButton.GetComponent<ConfirmButton>().buy = false;
		confirmButton.GetComponent<ConfirmButton>().repair = false;
		// Disabling the confirm collider and this button's own collider first stops repeat presses
		// during the 0.3 s wait.
		confirmButton.GetComponent<BoxCollider2D>().enabled = false;
		GetComponent<CircleCollider2D>().enabled = false;
		GetComponent<AudioFromAnim>().PlayAudioSFX(0,1);
		transform.parent.GetComponent<Animator>().SetBool("Grow", false);
		fadeOverGearEquipment.SetBool("Fade", false);
		yield return new WaitForSeconds(0.3f);

		// The bait banner branch also clears catBool and baitBool and hides the grandparent
		// object, not just the parent.
		if(baitBanner){
			catBool = false;
			cancelGear.enabled = true;
			catCharacterButton.enabled = false;
			rodButton.enabled = true;
			fishingLineButton.enabled = true;
			baitButton.enabled = true;
			baitBool = false;
			baitBanner = false;
			Collider2D[] baits = baitsBanner.GetComponentsInChildren<Collider2D>();
			foreach(Collider2D bait in baits){
				bait.enabled = true;
			}
			transform.parent.parent.gameObject.SetActive(false);
		}else if(catBool){
			catBool = false;
			cancelGear.enabled = true;
			catCharacterButton.enabled = false;
			rodButton.enabled = true;
			fishingLineButton.enabled = true;
			baitButton.enabled = true;

			Collider2D[] colliders = catComponents.GetComponentsInChildren<Collider2D>();
			foreach(Collider2D collider in colliders){
				collider.enabled = true;
			}

		}else if(rodBool){
			rodBool = false;
			cancelGear.enabled = true;
			catCharacterButton.enabled = true;
			rodButton.enabled = false;
			fishingLineButton.enabled = true;
			baitButton.enabled = true;
			Collider2D[] colliders = rodComponents.GetComponentsInChildren<Collider2D>();
			foreach(Collider2D collider in colliders){
				collider.enabled = true;
			}
		}else if(linesBool){
			linesBool = false;
			// When Tutorial is 2, it becomes 3, the store count animator leaves, and only child 7
			// of the first lines item plus that item's collider are enabled. For any Tutorial
			// value other than 2 or 9, this branch only clears linesBool.
			if(EncryptedPlayerPrefs.GetInt("Tutorial") == 2){
				EncryptedPlayerPrefs.SetInt("Tutorial", 3);
				storeCount.SetBool("Enter", false);
				linesComponents.transform.GetChild(0).GetChild(7).gameObject.SetActive(true);
				linesComponents.transform.GetChild(0).GetComponent<BoxCollider2D>().enabled = true;
			}else if(EncryptedPlayerPrefs.GetInt("Tutorial") == 9){
				cancelGear.enabled = true;
				catCharacterButton.enabled = true;
				rodButton.enabled = true;
				fishingLineButton.enabled = false;
				baitButton.enabled = true;
				Collider2D[] colliders = linesComponents.GetComponentsInChildren<Collider2D>();
				foreach(Collider2D collider in colliders){
					collider.enabled = true;
				}
			}
		}else if(baitBool){
			baitBool = false;
			cancelGear.enabled = true;
			catCharacterButton.enabled = true;
			rodButton.enabled = true;
			fishingLineButton.enabled = true;
			baitButton.enabled = false;
			Collider2D[] colliders = baitComponents.GetComponentsInChildren<Collider2D>();
			foreach(Collider2D collider in colliders){
				collider.enabled = true;
			}
		}

		// Skipped while the baits banner is still grown.
		if(!baitsBanner.GetComponent<Animator>().GetBool("Grow")){
			readyButton.CheckGear();
		}
		transform.parent.gameObject.SetActive(false);
	}
		
	/// <summary>
	/// Shrinks to 80% while pressed; OnMouseUp restores originalSize.
	/// </summary>
	void OnMouseDown(){
		transform.localScale *= 0.8f;
	}
		
	void OnMouseUp(){
		transform.localScale = originalSize;
		StartCoroutine(DeactivateBanner());
	}
}
