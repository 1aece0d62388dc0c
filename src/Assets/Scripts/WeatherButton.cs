/*
 * Opens the weather banner. Awake hides its parent at start. Releasing the button restores its
 * pressed size, calls GameLogic's CheckCaughtDaily, and runs ActivateBanner. That coroutine
 * disables the colliders beside this button and shows and fades in the banner.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class WeatherButton : MonoBehaviour {
    private Vector3 originalSize;
    public GameObject weatherBanner;
    public GameObject storeButton;
    public Animator fadeWeather;
    void Awake()
    {
        weatherBanner.transform.parent.gameObject.SetActive(false);
    }
    void Start()
    {
        originalSize = transform.localScale;
    }
   public IEnumerator  ActivateBanner()
    {
        
        foreach (var item in transform.parent.GetComponentsInChildren<Collider2D>())
        {
            item.enabled = false;
        }

        weatherBanner.transform.parent.gameObject.SetActive(true);
        fadeWeather.SetBool("Fade", true);
        this.GetComponent<AudioFromAnim>().PlayAudioSFX(0, 1);
        weatherBanner.GetComponent<Animator>().SetBool("Grow", true);
        // The store button and the banner's first two child colliders are enabled only after the
        // 0.3 s grow, so taps cannot land mid-animation.
        yield return new WaitForSeconds(.3f);
		storeButton.GetComponent<BoxCollider2D>().enabled = true;
		weatherBanner.transform.GetChild (0).GetComponent<CircleCollider2D> ().enabled = true;
		weatherBanner.transform.GetChild (1).GetComponent<BoxCollider2D> ().enabled = true;
    }
    void OnMouseDown()
    {
        transform.localScale *= .8f;
    }
    void OnMouseUp()
    {
      
        transform.localScale = originalSize;
        GameLogic.Instance.CheckCaughtDaily();
        StartCoroutine(ActivateBanner());
    }
}
