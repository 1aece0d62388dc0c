/*
 * Drives the scene's weather visuals from the stored ActualClimate value (1 to 6). It swaps sky,
 * sun or moon, stars, clouds, rain particles, mountains, docks, ocean, waves, signs and shadow
 * tints, and plays background audio. On enable, ActivateComponents waits for the GameLogic object
 * and paints the 'Before' layers directly. Each later ChangeComponents call flips the transition
 * flag and cross-fades through AfterComponents or BeforeComponents. DelayLogic then drains
 * leftover particles and hands mountains, docks, signs and cat shadows back to their 'Before'
 * layers. A separate one-second ActivateIdle timer reveals tank items in a 61-tick cycle when the
 * Tutorial and RodLaunches preferences allow it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Every method reads ActualClimate from EncryptedPlayerPrefs again instead of caching it, so the
/// new climate must already be stored before ChangeComponents runs. Sprites are picked with
/// ActualClimate - 1 throughout, so a stored value below 1 makes that indexing throw
/// IndexOutOfRangeException.
/// </summary>
public class ClimateLogic : MonoBehaviour
{    
    Vector3 originalSize;
    
    /// <summary>
    /// Chooses which layer set ChangeComponents fades into. While false, the next call runs
    /// AfterComponents and sets it true; while true, it runs BeforeComponents and sets it false.
    /// OnEnable resets it to false, matching the 'Before' layers that ActivateComponents paints.
    /// </summary>
    public bool transition;
    /// <summary>
    /// One-shot request read at the end of DelayLogic: when set and Tutorial is 9, it is cleared
    /// and the weather banner coroutine starts. While Tutorial is not 9 the flag stays set and is
    /// checked again on the next change. Nothing in this class sets it to true.
    /// </summary>
    public bool activateBanner;
    /// <summary>
    /// Hash of the "Fade" Animator parameter, computed once in Awake so the many SetBool calls skip
    /// string hashing. Across the file it is set true on the layer being shown and false on the one
    /// being replaced.
    /// </summary>
    int FadeNameHash;
    /// <summary>
    /// Ticks counted by ActivateIdle, one per second. It is reset only inside ActivateIdle, never
    /// in OnEnable or OnDisable, so re-enabling resumes the count where it stopped.
    /// </summary>
    int lapse=0;
    /// <summary>
    /// ActivateIdle restarts the cycle only once lapse exceeds this, so the step at exactly 60
    /// still fires and a full cycle is 61 ticks.
    /// </summary>
    int maxLapse=60;

    /// <summary>
    /// Used as a readiness gate, because ActivateComponents waits for its GameObject to be active.
    /// It is also the source of weatherSprite and DailyFish in ChangeComponents.
    /// </summary>
    public GameLogic gamelogic;
    public HomeAquariumButton homeButton;

    // Materiales:
    public Material pixelPerfect;
    public Material blackWhite;

    // Emisores de partículas:
    public ParticleSystem star;
    public ParticleSystem rain;
    public ParticleSystem droptop;
    public ParticleSystem dropmid;
    public ParticleSystem dropbot;
    /// <summary>
    /// Cached in Awake. EmissionModule is a struct that refers back to its ParticleSystem, so
    /// assigning rateOverTime through these stored copies changes the live emitters.
    /// </summary>
    ParticleSystem.EmissionModule starsParticle;
    ParticleSystem.EmissionModule rainParticle;
    ParticleSystem.EmissionModule droptopParticle;
    ParticleSystem.EmissionModule dropmidParticle;
    ParticleSystem.EmissionModule dropbotParticle;

    // GameObjects:
    public GameObject gradientBefore;
    public GameObject gradientAfter;
    /// <summary>
    /// The parent transform holds position and scale, the two children are toggled and tinted per
    /// climate, and the Animator's Enter flag is cleared at each change and set again in
    /// DelayLogic.
    /// </summary>
    public GameObject sunMoon;
    public GameObject stars;
    /// <summary>
    /// Child 0 holds the plain cloud group and child 1 the rainy group; every branch switches them
    /// by child index.
    /// </summary>
    public GameObject clouds;
    public SpriteRenderer[] mountainsMiniGame;

    public GameObject dockEndingGear;
    public GameObject dockGear;
    public GameObject oceanBefore;
    public GameObject oceanAfter;
    public GameObject shinesWater;
    public GameObject waves;
    /// <summary>
    /// Needs at least three children, each with two children of its own. Child 0 carries an
    /// Animator, and both carry SpriteRenderers tinted with the climate's cat shadow colour.
    /// </summary>
    public GameObject cats;
    public GameObject shadowCatGear;
    /// <summary>
    /// Its SpriteRenderer shows the current weather icon, and its WeatherButton component runs the
    /// banner coroutine started from DelayLogic.
    /// </summary>
    public GameObject weatherButton;
    public GameObject bottleParent;
    public GameObject envelopeParent;
    public GameObject catnipParent;
    
    // Sprites:
    public SpriteRenderer climateSimbol;
    /// <summary>
    /// Indexed alongside shadowFishBefore and shadowFishAfter. ShadowsComponents needs at least
    /// three entries, and the fish loops in ActivateComponents need at least as many as
    /// shadowFishBefore has.
    /// </summary>
    public SpriteRenderer[] ShadowFishPuppet;
    /// <summary>
    /// Only elements 0 to 2 are read, in ActivateIdle, to check whether any cat button is in phase
    /// 2.
    /// </summary>
    public CatsButton[] catsButton;
    /// <summary>
    /// Rewritten together with the fish shadows and takes the same fish tint for each climate.
    /// </summary>
    public SpriteRenderer buoyShadow;

    // Animaciones:
    public Animator[] cloudsBefore;
    public Animator[] cloudsAfter;
    /// <summary>
    /// cloudsBefore and cloudsAfter alternate as the plain cloud layer, while cloudsRainy is faded
    /// in only for climate 3 and faded out for every other climate.
    /// </summary>
    public Animator[] cloudsRainy;
    /// <summary>
    /// DelayLogic walks mountainsBefore, docksBefore and signalCatsBefore but also indexes the
    /// matching After arrays with the same index. Each After array must therefore be at least as
    /// long as its Before partner.
    /// </summary>
    public Animator[] mountainsBefore;
    public Animator[] mountainsAfter;
    public Animator[] docksBefore;
    public Animator[] docksAfter;
    /// <summary>
    /// Dark and clear waves each have a Before and an After set that alternate with the transition
    /// flag, the same way the ocean does.
    /// </summary>
    public Animator[] beforeDarkWaves;
    public Animator[] afterDarkWaves;
    public Animator[] beforeClearWaves;
    public Animator[] afterClearWaves;
    /// <summary>
    /// Both cat shadow arrays are walked with a fixed bound of 3 in ShadowsComponents and
    /// DelayLogic, so each needs at least three Animators with SpriteRenderers.
    /// </summary>
    public Animator[] shadowCatsBefore;
    public Animator[] shadowCatsAfter;
    public Animator[] shadowFishBefore;
    public Animator[] shadowFishAfter;
    /// <summary>
    /// Signs follow the mountains and docks: changes fade in the After set first, and DelayLogic
    /// then moves the new sprite to the Before set.
    /// </summary>
    public Animator[] signalCatsBefore;
    public Animator[] signalCatsAfter;
 
    // Colores de la sombra types:
    Color shadowDayNight=new Color(0.43137255f, 0.34509805f, 0.6745098f, 1);
    /// <summary>
    /// Together with shadowDayNight above, these are the cat and cat-gear shadow tints. Climates 1
    /// and 2 share shadowDayNight; climates 3 to 6 each have their own.
    /// </summary>
    Color shadowSunny=new Color(0.5137255f, 0.25882354f, 0.3882353f, 1);
    Color shadowRedMoon=new Color(0.61960787f, 0.29411766f, 0.56078434f, 1);
    Color shadowStars=new Color(0.14901961f, 0.45882353f, 0.7294118f, 1);
    Color shadowStorm=new Color(0.34509805f, 0.40784314f, 0.5058824f, 1);

    // Colores de los peces en cada tipo de clima:
    Color shadowDayFish = new Color(0.007843138f, 0.5372549f, 0.67058825f, 1);
    /// <summary>
    /// Fish, puppet and buoy tints. Unlike the cat tints, climates 1 and 2 differ here:
    /// shadowDayFish above is for 1, and this one is for 2.
    /// </summary>
    Color shadowNightFish = new Color(0.17254902f, 0.18431373f, 0.41960785f, 1);
    Color shadowSunnyFish = new Color(0.007843138f, 0.67058825f, 0.5803922f, 1);
    Color shadowRedMoonFish = new Color(0.4f, 0.14117648f, 0.28235295f, 1);
    Color shadowStarsFish = new Color(0.09019608f, 0.3372549f, 0.47843137f, 1);
    Color shadowStormFish = new Color(0.21960784f, 0.27058825f, 0.32941177f, 1);

    // Array de sprites para los diferentes tipos de climas (Usamos el mismo)
    public Sprite[] skiesImages;
    /// <summary>
    /// Like skiesImages above, each sprite array is indexed with ActualClimate - 1, so climate 1
    /// reads element 0 and climate 6 reads element 5. An array needs six entries to serve every
    /// climate that reads it.
    /// </summary>
    public Sprite[] astrosImages;
    public Sprite[] cloudsImages;
    public Sprite[] mountainsImages;
    public Sprite[] docksEndingImages;
    public Sprite[] docksImages;
    public Sprite[] oceansImages;
    public Sprite[] darkWavesImages;
    public Sprite[] clearWavesImages;
    public Sprite[] signalImages;

    /// <summary>
    /// Runs before OnEnable, so the Fade hash and the emission handles exist before
    /// ActivateComponents first uses them.
    /// </summary>
    private void Awake() 
    {
        FadeNameHash = Animator.StringToHash("Fade");

        starsParticle = star.emission;
        rainParticle = rain.emission;
        droptopParticle = droptop.emission;
        dropmidParticle = dropmid.emission;
        dropbotParticle = dropbot.emission;
    }

    /// <summary>
    /// Each enable starts the scene again from the 'Before' layer set. transition returns to false,
    /// and ActivateComponents repaints everything from the stored climate.
    /// </summary>
    void OnEnable()
    {
        transition=false;
        StartCoroutine(ActivateComponents());

        // Mecánica para interacción con elementos del tanque
        if (EncryptedPlayerPrefs.GetInt("Tutorial") == 9 && EncryptedPlayerPrefs.GetInt("RodLaunches")>=5)
        {
            // Once the tutorial step is 9 and RodLaunches has reached 5, the three tank items are
            // hidden here. ActivateIdle then reveals them one by one over time.
            bottleParent.gameObject.SetActive(false);
            envelopeParent.gameObject.SetActive(false);
            catnipParent.gameObject.SetActive(false);
            // Zero initial delay and a one-second period. OnDisable cancels it, and ActivateIdle
            // cancels and restarts it itself at the end of each cycle.
            InvokeRepeating("ActivateIdle", 0, 1f);
        }
    }

    /// <summary>
    /// Tints the 'After' cat shadows, the cat gear, the fish shadows, the puppets and the buoy for
    /// the stored climate, then fades in the 'After' cat and fish shadows. Both AfterComponents and
    /// BeforeComponents call it last, so the 'After' shadow animators are used on every change.
    /// DelayLogic later moves the cat shadows back to shadowCatsBefore. A climate outside 1 to 6
    /// leaves every colour unchanged but still sets Fade.
    /// </summary>
    void ShadowsComponents() 
    {
        // Fixed count of three, so shadowCatsAfter, shadowFishBefore, shadowFishAfter and
        // ShadowFishPuppet each need at least three elements. The cat-gear and buoy colours are
        // written again on every pass with the same value.
        for(int i=0;i<3;i++)
        {
            if (EncryptedPlayerPrefs.GetInt("ActualClimate") == 1 || EncryptedPlayerPrefs.GetInt("ActualClimate") == 2)
            {
                shadowCatsAfter[i].GetComponent<SpriteRenderer>().color = shadowDayNight;
                shadowCatGear.GetComponent<SpriteRenderer>().color = shadowDayNight;
                
                // Inside the shared day/night cat tint, climate 1 takes the day fish tint and
                // climate 2 the night fish tint.
                if(EncryptedPlayerPrefs.GetInt("ActualClimate") == 1){
                    shadowFishBefore[i].GetComponent<SpriteRenderer>().color = shadowDayFish;
                    shadowFishAfter[i].GetComponent<SpriteRenderer>().color = shadowDayFish;
                    ShadowFishPuppet[i].GetComponent<SpriteRenderer>().color = shadowDayFish;
                    buoyShadow.color = shadowDayFish;
                }
                else {
                    shadowFishBefore[i].GetComponent<SpriteRenderer>().color = shadowNightFish;
                    shadowFishAfter[i].GetComponent<SpriteRenderer>().color = shadowNightFish;
                    ShadowFishPuppet[i].GetComponent<SpriteRenderer>().color = shadowNightFish;
                    buoyShadow.color = shadowNightFish;
                }
            }
            else if (EncryptedPlayerPrefs.GetInt("ActualClimate") == 3)
            {
                shadowCatsAfter[i].GetComponent<SpriteRenderer>().color = shadowStorm;
                shadowCatGear.GetComponent<SpriteRenderer>().color = shadowStorm;
                
                shadowFishBefore[i].GetComponent<SpriteRenderer>().color = shadowStormFish;
                shadowFishAfter[i].GetComponent<SpriteRenderer>().color = shadowStormFish;
                ShadowFishPuppet[i].GetComponent<SpriteRenderer>().color = shadowStormFish;
                buoyShadow.color = shadowStormFish;
            }
            else if (EncryptedPlayerPrefs.GetInt("ActualClimate") == 4)
            {
                shadowCatsAfter[i].GetComponent<SpriteRenderer>().color = shadowStars;
                shadowCatGear.GetComponent<SpriteRenderer>().color = shadowStars;

                shadowFishBefore[i].GetComponent<SpriteRenderer>().color = shadowStarsFish;
                shadowFishAfter[i].GetComponent<SpriteRenderer>().color = shadowStarsFish;
                ShadowFishPuppet[i].GetComponent<SpriteRenderer>().color = shadowStarsFish;
                buoyShadow.color = shadowStarsFish;
            }
            else if (EncryptedPlayerPrefs.GetInt("ActualClimate") == 5)
            {
                shadowCatsAfter[i].GetComponent<SpriteRenderer>().color = shadowSunny;
                shadowCatGear.GetComponent<SpriteRenderer>().color = shadowSunny;

                shadowFishBefore[i].GetComponent<SpriteRenderer>().color = shadowSunnyFish;
                shadowFishAfter[i].GetComponent<SpriteRenderer>().color = shadowSunnyFish;
                ShadowFishPuppet[i].GetComponent<SpriteRenderer>().color = shadowSunnyFish;
                buoyShadow.color = shadowSunnyFish;
            }
            else if (EncryptedPlayerPrefs.GetInt("ActualClimate") == 6)
            {
                shadowCatsAfter[i].GetComponent<SpriteRenderer>().color = shadowRedMoon;
                shadowCatGear.GetComponent<SpriteRenderer>().color = shadowRedMoon;

                shadowFishBefore[i].GetComponent<SpriteRenderer>().color = shadowRedMoonFish;
                shadowFishAfter[i].GetComponent<SpriteRenderer>().color = shadowRedMoonFish;
                ShadowFishPuppet[i].GetComponent<SpriteRenderer>().color = shadowRedMoonFish;
                buoyShadow.color = shadowRedMoonFish;
            }
            // Set on every pass whatever the climate, so the fade-in also runs when no colour
            // branch matched.
            shadowCatsAfter[i].SetBool(FadeNameHash, true);
            shadowFishAfter[i].SetBool(FadeNameHash, true);
        }
    }

    /// <summary>
    /// Runs once per second through InvokeRepeating. At tick 20 the bottle appears, at tick 40
    /// either the bottle or the catnip appears, and at tick 60 the envelope appears. This method
    /// only ever activates these objects; it never hides them again.
    /// </summary>
    void ActivateIdle()
    {
        lapse++;
        if (lapse == 20)
        {
            bottleParent.gameObject.SetActive(true);
        }
        else if (lapse == 40)
        {
            // The bottle wins only if all three cat buttons are out of phase 2. For example,
            // phases 0, 2 and 1 fail the second test, so the catnip is shown instead.
            if (catsButton[0].phase != 2 && catsButton[1].phase != 2 && catsButton[2].phase != 2)
            {
                bottleParent.gameObject.SetActive(true);
            }
            else{
                catnipParent.gameObject.SetActive(true);
            }
        }
        else if (lapse == 60)
        {
            envelopeParent.gameObject.SetActive(true);
        }

        // lapse reaches 61 one tick after the envelope step. CancelInvoke with no arguments stops
        // every pending Invoke on this component, then the counter and the one-second timer both
        // start over.
        if (lapse > maxLapse)
        {
            CancelInvoke();
            lapse = 0;
            InvokeRepeating("ActivateIdle", 0, 1f);
        }
    }

    /// <summary>
    /// Paints the initial scene for the stored climate straight onto the 'Before' layers, with no
    /// cross-fade from an 'After' set. The per-climate branches set audio, sun or moon, stars,
    /// clouds, rain and shadow tints. The sky, mountains, docks, ocean, waves and signs are then
    /// handled the same way for every climate, and the water shine turns on 0.3 seconds later.
    /// </summary>
    public IEnumerator ActivateComponents()
    {
        // Checks once per frame until the GameLogic object is active. If it never becomes active,
        // nothing below runs and shinesWater keeps its current state.
        yield return new WaitUntil(() => gamelogic.gameObject.activeSelf == true);

        // Climate 4, for example, reads skiesImages[3]; the same ActualClimate - 1 rule is used
        // for every sprite array below.
        gradientBefore.GetComponent<SpriteRenderer>().sprite = skiesImages[EncryptedPlayerPrefs.GetInt("ActualClimate")-1];
        gradientBefore.GetComponent<Animator>().SetBool(FadeNameHash, true);
        
        // Climate 1 plays two background tracks and shows both sunMoon children in plain white.
        // Its stars are drawn at half alpha with their Animators off, and the plain cloud group is
        // shown instead of the rainy one.
        if (EncryptedPlayerPrefs.GetInt("ActualClimate") == 1)
        {
            GetComponent<AudioFromAnim>().PlayAudioBackground1(0,0.1f);
            GetComponent<AudioFromAnim>().PlayAudioBackground2(1,0.15f);

            sunMoon.GetComponent<SpriteRenderer>().sprite = astrosImages[EncryptedPlayerPrefs.GetInt("ActualClimate")-1];
            // Climates 3 and 5 scale this parent to 1.85, and climate 5 also moves it down. The
            // other branches therefore write both position and scale, so nothing left over from
            // the previous climate remains.
            sunMoon.transform.parent.localPosition = new Vector3(6.197f, 0, 0);
            sunMoon.transform.parent.localScale = new Vector3(1f, 1f, 1f);
            sunMoon.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
            sunMoon.transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
            sunMoon.transform.GetChild(0).GetComponent<SpriteRenderer>().color = new Color(1,1,1,1);
            sunMoon.transform.GetChild(1).GetComponent<SpriteRenderer>().color = new Color(1,1,1,1);
            sunMoon.GetComponent<Animator>().SetBool("Enter", true);

            stars.gameObject.SetActive(true);
            for (int i = 0; i < stars.transform.childCount; i++)
            {
                // Star Animators are switched off here and each star is drawn at half alpha.
                // Climates 2, 4 and 6 switch the Animators back on and use full alpha.
                stars.transform.GetChild(i).GetComponent<Animator>().enabled=false;
                stars.transform.GetChild(i).GetComponent<SpriteRenderer>().color = new Color(1,1,1,0.5f);
            }

            clouds.transform.GetChild(0).gameObject.SetActive(true);
            clouds.transform.GetChild(1).gameObject.SetActive(false);
            for (int i = 0; i < cloudsBefore.Length; i++)
            {
                cloudsBefore[i].GetComponent<SpriteRenderer>().sprite = cloudsImages[EncryptedPlayerPrefs.GetInt("ActualClimate")-1];
                cloudsBefore[i].SetBool(FadeNameHash, true);
            }

            // Fades in the first three cats' child 0 and gives both of each cat's children the
            // climate's cat tint.
            for (int a = 0; a < 3; a++)
            {
                cats.transform.GetChild(a).GetChild(0).GetComponent<Animator>().SetBool(FadeNameHash, true);
                cats.transform.GetChild(a).GetChild(0).GetComponent<SpriteRenderer>().color = shadowDayNight;
                cats.transform.GetChild(a).GetChild(1).GetComponent<SpriteRenderer>().color = shadowDayNight;
            }

            // Bounded by shadowFishBefore.Length but also indexes shadowFishAfter and
            // ShadowFishPuppet, so those must be at least as long. The buoy colour is rewritten on
            // every pass.
            for (int i = 0; i < shadowFishBefore.Length; i++)
            {
                shadowFishBefore[i].SetBool(FadeNameHash, true);
                shadowFishBefore[i].GetComponent<SpriteRenderer>().color = shadowDayFish;
                shadowFishAfter[i].GetComponent<SpriteRenderer>().color = shadowDayFish;
                ShadowFishPuppet[i].GetComponent<SpriteRenderer>().color = shadowDayFish;
                buoyShadow.color = shadowDayFish;
            }
            shadowCatGear.GetComponent<SpriteRenderer>().color = shadowDayNight;
        }
        else if (EncryptedPlayerPrefs.GetInt("ActualClimate") == 2)
        {
            // Climate 2 plays only the first background track and disables both sunMoon children,
            // so only the main sunMoon sprite stays visible.
            GetComponent<AudioFromAnim>().PlayAudioBackground1(0,0.1f);

            sunMoon.GetComponent<SpriteRenderer>().sprite = astrosImages[EncryptedPlayerPrefs.GetInt("ActualClimate")-1];
            sunMoon.transform.parent.localPosition = new Vector3(6.197f, 0, 0);
            sunMoon.transform.parent.localScale = new Vector3(1f, 1f, 1f);
            sunMoon.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
            sunMoon.transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = false;
            sunMoon.transform.GetChild(0).GetComponent<SpriteRenderer>().color = new Color(1,1,1,1);
            sunMoon.transform.GetChild(1).GetComponent<SpriteRenderer>().color = new Color(1,1,1,1);
            sunMoon.GetComponent<Animator>().SetBool("Enter", true);

            stars.gameObject.SetActive(true);
            for (int i = 0; i < stars.transform.childCount; i++)
            {
                stars.transform.GetChild(i).GetComponent<Animator>().enabled=true;
                stars.transform.GetChild(i).GetComponent<SpriteRenderer>().color = new Color(1,1,1,1);
            }

            clouds.transform.GetChild(0).gameObject.SetActive(true);
            clouds.transform.GetChild(1).gameObject.SetActive(false);
            for (int i = 0; i < cloudsBefore.Length; i++)
            {
                cloudsBefore[i].GetComponent<SpriteRenderer>().sprite = cloudsImages[EncryptedPlayerPrefs.GetInt("ActualClimate")-1];
                cloudsBefore[i].SetBool(FadeNameHash, true);
            }

            for (int a = 0; a < 3; a++)
            {
                cats.transform.GetChild(a).GetChild(0).GetComponent<Animator>().SetBool(FadeNameHash, true);
                cats.transform.GetChild(a).GetChild(0).GetComponent<SpriteRenderer>().color = shadowDayNight;
                cats.transform.GetChild(a).GetChild(1).GetComponent<SpriteRenderer>().color = shadowDayNight;
            }

            for (int i = 0; i < shadowFishBefore.Length; i++)
            {
                shadowFishBefore[i].SetBool(FadeNameHash, true);
                shadowFishBefore[i].GetComponent<SpriteRenderer>().color = shadowNightFish;
                shadowFishAfter[i].GetComponent<SpriteRenderer>().color = shadowNightFish;
                ShadowFishPuppet[i].GetComponent<SpriteRenderer>().color = shadowNightFish;
                buoyShadow.color = shadowNightFish;
            }
            shadowCatGear.GetComponent<SpriteRenderer>().color = shadowDayNight;
        }
        else if (EncryptedPlayerPrefs.GetInt("ActualClimate") == 3)  
        {
            // Climate 3 leaves the sunMoon sprite and its Enter flag as they were and only scales
            // its parent to 1.85. It hides the stars, shows the rainy cloud group and starts all
            // four rain emitters at 10 particles per second each.
            GetComponent<AudioFromAnim>().PlayAudioBackground1(0,0.1f);
            GetComponent<AudioFromAnim>().PlayAudioBackground2(2,0.7f);
            
            sunMoon.transform.parent.localPosition = new Vector3(6.197f, 0, 0);
            sunMoon.transform.parent.localScale = new Vector3(1.85f, 1.85f, 1f);

            stars.gameObject.SetActive(false);

            clouds.transform.GetChild(1).gameObject.SetActive(true);
            for (int i = 0; i < cloudsRainy.Length; i++)
            {
                cloudsRainy[i].SetBool(FadeNameHash, true);
            }

            rain.gameObject.SetActive(true);
            droptop.gameObject.SetActive(true);
            dropmid.gameObject.SetActive(true);
            dropbot.gameObject.SetActive(true);
            // Set through the cached emission modules, so the new rate reaches the emitters that
            // were just activated above.
            rainParticle.rateOverTime = 10;
            droptopParticle.rateOverTime = 10;
            dropmidParticle.rateOverTime = 10;
            dropbotParticle.rateOverTime = 10;

            for (int a = 0; a < 3; a++)
            {
                cats.transform.GetChild(a).GetChild(0).GetComponent<Animator>().SetBool(FadeNameHash, true);
                cats.transform.GetChild(a).GetChild(0).GetComponent<SpriteRenderer>().color = shadowStorm;
                cats.transform.GetChild(a).GetChild(1).GetComponent<SpriteRenderer>().color = shadowStorm;
            }

            for (int i = 0; i < shadowFishBefore.Length; i++)
            {
                shadowFishBefore[i].SetBool(FadeNameHash, true);
                shadowFishBefore[i].GetComponent<SpriteRenderer>().color = shadowStormFish;
                shadowFishAfter[i].GetComponent<SpriteRenderer>().color = shadowStormFish;
                ShadowFishPuppet[i].GetComponent<SpriteRenderer>().color = shadowStormFish;
                buoyShadow.color = shadowStormFish;
            }
            shadowCatGear.GetComponent<SpriteRenderer>().color = shadowStorm;
        }
        else if (EncryptedPlayerPrefs.GetInt("ActualClimate") == 4)
        {
            // Climate 4 is the only climate that also switches on the star ParticleSystem, on top
            // of the sprite stars.
            GetComponent<AudioFromAnim>().PlayAudioBackground1(0,0.1f);

            sunMoon.GetComponent<SpriteRenderer>().sprite = astrosImages[EncryptedPlayerPrefs.GetInt("ActualClimate")-1];
            sunMoon.transform.parent.localPosition = new Vector3(6.197f, 0, 0);
            sunMoon.transform.parent.localScale = new Vector3(1f, 1f, 1f);
            sunMoon.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
            sunMoon.transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = false;
            sunMoon.transform.GetChild(0).GetComponent<SpriteRenderer>().color = new Color(1,1,1,1);
            sunMoon.transform.GetChild(1).GetComponent<SpriteRenderer>().color = new Color(1,1,1,1);
            sunMoon.GetComponent<Animator>().SetBool("Enter", true);

            stars.gameObject.SetActive(true);
            star.gameObject.SetActive(true);
            // MinMaxCurve is a struct, so it is copied out, changed and assigned back; without the
            // final assignment the new bounds would never reach the emitter. The 0.5 to 1.5 bounds
            // act as a random range only while the curve is in two-constants mode, and this code
            // does not change the mode.
            ParticleSystem.MinMaxCurve starRateOverTime = starsParticle.rateOverTime;
            starRateOverTime.constantMin = 0.5f;
            starRateOverTime.constantMax = 1.5f;
            starsParticle.rateOverTime = starRateOverTime;

            for (int i = 0; i < stars.transform.childCount; i++)
            {
                stars.transform.GetChild(i).GetComponent<Animator>().enabled=true;
                stars.transform.GetChild(i).GetComponent<SpriteRenderer>().color = new Color(1,1,1,1);
            }

            clouds.transform.GetChild(0).gameObject.SetActive(true);
            clouds.transform.GetChild(1).gameObject.SetActive(false);
            for (int i = 0; i < cloudsBefore.Length; i++)
            {
                cloudsBefore[i].GetComponent<SpriteRenderer>().sprite = cloudsImages[EncryptedPlayerPrefs.GetInt("ActualClimate")-1];
                cloudsBefore[i].SetBool(FadeNameHash, true);
            }

            for (int a = 0; a < 3; a++)
            {
                cats.transform.GetChild(a).GetChild(0).GetComponent<Animator>().SetBool(FadeNameHash, true);
                cats.transform.GetChild(a).GetChild(0).GetComponent<SpriteRenderer>().color = shadowStars;
                cats.transform.GetChild(a).GetChild(1).GetComponent<SpriteRenderer>().color = shadowStars;
            }

            for (int i = 0; i < shadowFishBefore.Length; i++)
            {
                shadowFishBefore[i].SetBool(FadeNameHash, true);
                shadowFishBefore[i].GetComponent<SpriteRenderer>().color = shadowStarsFish;
                shadowFishAfter[i].GetComponent<SpriteRenderer>().color = shadowStarsFish;
                ShadowFishPuppet[i].GetComponent<SpriteRenderer>().color = shadowStarsFish;
                buoyShadow.color = shadowStarsFish;
            }
            shadowCatGear.GetComponent<SpriteRenderer>().color = shadowStars;
        }
        else if (EncryptedPlayerPrefs.GetInt("ActualClimate") == 5)
        {
            // Climate 5 lowers the sunMoon parent by 3.13 and scales it to 1.85, hides the stars
            // and hides the rainy cloud group. The plain cloud group and cloudsBefore are left as
            // they were.
            GetComponent<AudioFromAnim>().PlayAudioBackground1(0,0.1f);
            GetComponent<AudioFromAnim>().PlayAudioBackground2(1,0.15f);
            
            sunMoon.GetComponent<SpriteRenderer>().sprite = astrosImages[EncryptedPlayerPrefs.GetInt("ActualClimate")-1];
            sunMoon.transform.parent.localPosition = new Vector3(6.197f, -3.13f, 0);
            sunMoon.transform.parent.localScale = new Vector3(1.85f, 1.85f, 1f);
            sunMoon.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
            sunMoon.transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
            sunMoon.transform.GetChild(0).GetComponent<SpriteRenderer>().color = new Color(1,1,1,1);
            sunMoon.transform.GetChild(1).GetComponent<SpriteRenderer>().color = new Color(1,1,1,1);
            sunMoon.GetComponent<Animator>().SetBool("Enter", true);

            stars.gameObject.SetActive(false);

            clouds.transform.GetChild(1).gameObject.SetActive(false);

            for (int a = 0; a < 3; a++)
            {
                cats.transform.GetChild(a).GetChild(0).GetComponent<Animator>().SetBool(FadeNameHash, true);
                cats.transform.GetChild(a).GetChild(0).GetComponent<SpriteRenderer>().color = shadowSunny;
                cats.transform.GetChild(a).GetChild(1).GetComponent<SpriteRenderer>().color = shadowSunny;
            }

            for (int i = 0; i < shadowFishBefore.Length; i++)
            {
                shadowFishBefore[i].SetBool(FadeNameHash, true);
                shadowFishBefore[i].GetComponent<SpriteRenderer>().color = shadowSunnyFish;
                shadowFishAfter[i].GetComponent<SpriteRenderer>().color = shadowSunnyFish;
                ShadowFishPuppet[i].GetComponent<SpriteRenderer>().color = shadowSunnyFish;
                buoyShadow.color = shadowSunnyFish;
            }
            shadowCatGear.GetComponent<SpriteRenderer>().color = shadowSunny;
        }

        // A separate if rather than else if. Only one branch can match a single stored value, so
        // the result is the same.
        if (EncryptedPlayerPrefs.GetInt("ActualClimate") == 6)
        {
            GetComponent<AudioFromAnim>().PlayAudioBackground1(0,0.1f);

            sunMoon.GetComponent<SpriteRenderer>().sprite = astrosImages[EncryptedPlayerPrefs.GetInt("ActualClimate")-1];
            sunMoon.transform.parent.localPosition = new Vector3(6.197f, 0, 0);
            sunMoon.transform.parent.localScale = new Vector3(1f, 1f, 1f);
            sunMoon.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
            sunMoon.transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = false;
            // Climate 6 shows only child 0 of sunMoon and gives both children the same tint,
            // instead of the plain white used by the other climates.
            sunMoon.transform.GetChild(0).GetComponent<SpriteRenderer>().color = new Color(1f, 0.4117647f, 0.7764706f, 1);
            sunMoon.transform.GetChild(1).GetComponent<SpriteRenderer>().color = new Color(1f, 0.4117647f, 0.7764706f, 1);
            sunMoon.GetComponent<Animator>().SetBool("Enter", true);

            stars.gameObject.SetActive(true);
            for (int i = 0; i < stars.transform.childCount; i++)
            {
                stars.transform.GetChild(i).GetComponent<Animator>().enabled=true;
                stars.transform.GetChild(i).GetComponent<SpriteRenderer>().color = new Color(1,1,1,1);
            }

            clouds.transform.GetChild(0).gameObject.SetActive(true);
            clouds.transform.GetChild(1).gameObject.SetActive(false);
            for (int i = 0; i < cloudsBefore.Length; i++)
            {
                cloudsBefore[i].GetComponent<SpriteRenderer>().sprite = cloudsImages[EncryptedPlayerPrefs.GetInt("ActualClimate")-1];
                cloudsBefore[i].SetBool(FadeNameHash, true);
            }

            for (int a = 0; a < 3; a++)
            {
                cats.transform.GetChild(a).GetChild(0).GetComponent<Animator>().SetBool(FadeNameHash, true);
                cats.transform.GetChild(a).GetChild(0).GetComponent<SpriteRenderer>().color = shadowRedMoon;
                cats.transform.GetChild(a).GetChild(1).GetComponent<SpriteRenderer>().color = shadowRedMoon;
            }

            for (int i = 0; i < shadowFishBefore.Length; i++)
            {
                shadowFishBefore[i].SetBool(FadeNameHash, true);
                shadowFishBefore[i].GetComponent<SpriteRenderer>().color = shadowRedMoonFish;
                shadowFishAfter[i].GetComponent<SpriteRenderer>().color = shadowRedMoonFish;
                ShadowFishPuppet[i].GetComponent<SpriteRenderer>().color = shadowRedMoonFish;
                buoyShadow.color = shadowRedMoonFish;
            }
            shadowCatGear.GetComponent<SpriteRenderer>().color = shadowRedMoon;
        }

        // From here on every climate is treated alike: each 'Before' layer takes the sprite at
        // ActualClimate - 1 and is faded in.
        for (int i = 0; i < mountainsBefore.Length; i++)
        {
            mountainsBefore[i].GetComponent<SpriteRenderer>().sprite = mountainsImages[EncryptedPlayerPrefs.GetInt("ActualClimate")-1];
            mountainsBefore[i].SetBool(FadeNameHash, true); 
        }

        // The minigame mountains are plain SpriteRenderers, so only their sprite is swapped and no
        // fade is set.
        for (int i = 0; i < mountainsMiniGame.Length; i++)
        {
            mountainsMiniGame[i].sprite = mountainsImages[EncryptedPlayerPrefs.GetInt("ActualClimate")-1];
        }


        // Element 0 of docksBefore is the dock end and takes docksEndingImages; every other
        // element takes docksImages.
        for (int i = 0; i < docksBefore.Length; i++)
        {
            if (i == 0)
            {
                docksBefore[i].GetComponent<SpriteRenderer>().sprite = docksEndingImages[EncryptedPlayerPrefs.GetInt("ActualClimate")-1];
                docksBefore[i].SetBool(FadeNameHash, true);
            }
            else
            {
                docksBefore[i].GetComponent<SpriteRenderer>().sprite = docksImages[EncryptedPlayerPrefs.GetInt("ActualClimate")-1];
                docksBefore[i].SetBool(FadeNameHash, true);
            }  
        }

        // The gear copies of the docks get the same sprites as the scene docks, here and in every
        // later change.
        dockEndingGear.GetComponent<SpriteRenderer>().sprite = docksEndingImages[EncryptedPlayerPrefs.GetInt("ActualClimate")-1];
        dockGear.GetComponent<SpriteRenderer>().sprite = docksImages[EncryptedPlayerPrefs.GetInt("ActualClimate")-1];

        oceanBefore.GetComponent<SpriteRenderer>().sprite = oceansImages[EncryptedPlayerPrefs.GetInt("ActualClimate")-1];
        oceanBefore.GetComponent<Animator>().SetBool(FadeNameHash, true);

        for (int i = 0; i < beforeDarkWaves.Length; i++)
        {
            beforeDarkWaves[i].GetComponent<SpriteRenderer>().sprite = darkWavesImages[EncryptedPlayerPrefs.GetInt("ActualClimate")-1];
            beforeDarkWaves[i].SetBool(FadeNameHash, true);
        }
        for (int i = 0; i < beforeClearWaves.Length; i++)
        {
            beforeClearWaves[i].GetComponent<SpriteRenderer>().sprite = clearWavesImages[EncryptedPlayerPrefs.GetInt("ActualClimate")-1];
            beforeClearWaves[i].SetBool(FadeNameHash, true);
        }

        for (int i = 0; i < signalCatsBefore.Length; i++)
        {
            signalCatsBefore[i].GetComponent<SpriteRenderer>().sprite = signalImages[EncryptedPlayerPrefs.GetInt("ActualClimate")-1];
            signalCatsBefore[i].SetBool(FadeNameHash, true);
        }

        // The water shine is switched on only after this short pause, once the fades above have
        // been set.
        yield return new WaitForSeconds(0.3f);

        shinesWater.gameObject.SetActive(true);
    }

    /// <summary>
    /// Called by ChangeComponents when transition was true. It fades the sky, ocean and waves from
    /// the 'After' layers back to the 'Before' ones and sets stars, clouds and rain for the stored
    /// climate. Mountains, docks and signs still go to their 'After' layers, exactly as in
    /// AfterComponents, and DelayLogic copies them to the 'Before' layers later. It ends by
    /// re-tinting the shadows.
    /// </summary>
    void BeforeComponents()
    {
        //Gradiente
        gradientBefore.GetComponent<SpriteRenderer>().sprite = skiesImages[EncryptedPlayerPrefs.GetInt("ActualClimate")-1];
        // Both gradient animators are set each time, so only the 'Before' sky stays faded in no
        // matter which one was showing.
        gradientBefore.GetComponent<Animator>().SetBool(FadeNameHash, true);
        gradientAfter.GetComponent<Animator>().SetBool(FadeNameHash, false);

        //Sol/Luna
        sunMoon.GetComponent<Animator>().SetBool("Enter", false);
        
        //Estrellas
        if (EncryptedPlayerPrefs.GetInt("ActualClimate") == 1)
        {
            // Climate 1 gets its audio inside the star section. Climates 2 and 6 play nothing in
            // this method and get their audio only from DelayLogic.
            GetComponent<AudioFromAnim>().PlayAudioBackground1(0,0.1f);
            GetComponent<AudioFromAnim>().PlayAudioBackground2(1,0.15f);
            stars.gameObject.SetActive(true);
            for (int i = 0; i < stars.transform.childCount; i++)
            {
                stars.transform.GetChild(i).GetComponent<Animator>().enabled=false;
                stars.transform.GetChild(i).GetComponent<SpriteRenderer>().color = new Color(1,1,1,0.5f);
            }
        }
        else if (EncryptedPlayerPrefs.GetInt("ActualClimate") == 3 || EncryptedPlayerPrefs.GetInt("ActualClimate") == 5)
        {
            stars.gameObject.SetActive(false);
        }
        else
        {
            // This else covers climates 2, 4 and 6, and any value outside 1 to 6.
            stars.gameObject.SetActive(true);
            for (int i = 0; i < stars.transform.childCount; i++)
            {
                stars.transform.GetChild(i).GetComponent<Animator>().enabled=true;
                stars.transform.GetChild(i).GetComponent<SpriteRenderer>().color = new Color(1,1,1,1);
            }
        }

        //Nubes/Lluvia
        if (EncryptedPlayerPrefs.GetInt("ActualClimate") == 3)
        {
            // Switching to rain sets the star particle rate to zero but leaves its GameObject
            // active. DelayLogic waits for the remaining star particles to die before disabling
            // it.
            GetComponent<AudioFromAnim>().PlayAudioBackground1(0,0.1f);
            GetComponent<AudioFromAnim>().PlayAudioBackground2(2,0.7f);
            ParticleSystem.MinMaxCurve starRateOverTime = starsParticle.rateOverTime;
            starRateOverTime.constantMin = 0;
            starRateOverTime.constantMax = 0;
            starsParticle.rateOverTime = starRateOverTime;

            rain.gameObject.SetActive(true);
            droptop.gameObject.SetActive(true);
            dropmid.gameObject.SetActive(true);
            dropbot.gameObject.SetActive(true);

            // All three cloud sets are faded so that only the rainy one shows, whichever plain set
            // was visible before.
            clouds.transform.GetChild(1).gameObject.SetActive(true);
            for (int i = 0; i < cloudsBefore.Length; i++)
            {
                cloudsBefore[i].SetBool(FadeNameHash, false);
            }
            for (int i = 0; i < cloudsAfter.Length; i++)
            {
                cloudsAfter[i].SetBool(FadeNameHash, false);
            }
            for (int i = 0; i < cloudsRainy.Length; i++)
            {
                cloudsRainy[i].SetBool(FadeNameHash, true);
            }

            // Other climates zero these rates without disabling the objects right away, so both
            // the activation above and the rate of 10 here are needed to restart the rain.
            rainParticle.rateOverTime = 10;
            droptopParticle.rateOverTime = 10;
            dropmidParticle.rateOverTime = 10;
            dropbotParticle.rateOverTime = 10;
        }
        else if (EncryptedPlayerPrefs.GetInt("ActualClimate") == 4)
        {
            // Climate 4 stops rain emission but leaves the rain objects on. DelayLogic disables
            // them once their particle counts reach zero.
            GetComponent<AudioFromAnim>().PlayAudioBackground1(0,0.1f);
            rainParticle.rateOverTime = 0;
            droptopParticle.rateOverTime = 0;
            dropmidParticle.rateOverTime = 0;
            dropbotParticle.rateOverTime = 0;
            clouds.transform.GetChild(0).gameObject.SetActive(true);
            
            for (int i = 0; i < cloudsRainy.Length; i++)
            {
                cloudsRainy[i].SetBool(FadeNameHash, false);
            }
            for (int i = 0; i < cloudsBefore.Length; i++)
            {
                cloudsBefore[i].GetComponent<SpriteRenderer>().sprite = cloudsImages[EncryptedPlayerPrefs.GetInt("ActualClimate")-1];
                cloudsBefore[i].SetBool(FadeNameHash, true);
            }
            for (int i = 0; i < cloudsAfter.Length; i++)
            {
                cloudsAfter[i].SetBool(FadeNameHash, false);
            }

            // The star emitter may have been disabled by DelayLogic during an earlier change, so
            // it is activated again before its rate is restored.
            star.gameObject.SetActive(true);
            ParticleSystem.MinMaxCurve starRateOverTime = starsParticle.rateOverTime;
            starRateOverTime.constantMin = 0.5f;
            starRateOverTime.constantMax = 1.5f;
            starsParticle.rateOverTime = starRateOverTime;
        }
        else if (EncryptedPlayerPrefs.GetInt("ActualClimate") == 5)
        {
            // Climate 5 fades out every cloud set, the plain ones included, and zeroes both star
            // and rain emission.
            GetComponent<AudioFromAnim>().PlayAudioBackground1(0,0.1f);
            GetComponent<AudioFromAnim>().PlayAudioBackground2(1,0.3f);
            ParticleSystem.MinMaxCurve starRateOverTime = starsParticle.rateOverTime;
            starRateOverTime.constantMin = 0;
            starRateOverTime.constantMax = 0;
            starsParticle.rateOverTime = starRateOverTime;
            rainParticle.rateOverTime = 0;
            droptopParticle.rateOverTime = 0;
            dropmidParticle.rateOverTime = 0;
            dropbotParticle.rateOverTime = 0;
            
            for (int i = 0; i < cloudsRainy.Length; i++)
            {
                cloudsRainy[i].SetBool(FadeNameHash, false);
            }
            for (int i = 0; i < cloudsBefore.Length; i++)
            {
                cloudsBefore[i].SetBool(FadeNameHash, false);
            }
            for (int i = 0; i < cloudsAfter.Length; i++)
            {
                cloudsAfter[i].SetBool(FadeNameHash, false);
            }
        }
        else
        {
            // Climates 1, 2 and 6, plus values outside 1 to 6, share this branch. It sets no star
            // or rain emission and fades in the plain clouds with the new sprite on the 'Before'
            // set.
            ParticleSystem.MinMaxCurve starRateOverTime = starsParticle.rateOverTime;
            starRateOverTime.constantMin = 0;
            starRateOverTime.constantMax = 0;
            starsParticle.rateOverTime = starRateOverTime;

            rainParticle.rateOverTime = 0;
            droptopParticle.rateOverTime = 0;
            dropmidParticle.rateOverTime = 0;
            dropbotParticle.rateOverTime = 0;
            clouds.transform.GetChild(0).gameObject.SetActive(true);
            for (int i = 0; i < cloudsRainy.Length; i++)
            {
                cloudsRainy[i].SetBool(FadeNameHash, false);
            }
            for (int i = 0; i < cloudsBefore.Length; i++)
            {
                cloudsBefore[i].GetComponent<SpriteRenderer>().sprite = cloudsImages[EncryptedPlayerPrefs.GetInt("ActualClimate")-1];
                cloudsBefore[i].SetBool(FadeNameHash, true);
            }
            for (int i = 0; i < cloudsAfter.Length; i++)
            {
                cloudsAfter[i].SetBool(FadeNameHash, false);
            }
        }

        //Montañas
        for (int i = 0; i < mountainsAfter.Length; i++)
        {
            // mountainsAfter is used whichever way the transition goes. DelayLogic later copies
            // the same sprite to mountainsBefore and fades this layer out again.
            mountainsAfter[i].GetComponent<SpriteRenderer>().sprite = mountainsImages[EncryptedPlayerPrefs.GetInt("ActualClimate")-1];
            mountainsAfter[i].speed = 1;
            mountainsAfter[i].SetBool(FadeNameHash, true);
        }

        //Muelle
        for (int i = 0; i < docksAfter.Length; i++)
        {
            // Same split as in ActivateComponents: element 0 takes the dock-end sprite and the
            // rest take the regular dock sprite.
            if (i == 0)
            {
                docksAfter[i].GetComponent<SpriteRenderer>().sprite = docksEndingImages[EncryptedPlayerPrefs.GetInt("ActualClimate")-1];
            }
            else
            {
                docksAfter[i].GetComponent<SpriteRenderer>().sprite = docksImages[EncryptedPlayerPrefs.GetInt("ActualClimate")-1];
            }  
            docksAfter[i].SetBool(FadeNameHash, true);
        }

        dockEndingGear.GetComponent<SpriteRenderer>().sprite = docksEndingImages[EncryptedPlayerPrefs.GetInt("ActualClimate")-1];
        dockGear.GetComponent<SpriteRenderer>().sprite = docksImages[EncryptedPlayerPrefs.GetInt("ActualClimate")-1];
        
        //Océano
        oceanBefore.GetComponent<SpriteRenderer>().sprite = oceansImages[EncryptedPlayerPrefs.GetInt("ActualClimate")-1];
        // The ocean alternates like the sky: the 'Before' layer takes the new sprite and fades in
        // while the 'After' layer fades out.
        oceanBefore.GetComponent<Animator>().SetBool(FadeNameHash, true);
        oceanAfter.GetComponent<Animator>().SetBool(FadeNameHash, false);

        for (int i = 0; i < beforeDarkWaves.Length; i++)
        {
            beforeDarkWaves[i].GetComponent<SpriteRenderer>().sprite = darkWavesImages[EncryptedPlayerPrefs.GetInt("ActualClimate")-1];
            beforeDarkWaves[i].SetBool(FadeNameHash, true);
        }
        for (int i = 0; i < beforeClearWaves.Length; i++)
        {
            beforeClearWaves[i].GetComponent<SpriteRenderer>().sprite = clearWavesImages[EncryptedPlayerPrefs.GetInt("ActualClimate")-1];
            beforeClearWaves[i].SetBool(FadeNameHash, true);
        }

        // The 'After' waves are only faded out and keep their old sprites until AfterComponents
        // writes new ones.
        for (int i = 0; i < afterDarkWaves.Length; i++)
        {
            afterDarkWaves[i].SetBool(FadeNameHash, false);
        }
        for (int i = 0; i < afterClearWaves.Length; i++)
        {
            afterClearWaves[i].SetBool(FadeNameHash, false);
        }

        // Signs also pass through the 'After' layer here; DelayLogic moves them to
        // signalCatsBefore afterwards. Speed 1 is set before the fade.
        for (int i = 0; i < signalCatsAfter.Length; i++)
        {
            signalCatsAfter[i].GetComponent<SpriteRenderer>().sprite = signalImages[EncryptedPlayerPrefs.GetInt("ActualClimate")-1];
            signalCatsAfter[i].speed=1;
            signalCatsAfter[i].SetBool(FadeNameHash, true);
        }

        // Runs last so the shadow tints match the climate just applied.
        ShadowsComponents();
    }

    /// <summary>
    /// Mirror of BeforeComponents, used when transition was false. The sky, ocean, waves and plain
    /// clouds fade into their 'After' layers while the 'Before' ones fade out. Mountains, docks and
    /// signs take the same 'After' path as in BeforeComponents. Shadows are re-tinted at the end.
    /// </summary>
    void AfterComponents()
    {
        //Gradiente
        gradientAfter.GetComponent<SpriteRenderer>().sprite = skiesImages[EncryptedPlayerPrefs.GetInt("ActualClimate")-1];
        gradientAfter.GetComponent<Animator>().SetBool(FadeNameHash, true);
        gradientBefore.GetComponent<Animator>().SetBool(FadeNameHash, false);

        //Sol/Luna
        sunMoon.GetComponent<Animator>().SetBool("Enter", false);
        
        //Estrellas
        if (EncryptedPlayerPrefs.GetInt("ActualClimate") == 1)
        {
            GetComponent<AudioFromAnim>().PlayAudioBackground1(0,0.1f);
            GetComponent<AudioFromAnim>().PlayAudioBackground2(1,0.15f);
            stars.gameObject.SetActive(true);
            for (int i = 0; i < stars.transform.childCount; i++)
            {
                stars.transform.GetChild(i).GetComponent<Animator>().enabled=false;
                stars.transform.GetChild(i).GetComponent<SpriteRenderer>().color = new Color(1,1,1,0.5f);
            }
        }
        else if (EncryptedPlayerPrefs.GetInt("ActualClimate") == 3 || EncryptedPlayerPrefs.GetInt("ActualClimate") == 5)
        {
            stars.gameObject.SetActive(false);
        }
        else
        {
            stars.gameObject.SetActive(true);
            for (int i = 0; i < stars.transform.childCount; i++)
            {
                stars.transform.GetChild(i).GetComponent<Animator>().enabled=true;
                stars.transform.GetChild(i).GetComponent<SpriteRenderer>().color = new Color(1,1,1,1);
            }
        }

        //Nubes/Lluvia
        if (EncryptedPlayerPrefs.GetInt("ActualClimate") == 4)
        {
            // Climate 4 calls no audio method here, unlike the same climate in BeforeComponents
            // and ActivateComponents.
            rainParticle.rateOverTime = 0;
            droptopParticle.rateOverTime = 0;
            dropmidParticle.rateOverTime = 0;
            dropbotParticle.rateOverTime = 0;
            clouds.transform.GetChild(0).gameObject.SetActive(true);
            for (int i = 0; i < cloudsRainy.Length; i++)
            {
                cloudsRainy[i].SetBool(FadeNameHash, false);
            }
            // The plain clouds move to the 'After' set with the new sprite, and the 'Before' set
            // fades out.
            for (int i = 0; i < cloudsAfter.Length; i++)
            {
                cloudsAfter[i].GetComponent<SpriteRenderer>().sprite = cloudsImages[EncryptedPlayerPrefs.GetInt("ActualClimate")-1];
                cloudsAfter[i].SetBool(FadeNameHash, true);
            }
            for (int i = 0; i < cloudsBefore.Length; i++)
            {
                cloudsBefore[i].SetBool(FadeNameHash, false);
            }

            star.gameObject.SetActive(true);
            ParticleSystem.MinMaxCurve starRateOverTime = starsParticle.rateOverTime;
            starRateOverTime.constantMin = 0.5f;
            starRateOverTime.constantMax = 1.5f;
            starsParticle.rateOverTime = starRateOverTime;
        }
        else if (EncryptedPlayerPrefs.GetInt("ActualClimate") == 3)
        {
            // Same rain set-up as in BeforeComponents: star emission goes to zero, all four rain
            // emitters are reactivated at 10 per second, and only the rainy cloud set stays faded
            // in.
            GetComponent<AudioFromAnim>().PlayAudioBackground1(0,0.1f);
            GetComponent<AudioFromAnim>().PlayAudioBackground2(2,0.7f);
            ParticleSystem.MinMaxCurve starRateOverTime = starsParticle.rateOverTime;
            starRateOverTime.constantMin = 0;
            starRateOverTime.constantMax = 0;
            starsParticle.rateOverTime = starRateOverTime;

            rain.gameObject.SetActive(true);
            droptop.gameObject.SetActive(true);
            dropmid.gameObject.SetActive(true);
            dropbot.gameObject.SetActive(true);

            clouds.transform.GetChild(1).gameObject.SetActive(true);
            for (int i = 0; i < cloudsBefore.Length; i++)
            {
                cloudsBefore[i].SetBool(FadeNameHash, false);
            }
            for (int i = 0; i < cloudsAfter.Length; i++)
            {
                cloudsAfter[i].SetBool(FadeNameHash, false);
            }
            for (int i = 0; i < cloudsRainy.Length; i++)
            {
                cloudsRainy[i].SetBool(FadeNameHash, true);
            }

            rainParticle.rateOverTime = 10;
            droptopParticle.rateOverTime = 10;
            dropmidParticle.rateOverTime = 10;
            dropbotParticle.rateOverTime = 10;
        }
        else if (EncryptedPlayerPrefs.GetInt("ActualClimate") == 5)
        {
            GetComponent<AudioFromAnim>().PlayAudioBackground1(0,0.1f);
            GetComponent<AudioFromAnim>().PlayAudioBackground2(1,0.3f);
            ParticleSystem.MinMaxCurve starRateOverTime = starsParticle.rateOverTime;
            starRateOverTime.constantMin = 0;
            starRateOverTime.constantMax = 0;
            starsParticle.rateOverTime = starRateOverTime;
            rainParticle.rateOverTime = 0;
            droptopParticle.rateOverTime = 0;
            dropmidParticle.rateOverTime = 0;
            dropbotParticle.rateOverTime = 0;
            
            for (int i = 0; i < cloudsRainy.Length; i++)
            {
                cloudsRainy[i].SetBool(FadeNameHash, false);
            }
            for (int i = 0; i < cloudsAfter.Length; i++)
            {
                cloudsAfter[i].SetBool(FadeNameHash, false);
            }
            for (int i = 0; i < cloudsBefore.Length; i++)
            {
                cloudsBefore[i].SetBool(FadeNameHash, false);
            }
        }
        else
        {
            ParticleSystem.MinMaxCurve starRateOverTime = starsParticle.rateOverTime;
            starRateOverTime.constantMin = 0;
            starRateOverTime.constantMax = 0;
            starsParticle.rateOverTime = starRateOverTime;

            rainParticle.rateOverTime = 0;
            droptopParticle.rateOverTime = 0;
            dropmidParticle.rateOverTime = 0;
            dropbotParticle.rateOverTime = 0;
            clouds.transform.GetChild(0).gameObject.SetActive(true);
            for (int i = 0; i < cloudsRainy.Length; i++)
            {
                cloudsRainy[i].SetBool(FadeNameHash, false);
            }
            for (int i = 0; i < cloudsAfter.Length; i++)
            {
                cloudsAfter[i].GetComponent<SpriteRenderer>().sprite = cloudsImages[EncryptedPlayerPrefs.GetInt("ActualClimate")-1];
                cloudsAfter[i].SetBool(FadeNameHash, true);
            }
            for (int i = 0; i < cloudsBefore.Length; i++)
            {
                cloudsBefore[i].SetBool(FadeNameHash, false);
            }
        }

        //Montañas
        for (int i = 0; i < mountainsAfter.Length; i++)
        {
            mountainsAfter[i].GetComponent<SpriteRenderer>().sprite = mountainsImages[EncryptedPlayerPrefs.GetInt("ActualClimate")-1];
            mountainsAfter[i].speed = 1;
            mountainsAfter[i].SetBool(FadeNameHash, true); 
        }
        
        //Muelle
        for (int i = 0; i < docksAfter.Length; i++)
        {
            if (i == 0)
            {
                docksAfter[i].GetComponent<SpriteRenderer>().sprite = docksEndingImages[EncryptedPlayerPrefs.GetInt("ActualClimate")-1];
            }
            else
            {
                docksAfter[i].GetComponent<SpriteRenderer>().sprite = docksImages[EncryptedPlayerPrefs.GetInt("ActualClimate")-1];
            }  
            docksAfter[i].SetBool(FadeNameHash, true);
        }

        dockEndingGear.GetComponent<SpriteRenderer>().sprite = docksEndingImages[EncryptedPlayerPrefs.GetInt("ActualClimate")-1];
        dockGear.GetComponent<SpriteRenderer>().sprite = docksImages[EncryptedPlayerPrefs.GetInt("ActualClimate")-1];
        
        //Océano
        oceanAfter.GetComponent<SpriteRenderer>().sprite = oceansImages[EncryptedPlayerPrefs.GetInt("ActualClimate")-1];
        // Swapped relative to BeforeComponents: the 'After' ocean takes the new sprite and fades
        // in while the 'Before' ocean fades out.
        oceanAfter.GetComponent<Animator>().SetBool(FadeNameHash, true);
        oceanBefore.GetComponent<Animator>().SetBool(FadeNameHash, false);

        // The 'After' waves take the new sprites here, and the 'Before' waves below are only faded
        // out.
        for (int i = 0; i < afterDarkWaves.Length; i++)
        {
            afterDarkWaves[i].GetComponent<SpriteRenderer>().sprite = darkWavesImages[EncryptedPlayerPrefs.GetInt("ActualClimate")-1];
            afterDarkWaves[i].SetBool(FadeNameHash, true);
        }
        for (int i = 0; i < afterClearWaves.Length; i++)
        {
            afterClearWaves[i].GetComponent<SpriteRenderer>().sprite = clearWavesImages[EncryptedPlayerPrefs.GetInt("ActualClimate")-1];
            afterClearWaves[i].SetBool(FadeNameHash, true);
        }

        for (int i = 0; i < beforeDarkWaves.Length; i++)
        {
            beforeDarkWaves[i].SetBool(FadeNameHash, false);
        }
        for (int i = 0; i < beforeClearWaves.Length; i++)
        {
            beforeClearWaves[i].SetBool(FadeNameHash, false);
        }

        for (int i = 0; i < signalCatsAfter.Length; i++)
        {
            signalCatsAfter[i].GetComponent<SpriteRenderer>().sprite = signalImages[EncryptedPlayerPrefs.GetInt("ActualClimate")-1];
            signalCatsAfter[i].speed=1;
            signalCatsAfter[i].SetBool(FadeNameHash, true);
        }

        // Runs last so the shadow tints match the climate just applied.
        ShadowsComponents();
    }
    
    /// <summary>
    /// Second half of every change, started by ChangeComponents. After 0.5 seconds it fast-fades
    /// the 'Before' mountains, docks and signs, places the sun or moon, and waits for leftover
    /// particles before disabling unused emitters. It then fast-fades the 'Before' cat shadows.
    /// After another 0.3 seconds it loads the new sprites into those 'Before' layers and fades them
    /// in while the 'After' copies fade out, so these four layers always end on their 'Before'
    /// animators. It may finish by opening the weather banner.
    /// </summary>
    IEnumerator DelayLogic()
    {
        // Each ChangeComponents call starts its own copy, and nothing stops an earlier one. Two
        // changes close together therefore leave two of these coroutines running at once.
        yield return new WaitForSeconds(0.5f);

        //Activar background1 y 2 individualmente:
        for (int i = 0; i < mountainsBefore.Length; i++)
        {
            // Play restarts the FadeOut state from time 0 on layer 0, and speed 3 runs it three
            // times faster. The StayFadeIn call later in this coroutine sets the speed back to 1.
            mountainsBefore[i].Play("FadeOut", 0, 0);
            mountainsBefore[i].SetBool(FadeNameHash, false);
            mountainsBefore[i].speed = 3;
        }
        for (int i = 0; i < docksBefore.Length; i++)
        {
            docksBefore[i].Play("FadeOut", 0, 0);
            docksBefore[i].SetBool(FadeNameHash, false);
            docksBefore[i].speed = 3;
        }
        for (int i = 0; i < signalCatsBefore.Length; i++)
        {
            signalCatsBefore[i].Play("FadeOut", 0, 0);
            signalCatsBefore[i].SetBool(FadeNameHash, false);
            signalCatsBefore[i].speed = 3;
        }

        // Día
        if (EncryptedPlayerPrefs.GetInt("ActualClimate") == 1)
        {
            // Same sun or moon set-up as ActivateComponents uses for this climate. This is where
            // Enter becomes true again after AfterComponents or BeforeComponents cleared it.
            sunMoon.GetComponent<SpriteRenderer>().sprite = astrosImages[EncryptedPlayerPrefs.GetInt("ActualClimate")-1];
            sunMoon.transform.parent.localPosition = new Vector3(6.197f, 0, 0);
            sunMoon.transform.parent.localScale = new Vector3(1f, 1f, 1f);
            sunMoon.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
            sunMoon.transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
            sunMoon.transform.GetChild(0).GetComponent<SpriteRenderer>().color = new Color(1,1,1,1);
            sunMoon.transform.GetChild(1).GetComponent<SpriteRenderer>().color = new Color(1,1,1,1);
            sunMoon.GetComponent<Animator>().SetBool("Enter", true);
            clouds.transform.GetChild(1).gameObject.SetActive(false);
            
            // Waits a frame at a time until all five emitters report no live particles, so
            // existing stars and drops finish instead of vanishing. Only after that are the
            // emitters disabled.
            while (star.particleCount>0 || rain.particleCount>0 || droptop.particleCount>0 || dropmid.particleCount>0 || dropbot.particleCount>0)
            {
                // Wait for the current frame to finish
                yield return null;
            }
            // The activeSelf checks only skip emitters that are already off; an active emitter is
            // disabled either way.
            if (star.gameObject.activeSelf)star.gameObject.SetActive(false);
            if (rain.gameObject.activeSelf)rain.gameObject.SetActive(false);
            if (droptop.gameObject.activeSelf)droptop.gameObject.SetActive(false);
            if (dropmid.gameObject.activeSelf)dropmid.gameObject.SetActive(false);
            if (dropbot.gameObject.activeSelf)dropbot.gameObject.SetActive(false);
        }
        // Noche
        else if (EncryptedPlayerPrefs.GetInt("ActualClimate") == 2)
        {
            // Climate 2 gets its background audio only here, because BeforeComponents and
            // AfterComponents play none for it.
            GetComponent<AudioFromAnim>().PlayAudioBackground1(0,0.1f);

            sunMoon.GetComponent<SpriteRenderer>().sprite = astrosImages[EncryptedPlayerPrefs.GetInt("ActualClimate")-1];
            sunMoon.transform.parent.localPosition = new Vector3(6.197f, 0, 0);
            sunMoon.transform.parent.localScale = new Vector3(1f, 1f, 1f);
            sunMoon.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
            sunMoon.transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = false;
            sunMoon.transform.GetChild(0).GetComponent<SpriteRenderer>().color = new Color(1,1,1,1);
            sunMoon.transform.GetChild(1).GetComponent<SpriteRenderer>().color = new Color(1,1,1,1);
            sunMoon.GetComponent<Animator>().SetBool("Enter", true);

            clouds.transform.GetChild(1).gameObject.SetActive(false);

            while (star.particleCount>0 || rain.particleCount>0 || droptop.particleCount>0 || dropmid.particleCount>0 || dropbot.particleCount>0)
            {
                // Wait for the current frame to finish
                yield return null;
            }
            if (star.gameObject.activeSelf)star.gameObject.SetActive(false);
            if (rain.gameObject.activeSelf)rain.gameObject.SetActive(false);
            if (droptop.gameObject.activeSelf)droptop.gameObject.SetActive(false);
            if (dropmid.gameObject.activeSelf)dropmid.gameObject.SetActive(false);
            if (dropbot.gameObject.activeSelf)dropbot.gameObject.SetActive(false);
        }
        // Lluvioso
        else if (EncryptedPlayerPrefs.GetInt("ActualClimate") == 3)
        {
            // Climate 3 keeps its rain emitters running, so only the star particles are drained.
            // The plain cloud group is hidden outright once the 0.5-second wait is over.
            sunMoon.transform.parent.localPosition = new Vector3(6.197f, 0, 0);
            sunMoon.transform.parent.localScale = new Vector3(1.85f, 1.85f, 1f);
            clouds.transform.GetChild(0).gameObject.SetActive(false);

            while (star.particleCount>0)
            {
                // Wait for the current frame to finish
                yield return null;
            }
            if (star.gameObject.activeSelf)star.gameObject.SetActive(false);

        }
        // Estrellas
        else if (EncryptedPlayerPrefs.GetInt("ActualClimate") == 4)
        {
            sunMoon.GetComponent<SpriteRenderer>().sprite = astrosImages[EncryptedPlayerPrefs.GetInt("ActualClimate")-1];
            sunMoon.transform.parent.localPosition = new Vector3(6.197f, 0, 0);
            sunMoon.transform.parent.localScale = new Vector3(1f, 1f, 1f);
            sunMoon.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
            sunMoon.transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = false;
            sunMoon.transform.GetChild(0).GetComponent<SpriteRenderer>().color = new Color(1,1,1,1);
            sunMoon.transform.GetChild(1).GetComponent<SpriteRenderer>().color = new Color(1,1,1,1);
            sunMoon.GetComponent<Animator>().SetBool("Enter", true);

            clouds.transform.GetChild(1).gameObject.SetActive(false);

            // Climate 4 keeps its stars emitting, so only the four rain emitters are drained and
            // then disabled.
            while (rain.particleCount>0 || droptop.particleCount>0 || dropmid.particleCount>0 || dropbot.particleCount>0)
            {
                yield return null;
            }
            if (rain.gameObject.activeSelf)rain.gameObject.SetActive(false);
            if (droptop.gameObject.activeSelf)droptop.gameObject.SetActive(false);
            if (dropmid.gameObject.activeSelf)dropmid.gameObject.SetActive(false);
            if (dropbot.gameObject.activeSelf)dropbot.gameObject.SetActive(false);
        }
        // Soleado
        else if (EncryptedPlayerPrefs.GetInt("ActualClimate") == 5)
        {
            sunMoon.GetComponent<SpriteRenderer>().sprite = astrosImages[EncryptedPlayerPrefs.GetInt("ActualClimate")-1];
            // Same lowered and enlarged sun as in ActivateComponents. Both cloud groups are hidden
            // outright for this climate.
            sunMoon.transform.parent.localPosition = new Vector3(6.197f, -3.13f, 0);
            sunMoon.transform.parent.localScale = new Vector3(1.85f, 1.85f, 1f);
            sunMoon.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
            sunMoon.transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
            sunMoon.transform.GetChild(0).GetComponent<SpriteRenderer>().color = new Color(1,1,1,1);
            sunMoon.transform.GetChild(1).GetComponent<SpriteRenderer>().color = new Color(1,1,1,1);
            sunMoon.GetComponent<Animator>().SetBool("Enter", true);
            clouds.transform.GetChild(0).gameObject.SetActive(false);
            clouds.transform.GetChild(1).gameObject.SetActive(false);

            while (star.particleCount>0 || rain.particleCount>0 || droptop.particleCount>0 || dropmid.particleCount>0 || dropbot.particleCount>0)
            {
                yield return null;
            }
            if (star.gameObject.activeSelf)star.gameObject.SetActive(false);
            if (rain.gameObject.activeSelf)rain.gameObject.SetActive(false);
            if (droptop.gameObject.activeSelf)droptop.gameObject.SetActive(false);
            if (dropmid.gameObject.activeSelf)dropmid.gameObject.SetActive(false);
            if (dropbot.gameObject.activeSelf)dropbot.gameObject.SetActive(false);
        }
        // Luna roja
        else if (EncryptedPlayerPrefs.GetInt("ActualClimate") == 6)
        {
            // Climate 6 gets its audio only here, together with the single visible sunMoon child
            // and the shared tint.
            GetComponent<AudioFromAnim>().PlayAudioBackground1(0,0.1f);
            sunMoon.GetComponent<SpriteRenderer>().sprite = astrosImages[EncryptedPlayerPrefs.GetInt("ActualClimate")-1];
            sunMoon.transform.parent.localPosition = new Vector3(6.197f, 0, 0);
            sunMoon.transform.parent.localScale = new Vector3(1f, 1f, 1f);
            sunMoon.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
            sunMoon.transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = false;
            sunMoon.transform.GetChild(0).GetComponent<SpriteRenderer>().color = new Color(1, 0.4117647f, 0.7764706f, 1);
            sunMoon.transform.GetChild(1).GetComponent<SpriteRenderer>().color = new Color(1, 0.4117647f, 0.7764706f, 1);
            sunMoon.GetComponent<Animator>().SetBool("Enter", true);

            clouds.transform.GetChild(1).gameObject.SetActive(false);

            while (star.particleCount>0 || rain.particleCount>0 || droptop.particleCount>0 || dropmid.particleCount>0 || dropbot.particleCount>0)
            {
                yield return null;
            }
            if (star.gameObject.activeSelf)star.gameObject.SetActive(false);
            if (rain.gameObject.activeSelf)rain.gameObject.SetActive(false);
            if (droptop.gameObject.activeSelf)droptop.gameObject.SetActive(false);
            if (dropmid.gameObject.activeSelf)dropmid.gameObject.SetActive(false);
            if (dropbot.gameObject.activeSelf)dropbot.gameObject.SetActive(false);
        }

        //Activar shadowcats en sombra type:
        for (int i = 0; i < 3; i++)
        {
            // These fast fades start only after the particle wait, so their timing depends on how
            // long the old particles took to die.
            shadowCatsBefore[i].Play("FadeOut", 0, 0);
            shadowCatsBefore[i].SetBool(FadeNameHash, false);
            shadowCatsBefore[i].speed = 3;
        }

        // Pause between the fast fade-outs above and the swap of new sprites into the 'Before'
        // layers.
        yield return new WaitForSeconds(0.3f); 

        //Activar background2:
        for (int i = 0; i < mountainsBefore.Length; i++)
        {
            // Handover: the 'Before' layer takes the new sprite and plays StayFadeIn at normal
            // speed, while the 'After' partner at the same index plays StayFadeOut. mountainsAfter
            // is indexed with mountainsBefore's bounds.
            mountainsBefore[i].GetComponent<SpriteRenderer>().sprite = mountainsImages[EncryptedPlayerPrefs.GetInt("ActualClimate")-1];
            mountainsBefore[i].SetBool(FadeNameHash, true); 
            mountainsBefore[i].Play("StayFadeIn",0, 0);
            mountainsBefore[i].speed = 1;
            mountainsAfter[i].SetBool(FadeNameHash, false);
            mountainsAfter[i].Play("StayFadeOut",0, 0);
            mountainsAfter[i].speed=1;
        }

        // The minigame mountains get the sprite again here, so they match even if the climate was
        // changed after ActivateComponents ran.
        for (int i = 0; i < mountainsMiniGame.Length; i++)
        {
            mountainsMiniGame[i].sprite = mountainsImages[EncryptedPlayerPrefs.GetInt("ActualClimate")-1];
        }

        // Same dock-end split as above. Each Before dock fades in with the new sprite while the
        // After dock at the same index fades out.
        for (int i = 0; i < docksBefore.Length; i++)
        {
            if (i == 0)
            {
                docksBefore[i].GetComponent<SpriteRenderer>().sprite = docksEndingImages[EncryptedPlayerPrefs.GetInt("ActualClimate")-1];
            }
            else
            {
                docksBefore[i].GetComponent<SpriteRenderer>().sprite = docksImages[EncryptedPlayerPrefs.GetInt("ActualClimate")-1];
            }  
            docksBefore[i].SetBool(FadeNameHash, true);
            docksBefore[i].Play("StayFadeIn",0, 0);
            docksBefore[i].speed=1;

            docksAfter[i].SetBool(FadeNameHash, false);
            docksAfter[i].Play("StayFadeOut",0, 0);
            docksAfter[i].speed=1;
        }

        // Signs are handed over like the mountains. signalCatsAfter is indexed with
        // signalCatsBefore's bounds.
        for (int i = 0; i < signalCatsBefore.Length; i++)
        {
            signalCatsBefore[i].GetComponent<SpriteRenderer>().sprite = signalImages[EncryptedPlayerPrefs.GetInt("ActualClimate")-1];
            signalCatsBefore[i].SetBool(FadeNameHash, true);
            signalCatsBefore[i].Play("StayFadeIn",0, 0);
            signalCatsBefore[i].speed=1;
            signalCatsAfter[i].SetBool(FadeNameHash, false);
            signalCatsAfter[i].Play("StayFadeOut",0, 0);
            signalCatsAfter[i].speed=1;
        }
        
        // Gives shadowCatsBefore the same cat tint that ShadowsComponents gave the 'After' cats,
        // then swaps which of the two is shown. A climate outside 1 to 6 keeps the old colour but
        // still swaps.
        for(int i=0;i<3;i++)
        {
            if (EncryptedPlayerPrefs.GetInt("ActualClimate") == 1 || EncryptedPlayerPrefs.GetInt("ActualClimate") == 2)
            {
                shadowCatsBefore[i].GetComponent<SpriteRenderer>().color = shadowDayNight;
            }
            else if (EncryptedPlayerPrefs.GetInt("ActualClimate") == 3)
            {
                shadowCatsBefore[i].GetComponent<SpriteRenderer>().color = shadowStorm;
            }
            else if (EncryptedPlayerPrefs.GetInt("ActualClimate") == 4)
            {
                shadowCatsBefore[i].GetComponent<SpriteRenderer>().color = shadowStars;
            }
            else if (EncryptedPlayerPrefs.GetInt("ActualClimate") == 5)
            {
                shadowCatsBefore[i].GetComponent<SpriteRenderer>().color = shadowSunny;
            }
            else if (EncryptedPlayerPrefs.GetInt("ActualClimate") == 6)
            {
                shadowCatsBefore[i].GetComponent<SpriteRenderer>().color = shadowRedMoon;
            }
            shadowCatsBefore[i].SetBool(FadeNameHash, true);
            shadowCatsBefore[i].Play("StayFadeIn",0, 0);
            shadowCatsBefore[i].speed = 1;

            shadowCatsAfter[i].SetBool(FadeNameHash, false);
            shadowCatsAfter[i].Play("StayFadeOut",0, 0);
            shadowCatsAfter[i].speed = 1;
        }

        // Needs both the flag and Tutorial 9. The flag is cleared before the wait, so a second
        // overlapping DelayLogic reaching this point will not start another banner.
        if(activateBanner && EncryptedPlayerPrefs.GetInt("Tutorial")==9)
        {
            activateBanner=false;
            yield return new WaitForSeconds(0.2f);
            // Started on the WeatherButton component, so the banner coroutine belongs to that
            // component rather than to this one.
            weatherButton.GetComponent<WeatherButton>().StartCoroutine(weatherButton.GetComponent<WeatherButton>().ActivateBanner());
        }
    }

    /// <summary>
    /// Public entry point for a climate change; the new climate must already be stored in
    /// ActualClimate. It alternates AfterComponents and BeforeComponents through transition, then
    /// updates the two weather icons and resets the daily fish. Last, it starts DelayLogic for the
    /// delayed half of the change. For example, after a fresh enable the first call uses
    /// AfterComponents, the second BeforeComponents and the third AfterComponents again.
    /// </summary>
    public void ChangeComponents()
    {
        if(!transition)
        {
            transition=true;
            AfterComponents();
        }
        else
        {
            transition=false;
            BeforeComponents();
        }

        // gamelogic.weatherSprite is indexed the same way as the local sprite arrays, with climate
        // - 1.
        climateSimbol.sprite = gamelogic.weatherSprite[EncryptedPlayerPrefs.GetInt("ActualClimate")-1];
        weatherButton.GetComponent<SpriteRenderer>().sprite = gamelogic.weatherSprite[EncryptedPlayerPrefs.GetInt("ActualClimate")-1];
        
        // Deletes exactly five keys, DailyFishes0 through DailyFishes4; any higher-numbered key is
        // left in place.
        for (int i = 0; i < 5; i++)
        {
            EncryptedPlayerPrefs.DeleteKey("DailyFishes" + i);
        }
        // Called only after the five keys above are gone.
        gamelogic.DailyFish();

        // Started last, after the immediate fades are set, so its 0.5-second wait is counted from
        // this point.
        StartCoroutine(DelayLogic());
    }

    /// <summary>
    /// Stops the ActivateIdle repetition while lapse keeps its value. OnEnable starts the timer
    /// again only when the tutorial conditions still hold.
    /// </summary>
    private void OnDisable() {
        CancelInvoke();
    }
}
