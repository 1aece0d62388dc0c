/*
 * Closes the task panel. Escape triggers the close only when the parent's Execute flag and its
 * Animator's Grow bool are both set; a click release also triggers it. DeactivateBanner turns off
 * this button's collider and the box collider on the parent's second child, fades the panel, shows
 * plusSprite and disables the coinsImage animator. After 0.3 s it re-enables the mainMenu
 * colliders and hides the grandparent.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CancelTask : MonoBehaviour {
	
	private Vector3 originalSize;
	public GameObject mainMenu;
	public SpriteRenderer plusSprite;
	public Animator fadeTask, coinsImage;

	// Use this for initialization
	void Start () 
	{
		originalSize = transform.localScale;
	}

	void Update () 
	{
		if (transform.parent.GetComponent<Execute> ().execute)
		{
			if (transform.parent.GetComponent<Animator> ().GetBool ("Grow"))
			{
				if (Input.GetKeyUp(KeyCode.Escape))
				{
					StartCoroutine(DeactivateBanner());
				}
			}
		}
	}

	public IEnumerator DeactivateBanner()
	{
		// Turning these colliders off at once blocks further clicks while the 0.3 s close is
		// running.
		GetComponent<CircleCollider2D> ().enabled = false;
		transform.parent.GetChild (1).GetComponent<BoxCollider2D>().enabled = false;
		fadeTask.SetBool ("Fade", false);
		GetComponent<AudioFromAnim> ().PlayAudioSFX (0, 1f);
		transform.parent.GetComponent<Animator> ().SetBool ("Grow", false);
		plusSprite.enabled = true;
		coinsImage.enabled = false;
		yield return new WaitForSeconds (0.3f);
		Collider2D[] collOn = mainMenu.transform.GetComponentsInChildren<Collider2D> ();
		for (int i = 0; i < collOn.Length; i++)
		{
			collOn [i].enabled = true;
		}
		transform.parent.parent.gameObject.SetActive (false);
	}

	void OnMouseDown()
	{
		// Shrinks the button to 80% while it is pressed; OnMouseUp restores the size saved in
		// Start.
		transform.localScale = transform.localScale * 0.8f;
	}

	void OnMouseUp()
	{
		transform.localScale = originalSize;

		StartCoroutine (DeactivateBanner ());
	}
}
