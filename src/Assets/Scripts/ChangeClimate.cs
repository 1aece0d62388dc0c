/*
 * Lets the player reroll the weather by watching a rewarded video ad. On enable the button is
 * coloured only when the device is online and the ad placement is ready, and grey otherwise. A
 * finished ad picks a climate code from a different pair than the stored one and uses the local
 * clock to choose the day or night member. It saves the code, hands the banner close to
 * CancelWeather and hides this button and one sibling. Skipped or failed ads only log.
 */
using System.Collections.Generic;
using UnityEngine;

public class ChangeClimate : MonoBehaviour
{
    Vector3 originalSize;
    int random;
    int randomClimate;
    List<int> dayClimates;
    List<int> nightClimates;

    public Material pixelPerfect;
    public Material blackWhite;
    public ClimateLogic climateLogic;
    public CancelWeather cancelWeather;

    /// <summary>
    /// The material reflects ad readiness only at enable time, so OnMouseUp checks again before it
    /// shows anything.
    /// </summary>
    private void OnEnable()
    {
        if(Application.internetReachability != NetworkReachability.NotReachable)
        {
            if(UnityEngine.Advertisements.Advertisement.IsReady("rewardedVideo"))
            {
                GetComponent<SpriteRenderer>().material = pixelPerfect;
            }
            else
            {
                GetComponent<SpriteRenderer>().material = blackWhite;
            }
        }
        else
        {
            GetComponent<SpriteRenderer>().material = blackWhite;
        }
    }

    void Start()
    {
        originalSize = transform.localScale;
    }

    public void ShowRewardedAd()
    {
        const string RewardedPlacementId = "rewardedVideo";

        var options = new UnityEngine.Advertisements.ShowOptions { resultCallback = HandleShowResult };
        UnityEngine.Advertisements.Advertisement.Show(RewardedPlacementId, options);
    }

    void HandleShowResult(UnityEngine.Advertisements.ShowResult result)
    {
        switch (result)
        {
            case UnityEngine.Advertisements.ShowResult.Finished:
            {
                Debug.Log("Se cambio el clima");
                random = Random.Range(0, 101);
                // HHmm turns local time into a number, e.g. 14:30 becomes 1430 and 05:59 becomes
                // 559. Values from 600 to 1759 count as day and pick the odd code of a pair; any
                // other value picks the even night code.
                int time = int.Parse(System.DateTime.Now.ToString("HHmm"));
                // Codes pair up as 1/2, 3/4 and 5/6, and each branch moves to another pair. For a
                // stored value outside 1 to 6 no branch runs, and randomClimate keeps whatever it
                // last held.
                if(EncryptedPlayerPrefs.GetInt("ActualClimate") == 1 || EncryptedPlayerPrefs.GetInt("ActualClimate") == 2)
                {
                    // Integer Random.Range excludes its upper bound, so this draws 0 to 45. The 31
                    // outcomes from 0 to 30 give pair 3/4, and the other 15 give pair 5/6.
                    random = Random.Range(0, 46);
                    if(random <= 30)
                    {
                        if(time >=600 && time <= 1759)
                        {
                            randomClimate = 3;
                        }
                        else
                        {
                            randomClimate = 4;
                        }
                    }
                    else
                    {
                        if(time >=600 && time <= 1759)
                        {
                            randomClimate = 5;
                        }
                        else
                        {
                            randomClimate = 6;
                        }
                    }
                }
                else if(EncryptedPlayerPrefs.GetInt("ActualClimate") == 3 || EncryptedPlayerPrefs.GetInt("ActualClimate") == 4)
                {
                    // Draws 0 to 70: 56 of the 71 outcomes give pair 1/2 and 15 give pair 5/6.
                    random = Random.Range(0, 71);
                    if(random <= 55)
                    {
                        if(time >=600 && time <= 1759)
                        {
                            randomClimate = 1;
                        }
                        else
                        {
                            randomClimate = 2;
                        }
                    }
                    else
                    {
                        if(time >=600 && time <= 1759)
                        {
                            randomClimate = 5;
                        }
                        else
                        {
                            randomClimate = 6;
                        }
                    }                    
                }
                else if(EncryptedPlayerPrefs.GetInt("ActualClimate") == 5 || EncryptedPlayerPrefs.GetInt("ActualClimate") == 6)
                {
                    // Draws 0 to 84: 56 of the 85 outcomes give pair 1/2 and 29 give pair 3/4.
                    random = Random.Range(0, 85);
                    if(random <= 55)
                    {
                        if(time >=600 && time <= 1759)
                        {
                            randomClimate = 1;
                        }
                        else
                        {
                            randomClimate = 2;
                        }
                    }
                    else
                    {
                        if(time >=600 && time <= 1759)
                        {
                            randomClimate = 3;
                        }
                        else
                        {
                            randomClimate = 4;
                        }
                    }
                }
                EncryptedPlayerPrefs.SetInt("ActualClimate", randomClimate);
                cancelWeather.changeClimate = true;
                // The coroutine runs on cancelWeather because this GameObject is deactivated two
                // lines later, and that would stop any coroutine it owns.
                cancelWeather.StartCoroutine(cancelWeather.DeactivateBanner());
                // Sibling index 8 under the parent is hidden together with this button, so that
                // object must keep its place in the hierarchy.
                this.transform.parent.GetChild(8).gameObject.SetActive(false);
                this.gameObject.SetActive(false);
                break;
            }
            case UnityEngine.Advertisements.ShowResult.Skipped:
            {
                Debug.Log("Se brinco el ad y no cambia el clima");
                break;
            }
            case UnityEngine.Advertisements.ShowResult.Failed:
            {
                Debug.Log("Fallo el ad y no cambia el clima");
                break;
            }
        }
    }

    private void OnMouseDown()
    {
        transform.localScale *= 0.8f;
    }

    private void OnMouseUp()
    {
        transform.localScale = originalSize;
        if(Application.internetReachability != NetworkReachability.NotReachable)
        {
            if(UnityEngine.Advertisements.Advertisement.IsReady("rewardedVideo"))
            {
                ShowRewardedAd();
            }
        }
    }
}
