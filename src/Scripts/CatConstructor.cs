/*
 * Dresses one cat slot's sprites from selections saved in EncryptedPlayerPrefs. Start initializes
 * the prefs store and calls BuildCat only for slots unlocked by the ExtraSlot value. BuildCat
 * first fills in missing rod choices, then equips rod, reel and line if the slot has an IdleTime
 * key. It then copies the chosen cat's parts from the serialized Cats list onto the actualCatBody
 * renderers, and finally asks MissedTapCat to build the face. Saved selections are 1-based and are
 * turned into 0-based indices.
 */
using UnityEngine;
using System.Collections.Generic;

public class CatConstructor : MonoBehaviour {
    /// <summary>
    /// 1-based slot number of this cat, appended to the per-slot pref keys; for example, slot 2
    /// reads CatSelected2.
    /// </summary>
    public int catBuild;
    /// <summary>
    /// Index 0 is the body renderer, whose transform also holds the rod hierarchy and the
    /// MissedTapCat component. BuildCat never assigns indices 2 and 3.
    /// </summary>
    public SpriteRenderer[] actualCatBody;
    public List<Cats> cats = new List<Cats>();
    public Sprite[] rodSprites;
    public Sprite[] reelSprites;
    public Gradient[] lineColors;
    public MiniGame1 miniGame;

    void Start() {
        // Runs before the ExtraSlot reads below and before BuildCat.
        EncryptedPlayerPrefs.Init();

        // Slot n is built when ExtraSlot is at least n-1: ExtraSlot 0 builds slot 1, 1 builds
        // slots 1-2, and 2 builds slots 1-3. Any other ExtraSlot value, or a catBuild outside 1-3,
        // builds nothing.
        if (EncryptedPlayerPrefs.GetInt("ExtraSlot") == 0) {
            if (catBuild == 1) {
                BuildCat();
            }
        } else if (EncryptedPlayerPrefs.GetInt("ExtraSlot") == 1) {
            if (catBuild == 1) {
                BuildCat();
            } else if (catBuild == 2) {
                BuildCat();
            }
        } else if (EncryptedPlayerPrefs.GetInt("ExtraSlot") == 2) {
            if (catBuild == 1) {
                BuildCat();
            } else if (catBuild == 2) {
                BuildCat();
            } else if (catBuild == 3) {
                BuildCat();
            }
        }
    }

