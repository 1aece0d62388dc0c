/*
 * Drives a cat character's face and its end-of-minigame sequence. BuildCatFace turns a two-token
 * "eyes,mouth" code and the stored cat id into sprite, visibility and rotation settings on the
 * eye, lid and mouth renderers. OnEnable starts Blink, which fires random blinks and occasional
 * idle animations while the component runs. Several small methods reset animator parameters or
 * move the LineBehaviour bait on the fishing line to other transforms. FadeToBlack halts
 * MiniGame1, resets the face, re-lays out and slows the menu background for the screen's aspect
 * ratio, then calls Snapshot, which may chain TakePhoto and ActivateBanner. Most objects are
 * reached by fixed child indices, so hierarchy order is part of the contract.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MissedTapCat : MonoBehaviour
{
    /// <summary>
    /// Loop condition for Blink; Blink sets it true on entry.
    /// </summary>
    private bool blinking;
    /// <summary>
    /// Used 1-based: lookups subtract one, so slot 1 maps to menu child index 0 and to minigame
    /// child 3 (3 + 1 - 1). It also suffixes the CatSelected and PossibleCaptureFish keys.
    /// </summary>
    public int catSlot;
    /// <summary>
    /// Counts Blink passes toward a random idle animation; OnEnable seeds it with 0 to 4, and it
    /// returns to 0 whenever RandomIdle is set.
    /// </summary>
    private int idleCounter = 0;
    public GameObject whiteFade;
    public GameObject fishCaptureBanner;
    public GameObject screenShotBanner;
    public GameObject shareButton;
    public GameObject okSellButton;
    public Animator fadeScreenshot;
    public Animator blackFade;
    public SpriteRenderer sprite;
    /// <summary>
    /// Last captured image. TakePhoto destroys it, together with the sprite built from it, before
    /// making a new one, and ActivateBanner grows the screenshot banner only when it exists.
    /// </summary>
    private Texture2D screenShot;
    /// <summary>
    /// Screen region read by TakePhoto, then reused as the full texture rectangle for
    /// Sprite.Create.
    /// </summary>
    private Rect rect;
    /// <summary>
    /// Mouth sprites, indexed 0 to 9 by the mouth token in BuildCatFace.
    /// </summary>
    public Sprite[] spritesMouth;
    /// <summary>
    /// Eyelid sprites in rows of four per cat: cat id c and variant v read index (c - 1) * 4 + v,
    /// except cat 8, which reads row c - 2. Cat 3, variant 1 gives 9; cat 8, variant 1 gives 25,
    /// the same slot as cat 7.
    /// </summary>
    public Sprite[] eyeLids;
    public GameObject eyeLeft;
    public GameObject eyeRight;
    public GameObject blinkLeft;
    public GameObject blinkRight;
    public GameObject luckyEyes;
    public GameObject mouthCat;
    public GameObject gearBanner;
    /// <summary>
    /// OnEnable reassigns this from eyeRight's ParticleSystem, replacing any inspector value.
    /// </summary>
    public ParticleSystem tears;
    /// <summary>
    /// Shape module handle of tears; writing its position in RandomFaceCat moves where tears are
    /// emitted. It is valid only after OnEnable has filled it.
    /// </summary>
    public ParticleSystem.ShapeModule tearsShape;
    /// <summary>
    /// Root of the main menu background; FadeToBlack addresses its children by fixed index (1 to 8,
    /// 10, 14 to 16 and 18).
    /// </summary>
    public Transform bgMainMenu;
    /// <summary>
    /// FadeToBlack recentres this camera and sets its orthographic size by aspect ratio.
    /// </summary>
    public Camera backgroundCamera;

    /// <summary>
    /// Splits faceEyes on commas: token 0 picks the eye set, token 1 the mouth. Each eye token
    /// handles ordinary cats first, then cats 4, 5, 7 and 9 with their own layouts; cat 9 hides all
    /// four eye renderers and shows luckyEyes instead. Unknown tokens leave that part of the face
    /// unchanged, and a string with no comma throws IndexOutOfRangeException on the mouth lookup.
    /// For example, "=,O" on cat 3 shows the eyes plus lid sprite (3 - 1) * 4 + 2 = 10, tilts the
    /// left lid 10 degrees and sets mouth sprite 6.
    /// </summary>
    public void BuildCatFace(string faceEyes)
    {
        // The cat id is read from storage on every call rather than cached, so a change of
        // selected cat applies on the next face build.
        int catId = EncryptedPlayerPrefs.GetInt("CatSelected" + catSlot);
        string whoEyes = faceEyes.Split(',')[0];
        string whoMouth = faceEyes.Split(',')[1];

        //Eyes
        if (whoEyes == "o")
        {
            // Open eyes for ordinary cats: the eye sprites show and the lids are hidden, with the
            // left lid reset to its usual -8 degree tilt and the right lid straight.
            if (catId != 4 && catId != 5 && catId != 7 && catId != 9)
            {
                eyeLeft.GetComponent<SpriteRenderer>().enabled = true;
                blinkLeft.GetComponent<SpriteRenderer>().enabled = false;

                eyeRight.GetComponent<SpriteRenderer>().enabled = true;
                blinkRight.GetComponent<SpriteRenderer>().enabled = false;

                blinkLeft.transform.localEulerAngles = new Vector3(0f, 0f, -8f);
                blinkRight.transform.localEulerAngles = Vector3.zero;
            }
            else
            {
                // Cat 4 keeps both lids drawn over open eyes, using variant 2 at index (4 - 1) * 4
                // + 2 = 14, with the right lid tilted 16 degrees.
                if (catId == 4)
                {
                    eyeLeft.GetComponent<SpriteRenderer>().enabled = true;
                    blinkLeft.GetComponent<SpriteRenderer>().sprite = eyeLids[((catId - 1) * 4) + 2];
                    blinkLeft.GetComponent<SpriteRenderer>().enabled = true;

                    eyeRight.GetComponent<SpriteRenderer>().enabled = true;
                    blinkRight.GetComponent<SpriteRenderer>().enabled = true;

                    blinkLeft.transform.localEulerAngles = new Vector3(0f, 0f, -8f);
        			blinkRight.transform.localEulerAngles = new Vector3(0f, 0f, 16f);

                    blinkRight.GetComponent<SpriteRenderer>().sprite = eyeLids[((catId - 1) * 4) + 2];
                }
                else if (catId == 5)
                {
                    // Cat 5 shows only its right eye. Its left eye and lid are hidden under every
                    // eye token, and its right lid uses variant 3, index (5 - 1) * 4 + 3 = 19, at
                    // 30 degrees.
                    eyeLeft.GetComponent<SpriteRenderer>().enabled = false;
                    blinkLeft.GetComponent<SpriteRenderer>().enabled = false;

                    eyeRight.GetComponent<SpriteRenderer>().enabled = true;
                    blinkRight.GetComponent<SpriteRenderer>().enabled = true;

                    blinkLeft.transform.localEulerAngles = new Vector3(0f, 0f, -8f);
        			blinkRight.transform.localEulerAngles = new Vector3(0f, 0f, 30f);

                    blinkRight.GetComponent<SpriteRenderer>().sprite = eyeLids[((catId - 1) * 4) + 3];
                }
                else if (catId == 7)
                {
                    // Open eyes for cat 7 match the ordinary case: eyes on, lids off.
                    eyeLeft.GetComponent<SpriteRenderer>().enabled = true;
                    blinkLeft.GetComponent<SpriteRenderer>().enabled = false;

                    eyeRight.GetComponent<SpriteRenderer>().enabled = true;
                    blinkRight.GetComponent<SpriteRenderer>().enabled = false;

                    blinkLeft.transform.localEulerAngles = new Vector3(0f, 0f, -8f);
        			blinkRight.transform.localEulerAngles = Vector3.zero;
                }
                else if (catId == 9)
                {
                    eyeLeft.GetComponent<SpriteRenderer>().enabled = false;
                    blinkLeft.GetComponent<SpriteRenderer>().enabled = false;

                    eyeRight.GetComponent<SpriteRenderer>().enabled = false;
                    blinkRight.GetComponent<SpriteRenderer>().enabled = false;

                    blinkLeft.transform.localEulerAngles = new Vector3(0f, 0f, -8f);
        			blinkRight.transform.localEulerAngles = Vector3.zero;

                    // Cat 9 replaces both eyes with the luckyEyes object; the same branch repeats
                    // under each eye token.
                    luckyEyes.SetActive(true);
                }
            }
        }
        else if (whoEyes == "-")
        {
            // For "-", the switch sets up only ordinary cats. Cats 4, 5, 7 and 9 skip it and are
            // handled by the if chain after it.
            switch (catId)
            {
                case 4:
                    break;
                case 5:
                    break;
                case 7:
                    break;
                case 9:
                    break;
                default:
                    {
                        if (catId != 4)
                        {
                            eyeLeft.GetComponent<SpriteRenderer>().enabled = false;
                            blinkLeft.GetComponent<SpriteRenderer>().enabled = true;

                            eyeRight.GetComponent<SpriteRenderer>().enabled = false;
                            blinkRight.GetComponent<SpriteRenderer>().enabled = true;

                            // Cat 8 reads lid row 6 instead of 7, so it shares cat 7's sprites:
                            // variant 0 gives (8 - 2) * 4 = 24, where cat 2 would read (2 - 1) * 4
                            // = 4.
                            if (catId == 8)
                            {
                                blinkLeft.GetComponent<SpriteRenderer>().sprite = eyeLids[((catId - 2) * 4) + 0];
                                blinkRight.GetComponent<SpriteRenderer>().sprite = eyeLids[((catId - 2) * 4) + 0];
                            }
                            else
                            {
                                blinkLeft.GetComponent<SpriteRenderer>().sprite = eyeLids[((catId - 1) * 4) + 0];
                                blinkRight.GetComponent<SpriteRenderer>().sprite = eyeLids[((catId - 1) * 4) + 0];
                            }

                            blinkRight.transform.localEulerAngles = Vector3.zero;
        					blinkLeft.transform.localEulerAngles = new Vector3(0f, 0f, -8f);
                        }
                    }
                    break;
            }

            // Closed eyes for cat 4 keep the eye sprites visible under lid variant 0, index 12,
            // with the right lid tilted 18 degrees.
            if (catId == 4)
            {
                eyeLeft.GetComponent<SpriteRenderer>().enabled = true;
                blinkLeft.GetComponent<SpriteRenderer>().sprite = eyeLids[((catId - 1) * 4) + 0];
                blinkLeft.GetComponent<SpriteRenderer>().enabled = true;

                eyeRight.GetComponent<SpriteRenderer>().enabled = true;
                blinkRight.GetComponent<SpriteRenderer>().enabled = true;
                blinkRight.GetComponent<SpriteRenderer>().sprite = eyeLids[((catId - 1) * 4) + 0];

                blinkRight.transform.localEulerAngles = new Vector3(0f, 0f, 18f);
        		blinkLeft.transform.localEulerAngles = new Vector3(0f, 0f, -8f);
            }
            else if (catId == 5)
            {
                eyeLeft.GetComponent<SpriteRenderer>().enabled = false;
                blinkLeft.GetComponent<SpriteRenderer>().enabled = false;

                eyeRight.GetComponent<SpriteRenderer>().enabled = true;
                blinkRight.GetComponent<SpriteRenderer>().enabled = true;
                blinkRight.GetComponent<SpriteRenderer>().sprite = eyeLids[((catId - 1) * 4) + 0];

                blinkRight.transform.localEulerAngles = Vector3.zero;
        		blinkLeft.transform.localEulerAngles = new Vector3(0f, 0f, -8f);
            }
            else if (catId == 7)
            {
                // With closed eyes, cat 7 hides both eyes and both lids, so no eye sprite is
                // drawn; lid rotations are left as they were.
                eyeLeft.GetComponent<SpriteRenderer>().enabled = false;
                blinkLeft.GetComponent<SpriteRenderer>().enabled = false;

                eyeRight.GetComponent<SpriteRenderer>().enabled = false;
                blinkRight.GetComponent<SpriteRenderer>().enabled = false;
            }
            else if (catId == 9)
            {
                eyeLeft.GetComponent<SpriteRenderer>().enabled = false;
                blinkLeft.GetComponent<SpriteRenderer>().enabled = false;

                eyeRight.GetComponent<SpriteRenderer>().enabled = false;
                blinkRight.GetComponent<SpriteRenderer>().enabled = false;

                luckyEyes.SetActive(true);
            }
        }
        else if (whoEyes == "n")
        {
            // The "n" token shows eyes and lids together with lid variant 1; ordinary cats get the
            // -8 and 0 degree tilts.
            if (catId != 5 && catId != 4 && catId != 7 && catId != 9)
            {
                eyeLeft.GetComponent<SpriteRenderer>().enabled = true;
                blinkLeft.GetComponent<SpriteRenderer>().enabled = true;

                eyeRight.GetComponent<SpriteRenderer>().enabled = true;
                blinkRight.GetComponent<SpriteRenderer>().enabled = true;

                if (catId == 8)
                {
                    blinkLeft.GetComponent<SpriteRenderer>().sprite = eyeLids[((catId - 2) * 4) + 1];
                    blinkRight.GetComponent<SpriteRenderer>().sprite = eyeLids[((catId - 2) * 4) + 1];
                }
                else
                {
                    blinkLeft.GetComponent<SpriteRenderer>().sprite = eyeLids[((catId - 1) * 4) + 1];
                    blinkRight.GetComponent<SpriteRenderer>().sprite = eyeLids[((catId - 1) * 4) + 1];
                }

                blinkLeft.transform.localEulerAngles = new Vector3(0f, 0f, -8f);
        		blinkRight.transform.localEulerAngles = Vector3.zero;
            }
            else
            {
                // Cats 4 and 5 are set identically under "n", "=" and "ò": cat 4 uses variant 2
                // with the right lid at 16 degrees, and cat 5 uses variant 3 at 30 degrees.
                if (catId == 4)
                {
                    eyeLeft.GetComponent<SpriteRenderer>().enabled = true;
                    blinkLeft.GetComponent<SpriteRenderer>().sprite = eyeLids[((catId - 1) * 4) + 2];
                    blinkLeft.GetComponent<SpriteRenderer>().enabled = true;

                    eyeRight.GetComponent<SpriteRenderer>().enabled = true;
                    blinkRight.GetComponent<SpriteRenderer>().enabled = true;

                    // Only the right lid is rotated for cat 4 here, so the left lid keeps whatever
                    // tilt an earlier call gave it.
                    blinkRight.transform.localEulerAngles = new Vector3(0f, 0f, 16f);
                    blinkRight.GetComponent<SpriteRenderer>().sprite = eyeLids[((catId - 1) * 4) + 2];
                }
                else if (catId == 5)
                {
                    eyeLeft.GetComponent<SpriteRenderer>().enabled = false;
                    blinkLeft.GetComponent<SpriteRenderer>().enabled = false;

                    eyeRight.GetComponent<SpriteRenderer>().enabled = true;
                    blinkRight.GetComponent<SpriteRenderer>().enabled = true;

                    blinkRight.transform.localEulerAngles = new Vector3(0f, 0f, 30f);
                    blinkRight.GetComponent<SpriteRenderer>().sprite = eyeLids[((catId - 1) * 4) + 3];
                }
                else if (catId == 7)
                {
                    // Cat 7 turns every eye renderer on but sets no lid sprite or tilt, so the
                    // lids show the sprite and rotation they last had.
                    eyeLeft.GetComponent<SpriteRenderer>().enabled = true;
                    blinkLeft.GetComponent<SpriteRenderer>().enabled = true;

                    eyeRight.GetComponent<SpriteRenderer>().enabled = true;
                    blinkRight.GetComponent<SpriteRenderer>().enabled = true;
                }
                else if (catId == 9)
                {
                    eyeLeft.GetComponent<SpriteRenderer>().enabled = false;
                    blinkLeft.GetComponent<SpriteRenderer>().enabled = false;

                    eyeRight.GetComponent<SpriteRenderer>().enabled = false;
                    blinkRight.GetComponent<SpriteRenderer>().enabled = false;

                    luckyEyes.SetActive(true);
                }
            }
        }
        else if (whoEyes == "=")
        {
            if (catId != 5 && catId != 4 && catId != 7 && catId != 9)
            {
                eyeLeft.GetComponent<SpriteRenderer>().enabled = true;
                blinkLeft.GetComponent<SpriteRenderer>().enabled = true;

                eyeRight.GetComponent<SpriteRenderer>().enabled = true;
                blinkRight.GetComponent<SpriteRenderer>().enabled = true;

                if (catId == 8)
                {
                    blinkLeft.GetComponent<SpriteRenderer>().sprite = eyeLids[((catId - 2) * 4) + 2];
                    blinkRight.GetComponent<SpriteRenderer>().sprite = eyeLids[((catId - 2) * 4) + 2];
                }
                else
                {
                    blinkLeft.GetComponent<SpriteRenderer>().sprite = eyeLids[((catId - 1) * 4) + 2];
                    blinkRight.GetComponent<SpriteRenderer>().sprite = eyeLids[((catId - 1) * 4) + 2];
                }

                // The "=" token uses lid variant 2 and tilts the left lid +10 degrees instead of
                // -8.
                blinkLeft.transform.localEulerAngles = new Vector3(0f, 0f, 10f);
                blinkRight.transform.localEulerAngles = Vector3.zero;
            }
            else
            {
                if (catId == 4)
                {
                    eyeLeft.GetComponent<SpriteRenderer>().enabled = true;
                    blinkLeft.GetComponent<SpriteRenderer>().sprite = eyeLids[((catId - 1) * 4) + 2];
                    blinkLeft.GetComponent<SpriteRenderer>().enabled = true;

                    eyeRight.GetComponent<SpriteRenderer>().enabled = true;
                    blinkRight.GetComponent<SpriteRenderer>().enabled = true;

                    blinkRight.transform.localEulerAngles = new Vector3(0f, 0f, 16f);

                    blinkRight.GetComponent<SpriteRenderer>().sprite = eyeLids[((catId - 1) * 4) + 2];
                }
                else if (catId == 5)
                {
                    eyeLeft.GetComponent<SpriteRenderer>().enabled = false;
                    blinkLeft.GetComponent<SpriteRenderer>().enabled = false;

                    eyeRight.GetComponent<SpriteRenderer>().enabled = true;
                    blinkRight.GetComponent<SpriteRenderer>().enabled = true;

                    blinkRight.transform.localEulerAngles = new Vector3(0f, 0f, 30f);

                    blinkRight.GetComponent<SpriteRenderer>().sprite = eyeLids[((catId - 1) * 4) + 3];
                }
                else if (catId == 7)
                {
                    eyeLeft.GetComponent<SpriteRenderer>().enabled = true;
                    blinkLeft.GetComponent<SpriteRenderer>().enabled = true;

                    eyeRight.GetComponent<SpriteRenderer>().enabled = true;
                    blinkRight.GetComponent<SpriteRenderer>().enabled = true;
                }
                else if (catId == 9)
                {
                    eyeLeft.GetComponent<SpriteRenderer>().enabled = false;
                    blinkLeft.GetComponent<SpriteRenderer>().enabled = false;

                    eyeRight.GetComponent<SpriteRenderer>().enabled = false;
                    blinkRight.GetComponent<SpriteRenderer>().enabled = false;

                    luckyEyes.SetActive(true);
                }
            }
        }
        else if (whoEyes == "ò")
        {
            if (catId != 5 && catId != 4 && catId != 7 && catId != 9)
            {
                eyeLeft.GetComponent<SpriteRenderer>().enabled = true;
                blinkLeft.GetComponent<SpriteRenderer>().enabled = true;

                eyeRight.GetComponent<SpriteRenderer>().enabled = true;
                blinkRight.GetComponent<SpriteRenderer>().enabled = true;

                if (catId == 8)
                {
                    blinkLeft.GetComponent<SpriteRenderer>().sprite = eyeLids[((catId - 2) * 4) + 3];
                    blinkRight.GetComponent<SpriteRenderer>().sprite = eyeLids[((catId - 2) * 4) + 3];
                }
                else
                {
                    blinkLeft.GetComponent<SpriteRenderer>().sprite = eyeLids[((catId - 1) * 4) + 3];
                    blinkRight.GetComponent<SpriteRenderer>().sprite = eyeLids[((catId - 1) * 4) + 3];
                }

                // The "ò" token uses lid variant 3, with the left lid tilted 40 degrees.
                blinkLeft.transform.localEulerAngles = new Vector3(0f, 0f, 40f);
                blinkRight.transform.localEulerAngles = Vector3.zero;
            }
            else
            {
                if (catId == 4)
                {
                    eyeLeft.GetComponent<SpriteRenderer>().enabled = true;
                    blinkLeft.GetComponent<SpriteRenderer>().sprite = eyeLids[((catId - 1) * 4) + 2];
                    blinkLeft.GetComponent<SpriteRenderer>().enabled = true;

                    eyeRight.GetComponent<SpriteRenderer>().enabled = true;
                    blinkRight.GetComponent<SpriteRenderer>().enabled = true;

                    blinkRight.transform.localEulerAngles = new Vector3(0f, 0f, 16f);
                    blinkRight.GetComponent<SpriteRenderer>().sprite = eyeLids[((catId - 1) * 4) + 2];
                }
                else if (catId == 5)
                {
                    eyeLeft.GetComponent<SpriteRenderer>().enabled = false;
                    blinkLeft.GetComponent<SpriteRenderer>().enabled = false;

                    eyeRight.GetComponent<SpriteRenderer>().enabled = true;
                    blinkRight.GetComponent<SpriteRenderer>().enabled = true;

                    blinkRight.transform.localEulerAngles = new Vector3(0f, 0f, 30f);
                    blinkRight.GetComponent<SpriteRenderer>().sprite = eyeLids[((catId - 1) * 4) + 3];
                }
                else if (catId == 7)
                {
                    eyeLeft.GetComponent<SpriteRenderer>().enabled = true;
                    blinkLeft.GetComponent<SpriteRenderer>().enabled = true;

                    eyeRight.GetComponent<SpriteRenderer>().enabled = true;
                    blinkRight.GetComponent<SpriteRenderer>().enabled = true;
                }
                else if (catId == 9)
                {
                    eyeLeft.GetComponent<SpriteRenderer>().enabled = false;
                    blinkLeft.GetComponent<SpriteRenderer>().enabled = false;

                    eyeRight.GetComponent<SpriteRenderer>().enabled = false;
                    blinkRight.GetComponent<SpriteRenderer>().enabled = false;

                    luckyEyes.SetActive(true);
                }
            }
        }

        //Mouth
        if (whoMouth == "D")
        {
            // Cat 5 swaps the D, u and O mouths for sprite 1, the sprite the n mouth uses; every
            // other mouth token ignores the cat id.
            if (catId != 5)
            {
                mouthCat.GetComponent<SpriteRenderer>().sprite = spritesMouth[2];
            }
            else
            {
                mouthCat.GetComponent<SpriteRenderer>().sprite = spritesMouth[1];
            }
        }
        else if (whoMouth == "u")
        {
            if (catId != 5)
            {
                mouthCat.GetComponent<SpriteRenderer>().sprite = spritesMouth[3];
            }
            else
            {
                mouthCat.GetComponent<SpriteRenderer>().sprite = spritesMouth[1];
            }
        }
        else if (whoMouth == "o")
        {
            mouthCat.GetComponent<SpriteRenderer>().sprite = spritesMouth[7];
        }
        else if (whoMouth == "O")
        {
            if (catId != 5)
            {
                mouthCat.GetComponent<SpriteRenderer>().sprite = spritesMouth[6];
            }
            else
            {
                mouthCat.GetComponent<SpriteRenderer>().sprite = spritesMouth[1];
            }
        }
        else if (whoMouth == "-")
        {
            mouthCat.GetComponent<SpriteRenderer>().sprite = spritesMouth[0];
        }
        else if (whoMouth == "H")
        {
            mouthCat.GetComponent<SpriteRenderer>().sprite = spritesMouth[4];
        }
        else if (whoMouth == "P")
        {
            mouthCat.GetComponent<SpriteRenderer>().sprite = spritesMouth[8];
        }
        else if (whoMouth == "n")
        {
            mouthCat.GetComponent<SpriteRenderer>().sprite = spritesMouth[1];
        }
        else if (whoMouth == "K")
        {
            mouthCat.GetComponent<SpriteRenderer>().sprite = spritesMouth[9];
        }
        else if (whoMouth == "C")
        {
            mouthCat.GetComponent<SpriteRenderer>().sprite = spritesMouth[5];
        }
    }

    /// <summary>
    /// Restarts blinking each time the object is enabled. StopAllCoroutines runs first, so a
    /// re-enable cannot leave two Blink loops, but it also halts any FadeToBlack, TakePhoto or
    /// ActivateBanner still running on this component. idleCounter starts at a random 0 to 4,
    /// because integer Random.Range excludes its upper bound, so the first idle comes after two to
    /// six blink passes.
    /// </summary>
    void OnEnable()
    {
        StopAllCoroutines();

        StartCoroutine(Blink());
        idleCounter = Random.Range(0, 5);
        // tears is reassigned from the right eye object, so eyeRight must carry a ParticleSystem
        // or the tears.shape read throws.
        tears = eyeRight.GetComponent<ParticleSystem>();
        tearsShape = tears.shape;
    }

    /// <summary>
    /// Returns the animator to its non-minigame state by clearing the minigame, level, jump and
    /// damage parameters.
    /// </summary>
    private void MinigameLose()
    {
        gameObject.GetComponent<Animator>().SetInteger("miniGame", 0);
        gameObject.GetComponent<Animator>().SetBool("Jump", false);
        gameObject.GetComponent<Animator>().SetInteger("Level", 0);
        gameObject.GetComponent<Animator>().SetBool("Damage", false);
    }

    /// <summary>
    /// Clears only the Damage flag; the minigame and level parameters are left as they are.
    /// </summary>
    private void MissedTap()
    {
        gameObject.GetComponent<Animator>().SetBool("Damage", false);
    }

    /// <summary>
    /// Snaps both pupils (the first child of children 2 and 4 under child 5) to 0.7, then shrinks
    /// them by 0.116 every 0.083 seconds until the first pupil is at or below 0.5: 0.7 to 0.584 to
    /// 0.468, two steps. The final assignment lifts that overshoot back to exactly 0.5. Only the
    /// first pupil's x controls the loop, which works because both pupils start from the same
    /// value.
    /// </summary>
    IEnumerator ScalePupils()
    {
        float scaleStep = 0.116f;
        transform.GetChild(5).GetChild(2).GetChild(0).transform.localScale = new Vector3(0.7f, 0.7f, 1f);
        transform.GetChild(5).GetChild(4).GetChild(0).transform.localScale = new Vector3(0.7f, 0.7f, 1f);
        while (transform.GetChild(5).GetChild(2).GetChild(0).transform.localScale.x > 0.5f)
        {
            transform.GetChild(5).GetChild(2).GetChild(0).transform.localScale = new Vector3(transform.GetChild(5).GetChild(2).GetChild(0).transform.localScale.x - scaleStep, transform.GetChild(5).GetChild(2).GetChild(0).transform.localScale.x - scaleStep, 1f);
            transform.GetChild(5).GetChild(4).GetChild(0).transform.localScale = new Vector3(transform.GetChild(5).GetChild(4).GetChild(0).transform.localScale.x - scaleStep, transform.GetChild(5).GetChild(4).GetChild(0).transform.localScale.x - scaleStep, 1f);
            yield return new WaitForSeconds(0.083f);
        }
        transform.GetChild(5).GetChild(2).GetChild(0).transform.localScale = new Vector3(0.5f, 0.5f, 1f);
        transform.GetChild(5).GetChild(4).GetChild(0).transform.localScale = new Vector3(0.5f, 0.5f, 1f);
    }

    /// <summary>
    /// Runs the end-of-minigame sequence on real-time waits, which ignore Time.timeScale. It first
    /// cancels MiniGame1's invokes and coroutines on the great-grandparent so that no further
    /// minigame steps run during the fade. It ends by calling Snapshot once the scene has faded
    /// back in.
    /// </summary>
    IEnumerator FadeToBlack()
    {
        transform.parent.parent.parent.GetComponent<MiniGame1>().CancelInvoke();
        transform.parent.parent.parent.GetComponent<MiniGame1>().StopAllCoroutines();
        blackFade.SetBool("Fade", true);
        yield return new WaitForSecondsRealtime(0.3f);
        GetComponent<AudioFromAnim>().PlayAudioSFX(4);
        //Set anchored image for case is a gold fish
        for (int i = 0; i < transform.GetChild(9).GetChild(2).GetChild(0).childCount; i++)
        {
            // The line bait goes to the first child, in hierarchy order, whose name contains Mouth
            // or is exactly extraPart0; if no child matches, the bait keeps its previous target.
            // LineToMouth runs the same search.
            if (transform.GetChild(9).GetChild(2).GetChild(0).GetChild(i).name.Contains("Mouth"))
            {
                transform.GetChild(0).GetChild(0).GetChild(1).GetComponent<LineBehaviour>().bait = transform.GetChild(9).GetChild(2).GetChild(0).GetChild(i);
                break;
            }
            else if (transform.GetChild(9).GetChild(2).GetChild(0).GetChild(i).name == "extraPart0")
            {
                transform.GetChild(0).GetChild(0).GetChild(1).GetComponent<LineBehaviour>().bait = transform.GetChild(9).GetChild(2).GetChild(0).GetChild(i);
                break;
            }
        }
        yield return new WaitForSecondsRealtime(1f);
        // After the one second pause the fish is hidden, and the cat gets the open-eyed face with
        // the O mouth.
        transform.parent.parent.parent.GetComponent<MiniGame1>().fish.gameObject.SetActive(false);
        BuildCatFace("o,O");
        gameObject.GetComponent<Animator>().SetInteger("miniGame", 0);
        gameObject.GetComponent<Animator>().SetBool("EndMinigame", false);
        // catSlot is 1-based here: slot 1 resets the first child of menu child 15, stopping its
        // animator so that its child 2 can be returned to the local origin.
        bgMainMenu.GetChild(15).GetChild((catSlot-1)).transform.GetChild(2).GetComponent<Animator>().enabled = false;
        bgMainMenu.GetChild(15).GetChild((catSlot-1)).transform.GetChild(2).localPosition = Vector3.zero;
        bgMainMenu.GetChild(18).gameObject.SetActive(false);
        // These loops divide the current speed rather than set a value: children of 8 and 6 run
        // ten times slower, and those under 3/0 run at half speed. A speed of 1 becomes 0.1 after
        // one run and 0.01 after a second.
        for (int i = 0; i < bgMainMenu.GetChild(8).childCount; i++)
        {
            bgMainMenu.GetChild(8).GetChild(i).GetComponent<Animator>().speed = bgMainMenu.GetChild(8).GetChild(i).GetComponent<Animator>().speed / 10f;
        }
        for (int i = 0; i < bgMainMenu.GetChild(6).childCount; i++)
        {
            bgMainMenu.GetChild(6).GetChild(i).GetComponent<Animator>().speed = bgMainMenu.GetChild(6).GetChild(i).GetComponent<Animator>().speed / 10f;
        }
        for (int i = 0; i < bgMainMenu.GetChild(3).GetChild(0).childCount; i++)
        {
            bgMainMenu.GetChild(3).GetChild(0).GetChild(i).GetChild(0).GetComponent<Animator>().speed = bgMainMenu.GetChild(3).GetChild(0).GetChild(i).GetChild(0).GetComponent<Animator>().speed / 2f;
        }
        bgMainMenu.GetChild(16).gameObject.SetActive(false);
        bgMainMenu.GetChild(14).GetComponent<Animator>().enabled = false;
        bgMainMenu.GetChild(4).GetComponent<Animator>().enabled = false;
        // Child 14's animator is disabled before its position is written, so the animator does not
        // override it. Child 4 takes a per-platform position from PlatformSpecifics, which the
        // aspect branches below may then overwrite.
        bgMainMenu.GetChild(14).transform.localPosition = new Vector3(7.59f, -0.94f, 0f);
        bgMainMenu.GetChild(4).GetComponent<PlatformSpecifics>().ApplyLocalPosition(Platforms.platform);
        // velocityOverLifetime is a module handle, so writing x on the local copy changes the live
        // particle system; x is halved from its constant value and stored back as a constant.
        ParticleSystem.VelocityOverLifetimeModule velOverLifeTime = bgMainMenu.GetChild(10).GetComponent<ParticleSystem>().velocityOverLifetime;
        velOverLifeTime.x = velOverLifeTime.x.constant / 2f;
        // Layout branches are tested in order, and the first match wins. A model string that
        // passes the first test but not the excluded one lands here whatever its aspect, as does
        // any aspect from 1.7 to 1.8; a 1920x1080 screen (1.78) takes this branch. An aspect in no
        // range and no model match, such as 1.5 or 1.615, leaves every position unchanged.
        if ((SystemInfo.deviceModel.Contains("iPhone") && !SystemInfo.deviceModel.Contains("iPhone10")) || (Camera.main.aspect <= 1.8f && Camera.main.aspect >= 1.7f))
        {//iPhone 8, 8 plus, X, 4, 5S, 5
            bgMainMenu.GetChild(1).localPosition = new Vector3(6.197f, 0.76f, 0f);
            bgMainMenu.GetChild(2).localPosition = new Vector3(0f, 0.073f, 0f);
            bgMainMenu.GetChild(3).localPosition = new Vector3(0f, 0.073f, 0f);
            bgMainMenu.GetChild(4).localPosition = new Vector3(-9.66f, -0.04f, 0f);
            bgMainMenu.GetChild(5).localPosition = new Vector3(0f, -4.13f, 0f);
            bgMainMenu.GetChild(6).localPosition = new Vector3(0f, -3.6f, 0f);
            bgMainMenu.GetChild(7).localPosition = new Vector3(-5.347f, -2.47f, 0f);
            bgMainMenu.GetChild(8).localPosition = new Vector3(-6.247f, -3.72f, 0f);
            bgMainMenu.GetChild(14).localPosition = new Vector3(7.59f, -0.94f, 0f);
        }
        else if (Camera.main.aspect >= 1.6f && Camera.main.aspect <= 1.61f)
        {//Samsung S8, Samsung S8+, iPhone 6, iPhone 6S, iPhone 7, iPhone 7 Plus
            bgMainMenu.GetChild(1).localPosition = new Vector3(6.197f, 0.76f, 0f);
            bgMainMenu.GetChild(2).localPosition = new Vector3(0f, 0.073f, 0f);
            bgMainMenu.GetChild(3).localPosition = new Vector3(0f, 0.073f, 0f);
            bgMainMenu.GetChild(4).localPosition = new Vector3(-9.66f, -0.04f, 0f);
            bgMainMenu.GetChild(5).localPosition = new Vector3(0f, -4.13f, 0f);
            bgMainMenu.GetChild(6).localPosition = new Vector3(0f, -3.6f, 0f);
            bgMainMenu.GetChild(7).localPosition = new Vector3(-5.347f, -2.47f, 0f);
            bgMainMenu.GetChild(8).localPosition = new Vector3(-6.247f, -4.06f, 0f);
            bgMainMenu.GetChild(14).localPosition = new Vector3(7.59f, -0.94f, 0f);
        }
        else if (Camera.main.aspect >= 1.62f && Camera.main.aspect <= 1.68f)
        {//Galaxy S9, Galaxy S9+
            bgMainMenu.GetChild(1).localPosition = new Vector3(6.197f, 0.76f, 0f);
            bgMainMenu.GetChild(2).localPosition = new Vector3(0f, 0.073f, 0f);
            bgMainMenu.GetChild(3).localPosition = new Vector3(0f, 0.073f, 0f);
            bgMainMenu.GetChild(4).localPosition = new Vector3(-9.66f, -0.04f, 0f);
            bgMainMenu.GetChild(5).localPosition = new Vector3(0f, -4.13f, 0f);
            bgMainMenu.GetChild(6).localPosition = new Vector3(0f, -3.6f, 0f);
            bgMainMenu.GetChild(7).localPosition = new Vector3(-5.347f, -2.47f, 0f);
            bgMainMenu.GetChild(8).localPosition = new Vector3(-6.247f, -4.06f, 0f);
            bgMainMenu.GetChild(14).localPosition = new Vector3(7.59f, -0.94f, 0f);
        }
        else if (Camera.main.aspect >= 2f && (Camera.main.aspect < 2.05f || Camera.main.aspect > 2.06f) && !SystemInfo.deviceModel.Contains("iPhone10"))
        {//iPhone X (2:00:1)
            bgMainMenu.GetChild(1).localPosition = new Vector3(6.03f, -0.65f, 0f);
            bgMainMenu.GetChild(2).localPosition = new Vector3(0f, 0.073f, 0f);
            bgMainMenu.GetChild(3).localPosition = new Vector3(0f, 0.83f, 0f);
            bgMainMenu.GetChild(4).localPosition = new Vector3(-8.63f, -0.77f, 0f);
            bgMainMenu.GetChild(5).localPosition = new Vector3(0f, -4.07f, 0f);
            bgMainMenu.GetChild(6).localPosition = new Vector3(0f, -3.56f, 0f);
            bgMainMenu.GetChild(7).localPosition = new Vector3(-5.46f, -2.5f, 0f);
            bgMainMenu.GetChild(8).localPosition = new Vector3(-1.34f, -4.01f, 0f);
            bgMainMenu.GetChild(14).localPosition = new Vector3(8.37f, -0.94f, 0f);
        }
        else if (Camera.main.aspect >= 2.05f && Camera.main.aspect <= 2.06f)
        {//iPhone X (2.05:1)
            bgMainMenu.GetChild(1).localPosition = new Vector3(6.11f, -0.84f, 0f);
            bgMainMenu.GetChild(2).localPosition = new Vector3(0f, 0.073f, 0f);
            bgMainMenu.GetChild(3).localPosition = new Vector3(0f, -0.49f, 0f);
            bgMainMenu.GetChild(4).localPosition = new Vector3(-10.22f, -0.04f, 0f);
            bgMainMenu.GetChild(5).localPosition = new Vector3(0f, -4.19f, 0f);
            bgMainMenu.GetChild(6).localPosition = new Vector3(0f, -3.6f, 0f);
            bgMainMenu.GetChild(7).localPosition = new Vector3(-5.347f, -2.47f, 0f);
            bgMainMenu.GetChild(8).localPosition = new Vector3(-6.247f, -3.63f, 0f);
            bgMainMenu.GetChild(14).localPosition = new Vector3(8.35f, -0.94f, 0f);
        }
        else if (SystemInfo.deviceModel.Contains("iPhone10"))
        {//iPhone XS Max
            bgMainMenu.GetChild(1).localPosition = new Vector3(7.91f, -0.65f, 0f);
            bgMainMenu.GetChild(2).localPosition = new Vector3(0f, 0.073f, 0f);
            bgMainMenu.GetChild(3).localPosition = new Vector3(0f, 0.79f, 0f);
            bgMainMenu.GetChild(4).localPosition = new Vector3(-11.21f, -0.04f, 0f);
            bgMainMenu.GetChild(5).localPosition = new Vector3(0f, -4.22f, 0f);
            bgMainMenu.GetChild(6).localPosition = new Vector3(0f, -3.66f, 0f);
            bgMainMenu.GetChild(7).localPosition = new Vector3(-5.347f, -2.47f, 0f);
            bgMainMenu.GetChild(8).localPosition = new Vector3(-6.247f, -3.84f, 0f);
            bgMainMenu.GetChild(14).localPosition = new Vector3(10f, -0.94f, 0f);
        }
        else if (SystemInfo.deviceModel.Contains("iPad") || (Camera.main.aspect >= 1.3f && Camera.main.aspect <= 1.4f))
        {//iPad (4:3)
            bgMainMenu.GetChild(1).localPosition = new Vector3(5.66f, -0.07f, 0f);
            bgMainMenu.GetChild(2).localPosition = new Vector3(0f, 0.073f, 0f);
            bgMainMenu.GetChild(3).localPosition = new Vector3(0f, 1.2f, 0f);
            bgMainMenu.GetChild(4).localPosition = new Vector3(-8.61f, -0.04f, 0f);
            bgMainMenu.GetChild(5).localPosition = new Vector3(0f, -4.22f, 0f);
            bgMainMenu.GetChild(6).localPosition = new Vector3(0f, -3.75f, 0f);
            bgMainMenu.GetChild(7).localPosition = new Vector3(-5.347f, -2.47f, 0f);
            bgMainMenu.GetChild(8).localPosition = new Vector3(-6.247f, -4.48f, 0f);
            bgMainMenu.GetChild(14).localPosition = new Vector3(6.81f, -0.94f, 0f);
        }
        else if (Camera.main.aspect >= 1.401f && Camera.main.aspect <= 1.43f)
        {//Galaxy Tab S2
            bgMainMenu.GetChild(1).localPosition = new Vector3(5.66f, -0.07f, 0f);
            bgMainMenu.GetChild(2).localPosition = new Vector3(0f, 0.073f, 0f);
            bgMainMenu.GetChild(3).localPosition = new Vector3(0f, 1.2f, 0f);
            bgMainMenu.GetChild(4).localPosition = new Vector3(-8.61f, -0.04f, 0f);
            bgMainMenu.GetChild(5).localPosition = new Vector3(0f, -4.22f, 0f);
            bgMainMenu.GetChild(6).localPosition = new Vector3(0f, -3.75f, 0f);
            bgMainMenu.GetChild(7).localPosition = new Vector3(-5.347f, -2.47f, 0f);
            bgMainMenu.GetChild(8).localPosition = new Vector3(-6.247f, -4.48f, 0f);
            bgMainMenu.GetChild(14).localPosition = new Vector3(6.81f, -0.94f, 0f);
        }

        // The background camera is recentred, then a separate chain with different ranges picks
        // its size. An aspect of exactly 2.0 on other models matches no size branch and keeps the
        // current size, and 2.16 to 2.17 gets 4.35 here but the layout of the aspect-2 branch
        // above.
        backgroundCamera.transform.localPosition = Vector3.zero;
        if ((SystemInfo.deviceModel.Contains("iPhone") && !SystemInfo.deviceModel.Contains("iPhone10")) || (Camera.main.aspect <= 1.8f && Camera.main.aspect >= 1.7f))
        {//iPhone 8, 8 plus, 6, 6S, 7, 7 Plus, SE (4, 5, 5S), X
            backgroundCamera.orthographicSize = 5f;
        }
        else if (Camera.main.aspect >= 1.6f && Camera.main.aspect <= 1.61f)
        {//Samsung S8 (18.5:9), Samsung S8+ (18.5:9)
            backgroundCamera.orthographicSize = 5.5f;
        }
        else if (Camera.main.aspect >= 1.62f && Camera.main.aspect <= 1.68f)
        {//Galaxy S9 (18.5:9) - Galaxy S9+ (18.5:9)
            backgroundCamera.orthographicSize = 5.5f;
        }
        else if (Camera.main.aspect >= 2.05f && Camera.main.aspect <= 2.06f)
        {//iPhone X (2.05:1)
            backgroundCamera.orthographicSize = 4.5f;
        }
        else if (SystemInfo.deviceModel.Contains("iPhone10") || (Camera.main.aspect >= 2.16f && Camera.main.aspect <= 2.17))
        {//iPhone X (2:17.0), (19.5/9.0), iPhone XS Max (6.5":19.5:9), iPhone X (2.16:1)
            backgroundCamera.orthographicSize = 4.35f;
        }
        else if (SystemInfo.deviceModel.Contains("iPad") || (Camera.main.aspect >= 1.3f && Camera.main.aspect <= 1.4f))
        {//iPad (4:3)
            backgroundCamera.orthographicSize = 6f;
        }
        else if (Camera.main.aspect >= 1.401f && Camera.main.aspect <= 1.43f)
        {//Galaxy Tab S2 (10":16:10)
            backgroundCamera.orthographicSize = 6f;
        }

        // Setting rateOverTime to zero stops rate-based emission on the particle system at child
        // 5/4.
        ParticleSystem.EmissionModule emi = transform.GetChild(5).GetChild(4).GetComponent<ParticleSystem>().emission;
        emi.rateOverTime = 0f;
        // The child to show is 6 + fishId - fishes.Count: with 10 fishes, fishId 12 activates
        // child 8 and fishId 10 activates child 6. A fishId below fishes.Count - 6 gives a
        // negative index, and GetChild throws.
        transform.GetChild(9).GetChild(6 + transform.parent.parent.parent.GetComponent<MiniGame1>().fishId - GameLogic.Instance.fishes.Count).gameObject.SetActive(true);
        transform.GetChild(10).gameObject.SetActive(false);
        // The grandparent's first child is shown and faded in while blackFade is switched off;
        // Snapshot runs after a further two second real-time wait.
        transform.parent.parent.GetChild(0).gameObject.SetActive(true);
        transform.parent.parent.GetChild(0).GetComponent<Animator>().SetBool("Fade", true);
        blackFade.SetBool("Fade", false);
        yield return new WaitForSecondsRealtime(2f);
        Snapshot();
    }

    /// <summary>
    /// Takes the photo only when the stored PossibleCaptureFish value for this slot is not -1;
    /// otherwise nothing happens, and no banner appears. The sound and flash trigger fire in the
    /// same frame, and TakePhoto waits for the end of that frame before reading pixels.
    /// </summary>
    private void Snapshot()
    {
        if (EncryptedPlayerPrefs.GetInt("PossibleCaptureFish" + catSlot) != -1)
        {
            GetComponent<AudioFromAnim>().PlayAudioSFX(1);
            whiteFade.GetComponent<Animator>().SetTrigger("Flash");
            StartCoroutine(TakePhoto());
        }
    }

    /// <summary>
    /// Plays sound 3 and makes the line call BreakLine at once and then every 0.02 seconds. The
    /// repeating invoke belongs to the line component, so CancelInvoke on this component does not
    /// stop it.
    /// </summary>
    private void ReelBreak()
    {
        GetComponent<AudioFromAnim>().PlayAudioSFX(3, 0.25f);
        transform.parent.parent.parent.GetComponent<MiniGame1>().line.InvokeRepeating("BreakLine", 0f, 0.02f);
    }

    /// <summary>
    /// Clears RandomIdle, which Blink sets to 1 once the idle counter passes 5.
    /// </summary>
    private void ResetIdle()
    {
        GetComponent<Animator>().SetInteger("RandomIdle", 0);
    }

    //Line position target methods
    private void BaitToFish()
    {
        // The slot's fish object is child 3 + catSlot - 1 of the great-grandparent, so slot 1 uses
        // child 3 and slot 2 uses child 4. It and its child 4 are activated before the bait moves
        // there, and StayFadeIn restarts from time 0 on layer 0 before Fade is set.
        transform.parent.parent.parent.GetChild(3 + catSlot - 1).gameObject.SetActive(true);
        transform.parent.parent.parent.GetChild(3 + catSlot - 1).GetChild(4).gameObject.SetActive(true);
        transform.GetChild(0).GetChild(0).GetChild(1).GetComponent<LineBehaviour>().bait = transform.parent.parent.parent.GetChild(3 + catSlot - 1).GetChild(4);
        transform.parent.parent.parent.GetChild(3 + catSlot - 1).GetChild(0).GetComponent<Animator>().Play("StayFadeIn", 0, 0f);
        transform.parent.parent.parent.GetChild(3 + catSlot - 1).GetChild(0).GetComponent<Animator>().SetBool("Fade", true);
    }

    /// <summary>
    /// Moves the bait to child 2 of the same slot object that BaitToFish uses; unlike the other
    /// retargeting methods, this one is public.
    /// </summary>
    public void FishToSplash()
    {
        transform.GetChild(0).GetChild(0).GetChild(1).GetComponent<LineBehaviour>().bait = transform.parent.parent.parent.GetChild(3 + catSlot - 1).GetChild(2);
    }

    /// <summary>
    /// Plays sound 4 and moves the bait using the same Mouth or extraPart0 search as FadeToBlack,
    /// so a change to the naming rule has to be made in both places.
    /// </summary>
    private void LineToMouth()
    {
        GetComponent<AudioFromAnim>().PlayAudioSFX(4);
        for (int i = 0; i < transform.GetChild(9).GetChild(2).GetChild(0).childCount; i++)
        {
            if (transform.GetChild(9).GetChild(2).GetChild(0).GetChild(i).name.Contains("Mouth"))
            {
                transform.GetChild(0).GetChild(0).GetChild(1).GetComponent<LineBehaviour>().bait = transform.GetChild(9).GetChild(2).GetChild(0).GetChild(i);
                break;
            }
            else if (transform.GetChild(9).GetChild(2).GetChild(0).GetChild(i).name == "extraPart0")
            {
                transform.GetChild(0).GetChild(0).GetChild(1).GetComponent<LineBehaviour>().bait = transform.GetChild(9).GetChild(2).GetChild(0).GetChild(i);
                break;
            }
        }
    }

    /// <summary>
    /// Shows the buoy at child 9/5, copies its sprite onto child 4 of the slot object so both show
    /// the same image, and makes the buoy the bait.
    /// </summary>
    private void LineToBuoy()
    {
        transform.GetChild(9).GetChild(5).gameObject.SetActive(true);
        transform.parent.parent.parent.GetChild(3 + catSlot - 1).GetChild(4).GetComponent<SpriteRenderer>().sprite = transform.GetChild(9).GetChild(5).GetComponent<SpriteRenderer>().sprite;
        transform.GetChild(0).GetChild(0).GetChild(1).GetComponent<LineBehaviour>().bait = transform.GetChild(9).GetChild(5);
    }

    /// <summary>
    /// Each pass waits one second, then fires zero, one or two blink triggers half a second apart
    /// (integer Random.Range(0, 3)), so a pass lasts 1 to 2 seconds. Idle counting happens only
    /// when the Tutorial key exists and holds 9.
    /// </summary>
    public IEnumerator Blink()
    {
        blinking = true;
        while (blinking)
        {
            yield return new WaitForSeconds(1f);
            int randomBlink = Random.Range(0, 3);
            for (int i = 0; i < randomBlink; i++)
            {
                yield return new WaitForSeconds(0.5f);
                gameObject.GetComponent<Animator>().SetTrigger("TriggerBlink");
            }
            if (EncryptedPlayerPrefs.HasKey("Tutorial"))
            {
                if (EncryptedPlayerPrefs.GetInt("Tutorial") == 9)
                {
                    idleCounter = idleCounter + 1;
                    // A random idle starts once more than five passes are counted, the gear banner
                    // is hidden and neither Caught nor Equipped is set. While any of these blocks
                    // it the counter keeps growing, so the idle fires on the first pass after the
                    // block lifts.
                    if (idleCounter > 5 && !gearBanner.activeSelf && !GetComponent<Animator>().GetBool("Caught") && !GetComponent<Animator>().GetBool("Equipped"))
                    {
                        GetComponent<Animator>().SetInteger("RandomIdle", 1);
                        idleCounter = 0;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Reveals the capture banner in timed steps: after 0.5 s the sound, fade and banner grow
    /// start; after 0.2 s more the screenshot banner grows, only when a capture exists, followed by
    /// a further 0.3 s. The share and sell colliders are enabled last, so neither button takes a
    /// tap before the banners have started to grow.
    /// </summary>
    IEnumerator ActivateBanner()
    {
        yield return new WaitForSeconds(0.5f);
        GetComponent<AudioFromAnim>().PlayAudioSFX(0);
        fadeScreenshot.SetBool("Fade", true);
        fishCaptureBanner.gameObject.SetActive(true);
        fishCaptureBanner.GetComponent<Animator>().SetBool("Grow", true);
        yield return new WaitForSeconds(0.2f);
        if (screenShot != null)
        {
            screenShotBanner.GetComponent<Animator>().SetBool("Grow", true);
            yield return new WaitForSeconds(0.3f);
        }
        shareButton.GetComponent<BoxCollider2D>().enabled = true;
        okSellButton.GetComponent<BoxCollider2D>().enabled = true;
    }

    /// <summary>
    /// Waits for the end of the frame because ReadPixels copies from the frame just rendered;
    /// reading earlier would not capture the finished image. The previous sprite and texture are
    /// destroyed before new ones replace them. The capture region then follows the same
    /// model-and-aspect chain used elsewhere, with the first match winning.
    /// </summary>
    IEnumerator TakePhoto()
    {
        yield return new WaitForEndOfFrame();
        if (screenShot != null)
        {
            Destroy(sprite.sprite);
            Destroy(screenShot);
        }
        if ((SystemInfo.deviceModel.Contains("iPhone") && !SystemInfo.deviceModel.Contains("iPhone10")) || (Camera.main.aspect <= 1.8f && Camera.main.aspect >= 1.7f))
        {//iPhone 8, 8 plus, 6, 6S, 7, 7 Plus, SE (4, 5, 5S)
            // Rect coordinates are pixels from the lower-left corner. On 1920x1080 the region
            // starts at (192, 162) and is round(777.98) = 778 wide by round(777.6) = 778 high, and
            // the texture uses the same rounded sizes so that ReadPixels fills it exactly.
            rect = new Rect((float)Screen.width * 0.1f, (float)Screen.height * 0.15f, (float)Mathf.RoundToInt((float)Screen.width * 0.4052f), (float)Mathf.RoundToInt((float)Screen.height * 0.72f));
            screenShot = new Texture2D(Mathf.RoundToInt((float)Screen.width * 0.4052f), Mathf.RoundToInt((float)Screen.height * 0.72f), TextureFormat.ARGB32, false);
        }
        else if (Camera.main.aspect >= 1.6f && Camera.main.aspect <= 1.61f)
        {//Samsung S8 (18.5:9), Samsung S8+ (18.5:9)
            rect = new Rect((float)Screen.width * 0.1f, (float)Screen.height * 0.15f, (float)Mathf.RoundToInt((float)Screen.width * 0.4052f), (float)Mathf.RoundToInt((float)Screen.height * 0.6508474f));
            screenShot = new Texture2D(Mathf.RoundToInt((float)Screen.width * 0.4052f), Mathf.RoundToInt((float)Screen.height * 0.6508474f), TextureFormat.ARGB32, false);

        }
        else if (Camera.main.aspect >= 1.62f && Camera.main.aspect <= 1.68f)
        {//Galaxy S9 (18.5:9) - Galaxy S9+ (18.5:9)
            rect = new Rect((float)Screen.width * 0.1f, (float)Screen.height * 0.15f, (float)Mathf.RoundToInt((float)Screen.width * 0.4052f), (float)Mathf.RoundToInt((float)Screen.height * 0.6508474f));
            screenShot = new Texture2D(Mathf.RoundToInt((float)Screen.width * 0.4052f), Mathf.RoundToInt((float)Screen.height * 0.6508474f), TextureFormat.ARGB32, false);

        }
        else if (Camera.main.aspect == 2f)
        {//iPhone X (2:00:1)
            // This branch needs a float aspect exactly equal to 2, as with 2160x1080; an aspect
            // such as 2.01 fails this test and every later one, so it matches no branch.
            rect = new Rect((float)Screen.width * 0.1f, (float)Screen.height * 0.09f, (float)Mathf.RoundToInt((float)Screen.width * 0.4052f), (float)Mathf.RoundToInt((float)Screen.height * 0.8135593f));
            screenShot = new Texture2D(Mathf.RoundToInt((float)Screen.width * 0.4052f), Mathf.RoundToInt((float)Screen.height * 0.8135593f), TextureFormat.ARGB32, false);
        }
        else if (Camera.main.aspect >= 2.05f && Camera.main.aspect <= 2.06f)
        {//iPhone X (2.05:1)
            rect = new Rect((float)Screen.width * 0.1f, (float)Screen.height * 0.09f, (float)Mathf.RoundToInt((float)Screen.width * 0.4052f), (float)Mathf.RoundToInt((float)Screen.height * 0.8338983f));
            screenShot = new Texture2D(Mathf.RoundToInt((float)Screen.width * 0.4052f), Mathf.RoundToInt((float)Screen.height * 0.8338983f), TextureFormat.ARGB32, false);
        }
        else if (SystemInfo.deviceModel.Contains("iPhone10") || (Camera.main.aspect >= 2.1f && Camera.main.aspect <= 2.2f))
        {//iPhone X (2:17.0), (19.5/9.0), iPhone XS Max (6.5":19.5:9), iPhone X (2.16:1)
            rect = new Rect((float)Screen.width * 0.1f, (float)Screen.height * 0.05f, (float)Mathf.RoundToInt((float)Screen.width * 0.4052f), (float)Mathf.RoundToInt((float)Screen.height * 0.8808f));
            screenShot = new Texture2D(Mathf.RoundToInt((float)Screen.width * 0.4052f), Mathf.RoundToInt((float)Screen.height * 0.8808f), TextureFormat.ARGB32, false);
        }
        else if (SystemInfo.deviceModel.Contains("iPad") || (Camera.main.aspect >= 1.3f && Camera.main.aspect <= 1.4f))
        {//iPad (4:3)
            rect = new Rect((float)Screen.width * 0.07f, (float)Screen.height * 0.25f, (float)Mathf.RoundToInt((float)Screen.width * 0.4052f), (float)Mathf.RoundToInt((float)Screen.height * 0.54053026f));
            screenShot = new Texture2D(Mathf.RoundToInt((float)Screen.width * 0.4052f), Mathf.RoundToInt((float)Screen.height * 0.54053026f), TextureFormat.ARGB32, false);
        }
        else if (Camera.main.aspect >= 1.401f && Camera.main.aspect <= 1.43f)
        {//Galaxy Tab S2 (10":16:10)
            rect = new Rect((float)Screen.width * 0.07f, (float)Screen.height * 0.25f, (float)Mathf.RoundToInt((float)Screen.width * 0.4052f), (float)Mathf.RoundToInt((float)Screen.height * 0.54053026f));
            screenShot = new Texture2D(Mathf.RoundToInt((float)Screen.width * 0.4052f), Mathf.RoundToInt((float)Screen.height * 0.54053026f), TextureFormat.ARGB32, false);
        }

        // On a first run where no branch matched, screenShot is still null, so the banner is shown
        // without a photo.
        if (screenShot != null)
        {
            screenShot.ReadPixels(rect, 0, 0);
            screenShot.Apply();
            // The same rectangle field is reused to cover the whole texture for Sprite.Create.
            rect = new Rect(0f, 0f, (float)screenShot.width, (float)screenShot.height);
            // Pixels per unit is 1 / (700 / width) * 100 = width / 7, so the sprite is about
            // 0.4052 * 7 = 2.84 world units wide on any screen: at 1920 wide, 778 / 274.3 is about
            // 2.84.
            sprite.sprite = Sprite.Create(screenShot, rect, new Vector2(0.5f, 0.5f), 1f / (700f / Screen.width) * 100f);
            // ShareButton gets the same texture instance, so the Destroy at the start of the next
            // TakePhoto also destroys the texture it holds.
            sprite.transform.parent.GetComponent<ShareButton>().textureBytes = screenShot;
            StartCoroutine(ActivateBanner());
        }
        else
        {
            StartCoroutine(ActivateBanner());
        }
    }

    /// <summary>
    /// Picks one of three winning faces with equal chance (Random.Range(0, 3) gives 0, 1 or 2) and
    /// moves the tear emitter before building the face. Index 0, the open-eyed face, emits from (0,
    /// -0.3); the other two emit from (-0.32, -0.11). OnEnable must have run first so that
    /// tearsShape refers to the right eye's particle system.
    /// </summary>
    void RandomFaceCat()
    {
        string[] facesCatWin = new string[] { "o,O", "=,O", "n,O"};
        int randomIndexFaceCat = Random.Range(0, facesCatWin.Length);
        if (randomIndexFaceCat > 0)
        {
            tearsShape.position = new Vector3(-0.32f, -0.11f, 0f);
        }
        else
        {
            tearsShape.position = new Vector3(0f, -0.3f, 0f);
        }
        BuildCatFace(facesCatWin[randomIndexFaceCat]);
    }
}
