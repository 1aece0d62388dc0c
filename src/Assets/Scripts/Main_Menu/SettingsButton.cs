/*
 * Opens the settings panel when this button is pressed and released: the main menu's colliders are
 * switched off, and the panel is shown, faded and grown. After 0.3 seconds the panel's own
 * colliders come on. The music and SFX toggles then each get a single clickable collider, chosen
 * from the stored preference. Update separately lets the back key open the exit banner owned by
 * NoExit.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SettingsButton : MonoBehaviour
{
	private Vector3 originalSize;

	public GameObject mainMenu;
	public GameObject settingsBanner;
	public GameObject musicTexts;
	public GameObject sfxTexts;
	public Animator fadeSettings;
	public NoExit noExit;

	void Awake()
	{
		// Hides the panel holding the settings banner before any Start runs, so the panel appears
		// only through ActivateSettings.
		settingsBanner.transform.parent.gameObject.SetActive(false);
	}

	void Start()
	{
		// Stored once so OnMouseUp can undo the 0.8 press shrink exactly, e.g. a scale of 1
		// becomes 0.8 and then returns to 1.
		originalSize = transform.localScale;
	}

	// The back key on the idle main menu opens the exit banner, as NoExit closes it.
	void Update()
	{
		// Acts only while this button's own collider is enabled. Index 2 of noExit.fadeObjects
		// must exist and carry a BoxCollider2D.
		if (GetComponent<Collider2D>().enabled && Input.GetKeyUp(KeyCode.Escape))
		{
			foreach(Collider2D collider in mainMenu.GetComponentsInChildren<Collider2D>()){
				collider.enabled = false;
			}
			noExit.transform.parent.gameObject.SetActive(true);
			foreach(Animator fade in noExit.fadeObjects){
				fade.SetBool("Fade", true);
			}
			noExit.GetComponent<BoxCollider2D>().enabled = true;
			noExit.fadeObjects[2].GetComponent<BoxCollider2D>().enabled = true;
		}
	}

	IEnumerator ActivateSettings()
	{
		Collider2D[] mainMenuColliders = mainMenu.transform.GetComponentsInChildren<Collider2D>();
		foreach(Collider2D collider in mainMenuColliders){
			collider.enabled = false;
		}
		settingsBanner.transform.parent.gameObject.SetActive(true);
		fadeSettings.SetBool("Fade", true);
		this.GetComponent<AudioFromAnim>().PlayAudioSFX(0, 1f);
		settingsBanner.GetComponent<Animator>().SetBool("Grow", true);
		// Waits out the grow animation before enabling the panel's colliders, so the panel cannot
		// be clicked while it is still growing.
		yield return new WaitForSeconds(0.3f);
		Collider2D[] settingsColliders = settingsBanner.transform.GetComponentsInChildren<Collider2D>();
		foreach(Collider2D collider in settingsColliders){
			collider.enabled = true;
		}
		// With music stored as 1 only child 1 is clickable, and with 0 only child 0. Any other
		// value leaves both colliders as they were.
		if(PlayerPrefs.GetInt("music") == 1){
			musicTexts.transform.GetChild(0).GetComponent<BoxCollider2D>().enabled = false;
			musicTexts.transform.GetChild(1).GetComponent<BoxCollider2D>().enabled = true;
		}
		else if(PlayerPrefs.GetInt("music") == 0){
			musicTexts.transform.GetChild(0).GetComponent<BoxCollider2D>().enabled = true;
			musicTexts.transform.GetChild(1).GetComponent<BoxCollider2D>().enabled = false;
		}
		if(PlayerPrefs.GetInt("SFX") == 1){
			sfxTexts.transform.GetChild(0).GetComponent<BoxCollider2D>().enabled = false;
			sfxTexts.transform.GetChild(1).GetComponent<BoxCollider2D>().enabled = true;
		}
		else if(PlayerPrefs.GetInt("SFX") == 0){
			sfxTexts.transform.GetChild(0).GetComponent<BoxCollider2D>().enabled = true;
			sfxTexts.transform.GetChild(1).GetComponent<BoxCollider2D>().enabled = false;
		}
	}
	void OnMouseDown()
	{
		transform.localScale *= 0.8f;
	}

	void OnMouseUp()
	{
		transform.localScale = originalSize;
		StartCoroutine(ActivateSettings());
	}
}
