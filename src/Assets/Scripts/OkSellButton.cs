/*
 * Closes the end-of-minigame panel and returns to the main menu, either directly or after selling
 * the catch for coins. On release, OnMouseUp either grants a tutorial-gated reward and runs
 * DeactivateBanner, or runs SellFish when the shared `sell` flag is set. SellFish always grants
 * its reward and clears `sell`. Both coroutines fade to black, wait, then restart music, size the
 * background camera by aspect ratio and lay out cats, fishes and scenery. They then stop
 * MiniGame1, restore Time.timeScale and reactivate the main menu before hiding the panel.
 * DeactivateBanner also continues the tutorial or shows the rate banner, depending on saved
 * counters.
 */
using System;
using UnityEngine;
using System.Collections;
using UnityEngine.Advertisements;

public class OkSellButton : MonoBehaviour
{
    Vector3 originalSize;
    public bool sell;
    public int difficulty, catSlot;
    public Camera backgroundCamera;
    public GameObject rateBanner, shareButton, mainMenu, miniGame1, astro, stars, clouds, mountains, sea, shinesWater, docks, waves, miniGameMountains;
    public SpriteRenderer plusStore;
    public LevelButton level;
    public GameObject[] cats, fishes;
    public Collider2D[] catsColliders;
    public Animator fadeBlack, storeCount, fadeRate;
    public TutorialButton tutorialButton;


    void OnEnable()
    {
        // Runs each time the panel is shown, so a language change applies on next display;
        // language values other than 0 and 1 leave the size as it was.
        if (PlayerPrefs.GetInt("language") == 0) //Spanish
        {
            transform.GetChild(0).GetComponent<EasyFontTextMesh>().Size = .63f;
        }
        else if (PlayerPrefs.GetInt("language") == 1) //English
        {
            transform.GetChild(0).GetComponent<EasyFontTextMesh>().Size = .55f;
        }
    }
	// Use this for initialization
	void Start ()
    {
        // Captured once so repeated presses never compound the 0.8 shrink.
        originalSize = transform.localScale;
    }
	
