/*
 * Keeps a current task and its remaining step count in EncryptedPlayerPrefs and shows them on this
 * button and on a task banner. OnEnable rolls a task when none is stored, or once when the
 * NextUpdate flag is 1 and NewMissions is unset, and AssignSteps turns the task id into a step
 * count. It then shows either a finished state or the remaining steps on child 1. A click shrinks
 * the button, and releasing it restores the size and starts ActivateBanner. That coroutine
 * disables the main menu colliders, fills the banner texts and reward, and re-enables the banner's
 * button after a short wait.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Task ids 1 to 10 choose both the step target and which group of Mission texts is shown; the same
/// id-to-target table appears in AssignSteps and again in ActivateBanner, so both must change
/// together.
/// </summary>
public class TaskButton : MonoBehaviour {

	/// <summary>
	/// Captured once in Start and restored on mouse up, so the 0.8 shrink from each press never
	/// compounds across repeated clicks.
	/// </summary>
	private Vector3 originalSize;

	[Header("Actual variable")]
	private int maxStep;

	[Header("Objects")]
	public GameObject mainMenu;
	public GameObject taskBanner;
	public SpriteRenderer plusSprite;
	public Animator coinsImage;

	[Header("Animators")]
	public Animator fadeTask;

	[Header("Scripts")]
	public CollectWatchTask collectTask;

	private void OnEnable() {
		// First run: UnityEngine's integer Random.Range excludes the upper bound, so only tasks 1
		// to 4 can be picked here.
		if (!EncryptedPlayerPrefs.HasKey ("ActualTask")) {
			EncryptedPlayerPrefs.SetInt ("ActualTask", Random.Range (1, 5));
			AssignSteps ();
		}
		// Checker for update task
		if (EncryptedPlayerPrefs.GetInt ("NextUpdate") == 1 && !EncryptedPlayerPrefs.HasKey("NewMissions")) {
			EncryptedPlayerPrefs.SetInt ("NewMissions", (1));
			// Progress is discarded so AssignSteps writes a fresh target for the new task.
			EncryptedPlayerPrefs.DeleteKey ("Steps");
			EncryptedPlayerPrefs.DeleteKey("ActualTask");
			EncryptedPlayerPrefs.SetInt ("ActualTask", Random.Range (1, 11));
			AssignSteps ();
		}
		// A stored step count of 0 marks the task as done and switches the button to its finished
		// look.
		if (EncryptedPlayerPrefs.GetInt ("Steps") == 0) {
			GetComponent<Animator> ().SetBool ("Task", true);
			transform.GetChild (0).GetComponent<SpriteRenderer> ().enabled = true;
			transform.GetChild (1).GetComponent<EasyFontTextMesh> ().Text = LocalizationText.GetText ("TaskComplete");
		} else {
			GetComponent<Animator> ().SetBool ("Task", false);
			transform.GetChild (0).GetComponent<SpriteRenderer> ().enabled = false;
			// Texts are grouped as 1–2, 3–4, 5–7 and everything else (8–10); for example task 6
			// with 120 steps left shows Mission3-1, then 120, then Mission3-2.
			if (EncryptedPlayerPrefs.GetInt ("ActualTask") <= 2) {
				transform.GetChild (1).GetComponent<EasyFontTextMesh> ().Text = LocalizationText.GetText ("Mission1-1") + EncryptedPlayerPrefs.GetInt ("Steps") + LocalizationText.GetText ("Mission1-2");
			} else if (EncryptedPlayerPrefs.GetInt ("ActualTask") == 3 || EncryptedPlayerPrefs.GetInt ("ActualTask") == 4) {
				transform.GetChild (1).GetComponent<EasyFontTextMesh> ().Text = LocalizationText.GetText ("Mission2-1") + EncryptedPlayerPrefs.GetInt ("Steps") + LocalizationText.GetText ("Mission2-2");
			} else if (EncryptedPlayerPrefs.GetInt ("ActualTask") >= 5 && EncryptedPlayerPrefs.GetInt ("ActualTask") <= 7) {
				transform.GetChild (1).GetComponent<EasyFontTextMesh> ().Text = LocalizationText.GetText ("Mission3-1") + EncryptedPlayerPrefs.GetInt ("Steps") + LocalizationText.GetText ("Mission3-2");
			} else {
				transform.GetChild (1).GetComponent<EasyFontTextMesh> ().Text = LocalizationText.GetText ("Mission4-1") + EncryptedPlayerPrefs.GetInt ("Steps") + LocalizationText.GetText ("Mission4-2");
			}
		}
	}
		
	// Use this for initialization
	private void Start () {
		// Set dimensions of objects at the beginning of the game
		originalSize = transform.localScale;
	}
		
	/// <summary>
	/// Maps the task id to its starting step count, for example task 7 gets 900 and task 8 gets 1,
	/// then refreshes the button text with that count; an id outside 1 to 10 leaves Steps as it
	/// was.
	/// </summary>
	private void AssignSteps () {
		// Assign the steps of the task in this session
		if (EncryptedPlayerPrefs.GetInt ("ActualTask") == 1) {
			EncryptedPlayerPrefs.SetInt ("Steps", 75);
		} else if (EncryptedPlayerPrefs.GetInt ("ActualTask") == 2) {
			EncryptedPlayerPrefs.SetInt ("Steps", 150);
		} else if (EncryptedPlayerPrefs.GetInt ("ActualTask") == 3) {
			EncryptedPlayerPrefs.SetInt ("Steps", 2);
		} else if (EncryptedPlayerPrefs.GetInt ("ActualTask") == 4) {
			EncryptedPlayerPrefs.SetInt ("Steps", 3);
		} else if (EncryptedPlayerPrefs.GetInt ("ActualTask") == 5) {
			EncryptedPlayerPrefs.SetInt ("Steps", 300);
		} else if (EncryptedPlayerPrefs.GetInt ("ActualTask") == 6) {
			EncryptedPlayerPrefs.SetInt ("Steps", 500);
		} else if (EncryptedPlayerPrefs.GetInt ("ActualTask") == 7) {
			EncryptedPlayerPrefs.SetInt ("Steps", 900);
		} else if (EncryptedPlayerPrefs.GetInt ("ActualTask") == 8) {
			EncryptedPlayerPrefs.SetInt ("Steps", 1);
		} else if (EncryptedPlayerPrefs.GetInt ("ActualTask") == 9) {
			EncryptedPlayerPrefs.SetInt ("Steps", 2);
		} else if (EncryptedPlayerPrefs.GetInt ("ActualTask") == 10) {
			EncryptedPlayerPrefs.SetInt ("Steps", 3);
		}

		// Assign the correct window and set the remaining amount
		if (EncryptedPlayerPrefs.GetInt ("ActualTask") <= 2) {
			transform.GetChild (1).GetComponent<EasyFontTextMesh> ().Text = LocalizationText.GetText ("Mission1-1") + EncryptedPlayerPrefs.GetInt ("Steps") + LocalizationText.GetText ("Mission1-2");
		} else if (EncryptedPlayerPrefs.GetInt ("ActualTask") == 3 || EncryptedPlayerPrefs.GetInt ("ActualTask") == 4) {
			transform.GetChild (1).GetComponent<EasyFontTextMesh> ().Text = LocalizationText.GetText ("Mission2-1") + EncryptedPlayerPrefs.GetInt ("Steps") + LocalizationText.GetText ("Mission2-2");
		} else if (EncryptedPlayerPrefs.GetInt ("ActualTask") >= 5 && EncryptedPlayerPrefs.GetInt ("ActualTask") <= 7) {
			transform.GetChild (1).GetComponent<EasyFontTextMesh> ().Text = LocalizationText.GetText ("Mission3-1") + EncryptedPlayerPrefs.GetInt ("Steps") + LocalizationText.GetText ("Mission3-2");
		} else {
			transform.GetChild (1).GetComponent<EasyFontTextMesh> ().Text = LocalizationText.GetText ("Mission4-1") + EncryptedPlayerPrefs.GetInt ("Steps") + LocalizationText.GetText ("Mission4-2");
		}
	}

	/// <summary>
	/// Reads the reward at index id minus 1, so task 1 uses element 0 and taskValue needs at least
	/// ten entries to cover task 10.
	/// </summary>
	private void AssignPrize() {
		// Assign the totoal reward
		taskBanner.transform.GetChild (10).GetComponent<EasyFontTextMesh> ().Text = "x" + collectTask.taskValue [EncryptedPlayerPrefs.GetInt ("ActualTask") - 1];
	}


	/// <summary>
	/// Opens the task banner: menu input is switched off first, then the banner is shown, filled
	/// for either the finished or the in-progress state, and its own button is enabled last.
	/// </summary>
	private IEnumerator ActivateBanner() {
		// First take off all the colliders so no interference between tasks and buttons
		foreach (Collider2D child in mainMenu.GetComponentsInChildren<Collider2D>()) {
			child.enabled = false;
		}
		// And lights taken off
		plusSprite.enabled = false;
		// Give the banner his "skin"
		taskBanner.transform.parent.gameObject.SetActive (true);
		// Assign the prize
		AssignPrize ();
		// Then activate the animator to start task banner animation
		fadeTask.SetBool ("Fade", true);
		coinsImage.enabled = true;
		taskBanner.GetComponent<Animator> ().SetBool ("Grow", true);
		// Finished branch: children 2, 3 and 5 get the collect, complete and reward labels, and
		// child 4 shows the full target.
		if (EncryptedPlayerPrefs.GetInt ("Steps") == 0) {
			taskBanner.transform.GetChild (2).GetComponent<EasyFontTextMesh> ().Text = LocalizationText.GetText ("Collect");
			taskBanner.transform.GetChild (3).GetComponent<EasyFontTextMesh> ().Text = LocalizationText.GetText ("TaskComplete");
			taskBanner.transform.GetChild (5).GetComponent<EasyFontTextMesh> ().Text = LocalizationText.GetText ("RewardText");
			// Mirrors the AssignSteps table; tasks 9 and 10 share the targets of tasks 3 and 4 (2
			// and 3 steps).
			if (EncryptedPlayerPrefs.GetInt ("ActualTask") == 1) {
				maxStep = 75;
			} else if (EncryptedPlayerPrefs.GetInt ("ActualTask") == 2) {
				maxStep = 150;
			} else if (EncryptedPlayerPrefs.GetInt ("ActualTask") == 3 || EncryptedPlayerPrefs.GetInt ("ActualTask") == 9) {
				maxStep = 2;
			} else if (EncryptedPlayerPrefs.GetInt ("ActualTask") == 4 || EncryptedPlayerPrefs.GetInt ("ActualTask") == 10) {
				maxStep = 3;
			} else if (EncryptedPlayerPrefs.GetInt ("ActualTask") == 5) {
				maxStep = 300;
			} else if (EncryptedPlayerPrefs.GetInt ("ActualTask") == 6) {
				maxStep = 500;
			} else if (EncryptedPlayerPrefs.GetInt ("ActualTask") == 7) {
				maxStep = 900;
			} else if (EncryptedPlayerPrefs.GetInt ("ActualTask") == 8) {
				maxStep = 1;
			}
			// Tasks 1 and 2 use the Mission1-3 ending on the banner rather than the Mission1-2
			// ending used on the button.
			if (EncryptedPlayerPrefs.GetInt ("ActualTask") <= 2) {
				taskBanner.transform.GetChild (4).GetComponent<EasyFontTextMesh> ().Text = LocalizationText.GetText ("Mission1-1") + maxStep + LocalizationText.GetText ("Mission1-3");
			} else if (EncryptedPlayerPrefs.GetInt ("ActualTask") == 3 || EncryptedPlayerPrefs.GetInt ("ActualTask") == 4) {
				taskBanner.transform.GetChild (4).GetComponent<EasyFontTextMesh> ().Text = LocalizationText.GetText ("Mission2-1") + maxStep + LocalizationText.GetText ("Mission2-2");
			} else if (EncryptedPlayerPrefs.GetInt ("ActualTask") >= 5 && EncryptedPlayerPrefs.GetInt ("ActualTask") <= 7) {
				taskBanner.transform.GetChild (4).GetComponent<EasyFontTextMesh> ().Text = LocalizationText.GetText ("Mission3-1") + maxStep + LocalizationText.GetText ("Mission3-2");
			} else {
				taskBanner.transform.GetChild (4).GetComponent<EasyFontTextMesh> ().Text = LocalizationText.GetText ("Mission4-1") + maxStep + LocalizationText.GetText ("Mission4-2");
			}
		} else {
			// In-progress branch: the labels switch to watch-ad, current-task and task texts, and
			// child 4 shows the steps still left.
			taskBanner.transform.GetChild (2).GetComponent<EasyFontTextMesh> ().Text = LocalizationText.GetText ("WatchAd");
			taskBanner.transform.GetChild (3).GetComponent<EasyFontTextMesh> ().Text = LocalizationText.GetText ("CurrentTask");
			taskBanner.transform.GetChild (5).GetComponent<EasyFontTextMesh> ().Text = LocalizationText.GetText ("TaskText");
			if (EncryptedPlayerPrefs.GetInt ("ActualTask") <= 2) {
				taskBanner.transform.GetChild (4).GetComponent<EasyFontTextMesh> ().Text = LocalizationText.GetText ("Mission1-1") + EncryptedPlayerPrefs.GetInt ("Steps") + LocalizationText.GetText ("Mission1-3");
			} else if (EncryptedPlayerPrefs.GetInt ("ActualTask") == 3 || EncryptedPlayerPrefs.GetInt ("ActualTask") == 4) {
				taskBanner.transform.GetChild (4).GetComponent<EasyFontTextMesh> ().Text = LocalizationText.GetText ("Mission2-1") + EncryptedPlayerPrefs.GetInt ("Steps") + LocalizationText.GetText ("Mission2-2");
			} else if (EncryptedPlayerPrefs.GetInt ("ActualTask") >= 5 && EncryptedPlayerPrefs.GetInt ("ActualTask") <= 7) {
				taskBanner.transform.GetChild (4).GetComponent<EasyFontTextMesh> ().Text = LocalizationText.GetText ("Mission3-1") + EncryptedPlayerPrefs.GetInt ("Steps") + LocalizationText.GetText ("Mission3-2");
			} else {
				taskBanner.transform.GetChild (4).GetComponent<EasyFontTextMesh> ().Text = LocalizationText.GetText ("Mission4-1") + EncryptedPlayerPrefs.GetInt ("Steps") + LocalizationText.GetText ("Mission4-2");
			}
		}
		// The 0.3 second wait keeps the banner's button unclickable until after the grow animation
		// has started.
		yield return new WaitForSeconds (0.3f);
		// Give the collider back to the banner's button
		taskBanner.transform.GetChild (0).GetComponent<CircleCollider2D> ().enabled = true;
	}

	// This function is to make the button smaller when clicked
	private void OnMouseDown() {
		// First stop the bounce
		GetComponent<Animator> ().enabled = false;
		// Take the size of the task button smaller
		transform.localScale *= 0.8f;
	}

	// This function is to finish the animation of the task button and therefore
	// start the animation of activating the banner
	private void OnMouseUp() {
		// Change the size back to its original (shrinking animation thing)
		transform.localScale = originalSize;
		// Restart the Bounce
		GetComponent<Animator> ().enabled = true;  
		// Sound of clicked store
		GetComponent<AudioFromAnim> ().PlayAudioSFX (0, 1.0f);
		// Activate underwater banner
		StartCoroutine(ActivateBanner());
	}
}
