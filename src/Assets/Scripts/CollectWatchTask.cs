/*
 * Runs the rotating task button. When the stored Steps value is 0 the current task is done, and
 * tapping pays its coin reward; otherwise tapping offers a rewarded ad that skips the task. Both
 * paths call ChangeComponents, which picks the next ActualTask, sets its Steps target and rewrites
 * the task texts on taskButton and this object's siblings. All task state lives in
 * EncryptedPlayerPrefs keys (ActualTask, Steps, TotalTask, RodLaunches, ExtraSlot), so it persists
 * between sessions.
 */
using System.Collections.Generic;
using UnityEngine;
using VoxelBusters.NativePlugins;
using VoxelBusters.NativePlugins.UI;

public class CollectWatchTask : MonoBehaviour
{
    Vector3 originalSize;
    public GameObject taskButton;
    public CancelTask cancelTask;
    List<int> assignTask;
    public int[] taskValue;
    private static AlertDialogCompletion alertDialogCompletion;
    public Material pixelPerfect;
    public Material blackWhite;
    

    /// <summary>
    /// A finished task stays claimable offline. An unfinished one is clickable and coloured only
    /// when an ad can be shown, since tapping it then means watching one.
    /// </summary>
    private void OnEnable()
    {
        if(EncryptedPlayerPrefs.GetInt("Steps") == 0)
        {
            GetComponent<BoxCollider2D>().enabled = true;
            GetComponent<SpriteRenderer>().sharedMaterial = pixelPerfect;
        }
        else
        {
            if(Application.internetReachability != NetworkReachability.NotReachable)
            {
                if(UnityEngine.Advertisements.Advertisement.IsReady("rewardedVideo"))
                {
                    GetComponent<BoxCollider2D>().enabled = true;
                    GetComponent<SpriteRenderer>().sharedMaterial = pixelPerfect;
                }
                else
                {
                    GetComponent<BoxCollider2D>().enabled = false;
                    GetComponent<SpriteRenderer>().sharedMaterial = blackWhite;
                }
            }
            else
            {
                GetComponent<BoxCollider2D>().enabled = false;
                GetComponent<SpriteRenderer>().sharedMaterial = blackWhite;
            }            
        }
        // Gives the counter that ChangeComponents increments a stored starting value of 0.
        if(!EncryptedPlayerPrefs.HasKey("TotalTask"))
        {
            EncryptedPlayerPrefs.SetInt("TotalTask", 0);
        }
    }
    // Start is called before the first frame update
    void Start()
    {
        originalSize = transform.localScale;

    }

    public void ShowRewardedAd()
    {
        // When online with no ad ready, nothing happens; only a lost connection raises the native
        // alert dialog.
        if(Application.internetReachability != NetworkReachability.NotReachable)
        {
            if(UnityEngine.Advertisements.Advertisement.IsReady("rewardedVideo"))
            {

                const string RewardedPlacementId = "rewardedVideo";

                var options = new UnityEngine.Advertisements.ShowOptions { resultCallback = HandleShowResult };
                UnityEngine.Advertisements.Advertisement.Show(RewardedPlacementId, options);

            }
        }
        else
        {
            NPBinding.UI.ShowAlertDialogWithSingleButton("Error", "Unable to connect to the Internet", "OK", (string _buttonPressed) => {
                Debug.Log("Alert dialog closed");
                Debug.Log("ButtonPressed=" + _buttonPressed);
            });
        }
    }
    void HandleShowResult(UnityEngine.Advertisements.ShowResult result)
    {
        switch (result)
        {
            // Only a fully watched ad replaces the task; skipping or failing leaves the task and
            // its Steps unchanged.
            case UnityEngine.Advertisements.ShowResult.Finished:
            {
                ChangeComponents();
                break;
            }
            case UnityEngine.Advertisements.ShowResult.Skipped:
            break;

            case UnityEngine.Advertisements.ShowResult.Failed:
            break;
        }
    }

