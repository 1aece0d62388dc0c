/*
 * Cancels an open purchase confirmation, through this No button or the back key while the
 * transaction fade is on. CancelTransaction locks both answer buttons and fades out the overlay.
 * After 0.2 seconds it lowers the gems or coins banner's sorting orders by 7. After another 0.1
 * seconds it gives the store banner and both banners their colliders back. TransactionButton
 * writes transactionNumber when it opens the confirmation.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class NoTransaction : MonoBehaviour
{
	private Vector3 originalSize;
	public int transactionNumber;
	public GameObject storeBanner;
	public GameObject needGems;
	public GameObject needCoins;
	public BoxCollider2D yesButton;
	public Animator fadeTransaction;
	public Animator[] fadeObjects;

	void Start()
	{
		originalSize = transform.localScale;
	}

	void Update()
	{
		if(fadeTransaction.GetComponent<Animator>().GetBool("Fade") && Input.GetKeyUp(KeyCode.Escape)){
			StartCoroutine(CancelTransaction());
		}
	}

	public IEnumerator CancelTransaction()
	{
		// Both answers lose their colliders first, so neither can be clicked during the fade.
		yesButton.enabled = false;
		GetComponent<BoxCollider2D>().enabled = false;
		for(int i = 0; i < fadeObjects.Length; i++){
			fadeObjects[i].SetBool("Fade", false);
		}
		yield return new WaitForSeconds(0.2f);
		// transactionNumber 1 means the gems banner; any other value means coins. Lowering by 7
		// matches the 7 that TransactionButton adds to its own renderers, e.g. order 12 returns to
		// 5.
		if(transactionNumber == 1){
			SpriteRenderer[] gemsSprites = needGems.transform.GetComponentsInChildren<SpriteRenderer>();
			foreach(SpriteRenderer sprite in gemsSprites){
				sprite.sortingOrder = sprite.sortingOrder - 7;
			}
			EasyFontTextMesh[] gemsTexts = needGems.transform.GetComponentsInChildren<EasyFontTextMesh>();
			foreach(EasyFontTextMesh text in gemsTexts){
				text.SortingLayerOrder = text.SortingLayerOrder - 7;
			}
		}
		else{
			SpriteRenderer[] coinsSprites = needCoins.transform.GetComponentsInChildren<SpriteRenderer>();
			foreach(SpriteRenderer sprite in coinsSprites){
				sprite.sortingOrder = sprite.sortingOrder - 7;
			}
			EasyFontTextMesh[] coinsTexts = needCoins.transform.GetComponentsInChildren<EasyFontTextMesh>();
			foreach(EasyFontTextMesh text in coinsTexts){
				text.SortingLayerOrder = text.SortingLayerOrder - 7;
			}
		}
		yield return new WaitForSeconds(0.1f);
		Collider2D[] storeColliders = storeBanner.transform.GetComponentsInChildren<Collider2D>();
		foreach(Collider2D collider in storeColliders){
			collider.enabled = true;
		}
		needCoins.GetComponent<BoxCollider2D>().enabled = true;
		needGems.GetComponent<BoxCollider2D>().enabled = true;
	}

	void OnMouseDown()
	{
		transform.localScale *= 0.9f;
	}

	void OnMouseUp()
	{
		transform.localScale = originalSize;
		StartCoroutine(CancelTransaction());
	}
}
