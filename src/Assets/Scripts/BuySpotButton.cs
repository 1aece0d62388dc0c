/*
 * Sells extra cat slots for jewels. With ExtraSlot at 0 the second slot costs 50, with ExtraSlot
 * at 1 the third slot costs 100, and at any other value a tap does nothing. When jewels are short,
 * the store opens instead. A purchase reports achievement progress and spends the jewels. It
 * writes the new slot's cat, rod, line and bait entries and bumps the GearUnlock and CatCollection
 * counters. It then refreshes both achievement buttons, reveals the new cat puppet and closes the
 * banner through cancelSpot.
 */
using UnityEngine;

public class BuySpotButton : MonoBehaviour {

    Vector3 originalSize;

    public AchievementButton catUnlocked;
    public AchievementButton gearUnlocked;


    public CatsButton catButton2;
    public CatsButton catButton3;

    public CatConstructor catPuppet2;
    public CatConstructor catPuppet3;

    public StoreButton storeButton;
    public CancelSpot cancelSpot;
    


    void Start () {
        originalSize = transform.localScale;

    }

    void OnMouseDown()
    {
        // The button shrinks to 90% while pressed, and OnMouseUp restores the scale saved in Start
        // before acting.
        transform.localScale *= 0.9f;
    }

    void OnMouseUp()
    {
        transform.localScale = originalSize;


        // Each tap handles at most one purchase, because only the branch matching the current
        // ExtraSlot runs.
        if (EncryptedPlayerPrefs.GetInt("ExtraSlot") == 0)
        {
            if (EncryptedPlayerPrefs.GetInt("jewel_currency_ID") >= 50)
            {
                // The result callbacks only log, so the purchase goes ahead whether or not the
                // report succeeds.
                NPBinding.GameServices.ReportProgressWithGlobalID("Finally a partner!", 100f, (bool _success, string _error) => {

                    if (_success)
                    {
                        Debug.Log("Achievement finished successfully.");
                    }
                    else
                    {
                        Debug.Log("Fail to report progress");
                    }

                });

                GetComponent<AudioFromAnim>().PlayAudioSFX2(0, 1f);
                //jewels first cat
                EncryptedPlayerPrefs.SetInt("ExtraSlot", 1);

                EncryptedPlayerPrefs.SetInt("CatCharacter2", 1);

                // Jewels were checked against the price above, so this subtraction cannot take the
                // balance below zero.
                EncryptedPlayerPrefs.SetInt("jewel_currency_ID", EncryptedPlayerPrefs.GetInt("jewel_currency_ID") - 50);

                // The new slot gets a cat the first slot does not hold: cat 1 if slot 1 has cat 2,
                // otherwise cat 2.
                if (EncryptedPlayerPrefs.GetInt("CatSelected1") == 2)
                {
                    EncryptedPlayerPrefs.SetInt("CatSelected2", 1);

                }
                else
                {
                    EncryptedPlayerPrefs.SetInt("CatSelected2", 2);

                }
                EncryptedPlayerPrefs.SetInt("Slot2Rod1", 1);
                EncryptedPlayerPrefs.SetInt("Slot2Line1", 1);
                EncryptedPlayerPrefs.SetInt("SelectedBait2", -1);

                //Achievements
                EncryptedPlayerPrefs.SetInt("GearUnlock", EncryptedPlayerPrefs.GetInt("GearUnlock") + 2);
                // CatCollection is incremented before the progress below is computed, so the
                // report includes the newly bought cat.
                EncryptedPlayerPrefs.SetInt("CatCollection", EncryptedPlayerPrefs.GetInt("CatCollection") + 1);

                //report progress
                double finalGang = ((double)EncryptedPlayerPrefs.GetInt("CatCollection") / (double)NPBinding.GameServices.GetNoOfStepsForCompletingAchievement("Now the whole gang is complete!")) * 100;

                NPBinding.GameServices.ReportProgressWithGlobalID("Now the whole gang is complete!", finalGang, (bool _success, string _error) => {
                    if (_success)
                    {
                        Debug.Log("Achievement finished successfully.");
                    }
                    else
                    {
                        Debug.Log("Fail to report progress");
                    }

                });

                catUnlocked.AchievementProgressLogic();
                gearUnlocked.AchievementProgressLogic();

                catButton2.GetComponent<BoxCollider2D>().offset = Vector2.zero;
                catButton2.GetComponent<BoxCollider2D>().size = new Vector2(2.6f, 3.4f);

                // The puppet's parent is activated before BuildCat runs and before the first
                // child's Animator gets Fade, so both act on active objects.
                catPuppet2.transform.parent.gameObject.SetActive(true);
                catPuppet2.BuildCat();
                catPuppet2.transform.parent.GetChild(0).gameObject.SetActive(true);
                catPuppet2.transform.parent.GetChild(0).GetComponent<Animator>().SetBool("Fade", true);
                catPuppet2.transform.parent.GetChild(1).gameObject.SetActive(true);
                // Setting phase to 1 and swapping the parent's children 1, 2 and 4 moves this
                // slot's button to its post-purchase layout.
                catButton2.phase = 1;
                catButton2.transform.parent.GetChild(1).gameObject.SetActive(false);
                catButton2.transform.parent.GetChild(2).gameObject.SetActive(false);
                catButton2.transform.parent.GetChild(4).gameObject.SetActive(true);


                // Because the closing coroutine is started on cancelSpot, it runs on that
                // component rather than on this button.
                cancelSpot.StartCoroutine(cancelSpot.DeactivateBanner());

            }
            else
            {
                // When jewels are short, nothing is spent or saved and the store is opened.
                storeButton.StartCoroutine(storeButton.ActivateStore());

            }
        }
        else if (EncryptedPlayerPrefs.GetInt("ExtraSlot") == 1)
        {
            if (EncryptedPlayerPrefs.GetInt("jewel_currency_ID") >= 100)
            {
                NPBinding.GameServices.ReportProgressWithGlobalID("The more the merrier!", 100f, (bool _success, string _error) => {

                    if (_success)
                    {
                        Debug.Log("Achievement finished successfully.");
                    }
                    else
                    {
                        Debug.Log("Fail to report progress");
                    }

                });

                GetComponent<AudioFromAnim>().PlayAudioSFX2(0, 1f);
                //jewels second cat
                EncryptedPlayerPrefs.SetInt("ExtraSlot", 2);

                EncryptedPlayerPrefs.SetInt("CatCharacter3", 1);

                EncryptedPlayerPrefs.SetInt("jewel_currency_ID", EncryptedPlayerPrefs.GetInt("jewel_currency_ID") - 100);

                // CatSelected3 takes whichever of cats 1, 2 and 3 the first two slots leave free.
                // The pair {3,2} gives 1, {1,3} gives 2, and any other pair, such as {1,2}, gives
                // 3.
                if ((EncryptedPlayerPrefs.GetInt("CatSelected1") == 3 && EncryptedPlayerPrefs.GetInt("CatSelected2") == 2) || (EncryptedPlayerPrefs.GetInt("CatSelected1") == 2 && EncryptedPlayerPrefs.GetInt("CatSelected2") == 3))
                {
                    EncryptedPlayerPrefs.SetInt("CatSelected3", 1);

                }
                else if ((EncryptedPlayerPrefs.GetInt("CatSelected1") == 1 && EncryptedPlayerPrefs.GetInt("CatSelected2") == 3) || (EncryptedPlayerPrefs.GetInt("CatSelected1") == 3 && EncryptedPlayerPrefs.GetInt("CatSelected2") == 1))
                {
                    EncryptedPlayerPrefs.SetInt("CatSelected3", 2);

                }
                else
                {
                    EncryptedPlayerPrefs.SetInt("CatSelected3", 3);

                }

                // Like slot 2, the new slot starts with its first rod and line entries set and its
                // selected bait at -1.
                EncryptedPlayerPrefs.SetInt("Slot3Rod1", 1);
                EncryptedPlayerPrefs.SetInt("Slot3Line1", 1);
                EncryptedPlayerPrefs.SetInt("SelectedBait3", -1);


                //Achievements
                EncryptedPlayerPrefs.SetInt("GearUnlock", EncryptedPlayerPrefs.GetInt("GearUnlock") + 2);
                EncryptedPlayerPrefs.SetInt("CatCollection", EncryptedPlayerPrefs.GetInt("CatCollection") + 1);

                //report progress
                double finalGang = ((double)EncryptedPlayerPrefs.GetInt("CatCollection") / (double)NPBinding.GameServices.GetNoOfStepsForCompletingAchievement("Now the whole gang is complete!")) * 100;

                NPBinding.GameServices.ReportProgressWithGlobalID("Now the whole gang is complete!", finalGang, (bool _success, string _error) => {
                    if (_success)
                    {
                        Debug.Log("Achievement finished successfully.");
                    }
                    else
                    {
                        Debug.Log("Fail to report progress");
                    }

                });


                catUnlocked.AchievementProgressLogic();
                gearUnlocked.AchievementProgressLogic();

                catButton3.GetComponent<BoxCollider2D>().offset = Vector2.zero;
                catButton3.GetComponent<BoxCollider2D>().size = new Vector2(2.6f, 3.4f);

                catPuppet3.transform.parent.gameObject.SetActive(true);
                catPuppet3.BuildCat();
                catPuppet3.transform.parent.GetChild(0).gameObject.SetActive(true);
                catPuppet3.transform.parent.GetChild(0).GetComponent<Animator>().SetBool("Fade", true);
                catPuppet3.transform.parent.GetChild(1).gameObject.SetActive(true);
                catButton3.phase = 1;
                catButton3.transform.parent.GetChild(1).gameObject.SetActive(false);
                catButton3.transform.parent.GetChild(2).gameObject.SetActive(false);
                catButton3.transform.parent.GetChild(4).gameObject.SetActive(true);

                cancelSpot.StartCoroutine(cancelSpot.DeactivateBanner());

            }
            else
            {
                storeButton.StartCoroutine(storeButton.ActivateStore());

            }
        }
    }
}