    void ChangeComponents()
    {
        // Every ninth call gives an extra-slot task. TotalTask climbs from 0 to 8 through regular
        // picks; when it would reach 9 it resets to 0, and ExtraSlot sets ActualTask to 8, 9 or
        // 10.
        assignTask = new List<int>();
        EncryptedPlayerPrefs.SetInt("TotalTask", EncryptedPlayerPrefs.GetInt("TotalTask") + 1);
        if(EncryptedPlayerPrefs.GetInt("TotalTask") < 9)
        {
            // No candidate list holds the current task's own group, so the new task always differs
            // in kind. With RodLaunches at 3 or less, tasks 5 to 7 are left out. ActualTask must
            // already be between 1 and 10 here, or the list stays empty and indexing it throws.
            if(EncryptedPlayerPrefs.GetInt("ActualTask") == 1 || EncryptedPlayerPrefs.GetInt("ActualTask") == 2)
            {
                
                if(EncryptedPlayerPrefs.GetInt("RodLaunches") <= 3)
                {
                    assignTask = new List<int>
                    {
                        3, 4,
                    };
                }                
                else
                {
                    assignTask = new List<int>
                    {
                        3, 4, 5, 6, 7,
                    };
                } 
            }
            else if(EncryptedPlayerPrefs.GetInt("ActualTask") == 3 || EncryptedPlayerPrefs.GetInt("ActualTask") == 4)
            {
                if(EncryptedPlayerPrefs.GetInt("RodLaunches") <= 3)
                {
                    assignTask = new List<int>
                    {
                        1, 2
                    };
                }
                else
                {
                    assignTask = new List<int>
                    {
                        1, 2, 5, 6, 7,
                    };
                }
            }
            else if(EncryptedPlayerPrefs.GetInt("ActualTask") == 5 || EncryptedPlayerPrefs.GetInt("ActualTask") == 6 || EncryptedPlayerPrefs.GetInt("ActualTask") == 7)
            {
                assignTask = new List<int>
                {
                    1, 2, 3, 4
                    
                };
            }
            else if(EncryptedPlayerPrefs.GetInt("ActualTask") == 8 || EncryptedPlayerPrefs.GetInt("ActualTask") == 9 || EncryptedPlayerPrefs.GetInt("ActualTask") == 10)
            {
                if(EncryptedPlayerPrefs.GetInt("RodLaunches") <= 3)
                {
                    assignTask = new List<int>
                    {
                        1, 2, 3, 4,
                    };
                }
                else
                {
                    assignTask = new List<int>
                    {
                        1, 2, 3, 4, 5, 6, 7,
                    };
                }
            }
            // Integer Random.Range excludes its upper bound, so each entry is equally likely. For
            // example, from task 3 with RodLaunches 5 the list is 1,2,5,6,7, and each has a
            // one-in-five chance.
            EncryptedPlayerPrefs.SetInt("ActualTask", assignTask[UnityEngine.Random.Range(0, assignTask.Count)]);
        }
        else
        {
            EncryptedPlayerPrefs.SetInt("TotalTask", 0);
            // An ExtraSlot value other than 0, 1 or 2 leaves ActualTask unchanged.
            if(EncryptedPlayerPrefs.GetInt("ExtraSlot") == 0)
            {
                EncryptedPlayerPrefs.SetInt("ActualTask", 8);
            }
            else if(EncryptedPlayerPrefs.GetInt("ExtraSlot") == 1)
            {
                EncryptedPlayerPrefs.SetInt("ActualTask", 9);
            }
            else if(EncryptedPlayerPrefs.GetInt("ExtraSlot") == 2)
            {
                EncryptedPlayerPrefs.SetInt("ActualTask", 10);
            }
            
            
        }
        // Steps becomes the new task's target, and the texts below show that same number. For
        // example, task 6 sets Steps to 500 and builds a Mission3 text of prefix, 500, suffix.
        if(EncryptedPlayerPrefs.GetInt("ActualTask") == 1)
        {
            EncryptedPlayerPrefs.SetInt("Steps", 75);
        }               
        else if(EncryptedPlayerPrefs.GetInt("ActualTask") == 2)
        {
            EncryptedPlayerPrefs.SetInt("Steps", 150);
        }
        else if(EncryptedPlayerPrefs.GetInt("ActualTask") == 3)
        {
            EncryptedPlayerPrefs.SetInt("Steps", 2);
        }
        else if(EncryptedPlayerPrefs.GetInt("ActualTask") == 4)
        {
            EncryptedPlayerPrefs.SetInt("Steps", 3);
        }
        else if(EncryptedPlayerPrefs.GetInt("ActualTask") == 5)
        {
            EncryptedPlayerPrefs.SetInt("Steps", 300);
        }
        else if(EncryptedPlayerPrefs.GetInt("ActualTask") == 6)
        {
            EncryptedPlayerPrefs.SetInt("Steps", 500);
        }
        else if(EncryptedPlayerPrefs.GetInt("ActualTask") == 7)
        {
            EncryptedPlayerPrefs.SetInt("Steps", 900);
        }
        else if(EncryptedPlayerPrefs.GetInt("ActualTask") == 8)
        {
            EncryptedPlayerPrefs.SetInt("Steps", 1);
        }
                       
        else if(EncryptedPlayerPrefs.GetInt("ActualTask") == 9)
        {
            EncryptedPlayerPrefs.SetInt("Steps", 2);
        }                
        else if(EncryptedPlayerPrefs.GetInt("ActualTask") == 10)
        {
            EncryptedPlayerPrefs.SetInt("Steps", 3);
        }

        // Clears the task-complete animation state and hides taskButton's first child sprite,
        // since the new task starts unfinished.
        taskButton.GetComponent<Animator>().SetBool("Task", false);
        taskButton.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
        // Siblings are found by index under the shared parent (2, 3, 4 and 5), so their hierarchy
        // order must stay fixed.
        transform.parent.GetChild(2).GetComponent<EasyFontTextMesh>().Text = LocalizationText.GetText("WatchAd");

        transform.parent.GetChild(3).GetComponent<EasyFontTextMesh>().Text = LocalizationText.GetText("CurrentTask");
        transform.parent.GetChild(5).GetComponent<EasyFontTextMesh>().Text = LocalizationText.GetText("TaskText");
        
        // Four text templates cover tasks 1 to 2, 3 to 4, 5 to 7 and 8 to 10. Only the first group
        // uses a different suffix on the panel than on the button.
        if(EncryptedPlayerPrefs.GetInt("ActualTask") <= 2)
        {
            taskButton.transform.GetChild(1).GetComponent<EasyFontTextMesh>().Text = LocalizationText.GetText("Mission1-1") + EncryptedPlayerPrefs.GetInt("Steps") + LocalizationText.GetText("Mission1-2");
            transform.parent.GetChild(4).GetComponent<EasyFontTextMesh>().Text = LocalizationText.GetText("Mission1-1") + EncryptedPlayerPrefs.GetInt("Steps") + LocalizationText.GetText("Mission1-3");
        }
        else if(EncryptedPlayerPrefs.GetInt("ActualTask") == 3 || EncryptedPlayerPrefs.GetInt("ActualTask") == 4)
        {
            taskButton.transform.GetChild(1).GetComponent<EasyFontTextMesh>().Text = LocalizationText.GetText("Mission2-1") + EncryptedPlayerPrefs.GetInt("Steps") + LocalizationText.GetText("Mission2-2");
            transform.parent.GetChild(4).GetComponent<EasyFontTextMesh>().Text = LocalizationText.GetText("Mission2-1") + EncryptedPlayerPrefs.GetInt("Steps") + LocalizationText.GetText("Mission2-2");
        }
        else if(EncryptedPlayerPrefs.GetInt("ActualTask") >= 5 && EncryptedPlayerPrefs.GetInt("ActualTask") <=7)
        {
            taskButton.transform.GetChild(1).GetComponent<EasyFontTextMesh>().Text = LocalizationText.GetText("Mission3-1") + EncryptedPlayerPrefs.GetInt("Steps") + LocalizationText.GetText("Mission3-2");
            transform.parent.GetChild(4).GetComponent<EasyFontTextMesh>().Text = LocalizationText.GetText("Mission3-1") + EncryptedPlayerPrefs.GetInt("Steps") + LocalizationText.GetText("Mission3-2");
        }
        else
        {
            taskButton.transform.GetChild(1).GetComponent<EasyFontTextMesh>().Text = LocalizationText.GetText("Mission4-1") + EncryptedPlayerPrefs.GetInt("Steps") + LocalizationText.GetText("Mission4-2");
            transform.parent.GetChild(4).GetComponent<EasyFontTextMesh>().Text = LocalizationText.GetText("Mission4-1") + EncryptedPlayerPrefs.GetInt("Steps") + LocalizationText.GetText("Mission4-2");
        }
        
    }

