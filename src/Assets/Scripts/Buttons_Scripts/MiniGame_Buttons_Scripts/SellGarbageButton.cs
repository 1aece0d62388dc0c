/*
 * Sells the caught garbage for one cat slot and returns that cat to the main menu. On release it
 * clears the slot's stored idle and capture keys, plays sounds, emits coin particles and adds a
 * random 40 to 75 coins. It then resets the cat's animator to its idle state and reactivates that
 * slot's main menu objects. After 0.3 s of scaled time it enables the main menu colliders again.
 * catSlot is 1-based: slot 1 uses child index 0 of both cats and mainMenu.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SellGarbageButton : MonoBehaviour
   {
   private Vector3 originalSize;

   public int catSlot;

   public GameObject mainMenu;
   public GameObject cats;
   public Animator fadeGarbage;

   // Use this for initialization
   void Start()
      {
      originalSize = transform.localScale;
      }

   IEnumerator DeactivateBanner()
      {
      EncryptedPlayerPrefs.DeleteKey("IdleTime" + catSlot);
      EncryptedPlayerPrefs.DeleteKey("PossibleCaptureFish" + catSlot);
      // Collider off first so a second tap cannot pay out twice while the banner closes.
      GetComponent<BoxCollider2D>().enabled = false;
      fadeGarbage.SetBool("Fade", false);
      GetComponent<AudioFromAnim>().PlayAudioSFX(0,1);
      transform.parent.GetComponent<Animator>().SetBool("Grow", false);
      // Coins burst from the position of this button's first child.
      CoinParticle.particlePosition = transform.GetChild(0).position;
      CoinParticle.CallNonStaticEmission(10,1);
      // Int Random.Range excludes its upper bound, so the reward is 40 to 75; e.g. 100 coins plus
      // a roll of 57 gives 157.
      var random = Random.Range(40,76);
      GetComponent<AudioFromAnim>().PlayAudioSFX2(1,1);
      EncryptedPlayerPrefs.SetInt("coin_currency_ID", EncryptedPlayerPrefs.GetInt("coin_currency_ID") + random);
      // Animator parameters are set first, then Play jumps straight to the idle state at time 0
      // instead of waiting for transitions.
      cats.transform.GetChild(catSlot - 1).GetChild(2).GetChild(0).GetComponent<Animator>().SetInteger("RandomIdle", 0);
      cats.transform.GetChild(catSlot - 1).GetChild(2).GetChild(0).GetComponent<Animator>().SetBool("EndMinigame", true);
      cats.transform.GetChild(catSlot - 1).GetChild(2).GetChild(0).GetComponent<Animator>().SetBool("Caught", false);
      cats.transform.GetChild(catSlot - 1).GetChild(2).GetChild(0).GetComponent<Animator>().SetInteger("miniGame", 0);
      cats.transform.GetChild(catSlot - 1).GetChild(2).GetChild(0).GetComponent<Animator>().SetBool("Equipped", false);
      cats.transform.GetChild(catSlot - 1).GetChild(2).GetChild(0).GetComponent<Animator>().Play("CatIdleSinEquipo", 0, 0);

      cats.transform.GetChild(catSlot - 1).GetChild(2).GetChild(0).GetChild(9).GetChild(4).gameObject.SetActive(false);
      cats.transform.GetChild(catSlot - 1).GetChild(2).GetChild(0).GetChild(5).gameObject.SetActive(true);

      // Slot 1 activates child 2 of its menu entry and other slots activate child 4; e.g. catSlot
      // 3 turns on child 4 of mainMenu child 2.
      if (catSlot == 1)
         {
         mainMenu.transform.GetChild(catSlot - 1).GetChild(2).gameObject.SetActive(true);
         }
      else
         {
         mainMenu.transform.GetChild(catSlot - 1).GetChild(4).gameObject.SetActive(true);
         }
      EncryptedPlayerPrefs.DeleteKey("IdleTime" + catSlot);
      cats.transform.GetChild(catSlot - 1).GetChild(2).GetChild(0).GetChild(0).GetChild(0).GetChild(1).gameObject.SetActive(false);
      // The slot's CatsButton goes to phase 1, and main menu child 8 gets its collider and sprite
      // back.
      mainMenu.transform.GetChild(catSlot - 1).GetChild(0).GetComponent<CatsButton>().phase = 1;
      mainMenu.transform.GetChild(8).GetComponent<BoxCollider2D>().enabled = true;
      mainMenu.transform.GetChild(8).GetChild(2).GetComponent<SpriteRenderer>().enabled = true;
      // Scaled-time wait, unlike the real-time waits in the pause menu buttons.
      yield return new WaitForSeconds(0.3f);

      // GetComponentsInChildren skips inactive objects by default, so only colliders on active
      // menu objects are re-enabled.
      foreach (Collider2D item in mainMenu.transform.GetComponentsInChildren<Collider2D>())
         {
         item.enabled = true;
         }
      }
   private void OnMouseDown()
      {
      transform.localScale *= 0.8f;
      }

   private void OnMouseUp()
      {
      transform.localScale = originalSize;
      StartCoroutine(DeactivateBanner());
      }
   }
