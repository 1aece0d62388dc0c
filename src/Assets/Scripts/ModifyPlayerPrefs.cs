/*
 * Manages the saved game. In Awake it fixes the interface language and applies whichever inspector
 * toggles are set, granting coins, jewels, levels, fish or cat slots. In Start it signs in to game
 * services where possible and starts the cloud key-value store. When that store reports ready, the
 * handler offers a restore dialog if the cloud holds coins and the local Tutorial value is below
 * 9. A Yes answer copies cloud values into EncryptedPlayerPrefs and reloads scene 0. Language and
 * sign-in state live in plain PlayerPrefs, game progress in EncryptedPlayerPrefs.
 */
using UnityEngine;
using VoxelBusters.NativePlugins;
using UnityEngine.SceneManagement;
using System;

public class ModifyPlayerPrefs : MonoBehaviour
{
    /// <summary>
    /// Supplies the fish list whose Count decides how far RestoreData pads a shorter cloud
    /// FishNumbers string.
    /// </summary>
    public GameLogic gameLogic;
    /// <summary>
    /// Inspector toggles read in Awake; each true one applies its edit to the saved data each time
    /// this object awakes.
    /// </summary>
    public bool coinsGive;
    public bool jewelsGive;
    public bool level;
    public bool allFishes;
    public bool activateSlotCat2;
    public bool activateSlotCat3;
    public bool buscedaCount;
    public bool afterMiniGame;
    public bool rodLaunches;
    /// <summary>
    /// Amounts used by the toggles and public methods: coins and jewels are added to stored totals,
    /// levelNumber overwrites Level, fishCatch is the FishNumbers index FishCapture marks,
    /// buscedaNumber and rodLaunchesNumber overwrite TotalCapture and RodLaunches.
    /// </summary>
    public int coins;
    public int jewels;
    public int levelNumber;
    public int fishCatch;
    public int buscedaNumber;
    public int rodLaunchesNumber;

