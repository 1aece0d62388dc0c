/*
 * Closes its banner on tap. Closing shows taskButton again and has climateLogic call ActivateIdle
 * every second. The banner then fades and shrinks with a sound, and after 0.3 seconds the main
 * menu's colliders are re-enabled and the grandparent is hidden.
 */
using UnityEngine;
using System.Collections;

public class CancelRemember : MonoBehaviour {

    Vector3 originalSize;
    public GameObject mainMenu;
    

    public GameObject taskButton;
    public ClimateLogic climateLogic;
    public Animator fadeRemember;

    private void Start()
    {
        originalSize = transform.localScale;
    }

    IEnumerator DeactivateBanner()
    {
        taskButton.gameObject.SetActive(true);
        // InvokeRepeating starts at once and keeps running on climateLogic until it is cancelled.
        climateLogic.InvokeRepeating("ActivateIdle", 0f, 1f);
        GetComponent<CircleCollider2D>().enabled = false;

        fadeRemember.SetBool("Fade", false);
        GetComponent<AudioFromAnim>().PlayAudioSFX(0, 1f);
        transform.parent.GetComponent<Animator>().SetBool("Grow", false);
        yield return new WaitForSeconds(0.3f);
        foreach (Collider2D collider in mainMenu.GetComponentsInChildren<Collider2D>())
        {
            collider.enabled = true;
        }

        transform.parent.parent.gameObject.SetActive(false);
    }


    void OnMouseDown()
    {
        transform.localScale *= 0.8f;
    }

    void OnMouseUp()
    {
        transform.localScale = originalSize;

        StartCoroutine(DeactivateBanner());
    }
}