    private void OnMouseDown()
    {
        transform.localScale *= 0.8f;
        // Parent child 2 is pressed along with this button. OnMouseUp resets it to this button's
        // original scale, so both must start at the same scale.
        transform.parent.GetChild(2).localScale *= 0.8f;
    }

    private void OnMouseUp()
    {
        transform.localScale = originalSize;
        transform.parent.GetChild(2).localScale = originalSize;
        // Steps at 0 means the task is finished. The reward is read before ChangeComponents
        // overwrites ActualTask, and taskValue is indexed from 0 (task 1 reads taskValue[0]), so
        // it needs an entry for every task up to 10.
        if(EncryptedPlayerPrefs.GetInt("Steps") == 0)
        {
            CoinParticle.particlePosition = transform.position;
            CoinParticle.CallNonStaticEmission(10, 1);

            GetComponent<AudioFromAnim>().PlayAudioSFX(1, 1f);
            EncryptedPlayerPrefs.SetInt("coin_currency_ID", EncryptedPlayerPrefs.GetInt("coin_currency_ID") + taskValue[EncryptedPlayerPrefs.GetInt("ActualTask") -1]);
            ChangeComponents();
            // The banner close runs as a coroutine of cancelTask, not of this button.
            cancelTask.StartCoroutine(cancelTask.DeactivateBanner());
        }
        else
        {
            GetComponent<AudioFromAnim>().PlayAudioSFX(0, 1f);
            ShowRewardedAd();
        }
    }
}