    void Start()
    {
        //Initialize save storage and cloud events
        EncryptedPlayerPrefs.Init();
        // The handler runs once the cloud store finishes initialising, which the Initialise calls
        // below trigger; OnDestroy detaches it again.
        CloudServices.KeyValueStoreDidInitialiseEvent += KeyValueStoreDidInitialiseEvent;
        //Login And Load Save Game    
        if (EncryptedPlayerPrefs.HasKey("RestoreSuccess") == false)
        {
            // Creates the RestoreSuccess flag as 0 the first time; RestoreData later sets it to 1.
            EncryptedPlayerPrefs.SetInt("RestoreSuccess", 0);
        }
        // Sign-in is tried only on Android and in the macOS editor, and only with a network
        // connection; other platforms initialise the cloud store directly, while an offline
        // Android start initialises nothing.
        if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.OSXEditor)
        {
            if (Application.internetReachability != NetworkReachability.NotReachable)
            {
                // GoogleConnect holds the last sign-in result: absent means never tried, 1 means
                // it succeeded and is retried each start, 0 means it failed and no attempt is made
                // while it stays 0.
                if (PlayerPrefs.HasKey("GoogleConnect") == false)
                {
                    if (NPBinding.GameServices.IsAvailable())
                    {
                        // Authenticate reports through this callback; the stored result decides
                        // whether later starts try again.
                        NPBinding.GameServices.LocalUser.Authenticate((bool _success, string _error) =>
                        {
                            //Check if signed In Successfully
                            if (_success)
                            {
                                //Mark as success
                                PlayerPrefs.SetInt("GoogleConnect", 1);
                                Debug.Log("Sign-In Successfully");
                                //Log local user details
                                Debug.Log("Local User Details : " + NPBinding.GameServices.LocalUser);
                                // Cloud initialisation starts only after a successful sign-in, so
                                // the restore offer on these platforms depends on it.
                                NPBinding.CloudServices.Initialise();
                            }
                            else
                            {
                                Debug.Log("Sign-In Failed with error " + _error);
                                PlayerPrefs.SetInt("GoogleConnect", 0);
                            }

                        });
                    }
                }
                else
                {
                    // Same sign-in flow as above, repeated for a player whose earlier attempt
                    // succeeded.
                    if (PlayerPrefs.GetInt("GoogleConnect") == 1)
                    {
                        if (NPBinding.GameServices.IsAvailable())
                        {
                            NPBinding.GameServices.LocalUser.Authenticate((bool _success, string _error) =>
                            {
                            //Check if signed In Successfully
                            if (_success)
                                {
                                //Mark as success
                                PlayerPrefs.SetInt("GoogleConnect", 1);
                                    Debug.Log("Sign-In Successfully");
                                //Log local user details
                                Debug.Log("Local User Details : " + NPBinding.GameServices.LocalUser);
                                    NPBinding.CloudServices.Initialise();
                            }
                                else
                                {
                                    Debug.Log("Sign-In Failed with error " + _error);
                                    PlayerPrefs.SetInt("GoogleConnect", 0);
                            }

                            });
                        }
                    }
                }
            }
        }
        else
        {
            NPBinding.CloudServices.Initialise();
        }
    }

    void OnDestroy()
    {
        // Detaches from the static event so it cannot call into this destroyed instance.
        CloudServices.KeyValueStoreDidInitialiseEvent -= KeyValueStoreDidInitialiseEvent;
    }

    /// <summary>
    /// Runs with the cloud store's init result; on failure nothing happens. The offer appears only
    /// while the local Tutorial value is below 9, the value EndTutorial stores, and only if the
    /// cloud has a coin entry.
    /// </summary>
    void KeyValueStoreDidInitialiseEvent(bool _success)
    {
        if (_success)
        {
            NPBinding.CloudServices.Synchronise();
            //Restore files
            if (EncryptedPlayerPrefs.GetInt("Tutorial") < 9)
            {
                if (NPBinding.CloudServices.HasKey("coin_currency_ID"))
                {
                    int caughtFish = 0;
                    string[] alertButtons = { "No", "Yes" };
                    if (NPBinding.CloudServices.HasKey("FishNumbers"))
                    {
                        string fishCaught = NPBinding.CloudServices.GetString("FishNumbers");
                        // Counts caught fish as each character of the cloud FishNumbers string
                        // that is not '0'; for example "1030" gives 2.
                        for (int i = 0; i < fishCaught.Length; i++)
                        {
                            if (fishCaught[i] != '0')
                            {
                                caughtFish++;
                            }
                        }
                    }
                    // Fills the localized SavedFile template: # becomes the fish count, $ the
                    // cloud coins and @ the cloud jewels, both formatted with N0, so 12500 shows
                    // with group separators such as 12,500 in an English culture.
                    string textAlert = LocalizationText.GetText("SavedFile").Replace("#", caughtFish.ToString()).Replace("$", NPBinding.CloudServices.GetLong("coin_currency_ID").ToString("N0")).Replace("@", NPBinding.CloudServices.GetLong("jewel_currency_ID").ToString("N0"));
                    // The dialog passes the pressed button's label to OnButtonPressed, which acts
                    // only on the Yes label from alertButtons.
                    NPBinding.UI.ShowAlertDialogWithMultipleButtons(LocalizationText.GetText("Restore"), textAlert, alertButtons, OnButtonPressed);
                }
            }
        }
    }

    /// <summary>
    /// Awake runs before Start, so the language is set before the sign-in flow or restore dialog
    /// fetch localized text. The system language chooses the index only while no language key is
    /// stored.
    /// </summary>
    void Awake()
    {
        //Language settings
        if (Application.systemLanguage == SystemLanguage.Spanish && PlayerPrefs.HasKey("language") == false)
        {
            PlayerPrefs.SetInt("language", 1);
            LocalizationText.SetLanguage("ES");
        }
        else if (Application.systemLanguage == SystemLanguage.Portuguese && PlayerPrefs.HasKey("language") == false)
        {
            PlayerPrefs.SetInt("language", 2);
            LocalizationText.SetLanguage("PO");
        }
        else if (Application.systemLanguage == SystemLanguage.ChineseSimplified && PlayerPrefs.HasKey("language") == false)
        {
            PlayerPrefs.SetInt("language", 3);
            LocalizationText.SetLanguage("CHS");
        }
        else if (Application.systemLanguage == SystemLanguage.ChineseTraditional && PlayerPrefs.HasKey("language") == false)
        {
            PlayerPrefs.SetInt("language", 4);
            LocalizationText.SetLanguage("CHT");
        }
        else
        {
            // Reached when a key is already stored, since every branch above also requires its
            // absence, or when the system language is none of the four above, which falls back to
            // English at index 0.
            if (PlayerPrefs.HasKey("language") == false)
            {
                PlayerPrefs.SetInt("language", 0);
                LocalizationText.SetLanguage("EN");
            }
            else
            {
                // Reapplies a saved index 0 to 4; any other stored value leaves the current
                // LocalizationText language unchanged.
                switch (PlayerPrefs.GetInt("language"))
                {
                    case 0:
                        LocalizationText.SetLanguage("EN");
                        break;

                    case 1:
                        LocalizationText.SetLanguage("ES");
                        break;

                    case 2:
                        LocalizationText.SetLanguage("PO");
                        break;

                    case 3:
                        LocalizationText.SetLanguage("CHS");
                        break;

                    case 4:
                        LocalizationText.SetLanguage("CHT");
                        break;
                }
            }
        }
        // The toggles below write straight into saved progress; each is independent and several
        // can apply in one Awake.
        EncryptedPlayerPrefs.Init();
        if (coinsGive)
        {
            GiveCoins();
        }
        if (jewelsGive)
        {
            GiveJewels();
        }
        if (level)
        {
            EncryptedPlayerPrefs.Init();
            EncryptedPlayerPrefs.SetInt("Level", levelNumber);
        }
        if (allFishes)
        {
            string gainedFish = string.Empty;
            // Builds a FishNumbers string of 111 '3' characters, replacing whatever was stored.
            for (int i = 0; i < 111; i++)
            {
                gainedFish = gainedFish + "3";
            }
            EncryptedPlayerPrefs.SetString("FishNumbers", gainedFish);
        }
        if (activateSlotCat2)
        {
            EncryptedPlayerPrefs.SetInt("ExtraSlot", 1);
            EncryptedPlayerPrefs.SetInt("CatCharacter2", 1);
            // Gives slot 2 a cat different from slot 1: cat 1 when slot 1 holds cat 2, otherwise
            // cat 2.
            if (EncryptedPlayerPrefs.GetInt("CatSelected1") == 2)
            {
                EncryptedPlayerPrefs.SetInt("CatSelected2", 1);
            }
            else
            {
                EncryptedPlayerPrefs.SetInt("CatSelected2", 2);
            }
            EncryptedPlayerPrefs.SetInt("Slot2Rod1", 1);
            EncryptedPlayerPrefs.SetInt("SlotSelectedRod2", 1);
            EncryptedPlayerPrefs.SetInt("Slot2Line1", 1);
            EncryptedPlayerPrefs.SetInt("SlotSelectedLine2", 1);
            if (EncryptedPlayerPrefs.GetInt("BaitQuantity0") == 0)
            {
                EncryptedPlayerPrefs.SetInt("SelectedBait2", -1);
            }
            else
            {
                EncryptedPlayerPrefs.SetInt("SelectedBait2", 0);
            }
        }
        if (activateSlotCat3)
        {
            EncryptedPlayerPrefs.SetInt("ExtraSlot", 2);
            EncryptedPlayerPrefs.SetInt("CatCharacter3", 1);
            // Picks the one cat of 1, 2 and 3 that slots 1 and 2 do not use: the pair 3 and 2
            // gives 1, the pair 1 and 3 gives 2, and any other pair gives 3.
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
            // Equips slot 3 the same way as slot 2 above.
            EncryptedPlayerPrefs.SetInt("Slot3Rod1", 1);
            EncryptedPlayerPrefs.SetInt("SlotSelectedRod3", 1);
            EncryptedPlayerPrefs.SetInt("Slot3Line1", 1);
            EncryptedPlayerPrefs.SetInt("SlotSelectedLine3", 1);
            if (EncryptedPlayerPrefs.GetInt("BaitQuantity0") == 0)
            {
                EncryptedPlayerPrefs.SetInt("SelectedBait3", -1);
            }
            else
            {
                EncryptedPlayerPrefs.SetInt("SelectedBait3", 0);
            }
        }
        if (buscedaCount)
        {
            EncryptedPlayerPrefs.SetInt("TotalCapture", buscedaNumber);
        }
        // Applies only to a save with no Tutorial key, so existing progress is not set back to
        // step 7.
        if (afterMiniGame && EncryptedPlayerPrefs.HasKey("Tutorial") == false)
        {
            AfterMinigame();
        }
        if (rodLaunches)
        {
            EncryptedPlayerPrefs.SetInt("RodLaunches", rodLaunchesNumber);
        }
    }

    void OnButtonPressed(string _buttonPressed)
    {
        // The comparison is case-sensitive, so only the exact Yes label runs RestoreData and any
        // other answer leaves local data as it is.
        if (_buttonPressed.Equals("Yes"))
        {
            RestoreData();
        }
    }

    public void DeletePlayerPrefs()
    {
        // Clears every Unity PlayerPrefs key, language and GoogleConnect included, so the next
        // Awake picks the language from the system again and Start treats sign-in as never tried.
        PlayerPrefs.DeleteAll();
    }

    public void GiveCoins()
    {
        EncryptedPlayerPrefs.Init();
        // Adds coins to the stored total rather than replacing it, so a negative coins value
        // lowers it.
        EncryptedPlayerPrefs.SetInt("coin_currency_ID", EncryptedPlayerPrefs.GetInt("coin_currency_ID") + coins);
    }

    public void GiveJewels()
    {
        EncryptedPlayerPrefs.Init();
        EncryptedPlayerPrefs.SetInt("jewel_currency_ID", EncryptedPlayerPrefs.GetInt("jewel_currency_ID") + jewels);
    }

    public void LevelUp()
    {
        EncryptedPlayerPrefs.Init();
        EncryptedPlayerPrefs.SetInt("Level", levelNumber);
    }

    public void FishCapture()
    {
        EncryptedPlayerPrefs.Init();
        // A save without FishNumbers gets an all-zero string and TotalCapture 0, so the first
        // capture here leaves TotalCapture at 1.
        if (EncryptedPlayerPrefs.HasKey("FishNumbers") == false)
        {
            EncryptedPlayerPrefs.SetString("FishNumbers", "000000000000000000000000000000000000000000000000000000000000000000000000000000000");
            EncryptedPlayerPrefs.SetInt("TotalCapture", 0);
        }
        char[] fish = EncryptedPlayerPrefs.GetString("FishNumbers").ToCharArray();
        // fishCatch must be a valid index into the stored string or the assignment throws; marking
        // a fish already set to '1' still adds 1 to TotalCapture.
        fish[fishCatch] = '1';
        EncryptedPlayerPrefs.SetString("FishNumbers", new string(fish));
        EncryptedPlayerPrefs.SetInt("TotalCapture", EncryptedPlayerPrefs.GetInt("TotalCapture") + 1);
    }

    public void AfterMinigame()
    {
        EncryptedPlayerPrefs.Init();
        if (EncryptedPlayerPrefs.HasKey("FishNumbers") == false)
        {
            // Starts a missing record with the first fish marked; the write to index 0 below marks
            // it on an existing record too.
            EncryptedPlayerPrefs.SetString("FishNumbers", "100000000000000000000000000000000000000000000000000000000000000000000000000000000");
        }
        // Stores tutorial step 7 and clears slot 1's idle time and pending capture, leaving one
        // fish caught and FishestoLevel at 1.
        EncryptedPlayerPrefs.SetInt("Tutorial", 7);
        EncryptedPlayerPrefs.DeleteKey("IdleTime1");
        EncryptedPlayerPrefs.DeleteKey("PossibleCaptureFish1");
        EncryptedPlayerPrefs.SetInt("FishestoLevel", 1);
        EncryptedPlayerPrefs.SetInt("TotalCapture", 1);
        char[] fish = EncryptedPlayerPrefs.GetString("FishNumbers").ToCharArray();
        fish[0] = '1';
        EncryptedPlayerPrefs.SetString("FishNumbers", new string(fish));
    }

    public void EndTutorial()
    {
        EncryptedPlayerPrefs.Init();
        if (EncryptedPlayerPrefs.HasKey("FishNumbers") == false)
        {
            EncryptedPlayerPrefs.SetString("FishNumbers", "000000000000000000000000000000000000000000000000000000000000000000000000000000000");
        }
        // Tutorial 9 is the value that stops KeyValueStoreDidInitialiseEvent from offering a cloud
        // restore.
        EncryptedPlayerPrefs.SetInt("Tutorial", 9);
        EncryptedPlayerPrefs.SetInt("FishestoLevel", 1);
        EncryptedPlayerPrefs.SetInt("TotalCapture", 1);
        EncryptedPlayerPrefs.SetInt("RodLaunches", 0);
        EncryptedPlayerPrefs.SetInt("SlotSelectedRod1", 1);
        EncryptedPlayerPrefs.SetInt("SlotSelectedLine1", 1);
        EncryptedPlayerPrefs.SetInt("Slot1LineLife1", 3);
        EncryptedPlayerPrefs.SetInt("BaitQuantity0", 1);
        EncryptedPlayerPrefs.SetInt("SelectedBait1", 0);
        char[] fish = EncryptedPlayerPrefs.GetString("FishNumbers").ToCharArray();
        fish[0] = '1';
        EncryptedPlayerPrefs.SetString("FishNumbers", new string(fish));
    }

    private void RestoreData()
    {
        // Copies coins before any HasKey check; the guarded copy of the same key further down
        // writes the same value again.
        EncryptedPlayerPrefs.SetInt("coin_currency_ID", (int)NPBinding.CloudServices.GetLong("coin_currency_ID"));
        // Stores a promo change time three days from now as a string in the current culture's
        // format.
        EncryptedPlayerPrefs.SetString("ChangeDayPromo", DateTime.Now.AddDays(3).ToString());
        if (NPBinding.CloudServices.HasKey("FirstDayCicle"))
        {
            EncryptedPlayerPrefs.SetString("FirstDayCicle", NPBinding.CloudServices.GetString("FirstDayCicle"));
        }
        if (NPBinding.CloudServices.HasKey("FishNumbers"))
        {
            string fishes = NPBinding.CloudServices.GetString("FishNumbers");
            // Pads the fish record when the part before its last six characters is shorter than
            // gameLogic.fishes.Count. The insert index simplifies to fishes.Length - 6, so the
            // last six characters stay at the end. Example: length 86 with 90 fish gives 80 < 90,
            // so 10 zeros go in at index 80 and the result has length 96. An empty string is
            // stored unchanged.
            if (fishes.Length - 6 < gameLogic.fishes.Count && fishes.Length != 0)
            {
                string newString = string.Empty;
                for (int i = 0; i < gameLogic.fishes.Count - (fishes.Length - 6); i++)
                {
                    newString += "0";
                }
                fishes = fishes.Insert(gameLogic.fishes.Count - (gameLogic.fishes.Count - (fishes.Length - 6)), newString);
            }
            EncryptedPlayerPrefs.SetString("FishNumbers", fishes);
        }
        if (NPBinding.CloudServices.HasKey("coin_currency_ID"))
        {
            EncryptedPlayerPrefs.SetInt("coin_currency_ID", (int)NPBinding.CloudServices.GetLong("coin_currency_ID"));
        }
        if (NPBinding.CloudServices.HasKey("jewel_currency_ID"))
        {
            EncryptedPlayerPrefs.SetInt("jewel_currency_ID", (int)NPBinding.CloudServices.GetLong("jewel_currency_ID"));
        }
        if (NPBinding.CloudServices.HasKey("Tutorial"))
        {
            EncryptedPlayerPrefs.SetInt("Tutorial", (int)NPBinding.CloudServices.GetLong("Tutorial"));
        }
        if (NPBinding.CloudServices.HasKey("CatCollection"))
        {
            EncryptedPlayerPrefs.SetInt("CatCollection", (int)NPBinding.CloudServices.GetLong("CatCollection"));
        }
        if (NPBinding.CloudServices.HasKey("GearUnlock"))
        {
            EncryptedPlayerPrefs.SetInt("GearUnlock", (int)NPBinding.CloudServices.GetLong("GearUnlock"));
        }
        if (NPBinding.CloudServices.HasKey("TotalBait"))
        {
            EncryptedPlayerPrefs.SetInt("TotalBait", (int)NPBinding.CloudServices.GetLong("TotalBait"));
        }
        if (NPBinding.CloudServices.HasKey("RepairGear"))
        {
            EncryptedPlayerPrefs.SetInt("RepairGear", (int)NPBinding.CloudServices.GetLong("RepairGear"));
        }
        if (NPBinding.CloudServices.HasKey("RodLaunches"))
        {
            EncryptedPlayerPrefs.SetInt("RodLaunches", (int)NPBinding.CloudServices.GetLong("RodLaunches"));
        }
        if (NPBinding.CloudServices.HasKey("FishPorcentage"))
        {
            EncryptedPlayerPrefs.SetInt("FishPorcentage", (int)NPBinding.CloudServices.GetLong("FishPorcentage"));
        }
        if (NPBinding.CloudServices.HasKey("ShareApp"))
        {
            EncryptedPlayerPrefs.SetInt("ShareApp", (int)NPBinding.CloudServices.GetLong("ShareApp"));
        }
        if (NPBinding.CloudServices.HasKey("Later"))
        {
            EncryptedPlayerPrefs.SetInt("Later", (int)NPBinding.CloudServices.GetLong("Later"));
        }
        if (NPBinding.CloudServices.HasKey("DailyRewards"))
        {
            EncryptedPlayerPrefs.SetInt("DailyRewards", (int)NPBinding.CloudServices.GetLong("DailyRewards"));
        }
        if (NPBinding.CloudServices.HasKey("VIPMember"))
        {
            EncryptedPlayerPrefs.SetInt("VIPMember", (int)NPBinding.CloudServices.GetLong("VIPMember"));
        }
        if (NPBinding.CloudServices.HasKey("NewFish"))
        {
            EncryptedPlayerPrefs.SetInt("NewFish", (int)NPBinding.CloudServices.GetLong("NewFish"));
        }
        if (NPBinding.CloudServices.HasKey("FishestoLevel"))
        {
            EncryptedPlayerPrefs.SetInt("FishestoLevel", (int)NPBinding.CloudServices.GetLong("FishestoLevel"));
        }
        if (NPBinding.CloudServices.HasKey("Level"))
        {
            EncryptedPlayerPrefs.SetInt("Level", (int)NPBinding.CloudServices.GetLong("Level"));
        }
        // ExtraSlot is restored before the slot loop below, which reads it to decide which slots
        // receive line and rod data.
        if (NPBinding.CloudServices.HasKey("ExtraSlot"))
        {
            EncryptedPlayerPrefs.SetInt("ExtraSlot", (int)NPBinding.CloudServices.GetLong("ExtraSlot"));
        }
        if (NPBinding.CloudServices.HasKey("TotalCapture"))
        {
            EncryptedPlayerPrefs.SetInt("TotalCapture", (int)NPBinding.CloudServices.GetLong("TotalCapture"));
        }
        if (NPBinding.CloudServices.HasKey("PromoNumber"))
        {
            EncryptedPlayerPrefs.SetInt("PromoNumber", (int)NPBinding.CloudServices.GetLong("PromoNumber"));
        }
        if (NPBinding.CloudServices.HasKey("PromoNotif"))
        {
            EncryptedPlayerPrefs.SetInt("PromoNotif", (int)NPBinding.CloudServices.GetLong("PromoNotif"));
        }
        if (NPBinding.CloudServices.HasKey("DayNight"))
        {
            EncryptedPlayerPrefs.SetInt("DayNight", (int)NPBinding.CloudServices.GetLong("DayNight"));
        }
        if (NPBinding.CloudServices.HasKey("UsedCode1"))
        {
            EncryptedPlayerPrefs.SetInt("UsedCode1", (int)NPBinding.CloudServices.GetLong("UsedCode1"));
        }
        if (NPBinding.CloudServices.HasKey("DaysLogged"))
        {
            EncryptedPlayerPrefs.SetInt("DaysLogged", (int)NPBinding.CloudServices.GetLong("DaysLogged"));
        }
        // The loop bounds fix the restored ranges: DailyFishes 0 to 4, MasteryAchievement and
        // MaxLevel 1 to 8, BaitQuantity 1 to 7, so BaitQuantity0 is not copied.
        for (int i = 0; i < 5; i++)
        {
            if (NPBinding.CloudServices.HasKey("DailyFishes" + i))
            {
                EncryptedPlayerPrefs.SetInt("DailyFishes" + i, (int)NPBinding.CloudServices.GetLong("DailyFishes" + i));
            }
        }
        for (int i = 1; i < 9; i++)
        {
            if (NPBinding.CloudServices.HasKey("MasteryAchievement" + i))
            {
                EncryptedPlayerPrefs.SetInt("MasteryAchievement" + i, (int)NPBinding.CloudServices.GetLong("MasteryAchievement" + i));
            }
            if (NPBinding.CloudServices.HasKey("MaxLevel" + i))
            {
                EncryptedPlayerPrefs.SetInt("MaxLevel" + i, (int)NPBinding.CloudServices.GetLong("MaxLevel" + i));
            }
        }
        for (int i = 1; i < 8; i++)
        {
            if (NPBinding.CloudServices.HasKey("BaitQuantity" + i))
            {
                EncryptedPlayerPrefs.SetInt("BaitQuantity" + i, (int)NPBinding.CloudServices.GetLong("BaitQuantity" + i));
            }
        }
        // Per-slot keys for slots 1 to 3. Keys outside the ExtraSlot checks are copied for all
        // three slots; line selection and rod and line data only for slots up to ExtraSlot + 1.
        // Example: ExtraSlot 1 restores slots 1 and 2 and skips slot 3.
        for (int i = 1; i < 4; i++)
        {
            if (NPBinding.CloudServices.HasKey("PossibleCaptureFish" + i))
            {
                EncryptedPlayerPrefs.SetInt("PossibleCaptureFish" + i, (int)NPBinding.CloudServices.GetLong("PossibleCaptureFish" + i));
            }
            if (NPBinding.CloudServices.HasKey("PossibleLevelFish" + i))
            {
                EncryptedPlayerPrefs.SetInt("PossibleLevelFish" + i, (int)NPBinding.CloudServices.GetLong("PossibleLevelFish" + i));
            }
            if (NPBinding.CloudServices.HasKey("IdleTime" + i))
            {
                EncryptedPlayerPrefs.SetString("IdleTime" + i, NPBinding.CloudServices.GetString("IdleTime" + i));
            }
            if (NPBinding.CloudServices.HasKey("CatSelected" + i))
            {
                EncryptedPlayerPrefs.SetInt("CatSelected" + i, (int)NPBinding.CloudServices.GetLong("CatSelected" + i));
            }
            if (NPBinding.CloudServices.HasKey("SelectedBait" + i))
            {
                EncryptedPlayerPrefs.SetInt("SelectedBait" + i, (int)NPBinding.CloudServices.GetLong("SelectedBait" + i));
            }
            if (NPBinding.CloudServices.HasKey("SlotSelectedRod" + i))
            {
                EncryptedPlayerPrefs.SetInt("SlotSelectedRod" + i, (int)NPBinding.CloudServices.GetLong("SlotSelectedRod" + i));
            }
            if (i - 1 <= EncryptedPlayerPrefs.GetInt("ExtraSlot"))
            {
                if (NPBinding.CloudServices.HasKey("SlotSelectedLine" + i))
                {
                    EncryptedPlayerPrefs.SetInt("SlotSelectedLine" + i, (int)NPBinding.CloudServices.GetLong("SlotSelectedLine" + i));
                }
                else
                {
                    EncryptedPlayerPrefs.SetInt("SlotSelectedLine" + i, 1);
                }
            }
            if (NPBinding.CloudServices.HasKey("RodLaunchCat" + i))
            {
                EncryptedPlayerPrefs.SetInt("RodLaunchCat" + i, (int)NPBinding.CloudServices.GetLong("RodLaunchCat" + i));
            }
            if (NPBinding.CloudServices.HasKey("PowerUp" + i))
            {
                EncryptedPlayerPrefs.SetInt("PowerUp" + i, (int)NPBinding.CloudServices.GetLong("PowerUp" + i));
            }
            // Rod and line ownership covers indices 1 to 6; line life below covers 1 to 7 and
            // defaults to 3 when the cloud lacks it.
            for (int j = 1; j < 7; j++)
            {
                if (i - 1 <= EncryptedPlayerPrefs.GetInt("ExtraSlot"))
                {
                    if (NPBinding.CloudServices.HasKey("Slot" + i + "Rod" + j))
                    {
                        EncryptedPlayerPrefs.SetInt("Slot" + i + "Rod" + j, (int)NPBinding.CloudServices.GetLong("Slot" + i + "Rod" + j));
                    }
                    if (NPBinding.CloudServices.HasKey("Slot" + i + "Line" + j))
                    {
                        EncryptedPlayerPrefs.SetInt("Slot" + i + "Line" + j, (int)NPBinding.CloudServices.GetLong("Slot" + i + "Line" + j));
                    }
                }
            }
            for (int j = 1; j < 8; j++)
            {
                if (i - 1 <= EncryptedPlayerPrefs.GetInt("ExtraSlot"))
                {
                    if (NPBinding.CloudServices.HasKey("Slot" + i + "LineLife" + j))
                    {
                        EncryptedPlayerPrefs.SetInt("Slot" + i + "LineLife" + j, (int)NPBinding.CloudServices.GetLong("Slot" + i + "LineLife" + j));
                    }
                    else
                    {
                        EncryptedPlayerPrefs.SetInt("Slot" + i + "LineLife" + j, 3);
                    }
                }
            }
        }
        // Cat ownership flags are restored for cats 1 to 9.
        for (int i = 1; i < 10; i++)
        {
            if (NPBinding.CloudServices.HasKey("CatCharacter" + i))
            {
                EncryptedPlayerPrefs.SetInt("CatCharacter" + i, (int)NPBinding.CloudServices.GetLong("CatCharacter" + i));
            }
        }
        // Marks the restore as done and reloads scene 0 so the scene is rebuilt from the restored
        // values.
        EncryptedPlayerPrefs.SetInt("RestoreSuccess", 1);
        SceneManager.LoadScene(0);
    }
}
