/*
 * Opens the purchase confirmation for this banner. Store colliders are disabled, the fade objects
 * fade in and this banner's renderers are raised 7 sorting orders. The No and Yes buttons receive
 * this transactionNumber, and their colliders are enabled 0.3 seconds later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TransactionButton : MonoBehaviour
{
	private Vector3 originalSize;
	public int transactionNumber;
	public GameObject noButton;
	public GameObject yesButton;
	public GameObject storeBanner;
	public Animator[] fadeObjects;

	void Start()
	{
		originalSize = transform.localScale;
	}

	IEnumerator ConfirmateTransaction()
	{
		Collider2D[] storeColliders = storeBanner.GetComponentsInChildren<Collider2D>();
		foreach(Collider2D collider in storeColliders){
			collider.enabled = false;
		}
		for(int i = 0; i < fadeObjects.Length; i++){
			fadeObjects[i].SetBool("Fade", true);
		}
		//Tweak sorting orders of banner
		SpriteRenderer[] sprites = this.GetComponentsInChildren<SpriteRenderer>();
		// Raising by 7, e.g. order 5 to 12, is undone by NoTransaction, which lowers the gems or
		// coins banner by the same 7 on cancel.
		foreach(SpriteRenderer sprite in sprites){
			sprite.sortingOrder = sprite.sortingOrder + 7;
		}
		EasyFontTextMesh[] texts = this.GetComponentsInChildren<EasyFontTextMesh>();
		foreach(EasyFontTextMesh text in texts){
			text.SortingLayerOrder = text.SortingLayerOrder + 7;
		}
		noButton.GetComponent<NoTransaction>().transactionNumber = transactionNumber;
		yesButton.GetComponent<YesTransaction>().transactionNumber = transactionNumber;
		yield return new WaitForSeconds(0.3f);
		noButton.GetComponent<BoxCollider2D>().enabled = true;
		yesButton.GetComponent<BoxCollider2D>().enabled = true;
	}

	void OnMouseDown()
	{
		// The Animator is paused while pressed, so an animation driving the scale cannot override
		// the 0.9 shrink; release turns it back on.
		GetComponent<Animator>().enabled = false;
		transform.localScale *= 0.9f;
	}

	void OnMouseUp()
	{
		GetComponent<Animator>().enabled = true;
		transform.localScale = originalSize;
		this.GetComponent<AudioFromAnim>().PlayAudioSFX(0, 1f);
		StartCoroutine(ConfirmateTransaction());
	}
}
