/*
 * Steps the tutorial forward on screen touches and unlocks the buttons that each tutorial step
 * asks the player to use. OnEnable hides every object in deactivateObjects and hooks EasyTouch
 * touch starts. After 0.8 seconds it sets readytoNext, which gates every touch. A touch on a node
 * whose destination is neither -1 nor -2 runs NextNode, which swaps the speech balloon to the next
 * node of GameLogic.Instance.tutorialTexts. On other nodes, specific node ids enable a button, a
 * marker or a stage of play instead, and node 33 runs EndTutorial, which reports achievement
 * progress, restores the hidden objects and deactivates this object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using VoxelBusters.NativePlugins;

public class TutorialButton : MonoBehaviour {
	/// <summary>
	/// Set false while a balloon transition runs and true once it finishes. On_TouchStart ignores
	/// every touch while it is false.
	/// </summary>
	[HideInInspector] public bool readytoNext;
	public GameObject catButton;
	public GameObject circleSelect;
	public GameObject arrowSelect;
	public GameObject rodButton;
	public GameObject basicRodButton;
	public GameObject basicLineButton;
	public GameObject basicBaitButton;
	public Animator storeCount;
	public Animator fadeBlack;
	public ClimateLogic climateLogic;
    public GameObject[] deactivateObjects;

    /// <summary>
    /// Makes the node 26 setup run only once. Without it, further touches would reach the same
    /// branch, because readytoNext stays true there.
    /// </summary>
    private bool minigameActivated = false;

    private void OnEnable ()
	{
		EasyTouch.On_TouchStart += On_TouchStart;
        // Everything listed stays hidden for the length of the tutorial. EndTutorial turns all but
        // the last entry back on.
        for (int i = 0; i < deactivateObjects.Length; i++)
        {
            deactivateObjects[i].SetActive(false);
        }
        StartCoroutine (WaitForBalloon ());
	}

	public IEnumerator WaitForBalloon ()
	{
		// Touches are ignored until the first balloon has had 0.8 seconds to appear.
		yield return new WaitForSeconds (0.8f);
		readytoNext = true;
	}

	public IEnumerator NextNode ()
	{
		// StartCoroutine runs this body synchronously up to the first yield, so the flag is
		// already false when the next touch arrives.
		readytoNext = false;
		// The current balloon is hidden before SetNextNode runs. CatSizeBalloon reads the current
		// node, so afterwards it would point at the next node's balloon.
		GameLogic.Instance.balloons [GameLogic.Instance.tutorialTexts.CatSizeBalloon ()].GetComponent<Animator> ().SetBool ("Grow", false);
		// A destination of -1 means "advance to id + 1". SetNextNode indexes the node list by
		// position, so this reaches the following node only while node ids match their list
		// positions.
		if (GameLogic.Instance.tutorialTexts.DestinationNode () != -1) {
			GameLogic.Instance.tutorialTexts.SetNextNode (GameLogic.Instance.tutorialTexts.DestinationNode ());
		} else {
			GameLogic.Instance.tutorialTexts.SetNextNode (GameLogic.Instance.tutorialTexts.TutorialNodeId () + 1);
		}
		// This wait and the second 0.4 s wait below keep touches blocked for 0.8 s in all.
		yield return new WaitForSeconds (0.4f);
		GetComponent<AudioFromAnim> ().PlayAudioSFX3 (0, 0.5f, 1.3f);
		GameLogic.Instance.balloons [GameLogic.Instance.tutorialTexts.CatSizeBalloon ()].GetComponent<Animator> ().SetBool ("Grow", true);
		GameLogic.Instance.balloons [GameLogic.Instance.tutorialTexts.CatSizeBalloon ()].transform.GetChild (0).GetComponent<EasyFontTextMesh> ().Text = GameLogic.Instance.tutorialTexts.CatNodeText ();
		SpriteRenderer[] sprites = GameLogic.Instance.balloons [GameLogic.Instance.tutorialTexts.CatSizeBalloon ()].GetComponentsInChildren<SpriteRenderer> ();
		for (int i = 0; i < sprites.Length; i++) {
			// Colour 0 gives white balloon sprites with the fixed RGB colour as the top text
			// colour. Any other value swaps the two: sprites take the fixed colour and the text
			// turns white.
			if (GameLogic.Instance.tutorialTexts.CatColorBalloon () == 0) {
				sprites [i].color = Color.white;
			} else {
				sprites [i].color = new Color (0.003921569f, 0.6745098f, 0.7921569f, 1);
			}
		}
		if (GameLogic.Instance.tutorialTexts.CatColorBalloon () == 0) {
			GameLogic.Instance.balloons [GameLogic.Instance.tutorialTexts.CatSizeBalloon ()].transform.GetChild (0).GetComponent<EasyFontTextMesh> ().FontColorTop = new Color (0f, 0.6745098f, 0.7921569f, 1);
		} else {
			GameLogic.Instance.balloons [GameLogic.Instance.tutorialTexts.CatSizeBalloon ()].transform.GetChild (0).GetComponent<EasyFontTextMesh> ().FontColorTop = Color.white;
		}
		yield return new WaitForSeconds (0.4f);
		readytoNext = true;
	}

	public IEnumerator EndTutorial ()
	{
        // Each report finishes through its callback, which only logs. The coroutine does not wait
        // for any of them.
        NPBinding.GameServices.ReportProgressWithGlobalID("Tutorial done! now it’s my turn!", 100.0, (bool _success, string _error) =>
        {
            if (_success)
                Debug.Log("Achievement finished successfully.");
            else
                Debug.Log("Fail to report progress");
        });

        // Progress is the stored count over the achievement's step count, as a percentage; for
        // example, 3 of 12 steps gives 25. The division is done in double, so a step count of zero
        // gives Infinity or NaN rather than an exception.
        double _progressPercentage = (double)EncryptedPlayerPrefs.GetInt("CatCollection") / (double) NPBinding.GameServices.GetNoOfStepsForCompletingAchievement("Now the whole gang is complete!") * 100f;
        NPBinding.GameServices.ReportProgressWithGlobalID("Now the whole gang is complete!", _progressPercentage, (bool _success, string _error) =>
        {
            if (_success)
                Debug.Log("Achievement finished successfully.");
            else
                Debug.Log("Fail to report progress");
        });

        double _progressPercentage2 = (double)EncryptedPlayerPrefs.GetInt("TotalBait") / (double)NPBinding.GameServices.GetNoOfStepsForCompletingAchievement("A worm masacre!!!") * 100f;
        NPBinding.GameServices.ReportProgressWithGlobalID("A worm masacre!!!", _progressPercentage2, (bool _success, string _error) =>
        {
            if (_success)
                Debug.Log("Achievement finished successfully.");
            else
                Debug.Log("Fail to report progress");
        });

        readytoNext = false;
		fadeBlack.SetBool ("Fade",true);
        // Stores 9 under "Tutorial", a value that none of the touch branches in this class check
        // for.
        EncryptedPlayerPrefs.SetInt("Tutorial", 9);
		GameLogic.Instance.balloons [GameLogic.Instance.tutorialTexts.CatSizeBalloon ()].GetComponent<Animator> ().SetBool ("Grow", false);
		// The one-second wait runs while fadeBlack is set to fade, so the objects reappear only
		// after it.
		yield return new WaitForSeconds (1f);
        for (int i = 0; i < deactivateObjects.Length; i++)
        {
            if (deactivateObjects[i].GetComponent<Collider2D>() != null)
            {
                deactivateObjects[i].GetComponent<Collider2D>().enabled = true;
            }
            // The last entry has its collider re-enabled but stays inactive.
            if (i != deactivateObjects.Length - 1)
            {
                deactivateObjects[i].SetActive(true);
            }
        }
        // Indexes 0 and 1 are used here and index 2 at node 27, so deactivateObjects needs at
        // least three entries. The first two must have this child layout.
        deactivateObjects[0].transform.GetChild(1).GetChild(0).GetComponent<Animator>().SetBool("Fade", true);
        deactivateObjects[0].transform.GetChild(0).GetComponent<BoxCollider2D>().enabled = true;
        deactivateObjects[1].transform.GetChild(1).GetChild(0).GetComponent<Animator>().SetBool("Fade", true);
        deactivateObjects[1].transform.GetChild(0).GetComponent<BoxCollider2D>().enabled = true;
        catButton.GetComponent<BoxCollider2D> ().enabled = true;
		catButton.transform.parent.GetChild (2).gameObject.SetActive (true);
		catButton.transform.parent.GetChild (1).GetChild (0).GetChild (1).gameObject.SetActive (true);
		fadeBlack.SetBool ("Fade", false);
		yield return new WaitForSeconds (0.5f);
		// Deactivating the object fires OnDisable, which unhooks the touch handler. This is the
		// last step, so the coroutine stopping along with it loses nothing.
		this.gameObject.SetActive (false);
	}
		
	void On_TouchStart (Gesture gesture)
	{
		// Branches are checked in order. Nodes with a destination of -1 or -2 fall through to the
		// node id checks, and a node id with no branch below ignores the touch.
		if (readytoNext && GameLogic.Instance.tutorialTexts.DestinationNode () != -1 && GameLogic.Instance.tutorialTexts.DestinationNode() != -2) {
			StartCoroutine (NextNode ());
        }else if (readytoNext && GameLogic.Instance.tutorialTexts.TutorialNodeId() == 13)
        {
            // Nodes 13 and 15 repeat their setup on every further touch, and re-enabling objects
            // that are already enabled changes nothing.
            catButton.GetComponent<BoxCollider2D>().enabled = true;
            circleSelect.gameObject.SetActive(true);
            arrowSelect.gameObject.SetActive(true);
        }else if (readytoNext && GameLogic.Instance.tutorialTexts.TutorialNodeId() == 15)
        {
            rodButton.GetComponent<BoxCollider2D>().enabled = true;
            rodButton.transform.GetChild(0).gameObject.SetActive(true);
            rodButton.transform.GetChild(1).gameObject.SetActive(true);
        }else if(readytoNext && GameLogic.Instance.tutorialTexts.TutorialNodeId() == 17)
        {
            // Node 17 unlocks the basic rod button only while no "Tutorial" key has been stored.
            if (!EncryptedPlayerPrefs.HasKey("Tutorial"))
            {
                basicRodButton.GetComponent<BoxCollider2D>().enabled = true;
                basicRodButton.transform.GetChild(7).gameObject.SetActive(true);
            }
        }else if (readytoNext && GameLogic.Instance.tutorialTexts.TutorialNodeId() == 21 && EncryptedPlayerPrefs.GetInt ("Tutorial") == 1)
        {
			// Runs once, because it moves "Tutorial" from 1 to 2 and adds 1000 coins. A later
			// touch on node 21 falls to the next branch, which acts only when the value is 3.
			if (EncryptedPlayerPrefs.GetInt ("Tutorial") == 1) {
				CoinParticle.particlePosition = transform.position;
				storeCount.SetBool ("Enter", true);
				CoinParticle.CallNonStaticEmission (10, 1);
                GetComponent<AudioFromAnim> ().PlayAudioSFX2 (1, 1f);
				EncryptedPlayerPrefs.SetInt ("Tutorial", 2);
				EncryptedPlayerPrefs.SetInt ("coin_currency_ID", EncryptedPlayerPrefs.GetInt ("coin_currency_ID") + 1000);
				basicLineButton.transform.GetChild (7).gameObject.SetActive (true);
				basicLineButton.GetComponent<BoxCollider2D> ().enabled = true;
				GameLogic.Instance.balloons [GameLogic.Instance.tutorialTexts.CatSizeBalloon ()].GetComponent<Animator> ().SetBool ("Grow", false);
			}
		}else if (readytoNext && GameLogic.Instance.tutorialTexts.TutorialNodeId() == 21)
        {
			if (EncryptedPlayerPrefs.GetInt ("Tutorial") == 3) {
				basicLineButton.transform.GetChild (7).gameObject.SetActive (true);
				basicLineButton.GetComponent<BoxCollider2D> ().enabled = true;
				GameLogic.Instance.balloons [GameLogic.Instance.tutorialTexts.CatSizeBalloon ()].GetComponent<Animator> ().SetBool ("Grow", false);
			}
		}else if (readytoNext && GameLogic.Instance.tutorialTexts.TutorialNodeId() == 24)
        {
            // The bait button opens at node 24 only once "Tutorial" equals 4.
            if (EncryptedPlayerPrefs.GetInt("Tutorial") == 4)
            {
                basicBaitButton.GetComponent<BoxCollider2D>().enabled = true;
                basicBaitButton.transform.GetChild(11).gameObject.SetActive(true);
            }
        }else if (readytoNext && GameLogic.Instance.tutorialTexts.TutorialNodeId() == 26 && !minigameActivated)
        {
            // Sets phase 3 on the cat button before showing the selection markers.
            catButton.GetComponent<CatsButton>().phase = 3;
            circleSelect.gameObject.SetActive(true);
            arrowSelect.gameObject.SetActive(true);
            minigameActivated = true;
        }else if (readytoNext && GameLogic.Instance.tutorialTexts.TutorialNodeId() == 27)
        {
            deactivateObjects[2].GetComponent<LevelButton>().CheckLevelUp();
        }else if (readytoNext && GameLogic.Instance.tutorialTexts.TutorialNodeId() == 33)
        {
            // EndTutorial sets readytoNext false before its first yield, so repeated touches on
            // node 33 start it only once.
            StartCoroutine(EndTutorial());
        }
	}

	void OnDisable()
	{
		// Unhooked in both OnDisable and OnDestroy. Removing a handler that is not attached has no
		// effect.
		EasyTouch.On_TouchStart -= On_TouchStart;
	}
	
	void OnDestroy()
	{
		EasyTouch.On_TouchStart -= On_TouchStart;
	}
}
