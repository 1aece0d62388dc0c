/*
 * A button that closes the mini-games banner: a press shrinks it, and release restores its size
 * and runs DeactivateBanner, which fades the banner out and, after 0.3 s, re-enables aquarium
 * scrolling, touch effects and every collider under the aquarium and its fish.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CancelMiniGames : MonoBehaviour {
	Vector3 originalSize;
	public GameObject aquarium, aquariumFishesParent;
	public AquariumScroll aquariumScroll;
	public ParticlesAquarium touchAnimation;
	public Animator fadeMiniGames;

	void Start(){
		originalSize = transform.localScale;
	}

	IEnumerator DeactivateBanner(){
		GetComponent<AudioFromAnim>().PlayAudioSFX(0, 1f);
		// Turned off at once, so further clicks are ignored during the fade.
		GetComponent<CircleCollider2D>().enabled = false;
		transform.parent.GetChild(1).GetComponent<BoxCollider2D>().enabled = false;

		fadeMiniGames.SetBool("Fade", false);
		transform.parent.GetComponent<Animator>().SetBool("Grow", false);

		yield return new WaitForSeconds(0.3f);

		aquariumScroll.enabled = true;
		touchAnimation.enabled = true;
		
		foreach(Collider2D coll in aquarium.transform.GetComponentsInChildren<Collider2D>()){
			coll.enabled = true;
		}
		
		foreach(Collider2D coll in aquariumFishesParent.transform.GetComponentsInChildren<Collider2D>()){
			coll.enabled = true;
		}
	}

	void OnMouseDown() {
		transform.localScale = transform.localScale * 0.8f;
	}

	void OnMouseUp() {
		transform.localScale = originalSize;
		StartCoroutine(DeactivateBanner());
	}
}
