/*
 * Closes the store, by its back button or the back key, and hands input back to whichever screen
 * opened it. DeactivateStore disables the store's colliders, fades out the store and the needCoins
 * and needGems banners, and shrinks the store banner in two 0.2 second steps. Public flags then
 * pick the screen whose colliders come back, checked in the order weather, gearEquipment,
 * gearDescription, baitPowerUp, spotCat, and otherwise the main menu. Last, the store button
 * becomes clickable again and the store is deactivated.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CancelStore : MonoBehaviour
{
	private Vector3 originalSize;
	
	public bool mainMenuAquarium;
	public bool spotCat;
	public bool weather;
	public bool baitPowerUp;
	public bool gearEquipment;
	public bool gearDescription;
	public GameObject mainMenu;
	public GameObject spotBanner;
	public GameObject needCoins;
	public GameObject needGems;
	public GameObject weatherBanner;
	public GameObject storeButton;
	public GameObject baitsPowerupsBanner;
	public GameObject gearComponents;
	public SpriteRenderer plusSprite1;
	public Animator fadeStore;
	public Animator fadeTransaction;

	void Start()
	{
		originalSize = transform.localScale;
	}

	void Update()
	{
		// The back key only closes the store while its banner is grown and no transaction
		// confirmation is faded in. While a confirmation is open, NoTransaction handles the back
		// key instead.
		if(transform.parent.GetComponent<Animator>().GetBool("Grow") && !fadeTransaction.GetComponent<Animator>().GetBool("Fade")){
			if(Input.GetKeyUp(KeyCode.Escape)){
				StartCoroutine(DeactivateStore());		
			}
		}
	}

	IEnumerator DeactivateStore()
	{
		needCoins.GetComponent<BoxCollider2D>().enabled = false;
		needGems.GetComponent<BoxCollider2D>().enabled = false;
		Collider2D[] storeColliders = transform.parent.GetComponentsInChildren<Collider2D>();
		foreach(Collider2D collider in storeColliders){
			collider.enabled = false;
		}
		fadeStore.SetBool("Fade", false);
		needCoins.GetComponent<Animator>().SetBool("Grow", false);
		needGems.GetComponent<Animator>().SetBool("Grow", false);

		yield return new WaitForSeconds(0.2f);
		plusSprite1.enabled = true;
		this.GetComponent<AudioFromAnim>().PlayAudioSFX(0, 1f);
		transform.parent.GetComponent<Animator>().SetBool("Grow", false);
		yield return new WaitForSeconds(0.2f);
		if(weather){
			Collider2D[] weatherColliders = weatherBanner.GetComponentsInChildren<Collider2D>();
			foreach(Collider2D collider in weatherColliders){
				collider.enabled = true;
			}
			// Each flag is cleared once used, so the next close falls back to the main menu unless
			// a flag is set again.
			weather = false;
		}
		else if(gearEquipment){
			// Passing true also collects colliders on inactive children, so hidden gear items get
			// their colliders back too.
			Collider2D[] gearColliders = gearComponents.transform.GetChild(0).GetComponentsInChildren<Collider2D>(true);
			foreach(Collider2D collider in gearColliders){
				collider.enabled = true;
			}
			// Children 8 to 11 pair with children 1 to 4 (i - 7). For each active one, the paired
			// button loses its collider: e.g. active child 10 disables the collider on child 3's
			// first child, while child 8 disables child 1's own collider.
			for(int i = 8; i < 12; i++){
				if(gearComponents.transform.GetChild(0).GetChild(i).gameObject.activeSelf){
					if(i == 8){
						gearComponents.transform.GetChild(0).GetChild(i - 7).GetComponent<BoxCollider2D>().enabled = false;
					}
					else{
						gearComponents.transform.GetChild(0).GetChild(i - 7).GetChild(0).GetComponent<BoxCollider2D>().enabled = false;
					}
				}
			}
			gearEquipment = false;
		}
		else if(gearDescription){
			Collider2D[] gearDescColliders = gearComponents.transform.GetChild(1).GetComponentsInChildren<Collider2D>();
			foreach(Collider2D collider in gearDescColliders){
				collider.enabled = true;
			}
			gearDescription = false;
		}
		else if(baitPowerUp){
			// Only the visible list gets its colliders back: the bait list (child 2) or the
			// power-up list (child 3).
			if(baitsPowerupsBanner.transform.GetChild(2).gameObject.activeSelf){
				Collider2D[] baitColliders = baitsPowerupsBanner.transform.GetChild(2).GetComponentsInChildren<Collider2D>();
				foreach(Collider2D collider in baitColliders){
					collider.enabled = true;
				}
			}
			else{
				Collider2D[] powerColliders = baitsPowerupsBanner.transform.GetChild(3).GetComponentsInChildren<Collider2D>();
				foreach(Collider2D collider in powerColliders){
					collider.enabled = true;
				}
			}
			baitsPowerupsBanner.transform.GetChild(0).GetComponent<CircleCollider2D>().enabled = true;
			// The two buttons under child 1 regain colliders only while their sprites are showing.
			if(baitsPowerupsBanner.transform.GetChild(1).GetChild(0).GetComponent<SpriteRenderer>().enabled){
				baitsPowerupsBanner.transform.GetChild(1).GetChild(0).GetComponent<BoxCollider2D>().enabled = true;
			}
			if(baitsPowerupsBanner.transform.GetChild(1).GetChild(1).GetComponent<SpriteRenderer>().enabled){
				baitsPowerupsBanner.transform.GetChild(1).GetChild(1).GetComponent<BoxCollider2D>().enabled = true;
			}
			baitPowerUp = false;
		}
		else if(spotCat){
			spotBanner.transform.GetChild(0).GetComponent<CircleCollider2D>().enabled = true;
			spotBanner.transform.GetChild(1).GetComponent<BoxCollider2D>().enabled = true;
			spotCat = false;
		}
		else{
			Collider2D[] mainMenuColliders = mainMenu.GetComponentsInChildren<Collider2D>();
			foreach(Collider2D collider in mainMenuColliders){
				collider.enabled = true;
			}
		}
		storeButton.GetComponent<BoxCollider2D>().enabled = true;
		// Comes last because deactivating this ancestor stops coroutines on this object, so every
		// step above must run first.
		transform.parent.parent.gameObject.SetActive(false);
	}

	void OnMouseDown()
	{
		transform.localScale *= 0.9f;
	}

	void OnMouseUp()
	{
		transform.localScale = originalSize;
		StartCoroutine(DeactivateStore());
	}
}
