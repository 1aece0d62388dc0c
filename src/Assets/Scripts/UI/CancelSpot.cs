/*
 * Closes a popup when Escape is released while the parent's Execute flag is set, or when this
 * object is clicked. DeactivateBanner fades it out, plays a sound and clears the parent's Grow
 * bool. After 0.3 s it re-enables every 2D collider under mainMenu and hides the grandparent.
 * Pressing shrinks the button to 90%, and releasing restores its starting size.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CancelSpot : MonoBehaviour {
	
	private Vector3 originalSize;
	public GameObject mainMenu;

	public Animator fadeSpot;
	// Use this for initialization
	void Start () 
	{
		originalSize = transform.localScale;
	}

	void Update () 
	{
		if (transform.parent.GetComponent<Execute>().execute)
		{
			if (Input.GetKeyUp(KeyCode.Escape))
			{
				StartCoroutine(DeactivateBanner());
			}
		}
	}

	public IEnumerator DeactivateBanner()
	{
		fadeSpot.SetBool("Fade",false);
		GetComponent<AudioFromAnim> ().PlayAudioSFX (0, 1f);
		transform.parent.GetComponent<Animator> ().SetBool ("Grow", false);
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
		transform.localScale = transform.localScale * 0.9f;
	}

	void OnMouseUp()
	{
		transform.localScale = originalSize;

		StartCoroutine (DeactivateBanner ());
	}
}
