/*
 * Drives one cat slot button on a fishing screen through an integer phase. In phase 0 a tap opens
 * a banner with a gem price, in phase 1 a tap opens the gear banner, phase 2 is a timed wait shown
 * in a countdown balloon, and in phase 3 a tap turns the catch into either the garbage banner or a
 * mini game. Progress is kept in EncryptedPlayerPrefs under keys suffixed with catNumber, mainly
 * "IdleTime", a stored end time that lets the wait survive restarts. OnEnable picks the starting
 * phase from "ExtraSlot" and that key. ActivateIdle sets or restores the end time and starts the
 * repeating CountDown, which calls Finish when the seconds run out. Pausing, quitting or disabling
 * during phase 2 replaces the scheduled local notification with one for the seconds that remain.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using VoxelBusters.NativePlugins;

/// <summary>
/// One instance sits on each of three sibling slot objects. ChooseMiniGame and On_TouchUp reach the
/// other slots through transform.parent.parent children 0 to 2, taking the component or collider
/// from each slot's first child, so the hierarchy must keep that shape.
/// </summary>
public class CatsButton : MonoBehaviour
{
    /// <summary>
    /// Local scale captured in Awake. On touch up it restores this button in phase 1, and in phase
    /// 0 it restores the parent's children 1 and 2, which get this object's scale rather than their
    /// own.
    /// </summary>
    Vector3 originalSize;

    /// <summary>
    /// Slot index starting at 1. It is appended to every per-slot preference key, compared with i +
    /// 1 when looping over the three slots, and passed to gear, sell, quit and mini game components
    /// as their slot number.
    /// </summary>
    public int catNumber;
    /// <summary>
    /// Set only by this class. The touch handlers dispatch on it: 0 opens the spot banner, 1 opens
    /// the gear banner, 2 ignores taps, and 3 leads to the garbage banner or a mini game.
    /// </summary>
    [HideInInspector]
    public int phase;

    /// <summary>
    /// ActivateGearBanner (at Tutorial 0) and Finish (at Tutorial 6) start NextNode on this
    /// component, so the coroutine belongs to the tutorial object rather than to this one.
    /// </summary>
    public TutorialButton tutorialButton;
    /// <summary>
    /// Every Collider2D under this object is disabled before a banner or mini game opens, which
    /// blocks taps on the menu behind it.
    /// </summary>
    public GameObject mainMenu;

    /// <summary>
    /// ActivateGearBanner reparents catPuppet under this object at local position zero and scale
    /// 0.9.
    /// </summary>
    public GameObject puppetParent;
    /// <summary>
    /// Many members reach catPuppet's parts by fixed child paths. For example, child 0/0/0/1 holds
    /// the LineBehaviour and LineRenderer, child 0/9/5 is cleared when a catch is ready, and the
    /// last child holds the catnip particle system.
    /// </summary>
    public GameObject catPuppet;
    /// <summary>
    /// Child 2 is the caught fish, shown in phase 3. Child 4 is the buoy, shown during the wait
    /// with a sprite from buoySprites. Child 3/0 is scaled by fish level. The fish Animator uses
    /// the "Pulling" and "Legendary" bools.
    /// </summary>
    public GameObject fish;
    public GameObject fishReel;
    /// <summary>
    /// Child 0 has a "Fade" Animator that is enabled when the slot opens. Child 2/0 is the cat
    /// Animator that takes "Equipped", "Caught", "RandomIdle" and "Touched", and plays "CatIdle",
    /// "CatIdleSinEquipo", "CatCatch" and "CatEyesCatch".
    /// </summary>
    public GameObject catSlot;
    public GameObject gearBanner;
    public GameObject cancelGear;
    public GameObject spotBanner;
    public GameObject catComponents;
    public GameObject storeButton;
    public GameObject readyButton;

    /// <summary>
    /// Its Animator bool "Grow" is set on the first CountDown tick and cleared in Finish. Child 0
    /// holds a ParticleSystem that emits one particle per catnip tick, and child 0/0 holds the text
    /// for the remaining time.
    /// </summary>
    public GameObject timerBallon;
    /// <summary>
    /// Child 0 shows the jewel price through its child 0 text, and child 1 is the alternative shown
    /// when a rewarded ad is ready. The PayCountDown component's jewelCost is kept in step with the
    /// displayed price.
    /// </summary>
    public GameObject paymentTag;

    /// <summary>
    /// ChooseMiniGame fills catSlot, fish, cat, fishId, lineHealth and line, and only then sets
    /// enabled to true.
    /// </summary>
    public MiniGame1 miniGame1Logic;
    /// <summary>
    /// Child 1 holds the line life icons. ChooseMiniGame shows and lays out as many of them as the
    /// line's lineHealth.
    /// </summary>
    public GameObject miniGameInterface;
    public GameObject yesQuitMiniGame;
    public GameObject okSellMiniGame;

    public GameObject sellGarbageButton;
    public GameObject garbageBanner;

    /// <summary>
    /// Two looks are used. An arrow has the parent Animator on, the child Animator off, child scale
    /// 1 and arrowSprite. A warning has the parent Animator off, the child Animator on and
    /// warningSprite, and is shown when a catch becomes ready during Tutorial 9.
    /// </summary>
    public GameObject arrowPuppet;

    public GameObject taskButton;
    public CatnipEffect catnipEffect;

    public Transform BGMainMenu;

    public Sprite arrowSprite;
    public Sprite warningSprite;

    public Animator fadeGear;
    public Animator fadeSpot;
    public Animator fadeGarbage;
    public Animator fadeBlack;

    /// <summary>
    /// Set to "50" or "100" in ActivateSpotBanner depending on ExtraSlot.
    /// </summary>
    public EasyFontTextMesh priceGemSlot;

    /// <summary>
    /// Indexed with the stored "SlotSelectedLine" value minus 1, so line numbers start at 1.
    /// </summary>
    public Sprite[] buoySprites;
    /// <summary>
    /// Re-enabled in ActivateGearBanner only when Tutorial equals 9, after the 0.3 second wait.
    /// </summary>
    public Collider2D[] collidersOn;

    /// <summary>
    /// Each entry in these gear arrays gets gearCat set to catNumber when the gear banner opens, so
    /// later selections apply to this slot. lineSelectedButton also supplies maxLifeLine for the
    /// mini game.
    /// </summary>
    public GearOption[] gearButtons;
    public CatCharacterButton[] catSelectButtons;
    public RodButton[] rodSelectedButton;
    public LineButton[] lineSelectedButton;
    public BaitButton[] baitSelectedButton;

    /// <summary>
    /// ActivateGarbageBanner picks a random index into this array and uses the same index in the
    /// "GarbageName" and "GarbageDescription" localization keys, so sprites and text entries must
    /// line up by position.
    /// </summary>
    public Sprite[] garbageImage;
    /// <summary>
    /// IdleSignal triggers elements 0 and 1, so at least two Animators are needed.
    /// </summary>
    public Animator[] idleSignals;

    /// <summary>
    /// Indexed with "SlotSelectedRod" minus 1 once RodLaunches is 20 or more. The entry is
    /// subtracted from 60 minutes to give the wait length.
    /// </summary>
    public int[] lessCostTime;

    /// <summary>
    /// Captured when a wait starts, resumes, or the app returns from pause. CountDown does not
    /// refresh it, so the time test inside CountDown relies on that earlier value.
    /// </summary>
    private DateTime actualTime;
    /// <summary>
    /// The end of the current wait. It is written to and parsed from the "IdleTime" key in
    /// invariant culture.
    /// </summary>
    public DateTime endTime;

  

    /// <summary>
    /// Whole seconds left in the wait. CountDown and ForceASecond decrement it, clamped to
    /// 0..10000. The notification scheduling code passes it as the delay.
    /// </summary>
    private int timeLeft;
    private string timeString;

    public Camera bgCamera;


    /// <summary>
    /// Handle to the catnip particle system's emission module, assigned in ActivateCatnip.
    /// ChooseMiniGame uses its own local copy instead.
    /// </summary>
    ParticleSystem.EmissionModule emi;

    /// <summary>
    /// Runs before OnEnable, so the preferences are initialized before OnEnable reads "ExtraSlot",
    /// "IdleTime" and "Tutorial".
    /// </summary>
    private void Awake()
    {
        EncryptedPlayerPrefs.Init();
        originalSize = transform.localScale;
        // Requests alert, badge and sound permission once per instance so that later
        // ScheduleLocalNotification calls can show all three.
        NPBinding.NotificationService.RegisterNotificationTypes(NotificationType.Alert | NotificationType.Badge | NotificationType.Sound);

    }

    /// <summary>
    /// Subscribes to touches and sets up the slot. ExtraSlot 0 opens slot 1 only, 1 opens slots 1
    /// and 2, and 2 opens all three. Closed slots get phase 0, the parent Animator and the
    /// IdleSignal loop. Open slots show catSlot and either resume a stored wait or wait for gear in
    /// phase 1. Any other ExtraSlot value only subscribes the touch handlers.
    /// </summary>
    private void OnEnable()
    {
        EasyTouch.On_TouchStart += On_TouchStart;
        EasyTouch.On_TouchUp += On_TouchUp;

        // Only slot 1 is open in this branch.
        if (EncryptedPlayerPrefs.GetInt("ExtraSlot") == 0)
        {
            if (catNumber == 1)
            {
                catSlot.SetActive(true);
                catSlot.transform.GetChild(0).GetComponent<Animator>().SetBool("Fade",true);

                // A stored "IdleTime" means a wait was started earlier, so ActivateIdle resumes it
                // instead of showing the unequipped idle.
                if (EncryptedPlayerPrefs.HasKey("IdleTime" + catNumber.ToString()))
                {
                    ActivateIdle();
                }
                else
                {
                    // Both branches set phase 1. With no "Tutorial" key at all, the idle animation
                    // and the arrow are skipped.
                    if (!EncryptedPlayerPrefs.HasKey("Tutorial"))
                    {
                        phase = 1;

                    }
                    else
                    {
                        phase = 1;

                        if (EncryptedPlayerPrefs.GetInt("Tutorial") == 9)
                        {
                            // Starts the clip at a random normalized point between 0 and 1, so
                            // slots do not animate in step.
                            catSlot.transform.GetChild(2).GetChild(0).GetComponent<Animator>().Play("CatIdleSinEquipo", 0, UnityEngine.Random.Range(0f, 1f));
                            if (EncryptedPlayerPrefs.GetInt("Tutorial") == 9)
                            {
                                // Sets the arrow look: parent Animator on, child Animator off,
                                // child scale back to 1 and arrowSprite. This undoes the warning
                                // look set in ActivateIdle, Finish and OnApplicationPause.
                                arrowPuppet.SetActive(true);
                                arrowPuppet.GetComponent<Animator>().enabled = true;
                                arrowPuppet.transform.GetChild(0).GetComponent<Animator>().enabled = false;
                                arrowPuppet.transform.GetChild(0).localScale = Vector3.one;
                                arrowPuppet.transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = arrowSprite;
                            }
                        }

                    }
                    
                }
            }
            else if (catNumber == 2)
            {
                // Closed slot: a tap will open the spot banner, and the parent Animator with
                // IdleSignal draws attention to it.
                phase = 0;
                transform.parent.GetComponent<Animator>().enabled = true;
                StartCoroutine(IdleSignal());
            }
            else if (catNumber == 3)
            {
                phase = 0;
                transform.parent.GetComponent<Animator>().enabled = true;
                StartCoroutine(IdleSignal());
            }

        }
        else if (EncryptedPlayerPrefs.GetInt("ExtraSlot") == 1)
        {
            // Slots 1 and 2 are open and slot 3 is closed.
            if (catNumber == 1)
            {
                catSlot.SetActive(true);
                catSlot.transform.GetChild(0).GetComponent<Animator>().SetBool("Fade", true);
                if (EncryptedPlayerPrefs.HasKey("IdleTime" + catNumber.ToString()))
                {
                    ActivateIdle();
                }
                else
                {
                    phase = 1;
                    catSlot.transform.GetChild(2).GetChild(0).GetComponent<Animator>().Play("CatIdleSinEquipo", 0, UnityEngine.Random.Range(0f, 1f));
                    if (EncryptedPlayerPrefs.GetInt("Tutorial") == 9)
                    {
                        arrowPuppet.SetActive(true);
                        arrowPuppet.GetComponent<Animator>().enabled = true;
                        arrowPuppet.transform.GetChild(0).GetComponent<Animator>().enabled = false;
                        arrowPuppet.transform.GetChild(0).localScale = Vector3.one;
                        arrowPuppet.transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = arrowSprite;
                    }
                }
                
            }
            else if (catNumber == 2)
            {
                catSlot.SetActive(true);
                // Once the slot is open its collider becomes 2.6 by 3.4 at zero offset, and the
                // parent's children 1 and 2, which are scaled on tap in phase 0, are hidden. Phase
                // 1 is set before ActivateIdle, which may change it to 2 or 3.
                GetComponent<BoxCollider2D>().offset = new Vector2(0f, 0f);
                GetComponent<BoxCollider2D>().size = new Vector2(2.6f, 3.4f);
                catSlot.transform.GetChild(0).GetComponent<Animator>().SetBool("Fade", true);
                phase = 1;
                transform.parent.GetChild(1).gameObject.SetActive(false);
                transform.parent.GetChild(2).gameObject.SetActive(false);

                if (EncryptedPlayerPrefs.HasKey("IdleTime" + catNumber.ToString()))
                {
                    ActivateIdle();
                }
                else
                {
                    catSlot.transform.GetChild(2).GetChild(0).GetComponent<Animator>().Play("CatIdleSinEquipo", 0, UnityEngine.Random.Range(0f, 1f));
                    if (EncryptedPlayerPrefs.GetInt("Tutorial") == 9)
                    {
                        arrowPuppet.SetActive(true);
                        arrowPuppet.GetComponent<Animator>().enabled = true;
                        arrowPuppet.transform.GetChild(0).GetComponent<Animator>().enabled = false;
                        arrowPuppet.transform.GetChild(0).localScale = Vector3.one;
                        arrowPuppet.transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = arrowSprite;
                    }
                }
                
            }
            else if (catNumber == 3)
            {
                phase = 0;
                transform.parent.GetComponent<Animator>().enabled = true;
                StartCoroutine(IdleSignal());
            }
        }
        else if (EncryptedPlayerPrefs.GetInt("ExtraSlot") == 2)
        {
            if (catNumber == 1)
            {
                catSlot.SetActive(true);
                catSlot.transform.GetChild(0).GetComponent<Animator>().SetBool("Fade", true);
                if (EncryptedPlayerPrefs.HasKey("IdleTime" + catNumber.ToString()))
                {
                    ActivateIdle();
                }
                else
                {
                    phase = 1;
                    catSlot.transform.GetChild(2).GetChild(0).GetComponent<Animator>().Play("CatIdleSinEquipo", 0, UnityEngine.Random.Range(0f, 1f));
                    if (EncryptedPlayerPrefs.GetInt("Tutorial") == 9)
                    {
                        arrowPuppet.SetActive(true);
                        arrowPuppet.GetComponent<Animator>().enabled = true;
                        arrowPuppet.transform.GetChild(0).GetComponent<Animator>().enabled = false;
                        arrowPuppet.transform.GetChild(0).localScale = Vector3.one;
                        arrowPuppet.transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = arrowSprite;
                    }
                }

            }
            else if (catNumber == 2)
            {
                catSlot.SetActive(true);
                GetComponent<BoxCollider2D>().offset = new Vector2(0f, 0f);
                GetComponent<BoxCollider2D>().size = new Vector2(2.6f, 3.4f);
                catSlot.transform.GetChild(0).GetComponent<Animator>().SetBool("Fade", true);
                phase = 1;
                transform.parent.GetChild(1).gameObject.SetActive(false);
                transform.parent.GetChild(2).gameObject.SetActive(false);

                if (EncryptedPlayerPrefs.HasKey("IdleTime" + catNumber.ToString()))
                {
                    ActivateIdle();
                }
                else
                {
                    catSlot.transform.GetChild(2).GetChild(0).GetComponent<Animator>().Play("CatIdleSinEquipo", 0, UnityEngine.Random.Range(0f, 1f));
                    if (EncryptedPlayerPrefs.GetInt("Tutorial") == 9)
                    {
                        arrowPuppet.SetActive(true);
                        arrowPuppet.GetComponent<Animator>().enabled = true;
                        arrowPuppet.transform.GetChild(0).GetComponent<Animator>().enabled = false;
                        arrowPuppet.transform.GetChild(0).localScale = Vector3.one;
                        arrowPuppet.transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = arrowSprite;
                    }
                }
                
            }
            else if (catNumber == 3)
            {
                catSlot.SetActive(true);
                GetComponent<BoxCollider2D>().offset = new Vector2(0f, 0f);
                GetComponent<BoxCollider2D>().size = new Vector2(2.6f, 3.4f);
                catSlot.transform.GetChild(0).GetComponent<Animator>().SetBool("Fade", true);
                phase = 1;
                transform.parent.GetChild(1).gameObject.SetActive(false);
                transform.parent.GetChild(2).gameObject.SetActive(false);

                if (EncryptedPlayerPrefs.HasKey("IdleTime" + catNumber.ToString()))
                {
                    ActivateIdle();
                }
                else
                {
                    catSlot.transform.GetChild(2).GetChild(0).GetComponent<Animator>().Play("CatIdleSinEquipo", 0, UnityEngine.Random.Range(0f, 1f));

                    if (EncryptedPlayerPrefs.GetInt("Tutorial") == 9)
                    {
                        arrowPuppet.SetActive(true);
                        arrowPuppet.GetComponent<Animator>().enabled = true;
                        arrowPuppet.transform.GetChild(0).GetComponent<Animator>().enabled = false;
                        arrowPuppet.transform.GetChild(0).localScale = Vector3.one;
                        arrowPuppet.transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = arrowSprite;
                    }
                }
                
            }

        }


       
    }

    /// <summary>
    /// Starts a new wait when "IdleTime" is missing, or resumes the stored one when it exists. Both
    /// paths then compare actualTime with endTime: a passed end time shows the catch in phase 3,
    /// otherwise the cat stays equipped in phase 2. Callers must have chosen a rod and line, since
    /// both stored indices are used with 1 subtracted.
    /// </summary>
    public void ActivateIdle()
    {
        // Resets the puppet speed to 1, undoing the 2 that catnip sets.
        catPuppet.transform.GetChild(0).GetComponent<Animator>().speed = 1f;
        // Shows the line object under this slot's cat before either path runs.
        catSlot.transform.GetChild(2).GetChild(0).GetChild(0).GetChild(0).GetChild(1).gameObject.SetActive(true);
        
        if (!EncryptedPlayerPrefs.HasKey("IdleTime" + catNumber.ToString()))
        {
            // Divisor for the wait. It is 2 when "PowerUp3" equals 1, which halves the durations
            // with integer division.
            int value = 1;
            if (EncryptedPlayerPrefs.GetInt("PowerUp3") == 1)
            {
                value = 2;
            }

                // RodLaunches 0 to 19 selects a fixed number of seconds, growing from 7 to 2700.
                // Negative values match no branch and leave endTime unchanged. From 20 on, the
                // wait is (60 minus lessCostTime[rod-1]) minutes divided by value in integers. For
                // example, an entry of 10 with PowerUp3 gives (60-10)/2 = 25 minutes, and at
                // launch 0 with PowerUp3 the wait is 7/2 = 3 seconds.
                if (EncryptedPlayerPrefs.GetInt("RodLaunches") == 0)
                {
                    //7
                    endTime = DateTime.Now.AddSeconds(7/value);
                }
                else if (EncryptedPlayerPrefs.GetInt("RodLaunches") == 1)
                {
                    //15
                    endTime = DateTime.Now.AddSeconds(15 / value);
                }
                else if (EncryptedPlayerPrefs.GetInt("RodLaunches") == 2)
                {
                    //35
                    endTime = DateTime.Now.AddSeconds(35 / value);
                }
                else if (EncryptedPlayerPrefs.GetInt("RodLaunches") == 3)
                {
                    //60
                    endTime = DateTime.Now.AddSeconds(60 / value);
                }
                else if (EncryptedPlayerPrefs.GetInt("RodLaunches") == 4)
                {
                    //80
                    endTime = DateTime.Now.AddSeconds(80 / value);
                }
                else if (EncryptedPlayerPrefs.GetInt("RodLaunches") == 5)
                {
                    //120
                    endTime = DateTime.Now.AddSeconds(120 / value);
                }
                else if (EncryptedPlayerPrefs.GetInt("RodLaunches") == 6)
                {
                    //180
                    endTime = DateTime.Now.AddSeconds(180 / value);
                }
                else if (EncryptedPlayerPrefs.GetInt("RodLaunches") == 7)
                {
                    //240
                    endTime = DateTime.Now.AddSeconds(240 / value);
                }
                else if (EncryptedPlayerPrefs.GetInt("RodLaunches") == 8)
                {
                    //300
                    endTime = DateTime.Now.AddSeconds(300 / value);
                }
                else if (EncryptedPlayerPrefs.GetInt("RodLaunches") == 9)
                {
                    //360
                    endTime = DateTime.Now.AddSeconds(360 / value);
                }
                else if (EncryptedPlayerPrefs.GetInt("RodLaunches") == 10)
                {
                    //420
                    endTime = DateTime.Now.AddSeconds(420 / value);
                }
                else if (EncryptedPlayerPrefs.GetInt("RodLaunches") == 11)
                {
                    //500
                    endTime = DateTime.Now.AddSeconds(500 / value);
                }
                else if (EncryptedPlayerPrefs.GetInt("RodLaunches") == 12)
                {
                    //600
                    endTime = DateTime.Now.AddSeconds(600 / value);
                }
                else if (EncryptedPlayerPrefs.GetInt("RodLaunches") == 13)
                {
                    //750
                    endTime = DateTime.Now.AddSeconds(750 / value);
                }
                else if (EncryptedPlayerPrefs.GetInt("RodLaunches") == 14)
                {
                    //900
                    endTime = DateTime.Now.AddSeconds(900 / value);
                }
                else if (EncryptedPlayerPrefs.GetInt("RodLaunches") == 15)
                {
                    //1200
                    endTime = DateTime.Now.AddSeconds(1200 / value);
                }
                else if (EncryptedPlayerPrefs.GetInt("RodLaunches") == 16)
                {
                    //1400
                    endTime = DateTime.Now.AddSeconds(1400 / value);
                }
                else if (EncryptedPlayerPrefs.GetInt("RodLaunches") == 17)
                {
                    //1800
                    endTime = DateTime.Now.AddSeconds(1800 / value);
                }
                else if (EncryptedPlayerPrefs.GetInt("RodLaunches") == 18)
                {
                    //2200
                    endTime = DateTime.Now.AddSeconds(2200 / value);
                }
                else if (EncryptedPlayerPrefs.GetInt("RodLaunches") == 19)
                {
                    //2700
                    endTime = DateTime.Now.AddSeconds(2700 / value);
                }
                else if (EncryptedPlayerPrefs.GetInt("RodLaunches") >= 20) 
                {
                    //3600
                    endTime = DateTime.Now.AddMinutes((60 - lessCostTime[EncryptedPlayerPrefs.GetInt("SlotSelectedRod" + catNumber)-1])/ value);
                }


             // Taken after endTime, so the difference is a little under the full wait. With
             // AddSeconds(7), TotalSeconds is slightly below 7 and the int cast in timeLeft gives
             // 6.
             actualTime = DateTime.Now;
                

            // Invariant culture keeps the stored string readable by the DateTime.Parse calls in
            // ActivateIdle, ForceASecond and OnApplicationPause whatever the device locale.
            EncryptedPlayerPrefs.SetString("IdleTime" + catNumber, endTime.ToString(CultureInfo.InvariantCulture));
            phase = 2;
            arrowPuppet.SetActive(false);

            timeLeft = (int)(endTime - actualTime).TotalSeconds;

            // Schedules only when no notification id is stored for this slot. The id is kept so
            // CancelLocalNotification can later replace it.
            if (!EncryptedPlayerPrefs.HasKey("notif" + catNumber.ToString()))
            {
                var notification = CreateNotification(content: "Notif", _fireAfterSec: timeLeft);
                string notificationID = NPBinding.NotificationService.ScheduleLocalNotification(notification);
                EncryptedPlayerPrefs.SetString("notif" + catNumber, notificationID);
            }
           
            // InvokeRepeating adds another repeating call rather than replacing one, so the cancel
            // comes first to keep a single CountDown loop. With catnip the 0.5 second interval
            // removes two of timeLeft's seconds per real second, while the stored end time stays
            // the same. A new wait shows the balloon after 4 seconds.
            CancelInvoke("CountDown");
            if (catnipEffect.effect)
            {
                InvokeRepeating("CountDown", 4f, 0.5f);
            }
            else
            {
                InvokeRepeating("CountDown", 4f, 1f);
            }
            

        }
        else
        {
            // Resume path: the stored end time is parsed back. If the key held an unparsable
            // string, DateTime.Parse would throw here.
            phase = 2;
            endTime = DateTime.Parse(EncryptedPlayerPrefs.GetString("IdleTime" + catNumber), CultureInfo.InvariantCulture);
            catSlot.transform.GetChild(2).GetChild(0).GetComponent<Animator>().Play("CatIdle", 0, UnityEngine.Random.Range(0f, 1f));
            // Points the slot cat's line at the buoy, fish child 4, which is shown below with the
            // sprite for the stored line.
            catSlot.transform.GetChild(2).GetChild(0).GetChild(0).GetChild(0).GetChild(1).GetComponent<LineBehaviour>().bait = fish.transform.GetChild(4);
            actualTime = DateTime.Now;
            timeLeft = (int)(endTime - actualTime).TotalSeconds;
            CancelInvoke("CountDown");
            if (catnipEffect.effect)
            {
                // A resumed wait starts ticking at once, unlike the 4 second delay for a new one.
                InvokeRepeating("CountDown", 0f, 0.5f);
            }
            else
            {
                InvokeRepeating("CountDown", 0f, 1f);
            }
            
            fish.gameObject.SetActive(true);
            fish.transform.GetChild(4).gameObject.SetActive(true);
            fish.transform.GetChild(4).GetComponent<SpriteRenderer>().sprite = buoySprites[EncryptedPlayerPrefs.GetInt("SlotSelectedLine"+catNumber)-1]; ;
        }

        // A new wait is still ahead of actualTime here unless its duration came out as zero. This
        // branch mostly handles a stored end time that has already passed.
        if (actualTime >= endTime)
        {
            // Catch state: the buoy is hidden and its sprite cleared, the caught fish child 2
            // becomes the line's target, the fish pulls, audio clip 2 loops, and the sixth
            // AudioSource on the main camera is raised to pitch 1.5.
            phase = 3;
            fish.gameObject.SetActive(true);

            fish.transform.GetChild(2).gameObject.SetActive(true);
            fish.transform.GetChild(4).gameObject.SetActive(false);
            catPuppet.transform.GetChild(0).GetChild(9).GetChild(5).gameObject.SetActive(false);
            fish.transform.GetChild(4).GetComponent<SpriteRenderer>().sprite = null;

            catPuppet.transform.GetChild(0).GetChild(9).GetChild(5).GetComponent<SpriteRenderer>().sprite = null;
            catPuppet.transform.GetChild(0).GetChild(0).GetChild(0).GetChild(1).GetComponent<LineBehaviour>().bait = fish.transform.GetChild(2);
            fish.GetComponent<Animator>().SetBool("Pulling", true);
            fish.GetComponent<Animator>().Play("IdleFish", 0, UnityEngine.Random.Range(0f, 1f));
            GetComponent<AudioFromAnim>().PlayAudioLoop(2, 0.3f);
            Camera.main.GetComponents<AudioSource>()[5].pitch = 1.5f;

            catSlot.transform.GetChild(2).GetChild(0).GetComponent<Animator>().SetBool("Caught", true);

            // During Tutorial 9 the arrow switches to the warning look to point at the ready
            // catch.
            if (EncryptedPlayerPrefs.GetInt("Tutorial") == 9)
            {
                arrowPuppet.SetActive(true);
                arrowPuppet.GetComponent<Animator>().enabled = false;
                arrowPuppet.transform.GetChild(0).GetComponent<Animator>().enabled = true;
                arrowPuppet.transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = warningSprite;
            }

            // One random offset is shared by layer 0 and layer 1, so body and eyes stay in sync.
            float value = UnityEngine.Random.Range(0f, 1f);
            catSlot.transform.GetChild(2).GetChild(0).GetComponent<Animator>().Play("CatCatch", 0, value);
            catSlot.transform.GetChild(2).GetChild(0).GetComponent<Animator>().Play("CatEyesCatch", 1, value);
        }
        else
        {
            // Still waiting: RandomIdle 2 picks one of the equipped idle variants in the cat
            // Animator.
            phase = 2;

            catSlot.transform.GetChild(2).GetChild(0).GetComponent<Animator>().SetBool("Equipped",true);
            catSlot.transform.GetChild(2).GetChild(0).GetComponent<Animator>().SetInteger("RandomIdle", 2);
        }
    }

    /// <summary>
    /// Cancels the id stored under "notif" plus the slot and removes the key, so ActivateIdle's
    /// check for an existing notification will schedule again. Each rescheduling path here calls
    /// this first and then stores the new id.
    /// </summary>
    public void CancelLocalNotification()
    {
        NPBinding.NotificationService.CancelLocalNotification(EncryptedPlayerPrefs.GetString("notif" + catNumber));
        EncryptedPlayerPrefs.DeleteKey("notif" + catNumber);
    }

    /// <summary>
    /// Builds a one-off notification whose body is the localized text for the content key. iOS gets
    /// an action and badge count 1, Android a title, ticker and large icon, and both get the sound
    /// file. Callers in this class pass only content and a delay in seconds.
    /// </summary>
    CrossPlatformNotification CreateNotification(string content, long _fireAfterSec, eNotificationRepeatInterval _repeatInterval = eNotificationRepeatInterval.NONE, DateTime date = new DateTime())
    {
        CrossPlatformNotification.iOSSpecificProperties _iosProperties = new CrossPlatformNotification.iOSSpecificProperties();
        {
            _iosProperties.HasAction = true;
            _iosProperties.AlertAction = "alert action";
            _iosProperties.BadgeCount = 1;
        }

        CrossPlatformNotification.AndroidSpecificProperties _androidProperties = new CrossPlatformNotification.AndroidSpecificProperties();
        {
            _androidProperties.ContentTitle = "CatFish";
            _androidProperties.TickerText = "ticker ticks over here";
            _androidProperties.LargeIcon = "CatFish_ICON_128.jpg";
        }


        CrossPlatformNotification _notification = new CrossPlatformNotification();
        {
            _notification.AlertBody = LocalizationText.GetText(content);

            // new DateTime() equals DateTime.MinValue. It is the optional parameter's default and
            // serves as "no date given", so the fire date becomes now plus _fireAfterSec. Any
            // other date is used as it is.
            if (date == new DateTime())
            {
                _notification.FireDate = DateTime.Now.AddSeconds(_fireAfterSec);
            }
            else
            {
                _notification.FireDate = date;
            }
            
            _notification.RepeatInterval = _repeatInterval;
            _notification.SoundName = "CatWin.wav";
            _notification.iOSProperties = _iosProperties;
            _notification.AndroidProperties = _androidProperties;
        }

        return _notification;
    }

    /// <summary>
    /// Repeating tick started by InvokeRepeating. On the first tick, while "Grow" is still false,
    /// it opens the balloon and sets up the payment tag. Every tick it then refreshes the ad
    /// choice, decrements and shows timeLeft, updates the jewel price, and calls Finish at zero.
    /// </summary>
    private void CountDown()
    {
        if (!timerBallon.GetComponent<Animator>().GetBool("Grow"))
        {
            // At Tutorial 6 the payment tag is hidden and only the balloon opens.
            if (EncryptedPlayerPrefs.GetInt("Tutorial") == 6)
            {
                paymentTag.gameObject.SetActive(false);
                timerBallon.GetComponent<Animator>().SetBool("Grow", true);
            }
            else
            {
                // Catnip doubles the puppet animation speed while the countdown runs.
                if (catnipEffect.effect)
                {
                    catPuppet.transform.GetChild(0).GetComponent<Animator>().speed = 2f;
                }
                timerBallon.GetComponent<Animator>().SetBool("Grow", true);
                // The tag is hidden when RodLaunches is below 6, but its collider is still enabled
                // on the next line.
                if (EncryptedPlayerPrefs.GetInt("RodLaunches") < 6)
                {
                    paymentTag.gameObject.SetActive(false);
                }

                paymentTag.GetComponent<BoxCollider2D>().enabled = true;

                // The ad option comes up when the slot's launch count modulo 3 equals 2, so on
                // launches 2, 5, 8 and so on. Child 1 replaces child 0 only when the device has a
                // connection and Unity Ads reports the "rewardedVideo" placement ready. Otherwise
                // the jewel price in child 0 is shown.
                if (EncryptedPlayerPrefs.GetInt("RodLaunchCat" + catNumber) % 3 == 2)
                {
                    if (Application.internetReachability != NetworkReachability.NotReachable)
                    {
                        if (UnityEngine.Advertisements.Advertisement.IsReady("rewardedVideo"))
                        {
                            paymentTag.transform.GetChild(0).gameObject.SetActive(false);
                            paymentTag.transform.GetChild(1).gameObject.SetActive(true);
                        }
                        else
                        {
                            paymentTag.transform.GetChild(0).gameObject.SetActive(true);
                            paymentTag.transform.GetChild(1).gameObject.SetActive(false);
                        }
                    }
                    else
                    {
                        paymentTag.transform.GetChild(0).gameObject.SetActive(true);
                        paymentTag.transform.GetChild(1).gameObject.SetActive(false);
                    }
                        
                }
                else
                {
                    paymentTag.transform.GetChild(0).gameObject.SetActive(true);
                    paymentTag.transform.GetChild(1).gameObject.SetActive(false);
                }
            }
        }

        // Repeats the ad check on every tick, so the tag follows changes in connectivity and ad
        // readiness during the wait.
        if (EncryptedPlayerPrefs.GetInt("RodLaunchCat" + catNumber) % 3 == 2)
        {
            if (Application.internetReachability != NetworkReachability.NotReachable)
            {
                if (UnityEngine.Advertisements.Advertisement.IsReady("rewardedVideo"))
                {
                    paymentTag.transform.GetChild(0).gameObject.SetActive(false);
                    paymentTag.transform.GetChild(1).gameObject.SetActive(true);
                }
                else
                {
                    paymentTag.transform.GetChild(0).gameObject.SetActive(true);
                    paymentTag.transform.GetChild(1).gameObject.SetActive(false);
                }
            }
            else
            {
                paymentTag.transform.GetChild(0).gameObject.SetActive(true);
                paymentTag.transform.GetChild(1).gameObject.SetActive(false);
            }
                
        }

        // Clamping keeps the counter between 0 and 10000, so extra ticks after zero do not go
        // negative.
        timeLeft = Mathf.Clamp(timeLeft - 1, 0, 10000);
        // Up to 59 seconds shows a plain number, for example 7 shows as "7". Above that it shows
        // minutes and seconds, for example 125 shows as "02:05" and 3600 as "60:00".
        if (timeLeft <= 59)
        {
            timeString = timeLeft.ToString("D1");
        }
        else
        {
            timeString = (timeLeft / 60).ToString("00") + ":" + (timeLeft % 60).ToString("00");
        }

        timerBallon.transform.GetChild(0).GetChild(0).GetComponent<EasyFontTextMesh>().Text = timeString;

        // Price tiers are 2100 to 3600 seconds for 3 jewels, 900 to 2099 for 2 (the first test
        // already takes 2100 to 3599), and 0 to 899 for 1. For example, 1500 seconds costs 2.
        // Above 3600 none match and the previous price stays.
        if (timeLeft <= 3600 && timeLeft >= 2100)
        {
            paymentTag.transform.GetChild(0).GetChild(0).GetComponent<EasyFontTextMesh>().Text = "3";
            paymentTag.GetComponent<PayCountDown>().jewelCost = 3;
        }
        else if (timeLeft <= 3599 && timeLeft >= 900)
        {
            paymentTag.transform.GetChild(0).GetChild(0).GetComponent<EasyFontTextMesh>().Text = "2";
            paymentTag.GetComponent<PayCountDown>().jewelCost = 2;
        }
        else if (timeLeft <= 899 && timeLeft >= 0)
        {
            paymentTag.transform.GetChild(0).GetChild(0).GetComponent<EasyFontTextMesh>().Text = "1";
            paymentTag.GetComponent<PayCountDown>().jewelCost = 1;
        }

        if (catnipEffect.effect)
        {
            timerBallon.transform.GetChild(0).GetComponent<ParticleSystem>().Emit(1);
        }
        

        // timeLeft reaching 0 is what normally ends the wait, because actualTime is not updated by
        // this method.
        if (actualTime >= endTime || timeLeft == 0)
        {
            Finish();
        }
    }

    /// <summary>
    /// Unsubscribes touches. In phase 2 it replaces the notification with one timed from the
    /// current timeLeft.
    /// </summary>
    private void OnDisable()
    {
        EasyTouch.On_TouchStart -= On_TouchStart;
        EasyTouch.On_TouchUp -= On_TouchUp;

        if (phase == 2)
        {
            CancelLocalNotification();
            var notification = CreateNotification(content: "Notif", _fireAfterSec: timeLeft);
            string notificationID = NPBinding.NotificationService.ScheduleLocalNotification(notification);
            EncryptedPlayerPrefs.SetString("notif" + catNumber, notificationID);
        }

        
       
    }

    /// <summary>
    /// Skips one second of the wait. It updates the display and the jewel price the same way
    /// CountDown does, and also moves the stored "IdleTime" one second earlier, so a later resume
    /// or pause return recomputes the shorter wait. The "IdleTime" key must exist and parse.
    /// </summary>
    public void ForceASecond()
    {
        timeLeft = Mathf.Clamp(timeLeft - 1, 0, 10000);
        if (timeLeft <= 59)
        {
            timeString = timeLeft.ToString("D1");
        }
        else
        {
            timeString = (timeLeft / 60).ToString("00") + ":" + (timeLeft % 60).ToString("00");
        }
        // Emits a particle without checking catnip, unlike CountDown.
        timerBallon.transform.GetChild(0).GetComponent<ParticleSystem>().Emit(1);

        timerBallon.transform.GetChild(0).GetChild(0).GetComponent<EasyFontTextMesh>().Text = timeString;
        EncryptedPlayerPrefs.SetString("IdleTime" + catNumber, DateTime.Parse(EncryptedPlayerPrefs.GetString("IdleTime" + catNumber), CultureInfo.InvariantCulture).AddSeconds(-1).ToString(CultureInfo.InvariantCulture));

        if (timeLeft <= 3600 && timeLeft >= 2100)
        {
            paymentTag.transform.GetChild(0).GetChild(0).GetComponent<EasyFontTextMesh>().Text = "3";
            paymentTag.GetComponent<PayCountDown>().jewelCost = 3;
        }
        else if (timeLeft <= 3599 && timeLeft >= 900)
        {
            paymentTag.transform.GetChild(0).GetChild(0).GetComponent<EasyFontTextMesh>().Text = "2";
            paymentTag.GetComponent<PayCountDown>().jewelCost = 2;
        }
        else if (timeLeft <= 899 && timeLeft >= 0)
        {
            paymentTag.transform.GetChild(0).GetChild(0).GetComponent<EasyFontTextMesh>().Text = "1";
            paymentTag.GetComponent<PayCountDown>().jewelCost = 1;
        }

        if (actualTime >= endTime || timeLeft == 0)
        {
            Finish();
        }
    }

    /// <summary>
    /// Ends a wait. Tutorial 6 and Tutorial 9 each have a branch; other values match neither branch
    /// and no state changes. Both branches call CancelInvoke with no name, which stops every
    /// pending Invoke on this component, then clear the buoy, target the caught fish, shrink the
    /// balloon, and switch the cat from equipped to caught.
    /// </summary>
    public void Finish()
    {

        // Tutorial 6 keeps phase at 2, so a tap still does nothing. The tutorial button is shown
        // and its next node started, leaving the next step to the tutorial flow.
        if (EncryptedPlayerPrefs.GetInt("Tutorial") == 6)
        {
            phase = 2;
            CancelInvoke();
            GetComponent<AudioFromAnim>().PlayAudioLoop(2, 0.3f);
            Camera.main.GetComponents<AudioSource>()[5].pitch = 1.5f;
            fish.gameObject.SetActive(true);
            catPuppet.transform.GetChild(0).GetChild(9).GetChild(5).GetComponent<SpriteRenderer>().sprite = null;
            catPuppet.transform.GetChild(0).GetChild(0).GetChild(0).GetChild(1).GetComponent<LineBehaviour>().bait = fish.transform.GetChild(2);
            fish.transform.GetChild(4).GetComponent<SpriteRenderer>().sprite = null;
            fish.GetComponent<Animator>().SetBool("Pulling", true);

            fish.transform.GetChild(2).gameObject.SetActive(true);
            fish.transform.GetChild(4).gameObject.SetActive(false);
            catPuppet.transform.GetChild(0).GetChild(9).GetChild(5).gameObject.SetActive(false);

            timerBallon.GetComponent<Animator>().SetBool("Grow", false);
            catSlot.transform.GetChild(2).GetChild(0).GetComponent<Animator>().SetBool("Equipped", false);
            catSlot.transform.GetChild(2).GetChild(0).GetComponent<Animator>().SetBool("Caught", true);
            tutorialButton.gameObject.SetActive(true);
            tutorialButton.StartCoroutine(tutorialButton.NextNode());
        }
        else if (EncryptedPlayerPrefs.GetInt("Tutorial") == 9)
        {
            // Tutorial 9 moves to phase 3 and writes "IdleTime" as now. A later ActivateIdle or
            // pause return then finds actualTime at or past endTime and restores the catch state.
            phase = 3;
            CancelInvoke();
            GetComponent<AudioFromAnim>().PlayAudioLoop(2, 0.3f);
            Camera.main.GetComponents<AudioSource>()[5].pitch = 1.5f;
            fish.gameObject.SetActive(true);
            catPuppet.transform.GetChild(0).GetChild(9).GetChild(5).GetComponent<SpriteRenderer>().sprite = null;
            catPuppet.transform.GetChild(0).GetChild(0).GetChild(0).GetChild(1).GetComponent<LineBehaviour>().bait = fish.transform.GetChild(2);
            fish.transform.GetChild(4).GetComponent<SpriteRenderer>().sprite = null;
            fish.GetComponent<Animator>().SetBool("Pulling", true);

            fish.transform.GetChild(2).gameObject.SetActive(true);
            fish.transform.GetChild(4).gameObject.SetActive(false);
            catPuppet.transform.GetChild(0).GetChild(9).GetChild(5).gameObject.SetActive(false);

            timerBallon.GetComponent<Animator>().SetBool("Grow", false);

            if (EncryptedPlayerPrefs.GetInt("Tutorial") == 9)
            {
                arrowPuppet.SetActive(true);
                arrowPuppet.GetComponent<Animator>().enabled = false;
                arrowPuppet.transform.GetChild(0).GetComponent<Animator>().enabled = true;
                arrowPuppet.transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = warningSprite;
            }
            EncryptedPlayerPrefs.SetString("IdleTime" + catNumber, DateTime.Now.ToString(CultureInfo.InvariantCulture));
            catSlot.transform.GetChild(2).GetChild(0).GetComponent<Animator>().SetBool("Equipped", false);
            catSlot.transform.GetChild(2).GetChild(0).GetComponent<Animator>().SetBool("Caught", true);
        }
    }

    /// <summary>
    /// Endless attention loop on a closed slot: wait 8 seconds, trigger the first signal, wait 5,
    /// trigger the second, wait 8, then start a fresh copy, so one cycle lasts 21 seconds. Unity
    /// stops it when the GameObject is deactivated or destroyed, and OnEnable starts it again.
    /// </summary>
    private IEnumerator IdleSignal()
    {
        yield return new WaitForSeconds(8f);
        idleSignals[0].SetTrigger("Toing");

        yield return new WaitForSeconds(5f);
        idleSignals[1].SetTrigger("Toing");

        yield return new WaitForSeconds(8f);
        StartCoroutine(IdleSignal());
    }

    /// <summary>
    /// Opens the gear banner for this slot. It blocks menu taps, points every gear button, the
    /// ready button and the cancel button at catNumber, moves the puppet into the banner, sets the
    /// current tutorial step's tab layout, and after 0.3 seconds restores store access at Tutorial
    /// 9.
    /// </summary>
    public IEnumerator ActivateGearBanner()
    {
        // Colliders are collected before the banner is shown, so only colliders already active
        // under the main menu are disabled.
        Collider2D[] colloff = mainMenu.GetComponentsInChildren<Collider2D>();
        gearBanner.gameObject.SetActive(true);
        // Tutorial step 0 hides two puppet children and advances the tutorial as the banner opens.
        if (EncryptedPlayerPrefs.GetInt("Tutorial") == 0)
        {
            catPuppet.transform.GetChild(4).gameObject.SetActive(false);
            catPuppet.transform.GetChild(5).gameObject.SetActive(false);
            tutorialButton.StartCoroutine(tutorialButton.NextNode());
        }

        for (int i = 0; i <colloff.Length; i++)
        {
            colloff[i].enabled = false;
        }
        for (int i = 0; i < gearButtons.Length; i++)
        {
            gearButtons[i].gearCat = catNumber;
        }
        for (int i = 0; i < catSelectButtons.Length; i++)
        {
            catSelectButtons[i].gearCat = catNumber;
        }
        for (int i = 0; i < rodSelectedButton.Length; i++)
        {
            rodSelectedButton[i].gearCat = catNumber;
        }
        for (int i = 0; i < lineSelectedButton.Length; i++)
        {
            lineSelectedButton[i].gearCat = catNumber;
        }
        for (int i = 0; i < baitSelectedButton.Length; i++)
        {
            baitSelectedButton[i].gearCat = catNumber;
        }

        readyButton.GetComponent<ReadyButton>().gearCat = catNumber;

        catPuppet.transform.parent = puppetParent.transform;
        cancelGear.GetComponent<CancelGear>().SlotCat = catNumber;
        catPuppet.transform.localPosition = Vector3.zero;
        catPuppet.transform.localScale = new Vector3(0.9f, 0.9f, 1f);
        // The puppet's objects move to layer 0 and every sprite renderer is raised by 4 in sorting
        // order. These values are not restored in this class, and the raise adds to whatever order
        // each renderer currently has.
        foreach (Transform child in catPuppet.GetComponentsInChildren<Transform>(true))
        {
            child.gameObject.layer = 0;
        }
        foreach (SpriteRenderer child in catPuppet.GetComponentsInChildren<SpriteRenderer>(true))
        {
            child.sortingOrder += 4;
        }
        catPuppet.transform.GetChild(0).GetChild(0).GetChild(0).GetChild(1).gameObject.layer = 0;
        // The line is drawn by a LineRenderer rather than a SpriteRenderer, so its sorting order
        // is raised separately.
        catPuppet.transform.GetChild(0).GetChild(0).GetChild(0).GetChild(1).GetComponent<LineRenderer>().sortingOrder += 4;

        // The description key joins "CatDescription" with the cat chosen for this slot.
        catComponents.transform.GetChild(2).GetChild(0).GetComponent<EasyFontTextMesh>().Text = LocalizationText.GetText("CatDescription" + EncryptedPlayerPrefs.GetInt("CatSelected" + catNumber));

        gearBanner.transform.parent.gameObject.SetActive(true);
        fadeGear.SetBool("Fade", true);
        GetComponent<AudioFromAnim>().PlayAudioSFX(0, 1f);
        gearBanner.GetComponent<Animator>().SetBool("Grow", true);
        // Points the puppet's line at puppet child 0/9/3 while gear is being chosen.
        catPuppet.transform.GetChild(0).GetChild(0).GetChild(0).GetChild(1).GetComponent<LineBehaviour>().bait = catPuppet.transform.GetChild(0).GetChild(9).GetChild(3);
        // A stored rod value of 0 means no rod, so the puppet stays unequipped.
        if (EncryptedPlayerPrefs.GetInt("SlotSelectedRod" + catNumber) != 0)
        {
            catPuppet.transform.GetChild(0).GetComponent<Animator>().SetBool("Equipped", true);
        }


        // Each tutorial step limits which banner controls respond. With no key, the four tab
        // colliders are disabled. Steps 1 to 5 disable those colliders, enlarge one tab to 1.32
        // and the others to 1.1, hide child 8, and show child 9, 10 or 11. Step 1 enables child
        // 3's button, 2 the first line button, 3 child 10's first child, 4 child 4's button, and 5
        // none.
        if (!EncryptedPlayerPrefs.HasKey("Tutorial"))
            {
            gearBanner.transform.GetChild(1).GetComponent<BoxCollider2D>().enabled = false;
            gearBanner.transform.GetChild(2).GetChild(0).GetComponent<BoxCollider2D>().enabled = false;
            gearBanner.transform.GetChild(3).GetChild(0).GetComponent<BoxCollider2D>().enabled = false;
            gearBanner.transform.GetChild(4).GetChild(0).GetComponent<BoxCollider2D>().enabled = false;
        }
        else if (EncryptedPlayerPrefs.GetInt("Tutorial") == 1)
        {
            gearBanner.transform.GetChild(1).GetComponent<BoxCollider2D>().enabled = false;
            gearBanner.transform.GetChild(1).localScale = new Vector3(1.1f, 1.1f, 1f);
            gearBanner.transform.GetChild(2).GetChild(0).GetComponent<BoxCollider2D>().enabled = false;
            gearBanner.transform.GetChild(2).localScale = new Vector3(1.32f, 1.32f, 1f);
            gearBanner.transform.GetChild(3).GetChild(0).GetComponent<BoxCollider2D>().enabled = true;
            gearBanner.transform.GetChild(3).localScale = new Vector3(1.1f, 1.1f, 1f);
            gearBanner.transform.GetChild(3).GetChild(0).GetChild(0).gameObject.SetActive(true);
            gearBanner.transform.GetChild(3).GetChild(0).GetChild(1).gameObject.SetActive(true);

            gearBanner.transform.GetChild(4).GetChild(0).GetComponent<BoxCollider2D>().enabled = false;

            gearBanner.transform.GetChild(8).gameObject.SetActive(false);
            gearBanner.transform.GetChild(9).gameObject.SetActive(true);

        }
        else if (EncryptedPlayerPrefs.GetInt("Tutorial") == 2)
        {
            gearBanner.transform.GetChild(1).GetComponent<BoxCollider2D>().enabled = false;
            gearBanner.transform.GetChild(1).localScale = new Vector3(1.1f, 1.1f, 1f);
            gearBanner.transform.GetChild(2).GetChild(0).GetComponent<BoxCollider2D>().enabled = false;
            gearBanner.transform.GetChild(2).localScale = new Vector3(1.1f, 1.1f, 1f);
            gearBanner.transform.GetChild(3).GetChild(0).GetComponent<BoxCollider2D>().enabled = false;
            gearBanner.transform.GetChild(3).localScale = new Vector3(1.32f, 1.32f, 1f);
            gearBanner.transform.GetChild(4).GetChild(0).GetComponent<BoxCollider2D>().enabled = false;

            gearBanner.transform.GetChild(8).gameObject.SetActive(false);
            gearBanner.transform.GetChild(10).gameObject.SetActive(true);
            lineSelectedButton[0].GetComponent<BoxCollider2D>().enabled = true;
            lineSelectedButton[0].transform.GetChild(7).gameObject.SetActive(true);
        }
        else if (EncryptedPlayerPrefs.GetInt("Tutorial") == 3)
        {
            gearBanner.transform.GetChild(1).GetComponent<BoxCollider2D>().enabled = false;
            gearBanner.transform.GetChild(1).localScale = new Vector3(1.1f, 1.1f, 1f);
            gearBanner.transform.GetChild(2).GetChild(0).GetComponent<BoxCollider2D>().enabled = false;
            gearBanner.transform.GetChild(2).localScale = new Vector3(1.1f, 1.1f, 1f);
            gearBanner.transform.GetChild(3).GetChild(0).GetComponent<BoxCollider2D>().enabled = false;
            gearBanner.transform.GetChild(3).localScale = new Vector3(1.32f, 1.32f, 1f);
            gearBanner.transform.GetChild(4).GetChild(0).GetComponent<BoxCollider2D>().enabled = false;

            gearBanner.transform.GetChild(8).gameObject.SetActive(false);
            gearBanner.transform.GetChild(10).gameObject.SetActive(true);
            gearBanner.transform.GetChild(10).GetChild(0).GetChild(7).gameObject.SetActive(true);
            gearBanner.transform.GetChild(10).GetChild(0).GetComponent<BoxCollider2D>().enabled = true;
        }
        else if (EncryptedPlayerPrefs.GetInt("Tutorial") == 4)
        {
            gearBanner.transform.GetChild(1).GetComponent<BoxCollider2D>().enabled = false;
            gearBanner.transform.GetChild(1).localScale = new Vector3(1.1f, 1.1f, 1f);
            gearBanner.transform.GetChild(2).GetChild(0).GetComponent<BoxCollider2D>().enabled = false;
            gearBanner.transform.GetChild(2).localScale = new Vector3(1.1f, 1.1f, 1f);
            gearBanner.transform.GetChild(3).GetChild(0).GetComponent<BoxCollider2D>().enabled = false;
            gearBanner.transform.GetChild(3).localScale = new Vector3(1.1f, 1.1f, 1f);
            gearBanner.transform.GetChild(4).GetChild(0).GetComponent<BoxCollider2D>().enabled = true;
            gearBanner.transform.GetChild(4).localScale = new Vector3(1.32f, 1.32f, 1f);
            gearBanner.transform.GetChild(4).GetChild(0).GetChild(0).gameObject.SetActive(true);
            gearBanner.transform.GetChild(4).GetChild(0).GetChild(1).gameObject.SetActive(true);

            gearBanner.transform.GetChild(8).gameObject.SetActive(false);
            gearBanner.transform.GetChild(10).gameObject.SetActive(true);

        }
        else if (EncryptedPlayerPrefs.GetInt("Tutorial") == 5)
        {
            gearBanner.transform.GetChild(1).GetComponent<BoxCollider2D>().enabled = false;
            gearBanner.transform.GetChild(1).localScale = new Vector3(1.1f, 1.1f, 1f);
            gearBanner.transform.GetChild(2).GetChild(0).GetComponent<BoxCollider2D>().enabled = false;
            gearBanner.transform.GetChild(2).localScale = new Vector3(1.1f, 1.1f, 1f);
            gearBanner.transform.GetChild(3).GetChild(0).GetComponent<BoxCollider2D>().enabled = false;
            gearBanner.transform.GetChild(3).localScale = new Vector3(1.1f, 1.1f, 1f);
            gearBanner.transform.GetChild(4).GetChild(0).GetComponent<BoxCollider2D>().enabled = false;
            gearBanner.transform.GetChild(4).localScale = new Vector3(1.32f, 1.32f, 1f);

            gearBanner.transform.GetChild(8).gameObject.SetActive(false);
            gearBanner.transform.GetChild(11).gameObject.SetActive(true);

        }

        // The store button and collidersOn are re-enabled only after this 0.3 second wait and only
        // at Tutorial 9. In other steps they stay as set above.
        yield return new WaitForSeconds(0.3f);


        if (EncryptedPlayerPrefs.HasKey("Tutorial") && EncryptedPlayerPrefs.GetInt("Tutorial") == 9)
        {
            storeButton.GetComponent<BoxCollider2D>().enabled = true;
            for (int i = 0; i < collidersOn.Length; i++)
            {
                collidersOn[i].enabled = true;
            }
        }
        
    }

    /// <summary>
    /// Opens the spot banner. Menu taps are disabled, the price follows ExtraSlot (0 gives "50", 1
    /// gives "100", other values leave the text), the title size follows the plain PlayerPrefs
    /// "language" value, and the banner's own colliders and the store button turn on after 0.3
    /// seconds.
    /// </summary>
    IEnumerator ActivateSpotBanner()
    {
        foreach (var obj in mainMenu.GetComponentsInChildren<Collider2D>())
        {
            obj.enabled = false;
        }
        if (EncryptedPlayerPrefs.GetInt("ExtraSlot") == 0)
        {
            priceGemSlot.Text = "50";
        }
        else if (EncryptedPlayerPrefs.GetInt("ExtraSlot") == 1)
        {
            priceGemSlot.Text = "100";
        }
        spotBanner.transform.parent.gameObject.SetActive(true);
        fadeSpot.SetBool("Fade", true);
        GetComponent<AudioFromAnim>().PlayAudioSFX(0, 1f);
        spotBanner.GetComponent<Animator>().SetBool("Grow", true);

        if (PlayerPrefs.GetInt("language") == 0)
        {
            spotBanner.transform.GetChild(1).GetChild(0).GetComponent<EasyFontTextMesh>().Size = 0.63f;
        }
        else if (PlayerPrefs.GetInt("language") == 1)
        {
            spotBanner.transform.GetChild(1).GetChild(0).GetComponent<EasyFontTextMesh>().Size = 0.5f;
        }
        yield return new WaitForSeconds(0.3f);
        storeButton.GetComponent<BoxCollider2D>().enabled = true;

        spotBanner.transform.GetChild(0).GetComponent<CircleCollider2D>().enabled = true;
        spotBanner.transform.GetChild(1).GetComponent<BoxCollider2D>().enabled = true;
    }

    /// <summary>
    /// Starts catnip. The puppet animates at double speed unless a catch is waiting, particles emit
    /// at 7 per second, and two puppet parts scale to 1.2. In phase 2 CountDown restarts at 0.5
    /// second intervals with no delay, so the remaining time falls twice as fast.
    /// </summary>
    public void ActivateCatnip()
    {
        catnipEffect.StartEffect();
        if (phase != 3)
        {
            catPuppet.transform.GetChild(0).GetComponent<Animator>().speed = 2f;
        }
        catPuppet.transform.GetChild(catPuppet.transform.childCount - 1).gameObject.SetActive(true);
        // EmissionModule is a struct, but in Unity setting rateOverTime through this copy still
        // changes the particle system itself.
        emi = catPuppet.transform.GetChild(catPuppet.transform.childCount - 1).GetComponent<ParticleSystem>().emission;
        emi.rateOverTime = 7f;

        catPuppet.transform.GetChild(0).GetChild(5).GetChild(2).GetChild(0).localScale = new Vector3(1.2f, 1.2f, 1f);
        catPuppet.transform.GetChild(0).GetChild(5).GetChild(4).GetChild(0).localScale = new Vector3(1.2f, 1.2f, 1f);

        if (phase == 2)
        {
            CancelInvoke("CountDown");
            InvokeRepeating("CountDown", 0f, 0.5f);
        }
    }

    /// <summary>
    /// Waits until all catnip particles already emitted are gone, then hides their object. If
    /// particles keep spawning, the wait keeps polling every frame.
    /// </summary>
    public IEnumerator DeactivateCatNip()
    {
        yield return new WaitUntil(() => catPuppet.transform.GetChild(catPuppet.transform.childCount - 1).GetComponent<ParticleSystem>().particleCount == 0);
        catPuppet.transform.GetChild(catPuppet.transform.childCount - 1).gameObject.SetActive(false);
    }

    /// <summary>
    /// Starts catching after a tap in phase 3. A fish id below GameLogic.Instance.fishes.Count runs
    /// the normal mini game. A higher id runs a longer "Legendary" sequence with difficulty fixed
    /// at 3. Both paths stop every slot's timers, fade to black, hand slot, fish, cat, line and
    /// life data to miniGame1Logic, lay out the background and life icons, hide the menu and fade
    /// back in.
    /// </summary>
    private IEnumerator ChooseMiniGame()
    {
        if (EncryptedPlayerPrefs.GetInt("PossibleCaptureFish" + catNumber) < GameLogic.Instance.fishes.Count)
        {
            // Cancels pending invokes on all three slots, which stops every CountDown while the
            // mini game runs.
            for (int i = 0; i < 3; i++)
            {
                transform.parent.parent.GetChild(i).GetChild(0).GetComponent<CatsButton>().CancelInvoke();
            }
            foreach (var obj in mainMenu.GetComponentsInChildren<Collider2D>())
            {
                obj.enabled = false;
            }
            fadeBlack.SetBool("Fade", true);
            GetComponent<AudioFromAnim>().PlayAudioSFX(1, 1f);
            miniGame1Logic.catSlot = catNumber;

            // Mini game type 1 in the puppet Animator, with the end and caught flags cleared.
            catPuppet.transform.GetChild(0).GetComponent<Animator>().SetInteger("miniGame", 1);
            catPuppet.transform.GetChild(0).GetComponent<Animator>().SetBool("EndMinigame", false);
            catPuppet.transform.GetChild(0).GetComponent<Animator>().SetBool("Caught", false);

            // The 1.2 second wait lets the black fade cover the screen before the scene changes
            // underneath.
            yield return new WaitForSeconds(1.2f);
            // Resets the catnip enlargement and turns the catnip particles off.
            catPuppet.transform.GetChild(0).GetChild(5).GetChild(2).GetChild(0).localScale = Vector3.one;
            catPuppet.transform.GetChild(0).GetChild(5).GetChild(4).GetChild(0).localScale = Vector3.one;

            ParticleSystem.EmissionModule emi = catPuppet.transform.GetChild(catPuppet.transform.childCount - 1).GetComponent<ParticleSystem>().emission;
            catPuppet.transform.GetChild(catPuppet.transform.childCount - 1).gameObject.SetActive(false);
            emi.rateOverTime = 0f;
            arrowPuppet.SetActive(false);
            mainMenu.SetActive(false);
            Camera.main.GetComponents<AudioSource>()[5].Stop();
            miniGame1Logic.fish = fish.transform;

            // The reel and fish size follow the fish level: 1 gives 0.7, 2 gives 0.81 and 3 gives
            // 1. Other levels leave the scales unchanged.
            if (EncryptedPlayerPrefs.GetInt("PossibleLevelFish" + catNumber) == 1)
            {
                fishReel.transform.localScale = new Vector3(0.7f, 0.7f, 1);
                fish.transform.GetChild(3).GetChild(0).localScale = new Vector3(0.7f, 0.7f, 1);
            }
            else if (EncryptedPlayerPrefs.GetInt("PossibleLevelFish" + catNumber) == 2)
            {
                fishReel.transform.localScale = new Vector3(0.81f, 0.81f, 1);
                fish.transform.GetChild(3).GetChild(0).localScale = new Vector3(0.81f, 0.81f, 1);
            }
            else if (EncryptedPlayerPrefs.GetInt("PossibleLevelFish" + catNumber) == 3)
            {
                fishReel.transform.localScale = new Vector3(1f, 1f, 1f);
                fish.transform.GetChild(3).GetChild(0).localScale = new Vector3(1f, 1f, 1f);
            }
            GameLogic.Instance.balloons[GameLogic.Instance.tutorialTexts.CatSizeBalloon()].GetComponent<Animator>().SetBool("Grow", false);

            miniGame1Logic.cat = catPuppet.transform.GetChild(0).GetComponent<Animator>();
            miniGame1Logic.fishId = EncryptedPlayerPrefs.GetInt("PossibleCaptureFish" + catNumber);
            // The stored line number starts at 1, so 1 is subtracted to index lineSelectedButton.
            // lineHealth is the number of life icons.
            miniGame1Logic.lineHealth = lineSelectedButton[EncryptedPlayerPrefs.GetInt("SlotSelectedLine" + catNumber)-1].maxLifeLine;
            miniGame1Logic.line = catPuppet.transform.GetChild(0).GetChild(0).GetChild(0).GetChild(1).GetComponent<LineBehaviour>();

            // && binds tighter than ||, so the first test is an iPhone model without "iPhone10",
            // or an aspect of 1.7 to 1.8. Tests run in order and the first match wins. Aspects in
            // the gaps, such as 1.8 to 2.0, match no branch and keep the current positions. Only
            // the 1.40 to 1.44 branch also changes bgCamera's size, to 5.8.
            if (SystemInfo.deviceModel.Contains("iPhone") && !SystemInfo.deviceModel.Contains("iPhone10") || (Camera.main.aspect <= 1.8f) && (Camera.main.aspect >= 1.7f))
            {
                BGMainMenu.GetChild(1).localPosition = new Vector3(6.197f, 0.76f, 0f);
                BGMainMenu.GetChild(2).localPosition = new Vector3(0f, 0.073f, 0f);
                BGMainMenu.GetChild(3).localPosition = new Vector3(0f, 0.073f, 0f);
                BGMainMenu.GetChild(4).localPosition = new Vector3(-9.66f, -0.04f, 0f);
                BGMainMenu.GetChild(5).localPosition = new Vector3(0f, -4.13f, 0f);
                BGMainMenu.GetChild(6).localPosition = new Vector3(0f, -3.6f, 0f);
                BGMainMenu.GetChild(7).localPosition = new Vector3(-5.347f, -2.47f, 0f);
                BGMainMenu.GetChild(8).localPosition = new Vector3(-6.247f, -3.72f, 0f);
                BGMainMenu.GetChild(14).localPosition = new Vector3(7.59f, -0.94f, 0f);
            }
            else if ((Camera.main.aspect >= 1.6f) && (Camera.main.aspect <= 1.610f))
            {
                BGMainMenu.GetChild(1).localPosition = new Vector3(6.197f, 0.76f, 0f);
                BGMainMenu.GetChild(2).localPosition = new Vector3(0f, 0.073f, 0f);
                BGMainMenu.GetChild(3).localPosition = new Vector3(0f, 0.073f, 0f);
                BGMainMenu.GetChild(4).localPosition = new Vector3(-9.66f, -0.04f, 0f);
                BGMainMenu.GetChild(5).localPosition = new Vector3(0f, -4.13f, 0f);
                BGMainMenu.GetChild(6).localPosition = new Vector3(0f, -3.6f, 0f);
                BGMainMenu.GetChild(7).localPosition = new Vector3(-5.347f, -2.47f, 0f);
                BGMainMenu.GetChild(8).localPosition = new Vector3(-6.247f, -4.06f, 0f);
                BGMainMenu.GetChild(14).localPosition = new Vector3(7.59f, -0.94f, 0f);
            }
            else if ((Camera.main.aspect >= 1.62f) && (Camera.main.aspect <= 1.68f))
            {
                BGMainMenu.GetChild(1).localPosition = new Vector3(6.197f, 0.76f, 0f);
                BGMainMenu.GetChild(2).localPosition = new Vector3(0f, 0.073f, 0f);
                BGMainMenu.GetChild(3).localPosition = new Vector3(0f, 0.073f, 0f);
                BGMainMenu.GetChild(4).localPosition = new Vector3(-9.66f, -0.04f, 0f);
                BGMainMenu.GetChild(5).localPosition = new Vector3(0f, -4.13f, 0f);
                BGMainMenu.GetChild(6).localPosition = new Vector3(0f, -3.6f, 0f);
                BGMainMenu.GetChild(7).localPosition = new Vector3(-5.347f, -2.47f, 0f);
                BGMainMenu.GetChild(8).localPosition = new Vector3(-6.247f, -4.06f, 0f);
                BGMainMenu.GetChild(14).localPosition = new Vector3(7.59f, -0.94f, 0f);
            }
            else if (Camera.main.aspect >= 2f && (Camera.main.aspect < 2.05f || Camera.main.aspect > 2.06f) && !SystemInfo.deviceModel.Contains("iPhone10"))
            {
                BGMainMenu.GetChild(1).localPosition = new Vector3(6.03f, -0.65f, 0f);
                BGMainMenu.GetChild(2).localPosition = new Vector3(0f, 0.073f, 0f);
                BGMainMenu.GetChild(3).localPosition = new Vector3(0f, 0.83f, 0f);
                BGMainMenu.GetChild(4).localPosition = new Vector3(-8.63f, -0.77f, 0f);
                BGMainMenu.GetChild(5).localPosition = new Vector3(0f, -4.07f, 0f);
                BGMainMenu.GetChild(6).localPosition = new Vector3(0f, -3.56f, 0f);
                BGMainMenu.GetChild(7).localPosition = new Vector3(-5.46f, -2.5f, 0f);
                BGMainMenu.GetChild(8).localPosition = new Vector3(-1.34f, -4.01f, 0f);
                BGMainMenu.GetChild(14).localPosition = new Vector3(8.37f, -0.94f, 0f);
            }
            else if ((Camera.main.aspect >= 2.05f) && (Camera.main.aspect <= 2.06f))
            {
                BGMainMenu.GetChild(1).localPosition = new Vector3(6.11f, -0.84f, 0f);
                BGMainMenu.GetChild(2).localPosition = new Vector3(0f, 0.073f, 0f);
                BGMainMenu.GetChild(3).localPosition = new Vector3(0f, -0.49f, 0f);
                BGMainMenu.GetChild(4).localPosition = new Vector3(-10.22f, -0.04f, 0f);
                BGMainMenu.GetChild(5).localPosition = new Vector3(0f, -4.19f, 0f);
                BGMainMenu.GetChild(6).localPosition = new Vector3(0f, -3.6f, 0f);
                BGMainMenu.GetChild(7).localPosition = new Vector3(-5.347f, -2.47f, 0f);
                BGMainMenu.GetChild(8).localPosition = new Vector3(-6.247f, -3.63f, 0f);
                BGMainMenu.GetChild(14).localPosition = new Vector3(8.35f, -0.94f, 0f);
            }
            else if (SystemInfo.deviceModel.Contains("iPhone10"))
            {
                BGMainMenu.GetChild(1).localPosition = new Vector3(7.91f, -0.65f, 0f);
                BGMainMenu.GetChild(2).localPosition = new Vector3(0f, 0.073f, 0f);
                BGMainMenu.GetChild(3).localPosition = new Vector3(0f, 0.79f, 0f);
                BGMainMenu.GetChild(4).localPosition = new Vector3(-11.21f, -0.04f, 0f);
                BGMainMenu.GetChild(5).localPosition = new Vector3(0f, -4.22f, 0f);
                BGMainMenu.GetChild(6).localPosition = new Vector3(0f, -3.66f, 0f);
                BGMainMenu.GetChild(7).localPosition = new Vector3(-5.347f, -2.47f, 0f);
                BGMainMenu.GetChild(8).localPosition = new Vector3(-6.247f, -3.84f, 0f);
                BGMainMenu.GetChild(14).localPosition = new Vector3(10f, -0.94f, 0f);
            }
            else if (SystemInfo.deviceModel.Contains("iPad") || ((Camera.main.aspect >= 1.3f) && (Camera.main.aspect <= 1.39f)))
            {
                BGMainMenu.GetChild(1).localPosition = new Vector3(5.66f, -0.07f, 0f);
                BGMainMenu.GetChild(2).localPosition = new Vector3(0f, 0.073f, 0f);
                BGMainMenu.GetChild(3).localPosition = new Vector3(0f, 1.2f, 0f);
                BGMainMenu.GetChild(4).localPosition = new Vector3(-8.61f, -0.04f, 0f);
                BGMainMenu.GetChild(5).localPosition = new Vector3(0f, -4.22f, 0f);
                BGMainMenu.GetChild(6).localPosition = new Vector3(0f, -3.75f, 0f);
                BGMainMenu.GetChild(7).localPosition = new Vector3(-5.347f, -2.47f, 0f);
                BGMainMenu.GetChild(8).localPosition = new Vector3(-6.247f, -4.48f, 0f);
                BGMainMenu.GetChild(14).localPosition = new Vector3(6.81f, -0.94f, 0f);
            }
            else if ((Camera.main.aspect >= 1.400f) && (Camera.main.aspect <= 1.440f))
            {
                BGMainMenu.GetChild(1).localPosition = new Vector3(5.66f, -0.07f, 0f);
                BGMainMenu.GetChild(2).localPosition = new Vector3(0f, 0.073f, 0f);
                BGMainMenu.GetChild(3).localPosition = new Vector3(0f, 1.2f, 0f);
                BGMainMenu.GetChild(4).localPosition = new Vector3(-8.61f, -0.04f, 0f);
                BGMainMenu.GetChild(5).localPosition = new Vector3(0f, -4.22f, 0f);
                BGMainMenu.GetChild(6).localPosition = new Vector3(0f, -3.75f, 0f);
                BGMainMenu.GetChild(7).localPosition = new Vector3(-5.347f, -2.47f, 0f);
                BGMainMenu.GetChild(8).localPosition = new Vector3(-6.247f, -4.48f, 0f);
                BGMainMenu.GetChild(14).localPosition = new Vector3(6.81f, -0.94f, 0f);
                this.bgCamera.orthographicSize = 5.8f;
            }

            // Enabled only after all the fields it needs have been assigned above.
            miniGame1Logic.enabled = true;
            BGMainMenu.GetChild(14).gameObject.SetActive(true);
            fish.transform.localPosition = new Vector3(6.54f, -3.093f, 0f);
            yesQuitMiniGame.GetComponent<YesQuit>().catSlot = catNumber;
            okSellMiniGame.GetComponent<OkSellButton>().catSlot = catNumber;
            // "FishNumbers" holds one digit per fish id, and the caught fish's id indexes it. sell
            // is set when that digit is not '0' and the fish level is at most the digit. For
            // example, digit '2' with level 2 sets sell, and level 3 leaves sell as it was, since
            // false is never assigned here.
            var fishCapture = EncryptedPlayerPrefs.GetString("FishNumbers").ToCharArray();
            okSellMiniGame.GetComponent<OkSellButton>().difficulty = EncryptedPlayerPrefs.GetInt("PossibleLevelFish" + catNumber);
            if (EncryptedPlayerPrefs.GetInt("PossibleLevelFish" + catNumber) <= char.GetNumericValue(fishCapture[EncryptedPlayerPrefs.GetInt("PossibleCaptureFish" + catNumber)]) && fishCapture[EncryptedPlayerPrefs.GetInt("PossibleCaptureFish" + catNumber)] != '0')
            {
                okSellMiniGame.GetComponent<OkSellButton>().sell = true;
            }
            if(EncryptedPlayerPrefs.GetInt("Tutorial") == 6)
            {
                catPuppet.transform.GetChild(4).gameObject.SetActive(false);
                catPuppet.transform.GetChild(5).gameObject.SetActive(false);
            }
            // BGMainMenu child 15 holds one object per slot at indices 0 to 2, with a partner at
            // i+3. Other slots' pairs are hidden, and this slot's object is moved to the mini game
            // position.
            for (int i = 0; i < 3; i++)
            {
                if (i + 1 != catNumber)
                {
                    BGMainMenu.GetChild(15).GetChild(i).gameObject.SetActive(false);
                    BGMainMenu.GetChild(15).GetChild(i + 3).gameObject.SetActive(false);
                }
                else
                {
                    BGMainMenu.GetChild(15).GetChild(i).transform.localPosition = new Vector3(-4.99f, -1.505f, 0f);
                    BGMainMenu.GetChild(15).GetChild(i).GetChild(0).localPosition = new Vector3(0.02f, -0.25f, 0f);
                }
            }
            // Shows the first lineHealth icons centred in a row at y -4.459 with 0.79 spacing and
            // hides the rest. For 4 icons: -1.185, -0.395, 0.395, 1.185. For 3 icons: -3/2
            // truncates to -1, giving -0.79, 0 and 0.79.
            for (int i = 0; i < miniGameInterface.transform.GetChild(1).childCount; i++)
            {
                if (i < miniGame1Logic.lineHealth)
                {
                    if (miniGame1Logic.lineHealth % 2 == 0)
                    {
                        if (i < (miniGame1Logic.lineHealth / 2))
                        {
                            miniGameInterface.transform.GetChild(1).GetChild(i).localPosition = new Vector3(-0.395f - (((miniGame1Logic.lineHealth / 2)) - 1) * 0.79f + (0.79f) * i, -4.459f, 0f);
                        }
                        else
                        {
                            miniGameInterface.transform.GetChild(1).GetChild(i).localPosition = new Vector3(0.395f + ((i - (miniGame1Logic.lineHealth / 2))) * 0.79f, -4.459f, 0f);
                        }

                    }
                    else
                    {
                        if (i < (miniGame1Logic.lineHealth / 2))
                        {
                            miniGameInterface.transform.GetChild(1).GetChild(i).localPosition = new Vector3((-miniGame1Logic.lineHealth / 2) * 0.79f + 0.79f * i, -4.459f, 0f);
                        }
                        else
                        {
                            miniGameInterface.transform.GetChild(1).GetChild(i).localPosition = new Vector3(0.79f * (i - (miniGame1Logic.lineHealth / 2)), -4.459f, 0f);
                        }
                    }
                    miniGameInterface.transform.GetChild(1).GetChild(i).gameObject.SetActive(true);
                }
                else
                {
                    miniGameInterface.transform.GetChild(1).GetChild(i).gameObject.SetActive(false);
                }
            }
            // With music on, the GameLogic loop is stopped and started again as a new enumerator.
            // The other path below only stops it.
            if (PlayerPrefs.GetInt("music") == 1)
            {
                GameLogic.Instance.StopCoroutine(GameLogic.Instance.musicLoop);
                GameLogic.Instance.musicLoop = GameLogic.Instance.MusicLoop();
                GameLogic.Instance.StartCoroutine(GameLogic.Instance.musicLoop);
            }
            catPuppet.transform.GetChild(0).GetChild(5).GetComponent<ParticleSystemRenderer>().enabled = true;
            miniGameInterface.SetActive(true);

            fadeBlack.SetBool("Fade", false);
        }
        else
        {
            // Large-catch path for a fish id not below the fish count. Only this path sets the
            // "Legendary" fish flag and speeds up background animations.
            for (int i = 0; i < 3; i++)
            {
                transform.parent.parent.GetChild(i).GetChild(0).GetComponent<CatsButton>().CancelInvoke();
            }
            foreach (var obj in mainMenu.GetComponentsInChildren<Collider2D>())
            {
                obj.enabled = false;
            }
            catPuppet.transform.GetChild(0).GetComponent<Animator>().SetInteger("miniGame", 3);
            catPuppet.transform.GetChild(0).GetComponent<Animator>().SetBool("Caught", false);

            // Polls every frame and continues only once layer 0 of the puppet Animator is in the
            // "BigCatchPull" state.
            yield return new WaitUntil(() => catPuppet.transform.GetChild(0).GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("BigCatchPull"));
            catPuppet.transform.GetChild(0).GetComponent<Animator>().SetBool("EndMinigame", false);

            fish.GetComponent<Animator>().SetBool("Legendary", true);
            yield return new WaitForSeconds(2f);
            // Squashes the puppet to 1.08 by 0.92 for the catch moment, hides two of the parent's
            // children, and shows puppet child 0/10. The scale returns to 1 after the fade.
            catPuppet.transform.localScale = new Vector3(1.08f, 0.92f, 1f);
            catPuppet.transform.parent.GetChild(0).gameObject.SetActive(false);
            catPuppet.transform.parent.GetChild(1).gameObject.SetActive(false);
            catPuppet.transform.GetChild(0).GetChild(10).gameObject.SetActive(true);
            GetComponent<AudioFromAnim>().PlayAudioSFX(3, 1f);
            fish.GetComponent<Animator>().SetBool("Legendary", false);
            yield return new WaitForSeconds(0.3f);
            fadeBlack.SetBool("Fade", true);
            yield return new WaitForSeconds(1.2f);

            catPuppet.transform.GetChild(0).GetChild(5).GetChild(2).GetChild(0).localScale = Vector3.one;
            catPuppet.transform.GetChild(0).GetChild(5).GetChild(4).GetChild(0).localScale = Vector3.one;
            ParticleSystem.EmissionModule emi = catPuppet.transform.GetChild(catPuppet.transform.childCount - 1).GetComponent<ParticleSystem>().emission;
            catPuppet.transform.GetChild(catPuppet.transform.childCount - 1).gameObject.SetActive(false);
            emi.rateOverTime = 0f;
            arrowPuppet.SetActive(false);
            Camera.main.GetComponents<AudioSource>()[5].Stop();
            miniGame1Logic.catSlot = catNumber;
            miniGame1Logic.fish = fish.transform;

            yield return new WaitForSeconds(0.3f);
            catPuppet.GetComponent<Animator>().enabled = true;
            catPuppet.transform.localScale = new Vector3(1f, 1f, 1f);

            // Background changes for this path: child 18 and child 16 are shown, child 7 is moved
            // out to x -100, the animators under children 8 and 6 run ten times faster and those
            // under child 3 twice as fast, and child 10's particle x velocity doubles. The
            // multiplications build on the current values.
            BGMainMenu.GetChild(18).gameObject.SetActive(true);
            BGMainMenu.GetChild(7).transform.localPosition = new Vector3(-100f, 0f, 0f);

            for (int i = 0; i < BGMainMenu.GetChild(8).childCount; i++)
            {
                BGMainMenu.GetChild(8).GetChild(i).GetComponent<Animator>().speed *= 10f;
            }
            for (int i = 0; i < BGMainMenu.GetChild(6).childCount; i++)
            {
                BGMainMenu.GetChild(6).GetChild(i).GetComponent<Animator>().speed *= 10f;
            }
            for (int i = 0; i < BGMainMenu.GetChild(3).GetChild(0).childCount; i++)
            {
                BGMainMenu.GetChild(3).GetChild(0).GetChild(i).GetChild(0).GetComponent<Animator>().speed *= 2f;
            }
            BGMainMenu.GetChild(16).gameObject.SetActive(true);
            ParticleSystem.VelocityOverLifetimeModule velOverLifeTime = BGMainMenu.GetChild(10).GetComponent<ParticleSystem>().velocityOverLifetime;
            // velocityOverLifetime.x is a MinMaxCurve. Reading its constant and assigning the
            // doubled value back through the module updates the particle system.
            velOverLifeTime.x = velOverLifeTime.x.constant * 2f;


            // These four assignments are repeated after the balloon call below with the same
            // values.
            miniGame1Logic.cat = catPuppet.transform.GetChild(0).GetComponent<Animator>();
            miniGame1Logic.fishId = EncryptedPlayerPrefs.GetInt("PossibleCaptureFish" + catNumber);
            miniGame1Logic.lineHealth = lineSelectedButton[EncryptedPlayerPrefs.GetInt("SlotSelectedLine" + catNumber) - 1].maxLifeLine;
            miniGame1Logic.line = catPuppet.transform.GetChild(0).GetChild(0).GetChild(0).GetChild(1).GetComponent<LineBehaviour>();

            GameLogic.Instance.balloons[GameLogic.Instance.tutorialTexts.CatSizeBalloon()].GetComponent<Animator>().SetBool("Grow", false);

            miniGame1Logic.cat = catPuppet.transform.GetChild(0).GetComponent<Animator>();
            miniGame1Logic.fishId = EncryptedPlayerPrefs.GetInt("PossibleCaptureFish" + catNumber);
            miniGame1Logic.lineHealth = lineSelectedButton[EncryptedPlayerPrefs.GetInt("SlotSelectedLine" + catNumber) - 1].maxLifeLine;
            miniGame1Logic.line = catPuppet.transform.GetChild(0).GetChild(0).GetChild(0).GetChild(1).GetComponent<LineBehaviour>();

            // Same device and aspect test order as the normal path. Each branch also starts the
            // mountains animation from its midpoint, enables child 14's Animator, and sets
            // bgCamera's size to 6, or 7 for the iPad and 1.3 to 1.43 aspect branches.
            if (SystemInfo.deviceModel.Contains("iPhone") && !SystemInfo.deviceModel.Contains("iPhone10") || (Camera.main.aspect <= 1.8f) && (Camera.main.aspect >= 1.7f))
            {
                BGMainMenu.GetChild(1).localPosition = new Vector3(6.197f, 0.76f, 0f);
                BGMainMenu.GetChild(2).localPosition = new Vector3(0f, 0.073f, 0f);
                BGMainMenu.GetChild(3).localPosition = new Vector3(0f, 0.073f, 0f);
                BGMainMenu.GetChild(4).GetComponent<Animator>().enabled = true;
                BGMainMenu.GetChild(4).GetComponent<Animator>().Play("MountainsAnimation", 0, 0.5f);
                BGMainMenu.GetChild(5).localPosition = new Vector3(0f, -4.13f, 0f);
                BGMainMenu.GetChild(6).localPosition = new Vector3(0f, -3.6f, 0f);
                BGMainMenu.GetChild(8).localPosition = new Vector3(-6.247f, -4.74f, 0f);
                BGMainMenu.GetChild(14).GetComponent<Animator>().enabled = true;
                this.bgCamera.orthographicSize = 6f;
            }
            else if ((Camera.main.aspect >= 1.6f) && (Camera.main.aspect <= 1.610f))
            {
                BGMainMenu.GetChild(1).localPosition = new Vector3(6.197f, 0.76f, 0f);
                BGMainMenu.GetChild(2).localPosition = new Vector3(0f, 0.073f, 0f);
                BGMainMenu.GetChild(3).localPosition = new Vector3(0f, 0.073f, 0f);
                BGMainMenu.GetChild(4).GetComponent<Animator>().enabled = true;
                BGMainMenu.GetChild(4).GetComponent<Animator>().Play("MountainsAnimation", 0, 0.5f);
                BGMainMenu.GetChild(5).localPosition = new Vector3(0f, -4.13f, 0f);
                BGMainMenu.GetChild(6).localPosition = new Vector3(0f, -3.6f, 0f);
                BGMainMenu.GetChild(8).localPosition = new Vector3(-6.247f, -4.98f, 0f);
                BGMainMenu.GetChild(14).GetComponent<Animator>().enabled = true;
                this.bgCamera.orthographicSize = 6f;
            }
            else if ((Camera.main.aspect >= 1.62f) && (Camera.main.aspect <= 1.68f))
            {
                BGMainMenu.GetChild(1).localPosition = new Vector3(6.197f, 0.76f, 0f);
                BGMainMenu.GetChild(2).localPosition = new Vector3(0f, 0.073f, 0f);
                BGMainMenu.GetChild(3).localPosition = new Vector3(0f, 0.073f, 0f);
                BGMainMenu.GetChild(4).GetComponent<Animator>().enabled = true;
                BGMainMenu.GetChild(4).GetComponent<Animator>().Play("MountainsAnimation", 0, 0.5f);
                BGMainMenu.GetChild(5).localPosition = new Vector3(0f, -4.13f, 0f);
                BGMainMenu.GetChild(6).localPosition = new Vector3(0f, -3.6f, 0f);
                BGMainMenu.GetChild(8).localPosition = new Vector3(-6.247f, -4.98f, 0f);
                BGMainMenu.GetChild(14).GetComponent<Animator>().enabled = true;
                this.bgCamera.orthographicSize = 6f;
            }
            else if (Camera.main.aspect >= 2f && (Camera.main.aspect < 2.05f || Camera.main.aspect > 2.06f) && !SystemInfo.deviceModel.Contains("iPhone10"))
            {
                BGMainMenu.GetChild(1).localPosition = new Vector3(6.03f, -0.65f, 0f);
                BGMainMenu.GetChild(2).localPosition = new Vector3(0f, 0.073f, 0f);
                BGMainMenu.GetChild(3).localPosition = new Vector3(0f, 0.83f, 0f);
                BGMainMenu.GetChild(4).GetComponent<Animator>().enabled = true;
                BGMainMenu.GetChild(4).GetComponent<Animator>().Play("MountainsAnimation", 0, 0.5f);
                BGMainMenu.GetChild(5).localPosition = new Vector3(0f, -4.07f, 0f);
                BGMainMenu.GetChild(6).localPosition = new Vector3(0f, -3.56f, 0f);
                BGMainMenu.GetChild(8).localPosition = new Vector3(-1.34f, -4.83f, 0f);
                BGMainMenu.GetChild(14).GetComponent<Animator>().enabled = true;
                this.bgCamera.orthographicSize = 6f;
            }
            else if ((Camera.main.aspect >= 2.05f) && (Camera.main.aspect <= 2.06f))
            {
                BGMainMenu.GetChild(1).localPosition = new Vector3(6.11f, -0.84f, 0f);
                BGMainMenu.GetChild(2).localPosition = new Vector3(0f, 0.073f, 0f);
                BGMainMenu.GetChild(3).localPosition = new Vector3(0f, -0.49f, 0f);
                BGMainMenu.GetChild(4).GetComponent<Animator>().enabled = true;
                BGMainMenu.GetChild(4).GetComponent<Animator>().Play("MountainsAnimation", 0, 0.5f);
                BGMainMenu.GetChild(5).localPosition = new Vector3(0f, -4.19f, 0f);
                BGMainMenu.GetChild(6).localPosition = new Vector3(0f, -3.6f, 0f);
                BGMainMenu.GetChild(8).localPosition = new Vector3(-6.247f, -4.55f, 0f);
                BGMainMenu.GetChild(14).GetComponent<Animator>().enabled = true;
                this.bgCamera.orthographicSize = 6f;
            }
            else if (SystemInfo.deviceModel.Contains("iPhone10"))
            {
                BGMainMenu.GetChild(1).localPosition = new Vector3(7.91f, -0.65f, 0f);
                BGMainMenu.GetChild(2).localPosition = new Vector3(0f, 0.073f, 0f);
                BGMainMenu.GetChild(3).localPosition = new Vector3(0f, 0.79f, 0f);
                BGMainMenu.GetChild(4).GetComponent<Animator>().enabled = true;
                BGMainMenu.GetChild(4).GetComponent<Animator>().Play("MountainsAnimation", 0, 0.5f);
                BGMainMenu.GetChild(5).localPosition = new Vector3(0f, -4.22f, 0f);
                BGMainMenu.GetChild(6).localPosition = new Vector3(0f, -3.66f, 0f);
                BGMainMenu.GetChild(7).localPosition = new Vector3(-5.347f, -2.47f, 0f);
                BGMainMenu.GetChild(8).localPosition = new Vector3(-6.247f, -4.76f, 0f);
                BGMainMenu.GetChild(14).GetComponent<Animator>().enabled = true;
                this.bgCamera.orthographicSize = 6f;
            }
            else if (SystemInfo.deviceModel.Contains("iPad") || ((Camera.main.aspect >= 1.3f) && (Camera.main.aspect <= 1.4f)))
            {
                BGMainMenu.GetChild(1).localPosition = new Vector3(5.66f, -0.07f, 0f);
                BGMainMenu.GetChild(2).localPosition = new Vector3(0f, 0.073f, 0f);
                BGMainMenu.GetChild(3).localPosition = new Vector3(0f, 1.2f, 0f);
                BGMainMenu.GetChild(4).GetComponent<Animator>().enabled = true;
                BGMainMenu.GetChild(4).GetComponent<Animator>().Play("MountainsAnimation", 0, 0.5f);
                BGMainMenu.GetChild(5).localPosition = new Vector3(0f, -4.22f, 0f);
                BGMainMenu.GetChild(6).localPosition = new Vector3(0f, -3.75f, 0f);
                BGMainMenu.GetChild(8).localPosition = new Vector3(-6.247f, -5.4f, 0f);
                BGMainMenu.GetChild(14).GetComponent<Animator>().enabled = true;
                this.bgCamera.orthographicSize = 7f;
            }
            else if ((Camera.main.aspect >= 1.401f) && (Camera.main.aspect <= 1.43f))
            {
                BGMainMenu.GetChild(1).localPosition = new Vector3(5.66f, -0.07f, 0f);
                BGMainMenu.GetChild(2).localPosition = new Vector3(0f, 0.073f, 0f);
                BGMainMenu.GetChild(3).localPosition = new Vector3(0f, 1.2f, 0f);
                BGMainMenu.GetChild(4).GetComponent<Animator>().enabled = true;
                BGMainMenu.GetChild(4).GetComponent<Animator>().Play("MountainsAnimation", 0, 0.5f);
                BGMainMenu.GetChild(5).localPosition = new Vector3(0f, -4.22f, 0f);
                BGMainMenu.GetChild(6).localPosition = new Vector3(0f, -3.75f, 0f);
                BGMainMenu.GetChild(8).localPosition = new Vector3(-6.247f, -5.4f, 0f);
                BGMainMenu.GetChild(14).GetComponent<Animator>().enabled = true;
                this.bgCamera.orthographicSize = 7f;
            }

            miniGame1Logic.enabled = true;
            BGMainMenu.GetChild(14).gameObject.SetActive(true);
            // The fish starts further right here than in the normal path, at 8.22 instead of 6.54.
            fish.transform.localPosition = new Vector3(8.22f, -3.093f, 0f);
            yesQuitMiniGame.GetComponent<YesQuit>().catSlot = catNumber;
            okSellMiniGame.GetComponent<OkSellButton>().catSlot = catNumber;
            var fishCapture = EncryptedPlayerPrefs.GetString("FishNumbers").ToCharArray();
            // The large catch counts as difficulty 3, and sell depends only on the fish's digit
            // not being '0'.
            okSellMiniGame.GetComponent<OkSellButton>().difficulty = 3;
            if (fishCapture[EncryptedPlayerPrefs.GetInt("PossibleCaptureFish" + catNumber)] != '0')
            {
                okSellMiniGame.GetComponent<OkSellButton>().sell = true;
            }
            for (int i = 0; i < 3; i++)
            {
                if (i + 1 != catNumber)
                {
                    BGMainMenu.GetChild(15).GetChild(i).gameObject.SetActive(false);
                    BGMainMenu.GetChild(15).GetChild(i + 3).gameObject.SetActive(false);
                }
                else
                {
                    BGMainMenu.GetChild(15).GetChild(i).transform.localPosition = new Vector3(-4.99f, -1.505f, 0f);
                    BGMainMenu.GetChild(15).GetChild(i).GetChild(0).localPosition = new Vector3(0.02f, -0.25f, 0f);
                }
            }
            for (int i = 0; i < miniGameInterface.transform.GetChild(1).childCount; i++)
            {
                if (i < miniGame1Logic.lineHealth)
                {
                    if (miniGame1Logic.lineHealth % 2 == 0)
                    {
                        if (i < (miniGame1Logic.lineHealth / 2))
                        {
                            miniGameInterface.transform.GetChild(1).GetChild(i).localPosition = new Vector3(-0.395f - (((miniGame1Logic.lineHealth / 2)) - 1) * 0.79f + (0.79f) * i, -4.459f, 0f);
                        }
                        else
                        {
                            miniGameInterface.transform.GetChild(1).GetChild(i).localPosition = new Vector3(0.395f + ((i - (miniGame1Logic.lineHealth / 2))) * 0.79f, -4.459f, 0f);
                        }

                    }
                    else
                    {
                        if (i < (miniGame1Logic.lineHealth / 2))
                        {
                            miniGameInterface.transform.GetChild(1).GetChild(i).localPosition = new Vector3((-miniGame1Logic.lineHealth / 2) * 0.79f + 0.79f * i, -4.459f, 0f);
                        }
                        else
                        {
                            miniGameInterface.transform.GetChild(1).GetChild(i).localPosition = new Vector3(0.79f * (i - (miniGame1Logic.lineHealth / 2)), -4.459f, 0f);
                        }
                    }
                    miniGameInterface.transform.GetChild(1).GetChild(i).gameObject.SetActive(true);
                }
                else
                {
                    miniGameInterface.transform.GetChild(1).GetChild(i).gameObject.SetActive(false);
                }
            }
            // Music is only stopped on this path, not restarted.
            if (PlayerPrefs.GetInt("music") == 1)
            {
                GameLogic.Instance.StopCoroutine(GameLogic.Instance.musicLoop);
            }
            mainMenu.SetActive(false);
            miniGameInterface.SetActive(true);


            fadeBlack.SetBool("Fade", false);
        }

    }

    /// <summary>
    /// Handles a catch whose stored fish id is -1. A random garbage item is chosen, the cat plays
    /// "Win", and the fish is hidden. After 0.41667 seconds the looped audio stops and the item
    /// sprite is shown on the puppet. After another 1.5833 seconds, 2 seconds in total, the banner
    /// opens, and 0.3 seconds later its button responds.
    /// </summary>
    private IEnumerator ActivateGarbageBanner()
    {
        foreach (var obj in mainMenu.transform.GetComponentsInChildren<Collider2D>())
        {
            obj.enabled = false;
        }

        sellGarbageButton.GetComponent<SellGarbageButton>().catSlot = catNumber;
        // The int overload of Random.Range excludes its maximum, so the index runs from 0 to
        // Length-1. An empty array would fail on the index below.
        int random = UnityEngine.Random.Range(0, garbageImage.Length);
        garbageBanner.transform.GetChild(3).GetComponent<SpriteRenderer>().sprite = garbageImage[random];
        garbageBanner.transform.GetChild(4).GetComponent<EasyFontTextMesh>().Text = LocalizationText.GetText("GarbageName" + random);
        garbageBanner.transform.GetChild(6).GetComponent<EasyFontTextMesh>().Text = LocalizationText.GetText("GarbageDescription" + random);

        // The sell button and the cat's MissedTapCat both get this slot number, so a later action
        // applies to the right slot.
        catSlot.transform.GetChild(2).GetChild(0).GetComponent<MissedTapCat>().catSlot = catNumber;

        catPuppet.transform.GetChild(0).GetComponent<Animator>().SetTrigger("Win");
        catPuppet.transform.GetChild(0).GetComponent<Animator>().SetInteger("miniGame", 0);
        catPuppet.transform.GetChild(0).GetComponent<Animator>().SetBool("EndMinigame", false);

        fish.SetActive(false);
        fish.transform.GetChild(2).gameObject.SetActive(false);
        yield return new WaitForSeconds(0.41667f);
        Camera.main.GetComponents<AudioSource>()[5].Stop();
        catPuppet.transform.GetChild(0).GetChild(9).GetChild(4).gameObject.SetActive(true);
        catPuppet.transform.GetChild(0).GetChild(9).GetChild(4).GetComponent<SpriteRenderer>().sprite = garbageImage[random];

        yield return new WaitForSeconds(1.5833f);
        garbageBanner.transform.parent.gameObject.SetActive(true);
        fadeGarbage.SetBool("Fade", true);
        GetComponent<AudioFromAnim>().PlayAudioSFX(0, 1f);
        garbageBanner.GetComponent<Animator>().SetBool("Grow", true);

        // Hides the sprite of the store button's child 2 while the banner is open.
        storeButton.transform.GetChild(2).GetComponent<SpriteRenderer>().enabled = false;
        yield return new WaitForSeconds(0.3f);
        garbageBanner.transform.GetChild(0).GetComponent<BoxCollider2D>().enabled = true;

        // Resets the arrow from the warning look back to the arrow look without activating it.
        arrowPuppet.GetComponent<Animator>().enabled = true;
        arrowPuppet.transform.GetChild(0).GetComponent<Animator>().enabled = false;
        arrowPuppet.transform.GetChild(0).localScale = Vector3.one;
        arrowPuppet.transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = arrowSprite;
    }

    /// <summary>
    /// Reacts only to the first finger on this object. In phase 0 it stops the parent Animator and
    /// shrinks the parent's children 1 and 2 to 0.9 as press feedback. In phases 1 and 3 it fires
    /// the cat's "Touched" trigger.
    /// </summary>
    private void On_TouchStart(Gesture gesture)
    {
        if (gesture.pickObject == gameObject && gesture.fingerIndex == 0)
        {
            if (phase == 0)
            {
                transform.parent.GetComponent<Animator>().enabled = false;
                transform.parent.GetChild(1).localScale *= 0.9f;
                transform.parent.GetChild(2).localScale *= 0.9f;
            }
            if (phase == 1 || phase == 3)
            {
                catSlot.transform.GetChild(2).GetChild(0).GetComponent<Animator>().SetTrigger("Touched");
            }
        }
    }

    /// <summary>
    /// Dispatches a tap on release by phase, for the first finger on this object. Phase 2 has an
    /// empty branch, so taps during a wait do nothing.
    /// </summary>
    private void On_TouchUp(Gesture gesture)
    {
        if (gesture.pickObject == gameObject && gesture.fingerIndex == 0)
        {

            if (phase == 0)
            {
                // Undoes the touch start shrink by setting the siblings to this object's Awake
                // scale, then restarts the parent Animator.
                transform.parent.GetChild(1).localScale = originalSize;
                transform.parent.GetChild(2).localScale = originalSize;
                transform.parent.GetComponent<Animator>().enabled = true;
                StartCoroutine(ActivateSpotBanner());

            }

            else if (phase == 1)
            {
                // Restores this object's own scale, then points the line at the puppet's gear
                // target before the banner opens.
                transform.localScale = originalSize;
                catPuppet.transform.GetChild(0).GetChild(0).GetChild(0).GetChild(1).GetComponent<LineBehaviour>().bait = catPuppet.transform.GetChild(0).GetChild(9).GetChild(3);
                StartCoroutine(ActivateGearBanner());

            }
            else if (phase == 2)
            {

            }
            else if (phase == 3)
            {
                catPuppet.transform.GetChild(0).GetComponent<Animator>().speed = 1f;
                // Phase 3: the puppet speed returns to 1 and the parent's last child is hidden. A
                // stored fish id of -1 leads to the garbage banner, any other id to the mini game.
                transform.parent.GetChild(transform.parent.childCount - 1).gameObject.SetActive(false);
                if (EncryptedPlayerPrefs.GetInt("PossibleCaptureFish" + catNumber) == -1)
                {
                    StartCoroutine(ActivateGarbageBanner());
                }
                else
                {
                    for (int i = 0; i < 3; i++)
                    {
                        // Disables the tap collider of all three slots so no slot starts a second
                        // action while the mini game loads.
                        transform.parent.parent.GetChild(i).GetChild(0).GetComponent<BoxCollider2D>().enabled = false;
                    }
                    if(EncryptedPlayerPrefs.GetInt("Tutorial") != 9)
                    {
                        catPuppet.transform.GetChild(1).GetComponent<Animator>().SetBool("Grow", false);
                    }

                    catPuppet.transform.GetChild(0).GetComponent<MissedTapCat>().StopAllCoroutines();

                    StartCoroutine(ChooseMiniGame());

                }
            }
        }
    }

    /// <summary>
    /// Ignored in the OSX editor. On resume with a stored wait, the end time is reread and compared
    /// with the clock: a passed time gives the phase 3 catch state, otherwise phase 2 restarts
    /// CountDown at once. On pause during phase 2, the notification is replaced.
    /// </summary>
    private void OnApplicationPause(bool pauseStatus)
    {
        if ((Application.platform) != RuntimePlatform.OSXEditor)
        {
            if (!pauseStatus)
            {
                if (EncryptedPlayerPrefs.HasKey("IdleTime" + catNumber))
                {
                    // Rereading the stored time lets the time spent paused count toward the wait,
                    // since CountDown does not tick while the app is paused.
                    endTime = DateTime.Parse(EncryptedPlayerPrefs.GetString("IdleTime" + catNumber), CultureInfo.InvariantCulture);
                    actualTime = DateTime.Now;
                    if (actualTime >= endTime)
                    {
                        phase = 3;
                        fish.gameObject.SetActive(true);
                        StopCoroutine("ActivateCatnip");
                        fish.transform.GetChild(2).gameObject.SetActive(true);
                        fish.transform.GetChild(4).gameObject.SetActive(false);
                        catPuppet.transform.GetChild(0).GetChild(9).GetChild(5).gameObject.SetActive(false);
                        fish.GetComponent<Animator>().SetBool("Pulling", true);
                        catPuppet.transform.GetChild(0).GetChild(9).GetChild(5).GetComponent<SpriteRenderer>().sprite = null;
                        fish.transform.GetChild(4).GetComponent<SpriteRenderer>().sprite = null;
                        catPuppet.transform.GetChild(0).GetChild(0).GetChild(0).GetChild(1).GetComponent<LineBehaviour>().bait = fish.transform.GetChild(2);
                        fish.GetComponent<Animator>().Play("IdleFish", 0, UnityEngine.Random.Range(0f, 1f));
                        GetComponent<AudioFromAnim>().PlayAudioLoop(2, 0.3f);
                        Camera.main.GetComponents<AudioSource>()[5].pitch = 1.5f;

                        if (EncryptedPlayerPrefs.GetInt("Tutorial") == 9)
                        {
                            arrowPuppet.SetActive(true);
                            arrowPuppet.GetComponent<Animator>().enabled = false;
                            arrowPuppet.transform.GetChild(0).GetComponent<Animator>().enabled = true;
                            arrowPuppet.transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = warningSprite;
                        }

                        catSlot.transform.GetChild(2).GetChild(0).GetComponent<Animator>().SetBool("Caught", true);

                        // One random offset is shared by body and eyes, as in ActivateIdle.
                        float value = UnityEngine.Random.Range(0f, 1f);
                        catSlot.transform.GetChild(2).GetChild(0).GetComponent<Animator>().Play("CatCatch", 0, value);
                        catSlot.transform.GetChild(2).GetChild(0).GetComponent<Animator>().Play("CatEyesCatch", 1, value);
                    }
                    else
                    {
                        phase = 2;
                        // Recomputed from the clock rather than kept, so time spent paused is
                        // taken off the display.
                        timeLeft = (int)(endTime - actualTime).TotalSeconds;
                        CancelInvoke("CountDown");
                        if (catnipEffect.effect)
                        {
                            InvokeRepeating("CountDown", 0f, 0.5f);
                        }
                        else
                        {
                            InvokeRepeating("CountDown", 0f, 1f);
                        }
                        
                        catSlot.transform.GetChild(2).GetChild(0).GetComponent<Animator>().SetBool("Equipped", true);
                    }
                }

            }

            // Leaving the app during a wait swaps the stored notification for one timed from
            // timeLeft as it stands now.
            if (pauseStatus)
            {
                if (phase == 2)
                {
                    CancelLocalNotification();
                    var notification = CreateNotification(content: "Notif", _fireAfterSec: timeLeft);
                    string notificationID = NPBinding.NotificationService.ScheduleLocalNotification(notification);
                    EncryptedPlayerPrefs.SetString("notif" + catNumber, notificationID);

                    
                }
            }
        }
    }

    /// <summary>
    /// Same notification replacement as on pause, for quitting during a wait, except in the OSX
    /// editor.
    /// </summary>
    private void OnApplicationQuit()
    {
        if ((Application.platform) != RuntimePlatform.OSXEditor)
        {
            if (phase == 2)
            {
                CancelLocalNotification();
                var notification = CreateNotification(content: "Notif", _fireAfterSec: timeLeft);
                string notificationID = NPBinding.NotificationService.ScheduleLocalNotification(notification);
                EncryptedPlayerPrefs.SetString("notif" + catNumber, notificationID);
            }
        }
        
    }

    /// <summary>
    /// Removes the handlers from EasyTouch's events, which are reached through the type itself, so
    /// a destroyed instance is not left subscribed.
    /// </summary>
    private void OnDestroy()
    {
        EasyTouch.On_TouchStart -= On_TouchStart;
        EasyTouch.On_TouchUp -= On_TouchUp;
    }

}
