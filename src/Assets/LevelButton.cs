/*
 * Shows the player's level, a progress bar toward the next level and a status banner, and performs
 * level-ups. Progress lives in the stored "Level" and "FishestoLevel" values, and
 * quantities[level] gives the fish needed to leave that level. Once the tutorial stage is 9,
 * enabling the button refreshes the label and bar and runs CheckLevelUp. CheckLevelUp refreshes
 * eight achievement buttons, then either starts LVLUP or rescales the bar. LVLUP spends the
 * required fish, raises the level, reports five platform achievements and plays the bar and
 * particle animation. Tapping the button opens the status banner.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using VoxelBusters.NativePlugins;

public class LevelButton : MonoBehaviour
{
    private Vector3 originalSize;
    /// <summary>
    /// When set, enabling the button runs WinMinigame, which repeats the level check after one
    /// second and then clears this flag.
    /// </summary>
    public bool winMiniGame;

    [HideInInspector]
    public bool notif;

    /// <summary>
    /// Cached in Awake from whiskas.emission. Its rate is 20 during a level-up and 0 afterwards and
    /// on disable.
    /// </summary>
    private ParticleSystem.EmissionModule whiskasParticle;
    public ParticleSystem whiskas;
    public TutorialButton tutorialButton;
    public GameObject statusBanner;
    public GameObject barLevel;
    public GameObject scrollStatus;
    public AchievementButton daysLoggedIn;
    public AchievementButton fishermanLevel;
    public AchievementButton fishesCollection;
    public AchievementButton fishesCaught;
    public AchievementButton catsUnlocked;
    public AchievementButton gearUnlocked;
    public AchievementButton repairGear;
    public AchievementButton baitsAquired;
    public SpriteRenderer storeplusImage;
    public EasyFontTextMesh youAreLevelText;
    public EasyFontTextMesh getMoreFishesText;
    public EasyFontTextMesh fishCollectionText;
    public EasyFontTextMesh fishNumber;
    public Animator fadeStatus;
    /// <summary>
    /// Indexed by the current level: quantities[n] is the number of fish needed to go from level n
    /// to n + 1.
    /// </summary>
    public int[] quantities;
    public string[] pPString;

    void Awake()
    {
        whiskasParticle = whiskas.emission;
        originalSize = transform.localScale;
    }

    void OnEnable()
    {
        if (EncryptedPlayerPrefs.GetInt("Level") < 10)
        {
            // Levels below 10 are zero-padded to two digits, so 7 shows as "07".
            transform.GetChild(1).GetComponent<EasyFontTextMesh>().Text = "0" + EncryptedPlayerPrefs.GetInt("Level").ToString();
        }
        else
        {
            transform.GetChild(1).GetComponent<EasyFontTextMesh>().Text = EncryptedPlayerPrefs.GetInt("Level").ToString();
        }

        if (EncryptedPlayerPrefs.HasKey("Tutorial"))
        {
            if (EncryptedPlayerPrefs.GetInt("Tutorial") == 9)
            {
                // Child 1 of barLevel is the fill, and its x scale is the progress; with no fish
                // the bar is empty.
                if (EncryptedPlayerPrefs.GetInt("FishestoLevel") == 0)
                {
                    barLevel.transform.GetChild(1).localScale = new Vector3(0f, 1f, 1f);
                }
                else if (EncryptedPlayerPrefs.GetInt("Level") < 99)
                {
                    if (quantities[EncryptedPlayerPrefs.GetInt("Level")] <= 22)
                    {
                        // Up to 22 fish, the fill grows linearly to 5.6 when full. Needing 10 with
                        // 5 caught gives 5.6 / 10 * 5 = 2.8.
                        barLevel.transform.GetChild(1).localScale = new Vector3(5.6f / quantities[EncryptedPlayerPrefs.GetInt("Level")] * EncryptedPlayerPrefs.GetInt("FishestoLevel"), 1f, 1f);
                    }
                    else if (quantities[EncryptedPlayerPrefs.GetInt("Level")] >= 23)
                    {
                        // From 23 fish up, the fill starts at 0.25 and spans 5.1 more. Needing 40
                        // with 20 caught gives 5.1 / 40 * 20 + 0.25 = 2.8, and a full bar is 5.35.
                        barLevel.transform.GetChild(1).localScale = new Vector3(5.1f / quantities[EncryptedPlayerPrefs.GetInt("Level")] * EncryptedPlayerPrefs.GetInt("FishestoLevel") + 0.25f, 1f, 1f);
                    }
                }
                CheckLevelUp();
            }
        }

        if (winMiniGame)
        {
            StartCoroutine(WinMinigame());
        }
    }

    IEnumerator ActivateBanner()
    {
        statusBanner.transform.parent.gameObject.SetActive(true);
        // Colliders under this button's parent are turned off, so menu taps are ignored while the
        // banner is open.
        foreach (var collider in transform.parent.GetComponentsInChildren<Collider2D>())
        {
            collider.enabled = false;
        }
        storeplusImage.enabled = false;
        fadeStatus.SetBool("Fade", true);
        GetComponent<AudioFromAnim>().PlayAudioSFX(0, 1f);
        scrollStatus.transform.localPosition = Vector3.zero;
        statusBanner.GetComponent<Animator>().SetBool("Grow", true);
        // At level 99 and above the max-level texts are shown, and quantities is not read.
        if (EncryptedPlayerPrefs.GetInt("Level") <= 98)
        {
            youAreLevelText.Text = LocalizationText.GetText("YouAreLevel") + EncryptedPlayerPrefs.GetInt("Level");
            // The singular text is chosen when the level needs exactly one fish, not by how many
            // remain. Needing 3 with 2 caught shows the plural text after the number 1.
            if (quantities[EncryptedPlayerPrefs.GetInt("Level")] == 1)
            {
                getMoreFishesText.Text = LocalizationText.GetText("Get") + (quantities[EncryptedPlayerPrefs.GetInt("Level")] - EncryptedPlayerPrefs.GetInt("FishestoLevel")) + LocalizationText.GetText("MoreFish");
            }
            else
            {
                getMoreFishesText.Text = LocalizationText.GetText("Get") + (quantities[EncryptedPlayerPrefs.GetInt("Level")] - EncryptedPlayerPrefs.GetInt("FishestoLevel")) + LocalizationText.GetText("MoreFishes");
            }
        }
        else
        {
            youAreLevelText.Text = LocalizationText.GetText("YouAreMaxLevel");
            getMoreFishesText.Text = LocalizationText.GetText("NowGo");
        }
        fishCollectionText.Text = LocalizationText.GetText("FishCollection") + " " + GameLogic.Instance.fishesPorcentage + "%";
        // The total is the character count of the stored "FishNumbers" string.
        fishNumber.Text = GameLogic.Instance.fishCaptured + "/" + EncryptedPlayerPrefs.GetString("FishNumbers").Length;
        // Scrolling and the banner's child 0 collider stay off until the grow animation has run
        // for 0.3 seconds.
        yield return new WaitForSeconds(0.3f);
        scrollStatus.GetComponent<AchievementScroll>().enabled = true;
        statusBanner.transform.GetChild(0).GetComponent<CircleCollider2D>().enabled = true;
    }

    public void CheckLevelUp()
    {
        // The achievement buttons are refreshed on every check, whether or not a level-up follows.
        daysLoggedIn.AchievementProgressLogic();
        fishermanLevel.AchievementProgressLogic();
        fishesCollection.AchievementProgressLogic();
        fishesCaught.AchievementProgressLogic();
        catsUnlocked.AchievementProgressLogic();
        gearUnlocked.AchievementProgressLogic();
        repairGear.AchievementProgressLogic();
        baitsAquired.AchievementProgressLogic();

        if (EncryptedPlayerPrefs.GetInt("Level") < 99)
        {
            // A level-up starts once the fish counted for this level reach its quantity. Otherwise
            // the bar shows partial progress, using the same formulas as OnEnable.
            if (quantities[EncryptedPlayerPrefs.GetInt("Level")] <= EncryptedPlayerPrefs.GetInt("FishestoLevel"))
            {
                if (EncryptedPlayerPrefs.GetInt("Level") < 99)
                {
                    // One call levels up at most once. If the leftover fish also cover the next
                    // level, only a later CheckLevelUp call spends them.
                    StartCoroutine(LVLUP());
                }
            }
            else if (EncryptedPlayerPrefs.GetInt("FishestoLevel") == 0)
            {
                barLevel.transform.GetChild(1).localScale = new Vector3(0f, 1f, 1f);
            }
            else if (quantities[EncryptedPlayerPrefs.GetInt("Level")] <= 22)
            {
                barLevel.transform.GetChild(1).localScale = new Vector3(5.6f / quantities[EncryptedPlayerPrefs.GetInt("Level")] * EncryptedPlayerPrefs.GetInt("FishestoLevel"), 1f, 1f);
            }
            else if (quantities[EncryptedPlayerPrefs.GetInt("Level")] >= 23)
            {
                barLevel.transform.GetChild(1).localScale = new Vector3(5.1f / quantities[EncryptedPlayerPrefs.GetInt("Level")] * EncryptedPlayerPrefs.GetInt("FishestoLevel") + 0.25f, 1f, 1f);
            }
        }
    }

    IEnumerator LVLUP()
    {
        whiskas.gameObject.SetActive(true);
        GetComponent<AudioFromAnim>().PlayAudioSFX2(1 , 1f);
        whiskasParticle.rateOverTime = 20f;
        // Subtracting instead of zeroing keeps the surplus: 12 fish against a quantity of 10
        // leaves 2 toward the new level. The quantity is read for the old level, before Level is
        // incremented.
        EncryptedPlayerPrefs.SetInt("FishestoLevel", EncryptedPlayerPrefs.GetInt("FishestoLevel") - quantities[EncryptedPlayerPrefs.GetInt("Level")]);
        EncryptedPlayerPrefs.SetInt("Level", EncryptedPlayerPrefs.GetInt("Level") + 1);

        // Each report sends the new level as a percentage of that achievement's step count, so
        // level 5 against 10 steps gives 50. The five reports differ only in the achievement ID.
        double progressPercentage = ((double)EncryptedPlayerPrefs.GetInt("Level") / NPBinding.GameServices.GetNoOfStepsForCompletingAchievement("You have potential!")) * 100;
        NPBinding.GameServices.ReportProgressWithGlobalID("You have potential!", progressPercentage,
        (_success, _error) => {
            if (_success)
                Debug.Log("Achievement finished successfully.");
            else
                Debug.Log("Fail to report progress");
        });

        double progressPercentage2 = ((double)EncryptedPlayerPrefs.GetInt("Level") / NPBinding.GameServices.GetNoOfStepsForCompletingAchievement("You’re getting there!")) * 100;
        NPBinding.GameServices.ReportProgressWithGlobalID("You’re getting there!", progressPercentage2,
        (_success, _error) => {
            if (_success)
                Debug.Log("Achievement finished successfully.");
            else
                Debug.Log("Fail to report progress");
        });

        double progressPercentage3 = ((double)EncryptedPlayerPrefs.GetInt("Level") / NPBinding.GameServices.GetNoOfStepsForCompletingAchievement("You’re half way there!")) * 100;
        NPBinding.GameServices.ReportProgressWithGlobalID("You’re half way there!", progressPercentage3,
        (_success, _error) => {
            if (_success)
                Debug.Log("Achievement finished successfully.");
            else
                Debug.Log("Fail to report progress");
        });

        double progressPercentage4 = ((double)EncryptedPlayerPrefs.GetInt("Level") / NPBinding.GameServices.GetNoOfStepsForCompletingAchievement("You’ll be the greatest fisherman!")) * 100;
        NPBinding.GameServices.ReportProgressWithGlobalID("You’ll be the greatest fisherman!", progressPercentage4,
        (_success, _error) => {
            if (_success)
                Debug.Log("Achievement finished successfully.");
            else
                Debug.Log("Fail to report progress");
        });

        double progressPercentage5 = ((double)EncryptedPlayerPrefs.GetInt("Level") / NPBinding.GameServices.GetNoOfStepsForCompletingAchievement("Master of masters!")) * 100;
        NPBinding.GameServices.ReportProgressWithGlobalID("Master of masters!", progressPercentage5,
        (_success, _error) => {
            if (_success)
                Debug.Log("Achievement finished successfully.");
            else
                Debug.Log("Fail to report progress");
        });

        barLevel.transform.GetChild(1).GetComponent<Animator>().enabled = true;
        barLevel.transform.GetChild(1).GetComponent<Animator>().SetTrigger("Fill");
        // Reaching a level while the tutorial stage is 7 advances the tutorial to 8.
        if (EncryptedPlayerPrefs.GetInt("Tutorial") == 7)
        {
            EncryptedPlayerPrefs.SetInt("Tutorial", 8);
        }
        // Waits for the bar's Fill animation before firing the level-up triggers and updating the
        // label. The fill's Animator is then disabled, and 0.168 seconds later the fill is reset
        // to empty.
        yield return new WaitForSeconds(0.672f);

        GetComponent<Animator>().SetTrigger("LVLUP");
        barLevel.transform.GetChild(1).GetComponent<Animator>().enabled = false;
        GetComponent<Animator>().SetTrigger("Boing");
        barLevel.GetComponent<Animator>().SetTrigger("Boing");
        if (EncryptedPlayerPrefs.GetInt("Level") < 10)
        {
            transform.GetChild(1).GetComponent<EasyFontTextMesh>().Text = "0" + EncryptedPlayerPrefs.GetInt("Level").ToString();
        }
        else
        {
            transform.GetChild(1).GetComponent<EasyFontTextMesh>().Text = EncryptedPlayerPrefs.GetInt("Level").ToString();
        }
        yield return new WaitForSeconds(0.168f);
        barLevel.transform.GetChild(1).localScale = new Vector3(0f, 1f, 1f);
        yield return new WaitForSeconds(1.16f);
        // Emission stops about 1.16 seconds after the reset. The loop then waits frame by frame
        // until the last particle dies before hiding the effect.
        whiskasParticle.rateOverTime = 0f;

        while (whiskas.particleCount > 0)
        {
            yield return null;
        }
        if (whiskas.gameObject.activeSelf)
        {
            whiskas.gameObject.SetActive(false);
        }
    }

    IEnumerator WinMinigame()
    {
        // A realtime wait, so it still elapses when Time.timeScale is 0.
        yield return new WaitForSecondsRealtime(1f);
        CheckLevelUp();
        fishermanLevel.AchievementProgressLogic();
        fishesCaught.AchievementProgressLogic();
        winMiniGame = false;
    }

    public void CheckNotification()
    {
        // The mark on child 3 mirrors notif each time this is called.
        if (notif)
        {
            transform.GetChild(3).GetComponent<SpriteRenderer>().enabled = true;
        }
        else
        {
            transform.GetChild(3).GetComponent<SpriteRenderer>().enabled = false;
        }
    }

    private void OnMouseDown()
    {
        GetComponent<Animator>().enabled = false;
        transform.localScale *= 0.9f;
    }

    private void OnMouseUp()
    {
        transform.localScale = originalSize;
        GetComponent<Animator>().enabled = true;
        StartCoroutine(ActivateBanner());
    }

    private void OnDisable()
    {
        // Stops emission whenever the button is disabled, including when deactivating the object
        // ends LVLUP before LVLUP zeroes the rate itself.
        whiskasParticle.rateOverTime = 0f;
    }
}
