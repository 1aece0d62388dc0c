/*
 * Handles a daily-reward choice button, identified by treasureNumber. A tap grants coins, or
 * grants jewels on the step where the stored "DailyRewards" counter equals 4, and then closes the
 * banner. Buttons 1 and 3 pay at once, and button 3 pays more. Button 2 first plays a rewarded
 * video ad and pays in HandleShowResult only if the ad finishes, so the field random carries its
 * coin roll from OnMouseUp to that callback. Each payout writes to EncryptedPlayerPrefs, advances
 * or resets the counter, and starts DeactivateBanner.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Advertisements;
public class TreasureButton : MonoBehaviour {
    private Vector3 originalSize;
    public int treasureNumber;
    public GameObject mainMenu;
    public GameObject storeButton;
    public GameObject dailyRewardBanner;
    public GameObject dailyRewardButton;
    public SpriteRenderer storePlusImage;
    public Animator fadeDailyReward;
    public Material pixelPerfect;
    public Material blackWhite;
    /// <summary>
    /// Coin roll set in OnMouseUp and read again by HandleShowResult for the ad button, so it must
    /// be set before ShowRewardedAd runs.
    /// </summary>
    private int random;
    /// <summary>
    /// Per-step coin bounds indexed by the DailyRewards count. The coin branch reads indices 0 to
    /// 3, so both arrays need at least four entries, and the max is exclusive in Random.Range.
    /// </summary>
    public int[] treasureMinGive, treasureMaxGive;
    private void OnEnable()
    {
        // Only the ad button changes its look, each time it is enabled: it gets the full-colour
        // material and a blue outline when an ad is ready, and grey otherwise.
        if (treasureNumber == 2)
        {

            if (Advertisement.IsReady("rewardedVideo"))
            {
                GetComponent<SpriteRenderer>().material = pixelPerfect;
                transform.GetChild(0).GetComponent<SpriteRenderer>().material = pixelPerfect;
                transform.GetChild(1).GetComponent<EasyFontTextMesh>().OutlineColor = new Color(0f / 255f, 174f / 255f, 205f / 255f, 1f);
                transform.GetChild(2).GetChild(1).GetComponent<SpriteRenderer>().material = pixelPerfect;
                transform.GetChild(2).GetChild(2).GetComponent<SpriteRenderer>().material = pixelPerfect;
                transform.GetChild(2).GetChild(3).GetComponent<SpriteRenderer>().material = pixelPerfect;

            }
            else
            {
                GetComponent<SpriteRenderer>().material = blackWhite;
                transform.GetChild(0).GetComponent<SpriteRenderer>().material = blackWhite;
                transform.GetChild(1).GetComponent<EasyFontTextMesh>().OutlineColor = new Color(97f / 255f, 97f / 255f, 97f / 255f, 1f);
                transform.GetChild(2).GetChild(1).GetComponent<SpriteRenderer>().material = blackWhite;
                transform.GetChild(2).GetChild(2).GetComponent<SpriteRenderer>().material = blackWhite;
                transform.GetChild(2).GetChild(3).GetComponent<SpriteRenderer>().material = blackWhite;
            }
        }
    }
    void Start () {
        // Saved once so OnMouseUp can undo the 0.8 press shrink exactly.
        originalSize = transform.localScale;
	}
    public void ShowRewardedAd()
    {
        // When offline or no ad is loaded, no reward is given and the banner stays open.
        if (Application.internetReachability != NetworkReachability.NotReachable)
        {
            if (Advertisement.IsReady("rewardedVideo"))
            {
                // The reward is granted by the callback, not here.
                var options = new ShowOptions { resultCallback = HandleShowResult };
                Advertisement.Show("rewardedVideo", options);
            }
        }
        else
        {
            Debug.Log("No  hay conexion a internet");
        }
    }
    private void HandleShowResult(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:
                // On the reward step the ad button gives 5 jewels, against 3 for button 1 and 6
                // for button 3, and resets the counter to 0.
                if (EncryptedPlayerPrefs.GetInt("DailyRewards") == 4)
                {
                    Debug.Log("Se le da " + 5 + " joyas");
                    CoinParticle.CallNonStaticEmission(5, 0);
                    EncryptedPlayerPrefs.SetInt("DailyRewards", 0);
                    this.GetComponent<AudioFromAnim>().PlayAudioSFX(2, 1);
                    EncryptedPlayerPrefs.SetInt("jewel_currency_ID", EncryptedPlayerPrefs.GetInt("jewel_currency_ID") + 5);
                }
                else
                {
                    // Ad bonus of 1.5 times the roll, truncated toward zero: a roll of 15 gives
                    // 22.
                    random = (int)(random * 1.5f);
                    Debug.Log("Se le da " + random + " monedas");
                    CoinParticle.CallNonStaticEmission(10, 1);
                    // DailyCharge set to 1 marks today's reward as taken, and DailyRewards moves
                    // to the next step.
                    EncryptedPlayerPrefs.SetInt("DailyCharge", 1);
                    EncryptedPlayerPrefs.SetInt("DailyRewards", EncryptedPlayerPrefs.GetInt("DailyRewards") + 1);
                    this.GetComponent<AudioFromAnim>().PlayAudioSFX(1, 1);
                    EncryptedPlayerPrefs.SetInt("coin_currency_ID", EncryptedPlayerPrefs.GetInt("coin_currency_ID") + random);
                }


                StartCoroutine(DeactivateBanner());
                break;
            // A skipped or failed ad grants nothing and leaves the counter and banner unchanged.
            case ShowResult.Skipped:
                Debug.Log("Se brinco el ad y no hay premio");
                break;
            case ShowResult.Failed:
                Debug.Log("Fallo el ad y no hay premio");
                break;
        }
    }
    IEnumerator DeactivateBanner()
    {


        // Disables every collider under the banner so no second button can be tapped while it
        // closes.
        foreach (var item in transform.parent.GetComponentsInChildren<Collider2D>())
        {
            item.enabled = false;
        }
        storePlusImage.enabled = true;
        fadeDailyReward.SetBool("Fade", false);

        dailyRewardButton.GetComponent<SpriteRenderer>().enabled = false;
        dailyRewardButton.GetComponent<CircleCollider2D>().enabled = false;
        dailyRewardButton.gameObject.SetActive(false);
        this.GetComponent<AudioFromAnim>().PlayAudioSFX2(0, 1);
        transform.parent.GetComponent<Animator>().SetBool("Grow", false);
        // This wait matches the shrink animation before input returns to the main menu.
        yield return new WaitForSeconds(.3f);

        foreach (var item in mainMenu.GetComponentsInChildren<Collider2D>())
        {
            item.enabled = true;
        }
        dailyRewardButton.GetComponent<CircleCollider2D>().enabled = false;
        // Closes the whole banner by deactivating this button's grandparent.
        transform.parent.parent.gameObject.SetActive(false);

    }
    void OnMouseDown()
    {
        this.GetComponent<Animator>().enabled = false;
        // Press feedback; the animator is paused so it does not overwrite the scale.
        transform.localScale *= .8f;
    }
    void OnMouseUp()
    {

        transform.localScale = originalSize;
        GetComponent<Animator>().enabled = true;
        // Particles start from the first child's position.
        CoinParticle.particlePosition = transform.GetChild(0).position; ;
        if (EncryptedPlayerPrefs.GetInt("DailyRewards") == 4)
        {
            int numberJoyas = 0;
            if (treasureNumber == 1)
            {
                numberJoyas = 3;
                EncryptedPlayerPrefs.SetInt("jewel_currency_ID", EncryptedPlayerPrefs.GetInt("jewel_currency_ID") + numberJoyas);
                CoinParticle.CallNonStaticEmission(3, 0);
                EncryptedPlayerPrefs.SetInt("DailyRewards", 0);
                this.GetComponent<AudioFromAnim>().PlayAudioSFX(2, 1);
                StartCoroutine(DeactivateBanner());
            }
            else if (treasureNumber == 2)
            {
                ShowRewardedAd();
            }
            else if (treasureNumber == 3)
            {
                numberJoyas = 6;
                EncryptedPlayerPrefs.SetInt("jewel_currency_ID", EncryptedPlayerPrefs.GetInt("jewel_currency_ID") + numberJoyas);
                CoinParticle.CallNonStaticEmission(3, 0);
                EncryptedPlayerPrefs.SetInt("DailyRewards", 0);
                this.GetComponent<AudioFromAnim>().PlayAudioSFX(2, 1);
                StartCoroutine(DeactivateBanner());
            }
        }
        else
        {
            // Bounds for the current step: with min 10 and max 20 the roll is 10 to 19.
            int minCoin = treasureMinGive[EncryptedPlayerPrefs.GetInt("DailyRewards")];
            int maxCoin = treasureMaxGive[EncryptedPlayerPrefs.GetInt("DailyRewards")];
            random = UnityEngine.Random.Range(minCoin, maxCoin);

            if (treasureNumber == 1)
            {
                CoinParticle.CallNonStaticEmission(10, 1);
                this.GetComponent<AudioFromAnim>().PlayAudioSFX(2, 1);
                EncryptedPlayerPrefs.SetInt("coin_currency_ID", EncryptedPlayerPrefs.GetInt("coin_currency_ID") + random);
                EncryptedPlayerPrefs.SetInt("DailyCharge", 1);
                EncryptedPlayerPrefs.SetInt("DailyRewards", EncryptedPlayerPrefs.GetInt("DailyRewards") + 1);
                StartCoroutine(DeactivateBanner());
            }
            // Button 2 pays nothing here; the payout waits for the ad callback.
            if (treasureNumber == 2)
            {
                ShowRewardedAd();
            }
            else if (treasureNumber == 3)
            {
                // Button 3 doubles the roll, so 15 becomes 30.
                random *= 2;
                CoinParticle.CallNonStaticEmission(10, 1);
                this.GetComponent<AudioFromAnim>().PlayAudioSFX(1, 1);
                EncryptedPlayerPrefs.SetInt("coin_currency_ID", EncryptedPlayerPrefs.GetInt("coin_currency_ID") + random);
                EncryptedPlayerPrefs.SetInt("DailyCharge", 1);
                EncryptedPlayerPrefs.SetInt("DailyRewards", EncryptedPlayerPrefs.GetInt("DailyRewards") + 1);
                StartCoroutine(DeactivateBanner());
            }
        }

    }
}
