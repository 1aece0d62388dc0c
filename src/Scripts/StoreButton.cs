using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Purchasing;
using UnityEngine.Purchasing.Extension;

/// <summary>
/// Opens the underwater store. It freezes whichever banner is open, records it in cancelStore and
/// keeps the one-hour ad cooldown, which is stored in PlayerPrefs under "AdTimer".
/// </summary>
public class StoreButton : MonoBehaviour {

	private Vector3 originalSize;

	[Header("Objects")]
	public GameObject mainMenu;
	public GameObject spotBanner;
	public GameObject needCoins, needGems;
	public GameObject weatherBanner;
	public GameObject baitsPowerupsBanner;
	public GameObject gearBanner;
	public GameObject gearDescription;
	public GameObject storeBanner;
	public GameObject adButton;

	[Header("Reset")]
	public CancelStore cancelStore;

	[Header("Texts")]
	public EasyFontTextMesh becomeVipText;

	[Header("Animators")]
	public Animator fadeStore;

	[Header("Materials")]
	public Material pixelPerfect;
	public Material blackWhite;

	[Header("Local variables")]
	private DateTime startCicle;
	private DateTime endCicle;
	private TimeSpan timeLeft;
	private string timeString;

	private void Awake() {
		// Starts with the store hidden. ActivateStore turns the parent back on before any store
		// animator is driven.
		storeBanner.transform.parent.gameObject.SetActive(false);
	}

	// Use this for initialization
	private void Start () {
		// Set dimensions of objects at the beginning of the game
		originalSize = transform.GetChild (2).localScale;
		// Ad button
		AdChecker ();
	}

	/// <summary>
	/// On first run the timer is set to now, so the ad button is ready at once. On later runs the
	/// saved end time is reloaded and the countdown resumes.
	/// </summary>
	public void AdChecker() {

		// Check if we already have a timer (no need to watch ad OR 1 hour passed from last ad watching)
		if (!PlayerPrefs.HasKey ("AdTimer")) {
			startCicle = DateTime.Now;
			endCicle = DateTime.Now;
			// The date is written and read with InvariantCulture, so the round trip does not
			// depend on the device locale.
			PlayerPrefs.SetString ("AdTimer", endCicle.ToString(CultureInfo.InvariantCulture));
		} else if (PlayerPrefs.HasKey ("AdTimer")) {
			endCicle = DateTime.Parse (PlayerPrefs.GetString("AdTimer"), CultureInfo.InvariantCulture);
			// Cancelling first keeps repeated calls from stacking several one-second CountDown
			// repeats.
			CancelInvoke ("CountDown");
			InvokeRepeating ("CountDown", 0.0f, 1.0f);
		}

		// Local Checker
		if (!EncryptedPlayerPrefs.HasKey ("VIPMember")) {
			// Seeds the VIP counter so ActivateStore always reads a stored value.
			EncryptedPlayerPrefs.SetInt ("VIPMember", 0);
		}

	}

	/// <summary>
	/// Starts a one-hour cooldown from now. It is saved so it survives a restart, and the button is
	/// greyed out and unclickable until CountDown ends it.
	/// </summary>
	public void AddTime() {
		startCicle = DateTime.Now;

		// Add 1 hour on timer
		endCicle = startCicle.AddHours (1.0f); 
		PlayerPrefs.SetString ("AdTimer", endCicle.ToString (CultureInfo.InvariantCulture));

		// Visual block of ad button
		adButton.GetComponent<CircleCollider2D> ().enabled = false;
		adButton.GetComponent<SpriteRenderer> ().material = blackWhite;
		adButton.transform.GetChild (1).gameObject.SetActive (false);
		adButton.transform.GetChild (2).gameObject.SetActive (false);
		adButton.transform.GetChild (3).gameObject.SetActive (true);
		adButton.transform.GetChild (0).GetComponent<SpriteRenderer> ().material = blackWhite;
		adButton.transform.GetChild (4).GetComponent<SpriteRenderer> ().material = blackWhite;

		// Start the cicle
		CancelInvoke ("CountDown");
		InvokeRepeating("CountDown", 0.0f, 1.0f);
	}
		
	// Cicle counter
	private void CountDown() {
		startCicle = DateTime.Now;
		timeLeft = endCicle - startCicle;
		// Only the Minutes and Seconds parts are shown, with no padding, so 5 min 7 s reads "5:
		// 7m". A span of exactly one hour would read "0: 0m".
		timeString = (timeLeft.Minutes + ": " + timeLeft.Seconds + "m").ToString ();
		// if there is still some ticks in the cicle
		adButton.transform.GetChild (3).GetComponent<EasyFontTextMesh> ().Text = timeString;
		// The text is written before this check, so the last tick may write a zero or negative
		// value. Child 3, which holds it, is hidden right after.
		if (startCicle >= endCicle) {
			// time is up, I finished my cicle
			CancelInvoke ();
			startCicle = DateTime.Now;
			endCicle = DateTime.Now;
			// Saving "now" as the end time makes a later AdChecker treat the ad as ready.
			PlayerPrefs.SetString ("AdTimer", endCicle.ToString (CultureInfo.InvariantCulture));
			// Visual unblock of ad button
			adButton.GetComponent<CircleCollider2D> ().enabled = true;
			adButton.GetComponent<SpriteRenderer> ().material = pixelPerfect;
			adButton.transform.GetChild (1).gameObject.SetActive (true);
			adButton.transform.GetChild (2).gameObject.SetActive (true);
			adButton.transform.GetChild (3).gameObject.SetActive (false);
			adButton.transform.GetChild (0).GetComponent<SpriteRenderer> ().material = pixelPerfect;
			adButton.transform.GetChild (4).GetComponent<SpriteRenderer> ().material = pixelPerfect;
		}
	}

