/*
 * Pauses the minigame and opens the pause menu, either by Escape or by a tap on this button.
 * Pausing sets timeScale to 0, turns EasyTouch input off, fades in the pause overlay and text, and
 * grows the resume and release buttons. Those buttons' colliders open only after a short real-time
 * delay. This button's own collider acts as the "running" flag: Update listens for Escape only
 * while it is on, and ResumeButton turns it back on.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class PauseButton : MonoBehaviour
   {
   private Vector3 originalSize;

   public GameObject resumeButton;
   public GameObject releaseButton;
   public GameObject tapTutorial;

   public Animator arrowMiniGame;
   public Animator fadePause;
   public Animator pauseText;

   // Use this for initialization
   void Start()
      {
      originalSize = transform.localScale;
      }

   // Update is called once per frame
   void Update()
      {
      if(GetComponent<CircleCollider2D>().enabled)
         {
         if(Input.GetKeyUp(KeyCode.Escape))
            {
            // Escape pauses only when the stored "Tutorial" value is exactly 9; the tap path in
            // OnMouseUp does not check it.
            if(EncryptedPlayerPrefs.GetInt("Tutorial") == 9)
               {
               StartCoroutine(ActivatePause());
               }
            }
         }
      }

   IEnumerator ActivatePause()
      {
      GetComponent<AudioFromAnim>().PlayAudioSFX(0, 1);
      GetComponent<AudioFromAnim>().StopAudioLoop();
      Time.timeScale = 0;
      tapTutorial.gameObject.SetActive(false);
      // Normal update mode makes the arrow freeze along with timeScale 0; ResumeButton and YesQuit
      // set it back to unscaled time.
      arrowMiniGame.updateMode = AnimatorUpdateMode.Normal;
      EasyTouch.SetEnabled(false);
      fadePause.transform.parent.gameObject.SetActive(true);
      fadePause.SetBool("Fade", true);
      pauseText.SetBool("Fade", true);
      GetComponent<CircleCollider2D>().enabled = false;
      resumeButton.GetComponent<Animator>().SetBool("Grow", true);
      releaseButton.GetComponent<Animator>().SetBool("Grow", true);
      // A real-time wait is needed because timeScale is now 0 and a scaled wait would not advance.
      yield return new WaitForSecondsRealtime(0.3f);
      resumeButton.GetComponent<BoxCollider2D>().enabled = true;
      releaseButton.GetComponent<BoxCollider2D>().enabled = true;
      }

   private void OnMouseDown()
      {
      // Press feedback at 0.8 of the scale taken in Start, e.g. 1 becomes 0.8; OnMouseUp restores
      // it.
      transform.localScale *= 0.8f;
      }

   private void OnMouseUp()
      {
      transform.localScale = originalSize;

      StartCoroutine(ActivatePause());
      }
   }
