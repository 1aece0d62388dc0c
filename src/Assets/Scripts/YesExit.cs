/*
 * Shrinks to 0.9 while pressed, then on release restores its size, plays a sound and quits the
 * application.
 */
using UnityEngine;

public class YesExit : MonoBehaviour {
    private Vector3 originalSize;
    // Use this for initialization
	void Start () {
        originalSize = transform.localScale;
	}
	
    void OnMouseDown()
    {
        transform.localScale *= .9f;
    }
    void OnMouseUp()
    {
        transform.localScale = originalSize;
        this.GetComponent<AudioFromAnim>().PlayAudioSFX(0, 1);
        Application.Quit();
    }
}
