/*
 * A home button for the aquarium mini-game. A press shrinks it with its Animator paused so the
 * scale holds, and release starts GotoMainMenu. That coroutine blocks input, fades to black, stops
 * the game logic and hides every fish, restores background pieces and the main aquarium, then
 * hides the mini-game.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class HomeMiniGameAquarium : MonoBehaviour {
	Vector3 originalSize;
	public GameObject bgAquarium, aquariumFishesParent, piranhasGameParent, aquarium, endComponents, miniGameAquarium;
	public AquariumGameLogic gameLogic;
	public Animator fadeBlack;

	void Start(){
		originalSize = transform.localScale;
	}
	
	public IEnumerator GotoMainMenu(){
		GetComponent<AudioFromAnim>().PlayAudioSFX(0, 0.3f);
		GetComponent<CircleCollider2D>().enabled = false;
		// End-panel colliders are only disabled when the panel is showing.
		if(endComponents.gameObject.activeSelf){
			foreach(Collider2D coll in endComponents.transform.GetComponentsInChildren<Collider2D>()){
				coll.enabled = false;
			}
		}
		for(int i = 0; i < piranhasGameParent.transform.childCount; i++){
			piranhasGameParent.transform.GetChild(i).GetComponent<CircleCollider2D>().enabled = false;
		}
		fadeBlack.SetBool("Fade", true);

		yield return new WaitForSeconds(0.5f);
		// Stops the MiniGame waves and any running EndGame sequence while the screen is black.
		gameLogic.CancelInvoke();
		gameLogic.StopAllCoroutines();

		for(int i = 0; i < piranhasGameParent.transform.childCount; i++){
			// CancelInvoke stops MoveFish before each fish is hidden.
			piranhasGameParent.transform.GetChild(i).GetComponent<FishGameAquarium>().CancelInvoke();
			piranhasGameParent.transform.GetChild(i).gameObject.SetActive(false);
		}

		// Background children 8 and 9 move down by the same offset and get their first three
		// children shown again.
		bgAquarium.transform.GetChild(8).localPosition = new Vector3(bgAquarium.transform.GetChild(8).localPosition.x,
																		 	bgAquarium.transform.GetChild(8).localPosition.y - 29.249f,
																		 	bgAquarium.transform.GetChild(8).localPosition.z);
		bgAquarium.transform.GetChild(8).GetChild(0).gameObject.SetActive(true);
		bgAquarium.transform.GetChild(8).GetChild(1).gameObject.SetActive(true);
		bgAquarium.transform.GetChild(8).GetChild(2).gameObject.SetActive(true);

		bgAquarium.transform.GetChild(9).localPosition = new Vector3(bgAquarium.transform.GetChild(9).localPosition.x,
																		 	bgAquarium.transform.GetChild(9).localPosition.y - 29.249f,
																		 	bgAquarium.transform.GetChild(9).localPosition.z);
		bgAquarium.transform.GetChild(9).GetChild(0).gameObject.SetActive(true);
		bgAquarium.transform.GetChild(9).GetChild(1).gameObject.SetActive(true);
		bgAquarium.transform.GetChild(9).GetChild(2).gameObject.SetActive(true);
		yield return new WaitForSeconds(0.2f);

		bgAquarium.transform.GetChild(4).gameObject.SetActive(true);
		foreach(Collider2D coll in aquariumFishesParent.transform.GetComponentsInChildren<Collider2D>()){
			coll.enabled = true;
		}

		endComponents.gameObject.SetActive(false);

		fadeBlack.SetBool("Fade", false);
		aquarium.gameObject.SetActive(true);
		aquarium.transform.GetChild(0).GetComponent<AquariumScroll>().enabled = true;
		aquarium.transform.GetChild(1).GetComponent<CircleCollider2D>().enabled = true;
		aquarium.transform.GetChild(2).GetComponent<CircleCollider2D>().enabled = true;
		aquarium.transform.GetChild(3).GetComponent<CircleCollider2D>().enabled = true;

		// Deactivating the parent stops this coroutine at its next yield; there is none, so the
		// line below still runs.
		transform.parent.gameObject.SetActive(false);
		miniGameAquarium.gameObject.SetActive(false);
	}

	void OnMouseDown() {
		GetComponent<Animator>().enabled = false;
		transform.localScale = transform.localScale * 0.8f;
	}

	void OnMouseUp() {
		transform.localScale = originalSize;
		GetComponent<Animator>().enabled = true;
		StartCoroutine(GotoMainMenu());
	}
}
