/*
 * Opens the tips panel from a sibling button. Every collider under this button's parent is
 * disabled, and the tips banner is shown, faded and grown. After 0.3 seconds the secret code field
 * becomes editable and the banner's colliders are enabled.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TipsSecret : MonoBehaviour
{
	private Vector3 originalSize;

	public GameObject tipsBanner;
	public InputField secretCode;
	public Animator fadeTips;

	void Start()
	{
		originalSize = transform.localScale;
	}

	IEnumerator ActivateTips()
	{
		// Uses the parent rather than a menu field, so the loop covers this button and all its
		// siblings.
		Collider2D[] mainMenuColliders = transform.parent.GetComponentsInChildren<Collider2D>();
		foreach(Collider2D collider in mainMenuColliders){
			collider.enabled = false;
		}
		tipsBanner.transform.parent.gameObject.SetActive(true);
		fadeTips.SetBool("Fade", true);
		this.GetComponent<AudioFromAnim>().PlayAudioSFX(0, 1f);
		tipsBanner.GetComponent<Animator>().SetBool("Grow", true);
		yield return new WaitForSeconds(0.3f);
		secretCode.interactable = true;
		Collider2D[] tipsColliders = tipsBanner.GetComponentsInChildren<Collider2D>();
		foreach(Collider2D collider in tipsColliders){
			collider.enabled = true;
		}
	}
	void OnMouseDown()
	{
		transform.localScale *= 0.8f;
	}

	void OnMouseUp()
	{
		transform.localScale = originalSize;
		StartCoroutine(ActivateTips());
	}
}
