/*
 * Restarts the mini-game when this button is released. It disables all colliders under its parent
 * and fades to black. After 0.5 seconds it clears Fade on every sibling's Animator, toggles the
 * grandparent off and on, activates the grandparent's second child and hides its own parent. Press
 * and release pick the button's scale from the camera aspect and device model.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RetryMiniGames : MonoBehaviour
{

    public Animator fadeBlack;

    IEnumerator RetryGame()
    {

        GetComponent<AudioFromAnim>().PlayAudioSFX(0, 1f);

        foreach (Collider2D c in transform.parent.GetComponentsInChildren<Collider2D>())
        {
            c.enabled = false;
        }

        fadeBlack.SetBool("Fade", true);

        yield return new WaitForSeconds(0.5f);


        for (int i = 0; i < transform.parent.childCount; i++)
        {
            // Every child of the parent must have an Animator, because GetComponent returning null
            // would throw here and end the coroutine.
            transform.parent.GetChild(i).GetComponent<Animator>().SetBool("Fade", false);
        }

        fadeBlack.SetBool("Fade", false);

        // Switching the grandparent off and on again runs OnDisable and then OnEnable on its
        // active descendants.
        transform.parent.parent.gameObject.SetActive(false);
        transform.parent.parent.gameObject.SetActive(true);
        transform.parent.parent.GetChild(1).gameObject.SetActive(true);
        // Hiding the parent also deactivates this button and stops the coroutine, so this stays
        // last.
        transform.parent.gameObject.SetActive(false);
    }

    private void OnMouseDown()
    {
        GetComponent<Animator>().enabled = false;


        // Aspects from 1.40 to 1.43 get the middle size, iPad models or aspects up to 1.34 the
        // smallest, and all others the largest. The pressed scale is always 0.8 of the released
        // one; for example, 0.68 against 0.85.
        if (Camera.main.aspect >= 1.4f && Camera.main.aspect <= 1.43f)
        {
            transform.localScale = new Vector3(0.68f, 0.68f, 1f);
        }
        else if (SystemInfo.deviceModel.Contains("iPad") || Camera.main.aspect <= 1.34f)
        {
            transform.localScale = new Vector3(0.64f, 0.64f, 1f);
        }
        else
        {
            transform.localScale = new Vector3(0.8f, 0.8f, 1f);
        }

    }

    private void OnMouseUp()
    {
        if (Camera.main.aspect >= 1.4f && Camera.main.aspect <= 1.43f)
        {
            transform.localScale = new Vector3(0.85f, 0.85f, 1f);
        }
        else if (SystemInfo.deviceModel.Contains("iPad") || Camera.main.aspect <= 1.34f)
        {
            transform.localScale = new Vector3(0.8f, 0.8f, 1f);
        }
        else
        {
            transform.localScale = Vector3.one;
            
        }

        GetComponent<Animator>().enabled = true;
        StartCoroutine(RetryGame());
    }

}
