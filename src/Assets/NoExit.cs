/*
 * Closes an exit prompt when it is tapped, or when Escape is released while its collider is
 * enabled. The coroutine disables its own collider and the collider of fadeObjects[2], then fades
 * every object out. After 0.3 seconds it re-enables the main menu's colliders and hides the
 * prompt's parent.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class NoExit : MonoBehaviour
{
    private Vector3 originalSize;

    public GameObject mainMenu;
    public Animator[] fadeObjects;

    private void Start()
    {
        originalSize = transform.localScale;
    }

    void Update()
    {
        if (GetComponent<BoxCollider2D>().enabled && Input.GetKeyUp(KeyCode.Escape))
        {
            StartCoroutine(DeactivateExit());
        }
    }

    IEnumerator DeactivateExit()
    {
        // Disabling this first makes the check in Update fail, so repeated Escape presses cannot
        // start the coroutine twice.
        GetComponent<BoxCollider2D>().enabled = false;
        fadeObjects[2].GetComponent<BoxCollider2D>().enabled = false;
        GetComponent<AudioFromAnim>().PlayAudioSFX(0, 1f);
        for (int i = 0; i < fadeObjects.Length; i++)
        {
            fadeObjects[i].SetBool("Fade", false);
        }
        yield return new WaitForSeconds(0.3f);
        foreach (var collider in mainMenu.GetComponentsInChildren<Collider2D>())
        {
            collider.enabled = true;
        }
        transform.parent.gameObject.SetActive(false);
    }

    private void OnMouseDown()
    {
        transform.localScale *= 0.9f;
    }

    private void OnMouseUp()
    {
        transform.localScale = originalSize;
        StartCoroutine(DeactivateExit());
    }
}