	/// <summary>
	/// Non-selling close path; any coin reward was already granted in OnMouseUp before this starts.
	/// All waits are realtime because Time.timeScale may still be 0 until it is reset near the end.
	/// </summary>
	IEnumerator DeactivateBanner()
    {
        shareButton.transform.parent.GetComponent<Animator>().SetBool("Grow", false);
        // The 0.1 second gap makes the share panel shrink before this panel does.
        yield return new WaitForSecondsRealtime(.1f);
        GetComponent<AudioFromAnim>().PlayAudioSFX(0, 1f);
        transform.parent.GetComponent<Animator>().SetBool("Grow", false);
        fadeBlack.SetBool("Fade", true);
        GetComponent<BoxCollider2D>().enabled = false;
        shareButton.GetComponent<BoxCollider2D>().enabled = false;
        // One second lets the black fade cover the screen before the scene is rearranged
        // underneath it.
        yield return new WaitForSecondsRealtime(1f);
        // A Tutorial value of 9 is treated as finished. Any other value advances the tutorial to
        // node 27 and reactivates entries 2, 3 and 11 of deactivateObjects, so that array needs at
        // least 12 entries; entry 2 stays untappable.
        if (EncryptedPlayerPrefs.GetInt("Tutorial") != 9)
        {
            GameLogic.Instance.tutorialTexts.SetNextNode(27);
            tutorialButton.GetComponent<TutorialButton>().deactivateObjects[2].gameObject.SetActive(true);
            tutorialButton.GetComponent<TutorialButton>().deactivateObjects[2].GetComponent<CircleCollider2D>().enabled = false;
            tutorialButton.GetComponent<TutorialButton>().deactivateObjects[3].gameObject.SetActive(true);
            tutorialButton.GetComponent<TutorialButton>().deactivateObjects[11].gameObject.SetActive(true);
            // CatSizeBalloon picks which balloon is used. CatColorBalloon 0 gives white balloon
            // sprites with a colored top text color, and any other value gives colored sprites
            // with white text.
            GameLogic.Instance.balloons[GameLogic.Instance.tutorialTexts.CatSizeBalloon()].GetComponent<Animator>().SetBool("Grow", true);
            GameLogic.Instance.balloons[GameLogic.Instance.tutorialTexts.CatSizeBalloon()].transform.GetChild(0).GetComponent<EasyFontTextMesh>().Text = GameLogic.Instance.tutorialTexts.CatNodeText();
            SpriteRenderer[] sprites = GameLogic.Instance.balloons[GameLogic.Instance.tutorialTexts.CatSizeBalloon()].GetComponentsInChildren<SpriteRenderer>();
            for (int i = 0; i < sprites.Length; i++)
            {
                if (GameLogic.Instance.tutorialTexts.CatColorBalloon() == 0)
                {
                    sprites[i].color = Color.white;
                }
                else
                {
                    // Channels are written as 0–255 values divided by 255, because Color takes
                    // components in the 0–1 range.
                    sprites[i].color = new Color(1f/255,172f/255,202f/255,1f);
                }
            }
            if (GameLogic.Instance.tutorialTexts.CatColorBalloon() == 0)
            {
                GameLogic.Instance.balloons[GameLogic.Instance.tutorialTexts.CatSizeBalloon()].transform.GetChild(0).GetComponent<EasyFontTextMesh>().FontColorTop = new Color(0, 172f/255, 202f/255, 1f);
            }
            else
            {
                GameLogic.Instance.balloons[GameLogic.Instance.tutorialTexts.CatSizeBalloon()].transform.GetChild(0).GetComponent<EasyFontTextMesh>().FontColorTop = Color.white;
            }
        }
        else
        {
            // Cat colliders are re-enabled here only once the tutorial is finished.
            for (int i = 0; i < catsColliders.Length; i++)
            {
                catsColliders[i].enabled = true;
            }
        }

        // The music coroutine is stopped through the stored enumerator, and a fresh one is stored.
        // This keeps the next StopCoroutine aimed at the loop that is actually running. The
        // camera's first child then plays clip 2 once, with looping turned off.
        if (PlayerPrefs.GetInt("music") == 1)
        {
            GameLogic.Instance.StopCoroutine(GameLogic.Instance.musicLoop);
            GameLogic.Instance.musicLoop = GameLogic.Instance.MusicLoop();
            GameLogic.Instance.StartCoroutine(GameLogic.Instance.musicLoop);
            Camera.main.transform.GetChild(0).GetComponent<AudioSource>().loop = false;
            Camera.main.transform.GetChild(0).GetComponent<AudioSource>().Stop();
            Camera.main.transform.GetChild(0).GetComponent<AudioSource>().clip = GetComponent<AudioFromAnim>().sound[2];
            Camera.main.transform.GetChild(0).GetComponent<AudioSource>().Play();
        }
        // Branches are tested in order and the first match wins, so a matching device-model string
        // in the first test beats any aspect band. For example, 1920x1080 gives aspect 1.777 and
        // size 5. Aspect 1.5 matches no band, so the size keeps its previous value.
        backgroundCamera.transform.localPosition = Vector3.zero;
        if ((SystemInfo.deviceModel.Contains("iPhone") && !SystemInfo.deviceModel.Contains("iPhone10")) || ((Camera.main.aspect <= 1.8f) && (Camera.main.aspect >= 1.7f))) //Device tipo5s
        {
            backgroundCamera.orthographicSize = 5;
            mountains.transform.localPosition = new Vector3(-6.87f, -.77f, 0);
        }
        else if ((Camera.main.aspect >= 1.6f) && (Camera.main.aspect <= 1.61f)) //Resolución del 8, 6 y 6s
        {
            backgroundCamera.orthographicSize = 5.5f;
            mountains.transform.localPosition = new Vector3(-6.87f, -.77f, 0);
        }
        else if ((Camera.main.aspect >= 1.62f) && (Camera.main.aspect <= 1.68f)) //Resolución del 8 plus
        {
            backgroundCamera.orthographicSize = 5.5f;
            mountains.transform.localPosition = new Vector3(-6.87f, -.77f, 0);
        }
        else if ((Camera.main.aspect >= 2.05f) && (Camera.main.aspect <= 2.06f)) //Resolución del x
        {
            backgroundCamera.orthographicSize = 4.5f;
            mountains.transform.localPosition = new Vector3(-6.87f, -.77f, 0);
        }
        else if (SystemInfo.deviceModel.Contains("iPhone10") || ((Camera.main.aspect >= 2.16f) && (Camera.main.aspect <= 2.17))) //Device Iphone X
        {
            backgroundCamera.orthographicSize = 4.35f;
            mountains.transform.localPosition = new Vector3(-7.1f, -.77f, 0);
        }
        else if (SystemInfo.deviceModel.Contains("iPad") || ((Camera.main.aspect >= 1.3f) && (Camera.main.aspect <= 1.4f))) //ipad
        {
            backgroundCamera.orthographicSize = 6;
            mountains.transform.localPosition = new Vector3(-6.87f, -.77f, 0);
        }
        else if ((Camera.main.aspect >= 1.401f) && (Camera.main.aspect <= 1.43f)) //Jersey nexus y android normal
        {
            backgroundCamera.orthographicSize = 5;
            mountains.transform.localPosition = new Vector3(-6.87f, -.77f, 0);
        }
        // Flag read by LevelButton; set before the scene reset.
        level.winMiniGame = true;
        // Cat slots sit 2.792 apart: -0.13, then -0.13 - 2.792 = -2.922, then -5.714. The fishes
        // below use the same step from 6.1.
        cats[0].transform.localPosition = new Vector3(-.13f, -2.19f, 0);
        cats[0].transform.GetChild(0).localPosition = new Vector3(.138f, -.288f, 0);
        cats[1].transform.localPosition = new Vector3(-2.922f, -2.19f, 0);
        cats[1].transform.GetChild(0).localPosition = new Vector3(.138f, -.288f, 0);
        cats[2].transform.localPosition = new Vector3(-5.714f, -2.19f, 0);
        cats[2].transform.GetChild(0).localPosition = new Vector3(.138f, -.288f, 0);
        // catSlot is 1-based, so with three laid-out slots it must be 1 to 3; 0 or 4 would throw
        // IndexOutOfRangeException.
        cats[catSlot - 1].transform.GetChild(2).GetChild(0).GetComponent<Animator>().SetInteger("RandomIdle", 0);
        cats[catSlot - 1].transform.GetChild(2).GetChild(0).GetComponent<Animator>().SetInteger("miniGame", 0);
        cats[catSlot - 1].transform.GetChild(2).GetChild(0).GetComponent<Animator>().SetInteger("Level", 0);
        // The parameters are reset first, then Play jumps layer 0 straight to the idle state at
        // time 0 instead of waiting for a transition.
        cats[catSlot - 1].transform.GetChild(2).GetChild(0).GetComponent<Animator>().SetTrigger("Win");
        cats[catSlot - 1].transform.GetChild(2).GetChild(0).GetComponent<Animator>().SetBool("EndMinigame",true);
        cats[catSlot-1].transform.GetChild(2).GetChild(0).GetComponent<Animator>().Play("CatIdleSinEquipo", 0, 0);
        cats[catSlot - 1].transform.GetChild(2).GetChild(0).GetChild(0).GetChild(0).GetChild(1).gameObject.SetActive(false);
        cats[catSlot - 1].transform.GetChild(2).GetChild(0).GetChild(0).GetChild(0).GetChild(1).gameObject.SetActive(false);
        // Only children from index 6 onward under child 9 are hidden; the first six are left as
        // they are. If child 9 has six or fewer children, the loop does nothing.
        for (int i = 6; i < cats[catSlot-1].transform.GetChild(2).GetChild(0).GetChild(9).childCount; i++)
        {
            cats[catSlot-1].transform.GetChild(2).GetChild(0).GetChild(9).GetChild(i).gameObject.SetActive(false);
        }
        cats[catSlot - 1].transform.GetChild(2).GetChild(0).GetComponent<MissedTapCat>().BuildCatFace("o,D");
        fishes[0].transform.localPosition = new Vector3(6.1f, -3.9f, 0);
        fishes[1].transform.localPosition = new Vector3(3.308f, -3.9f, 0);
        fishes[2].transform.localPosition = new Vector3(.516f, -3.9f, 0);
        // The played slot's fish has its third child hidden here, and the whole fish is hidden
        // later once the menu is back.
        fishes[catSlot - 1].transform.GetChild(2).gameObject.SetActive(false);
        // Disabling a MonoBehaviour does not cancel its Invoke calls or running coroutines, so
        // both are stopped explicitly first.
        miniGame1.GetComponent<MiniGame1>().CancelInvoke();
        miniGame1.GetComponent<MiniGame1>().StopAllCoroutines();
        miniGame1.GetComponent<MiniGame1>().enabled = false;
        astro.transform.localPosition = new Vector3(6.197f, 1, 0);
        astro.transform.localScale = new Vector3(1, 1, 1);
        stars.transform.localPosition = new Vector3(0, 0, 0);
        clouds.transform.localPosition = new Vector3(0, 0, 0);
        sea.transform.localPosition = new Vector3(0, -4.772f, 0);
        docks.transform.localPosition = new Vector3(-.44f, -3.2f, 0);
        // Uses the same model-or-aspect test as the size-6 camera branch, so the water shine and
        // waves drop lower exactly where the camera shows more height.
        if ((SystemInfo.deviceModel.Contains("iPad")) || ((Camera.main.aspect >= 1.3f) && (Camera.main.aspect <= 1.4f))) //ipad
        {
            shinesWater.transform.localPosition = new Vector3(0, -4.97f, 0);
            waves.transform.localPosition = new Vector3(-1.34f, -6, 0);
        }
        else
        {
            shinesWater.transform.localPosition = new Vector3(0, -4.33f, 0);
            waves.transform.localPosition = new Vector3(-1.34f, -5, 0);
        }
        miniGameMountains.gameObject.SetActive(false);
        // Time runs normally again only after all realtime waits are done; the fade then reverses
        // over the reactivated menu.
        Time.timeScale = 1;
        fadeBlack.SetBool("Fade", false);
        mainMenu.gameObject.SetActive(true);
        fishes[catSlot - 1].gameObject.SetActive(false);
        // Later 0 shows the rate banner once ShareApp reaches 10, otherwise it unlocks the menu
        // only if the tutorial is finished. Later 1 needs 15 and otherwise always unlocks. Later 2
        // always unlocks, and other values do neither. For example, ShareApp 12 shows the banner
        // under Later 0 but not under Later 1.
        if (EncryptedPlayerPrefs.GetInt("Later") == 0)
        {
            if (EncryptedPlayerPrefs.GetInt("ShareApp") >= 10)
            {
                // While the banner shows, the menu colliders stay disabled; only banner children
                // 0–2 become tappable, and children 3–7 resume animating.
                rateBanner.transform.parent.gameObject.SetActive(true);
                fadeRate.SetBool("Fade", true);
                // plusStore is hidden only on this Later 0 path.
                plusStore.enabled = false;
                rateBanner.GetComponent<Animator>().SetBool("Grow", true);
                rateBanner.transform.GetChild(3).GetComponent<Animator>().enabled = true;
                rateBanner.transform.GetChild(4).GetComponent<Animator>().enabled = true;
                rateBanner.transform.GetChild(5).GetComponent<Animator>().enabled = true;
                rateBanner.transform.GetChild(6).GetComponent<Animator>().enabled = true;
                rateBanner.transform.GetChild(7).GetComponent<Animator>().enabled = true;
                rateBanner.transform.GetChild(0).GetComponent<BoxCollider2D>().enabled = true;
                rateBanner.transform.GetChild(1).GetComponent<BoxCollider2D>().enabled = true;
                rateBanner.transform.GetChild(2).GetComponent<BoxCollider2D>().enabled = true;
            }
            else if(EncryptedPlayerPrefs.GetInt("Tutorial")==9)
            {
                // Collects colliders on the menu's active objects, including disabled ones, and
                // enables them all.
                Collider2D[] colliders = mainMenu.transform.GetComponentsInChildren<Collider2D>();
                foreach (Collider2D collider in colliders)
                {
                    collider.enabled = true;
                }
            }
        }
        else if (EncryptedPlayerPrefs.GetInt("Later") == 1)
        {
            if (EncryptedPlayerPrefs.GetInt("ShareApp") >= 15)
            {
                rateBanner.transform.parent.gameObject.SetActive(true);
                fadeRate.SetBool("Fade", true);
                rateBanner.GetComponent<Animator>().SetBool("Grow", true);
                rateBanner.transform.GetChild(3).GetComponent<Animator>().enabled = true;
                rateBanner.transform.GetChild(4).GetComponent<Animator>().enabled = true;
                rateBanner.transform.GetChild(5).GetComponent<Animator>().enabled = true;
                rateBanner.transform.GetChild(6).GetComponent<Animator>().enabled = true;
                rateBanner.transform.GetChild(7).GetComponent<Animator>().enabled = true;
                rateBanner.transform.GetChild(0).GetComponent<BoxCollider2D>().enabled = true;
                rateBanner.transform.GetChild(1).GetComponent<BoxCollider2D>().enabled = true;
                rateBanner.transform.GetChild(2).GetComponent<BoxCollider2D>().enabled = true;
            }
            else
            {

                Collider2D[] colliders = mainMenu.transform.GetComponentsInChildren<Collider2D>();
                foreach (Collider2D collider in colliders)
                {
                    collider.enabled = true;
                }
            }
        }
        else if (EncryptedPlayerPrefs.GetInt("Later") == 2)
        {
            Collider2D[] colliders = mainMenu.transform.GetComponentsInChildren<Collider2D>();
            foreach (Collider2D collider in colliders)
            {
                collider.enabled = true;
            }
        }
        // Deactivating the hierarchy that runs this coroutine stops it, so this must stay the last
        // step.
        transform.parent.parent.gameObject.SetActive(false);
    }
    /// <summary>
    /// Sell path. `sell` is cleared first so the next release takes the DeactivateBanner path. Both
    /// colliders are disabled to block repeat taps.
    /// </summary>
    IEnumerator SellFish()
    {
        sell = false;
        GetComponent<BoxCollider2D>().enabled = false;
        shareButton.GetComponent<BoxCollider2D>().enabled = false;
        int random = 0;
        // Random.Range with ints excludes its upper bound: difficulty 1 pays 35–50, 2 pays 50–75
        // and 3 pays 75–124. For example, a balance of 100 plus a roll of 60 saves 160. Any other
        // difficulty adds nothing, but the particles and sound still play.
        switch (difficulty)
        {
            case 1:
                random = UnityEngine.Random.Range(35,51);
                EncryptedPlayerPrefs.SetInt("coin_currency_ID", EncryptedPlayerPrefs.GetInt("coin_currency_ID") + random);
                break;
            case 2:
                random = UnityEngine.Random.Range(50, 76);
                EncryptedPlayerPrefs.SetInt("coin_currency_ID", EncryptedPlayerPrefs.GetInt("coin_currency_ID")+random);
                break;
            case 3:
                random = UnityEngine.Random.Range(75, 125);
                EncryptedPlayerPrefs.SetInt("coin_currency_ID", EncryptedPlayerPrefs.GetInt("coin_currency_ID") + random);
                break;
        }
        // The static particle position must be set before emission, since CallNonStaticEmission
        // takes no position.
        CoinParticle.particlePosition = transform.position;
        CoinParticle.CallNonStaticEmission(10, 1);
        GetComponent<AudioFromAnim>().PlayAudioSFX2(1, 1f);
        storeCount.SetBool("Enter", true);
        // One second lets the coin burst and store counter play before the panels start closing.
        yield return new WaitForSecondsRealtime(1f);
        shareButton.transform.parent.GetComponent<Animator>().SetBool("Grow", false);
        GetComponent<AudioFromAnim>().PlayAudioSFX(0, 1f);
        yield return new WaitForSecondsRealtime(.1f);
        transform.parent.GetComponent<Animator>().SetBool("Grow", false);
        fadeBlack.SetBool("Fade", true);
        GetComponent<BoxCollider2D>().enabled = false;
        shareButton.GetComponent<BoxCollider2D>().enabled = false;
        yield return new WaitForSecondsRealtime(1f);
        // Same music restart as in DeactivateBanner, but the source's loop setting is left
        // unchanged.
        if (PlayerPrefs.GetInt("music") == 1)
        {
            GameLogic.Instance.StopCoroutine(GameLogic.Instance.musicLoop);
            GameLogic.Instance.musicLoop = GameLogic.Instance.MusicLoop();
            GameLogic.Instance.StartCoroutine(GameLogic.Instance.musicLoop);
            Camera.main.transform.GetChild(0).GetComponent<AudioSource>().Stop();
            Camera.main.transform.GetChild(0).GetComponent<AudioSource>().clip = GetComponent<AudioFromAnim>().sound[2];
            Camera.main.transform.GetChild(0).GetComponent<AudioSource>().Play();
        }
        backgroundCamera.transform.localPosition = Vector3.zero;
        if ((SystemInfo.deviceModel.Contains("iPhone") && !SystemInfo.deviceModel.Contains("iPhone10")) || ((Camera.main.aspect <= 1.8f) && (Camera.main.aspect >= 1.7f))) //Device tipo5s
        {
            backgroundCamera.orthographicSize = 5;
            mountains.transform.localPosition = new Vector3(-6.87f, -.77f, 0);
        }
        else if ((Camera.main.aspect >= 1.6f) && (Camera.main.aspect <= 1.61f)) //Resolución del 8, 6 y 6s
        {
            backgroundCamera.orthographicSize = 5.5f;
            mountains.transform.localPosition = new Vector3(-6.87f, -.77f, 0);
        }
        else if ((Camera.main.aspect >= 1.62f) && (Camera.main.aspect <= 1.68f)) //Resolución del 8 plus
        {
            backgroundCamera.orthographicSize = 5.5f;
            mountains.transform.localPosition = new Vector3(-6.87f, -.77f, 0);
        }
        else if ((Camera.main.aspect >= 2.05f) && (Camera.main.aspect <= 2.06f)) //Resolución del x
        {
            backgroundCamera.orthographicSize = 4.5f;
            mountains.transform.localPosition = new Vector3(-6.87f, -.77f, 0);
        }
        else if (SystemInfo.deviceModel.Contains("iPhone10") || ((Camera.main.aspect >= 2.16f) && (Camera.main.aspect <= 2.17))) //Device Iphone X
        {
            backgroundCamera.orthographicSize = 4.35f;
            mountains.transform.localPosition = new Vector3(-7.1f, -.77f, 0);
        }
        else if (SystemInfo.deviceModel.Contains("iPad") || ((Camera.main.aspect >= 1.3f) && (Camera.main.aspect <= 1.4f))) //ipad
        {
            backgroundCamera.orthographicSize = 6;
            mountains.transform.localPosition = new Vector3(-6.87f, -.77f, 0);
        }
        else if ((Camera.main.aspect >= 1.401f) && (Camera.main.aspect <= 1.43f)) //Jersey nexus y android normal
        {
            backgroundCamera.orthographicSize = 5;
            mountains.transform.localPosition = new Vector3(-6.87f, -.77f, 0);
        }
        // Same scene reset as in DeactivateBanner. Here cat colliders and all menu colliders are
        // always re-enabled, with no tutorial or rate-banner branching.
        level.winMiniGame = true;
        
        cats[0].transform.localPosition = new Vector3(-.13f, -2.19f, 0);
        cats[0].transform.GetChild(0).localPosition = new Vector3(.138f, -.288f, 0);
        cats[catSlot - 1].transform.GetChild(2).GetChild(0).GetComponent<Animator>().SetInteger("RandomIdle", 0);
        cats[catSlot - 1].transform.GetChild(2).GetChild(0).GetComponent<Animator>().SetInteger("miniGame", 0);
        cats[catSlot - 1].transform.GetChild(2).GetChild(0).GetComponent<Animator>().SetInteger("Level", 0);
        cats[catSlot - 1].transform.GetChild(2).GetChild(0).GetComponent<Animator>().SetTrigger("Win");
        cats[catSlot - 1].transform.GetChild(2).GetChild(0).GetComponent<Animator>().SetBool("EndMinigame", true);
        cats[catSlot - 1].transform.GetChild(2).GetChild(0).GetComponent<Animator>().Play("CatIdleSinEquipo", 0, 0);
        cats[catSlot - 1].transform.GetChild(2).GetChild(0).GetChild(0).GetChild(0).GetChild(1).gameObject.SetActive(false);
        for (int i = 6; i < cats[catSlot - 1].transform.GetChild(2).GetChild(0).GetChild(9).childCount; i++)
        {
            cats[catSlot - 1].transform.GetChild(2).GetChild(0).GetChild(9).GetChild(i).gameObject.SetActive(false);
        }
        cats[catSlot - 1].transform.GetChild(2).GetChild(0).GetComponent<MissedTapCat>().BuildCatFace("o,D");
        
        
        cats[1].transform.localPosition = new Vector3(-2.922f, -2.19f, 0);
        cats[1].transform.GetChild(0).localPosition = new Vector3(.138f, -.288f, 0);
        cats[2].transform.localPosition = new Vector3(-5.714f, -2.19f, 0);
        cats[2].transform.GetChild(0).localPosition = new Vector3(.138f, -.288f, 0);
        fishes[catSlot - 1].transform.GetChild(2).gameObject.SetActive(false);
        fishes[0].transform.localPosition = new Vector3(6.1f, -3.9f, 0);
        fishes[1].transform.localPosition = new Vector3(3.308f, -3.9f, 0);
        fishes[2].transform.localPosition = new Vector3(.516f, -3.9f, 0);
        for (int i = 0; i < catsColliders.Length; i++)
        {
            catsColliders[i].enabled = true;
        }
        miniGame1.GetComponent<MiniGame1>().CancelInvoke();
        miniGame1.GetComponent<MiniGame1>().StopAllCoroutines();
        miniGame1.GetComponent<MiniGame1>().enabled = false;
        astro.transform.localPosition = new Vector3(6.197f, 1, 0);
        astro.transform.localScale = new Vector3(1,1,1);
        stars.transform.localPosition = new Vector3(0, 0, 0);
        clouds.transform.localPosition = new Vector3(0, 0, 0);
        // Set after the aspect branches, so every device ends with mountains at x -6.87 on this
        // path.
        mountains.transform.localPosition = new Vector3(-6.87f, -.77f, 0);
        sea.transform.localPosition = new Vector3(0, -4.772f, 0);
        docks.transform.localPosition = new Vector3(-.44f, -3.2f, 0);
        if (SystemInfo.deviceModel.Contains("iPad") || ((Camera.main.aspect >= 1.3f) && (Camera.main.aspect <= 1.4f))) //ipad
        {
            shinesWater.transform.localPosition = new Vector3(0, -4.97f, 0);
            waves.transform.localPosition = new Vector3(-1.34f, -6, 0);
        }
        else
        {
            shinesWater.transform.localPosition = new Vector3(0, -4.33f, 0);
            waves.transform.localPosition = new Vector3(-1.34f, -5, 0);
        }
        miniGameMountains.gameObject.SetActive(false);
        Time.timeScale = 1;
        fadeBlack.SetBool("Fade", false);
        mainMenu.gameObject.SetActive(true);
        fishes[catSlot - 1].gameObject.SetActive(false);
        Collider2D[] colliders = mainMenu.transform.GetComponentsInChildren<Collider2D>();
        foreach (Collider2D collider in colliders)
        {
            collider.enabled = true;
        }
        // Parent and then grandparent are hidden; this coroutine stops at this point.
        transform.parent.gameObject.SetActive(false);
        transform.parent.parent.gameObject.SetActive(false);
    }

