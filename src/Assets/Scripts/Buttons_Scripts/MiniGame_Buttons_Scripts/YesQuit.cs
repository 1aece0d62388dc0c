/*
 * Confirms leaving the minigame and restores the main menu scene. ExitMiniGame fades to black and
 * waits one real second. It then resets the chosen cat's animator and face, the background camera
 * size, and the positions of cats, fishes and scenery, and it stops the MiniGame1 component. After
 * another half real second it restores normal speed, fades back in and shows the main menu.
 * Depending on the stored "Later" and "ShareApp" counts, it then either opens the rate banner or
 * re-enables the main menu colliders, and it finishes by hiding its own dialog.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class YesQuit : MonoBehaviour
   {
   private Vector3 originalSize;
   /// <summary>
   /// 1-based slot of the cat that played; cats and fishes are indexed at catSlot - 1, so it must
   /// be between 1 and the array lengths.
   /// </summary>
   public int catSlot;
   public Camera backgroundCamera;
   public GameObject rateBanner;
   //MainMenu Stuff
   public GameObject pauseButton;
   public GameObject mainMenu;
   //------------
   //MiniGame stuff
   public GameObject miniGame1;
   public GameObject astro;
   public GameObject stars;
   public GameObject clouds;
   public GameObject mountains;
   public GameObject sea;
   public GameObject shinesWater;
   public GameObject docks;
   public GameObject waves;
   public GameObject splash;
   public GameObject speedParticles;
   public GameObject miniGameMountains;
   public GameObject noQuitButton;
   /// <summary>
   /// Index i holds the cat for slot i + 1; indices 0 to 2 are placed directly, so at least three
   /// entries are needed, and the same holds for fishes.
   /// </summary>
   public GameObject[] cats;
   public GameObject[] fishes;

   public Animator quitText;
   public Animator fadeRate;
   public Animator fadeBlack;
   public Animator arrowMiniGame;
   public BoxCollider2D[] catsButtons;

   // Use this for initialization
   void Start()
      {
      originalSize = transform.localScale;
      }

   #region Methods
   //----------------------Main Methods--------------------
   public IEnumerator ExitMiniGame()
      {
         // The slot's stored idle and capture keys are deleted first, as the sell button does.
         EncryptedPlayerPrefs.DeleteKey("IdleTime" + catSlot);
         EncryptedPlayerPrefs.DeleteKey("PossibleCaptureFish" + catSlot);
         quitText.SetBool("Fade", false);
         fadeBlack.SetBool("Fade", true);
         // This collider and the no button's collider go off at once, so neither can be tapped
         // during the fade.
         GetComponent<BoxCollider2D>().enabled = false;
         GetComponent<Animator>().SetBool("Grow", false);
         pauseButton.GetComponent<Animator>().SetBool("Fade", false);
         noQuitButton.GetComponent<BoxCollider2D>().enabled = false;
         noQuitButton.GetComponent<Animator>().SetBool("Grow", false);
         // Real-time wait, because the game is still paused at timeScale 0 until after the next
         // wait.
         yield return new WaitForSecondsRealtime(1);
         // Undoes the pause: the arrow runs on unscaled time again and EasyTouch input returns.
         arrowMiniGame.updateMode = AnimatorUpdateMode.UnscaledTime;
         EasyTouch.SetEnabled(true);
         // Only when music is on: the GameLogic music coroutine is stopped and a fresh one
         // started. The new enumerator is stored in musicLoop, so a later StopCoroutine targets
         // the running one. The main camera's first child AudioSource then switches to this
         // object's sound[1] clip.
         if (PlayerPrefs.GetInt("music") == 1)
            {
            GameLogic.Instance.StopCoroutine(GameLogic.Instance.musicLoop);
            GameLogic.Instance.musicLoop = GameLogic.Instance.MusicLoop();
            GameLogic.Instance.StartCoroutine(GameLogic.Instance.musicLoop);
            Camera.main.transform.GetChild(0).GetComponent<AudioSource>().Stop();
            Camera.main.transform.GetChild(0).GetComponent<AudioSource>().clip = GetComponent<AudioFromAnim>().sound[1];
            Camera.main.transform.GetChild(0).GetComponent<AudioSource>().Play();

            }
         // Cat reset: animator parameters are set and Play forces the idle state from time 0. Two
         // child scales return to one, the face is rebuilt, and child 0 of the slot's root is
         // shown.
         cats[catSlot - 1].transform.GetChild(2).GetChild(0).GetComponent<Animator>().SetInteger("miniGame", 0);
         cats[catSlot - 1].transform.GetChild(2).GetChild(0).GetComponent<Animator>().SetInteger("Level", 0);
         cats[catSlot - 1].transform.GetChild(2).GetChild(0).GetComponent<Animator>().SetTrigger("Lose");
         cats[catSlot - 1].transform.GetChild(2).GetChild(0).GetComponent<Animator>().SetBool("EndMinigame", true);
         cats[catSlot - 1].transform.GetChild(2).GetChild(0).GetComponent<Animator>().Play("CatIdleSinEquipo", 0, 0);
         cats[catSlot - 1].transform.GetChild(2).transform.GetChild(0).GetChild(5).GetChild(2).GetChild(0).localScale = Vector3.one;
         cats[catSlot - 1].transform.GetChild(2).transform.GetChild(0).GetChild(5).GetChild(4).GetChild(0).localScale = Vector3.one;
         cats[catSlot - 1].transform.GetChild(2).GetChild(0).GetChild(0).GetChild(0).GetChild(1).gameObject.SetActive(false);
         cats[catSlot - 1].transform.GetChild(2).GetChild(0).GetComponent<MissedTapCat>().BuildCatFace("o,D");
         cats[catSlot - 1].transform.GetChild(2).GetChild(0).GetChild(10).gameObject.SetActive(false);
         cats[catSlot - 1].transform.GetChild(0).gameObject.SetActive(true);
         // ParticleSystem.emission is a struct handle, so setting rateOverTime on the copy still
         // changes the system. A rate of 0 stops new particles while existing ones finish.
         var emi = cats[catSlot - 1].transform.GetChild(2).GetChild(0).GetChild(5).GetChild(4).GetComponent<ParticleSystem>().emission;
         emi.rateOverTime = 0;

         // Background camera size by device model and aspect; the first matching branch wins. E.g.
         // aspect 1.78 gives 5 and 1.6 gives 5.5. A model containing "iPhone10" skips the first
         // branch unless its aspect is 1.7 to 1.8, and then gets 4.35. On a model with neither
         // "iPhone" nor "iPad", an aspect such as 2.0 matches no branch and leaves the size
         // unchanged.
         if (SystemInfo.deviceModel.Contains("iPhone") && !SystemInfo.deviceModel.Contains("iPhone10") || (Camera.main.aspect <= 1.8f && Camera.main.aspect >= 1.7f))
            {
            backgroundCamera.orthographicSize = 5;
            }
         else if (Camera.main.aspect >= 1.6f && Camera.main.aspect <= 1.61f)
            {
            backgroundCamera.orthographicSize = 5.5f;
            }
         else if (Camera.main.aspect >= 1.62f && Camera.main.aspect <= 1.68f)
            {
            backgroundCamera.orthographicSize = 5.5f;
            }
         else if (Camera.main.aspect >= 2.05f && Camera.main.aspect <= 2.06f)
            {
            backgroundCamera.orthographicSize = 4.5f;
            }
         else if (SystemInfo.deviceModel.Contains("iPhone10") || (Camera.main.aspect >= 2.16f && Camera.main.aspect <= 2.17))
            {
            backgroundCamera.orthographicSize = 4.35f;
            }
         else if (SystemInfo.deviceModel.Contains("iPad") || (Camera.main.aspect >= 1.3f && Camera.main.aspect <= 1.4f))
            {
            backgroundCamera.orthographicSize = 6f;
            }
         // The camera is recentred whichever branch ran.
         backgroundCamera.transform.localPosition = Vector3.zero;
         // Only when the minigame's fishId is at or past the end of GameLogic's fish list: the
         // cat's rig animator stops and the cat is recentred. The splash hides and the docks show.
         // Wave and shine animators drop to a tenth of their current speed and cloud animators to
         // half. Both mountain layers are frozen and repositioned, the main one through
         // PlatformSpecifics for the current platform.
         if (miniGame1.GetComponent<MiniGame1>().fishId >= GameLogic.Instance.fishes.Count)
            {
            cats[catSlot - 1].transform.GetChild(2).GetComponent<Animator>().enabled = false;
            cats[catSlot - 1].transform.GetChild(2).localPosition = Vector3.zero;
            splash.gameObject.SetActive(false);
            docks.SetActive(true);
            for (int j = 0; j < waves.transform.childCount; j++)
               {
               waves.transform.GetChild(j).GetComponent<Animator>().speed /= 10;
               }
            for (int j = 0; j < shinesWater.transform.childCount; j++)
               {
               shinesWater.transform.GetChild(j).GetComponent<Animator>().speed /= 10;
               }
            for (int i = 0; i < clouds.transform.GetChild(0).childCount; i++)
               {
               clouds.transform.GetChild(0).GetChild(i).GetChild(0).GetComponent<Animator>().speed /= 2;
               }
            speedParticles.SetActive(false);
            miniGameMountains.GetComponent<Animator>().enabled = false;
            mountains.GetComponent<Animator>().enabled = false;
            miniGameMountains.transform.localPosition = new Vector3(7.59f, -0.94f, 0);
            mountains.GetComponent<PlatformSpecifics>().ApplyLocalPosition(Platforms.platform);
            }
         // Fixed menu layout: the three cats sit 2.792 apart on x (-0.13, -2.922, -5.714), and the
         // fishes use the same spacing from 6.1 down to 0.516.
         cats[0].transform.localPosition = new Vector3(-0.13f, -2.19f, 0);
         cats[0].transform.GetChild(0).localPosition = new Vector3(0.138f, -0.288f, 0);
         cats[1].transform.localPosition = new Vector3(-2.922f, -2.19f, 0);
         cats[1].transform.GetChild(0).localPosition = new Vector3(0.138f, -0.288f, 0);
         cats[2].transform.localPosition = new Vector3(-5.714f, -2.19f, 0);
         cats[2].transform.GetChild(0).localPosition = new Vector3(0.138f, -0.288f, 0);
         fishes[0].transform.localPosition = new Vector3(6.1f, -3.9f, 0);
         fishes[1].transform.localPosition = new Vector3(3.308f, -3.9f, 0);
         fishes[2].transform.localPosition = new Vector3(0.516f, -3.9f, 0);
         fishes[catSlot - 1].transform.GetChild(2).gameObject.SetActive(false);
         // MiniGame1 has its invokes and coroutines cancelled and is disabled, so none of its
         // timed logic runs once the menu is back.
         miniGame1.GetComponent<MiniGame1>().CancelInvoke();
         miniGame1.GetComponent<MiniGame1>().StopAllCoroutines();
         miniGame1.GetComponent<MiniGame1>().enabled = false;
         astro.transform.localPosition = new Vector3(6.197f, 1f, 0);
         astro.transform.localScale = new Vector3(1f, 1f, 1);

         stars.transform.localPosition = Vector3.zero;
         clouds.transform.localPosition = Vector3.zero;
         mountains.transform.localPosition = new Vector3(-6.87f, -0.77f, 0);

         sea.transform.localPosition = new Vector3(0, -4.772f, 0);
         docks.transform.localPosition = new Vector3(-0.44f, -3.2f, 0);
         // Water layers sit lower for iPad models or aspect 1.3 to 1.4, the same test as the iPad
         // camera branch.
         if (SystemInfo.deviceModel.Contains("iPad") || (Camera.main.aspect >= 1.3f && Camera.main.aspect <= 1.4f))
            {
            shinesWater.transform.localPosition = new Vector3(0, -4.97f, 0);
            waves.transform.localPosition = new Vector3(-1.34f, -6f, 0);
            }
         else
            {
            shinesWater.transform.localPosition = new Vector3(0, -4.33f, 0);
            waves.transform.localPosition = new Vector3(-1.34f, -5f, 0);
            }
         miniGameMountains.gameObject.SetActive(false);

         // A second real-time wait; only after it does speed return to 1 and the black fade lift.
         yield return new WaitForSecondsRealtime(0.5f);
         Time.timeScale = 1;
         fadeBlack.SetBool("Fade", false);
         mainMenu.gameObject.SetActive(true);
         fishes[catSlot - 1].gameObject.SetActive(false);
         // Rate banner rule: "Later" 0 needs "ShareApp" of at least 10, and "Later" 1 needs at
         // least 15. Below the threshold, or with "Later" 2, the main menu colliders are
         // re-enabled instead. E.g. "Later" 1 with "ShareApp" 12 re-enables the menu; any other
         // "Later" value does neither.
         if (EncryptedPlayerPrefs.GetInt("Later") == 0)
            {
            if (EncryptedPlayerPrefs.GetInt("ShareApp") >= 10)
               {
               // Opening the banner enables the animators on its children 3 to 7 and the colliders
               // on children 0 to 2, leaving the main menu colliders as they are.
               rateBanner.transform.parent.gameObject.SetActive(true);
               fadeRate.SetBool("Fade", true);
               rateBanner.GetComponent<Animator>().SetBool("Grow", true);
               rateBanner.transform.GetChild(3).GetComponent<Animator>().enabled = true;
               rateBanner.transform.GetChild(4).GetComponent<Animator>().enabled = true;
               rateBanner.transform.GetChild(5).GetComponent<Animator>().enabled = true;
               rateBanner.transform.GetChild(6).GetComponent<Animator>().enabled = true;
               rateBanner.transform.GetChild(7).GetComponent<Animator>().enabled = true;
               rateBanner.transform.GetChild(0).GetComponent<BoxCollider2D>().enabled = true;
               rateBanner.transform.GetChild(1).GetComponent<BoxCollider2D>().enabled = true;
               rateBanner.transform.GetChild(2).GetComponent<BoxCollider2D>().enabled = true;
               }
            else
               {
               // Only active menu objects are included, since GetComponentsInChildren skips
               // inactive ones by default.
               foreach (Collider2D item in mainMenu.transform.GetComponentsInChildren<Collider2D>())
                  {
                  item.enabled = true;
                  }
               }
            }
         else if (EncryptedPlayerPrefs.GetInt("Later") == 1)
            {
            if (EncryptedPlayerPrefs.GetInt("ShareApp") >= 15)
               {
               rateBanner.transform.parent.gameObject.SetActive(true);
               fadeRate.SetBool("Fade", true);
               rateBanner.GetComponent<Animator>().SetBool("Grow", true);
               rateBanner.transform.GetChild(3).GetComponent<Animator>().enabled = true;
               rateBanner.transform.GetChild(4).GetComponent<Animator>().enabled = true;
               rateBanner.transform.GetChild(5).GetComponent<Animator>().enabled = true;
               rateBanner.transform.GetChild(6).GetComponent<Animator>().enabled = true;
               rateBanner.transform.GetChild(7).GetComponent<Animator>().enabled = true;
               rateBanner.transform.GetChild(0).GetComponent<BoxCollider2D>().enabled = true;
               rateBanner.transform.GetChild(1).GetComponent<BoxCollider2D>().enabled = true;
               rateBanner.transform.GetChild(2).GetComponent<BoxCollider2D>().enabled = true;
               }
            else
               {
               foreach (Collider2D item in mainMenu.transform.GetComponentsInChildren<Collider2D>())
                  {
                  item.enabled = true;
                  }
               }
            }
         else if (EncryptedPlayerPrefs.GetInt("Later") == 2)
            {
            foreach (Collider2D item in mainMenu.transform.GetComponentsInChildren<Collider2D>())
               {
               item.enabled = true;
               }
            }
         // Hiding the dialog comes last because deactivating this object's parent stops coroutines
         // on this object, so any later yield would never resume.
         transform.parent.gameObject.SetActive(false);
         transform.parent.parent.gameObject.SetActive(false);
      }
   #endregion
   private void OnMouseDown()
      {
      GetComponent<Animator>().enabled = false;
      transform.localScale *= 0.8f;
      }

   /// <summary>
   /// The collider is disabled when ExitMiniGame starts, which keeps a second tap from starting
   /// another exit.
   /// </summary>
   private void OnMouseUp()
      {
      transform.localScale = originalSize;
      GetComponent<Animator>().enabled = true;
      GetComponent<AudioFromAnim>().PlayAudioSFX(0, 1);
      StartCoroutine(ExitMiniGame());
      }
   }
