/*
 * Makes a pressable arrow that shrinks while held, then on release restores its scale and
 * animation, plays a sound, and shifts every cat button's type by one, wrapping within 1 to 9. It
 * then shows the localized description for the second button's type.
 */
using UnityEngine;

public class ArrowCats : MonoBehaviour {

	private Vector3 originalSize;
	public bool leftRight;
	public GameObject catButtons;
	public EasyFontTextMesh catDescription;
	// Use this for initialization
	void Start () {

		// Saved once so OnMouseUp restores the exact size instead of compounding the 0.8 shrink.
		originalSize = transform.localScale;
	}
	
	void OnMouseDown () {
		GetComponent<Animator>().enabled = false;
		transform.localScale *= 0.8f;
	}

	void OnMouseUp () {

		transform.localScale = originalSize;
		GetComponent<Animator>().enabled = true;
		GetComponent<AudioFromAnim>().PlayAudioSFX(0,1f);

		// False steps types down; true steps them up.
		if(!leftRight){

			// Each child's first child must carry a CatCharacterButton.
			for(int i = 0; i < catButtons.transform.childCount; i++){
				catButtons.transform.GetChild(i).GetChild(0).GetComponent<CatCharacterButton>().catType -= 1;

				// Wraps downward, e.g. type 1 becomes 0, then 9.
				if(catButtons.transform.GetChild(i).GetChild(0).GetComponent<CatCharacterButton>().catType <= 0){
					catButtons.transform.GetChild(i).GetChild(0).GetComponent<CatCharacterButton>().catType = 9;
				}
				catButtons.transform.GetChild(i).GetChild(0).GetComponent<CatCharacterButton>().CatLogic();
			}
		}else{

			for(int i = 0; i < catButtons.transform.childCount; i++){
				catButtons.transform.GetChild(i).GetChild(0).GetComponent<CatCharacterButton>().catType += 1;

				// Wraps upward, e.g. type 9 becomes 10, then 1.
				if(catButtons.transform.GetChild(i).GetChild(0).GetComponent<CatCharacterButton>().catType >= 10){
					catButtons.transform.GetChild(i).GetChild(0).GetComponent<CatCharacterButton>().catType = 1;
				}
				catButtons.transform.GetChild(i).GetChild(0).GetComponent<CatCharacterButton>().CatLogic();
			}
		}

		// Uses child index 1, e.g. type 4 gives key "CatDescription4".
		catDescription.Text = LocalizationText.GetText("CatDescription" + catButtons.transform.GetChild(1).GetChild(0).GetComponent<CatCharacterButton>().catType);


	}


}