    void OnMouseDown()
    {
        // Shrinks to 80% while held; OnMouseUp restores from originalSize, so the scale cannot
        // drift.
        transform.localScale = transform.localScale * .8f;
    }

    void OnMouseUp()
    {
        transform.localScale = originalSize;
        // The collider is disabled at once so a second release cannot start another coroutine. The
        // achievement window update runs on every release, whichever path follows.
        GetComponent<BoxCollider2D>().enabled = false;
        GameLogic.Instance.AchievementWindowUpdate();
        // On this path the coin reward is paid only when the tutorial is finished (Tutorial 9),
        // using the same ranges as SellFish; SellFish pays its own reward.
        if (!sell)
        {
            if (EncryptedPlayerPrefs.GetInt("Tutorial") == 9)
            {
                int random = 0;
                switch (difficulty)
                {
                    case 1:
                        random = UnityEngine.Random.Range(35, 51);
                        EncryptedPlayerPrefs.SetInt("coin_currency_ID", EncryptedPlayerPrefs.GetInt("coin_currency_ID") + random);
                        break;
                    case 2:
                        random = UnityEngine.Random.Range(50, 76);
                        EncryptedPlayerPrefs.SetInt("coin_currency_ID", EncryptedPlayerPrefs.GetInt("coin_currency_ID") + random);
                        break;
                    case 3:
                        random = UnityEngine.Random.Range(75, 125);
                        EncryptedPlayerPrefs.SetInt("coin_currency_ID", EncryptedPlayerPrefs.GetInt("coin_currency_ID") + random);
                        break;
                }
                CoinParticle.particlePosition = transform.position;
                CoinParticle.CallNonStaticEmission(10, 1);
                GetComponent<AudioFromAnim>().PlayAudioSFX2(1, 1f);
            }
            StartCoroutine(DeactivateBanner());
        }
        else
        {
            StartCoroutine(SellFish());
        }

    }
}
