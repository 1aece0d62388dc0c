/*
 * Closes the status panel when Escape is released while the parent Animator's Grow bool is true,
 * or when this button is clicked. DeactivateStatus turns off the panel's colliders, shows
 * plusSprite, fades the panel, disables the AchievementScroll and clears Grow. After 0.3 s it
 * hides the grandparent and re-enables the mainMenu colliders.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CancelStatus : MonoBehaviour {

	private Vector3 originalSize;
	public GameObject mainMenu;
	public GameObject scrollStatus;
	public SpriteRenderer plusSprite;
	public Animator fadeStatus;

	// Use this for initialization
	void Start () 
	{
		originalSize = transform.localScale;
	}

	void Update () 
	{
		// Grow is cleared at the start of the close, so a second Escape during the 0.3 s wait does
		// not start another close.
		if (transform.parent.GetComponent<Animator> ().GetBool ("Grow"))
		{
			if (Input.GetKeyUp(KeyCode.Escape))
			{
				StartCoroutine(DeactivateStatus());
			}
		}
	}

	IEnumerator DeactivateStatus()
	{
		// Disabling every collider under the parent stops a second click from restarting the close
		// during the wait.
		Collider2D[] collUi = transform.parent.GetComponentsInChildren<Collider2D> ();
		for (int i = 0; i < collUi.Length; i++)
		{
			collUi [i].enabled = false;
		}
		plusSprite.enabled = true;
		fadeStatus.SetBool ("Fade",false);
		scrollStatus.GetComponent<AchievementScroll> ().enabled = false;
		GetComponent<AudioFromAnim> ().PlayAudioSFX (0, 1f);
		transform.parent.GetComponent<Animator> ().SetBool ("Grow", false);
		yield return new WaitForSeconds (0.3f);
		Collider2D[] collOn = mainMenu.transform.GetComponentsInChildren<Collider2D> ();
		transform.parent.parent.gameObject.SetActive (false);
		for (int i = 0; i < collOn.Length; i++)
		{
			collOn [i].enabled = true;
		}

	}

	void OnMouseDown()
	{
		transform.localScale = transform.localScale * 0.9f;
	}

	void OnMouseUp()
	{
		transform.localScale = originalSize;

		StartCoroutine (DeactivateStatus ());
	}
}
