/*
 * Drives the rating prompt's buttons: a release saves the player's choice under Later and
 * ShareApp, any buttonNumber other than 1 or 2 also opens the rate page, and the prompt then
 * closes and hands input back to the main menu.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RateButtons : MonoBehaviour
{
	Vector3 originalSize;
	public int buttonNumber;
	public GameObject mainMenu;
	public Animator fadeRate;
	public SpriteRenderer plusStore;

	private void Start()
	{
		originalSize = transform.localScale;
	}
	
	/// <summary>
	/// Turns off the first three children's colliders and the next five children's animators at
	/// once, so the prompt ignores input while it fades and shrinks; the main menu's colliders come
	/// back only after 0.3 seconds.
	/// </summary>
	IEnumerator DeactivateBanner()
	{
		plusStore.enabled = false;
		transform.parent.GetChild(0).GetComponent<BoxCollider2D>().enabled = false;
		transform.parent.GetChild(1).GetComponent<BoxCollider2D>().enabled = false;
		transform.parent.GetChild(2).GetComponent<BoxCollider2D>().enabled = false;
		transform.parent.GetChild(3).GetComponent<Animator>().enabled = false;
		transform.parent.GetChild(4).GetComponent<Animator>().enabled = false;
		transform.parent.GetChild(5).GetComponent<Animator>().enabled = false;
		transform.parent.GetChild(6).GetComponent<Animator>().enabled = false;
		transform.parent.GetChild(7).GetComponent<Animator>().enabled = false;
		fadeRate.SetBool("Fade", false);
		transform.parent.GetComponent<Animator>().SetBool("Grow", false);
		yield return new WaitForSeconds(0.3f);

		foreach (Collider2D col in mainMenu.transform.GetComponentsInChildren<Collider2D>())
		{
			col.enabled = true;
		}
	}

	private void OnMouseDown()
	{
		// A pressed button shrinks to 80%; OnMouseUp restores the scale saved in Start.
		transform.localScale *= 0.8f;
	}

	void OnMouseUp()
	{
		transform.localScale = originalSize;
		base.GetComponent<AudioFromAnim>().PlayAudioSFX(0,1f);
		if (buttonNumber == 1)
		{
			EncryptedPlayerPrefs.SetInt("Later", 2);
		}
		else if (buttonNumber == 2)
		{
			EncryptedPlayerPrefs.SetInt("Later", 1);
			EncryptedPlayerPrefs.SetInt("ShareApp", 0);
		}
		else
		{
			EncryptedPlayerPrefs.SetInt("Later", 1);
			EncryptedPlayerPrefs.SetInt("ShareApp", 0);
			UniRate.Instance.OpenRatePage();
		}
		
		StartCoroutine(DeactivateBanner());
	}
}
