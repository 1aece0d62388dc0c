/*
 * Keeps the saved "FishNumbers" capture string sized to gameLogic.fishes, reschedules two daily
 * local notifications, and fills a pool of child fish objects from randomly chosen captured fish.
 * Awake does all of this in one pass. It reads one digit per fish from the string, where '0' means
 * not captured. Each child slot gets its size, sprites, sort order and animation speed from the
 * fish drawn for it. FadeMainMenu runs alongside and, after a timed fade, switches on the menu and
 * hides this object's grandparent.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using VoxelBusters.NativePlugins;

public class FishBuild : MonoBehaviour
{
    public Animator fade;
    public GameLogic gameLogic;
    public GameObject backGround, mainMenu;
    CrossPlatformNotification midDayNotif, nightNotif;

    void Awake()
    {
        int fishCount = 0;

        EncryptedPlayerPrefs.Init();

        // On first run the string is one '0' per fish; the insert further down then widens it. For
        // example, 60 fishes gives 60 zeros, Length - 6 = 54 is below 60, so six zeros go in at
        // index 54 for a length of 66.
        if (!EncryptedPlayerPrefs.HasKey("FishNumbers"))
        {
            string tempFishString = string.Empty;

            for (int i = 0; i < gameLogic.fishes.Count; i++)
            {
                tempFishString += "0";
            }
            EncryptedPlayerPrefs.SetString("FishNumbers", tempFishString);
        }

        string totalFishes = EncryptedPlayerPrefs.GetString("FishNumbers");
        List<int> index = new List<int>();
        List<int> value = new List<int>();

        NPBinding.NotificationService.RegisterNotificationTypes(NotificationType.Alert | NotificationType.Badge | NotificationType.Sound);

        System.DateTime tempDate = System.DateTime.Now;
        System.DateTime newDate = tempDate.AddDays(1);

        // Earlier notifications are cancelled before new ones are scheduled, so relaunching does
        // not add repeats. Android cancels by the IDs saved on the last launch; other platforms
        // clear all repeated notifications.
        if (Application.platform == RuntimePlatform.Android)
        {
            NPBinding.NotificationService.CancelLocalNotification(EncryptedPlayerPrefs.GetString("midDayId"));
            NPBinding.NotificationService.CancelLocalNotification(EncryptedPlayerPrefs.GetString("nightId"));
        }
        else
        {
            NPBinding.NotificationService.CancelAllRepeatedNotifications();
        }

        // Both fire first on tomorrow's date, at 12:00 and 21:00, then repeat daily. Their
        // returned IDs are saved for the next launch's cancel.
        midDayNotif = CreateNotification("Notif2", 99999, eNotificationRepeatInterval.DAILY, new System.DateTime(newDate.Year, newDate.Month, newDate.Day, 12, 0, 0));
        EncryptedPlayerPrefs.SetString("midDayId", NPBinding.NotificationService.ScheduleLocalNotification(midDayNotif));

        nightNotif = CreateNotification("Notif2", 99999, eNotificationRepeatInterval.DAILY, new System.DateTime(newDate.Year, newDate.Month, newDate.Day, 21, 0, 0));
        EncryptedPlayerPrefs.SetString("nightId", NPBinding.NotificationService.ScheduleLocalNotification(nightNotif));

        // The coroutine runs up to its first yield here, so music starts before the fish are
        // built.
        StartCoroutine(FadeMainMenu());

        // Adds fish if user got more fishes.
        if (totalFishes.Length - 6 < gameLogic.fishes.Count && totalFishes.Length != 0)
        {
            string tempFishString = string.Empty;

            for (int i = 0; i < gameLogic.fishes.Count - (totalFishes.Length - 6); i++)
            {
                tempFishString += "0";
            }
            // The index works out to totalFishes.Length - 6, so new zeros go just before the last
            // six characters. For example, length 66 with 62 fishes inserts two zeros at index 60,
            // giving 68.
            totalFishes = totalFishes.Insert(gameLogic.fishes.Count - (gameLogic.fishes.Count - (totalFishes.Length - 6)), tempFishString);
            EncryptedPlayerPrefs.SetString("FishNumbers", totalFishes);
        }

        // Only the first Length - 6 characters are per-fish digits. The parallel lists index and
        // value collect each non-zero position and its digit.
        for (int i = 0; i < totalFishes.Length - 6; i++)
        {
            if (totalFishes[i] != ('0'))
            {
                index.Add(i);
                value.Add((int)char.GetNumericValue(totalFishes[i]));
            }
        }

        fishCount = index.Count;

        // Stops when either the captured fish or the child slots run out.
        for (int k = 0; k < fishCount && k < transform.childCount; k++)
        {
            int extraIndx = 0;
            // A random list position is drawn and then removed from both lists, so no fish is
            // picked twice and the lists stay aligned.
            int num = Random.Range(0, index.Count);
            int randomIndexFish = index[num];

            // Digit 1, 2 or 3 scales the body to 0.5, 0.65 or 0.8; any other digit leaves the
            // scale unchanged.
            if (value[num] == 1)
            {
                transform.GetChild(k).GetChild(0).localScale = new Vector3(0.5f, 0.5f, 1f);
            }
            else if (value[num] == 2)
            {
                transform.GetChild(k).GetChild(0).localScale = new Vector3(0.65f, 0.65f, 1f);
            }
            else if (value[num] == 3)
            {
                transform.GetChild(k).GetChild(0).localScale = new Vector3(0.8f, 0.8f, 1f);
            }
            value.RemoveAt(num);
            index.RemoveAt(num);

            transform.GetChild(k).localPosition = new Vector3(Random.Range(-2f, 2f), Random.Range(-3f, 0.5f), 0);

            // temp sets both speeds: the outer Animator runs at temp and the inner one at 5 *
            // temp, so 0.8 gives 4.
            float temp = Random.Range(0.6f, 1f);

            transform.GetChild(k).GetChild(0).GetComponent<Animator>().speed = temp;

            // Each part child is matched by position to the fish's partName, assetsPositions,
            // sprites and sortLayer arrays. Children beyond partName are renamed extraPart0,
            // extraPart1 and so on.
            for (int i = 0; i < transform.GetChild(k).GetChild(0).GetChild(0).childCount; i++)
            {
                if (i < gameLogic.fishes[randomIndexFish].partName.Length)
                {
                    transform.GetChild(k).GetChild(0).GetChild(0).GetChild(i).name = gameLogic.fishes[randomIndexFish].partName[i];

                    if (randomIndexFish == 59 && i == 3)
                    {
                        transform.GetChild(k).GetChild(0).GetChild(0).GetChild(i).localScale = new Vector3(1.204f, 1.204f, 1f);
                    }

                    transform.GetChild(k).GetChild(0).GetChild(0).GetChild(i).localPosition = gameLogic.fishes[randomIndexFish].assetsPositions[i];
                    transform.GetChild(k).GetChild(0).GetChild(0).GetChild(i).GetComponent<SpriteRenderer>().sprite = gameLogic.fishes[randomIndexFish].sprites[i];
                    // The 4 * k term gives each slot its own band of sort orders. For example,
                    // sortLayer 1 in slot 2 gives 1 + 5 + 8 = 14.
                    transform.GetChild(k).GetChild(0).GetChild(0).GetChild(i).GetComponent<SpriteRenderer>().sortingOrder = gameLogic.fishes[randomIndexFish].sortLayer[i] + 5 + 4 * k;

                    // flipX is set either way, so a reused slot does not keep an earlier fish's
                    // flip.
                    if (gameLogic.fishes[randomIndexFish].isMirrored && gameLogic.fishes[randomIndexFish].partName[i].Contains("Right"))
                    {
                        transform.GetChild(k).GetChild(0).GetChild(0).GetChild(i).GetComponent<SpriteRenderer>().flipX = true;
                    }
                    else
                    {
                        transform.GetChild(k).GetChild(0).GetChild(0).GetChild(i).GetComponent<SpriteRenderer>().flipX = false;
                    }
                }
                else
                {
                    transform.GetChild(k).GetChild(0).GetChild(0).GetChild(i).name = "extraPart" + extraIndx;
                    extraIndx++;
                }
            }

            transform.GetChild(k).gameObject.SetActive(true);

            // A random start point in VerticalMovement and a random AnimatorSpeed keep the slots
            // from moving in step.
            transform.GetChild(k).GetChild(0).GetComponent<Animator>().Play("VerticalMovement", 1, Random.Range(0f, 1f));
            transform.GetChild(k).GetChild(0).GetComponent<Animator>().SetFloat("AnimatorSpeed", Random.Range(0.5f, 1.2f));
            transform.GetChild(k).GetChild(0).GetChild(0).GetComponent<Animator>().speed = 5f * temp;
        }
    }

    /// <summary>
    /// Builds a notification but does not schedule it. Its body is the localized text for content,
    /// and it fires at date and repeats at _repeatInterval.
    /// </summary>
    CrossPlatformNotification CreateNotification(string content, long _fireAfterSec, eNotificationRepeatInterval _repeatInterval, System.DateTime date = new System.DateTime())
    {
        // Setup notification builder
        var _userInfo = new Dictionary<string, string>
    {
        {"data" , "custom data"}
    };

        CrossPlatformNotification.iOSSpecificProperties _iOSProperties = new CrossPlatformNotification.iOSSpecificProperties
        {
            HasAction = true,
            AlertAction = "alert action",
        };

        CrossPlatformNotification.AndroidSpecificProperties _androidProperties = new CrossPlatformNotification.AndroidSpecificProperties
        {
            ContentTitle = "CatFish",
            TickerText = "ticker ticks over here",
            LargeIcon = "CatFish_ICON_128.jpg"
        };

        CrossPlatformNotification _notification = new CrossPlatformNotification
        {
            AlertBody = LocalizationText.GetText(content),
            FireDate = date,
            RepeatInterval = _repeatInterval,
            SoundName = "CatWin.wav",
            UserInfo = _userInfo,
            iOSProperties = _iOSProperties,
            AndroidProperties = _androidProperties
        };

        return _notification;
    }

    /// <summary>
    /// The music setting defaults to 1 when missing, and the AudioSource plays only while it is 1.
    /// </summary>
    IEnumerator FadeMainMenu()
    {
        if (!PlayerPrefs.HasKey("music"))
        {
            PlayerPrefs.SetInt("music", 1);
        }

        if (PlayerPrefs.GetInt("music") == 1)
        {
            GetComponent<AudioSource>().Play();
        }

        // The menu objects are switched on 0.25 seconds after the fade is raised, while the screen
        // is covered.
        yield return new WaitForSeconds(4f);
        fade.GetComponent<Animator>().SetBool("Fade", true);
        yield return new WaitForSeconds(0.25f);
        backGround.SetActive(true);
        mainMenu.SetActive(true);
        gameLogic.gameObject.SetActive(true);
        fade.GetComponent<Animator>().SetBool("Fade", false);
        // Deactivating the grandparent also hides this object and its fish slots.
        transform.parent.parent.gameObject.SetActive(false);
    }

    void Start()
    {

    }
}
