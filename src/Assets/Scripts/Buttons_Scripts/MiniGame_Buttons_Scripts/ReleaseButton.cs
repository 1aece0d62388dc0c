/*
 * Opens the quit confirmation from the pause menu. On release it swaps the pause text for the quit
 * text, disables and shrinks both itself and the resume button, and grows the no and yes quit
 * buttons. Their colliders are enabled only after 0.3 s of real time, so taps are ignored while
 * they grow.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ReleaseButton : MonoBehaviour
   {
   private Vector3 originalSize;

   public GameObject resumeButton;
   public GameObject noQuitButton;
   public GameObject yesQuitButton;

   public Animator pauseText;
   public Animator quitText;

   private void OnEnable()
      {
      // The size of child 1's text depends on the stored language: 0 gives 0.6, 1 gives 0.53, and
      // any other value leaves the size unchanged.
      if (PlayerPrefs.GetInt("language") == 0)
         {
         //eng
         transform.GetChild(1).GetComponent<EasyFontTextMesh>().Size = 0.6f;
         }
      else if (PlayerPrefs.GetInt("language") == 1)
         {
         //esp
         transform.GetChild(1).GetComponent<EasyFontTextMesh>().Size = 0.53f;
         }
      }

   // Use this for initialization
   void Start()
      {
      originalSize = transform.localScale;
      }

   IEnumerator ActivateQuit()
      {
      pauseText.SetBool("Fade", false);
      quitText.SetBool("Fade", true);
      // Own collider goes off first so the dialog cannot be opened twice while it animates.
      GetComponent<BoxCollider2D>().enabled = false;
      GetComponent<Animator>().SetBool("Grow", false);
      resumeButton.GetComponent<BoxCollider2D>().enabled = false;
      resumeButton.GetComponent<Animator>().SetBool("Grow", false);
      noQuitButton.GetComponent<Animator>().SetBool("Grow", true);
      yesQuitButton.GetComponent<Animator>().SetBool("Grow", true);
      // Real-time wait, because PauseButton set timeScale to 0 before this button became tappable.
      yield return new WaitForSecondsRealtime(0.3f);
      noQuitButton.GetComponent<BoxCollider2D>().enabled = true;
      yesQuitButton.GetComponent<BoxCollider2D>().enabled = true;
      }


   private void OnMouseDown()
      {
      // The Animator is off while pressed and back on at release, after the 0.8 shrink has been
      // undone from the Start scale.
      GetComponent<Animator>().enabled = false;
      transform.localScale *= 0.8f;
      }

   private void OnMouseUp()
      {
      transform.localScale = originalSize;
      GetComponent<Animator>().enabled = true;
      GetComponent<AudioFromAnim>().PlayAudioSFX(0, 1);
      StartCoroutine(ActivateQuit());
      }
   }
