/*
 * Runs the main scene's start-up and its daily fishing rules, keeping progress in encrypted player
 * preferences. On Awake it picks a camera size for the screen shape, seeds missing save keys with
 * defaults, counts caught fish, calls StartClimate and then restores the tutorial at the step
 * saved under the Tutorial key. StartClimate switches between day and night climates by local
 * clock time or after a stored 24-hour deadline, then calls DailyFish. DailyFish sorts the fishes
 * list into climate, off-climate and rare pools and draws or reloads five daily fish for the
 * weather banner. CaptureFishLogic later rolls from those pools for a cat slot and saves the fish
 * index and level it picked, while FillAquarium lays out caught fish from the same FishNumbers
 * string, where each character is one fish's capture level and '0' means not caught.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Random = UnityEngine.Random;

/// <summary>
/// Scene-wide singleton: Awake stores itself in Instance. The methods below read and write the same
/// EncryptedPlayerPrefs keys, so key names must stay identical across them. The pool lists are
/// fields because DailyFish fills them and CaptureFishLogic draws from them later.
/// </summary>
public class GameLogic : MonoBehaviour
{
    private int random;
    /// <summary>
    /// Local clock time packed as HHmm, so 14:05 becomes 1405 and 05:59 becomes 559; StartClimate
    /// compares it with 600 and 1759 to tell day from night.
    /// </summary>
    private int horaInicial;
    /// <summary>
    /// Index into fishes picked by the last CaptureFishLogic roll. -1 means nothing is caught, and
    /// values at or past fishes.Count name the per-climate legendary entries.
    /// </summary>
    private int possibleFish;
    /// <summary>
    /// Capture level 1 to 3 from the last roll, saved alongside possibleFish.
    /// </summary>
    private int levelFish;
    /// <summary>
    /// Roll from 0 to 100 that decides which day or night climate follows a switch.
    /// </summary>
    private int randomForClimate;
    /// <summary>
    /// Roll from 1 to 100 that CaptureFishLogic maps onto its catch bands.
    /// </summary>
    private int randomForFish;
    /// <summary>
    /// Fish IDs whose climate matches ActualClimate and whose rareness is 0. DailyFish rebuilds it
    /// and removes the daily picks from it when it draws a new set.
    /// </summary>
    private List<int> climateFishes = new List<int>();
    /// <summary>
    /// Fish IDs with rareness 0 that belong to any other climate.
    /// </summary>
    private List<int> noClimateFishes = new List<int>();
    /// <summary>
    /// Fish IDs with rareness 1 in the current climate; rare fish of other climates fall into no
    /// pool.
    /// </summary>
    private List<int> rareFishes = new List<int>();
    private List<int> dayClimates;
    private List<int> nightClimates;
    private List<float> yPosition;
    private char[] possibleFishCapture;
    /// <summary>
    /// Time the climate check ran, compared against secondDay.
    /// </summary>
    DateTime startDay;
    /// <summary>
    /// Deadline 24 hours after the last climate renewal. It is stored as EndTime using the
    /// invariant culture, so it parses back in the same format on any device locale.
    /// </summary>
    DateTime secondDay;
    /// <summary>
    /// Background camera whose orthographic size Awake picks from the main camera's aspect.
    /// </summary>
    public Camera bgCamera;
    public GameObject tutorialButton;
    public GameObject mainMenu;
    public GameObject cat1Animation;
    /// <summary>
    /// Swapped onto main menu child 14 (and storeBorder onto child 8) on the tallest screen layout.
    /// </summary>
    public Sprite weatherBorder;
    public Sprite storeBorder;
    /// <summary>
    /// Collider of the first cat. Tutorial steps switch it off so the cat cannot be tapped until
    /// the step allows it.
    /// </summary>
    public BoxCollider2D catButton1;
    /// <summary>
    /// Its Enter flag is raised when the tutorial resumes at step 2 or 3.
    /// </summary>
    public Animator storeCount;
    /// <summary>
    /// Child 7 of this banner holds five slots, one per daily fish. Each slot's child 0 holds one
    /// renderer per fish part.
    /// </summary>
    public GameObject weatherBanner;
    public GameObject nextUpdateBanner;
    public SpriteRenderer plusStore;
    /// <summary>
    /// Parent of the tank fish. The first children are reusable slots for regular fish, and fish
    /// with an index past the regular list use the child at their own index.
    /// </summary>
    public GameObject aquariumFishesParent;

    /// <summary>
    /// Backing field for Instance. Awake overwrites it, so the last GameLogic to wake is the one
    /// other code reaches.
    /// </summary>
    private static GameLogic _instance;
    public static GameLogic Instance
    {
        get
        {
            return _instance;
        }
        set
        {
            _instance = value;
        }
    }

    //Fishes list that it's going to use
    public List<Fishes> fishes = new List<Fishes>();
    /// <summary>
    /// Supplies noCaughtFishes, the list a PowerUp1 charge draws from in CaptureFishLogic.
    /// </summary>
    public IAPManager iapManager;
    /// <summary>
    /// Its ActivateBanner coroutine is started when the climate changes at tutorial step 9.
    /// </summary>
    public WeatherButton weatherButton;
    public AchievementButton dayLogged;
    /// <summary>
    /// Both climate symbols get the weatherSprite entry for ActualClimate at the end of
    /// StartClimate.
    /// </summary>
    public SpriteRenderer climateSimbol;
    public SpriteRenderer climateSimbol2;
    [HideInInspector]
    public int fishCaptured;
    [HideInInspector]
    public float fishesPorcentage;
    /// <summary>
    /// Refreshed in Awake right after the collection percent is saved.
    /// </summary>
    public AchievementButton fishesCollection;
    /// <summary>
    /// Indexed by ActualClimate minus 1, so climates 1 to 6 need entries 0 to 5.
    /// </summary>
    public Sprite[] weatherSprite;
    public Animator fadeNextUpdate;
    /// <summary>
    /// Tutorial speech balloons; tutorialTexts.CatSizeBalloon picks which one shows the current
    /// line.
    /// </summary>
    public GameObject[] balloons;

    #region Collections

    /// <summary>
    /// Handle of the running MusicLoop iteration; each iteration replaces it with the next one.
    /// </summary>
    public IEnumerator musicLoop;
    
    #endregion
    
    #region ArrayCompatibility

    //Tutorial.
    public TutorialConversation tutorialTexts = new TutorialConversation();
    #endregion
    //Use this for initialization.
    private void Awake()
    {
        // Runs once when the scene loads. It registers the singleton, sizes the camera, writes
        // defaults for missing save keys, counts the collection, sets the climate and daily fish
        // through StartClimate, and rebuilds the tutorial state. Most defaults are guarded by
        // HasKey, so keys that already exist keep their saved values.
        Instance = this;
        // ShareApp and Later are written together, so Later is only seeded when ShareApp is
        // missing.
        if (!EncryptedPlayerPrefs.HasKey("ShareApp"))
        {
            EncryptedPlayerPrefs.SetInt("ShareApp",0);
            EncryptedPlayerPrefs.SetInt("Later",0);
        }
        

        //To Fit In Different Size Devices.
        if ((SystemInfo.deviceModel.Contains("iPhone") && !SystemInfo.deviceModel.Contains("iPhone10")) || (Camera.main.aspect <= 1.8f && Camera.main.aspect >= 1.7f))
        {
            // The tests run in order and the first match wins, so a device model string that
            // passes the first test gets size 5 whatever its aspect. Aspect is width over height:
            // a 1920 by 1080 screen gives 1.78 and lands here.
            bgCamera.orthographicSize = 5f;
        }
        else if (Camera.main.aspect >= 1.6f && Camera.main.aspect <= 1.61f)
        {
            // Aspect 1.60 to 1.61, such as 1280 by 800 at exactly 1.6, and 1.62 to 1.68 in the
            // next test both widen the view to 5.5.
            bgCamera.orthographicSize = 5.5f;
        }
        else if (Camera.main.aspect >= 1.62f && Camera.main.aspect <= 1.68f)
        {
            bgCamera.orthographicSize = 5.5f;
        }
        else if (Camera.main.aspect == 2f)
        {
            // Exact float equality, so only an aspect of exactly 2.0, such as 2160 by 1080,
            // matches this test.
            bgCamera.orthographicSize = 5f;
        }
        else if (Camera.main.aspect >= 2.05f && Camera.main.aspect <= 2.06f)
        {
            // Aspects from 2.05 to 2.06 get a tighter view of 4.5.
            bgCamera.orthographicSize = 4.5f;
        }
        else if (SystemInfo.deviceModel.Contains("iPhone10") || (Camera.main.aspect >= 2.16f && Camera.main.aspect <= 2.17))
        {
            // Tallest layout: aspect 2.16 to 2.17 (2436 by 1125 gives about 2.165) or the second
            // model string. Besides the camera size, it swaps the sprites on main menu children 14
            // and 8 and hides child 13, so those child indices must stay stable in the hierarchy.
            mainMenu.transform.GetChild(14).GetComponent<SpriteRenderer>().sprite = weatherBorder;
            mainMenu.transform.GetChild(8).GetComponent<SpriteRenderer>().sprite = storeBorder;
            mainMenu.transform.GetChild(13).gameObject.SetActive(false);
            bgCamera.orthographicSize = 4.35f;
        }
        else if (SystemInfo.deviceModel.Contains("iPad") || Camera.main.aspect <= 1.34f)
        {
            // Boxy screens with aspect 1.34 or lower, such as 4:3 at 1.33, or the last model
            // string, get the widest view. An aspect that falls in none of the ranges, such as
            // 1.9, keeps the size set in the scene.
            bgCamera.orthographicSize = 6f;
        }

        //Player preferences initiate.
        EncryptedPlayerPrefs.Init();
        //Music.
        if (!PlayerPrefs.HasKey("SFX"))
        {
            // SFX is seeded to 1 in plain PlayerPrefs, not in the encrypted store.
            PlayerPrefs.SetInt("SFX", 1);
        }
        //Check PlayerPrefs if music has been turned off.
        if (PlayerPrefs.GetInt("music") == 1)
        {
            //Start Loop Coroutine For Background Music.
            Instance.musicLoop = Instance.MusicLoop();
            // PlayerPrefs.GetInt returns 0 for a missing key, so music only starts when music was
            // saved as 1. The coroutine is stored in musicLoop before it starts, so the field
            // holds the running instance.
            StartCoroutine(musicLoop);
        }
        
        #region Fishes
        //To count fishes captured.
        string fishesCaptured = EncryptedPlayerPrefs.GetString("FishNumbers");
        // Each character of FishNumbers stands for one fish index. Any character whose numeric
        // value is not 0 counts as caught, so levels 1, 2 and 3 each count once.
        for (int i = 0; i < fishesCaptured.Length; i ++)
        {
            if ((int)Char.GetNumericValue(fishesCaptured[i]) != 0)
            {
                fishCaptured++;
            }
        }

        // Level, ExtraSlot and FishestoLevel get their starting values only when the key is
        // missing.
        if (!EncryptedPlayerPrefs.HasKey("Level"))
        {
            EncryptedPlayerPrefs.SetInt("Level",1);
        }

        if (!EncryptedPlayerPrefs.HasKey("ExtraSlot"))
        {
            EncryptedPlayerPrefs.SetInt("ExtraSlot",0);
        }

        if (!EncryptedPlayerPrefs.HasKey("FishestoLevel"))
        {
            EncryptedPlayerPrefs.SetInt("FishestoLevel",0);
        }

        // The arithmetic is done in integers before the float assignment: 7 caught out of 81
        // characters gives 700 / 81 = 8, not 8.64. The divisor is the whole string length, so
        // entries past the regular fish list also count toward 100 percent.
        fishesPorcentage = fishCaptured * 100 / fishesCaptured.Length;
        
        // Saved as a whole percent before fishesCollection.AchievementProgressLogic runs.
        EncryptedPlayerPrefs.SetInt("FishPorcentage",(int)fishesPorcentage);
        fishesCollection.AchievementProgressLogic();
        #endregion

        #region Save Settings
        //Check if it's first time, so if that happens everything shows banner from the first.
        if (!EncryptedPlayerPrefs.HasKey("CatCollection"))
        {
            EncryptedPlayerPrefs.SetInt("CatCollection",1);
        }

        //Counter for unlocked gears to prevent it from 0-15 to 1-15.
        if (!EncryptedPlayerPrefs.HasKey("GearUnlock"))
        {
            // GearUnlock starts at 0 here. The rod and line loops below add the free starting gear
            // to it, ending at 2 when both default slot-1 keys are written.
            EncryptedPlayerPrefs.SetInt("GearUnlock", 0);
        }
        
        if (!EncryptedPlayerPrefs.HasKey("RepairGear"))
        {
            EncryptedPlayerPrefs.SetInt("RepairGear", 0);
        }

        // CatCharacter1 to CatCharacter9: cat 1 starts owned (1) and cats 2 to 9 start at 0. Each
        // key is seeded on its own, so one missing key gets its default even on an existing save.
        for (int i = 1; i < 10; i++)
        {
            if (!EncryptedPlayerPrefs.HasKey("CatCharacter" + i))
            {
                if (i == 1)
                {
                    EncryptedPlayerPrefs.SetInt("CatCharacter" + i, 1);
                }
                else
                {
                    EncryptedPlayerPrefs.SetInt("CatCharacter" + i, 0);
                }
            }
        }
        
        //First might be unlocked by Default.
        if (!EncryptedPlayerPrefs.HasKey("CatSelected1"))
        {
            // All three CatSelected keys are written only when CatSelected1 is missing: slot 1
            // gets 1 and slots 2 and 3 get 0. CaptureFishLogic compares CatSelected minus 2 with
            // ActualClimate, so these values also steer the catch odds.
            for (int i = 1; i < 4; i++)
            {
                if (i == 1)
                {
                    EncryptedPlayerPrefs.SetInt("CatSelected" + i, 1);
                }
                else
                {
                    EncryptedPlayerPrefs.SetInt("CatSelected" + i, 0);
                }
            }
        }
        //First Slot is unlocked by default so bought is true, but selected is false.
        for (int i = 1; i < 4; i++)
        {
            // Three slots by six rods. Only Slot1Rod1 starts at 1, and writing it sets GearUnlock
            // to 1; every other rod key starts at 0.
            for (int x = 1; x < 7; x++)
            {
                if (i == 1)
                {
                    if (!EncryptedPlayerPrefs.HasKey("Slot" + i + "Rod" + x))
                    {
                        if (x == 1)
                        {
                            EncryptedPlayerPrefs.SetInt("Slot" + i + "Rod" + x, 1);
                            // Set rather than incremented, so GearUnlock becomes 1 whenever
                            // Slot1Rod1 is first written.
                            EncryptedPlayerPrefs.SetInt("GearUnlock", 1);
                        }
                        else
                        {
                            EncryptedPlayerPrefs.SetInt("Slot" + i + "Rod" + x, 0);  
                        }
                    }
                }
                else
                {
                    if (!EncryptedPlayerPrefs.HasKey("Slot" + i + "Rod" + x))
                    {
                        EncryptedPlayerPrefs.SetInt("Slot" + i + "Rod" + x, 0);
                    }
                }

                // Sits inside the rod loop, but only the first pass for each slot writes it,
                // because the key exists after that.
                if (!EncryptedPlayerPrefs.HasKey("SlotSelectedRod"+ i))
                {
                    EncryptedPlayerPrefs.SetInt("SlotSelectedRod" + i,0);
                }
            }
        }
        
        //First Slot is unlocked by default so bought is true, but selected is false.
        for (int i = 1; i < 4; i++)
        {
            // Same layout for lines as for rods; only Slot1Line1 starts owned.
            for (int x = 1; x < 7; x++)
            {
                if (i == 1)
                {
                    if (!EncryptedPlayerPrefs.HasKey("Slot" + i + "Line" + x))
                    {
                        if (x == 1)
                        {
                            EncryptedPlayerPrefs.SetInt("Slot" + i + "Line" + x, 1);
                            // Incremented, not set, so on a fresh save the rod loop's 1 becomes a
                            // GearUnlock of 2.
                            EncryptedPlayerPrefs.SetInt("GearUnlock",EncryptedPlayerPrefs.GetInt("GearUnlock") + 1);
                        }
                        else
                        {
                            EncryptedPlayerPrefs.SetInt("Slot" + i + "Line" + x, 0);  
                        }
                    }
                }
                else
                {
                    if (!EncryptedPlayerPrefs.HasKey("Slot" + i + "Line" + x))
                    {
                        EncryptedPlayerPrefs.SetInt("Slot" + i + "Line" + x, 0);
                    }
                }

                if (!EncryptedPlayerPrefs.HasKey("SlotSelectedLine"+ i))
                {
                    EncryptedPlayerPrefs.SetInt("SlotSelectedLine" + i,0);
                }
            }

            // LineLife1 starts at 0 for slot 1 and at 3 for slots 2 and 3. LineLife2 to LineLife6
            // start at 4, 5, 6, 7 and 9 in every slot. Each key is seeded only if it is missing.
            if (!EncryptedPlayerPrefs.HasKey("Slot" + i + "LineLife1"))
            {
                if (i == 1)
                {
                    EncryptedPlayerPrefs.SetInt("Slot" + i + "LineLife1", 0);
                }
                else
                {
                    EncryptedPlayerPrefs.SetInt("Slot" + i + "LineLife1", 3);
                }
            }

            if (!EncryptedPlayerPrefs.HasKey("Slot" + i + "LineLife2"))
            {
                EncryptedPlayerPrefs.SetInt("Slot" + i + "LineLife2", 4);
            }
            if (!EncryptedPlayerPrefs.HasKey("Slot" + i + "LineLife3"))
            {
                EncryptedPlayerPrefs.SetInt("Slot" + i + "LineLife3", 5);
            }
            if (!EncryptedPlayerPrefs.HasKey("Slot" + i + "LineLife4"))
            {
                EncryptedPlayerPrefs.SetInt("Slot" + i + "LineLife4", 6);
            }
            if (!EncryptedPlayerPrefs.HasKey("Slot" + i + "LineLife5"))
            {
                EncryptedPlayerPrefs.SetInt("Slot" + i + "LineLife5", 7);
            }
            if (!EncryptedPlayerPrefs.HasKey("Slot" + i + "LineLife6"))
            {
                EncryptedPlayerPrefs.SetInt("Slot" + i + "LineLife6", 9);
            }
        }

        if (!EncryptedPlayerPrefs.HasKey("TotalBait"))
        {
            // Bait quantities are seeded only when TotalBait is missing. Bait 0 gets 10 and baits
            // 1 to 6 get 0, so TotalBait starts equal to their sum of 10.
            for (int x = 0; x < 7; x++)
            {
                if (!EncryptedPlayerPrefs.HasKey("BaitQuantity" + x))
                {
                    if (x == 0)
                    {
                        EncryptedPlayerPrefs.SetInt("BaitQuantity" + x, 10);
                    }
                    else
                    {
                        EncryptedPlayerPrefs.SetInt("BaitQuantity" + x, 0);
                    }
                }
            }

            EncryptedPlayerPrefs.SetInt("TotalBait", 10);
        }
        //First Slot is unlocked by default so bought is true, but selected is false.
        for (int i = 1; i < 4; i++)
        {
            // SelectedBait1 to 3 default to -1. CaptureFishLogic treats any value other than 0
            // that differs from the climate as an off-climate bait, so -1 falls into those bands
            // until the slot is changed.
            if (!EncryptedPlayerPrefs.HasKey("SelectedBait" + i))
            {
                EncryptedPlayerPrefs.SetInt("SelectedBait" + i, -1);
            }
        }

        #endregion

        // Must run before the tutorial block and before any capture. It sets ActualClimate, the
        // weather symbols and the pools CaptureFishLogic draws from.
        StartClimate();
        
        //Tutorial.
        tutorialTexts.LoadDialogueTree();

        // The Tutorial key holds the step to resume, and a missing key starts the tutorial from
        // its first node. Each resumed step shows the tutorial button and all balloons, then jumps
        // the dialogue to a fixed node: 17 for step 1, 21 for steps 2 to 4, 24 for steps 5 and 6,
        // and 27 for steps 7 and 8.
        if (!EncryptedPlayerPrefs.HasKey("Tutorial"))
        {
            tutorialButton.gameObject.SetActive(true);
            for (int i = 0; i < balloons.Length; i++)
            {
                balloons[i].gameObject.SetActive(true);
            }
            // The cat stays untappable while the opening lines play.
            catButton1.enabled = false;
            cat1Animation.GetComponent<Animator>().SetInteger("RandomIdle", 1);
            GetComponent<AudioFromAnim>().PlayAudioSFX3(0,0.5f,1.3f);
            // CatSizeBalloon picks which balloon gets the Grow animation and the current node
            // text.
            balloons[tutorialTexts.CatSizeBalloon()].GetComponent<Animator>().SetBool("Grow", true);
            balloons[tutorialTexts.CatSizeBalloon()].transform.GetChild(0).GetComponent<EasyFontTextMesh>().Text = tutorialTexts.CatNodeText();
            SpriteRenderer[] sprRenders = balloons[tutorialTexts.CatSizeBalloon()].GetComponentsInChildren<SpriteRenderer>();
            
            for (int i = 0; i < sprRenders.Length; i++)
            {
                // Every renderer in the chosen balloon gets the same tint: white when
                // CatColorBalloon returns 0, otherwise the fixed RGB colour (1, 172, 202) over
                // 255.
                if (tutorialTexts.CatColorBalloon() == 0)
                {
                    sprRenders[i].color = Color.white;
                }
                else
                {
                    sprRenders[i].color = new Color(1f / 255f, 172f / 255f, 202f / 255f);
                }
            }
        }
        else if (EncryptedPlayerPrefs.GetInt("Tutorial") == 1)
        {
            tutorialButton.gameObject.SetActive(true);
            for (int i = 0; i < balloons.Length; i++)
            {
                balloons[i].gameObject.SetActive(true);
            }
            catButton1.enabled = false;
            Instance.tutorialTexts.SetNextNode(17);
            // The gear banner coroutine is started on the CatsButton component, so it runs and
            // stops with that object rather than this one.
            catButton1.GetComponent<CatsButton>().StartCoroutine(catButton1.GetComponent<CatsButton>().ActivateGearBanner());
        }
        else if (EncryptedPlayerPrefs.GetInt("Tutorial") == 2)
        {
            tutorialButton.gameObject.SetActive(true);
            for (int i = 0; i < balloons.Length; i++)
            {
                balloons[i].gameObject.SetActive(true);
            }
            catButton1.enabled = false;
            Instance.tutorialTexts.SetNextNode(21);
            // Steps 2 and 3 also bring in the store counter animation.
            storeCount.SetBool("Enter",true);
            catButton1.GetComponent<CatsButton>().StartCoroutine(catButton1.GetComponent<CatsButton>().ActivateGearBanner());
        }
        else if (EncryptedPlayerPrefs.GetInt("Tutorial") == 3)
        {
            tutorialButton.gameObject.SetActive(true);
            for (int i = 0; i < balloons.Length; i++)
            {
                balloons[i].gameObject.SetActive(true);
            }
            catButton1.enabled = false;
            Instance.tutorialTexts.SetNextNode(21);
            storeCount.SetBool("Enter",true);
            catButton1.GetComponent<CatsButton>().StartCoroutine(catButton1.GetComponent<CatsButton>().ActivateGearBanner());
            // Step 3 replays the balloon here: sound, node text and tint, without setting the Grow
            // flag.
            GetComponent<AudioFromAnim>().PlayAudioSFX3(0,0.5f,1.3f);
            balloons[tutorialTexts.CatSizeBalloon()].transform.GetChild(0).GetComponent<EasyFontTextMesh>().Text = tutorialTexts.CatNodeText();
            SpriteRenderer[] sprRenders = balloons[tutorialTexts.CatSizeBalloon()].GetComponentsInChildren<SpriteRenderer>();
            
            for (int i = 0; i < sprRenders.Length; i++)
            {
                if (tutorialTexts.CatColorBalloon() == 0)
                {
                    sprRenders[i].color = Color.white;
                }
                else
                {
                    sprRenders[i].color = new Color(1f / 255f, 172f / 255f, 202f / 255f);
                }
            }

            // Text colour is the opposite of the balloon tint: a white balloon gets tinted text,
            // and a tinted balloon gets white text.
            if (tutorialTexts.CatColorBalloon() == 0)
            {
                balloons[tutorialTexts.CatSizeBalloon()].transform.GetChild(0).GetComponent<EasyFontTextMesh>().FontColorTop =new Color(0f /255f, 172f /255f, 202f/255f);
            }
            else
            {
                balloons[tutorialTexts.CatSizeBalloon()].transform.GetChild(0).GetComponent<EasyFontTextMesh>().FontColorTop = Color.white;
            }
        }
        else if (EncryptedPlayerPrefs.GetInt("Tutorial") == 4)
        {
            tutorialButton.gameObject.SetActive(true);
            for (int i = 0; i < balloons.Length; i++)
            {
                balloons[i].gameObject.SetActive(true);
            }
            catButton1.enabled = false;
            Instance.tutorialTexts.SetNextNode(21);
            catButton1.GetComponent<CatsButton>().StartCoroutine(catButton1.GetComponent<CatsButton>().ActivateGearBanner());
        }
        else if (EncryptedPlayerPrefs.GetInt("Tutorial") == 5)
        {
            tutorialButton.gameObject.SetActive(true);
            for (int i = 0; i < balloons.Length; i++)
            {
                balloons[i].gameObject.SetActive(true);
            }

            catButton1.enabled = false;
            Instance.tutorialTexts.SetNextNode(24);
            catButton1.GetComponent<CatsButton>().StartCoroutine(catButton1.GetComponent<CatsButton>().ActivateGearBanner());
        }
        else if (EncryptedPlayerPrefs.GetInt("Tutorial") == 6)
        {
            tutorialButton.gameObject.SetActive(true);
            for (int i = 0; i < balloons.Length; i++)
            {
                balloons[i].gameObject.SetActive(true);
            }

            // Step 6 is the only resumed step that leaves the cat tappable.
            catButton1.enabled = true;
            Instance.tutorialTexts.SetNextNode(24);
           
        }
        else if (EncryptedPlayerPrefs.GetInt("Tutorial") == 7)
        {
            tutorialButton.gameObject.SetActive(true);
            for (int i = 0; i < balloons.Length; i++)
            {
                balloons[i].gameObject.SetActive(true);
            }
            catButton1.enabled = false;
            Instance.tutorialTexts.SetNextNode(27);
            GetComponent<AudioFromAnim>().PlayAudioSFX3(0,0.5f,1.3f);
            // Steps 7 and 8 show tutorial objects 2 and 3 from TutorialButton.deactivateObjects.
            // Object 2 is shown with its CircleCollider2D off, so it cannot be tapped.
            tutorialButton.GetComponent<TutorialButton>().deactivateObjects[2].gameObject.SetActive(true);
            tutorialButton.GetComponent<TutorialButton>().deactivateObjects[2].GetComponent<CircleCollider2D>().enabled = false;
            tutorialButton.GetComponent<TutorialButton>().deactivateObjects[3].gameObject.SetActive(true);
            
            // Object 11 is hidden on the tall layout, using the same test Awake used to hide main
            // menu child 13; step 8 below shows it on every layout.
            if ((SystemInfo.deviceModel.Contains("iPhone10") || (Camera.main.aspect >= 2.16f && Camera.main.aspect <= 2.17)))
            {
                tutorialButton.GetComponent<TutorialButton>().deactivateObjects[11].gameObject.SetActive(false);
            }
            else
            {
                tutorialButton.GetComponent<TutorialButton>().deactivateObjects[11].gameObject.SetActive(true);
            }
            balloons[tutorialTexts.CatSizeBalloon()].GetComponent<Animator>().SetBool("Grow", true);
            balloons[tutorialTexts.CatSizeBalloon()].transform.GetChild(0).GetComponent<EasyFontTextMesh>().Text = tutorialTexts.CatNodeText();
            SpriteRenderer[] sprRenders = balloons[tutorialTexts.CatSizeBalloon()].GetComponentsInChildren<SpriteRenderer>();
            
            for (int i = 0; i < sprRenders.Length; i++)
            {
                if (tutorialTexts.CatColorBalloon() == 0)
                {
                    sprRenders[i].color = Color.white;
                }
                else
                {
                    sprRenders[i].color = new Color(1f / 255f, 172f / 255f, 202f / 255f);
                }
            }

            if (tutorialTexts.CatColorBalloon() == 0)
            {
                balloons[tutorialTexts.CatSizeBalloon()].transform.GetChild(0).GetComponent<EasyFontTextMesh>().FontColorTop =new Color(0f /255f, 172f /255f, 202f/255f);
            }
            else
            {
                balloons[tutorialTexts.CatSizeBalloon()].transform.GetChild(0).GetComponent<EasyFontTextMesh>().FontColorTop = Color.white;
            }
        }
        else if (EncryptedPlayerPrefs.GetInt("Tutorial") == 8)
        {
            tutorialButton.gameObject.SetActive(true);
            for (int i = 0; i < balloons.Length; i++)
            {
                balloons[i].gameObject.SetActive(true);
            }

            catButton1.enabled = false;
            Instance.tutorialTexts.SetNextNode(27);
            GetComponent<AudioFromAnim>().PlayAudioSFX3(0,0.5f,1.3f);
            tutorialButton.GetComponent<TutorialButton>().deactivateObjects[2].gameObject.SetActive(true);
            tutorialButton.GetComponent<TutorialButton>().deactivateObjects[2].GetComponent<CircleCollider2D>().enabled = false;
            tutorialButton.GetComponent<TutorialButton>().deactivateObjects[3].gameObject.SetActive(true);
            tutorialButton.GetComponent<TutorialButton>().deactivateObjects[11].gameObject.SetActive(true);
            balloons[tutorialTexts.CatSizeBalloon()].GetComponent<Animator>().SetBool("Grow", true);
            balloons[tutorialTexts.CatSizeBalloon()].transform.GetChild(0).GetComponent<EasyFontTextMesh>().Text = tutorialTexts.CatNodeText();
            SpriteRenderer[] sprRenders = balloons[tutorialTexts.CatSizeBalloon()].GetComponentsInChildren<SpriteRenderer>();
            
            for (int i = 0; i < sprRenders.Length; i++)
            {
                if (tutorialTexts.CatColorBalloon() == 0)
                {
                    sprRenders[i].color = Color.white;
                }
                else
                {
                    sprRenders[i].color = new Color(1f / 255f, 172f / 255f, 202f / 255f);
                }
            }

            if (tutorialTexts.CatColorBalloon() == 0)
            {
                balloons[tutorialTexts.CatSizeBalloon()].transform.GetChild(0).GetComponent<EasyFontTextMesh>().FontColorTop =new Color(0f /255f, 172f /255f, 202f/255f);
            }
            else
            {
                balloons[tutorialTexts.CatSizeBalloon()].transform.GetChild(0).GetComponent<EasyFontTextMesh>().FontColorTop = Color.white;
            }
        }
        else if (EncryptedPlayerPrefs.GetInt("Tutorial") == 9 && EncryptedPlayerPrefs.GetInt("RodLaunches") >= 5)
        {
            // At step 9 with five or more rod launches, main menu child 20 is switched on. Any
            // other saved value falls through every test and changes nothing here.
            print("entra");
            mainMenu.transform.GetChild(20).gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Recounts the collection from FishNumbers and reports each completion achievement whose
    /// threshold has been reached. The checks are separate ifs, not else-ifs, so 50 percent reports
    /// the 10, 25 and 50 percent goals again on each call, each at progress 100. For example, 40 of
    /// 81 characters gives 4000 / 81 = 49, which reports only the 10 and 25 goals.
    /// </summary>
    public void AchievementWindowUpdate()
    {
        string fishesCaptured = EncryptedPlayerPrefs.GetString("FishNumbers");
        //To count fishes captured.
        fishCaptured = 0;
        fishesPorcentage = 0;
        for (int i = 0; i < fishesCaptured.Length; i ++)
        {
            if ((int)Char.GetNumericValue(fishesCaptured[i]) != 0)
            {
                fishCaptured++;
            }
        }

        fishesPorcentage = fishCaptured * 100 / fishesCaptured.Length;

        if (fishesPorcentage >= 10f)
        {
            // The outcome arrives through the callback and is only logged; nothing here retries a
            // failed report.
            NPBinding.GameServices.ReportProgressWithGlobalID("Let’s create a collection.", 100, (_success, _error) =>
            {
                if (_success == true)
                {
                    Debug.Log("Achievement finished successfully.");
                }
                else
                {
                    Debug.Log("Fail to report progress");
                }
            });   
        }
        if (fishesPorcentage >= 25f)
        {
            NPBinding.GameServices.ReportProgressWithGlobalID("Just 3 quarters more!", 100, (_success, _error) =>
            {
                if (_success == true)
                {
                    Debug.Log("Achievement finished successfully.");
                }
                else
                {
                    Debug.Log("Fail to report progress");
                }
            });   
        }
        if (fishesPorcentage >= 50f)
        {
            NPBinding.GameServices.ReportProgressWithGlobalID("That’s half the collection!", 100, (_success, _error) =>
            {
                if (_success == true)
                {
                    Debug.Log("Achievement finished successfully.");
                }
                else
                {
                    Debug.Log("Fail to report progress");
                }
            });   
        }
        if (fishesPorcentage >= 75f)
        {
            NPBinding.GameServices.ReportProgressWithGlobalID("That tank is almost full!", 100, (_success, _error) =>
            {
                if (_success == true)
                {
                    Debug.Log("Achievement finished successfully.");
                }
                else
                {
                    Debug.Log("Fail to report progress");
                }
            });   
        }
        if (fishesPorcentage >= 100f)
        {
            NPBinding.GameServices.ReportProgressWithGlobalID("Now that’s a collection!", 100, (_success, _error) =>
            {
                if (_success == true)
                {
                    Debug.Log("Achievement finished successfully.");
                }
                else
                {
                    Debug.Log("Fail to report progress");
                }
            });   
        }
    }
    
    //Music Loop.
    public IEnumerator MusicLoop()
    {
        // Plays the AudioSource on the main camera's first child, waits for it to stop, then
        // starts a fresh copy of itself. Storing the copy in musicLoop keeps the field pointing at
        // the running iteration, which is the one StopCoroutine has to be given to end the loop.
        Camera.main.transform.GetChild(0).GetComponent<AudioSource>().Play();
        // WaitUntil checks every frame. If the source stops for any reason, isPlaying turns false
        // and the next iteration calls Play again.
        yield return new WaitUntil(() => !Camera.main.transform.GetChild(0).GetComponent<AudioSource>().isPlaying);
        musicLoop = MusicLoop();
        StartCoroutine(musicLoop);
    }
    //Use this to check climate for the day so will be the theme of the fish you'll catch.
    void StartClimate()
    {
        // Sets the climate for this session. DayNight 0 means the saved climate is a day one (1, 3
        // or 5), and 1 means a night one (2, 4 or 6). The climate changes when the clock has
        // crossed into the other half of the day, or when the 24-hour EndTime deadline passes
        // within the same half. Each change deletes DailyFishes0 to 4, so DailyFish draws a new
        // set.
        horaInicial = Int32.Parse(DateTime.Now.ToString("HHmm"));

        int climateSelector = 0;

        // With no saved climate, the climate is plain day (1) or night (2) by clock, DaysLogged
        // starts at 1, and the weather banner's parent is hidden.
        if (!EncryptedPlayerPrefs.HasKey("ActualClimate"))
        {
            // Day runs from 06:00 to 17:59 inclusive, that is 600 to 1759; any other value, such
            // as 559 or 1800, is night.
            if (horaInicial >= 600 && horaInicial <= 1759)
            {
                climateSelector = 1;
                EncryptedPlayerPrefs.SetInt("DayNight", 0);
            }
            else
            {
                climateSelector = 2;
                EncryptedPlayerPrefs.SetInt("DayNight", 1);
            }
            startDay = DateTime.Now;
            secondDay = startDay.AddDays(1);
            EncryptedPlayerPrefs.SetInt("ActualClimate", climateSelector);
            EncryptedPlayerPrefs.SetInt("DaysLogged", 1);
            PlayerPrefs.SetString("EndTime", secondDay.ToString(System.Globalization.CultureInfo.InvariantCulture));
            weatherBanner.transform.parent.gameObject.SetActive(false);
        }
        else if (EncryptedPlayerPrefs.HasKey("ActualClimate"))
        {
            startDay = DateTime.Now;
            // Random.Range with ints excludes the upper bound, so this gives 0 to 100: 0 to 55 is
            // 56 values, 56 to 85 is 30 and 86 to 100 is 15, out of 101.
            randomForClimate = Random.Range(0, 101);
            // Parsed with the same invariant culture used to write it, so a locale change between
            // sessions does not change the format.
            secondDay = DateTime.Parse(PlayerPrefs.GetString("EndTime"), System.Globalization.CultureInfo.InvariantCulture);
            
            if (EncryptedPlayerPrefs.GetInt("DayNight") == 0)
            {
                // The saved climate is a day one but the clock now reads night, so a night climate
                // is chosen.
                if (horaInicial >= 1800 || horaInicial <= 559)
                {
                    // Weather variety and the weather banner only apply at tutorial step 9; other
                    // steps get the plain climate for that half of the day.
                    if (EncryptedPlayerPrefs.GetInt("Tutorial") == 9)
                    {
                        if (randomForClimate <= 55)
                        {
                            // Night climates are the even numbers: 2 for rolls 0 to 55, 4 for 56
                            // to 85, and 6 for 86 to 100.
                            climateSelector = 2;
                        }
                        else if (randomForClimate > 55 && randomForClimate <= 85)
                        {
                            climateSelector = 4;
                        }
                        else
                        {
                            climateSelector = 6;
                        }

                        weatherButton.StartCoroutine(weatherButton.ActivateBanner());
                    }
                    else
                    {
                        climateSelector = 2;
                    }

                    EncryptedPlayerPrefs.SetInt("DayNight", 1);
                    EncryptedPlayerPrefs.SetInt("ActualClimate", climateSelector);
                    // The deadline restarts from now on this switch, so the next same-half renewal
                    // is 24 hours away.
                    secondDay = startDay.AddDays(1);
                    PlayerPrefs.SetString("EndTime", secondDay.ToString(System.Globalization.CultureInfo.InvariantCulture));

                    // Deleting DailyFishes0 to 4 makes DailyFish find the set missing and draw a
                    // new one.
                    for (int i = 0; i < 5; i++)
                    {
                        EncryptedPlayerPrefs.DeleteKey("DailyFishes" + i);
                    }
                }
                else if (startDay >= secondDay)
                {
                    // It is still daytime but the 24-hour deadline has passed, so a day climate is
                    // rerolled with the same odds, using the odd numbers 1, 3 and 5.
                    if (EncryptedPlayerPrefs.GetInt("Tutorial") == 9)
                    {
                        if (randomForClimate <= 55)
                        {
                            climateSelector = 1;
                        }
                        else if (randomForClimate > 55 && randomForClimate <= 85)
                        {
                            climateSelector = 3;
                        }
                        else
                        {
                            climateSelector = 5;
                        }
                    }
                    else
                    {
                        climateSelector = 1;
                    }

                    EncryptedPlayerPrefs.SetInt("DayNight", 0);
                    EncryptedPlayerPrefs.SetInt("ActualClimate", climateSelector);
                    startDay = DateTime.Now;
                    secondDay = startDay.AddDays(1);
                    PlayerPrefs.SetString("EndTime", secondDay.ToString(System.Globalization.CultureInfo.InvariantCulture));
                    for (int i = 0; i < 5; i++)
                    {
                        EncryptedPlayerPrefs.DeleteKey("DailyFishes" + i);
                    }

                    if (EncryptedPlayerPrefs.GetInt("Tutorial") == 9)
                    {
                        weatherButton.StartCoroutine(weatherButton.ActivateBanner());
                    }
                }
            }
            else if (EncryptedPlayerPrefs.GetInt("DayNight") == 1)
            {
                
                // The saved climate is a night one and the clock now reads day, so a day climate
                // is chosen. EndTime is not renewed on this switch, so the 24-hour check keeps
                // counting from its last renewal.
                if (horaInicial >= 600 && horaInicial <= 1759)
                {
                    if (EncryptedPlayerPrefs.GetInt("Tutorial") == 9)
                    {
                        if (randomForClimate <= 55)
                        {
                            climateSelector = 1;
                        }
                        else if (randomForClimate > 55 && randomForClimate <= 85)
                        {
                            climateSelector = 3;
                        }
                        else
                        {
                            climateSelector = 5;
                        }
                    }
                    else
                    {
                        climateSelector = 1;
                    }

                    EncryptedPlayerPrefs.SetInt("DayNight", 0);
                    EncryptedPlayerPrefs.SetInt("ActualClimate", climateSelector);
                    for (int i = 0; i < 5; i++)
                    {
                        EncryptedPlayerPrefs.DeleteKey("DailyFishes" + i);
                    }
                    
                    if (EncryptedPlayerPrefs.GetInt("Tutorial") == 9)
                    {
                        weatherButton.StartCoroutine(weatherButton.ActivateBanner());
                    }
                }
                else if (startDay >= secondDay)
                {
                    // It is still night but the deadline has passed, so a night climate is
                    // rerolled and EndTime restarts from now.
                    if (EncryptedPlayerPrefs.GetInt("Tutorial") == 9)
                    {
                        if (randomForClimate <= 55)
                        {
                            climateSelector = 2;
                        }
                        else if (randomForClimate > 55 && randomForClimate <= 85)
                        {
                            climateSelector = 4;
                        }
                        else
                        {
                            climateSelector = 6;
                        }
                    }
                    else
                    {
                        climateSelector = 2;
                    }

                    EncryptedPlayerPrefs.SetInt("DayNight", 1);
                    EncryptedPlayerPrefs.SetInt("ActualClimate", climateSelector);
                    startDay = DateTime.Now;
                    secondDay = startDay.AddDays(1);
                    PlayerPrefs.SetString("EndTime", secondDay.ToString(System.Globalization.CultureInfo.InvariantCulture));
                    for (int i = 0; i < 5; i++)
                    {
                        EncryptedPlayerPrefs.DeleteKey("DailyFishes" + i);
                    }

                    if (EncryptedPlayerPrefs.GetInt("Tutorial") == 9)
                    {
                        weatherButton.StartCoroutine(weatherButton.ActivateBanner());
                    }
                }
            }
        }
        
        // DailyFish runs on every start, whether or not the climate changed. It rebuilds the pools
        // and either draws or reloads the banner fish.
        DailyFish();
        // DaysLogged is only written in this method when no climate was saved; otherwise the
        // stored count is used.
        dayLogged.AchievementProgressLogic();
        
        // Progress is DaysLogged as a percent of the steps the game service reports for the
        // achievement. For example, 3 days against a 7-step achievement gives 3 / 7 * 100 = 42.86.
        // The double casts keep the fraction from being cut to 0 by integer division.
        double progress1 = (double)EncryptedPlayerPrefs.GetInt("DaysLogged") /
                           (double)NPBinding.GameServices.GetNoOfStepsForCompletingAchievement("7 days already?") * 100;
        
        // The callback for this first report ignores both outcomes; the three reports below log
        // them.
        NPBinding.GameServices.ReportProgressWithGlobalID("7 days already?", progress1, (_success, _error) =>
        {
            if (_success == true)
            {
            }
        });
        
        double progress2 = (double)EncryptedPlayerPrefs.GetInt("DaysLogged") /
                           (double)NPBinding.GameServices.GetNoOfStepsForCompletingAchievement("20 days? cool!") * 100;
        
        NPBinding.GameServices.ReportProgressWithGlobalID("20 days? cool!", progress2, (_success, _error) =>
        {
            if (_success == true)
            {
                Debug.Log("Achievement finished successfully.");
            }
            else
            {
                Debug.Log("Fail to report progress");
            }
        });

        double progress3 = (double)EncryptedPlayerPrefs.GetInt("DaysLogged") /
                           (double)NPBinding.GameServices.GetNoOfStepsForCompletingAchievement("50 days? that’s really something!") * 100;
        
        NPBinding.GameServices.ReportProgressWithGlobalID("50 days? that’s really something!", progress3, (_success, _error) =>
        {
            if (_success == true)
            {
                Debug.Log("Achievement finished successfully.");
            }
            else
            {
                Debug.Log("Fail to report progress");
            }
        });

        double progress4 = (double)EncryptedPlayerPrefs.GetInt("DaysLogged") /
                           (double)NPBinding.GameServices.GetNoOfStepsForCompletingAchievement("That’s a loyal fisherman!") * 100;
        
        NPBinding.GameServices.ReportProgressWithGlobalID("That’s a loyal fisherman!", progress4, (_success, _error) =>
        {
            if (_success == true)
            {
                Debug.Log("Achievement finished successfully.");
            }
            else
            {
                Debug.Log("Fail to report progress");
            }
        });

        // ActualClimate 1 to 6 maps to sprites 0 to 5, and both symbols show the same sprite.
        climateSimbol.sprite = weatherSprite[EncryptedPlayerPrefs.GetInt("ActualClimate") - 1];
        climateSimbol2.sprite = weatherSprite[EncryptedPlayerPrefs.GetInt("ActualClimate") - 1];
    }
    //To use the extra sprites for the fish, that doesn't go in the sprites array in the fishes asset.
    public void AddFishes(GameObject[] newFishes)
    {
        // Copies fish built from child sprites into the fishes entries starting at index 75:
        // newFishes[0] fills fishes[75], newFishes[1] fills fishes[76], and so on. The fishes list
        // must already hold 75 + newFishes.Length entries. Each child becomes one part, and the
        // four arrays are rebuilt to the child count so they stay index-aligned.
        for (int i = 0; i < newFishes.Length; i++)
        {
            fishes[75 + i].sprites = new Sprite[newFishes[i].transform.childCount];
            fishes[75 + i].partName = new string[newFishes[i].transform.childCount];
            fishes[75 + i].assetsPositions = new Vector3[newFishes[i].transform.childCount];
            fishes[75 + i].sortLayer = new int[newFishes[i].transform.childCount];
            
            for (int y = 0; y < newFishes[i].transform.childCount; y++)
            {
                fishes[75 + i].sprites[y] = newFishes[i].transform.GetChild(y).GetComponent<SpriteRenderer>().sprite;
                fishes[75 + i].partName[y] = newFishes[i].transform.GetChild(y).name;
                fishes[75 + i].assetsPositions[y] = newFishes[i].transform.GetChild(y).localPosition;
                // The stored layer is the child's sortingOrder minus 5. DailyFish adds 11 and
                // FillAquarium adds 3 + 6 × slot, so a child at order 7 is stored as 2 and drawn
                // at 13 on the banner.
                fishes[75 + i].sortLayer[y] = newFishes[i].transform.GetChild(y).GetComponent<SpriteRenderer>().sortingOrder - 5;
            }
        }
    }
    //To select a random existing Fish for the day and at the start of days just instantiate the daily fishes. 
    public void DailyFish()
    {
        // Rebuilds the three pools from fishes by comparing each climateNumber with ActualClimate
        // and each rareness with 0 or 1, then fills the five banner slots. If DailyFishes0 is
        // missing, it draws five new fish from the climate pool and saves them; otherwise it
        // reloads the saved five. fishID is both the stored value and an index into fishes, so
        // each fish's fishID must equal its position in the list.
        climateFishes = new List<int>();
        noClimateFishes = new List<int>();
        rareFishes = new List<int>();
        
        for (int i = 0; i < fishes.Count; i++)
        {
            // The pools hold fishID values, not list positions.
            if (fishes[i].climateNumber != EncryptedPlayerPrefs.GetInt("ActualClimate") && fishes[i].rareness == 0)
            {
                noClimateFishes.Add(fishes[i].fishID);
            }
            else if (fishes[i].climateNumber == EncryptedPlayerPrefs.GetInt("ActualClimate") && fishes[i].rareness == 0)
            {
                climateFishes.Add(fishes[i].fishID);
            }
            else if (fishes[i].climateNumber == EncryptedPlayerPrefs.GetInt("ActualClimate") && fishes[i].rareness == 1)
            {
                rareFishes.Add(fishes[i].fishID);
            }
        }
        
        // Only DailyFishes0 is checked; StartClimate deletes all five keys together.
        if (!EncryptedPlayerPrefs.HasKey("DailyFishes0"))
        {
            int[] dailyFishes = new int[5];
            for (int i = 0; i < 5; i++)
            {
                // Each pick is removed from climateFishes right after it is drawn, so the five are
                // distinct. The pool needs at least five fish: with none left, Random.Range(0, 0)
                // returns 0, and indexing the empty list throws ArgumentOutOfRangeException.
                dailyFishes[i] = climateFishes[Random.Range(0, climateFishes.Count)];
                EncryptedPlayerPrefs.SetInt("DailyFishes" + i, dailyFishes[i]);
                // The removal also shapes the pool CaptureFishLogic draws from later in this
                // session: today's daily fish are reached only through the DailyFishes keys, not
                // through climateFishes.
                climateFishes.Remove(dailyFishes[i]);
            }

            for (int i = 0; i < dailyFishes.Length; i++)
            {
                // Clears every part renderer in the slot first, so a fish with fewer parts than
                // the previous one leaves no old sprites behind.
                for (int y = 0; y < weatherBanner.transform.GetChild(7).GetChild(i).GetChild(0).childCount; y++)
                {
                    weatherBanner.transform.GetChild(7).GetChild(i).GetChild(0).GetChild(y).GetComponent<SpriteRenderer>().sprite = null;
                }

                // Copies each part's sprite, position and name from the fish data. The slot needs
                // at least as many child renderers as the fish has parts.
                for (int b = 0; b < fishes[dailyFishes[i]].partName.Length; b++)
                {
                    weatherBanner.transform.GetChild(7).GetChild(i).GetChild(0).GetChild(b).GetComponent<SpriteRenderer>().sprite = fishes[dailyFishes[i]].sprites[b];
                    weatherBanner.transform.GetChild(7).GetChild(i).GetChild(0).GetChild(b).localPosition = fishes[dailyFishes[i]].assetsPositions[b];
                    weatherBanner.transform.GetChild(7).GetChild(i).GetChild(0).GetChild(b).name = fishes[dailyFishes[i]].partName[b];
                    // Fish index 59 gets a fixed scale on part 3; FillAquarium applies the same
                    // case.
                    if (dailyFishes[i] == 59 && b == 3)
                    {
                        weatherBanner.transform.GetChild(7).GetChild(i).GetChild(0).GetChild(b).localScale = new Vector3(1.204f,1.204f,1);
                    }
                    // Adding 11 moves the whole fish into a fixed sorting band and keeps the order
                    // between its parts.
                    weatherBanner.transform.GetChild(7).GetChild(i).GetChild(0).GetChild(b).GetComponent<SpriteRenderer>().sortingOrder = fishes[dailyFishes[i]].sortLayer[b] + 11;
                    // Mirrored fish reuse one sprite for both sides: parts whose name contains
                    // Right are flipped on X. flipX is reset on every other part because slot
                    // renderers are reused.
                    if (fishes[dailyFishes[i]].isMirrored && fishes[dailyFishes[i]].partName[b].Contains("Right"))
                    {
                        weatherBanner.transform.GetChild(7).GetChild(i).GetChild(0).GetChild(b).GetComponent<SpriteRenderer>().flipX = true;
                    }
                    else
                    {
                        weatherBanner.transform.GetChild(7).GetChild(i).GetChild(0).GetChild(b).GetComponent<SpriteRenderer>().flipX = false;
                    }
                }

                char[] fishesCaptured = EncryptedPlayerPrefs.GetString("FishNumbers").ToCharArray();

                // A '0' at the fish's index means not caught, and the fish shows as a black
                // silhouette. Caught fish are set to white by CheckCaughtDaily afterwards.
                if (fishesCaptured[dailyFishes[i]] == '0')
                {
                    SpriteRenderer[] sprRendersDaily = weatherBanner.transform.GetChild(7).GetChild(i).GetChild(0).GetComponentsInChildren<SpriteRenderer>(true);
                    foreach (var x in sprRendersDaily)
                    {
                        x.color = Color.black;
                    }
                }
            }
            // Rereads the keys just written and sets the caught daily fish back to white.
            CheckCaughtDaily();
        }
        else
        {
            // Reload path: the saved five are redrawn without clearing the slots first, and each
            // fish is set explicitly to black or white.
            int[] dailyFishes = new int[5];
            for (int i = 0; i < dailyFishes.Length; i++)
            {
                dailyFishes[i] = EncryptedPlayerPrefs.GetInt("DailyFishes" + i);
            }
            for (int i = 0; i < dailyFishes.Length; i++)
            {
                for (int b = 0; b < fishes[dailyFishes[i]].partName.Length; b++)
                {
                    weatherBanner.transform.GetChild(7).GetChild(i).GetChild(0).GetChild(b).GetComponent<SpriteRenderer>().sprite = fishes[dailyFishes[i]].sprites[b];
                    weatherBanner.transform.GetChild(7).GetChild(i).GetChild(0).GetChild(b).localPosition = fishes[dailyFishes[i]].assetsPositions[b];
                    weatherBanner.transform.GetChild(7).GetChild(i).GetChild(0).GetChild(b).name = fishes[dailyFishes[i]].partName[b];
                    if (dailyFishes[i] == 59 && b == 3)
                    {
                        weatherBanner.transform.GetChild(7).GetChild(i).GetChild(0).GetChild(b).localScale = new Vector3(1.204f,1.204f,1);
                    }
                    weatherBanner.transform.GetChild(7).GetChild(i).GetChild(0).GetChild(b).GetComponent<SpriteRenderer>().sortingOrder = fishes[dailyFishes[i]].sortLayer[b] + 11;
                    if (fishes[dailyFishes[i]].isMirrored && fishes[dailyFishes[i]].partName[b].Contains("Right"))
                    {
                        weatherBanner.transform.GetChild(7).GetChild(i).GetChild(0).GetChild(b).GetComponent<SpriteRenderer>().flipX = true;
                    }
                    else
                    {
                        weatherBanner.transform.GetChild(7).GetChild(i).GetChild(0).GetChild(b).GetComponent<SpriteRenderer>().flipX = false;
                    }
                }

                char[] fishesCaptured = EncryptedPlayerPrefs.GetString("FishNumbers").ToCharArray();

                // Both colours are set here, since a fish caught after the set was drawn must turn
                // from black to white.
                if (fishesCaptured[dailyFishes[i]] == '0')
                {
                    SpriteRenderer[] sprRendersDaily = weatherBanner.transform.GetChild(7).GetChild(i).GetChild(0).GetComponentsInChildren<SpriteRenderer>(true);
                    foreach (var x in sprRendersDaily)
                    {
                        x.color = Color.black;
                    }
                }
                else
                {
                    SpriteRenderer[] sprRendersDaily = weatherBanner.transform.GetChild(7).GetChild(i).GetChild(0).GetComponentsInChildren<SpriteRenderer>(true);
                    foreach (var x in sprRendersDaily)
                    {
                        x.color = Color.white;
                    }
                }
            }
        }
    }
    //Daily fish that have been captured.
    public void CheckCaughtDaily()
    {
        // Whitens the banner slot of each daily fish whose FishNumbers character is not '0'. It
        // only sets white, so calling it again leaves uncaught silhouettes as they are.
        int[] dailyFishes = new int[5];
        char[] fishesCaptured = EncryptedPlayerPrefs.GetString("FishNumbers").ToCharArray();
        
        for (int i = 0; i < dailyFishes.Length; i++)
        {
            dailyFishes[i] = EncryptedPlayerPrefs.GetInt("DailyFishes" + i);
        }

        for (int i = 0; i < dailyFishes.Length; i++)
        {
            // Indexing by fish ID needs FishNumbers to be at least as long as the largest daily
            // fish index.
            if (fishesCaptured[dailyFishes[i]] != '0')
            {
                SpriteRenderer[] sprRendersDaily = weatherBanner.transform.GetChild(7).GetChild(i).GetChild(0).GetComponentsInChildren<SpriteRenderer>(true);
                foreach (var x in sprRendersDaily)
                {
                    x.color = Color.white;
                }
            }
        }
        
    }
    //To fill the aquarium with the daywdream fish selected.
    public void FillAquarium()
    {
        // Shows every caught fish in the tank. Regular fish, with an index below fishes.Count, are
        // drawn into reusable slot children in index order. Indices at or past fishes.Count are
        // counted in getAstronomicals and switch on a dedicated child at that index. FishNumbers
        // is read in ascending order, so all regular fish come first and slot i holds the i-th
        // caught regular fish.
        List<int> fillAquarium = new List<int>();
        var fishesCaptured = EncryptedPlayerPrefs.GetString("FishNumbers").ToCharArray();
        int getAstronomicals = 0;
        for (int i = 0; i < fishesCaptured.Length; i++)
        {
            if (fishesCaptured[i] != '0')
            {
                fillAquarium.Add(i);
                // These indices have no fishes entry to copy sprites from, so they are counted
                // separately and left out of the layout spacing.
                if (i >= fishes.Count)
                {
                    getAstronomicals++;
                }
            }
        }
        
        for (int i = 0; i < fillAquarium.Count; i++)
        {
            if (fillAquarium[i] >= fishes.Count)
            {
                // The dedicated child sits at the fish's own index under the parent, so the
                // hierarchy needs a child at each such index.
                aquariumFishesParent.transform.GetChild(fillAquarium[i]).gameObject.SetActive(true);
                aquariumFishesParent.transform.GetChild(fillAquarium[i]).GetComponent<Animator>().enabled = true;
            }
            else
            {
                aquariumFishesParent.transform.GetChild(i).gameObject.SetActive(true);
                // The slot is wiped and its part scales reset to one before the new fish goes in,
                // because slots are reused between calls and one part may have been scaled.
                for (int x = 0; x < aquariumFishesParent.transform.GetChild(i).GetChild(0).GetChild(0).childCount; x++)
                {
                    aquariumFishesParent.transform.GetChild(i).GetChild(0).GetChild(0).GetChild(x).GetComponent<SpriteRenderer>().sprite = null;
                    aquariumFishesParent.transform.GetChild(i).GetChild(0).GetChild(0).GetChild(x).localScale = Vector3.one;
                }
                for (int y = 0; y < fishes[fillAquarium[i]].partName.Length; y++)
                {
                    aquariumFishesParent.transform.GetChild(i).GetChild(0).GetChild(0).GetChild(y).GetComponent<SpriteRenderer>().sprite = fishes[fillAquarium[i]].sprites[y];
                    aquariumFishesParent.transform.GetChild(i).GetChild(0).GetChild(0).GetChild(y).localPosition = fishes[fillAquarium[i]].assetsPositions[y];
                    aquariumFishesParent.transform.GetChild(i).GetChild(0).GetChild(0).GetChild(y).name = fishes[fillAquarium[i]].partName[y];
                    if (fillAquarium[i] == 59 && y == 3)
                    {
                        aquariumFishesParent.transform.GetChild(i).GetChild(0).GetChild(0).GetChild(y).localScale = new Vector3(1.204f,1.204f,1);
                    }
                    // Each slot gets its own band of six sorting orders, starting at 3: slot 0
                    // adds 3, slot 1 adds 9 and slot 2 adds 15, so later slots draw over earlier
                    // ones.
                    aquariumFishesParent.transform.GetChild(i).GetChild(0).GetChild(0).GetChild(y).GetComponent<SpriteRenderer>().sortingOrder = fishes[fillAquarium[i]].sortLayer[y] + (3 + (6 * i));
                    if (fishes[fillAquarium[i]].isMirrored && fishes[fillAquarium[i]].partName[y].Contains("Right"))
                    {
                        aquariumFishesParent.transform.GetChild(i).GetChild(0).GetChild(0).GetChild(y).GetComponent<SpriteRenderer>().flipX = true;
                    }
                    else
                    {
                        aquariumFishesParent.transform.GetChild(i).GetChild(0).GetChild(0).GetChild(y).GetComponent<SpriteRenderer>().flipX = false;
                    }
                }

                // Position, speed and start height are set only while inTank is false. After that,
                // later calls leave the fish's position alone.
                if (!aquariumFishesParent.transform.GetChild(i).GetComponent<FishBehaviour>().inTank)
                {
                    float _xPosition = 0f; 
                    float _yPosition = 0f;
                    
                    //Si las posiciones de los peces en i son par entonces derecha, si no izquierda.
                    if (i % 2 == 0)
                    {
                        // With n caught regular fish, the first half of the slots fans outward
                        // 1.44 units per pair and the second half steps back in; n / 2 is integer
                        // division. For n = 10, slot 4 gives -9.83 - 2 × 1.44 = -12.71, slot 6
                        // gives -9.83 - 5 × 1.44 + 3 × 1.44 = -12.71, and slot 8 gives -11.27.
                        if (i < ((fillAquarium.Count - getAstronomicals) / 2))
                        {
                            _xPosition = -9.83f - Mathf.Floor(i / 2) * 1.44f;
                        }
                        else
                        {
                            _xPosition = -9.83f - ((fillAquarium.Count - getAstronomicals) / 2 * 1.44f) + Mathf.Floor(i / 2) * 1.44f;
                        }
                    }
                    else
                    {
                        if (i < ((fillAquarium.Count - getAstronomicals) / 2))
                        {
                            // Odd slots mirror the same pattern on the right, starting from +9.83.
                            _xPosition = 9.83f + Mathf.Floor(i / 2) * 1.44f;
                        }
                        else
                        {
                            _xPosition = 9.83f + ((fillAquarium.Count - getAstronomicals) / 2 * 1.44f) - Mathf.Floor(i / 2) * 1.44f;
                        }
                    }
                    // Slots are spread evenly down a 33.689-unit column starting at 3.37. With n =
                    // 10, slot 4 sits at 3.37 - 3.3689 × 4 = -10.11.
                    _yPosition = 3.37f - ((33.689f / (fillAquarium.Count - getAstronomicals)) * i);

                    // Each fish gets its own speed from 0.5 to 1.2, and startHeight records the
                    // row it was placed on.
                    aquariumFishesParent.transform.GetChild(i).GetComponent<FishBehaviour>().speed = UnityEngine.Random.Range(0.5f, 1.2f);
                    aquariumFishesParent.transform.GetChild(i).GetComponent<FishBehaviour>().startHeight = _yPosition;
                    aquariumFishesParent.transform.GetChild(i).localPosition = new Vector3(_xPosition, _yPosition, 0);
                    aquariumFishesParent.transform.GetChild(i).GetComponent<FishBehaviour>().inTank = true;
                }
                // Size follows the capture level in FishNumbers: '1' gives 0.5, '2' gives 0.65 and
                // '3' gives 0.8. Even slots sit on the left and get a negative X scale, which
                // mirrors them to face the other way from the right-side fish.
                if (i % 2 == 0)
                {
                    if (fishesCaptured[fillAquarium[i]] == '1')
                    {
                        aquariumFishesParent.transform.GetChild(i).localScale = new Vector3(-0.5f, 0.5f, 1f);
                    }
                    else if (fishesCaptured[fillAquarium[i]] == '2')
                    {
                        aquariumFishesParent.transform.GetChild(i).localScale = new Vector3(-0.65f, 0.65f, 1f);
                    }
                    else if (fishesCaptured[fillAquarium[i]] == '3')
                    {
                        aquariumFishesParent.transform.GetChild(i).localScale = new Vector3(-0.8f, 0.8f, 1f);
                    }
                }
                else
                {
                    if (fishesCaptured[fillAquarium[i]] == '1')
                    {
                        aquariumFishesParent.transform.GetChild(i).localScale = new Vector3(0.5f, 0.5f, 1f);
                    }
                    else if (fishesCaptured[fillAquarium[i]] == '2')
                    {
                        aquariumFishesParent.transform.GetChild(i).localScale = new Vector3(0.65f, 0.65f, 1f);
                    }
                    else if (fishesCaptured[fillAquarium[i]] == '3')
                    {
                        aquariumFishesParent.transform.GetChild(i).localScale = new Vector3(0.8f, 0.8f, 1f);
                    }
                }

                // The inner animator is enabled only after sprites, position and scale are set.
                aquariumFishesParent.transform.GetChild(i).GetChild(0).GetComponent<Animator>().enabled = true;
            }
        }
    }
    /// <summary>
    /// Rolls what a cast from the given cat slot will catch and saves it under PossibleCaptureFish
    /// and PossibleLevelFish with the slot number appended. Tutorial step 5 yields fish 0 at level
    /// 1, and step 9 rolls from the pools DailyFish built. At any other step, possibleFish and
    /// levelFish keep what the previous call left. In the result, -1 means nothing, an index below
    /// fishes.Count is a regular fish, and fishes.Count + climate - 1 is that climate's legendary.
    /// </summary>
    public void CaptureFishLogic(int catSlot)
    {
        if (EncryptedPlayerPrefs.GetInt("Tutorial") == 5)
        {
            possibleFish = 0;
            levelFish = 1;
        }
        else if (EncryptedPlayerPrefs.GetInt("Tutorial") == 9)
        {
            // Both start at -2 and are overwritten by whichever band below matches.
            randomForFish = -2;
            possibleFish = -2;

            List<int> noCaughtFishes = new List<int>();
            char[] fishesCaptured = EncryptedPlayerPrefs.GetString("FishNumbers").ToCharArray();
            for (int i = 0; i < fishesCaptured.Length - 6; i++)
            {
                if ((int) Char.GetNumericValue(fishesCaptured[i]) == 0)
                {
                    noCaughtFishes.Add((int)fishesCaptured[i]);
                }
            }
            
            // A PowerUp1 charge is used only while iapManager still lists uncaught fish. With no
            // charges, or with an empty list, the normal odds apply.
            if (EncryptedPlayerPrefs.GetInt("PowerUp1") <= 0 || (EncryptedPlayerPrefs.GetInt("PowerUp1") > 0 && iapManager.noCaughtFishes.Count == 0)) 
            { 
                // The odds table depends on two matches against ActualClimate: the slot's bait (0
                // is the basic bait) and the selected cat's value minus 2. Each table has a
                // version for the first 20 rod launches, and that version never yields nothing or
                // a legendary.
                if (EncryptedPlayerPrefs.GetInt("SelectedBait" + catSlot) == 0 &&
                    EncryptedPlayerPrefs.GetInt("CatSelected" + catSlot) - 2 != EncryptedPlayerPrefs.GetInt("ActualClimate")) { 
                    // Basic bait, off-climate cat, first 20 launches, roll 1 to 100: 1-48 daily
                    // fish (48%), 49-80 climate pool (32%), 81-94 rare (14%), 95-100 other
                    // climates (6%).
                    randomForFish = Random.Range(1, 101);
                    if (EncryptedPlayerPrefs.GetInt("RodLaunches") < 21)
                    {
                        if (randomForFish < 49)
                        {
                            // Picks one of the five saved daily keys and loads its fish ID.
                            possibleFish = Random.Range(0, 5);
                            possibleFish = EncryptedPlayerPrefs.GetInt("DailyFishes" + possibleFish);
                        }
                        else if (randomForFish >= 49 && randomForFish < 81)
                        {
                            // Draws from climateFishes as DailyFish left it. An empty pool makes
                            // this index throw, and the same holds for rareFishes and
                            // noClimateFishes below.
                            possibleFish = climateFishes[Random.Range(0, climateFishes.Count)];
                        }
                        else if (randomForFish >= 81 && randomForFish < 95)
                        {
                            possibleFish = rareFishes[Random.Range(0, rareFishes.Count)];
                        }
                        else
                        {
                            possibleFish = Random.Range(0, noClimateFishes.Count);
                            possibleFish = noClimateFishes[possibleFish];
                        }
                    } 
                    else
                    {
                        // From launch 21: 1-41 daily (41%), 42-71 climate (30%), 72 the climate's
                        // legendary (1%), 73-84 rare (12%), 85-90 other climates (6%), 91-100
                        // nothing (10%).
                        if (randomForFish < 42)
                        {
                            possibleFish = Random.Range(0, 5);
                            possibleFish = EncryptedPlayerPrefs.GetInt("DailyFishes" + possibleFish);
                        }
                        else if (randomForFish >= 42 && randomForFish < 72)
                        {
                            possibleFish = climateFishes[Random.Range(0, climateFishes.Count)];
                        }
                        else if (randomForFish == 72)
                        {
                            // Legendaries sit just past the regular list: with 80 regular fish and
                            // climate 3, the index is 80 + 2 = 82.
                            possibleFish = fishes.Count + (EncryptedPlayerPrefs.GetInt("ActualClimate") - 1);
                        }
                        else if (randomForFish > 72 && randomForFish < 85)
                        {
                            possibleFish = rareFishes[Random.Range(0, rareFishes.Count)];
                        }
                        else if (randomForFish >= 85 && randomForFish < 91)
                        {
                            possibleFish = Random.Range(0, noClimateFishes.Count);
                            possibleFish = noClimateFishes[possibleFish];
                        }
                        else
                        {
                            possibleFish = -1;
                        }
                    }
            

                }
                else if (EncryptedPlayerPrefs.GetInt("SelectedBait" + catSlot) == 0 &&
                         EncryptedPlayerPrefs.GetInt("CatSelected" + catSlot) - 2 ==
                         EncryptedPlayerPrefs.GetInt("ActualClimate") ||
                         EncryptedPlayerPrefs.GetInt("SelectedBait" + catSlot) ==
                         EncryptedPlayerPrefs.GetInt("ActualClimate") &&
                         EncryptedPlayerPrefs.GetInt("CatSelected" + catSlot) - 2 !=
                         EncryptedPlayerPrefs.GetInt("ActualClimate"))
                {
                    // Either basic bait with an on-climate cat, or on-climate bait with an
                    // off-climate cat. First 20 launches: 1-52 daily (52%), 53-80 climate (28%),
                    // 81-99 rare (19%), 100 other climates (1%).
                    randomForFish = Random.Range(1, 101);
                    if (EncryptedPlayerPrefs.GetInt("RodLaunches") < 21)
                    {
                        if (randomForFish < 53)
                        {
                            possibleFish = Random.Range(0, 5);
                            possibleFish = EncryptedPlayerPrefs.GetInt("DailyFishes" + possibleFish);
                        }
                        else if (randomForFish >= 53 && randomForFish < 81)
                        {
                            possibleFish = climateFishes[Random.Range(0, climateFishes.Count)];
                        }
                        else if (randomForFish >= 81 && randomForFish < 100)
                        {
                            possibleFish = rareFishes[Random.Range(0, rareFishes.Count)];
                        }
                        else
                        {
                            possibleFish = Random.Range(0, noClimateFishes.Count);
                            possibleFish = noClimateFishes[possibleFish];
                        }
                    }
                    else
                    {
                        // From launch 21: 1-42 daily (42%), 43-59 climate (17%), 60-62 legendary
                        // (3%), 63-88 rare (26%), 89 other climates (1%), 90-100 nothing (11%).
                        if (randomForFish < 43)
                        {
                            possibleFish = Random.Range(0, 5);
                            possibleFish = EncryptedPlayerPrefs.GetInt("DailyFishes" + possibleFish);
                        }
                        else if (randomForFish >= 43 && randomForFish < 60)
                        {
                            possibleFish = climateFishes[Random.Range(0, climateFishes.Count)];
                        }
                        else if (randomForFish >= 60 && randomForFish < 63)
                        {
                            possibleFish = fishes.Count + (EncryptedPlayerPrefs.GetInt("ActualClimate") - 1);
                        }
                        else if (randomForFish >= 63 && randomForFish < 89)
                        {
                            possibleFish = rareFishes[Random.Range(0, rareFishes.Count)];
                        }
                        else if (randomForFish == 89)
                        {
                            possibleFish = Random.Range(0, noClimateFishes.Count);
                            possibleFish = noClimateFishes[possibleFish];
                        }
                        else
                        {
                            possibleFish = -1;
                        }
                    }

                }
                else if (EncryptedPlayerPrefs.GetInt("SelectedBait" + catSlot) ==
                         EncryptedPlayerPrefs.GetInt("ActualClimate") &&
                         EncryptedPlayerPrefs.GetInt("CatSelected" + catSlot) - 2 ==
                         EncryptedPlayerPrefs.GetInt("ActualClimate"))
                {
                    // Bait and cat both match the climate. First 20 launches: 1-44 daily (44%),
                    // 45-49 climate (5%), 50-95 rare (46%), 96-100 other climates (5%).
                    randomForFish = Random.Range(1, 101);
                    if (EncryptedPlayerPrefs.GetInt("RodLaunches") < 21)
                    {
                        if (randomForFish < 45)
                        {
                            possibleFish = Random.Range(0, 5);
                            possibleFish = EncryptedPlayerPrefs.GetInt("DailyFishes" + possibleFish);
                        }
                        else if (randomForFish >= 45 && randomForFish < 50)
                        {
                            possibleFish = climateFishes[Random.Range(0, climateFishes.Count)];
                        }
                        else if (randomForFish >= 50 && randomForFish < 96)
                        {
                            possibleFish = rareFishes[Random.Range(0, rareFishes.Count)];
                        }
                        else
                        {
                            possibleFish = Random.Range(0, noClimateFishes.Count);
                            possibleFish = noClimateFishes[possibleFish];
                        }
                    }
                    else
                    {
                        // From launch 21: 1-40 daily (40%), 41-44 climate (4%), 45-48 legendary
                        // (4%), 49-85 rare (37%), 86-89 other climates (4%), 90-100 nothing (11%).
                        if (randomForFish < 41)
                        {
                            possibleFish = Random.Range(0, 5);
                            possibleFish = EncryptedPlayerPrefs.GetInt("DailyFishes" + possibleFish);
                        }
                        else if (randomForFish >= 41 && randomForFish < 45)
                        {
                            possibleFish = climateFishes[Random.Range(0, climateFishes.Count)];
                        }
                        else if (randomForFish >= 45 && randomForFish < 49)
                        {
                            possibleFish = fishes.Count + (EncryptedPlayerPrefs.GetInt("ActualClimate") - 1);
                        }
                        else if (randomForFish >= 49 && randomForFish < 86)
                        {
                            possibleFish = rareFishes[Random.Range(0, rareFishes.Count)];
                        }
                        else if (randomForFish >= 86 && randomForFish < 90)
                        {
                            possibleFish = Random.Range(0, noClimateFishes.Count);
                            possibleFish = noClimateFishes[possibleFish];
                        }
                        else
                        {
                            possibleFish = -1;
                        }
                    }

                }
                else if (EncryptedPlayerPrefs.GetInt("SelectedBait" + catSlot) != 0 &&
                         EncryptedPlayerPrefs.GetInt("SelectedBait" + catSlot) !=
                         EncryptedPlayerPrefs.GetInt("ActualClimate") &&
                         EncryptedPlayerPrefs.GetInt("CatSelected" + catSlot) - 2 !=
                         EncryptedPlayerPrefs.GetInt("ActualClimate"))
                {
                    // A non-zero, off-climate bait, including the default -1, with an off-climate
                    // cat. First 20 launches: 1-48 daily (48%), 49-80 climate (32%), 81-93 rare
                    // (13%), 94-100 other climates (7%).
                    randomForFish = Random.Range(1, 101);
                    if (EncryptedPlayerPrefs.GetInt("RodLaunches") < 21)
                    {
                        if (randomForFish < 49)
                        {
                            possibleFish = Random.Range(0, 5);
                            possibleFish = EncryptedPlayerPrefs.GetInt("DailyFishes" + possibleFish);
                        }
                        else if (randomForFish >= 49 && randomForFish < 81)
                        {
                            possibleFish = climateFishes[Random.Range(0, climateFishes.Count)];
                        }
                        else if (randomForFish >= 81 && randomForFish < 94)
                        {
                            possibleFish = rareFishes[Random.Range(0, rareFishes.Count)];
                        }
                        else
                        {
                            possibleFish = Random.Range(0, noClimateFishes.Count);
                            possibleFish = noClimateFishes[possibleFish];
                        }
                    }
                    else
                    {
                        // From launch 21: 1-34 daily (34%), 35-58 climate (24%), 59 legendary
                        // (1%), 60-69 rare (10%), 70-74 other climates (5%), 75-100 nothing (26%).
                        if (randomForFish < 35)
                        {
                            possibleFish = Random.Range(0, 5);
                            possibleFish = EncryptedPlayerPrefs.GetInt("DailyFishes" + possibleFish);
                        }
                        else if (randomForFish >= 35 && randomForFish < 59)
                        {
                            possibleFish = climateFishes[Random.Range(0, climateFishes.Count)];
                        }
                        else if (randomForFish == 59)
                        {
                            possibleFish = fishes.Count + (EncryptedPlayerPrefs.GetInt("ActualClimate") - 1);
                        }
                        else if (randomForFish >= 60 && randomForFish < 70)
                        {
                            possibleFish = rareFishes[Random.Range(0, rareFishes.Count)];
                        }
                        else if (randomForFish >= 70 && randomForFish < 75)
                        {
                            possibleFish = Random.Range(0, noClimateFishes.Count);
                            possibleFish = noClimateFishes[possibleFish];
                        }
                        else
                        {
                            possibleFish = -1;
                        }
                    }

                }
                else if (EncryptedPlayerPrefs.GetInt("SelectedBait" + catSlot) != 0 &&
                         EncryptedPlayerPrefs.GetInt("SelectedBait" + catSlot) !=
                         EncryptedPlayerPrefs.GetInt("ActualClimate") &&
                         EncryptedPlayerPrefs.GetInt("CatSelected" + catSlot) - 2 ==
                         EncryptedPlayerPrefs.GetInt("ActualClimate"))
                {
                    // A non-zero, off-climate bait with an on-climate cat. First 20 launches: 1-52
                    // daily (52%), 53-70 climate (18%), 71-99 rare (29%), 100 other climates (1%).
                    randomForFish = Random.Range(1, 101);
                    if (EncryptedPlayerPrefs.GetInt("RodLaunches") < 21)
                    {
                        if (randomForFish < 53)
                        {
                            possibleFish = Random.Range(0, 5);
                            possibleFish = EncryptedPlayerPrefs.GetInt("DailyFishes" + possibleFish);
                        }
                        else if (randomForFish >= 53 && randomForFish < 71)
                        {
                            possibleFish = climateFishes[Random.Range(0, climateFishes.Count)];
                        }
                        else if (randomForFish >= 71 && randomForFish < 100)
                        {
                            possibleFish = rareFishes[Random.Range(0, rareFishes.Count)];
                        }
                        else
                        {
                            possibleFish = Random.Range(0, noClimateFishes.Count);
                            possibleFish = noClimateFishes[possibleFish];
                        }
                    }
                    else
                    {
                        // From launch 21: 1-36 daily (36%), 37-50 climate (14%), 51-52 legendary
                        // (2%), 53-74 rare (22%), 75 other climates (1%), 76-100 nothing (25%).
                        if (randomForFish < 37)
                        {
                            possibleFish = Random.Range(0, 5);
                            possibleFish = EncryptedPlayerPrefs.GetInt("DailyFishes" + possibleFish);
                        }
                        else if (randomForFish >= 37 && randomForFish < 51)
                        {
                            possibleFish = climateFishes[Random.Range(0, climateFishes.Count)];
                        }
                        else if (randomForFish >= 51 && randomForFish < 53)
                        {
                            possibleFish = fishes.Count + (EncryptedPlayerPrefs.GetInt("ActualClimate") - 1);
                        }
                        else if (randomForFish >= 53 && randomForFish < 75)
                        {
                            possibleFish = rareFishes[Random.Range(0, rareFishes.Count)];
                        }
                        else if (randomForFish == 75)
                        {
                            possibleFish = Random.Range(0, noClimateFishes.Count);
                            possibleFish = noClimateFishes[possibleFish];
                        }
                        else
                        {
                            possibleFish = -1;
                        }
                    }

                }

            }
            else
            {
                // Spends one charge and hands out a random fish from iapManager's uncaught list,
                // then removes it so the next charge cannot give the same fish.
                EncryptedPlayerPrefs.SetInt("PowerUp1",EncryptedPlayerPrefs.GetInt("PowerUp1") - 1);
                for (int i = 0; i < iapManager.noCaughtFishes.Count; i++)
                {
                    Debug.Log(iapManager.noCaughtFishes[i]);
                }
                possibleFish = iapManager.noCaughtFishes[Random.Range(0, iapManager.noCaughtFishes.Count)];
                iapManager.noCaughtFishes.Remove(possibleFish);
            }
            
            if (possibleFish != -1)
            {
                // Level roll from 1 to 100: 1-50 gives level 1 (50%) and 51-85 gives level 2
                // (35%). Because 85 is taken by the middle test, level 3 covers 86-100 (15%).
                int _probability = Random.Range(1, 101);
                if (_probability <= 50)
                {
                    levelFish = 1;
                }
                else if (_probability >= 51 && _probability <= 85)
                {
                    levelFish = 2;
                }
                else if (_probability >= 85)
                {
                    levelFish = 3;
                }

                // Any index at or past fishes.Count is set to level 3 whatever the roll gave.
                if (possibleFish >= fishes.Count)
                {
                    levelFish = 3;
                }
            }
        }

        // Runs after every branch, tutorial step 5 included. The first time RodLaunches reaches 20
        // with no FirstLegendary key, the roll is replaced by the current climate's legendary at
        // level 3. Writing the key makes this happen only once.
        if (EncryptedPlayerPrefs.GetInt("RodLaunches") >= 20 &&!EncryptedPlayerPrefs.HasKey("FirstLegendary"))
        {
            EncryptedPlayerPrefs.SetInt("FirstLegendary",1);
            possibleFish = fishes.Count +
                (EncryptedPlayerPrefs.GetInt("ActualClimate") - 1);
            levelFish = 3;
        }
        
        // The keys are per slot, so each cat slot keeps its own pending result; a roll of -1 is
        // saved as it is.
        EncryptedPlayerPrefs.SetInt("PossibleCaptureFish" + catSlot, possibleFish);
        EncryptedPlayerPrefs.SetInt("PossibleLevelFish" + catSlot, levelFish);
    }
}