    public void BuildCat() {
        // When Tutorial equals 9, slots 1 through ExtraSlot get rod 1 if their rod choice is
        // missing or not positive. For example, ExtraSlot 2 checks SlotSelectedRod1 and
        // SlotSelectedRod2.
        if (EncryptedPlayerPrefs.GetInt("Tutorial") == 9) {
            for (int i=0; i<EncryptedPlayerPrefs.GetInt("ExtraSlot"); i++) {
                if (!EncryptedPlayerPrefs.HasKey("SlotSelectedRod" + (i + 1)) || EncryptedPlayerPrefs.GetInt("SlotSelectedRod" + (i + 1)) <= 0) {
                    EncryptedPlayerPrefs.SetInt("SlotSelectedRod" + (i + 1), 1);
                }
            }
        }

        // Only slots with an IdleTime key show fishing gear. The rod and reel sprites share the
        // same 1-based rod index, so rod 1 uses rodSprites[0] and reelSprites[0].
        if (EncryptedPlayerPrefs.HasKey("IdleTime" + catBuild)) {
            actualCatBody[0].transform.GetChild(0).GetChild(0).GetComponent<SpriteRenderer>().sprite = rodSprites[EncryptedPlayerPrefs.GetInt("SlotSelectedRod" + catBuild) - 1];
            actualCatBody[0].transform.GetChild(0).GetChild(0).GetChild(0).GetComponent<SpriteRenderer>().sprite = reelSprites[EncryptedPlayerPrefs.GetInt("SlotSelectedRod" + catBuild) - 1];
            // Child 1 of the rod carries the LineRenderer. It is activated here, and its gradient
            // comes from SlotSelectedLine, which is also 1-based.
            actualCatBody[0].transform.GetChild(0).GetChild(0).GetChild(1).gameObject.SetActive(true);
            actualCatBody[0].transform.GetChild(9).GetChild(3).GetComponent<SpriteRenderer>().enabled = true;
            actualCatBody[0].transform.GetChild(0).GetChild(0).GetChild(1).GetComponent<LineRenderer>().colorGradient = lineColors[EncryptedPlayerPrefs.GetInt("SlotSelectedLine" + catBuild) - 1];
        }

        // CatSelected for this slot must be between 1 and cats.Count, since that value minus one
        // indexes the list. Each line below repeats the lookup to fetch one part.
        actualCatBody[0].sprite = cats[EncryptedPlayerPrefs.GetInt("CatSelected" + catBuild) - 1].body;
        actualCatBody[1].sprite = cats[EncryptedPlayerPrefs.GetInt("CatSelected" + catBuild) - 1].leftArm;
        actualCatBody[4].sprite = cats[EncryptedPlayerPrefs.GetInt("CatSelected" + catBuild) - 1].leftLegFlexed;
        actualCatBody[5].sprite = cats[EncryptedPlayerPrefs.GetInt("CatSelected" + catBuild) - 1].leftLegStraight;
        actualCatBody[6].sprite = cats[EncryptedPlayerPrefs.GetInt("CatSelected" + catBuild) - 1].tail;
        actualCatBody[7].sprite = cats[EncryptedPlayerPrefs.GetInt("CatSelected" + catBuild) - 1].TailStraight;
        actualCatBody[8].sprite = cats[EncryptedPlayerPrefs.GetInt("CatSelected" + catBuild) - 1].head;
        actualCatBody[9].sprite = cats[EncryptedPlayerPrefs.GetInt("CatSelected" + catBuild) - 1].leftEar;
        actualCatBody[10].sprite = cats[EncryptedPlayerPrefs.GetInt("CatSelected" + catBuild) - 1].rightEar;
        actualCatBody[11].sprite = cats[EncryptedPlayerPrefs.GetInt("CatSelected" + catBuild) - 1].eyeLeft;
        actualCatBody[12].sprite = cats[EncryptedPlayerPrefs.GetInt("CatSelected" + catBuild) - 1].pupilLeft;
        actualCatBody[13].sprite = cats[EncryptedPlayerPrefs.GetInt("CatSelected" + catBuild) - 1].eyelashesLeft;
        actualCatBody[14].sprite = cats[EncryptedPlayerPrefs.GetInt("CatSelected" + catBuild) - 1].blinkLeft;
        actualCatBody[15].sprite = cats[EncryptedPlayerPrefs.GetInt("CatSelected" + catBuild) - 1].eyebrowLeft;
        actualCatBody[16].sprite = cats[EncryptedPlayerPrefs.GetInt("CatSelected" + catBuild) - 1].eyeRight;
        actualCatBody[17].sprite = cats[EncryptedPlayerPrefs.GetInt("CatSelected" + catBuild) - 1].pupilRight;
        actualCatBody[18].sprite = cats[EncryptedPlayerPrefs.GetInt("CatSelected" + catBuild) - 1].eyelashesRight;
        actualCatBody[19].sprite = cats[EncryptedPlayerPrefs.GetInt("CatSelected" + catBuild) - 1].blinkRight;
        actualCatBody[20].sprite = cats[EncryptedPlayerPrefs.GetInt("CatSelected" + catBuild) - 1].eyebrowRight;
        actualCatBody[21].sprite = cats[EncryptedPlayerPrefs.GetInt("CatSelected" + catBuild) - 1].mouthIdle;
        actualCatBody[22].sprite = cats[EncryptedPlayerPrefs.GetInt("CatSelected" + catBuild) - 1].nose;
        actualCatBody[23].sprite = cats[EncryptedPlayerPrefs.GetInt("CatSelected" + catBuild) - 1].eyes9;
        actualCatBody[24].sprite = cats[EncryptedPlayerPrefs.GetInt("CatSelected" + catBuild) - 1].helmetFront;
        actualCatBody[25].sprite = cats[EncryptedPlayerPrefs.GetInt("CatSelected" + catBuild) - 1].helmetBack;
        actualCatBody[26].sprite = cats[EncryptedPlayerPrefs.GetInt("CatSelected" + catBuild) - 1].glasses;
        actualCatBody[27].sprite = cats[EncryptedPlayerPrefs.GetInt("CatSelected" + catBuild) - 1].goldenHair;
        actualCatBody[28].sprite = cats[EncryptedPlayerPrefs.GetInt("CatSelected" + catBuild) - 1].eyebrowLeft8;
        actualCatBody[29].sprite = cats[EncryptedPlayerPrefs.GetInt("CatSelected" + catBuild) - 1].eyebrowRight8;
        actualCatBody[30].sprite = cats[EncryptedPlayerPrefs.GetInt("CatSelected" + catBuild) - 1].rightArm;
        actualCatBody[31].sprite = cats[EncryptedPlayerPrefs.GetInt("CatSelected" + catBuild) - 1].rightLegFlexed;
        actualCatBody[32].sprite = cats[EncryptedPlayerPrefs.GetInt("CatSelected" + catBuild) - 1].rightLegStraight;

        // Runs after all sprites are set, on the MissedTapCat attached to the body renderer's
        // object.
        actualCatBody[0].GetComponent<MissedTapCat>().BuildCatFace("o,D");
    }

