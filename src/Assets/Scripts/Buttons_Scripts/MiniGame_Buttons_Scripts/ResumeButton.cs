/*
 * Closes the pause menu and restarts the minigame, by tap or by Escape. It fades the overlay and
 * pause text out, then disables and shrinks itself and the release button. After 0.3 s of real
 * time it restores game speed, EasyTouch input and the pause button's collider, which lets
 * PauseButton listen for Escape again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ResumeButton : MonoBehaviour
   {
   private Vector3 originalSize;

   public GameObject releaseButton;
   public GameObject pauseButton;

   public MiniGame1 miniGame1;

   public Animator arrowMiniGame;
   public Animator fadePause;
   public Animator pauseText;

   private void OnEnable()
      {
      // Same sizing as the release button: language 0 gives 0.6, 1 gives 0.53, and other values
      // leave the size alone.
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

   private void Update()
      {
      // Escape resumes only while this collider is on. ActivatePause enables it after its delay
      // and ResumeGame disables it first, so repeated presses start no second resume.
      if(GetComponent<BoxCollider2D>().enabled)
         {
         if(Input.GetKeyUp(KeyCode.Escape))
            {
            StartCoroutine(ResumeGame());
            }
         }
      }

   IEnumerator ResumeGame()
      {
      GetComponent<AudioFromAnim>().PlayAudioSFX(0, 1);
      fadePause.SetBool("Fade", false);
      pauseText.SetBool("Fade", false);
      GetComponent<BoxCollider2D>().enabled = false;
      GetComponent<Animator>().SetBool("Grow", false);
      releaseButton.GetComponent<BoxCollider2D>().enabled = false;
      releaseButton.GetComponent<Animator>().SetBool("Grow", false);
      // Real-time wait, because timeScale is still 0 at this point.
      yield return new WaitForSecondsRealtime(0.3f);
      // With swipe set, timeScale is 0.25 times difficulty, e.g. difficulty 2 gives 0.5 and 4
      // gives 1; otherwise speed returns to 1.
      if (miniGame1.swipe)
      {
         Time.timeScale = 0.25f * miniGame1.difficulty;
      }
      else
      {
         Time.timeScale = 1;
      }

      EasyTouch.SetEnabled(true);
      pauseButton.GetComponent<CircleCollider2D>().enabled = true;
      // Unscaled time lets the arrow animate whatever the minigame's timeScale is; pausing had
      // switched it to Normal so it froze.
      arrowMiniGame.updateMode = AnimatorUpdateMode.UnscaledTime;
      }
   private void OnMouseDown()
      {
      GetComponent<Animator>().enabled = false;
      transform.localScale *= 0.8f;
      }

   private void OnMouseUp()
      {
      transform.localScale = originalSize;
      GetComponent<Animator>().enabled = true;
      // Animator is re-enabled before the coroutine sets its Grow flag off.
      StartCoroutine(ResumeGame());
      }
   }