	/// <summary>
	/// The button's own collider goes off first, so clicks during the coroutine cannot start it
	/// twice.
	/// </summary>
	public IEnumerator ActivateStore() {
		// I take off my collider (to avoid repeating but)
		GetComponent<BoxCollider2D> ().enabled = false;
		// Vip Text
		if (EncryptedPlayerPrefs.GetInt ("VIPMember") >= 2000) {
			becomeVipText.Text = LocalizationText.GetText ("VIPMember");
		} else {
			// Shows how far the counter is from 2000. A stored 1500 displays 500.
			becomeVipText.Text = LocalizationText.GetText ("BecomeVIP1-1") + (2000 - EncryptedPlayerPrefs.GetInt ("VIPMember")) + LocalizationText.GetText ("BecomeVIP1-2");
		}
		// And lights taken off
		transform.GetChild (2).GetComponent<SpriteRenderer> ().enabled = false;

		// Only the first matching banner is frozen, so the order matters. An open gear description
		// takes priority over its parent banner through the paired checks below.
		if (weatherBanner.transform.GetComponent<Animator> ().GetBool ("Grow")) {
			cancelStore.weather = true;
			// Take off the colliders from everything in the weather banner
			foreach (Collider2D child in weatherBanner.GetComponentsInChildren<Collider2D>()) {
				child.enabled = false;
			}
		}  else if (baitsPowerupsBanner.GetComponent<Animator> ().GetBool ("Grow") && !gearDescription.GetComponent<Animator>().GetBool("Grow")) {
			cancelStore.baitPowerUp = true;
			// Take off the colliders from everything in the baits and powerups banner
			foreach (Collider2D child in baitsPowerupsBanner.GetComponentsInChildren<Collider2D>()) {
				child.enabled = false;
			}
		} else if (baitsPowerupsBanner.GetComponent<Animator> ().GetBool ("Grow") && gearDescription.GetComponent<Animator>().GetBool("Grow")) {
			cancelStore.gearDescription = true;
			// Take off the colliders from everything in the gear description
			foreach (Collider2D child in gearDescription.GetComponentsInChildren<Collider2D>()) {
				child.enabled = false;
			}
		} else if (gearBanner.GetComponent<Animator> ().GetBool ("Grow") && !gearDescription.GetComponent<Animator>().GetBool("Grow")) {
			cancelStore.gearEquipment = true;
			// Passing true also reaches colliders on inactive children, unlike the other loops.
			foreach (Collider2D child in gearBanner.GetComponentsInChildren<Collider2D>(true)) {
				child.enabled = false;
			}
		} else if (gearBanner.GetComponent<Animator> ().GetBool ("Grow") && gearDescription.GetComponent<Animator>().GetBool("Grow")) {
			cancelStore.gearDescription = true;
			// Take off the colliders from everything in the gear description
			foreach (Collider2D child in gearDescription.GetComponentsInChildren<Collider2D>()) {
				child.enabled = false;
			}
		} else if (spotBanner.GetComponent<Animator> ().GetBool ("Grow")) {
			cancelStore.spotCat = true;
			spotBanner.transform.GetChild (0).GetComponent<CircleCollider2D> ().enabled = false;
			spotBanner.transform.GetChild (1).GetComponent<BoxCollider2D> ().enabled = false;
		} else {
			cancelStore.mainMenuAquarium = false;
			// Take off the colliders from everything in the main menu
			foreach (Collider2D child in mainMenu.transform.GetComponentsInChildren<Collider2D>()) {
				child.enabled = false;
			}
        }
		// Check if it is time to get the ad button shining again and is possible to click it
		if ((DateTime.Now - endCicle).TotalHours >= 0.0) {
			adButton.GetComponent<StorePack> ().adReady = true;
		} else if (startCicle < endCicle) {
			adButton.GetComponent<StorePack> ().adReady = false;
		}
		// Then activate the animator to start underwater animation
		storeBanner.transform.parent.gameObject.SetActive(true);
		fadeStore.SetBool ("Fade", true);
		GetComponent<AudioFromAnim> ().PlayAudioSFX (0, 1.0f);
		storeBanner.GetComponent<Animator> ().SetBool ("Grow", true);
		yield return new WaitForSeconds (0.2f);
		needCoins.GetComponent<Animator> ().SetBool ("Grow", true);
		needGems.GetComponent<Animator> ().SetBool ("Grow", true);
		// Then I give colliders back to the store buttons
		yield return new WaitForSeconds (0.1f);
		foreach (Collider2D child in storeBanner.transform.GetComponentsInChildren<Collider2D>()) {
			child.enabled = true;
		}
		needCoins.GetComponent<BoxCollider2D> ().enabled = true;
		needGems.GetComponent<BoxCollider2D> ().enabled = true;
		// Finally, if the ad is ready give him collider back, otherwise keep it off
		if ((DateTime.Now - endCicle).TotalHours >= 0.0) {
			adButton.GetComponent<CircleCollider2D> ().enabled = true;
		}  else if (startCicle < endCicle) {
			adButton.GetComponent<CircleCollider2D> ().enabled = false;
		}
	}

	// This function is to make the button smaller when clicked
	private void OnMouseDown() {
		// Take the size of the store button smaller
		transform.GetChild (2).localScale *= 0.8f;
	}

	// This function is to finish the animation of the store button and therefore
	// start the animation of activating the underwater store
	private void OnMouseUp() {
		// Change the size back to its original (shrinking animation thing)
		transform.GetChild (2).localScale = originalSize;
		// Activate underwater banner
		StartCoroutine(ActivateStore());
	}
}