    /// <summary>
    /// Passes the event on to the assigned MiniGame1.
    /// </summary>
    void JumpEnded() {
        miniGame.JumpEnded();
    }
}

/// <summary>
/// Serializable so the cats list can be filled in Unity's Inspector, with each entry holding one
/// cat's part sprites.
/// </summary>
[System.Serializable]
public class Cats {
    public Sprite body, leftArm, reel, leftLegFlexed, leftLegStraight, tail, TailStraight, head, leftEar, rightEar, eyeLeft, pupilLeft, eyelashesLeft, blinkLeft, eyebrowLeft, eyeRight, pupilRight, eyelashesRight, blinkRight, eyebrowRight, mouthIdle, nose, eyes9, helmetFront, helmetBack, glasses, goldenHair, eyebrowLeft8, eyebrowRight8, rightArm, rightLegFlexed, rightLegStraight;

    /// <summary>
    /// Takes an array of at least 33 sprites and does not read index 2. Reel takes index 3, indices
    /// 28-30 become the right arm and legs, and 31-32 the eyebrow8 sprites. This order differs from
    /// the actualCatBody slots, where 28-29 hold the eyebrow8 sprites and 30-32 the right limbs.
    /// </summary>
    public Cats (Sprite[] bodyParts) {
        body = bodyParts[0];
        leftArm = bodyParts[1];
        reel = bodyParts[3];
        leftLegFlexed = bodyParts[4];
        leftLegStraight = bodyParts[5];
        tail = bodyParts[6];
        TailStraight = bodyParts[7];
        head = bodyParts[8];
        leftEar = bodyParts[9];
        rightEar = bodyParts[10];
        eyeLeft = bodyParts[11];
        pupilLeft = bodyParts[12];
        eyelashesLeft = bodyParts[13];
        blinkLeft = bodyParts[14];
        eyebrowLeft = bodyParts[15];
        eyeRight = bodyParts[16];
        pupilRight = bodyParts[17];
        eyelashesRight = bodyParts[18];
        blinkRight = bodyParts[19];
        eyebrowRight = bodyParts[20];
        mouthIdle = bodyParts[21];
        nose = bodyParts[22];
        eyes9 = bodyParts[23];
        helmetFront = bodyParts[24];
        helmetBack = bodyParts[25];
        glasses = bodyParts[26];
        goldenHair = bodyParts[27];
        rightArm = bodyParts[28];
        rightLegFlexed = bodyParts[29];
        rightLegStraight = bodyParts[30];
        eyebrowLeft8 = bodyParts[31];
        eyebrowRight8 = bodyParts[32];
    }
}
