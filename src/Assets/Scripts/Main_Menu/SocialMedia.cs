/*
 * Shrinks this button to 0.9 scale while pressed and, on release, opens one of two external web
 * pages chosen by socialButton; any other value opens nothing.
 */
using UnityEngine;

public class SocialMedia : MonoBehaviour
{
	private Vector3 originalSize;
	public int socialButton;

	void Start()
	{
		originalSize = transform.localScale;
	}

	void OnMouseDown()
	{
		transform.localScale *= 0.9f;
	}

	void OnMouseUp()
	{
		transform.localScale = originalSize;
		if(socialButton == 1){
			Application.OpenURL("https://www.facebook.com/SampleAngler/");
		}
		else if(socialButton == 2){
			Application.OpenURL("https://www.twitter.com/SampleStudio");
		}
	}
}
