/*
 * Drives the daily-rewards button across a five-day streak. ButtonChecker, called from Awake, adds
 * the number of claimed days to the stored cycle start and compares the result with today. That
 * decides whether the button shows, stays hidden, or the streak restarts tomorrow. Tapping opens
 * the banner: menu colliders go off, claimed days are marked, VIP content unlocks at VIPMember
 * 2000 or more, and after the grow the chests become tappable and start idling.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

public class DailyRewardsButton : MonoBehaviour
{
    Vector3 originalSize;
    private Color blueOutlineText = new Color(0f, 0.6627451f, 0.7882353f, 1f);
    public GameObject daysParent;
    public GameObject dailyRewardsBanner;
    public SpriteRenderer storePlusImage;
    public Animator fadeDailyRewards;
    DateTime startDay, actualDate;

    TimeSpan timeleft;
    string timeString;
    public Material pixelPerfect;
    public EasyFontTextMesh vipText, claimLockedText;
    public SpriteRenderer[] treasureVipImages;
    public Animator[] idleChests;

    void Awake()
    {
         ButtonChecker();
        originalSize = transform.localScale;
        dailyRewardsBanner.transform.parent.gameObject.SetActive(false);
    }
    void Start()
    {
    }

    public void ButtonChecker()
    {
        EncryptedPlayerPrefs.Init();
        
            if(!EncryptedPlayerPrefs.HasKey("DailyRewards"))
            {
                EncryptedPlayerPrefs.SetInt("DailyRewards", 0);
                EncryptedPlayerPrefs.SetInt("DailyCharge", 0);
                startDay = DateTime.Now.Date;
                // The invariant culture is used for both writing and parsing, so the saved date
                // reads back the same under any device locale.
                EncryptedPlayerPrefs.SetString("FirstDayCicle", startDay.ToString(CultureInfo.InvariantCulture));
            }            
            actualDate = DateTime.Now.Date;
            startDay = System.DateTime.Parse(EncryptedPlayerPrefs.GetString("FirstDayCicle"), CultureInfo.InvariantCulture);
            
            
            // Claim number DailyRewards is due on cycle start plus DailyRewards days. With start
            // day D and 2 claims, the button shows on D+2, hides before then, and resets the
            // streak from D+3. After the fifth claim, reaching the due day ends the cycle and
            // resets too.
            if(startDay.AddDays(EncryptedPlayerPrefs.GetInt("DailyRewards"))  == actualDate && EncryptedPlayerPrefs.GetInt("DailyRewards") != 5)
            {
                EncryptedPlayerPrefs.SetInt("DailyCharge", 0);
                this.gameObject.SetActive(true);
                GetComponent<SpriteRenderer>().enabled = true;
            }
            else if(startDay.AddDays(EncryptedPlayerPrefs.GetInt("DailyRewards")) > actualDate)
            {
                GetComponent<SpriteRenderer>().enabled = false;
                this.gameObject.SetActive(false);
            }
            else if(startDay.AddDays(EncryptedPlayerPrefs.GetInt("DailyRewards")) < actualDate || (EncryptedPlayerPrefs.GetInt("DailyRewards") == 5 && startDay.AddDays(EncryptedPlayerPrefs.GetInt("DailyRewards")) == actualDate) )
            {
                EncryptedPlayerPrefs.SetInt("DailyCharge", 0);
                EncryptedPlayerPrefs.SetInt("DailyRewards", 0);
                // The new cycle starts tomorrow, so the button hides today but keeps its renderer
                // enabled for its next activation.
                EncryptedPlayerPrefs.SetString("FirstDayCicle", DateTime.Now.Date.AddDays(1).ToString(CultureInfo.InvariantCulture));
                this.gameObject.SetActive(false);
                GetComponent<SpriteRenderer>().enabled = true;
            }
    }

    IEnumerator ActivateBanner()
    {
        // Turns off every collider under the parent, this button's included, so nothing behind the
        // open banner reacts to taps.
        foreach(Collider2D col in transform.parent.GetComponentsInChildren<Collider2D>())
        {
            col.enabled = false;
        }
        if(EncryptedPlayerPrefs.GetInt("DailyRewards") >= 1)
        {
            // Shows the first child of each claimed day, so daysParent needs at least DailyRewards
            // children.
            for(int i = 0; i < EncryptedPlayerPrefs.GetInt("DailyRewards"); i++)
            {
                daysParent.transform.GetChild(i).GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
            }

        }
        
        if(EncryptedPlayerPrefs.GetInt("VIPMember") >= 2000)
        {
            vipText.OutlineColor = blueOutlineText;
            claimLockedText.Text = LocalizationText.GetText("Claim");
            for(int i = 0; i < treasureVipImages.Length; i++)
            {
                treasureVipImages[i].material = pixelPerfect;
            }
        }
        else
        {
            claimLockedText.Text = LocalizationText.GetText("Locked");
        }
        storePlusImage.enabled = false;
        dailyRewardsBanner.transform.parent.gameObject.SetActive(true);
        fadeDailyRewards.SetBool("Fade", true);
        GetComponent<AudioFromAnim>().PlayAudioSFX(0, 1f);
        dailyRewardsBanner.GetComponent<Animator>().SetBool("Grow", true);
        // Chest colliders turn on only after the 0.3 second grow, and the third only for VIP
        // players.
        yield return new WaitForSeconds(0.3f);
        StartCoroutine(IdleChest());
        dailyRewardsBanner.transform.GetChild(0).GetComponent<CircleCollider2D>().enabled = true;
        dailyRewardsBanner.transform.GetChild(1).GetComponent<CircleCollider2D>().enabled = true;
        
        if(EncryptedPlayerPrefs.GetInt("VIPMember") >= 2000)
        {
            dailyRewardsBanner.transform.GetChild(2).GetComponent<CircleCollider2D>().enabled = true;
        }
    }
    /// <summary>
    /// Each 5-second cycle triggers the three chests in turn, then starts a fresh copy of itself.
    /// The loop runs until this object is deactivated, and idleChests needs at least three entries.
    /// </summary>
    IEnumerator IdleChest()
    {
        idleChests[0].SetTrigger("Toing");
        yield return new WaitForSeconds(1.5f);
        idleChests[1].SetTrigger("Toing");
        yield return new WaitForSeconds(1.5f);
        idleChests[2].SetTrigger("Toing");
        yield return new WaitForSeconds(2f);
        StartCoroutine(IdleChest());
    }

    private void OnMouseDown()
    {        
        transform.localScale *= 0.8f;
    }

    private void OnMouseUp()
    {
        transform.localScale = originalSize;   

        StartCoroutine(ActivateBanner());
    }
}
