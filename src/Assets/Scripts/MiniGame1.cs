/*
 * Runs a tap-and-swipe fishing minigame in two modes: fishId below
 * GameLogic.Instance.fishes.Count, and fishId at or past it, which uses randomJumps, the buoy and
 * the cat's own jumps. OnEnable reads the slot's difficulty, dresses three copies of the fish from
 * the fish data, subscribes to EasyTouch events and starts the StartGame countdown. StartGame then
 * runs MoveFish every 0.02 s, which drifts the fish right, frames camera and mountains by the
 * fish's x, and feeds a stage number to the Level setter, which can start fish jumps or show the
 * buoy. Taps pull the fish left and win at x 1.316, and swipes must match the arrow set by
 * JumpStarted, CatArrow or WaitForNextAction. Misses run Fail, which drags the fish to
 * losePosition, and reaching the right limit or running out of line life leads to HeartsOff and
 * the exit coroutine.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Collections.Generic;
using VoxelBusters.NativePlugins;

/// <summary>
/// Field values persist across disable and enable, so OnEnable resets the counters and flags the
/// round depends on, and OnDisable clears the sprites, scales and flips that OnEnable filled in.
/// </summary>
public class MiniGame1 : MonoBehaviour
{
	/// <summary>
	/// Time.time of the last empty-space touch while the stored Tutorial value is 9; MoveFish shows
	/// the tap hint again once 2 seconds pass after it.
	/// </summary>
	private float timetoclick;
	/// <summary>
	/// Overwritten in OnEnable with bgCamera's starting size; it is the upper clamp for every zoom
	/// in MoveFish and the target that ZoomOut eases back to.
	/// </summary>
	public float orthoSize;
	/// <summary>
	/// Pending jumps or swipes; in the first mode it counts fish jumps left (set in Level,
	/// decremented in JumpEnded), in the second it counts cat jumps granted by the first correct
	/// swipe and reduced by each later correct swipe.
	/// </summary>
	private int jumpNumber;
	[HideInInspector]
	public int difficulty;
	public int catSlot;
	public int fishId;
	public int lineHealth;
	/// <summary>
	/// Index 0 to 3 into arrowPositions and arrowRotations; On_SwipeEnd compares it with the swipe
	/// direction cast to int, so both arrays must follow the order of that enum's values.
	/// </summary>
	private int randomSide;
	/// <summary>
	/// Backing store for Level; OnDisable writes it directly to 0 so that no jump logic in the
	/// setter runs during teardown.
	/// </summary>
	private int level;
	private float fishSpeed = 1;
	/// <summary>
	/// True while an arrow waits for a swipe; On_TouchStart ignores taps for pulling while it is
	/// set, and a win sets it to lock out further input.
	/// </summary>
	public bool swipe;
	/// <summary>
	/// Allows one swipe per shown arrow; every arrow-showing method clears it, and JumpEnded and
	/// CatJump read it to tell whether the player swiped at all.
	/// </summary>
	private bool didSwipe;
	/// <summary>
	/// Leftward step the fish makes per accepted tap and per correct swipe in the first mode.
	/// </summary>
	private Vector3 tapValue;
	public GameObject pauseButton;
	public GameObject heartsMiniGame;
	public GameObject fishCaptureBanner;
	public GameObject yesQuitMiniGame;
	public Transform mountains1;
	Vector3 mountains1Position;
	public Transform mountains2;
	Vector3 mountains2Position;
	public Transform fish;
	public Transform fishBanner;
	private Transform catFish;
	public EasyFontTextMesh readyText;
	public Animator cat;
	public Camera bgCamera;
	public SpriteRenderer arrowMiniGame;
	public Transform touchAnimation;
	public Vector3[] arrowPositions;
	public Vector3[] arrowRotations;
	public Sprite[] climateImages;
	/// <summary>
	/// Point that Fail drags the fish toward after a miss; it is set just before each
	/// InvokeRepeating of Fail.
	/// </summary>
	Vector3 losePosition;
	/// <summary>
	/// Restarted on every tap, so the cat drops back to Level 0 only after 1/3 s with no taps.
	/// </summary>
	IEnumerator setIdle;
	IEnumerator cameraReposition;
	/// <summary>
	/// Extra drift speed added to fishSpeed; MoveFish adds 0.01 per tick after using it, and a tap
	/// resets it to 0. Because MoveFish evaluates Level before adding, the Level setter's accFactor
	/// == 0 test passes only on the first tick after a tap.
	/// </summary>
	float accFactor;
	public LineBehaviour line;
	/// <summary>
	/// Counts fish child slots beyond the fish's partName array; each is renamed extraPart0,
	/// extraPart1 and so on.
	/// </summary>
	private int extraParts;
	/// <summary>
	/// Set by StartGame after GO; taps move the fish only once it is true.
	/// </summary>
	private bool start;
	/// <summary>
	/// Time.time of the previous tap, used to tell single taps from rapid tapping for the sound
	/// choice.
	/// </summary>
	private float time;
	public Animator tapTutorial;
	IEnumerator showTap;
	private bool newFish;
	/// <summary>
	/// Zero in the first mode; 5 to 7 in the second, where it is both the number of stages across
	/// 6.904 units of travel and the stage value that counts as the win zone.
	/// </summary>
	private int randomJumps;
	public GameObject buoy;
	/// <summary>
	/// In the second mode, the first correct swipe on the buoy sets this and grants 1 to 3 cat
	/// jumps; later correct swipes play poses instead.
	/// </summary>
	private bool jumped;
	ParticleSystem tears;
	ParticleSystem.EmissionModule tearsEmission;
	/// <summary>
	/// Camera size and local y captured when a cat jump starts; CameraZoomOut interpolates away
	/// from and back to these values.
	/// </summary>
	private float orthographicStart;
	private float bgCameraStart;
	public Animator splashCat;
	/// <summary>
	/// Pose ids drawn without repetition by correct swipes during a cat jump sequence; JumpEnded
	/// refills it to all three.
	/// </summary>
	List<int> poses = new List<int>() { 1, 2, 3};

	/// <summary>
	/// Stage of the fish along its track, higher as it is pulled left; writing a new value can
	/// start the next jump phase. MoveFish is the only caller that writes it.
	/// </summary>
	private int Level
	{
		get
		{
			return level;
		}
		set
		{
			// Only a change of stage acts, so the many MoveFish ticks spent inside one stage do
			// nothing here.
			if (level != value)
			{
				if (GameLogic.Instance.fishes.Count > fishId)
				{
					// First mode: a jump starts only on the first tick after a tap (accFactor 0),
					// never in stage 4 where the fish sits at or left of 1.316 and the tap wins,
					// and never with no line life left.
					if (accFactor == 0 && value != 4 && lineHealth != 0)
					{
						if (value != 0)
						{
							// With Tutorial at 9, difficulty 1 gives 0 or 1 jumps (Random.Range's
							// int upper bound is exclusive) and higher difficulty gives 1 to
							// difficulty, e.g. difficulty 3 gives 1, 2 or 3; otherwise exactly one
							// jump.
							if (EncryptedPlayerPrefs.GetInt("Tutorial") == 9)
							{
								if (difficulty == 1)
								{
									jumpNumber = Random.Range(0, 2);
								}
								else
								{
									jumpNumber = Random.Range(1, difficulty + 1);
								}
							}
							else
							{
								jumpNumber = 1;
							}
							// The fish animator gets a random difficulty 1 to difficulty for its
							// jump; JumpStarted, JumpEnded and the arrow logic follow from that
							// animation.
							fish.GetComponent<Animator>().SetInteger("difficulty", Random.Range(1, difficulty + 1));
							fish.GetComponent<Animator>().SetTrigger("Jump");
							GetComponent<AudioFromAnim>().StopAudioLoop();
							// Drift pauses while the fish jumps; JumpEnded restarts MoveFish once
							// jumpNumber runs out.
							CancelInvoke("MoveFish");
						}
					}
				}
				else
				{
					// Second mode: any change to a stage other than the win stage randomJumps,
					// with life left, shows the buoy if it is hidden and clears jumpNumber and
					// jumped for a fresh swipe round.
					if (accFactor == 0 && value != randomJumps && lineHealth != 0)
					{
						if (value != 0)
						{
							if (!buoy.activeSelf)
							{
								jumpNumber = 0;
								jumped = false;
								buoy.SetActive(true);
							}
						}
					}
				}
				// Stored after the checks so that the comparison above is always against the
				// previous stage.
				level = value;
			}
		}
	}

	void OnEnable()
	{
		// Rest positions of both mountain layers; MoveFish offsets from them and ZoomOut returns
		// to them.
		mountains1Position = mountains1.localPosition;
		mountains2Position = mountains2.localPosition;
		orthoSize = bgCamera.orthographicSize;
		difficulty = EncryptedPlayerPrefs.GetInt("PossibleLevelFish" + catSlot);
		randomJumps = 0;
		// Found by fixed child indexes, so the cat's hierarchy must keep this shape.
		tears = cat.transform.GetChild(5).GetChild(4).GetComponent<ParticleSystem>();
		tearsEmission = tears.emission;

		if (GameLogic.Instance.fishes.Count > fishId)
		{
			// First mode, e.g. difficulty 2: tapValue = 1.306 / 18 ≈ 0.0726 per tap. In fishSpeed
			// the difficulty cancels, 1.311 / (9d) × 0.8d = 1.311 × 0.8 / 9 ≈ 0.1165 units per
			// second for any difficulty.
			tapValue = new Vector3(1.306f / (9 * difficulty), 0, 0);
			fishSpeed = 1.311f / (9 * difficulty) * (0.8f * difficulty);
		}
		else
		{
			// Second mode, e.g. randomJumps 5 and difficulty 1: tapValue and fishSpeed are both
			// 6.904 / 5 / 12 ≈ 0.1151, so one stage of 1.3808 units needs 12 taps at difficulty 1.
			randomJumps = Random.Range(5, 8);
			tapValue = new Vector3(6.904f / randomJumps / (12 * difficulty), 0, 0);
			fishSpeed = 6.904f / randomJumps / (12 * difficulty);
			if (EncryptedPlayerPrefs.GetInt("CatSelected" + catSlot) != 7)
			{
				tearsEmission.rateOverTime = 4;
			}
		}
		// Removed again in OnDisable, OnDestroy and at every game end so that stale handlers stop
		// touching this object.
		EasyTouch.On_TouchStart += On_TouchStart;
		EasyTouch.On_SwipeEnd += On_SwipeEnd;

		StartCoroutine(StartGame());
		// Created now so that the first tap's StopCoroutine has an existing reference to stop.
		setIdle = SetIdle();
		catFish = cat.transform.GetChild(9);
		start = false;
		swipe = false;
		extraParts = 0;
		newFish = false;

		// The hint coroutine is only created here; taps and jumps later stop and restart it to
		// reset its 0.5 s delay.
		if (EncryptedPlayerPrefs.GetInt("Tutorial") != 9)
		{
			tapTutorial.gameObject.SetActive(true);
			showTap = ShowTap();
		}

		// Hides every sibling of fishBanner except index 0, and the second mode re-enables one of
		// them below.
		for (int i = 1; i < fishBanner.transform.parent.childCount; i++)
		{
			fishBanner.transform.parent.GetChild(i).gameObject.SetActive(false);
		}

		// Copies each part's name, position, sprite, sorting order and flip into three parallel
		// hierarchies: the swimming fish, the capture banner and the fish held by the cat.
		if (fishId < GameLogic.Instance.fishes.Count)
		{
			for (int i = 0; i < fish.GetChild(3).GetChild(0).childCount; i++)
			{
				if (i < GameLogic.Instance.fishes[fishId].partName.Length)
				{
					fish.transform.GetChild(3).GetChild(0).GetChild(i).name = GameLogic.Instance.fishes[fishId].partName[i];
					fishBanner.transform.GetChild(i).name = GameLogic.Instance.fishes[fishId].partName[i];
					catFish.transform.GetChild(2).GetChild(0).GetChild(i).name = GameLogic.Instance.fishes[fishId].partName[i];

					catFish.transform.GetChild(2).GetChild(0).GetChild(i).localScale = Vector3.one;

					// One specific part of one fish gets a fixed scale of 1.204 on all three
					// copies; every other part keeps the Vector3.one set just above on the cat
					// copy.
					if (fishId == 59 && i == 3)
					{
						fish.transform.GetChild(3).GetChild(0).GetChild(i).localScale = new Vector3(1.204f, 1.204f, 1f);
						fishBanner.transform.GetChild(i).localScale = new Vector3(1.204f, 1.204f, 1f);
						catFish.transform.GetChild(2).GetChild(0).GetChild(i).localScale = new Vector3(1.204f, 1.204f, 1);
					}

					fish.transform.GetChild(3).GetChild(0).GetChild(i).localPosition = GameLogic.Instance.fishes[fishId].assetsPositions[i];
					fishBanner.transform.GetChild(i).localPosition = GameLogic.Instance.fishes[fishId].assetsPositions[i];
					catFish.transform.GetChild(2).GetChild(0).GetChild(i).localPosition = GameLogic.Instance.fishes[fishId].assetsPositions[i];
					fish.transform.GetChild(3).GetChild(0).GetChild(i).GetComponent<SpriteRenderer>().sprite = GameLogic.Instance.fishes[fishId].sprites[i];
					fishBanner.transform.GetChild(i).GetComponent<SpriteRenderer>().sprite = GameLogic.Instance.fishes[fishId].sprites[i];
					catFish.transform.GetChild(2).GetChild(0).GetChild(i).GetComponent<SpriteRenderer>().sprite = GameLogic.Instance.fishes[fishId].sprites[i];
					// Each copy offsets the fish's own sort layer by its own base (+32, +11, +31)
					// so the parts layer correctly within their scene.
					fish.transform.GetChild(3).GetChild(0).GetChild(i).GetComponent<SpriteRenderer>().sortingOrder = GameLogic.Instance.fishes[fishId].sortLayer[i] + 32;
					fishBanner.transform.GetChild(i).GetComponent<SpriteRenderer>().sortingOrder = GameLogic.Instance.fishes[fishId].sortLayer[i] + 11;
					catFish.transform.GetChild(2).GetChild(0).GetChild(i).GetComponent<SpriteRenderer>().sortingOrder = GameLogic.Instance.fishes[fishId].sortLayer[i] + 31;
					// Mirrored fish flip only parts whose name contains Right; the else branch
					// clears flipX because these objects are reused from the previous fish.
					if (GameLogic.Instance.fishes[fishId].isMirrored && GameLogic.Instance.fishes[fishId].partName[i].Contains("Right"))
					{
						fish.transform.GetChild(3).GetChild(0).GetChild(i).GetComponent<SpriteRenderer>().flipX = true;
						fishBanner.transform.GetChild(i).GetComponent<SpriteRenderer>().flipX = true;
						catFish.transform.GetChild(2).GetChild(0).GetChild(i).GetComponent<SpriteRenderer>().flipX = true;
					}
					else
					{
						fish.transform.GetChild(3).GetChild(0).GetChild(i).GetComponent<SpriteRenderer>().flipX = false;
						fishBanner.transform.GetChild(i).GetComponent<SpriteRenderer>().flipX = false;
						catFish.transform.GetChild(2).GetChild(0).GetChild(i).GetComponent<SpriteRenderer>().flipX = false;
					}
				}
				else
				{
					// Slots with no part data are renamed, and only the first of them, extraPart0,
					// is moved to the fish's mouth position.
					if (extraParts == 0)
					{
						fish.transform.GetChild(3).GetChild(0).GetChild(i).localPosition = GameLogic.Instance.fishes[fishId].mouthPosition;
						fishBanner.transform.GetChild(i).localPosition = GameLogic.Instance.fishes[fishId].mouthPosition;
						catFish.transform.GetChild(2).GetChild(0).GetChild(i).localPosition = GameLogic.Instance.fishes[fishId].mouthPosition;
					}
					fish.transform.GetChild(3).GetChild(0).GetChild(i).name = "extraPart" + extraParts;
					fishBanner.transform.GetChild(i).name = "extraPart" + extraParts;
					catFish.transform.GetChild(2).GetChild(0).GetChild(i).name = "extraPart" + extraParts;
					extraParts++;
				}
			}
		}
		else
		{
			// Second mode shows the banner sibling at fishId − Count + 1, e.g. fishId equal to
			// Count shows child 1, since child 0 is never hidden here.
			fishBanner.transform.parent.GetChild(fishId - GameLogic.Instance.fishes.Count + 1).gameObject.SetActive(true);
		}

		if (PlayerPrefs.GetInt("SFX") == 1)
		{
			Camera.main.GetComponents<AudioSource>()[0].volume = 0.3f;
		}

		// Background music changes only when the music pref is 1: sound[0] in the first mode,
		// sound[8] set to loop in the second.
		if (fishId < GameLogic.Instance.fishes.Count)
		{
			if (PlayerPrefs.GetInt("music") == 1)
			{
				Camera.main.transform.GetChild(0).GetComponent<AudioSource>().Stop();
				Camera.main.transform.GetChild(0).GetComponent<AudioSource>().pitch = 1;
				Camera.main.transform.GetChild(0).GetComponent<AudioSource>().clip = GetComponent<AudioFromAnim>().sound[0];
				Camera.main.transform.GetChild(0).GetComponent<AudioSource>().Play();
			}

			fishCaptureBanner.transform.GetChild(4).GetComponent<EasyFontTextMesh>().Text = LocalizationText.GetText("FishName" + fishId);
			// ActualClimate is used 1-based, so it must lie between 1 and climateImages.Length.
			fishCaptureBanner.transform.GetChild(7).GetComponent<SpriteRenderer>().sprite = climateImages[EncryptedPlayerPrefs.GetInt("ActualClimate") - 1];
			fishCaptureBanner.transform.GetChild(8).GetComponent<EasyFontTextMesh>().Text = LocalizationText.GetText("FishDescription" + fishId);
		}
		else
		{
			if (PlayerPrefs.GetInt("music") == 1)
			{
				Camera.main.transform.GetChild(0).GetComponent<AudioSource>().Stop();
				Camera.main.transform.GetChild(0).GetComponent<AudioSource>().pitch = 1;
				Camera.main.transform.GetChild(0).GetComponent<AudioSource>().clip = GetComponent<AudioFromAnim>().sound[8];
				Camera.main.transform.GetChild(0).GetComponent<AudioSource>().loop = true;
				Camera.main.transform.GetChild(0).GetComponent<AudioSource>().Play();
			}

			fishCaptureBanner.transform.GetChild(4).GetComponent<EasyFontTextMesh>().Text = LocalizationText.GetText("LegendName" + (fishId - GameLogic.Instance.fishes.Count));
			fishCaptureBanner.transform.GetChild(7).GetComponent<SpriteRenderer>().sprite = climateImages[EncryptedPlayerPrefs.GetInt("ActualClimate") - 1];
			fishCaptureBanner.transform.GetChild(8).GetComponent<EasyFontTextMesh>().Text = LocalizationText.GetText("LegendDescription" + (fishId - GameLogic.Instance.fishes.Count));
		}

		fish.GetComponent<Animator>().SetBool("Pulling", false);

		// FishNumbers holds one digit per fishId, the best difficulty caught, with '0' meaning
		// never caught; the string must be at least fishId + 1 long.
		char[] fishNumbers = EncryptedPlayerPrefs.GetString("FishNumbers").ToCharArray();
		// Stored digit nonzero and below difficulty gives Ok plus BiggerFish (e.g. stored 2,
		// difficulty 3); stored digit at or above difficulty gives Sell plus ThisAgain; '0' marks
		// a new fish and sets newFish for the win path.
		if (difficulty > char.GetNumericValue(fishNumbers[fishId]) && fishNumbers[fishId] != '0')
		{
			fishCaptureBanner.transform.GetChild(0).GetChild(0).GetComponent<EasyFontTextMesh>().Text = LocalizationText.GetText("Ok");
			fishCaptureBanner.transform.GetChild(1).GetComponent<EasyFontTextMesh>().Text = LocalizationText.GetText("BiggerFish");
		}
		else if (difficulty <= char.GetNumericValue(fishNumbers[fishId]) && fishNumbers[fishId] != '0')
		{
			fishCaptureBanner.transform.GetChild(0).GetChild(0).GetComponent<EasyFontTextMesh>().Text = LocalizationText.GetText("Sell");
			fishCaptureBanner.transform.GetChild(1).GetComponent<EasyFontTextMesh>().Text = LocalizationText.GetText("ThisAgain");
		}
		else
		{
			newFish = true;
			fishCaptureBanner.transform.GetChild(0).GetChild(0).GetComponent<EasyFontTextMesh>().Text = LocalizationText.GetText("Ok");
			fishCaptureBanner.transform.GetChild(1).GetComponent<EasyFontTextMesh>().Text = LocalizationText.GetText("NewFish");
		}

		// All three stars are dimmed to alpha 0.3 first, then the first difficulty of them are
		// made opaque, e.g. difficulty 2 shows two bright and one dim.
		for (int i = 0; i < 3; i++)
		{
			fishCaptureBanner.transform.GetChild(10).GetChild(i).GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0.3f);
		}

		for (int i = 0; i < difficulty; i++)
		{
			fishCaptureBanner.transform.GetChild(10).GetChild(i).GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1);
		}
	}

	/// <summary>
	/// Repeated every 0.02 s after a win: eases camera size back to orthoSize (never below 3.72),
	/// slerps the camera to its origin and moves the mountains to their rest x at 2 units per
	/// second, snapping each value once it is within 0.005.
	/// </summary>
	void ZoomOut()
	{
		if (!Approximately(bgCamera.orthographicSize, orthoSize, 0.005f))
		{
			bgCamera.orthographicSize = Mathf.Clamp(Mathf.Lerp(bgCamera.orthographicSize, orthoSize, Time.deltaTime * 2), 3.72f, orthoSize);
		}
		else
		{
			bgCamera.orthographicSize = orthoSize;
		}

		if (!Approximately(bgCamera.transform.localPosition.x, 0, 0.005f) || !Approximately(bgCamera.transform.localPosition.y, 0, 0.005f))
		{
			bgCamera.transform.localPosition = Vector3.Slerp(bgCamera.transform.localPosition, Vector3.zero, Time.deltaTime * 2);
		}
		else
		{
			bgCamera.transform.localPosition = new Vector3(0, 0, 0);
		}

		if (!Approximately(mountains1.transform.localPosition.x, mountains1Position.x, 0.005f))
		{
			mountains1.transform.localPosition = Vector3.MoveTowards(mountains1.transform.localPosition, new Vector3(mountains1Position.x, mountains1.transform.localPosition.y, 0), Time.deltaTime * 2);
		}
		else
		{
			mountains1.transform.localPosition = new Vector3(mountains1Position.x, mountains1.transform.localPosition.y, 0);
		}

		if (!Approximately(mountains2.transform.localPosition.x, mountains2Position.x, 0.005f))
		{
			mountains2.transform.localPosition = Vector3.MoveTowards(mountains2.transform.localPosition, new Vector3(mountains2Position.x, mountains2.transform.localPosition.y, 0), Time.deltaTime * 2);
		}
		else
		{
			mountains2.transform.localPosition = new Vector3(mountains2Position.x, mountains2.transform.localPosition.y, 0);
		}
	}

	IEnumerator StartGame()
	{
		readyText.gameObject.SetActive(true);
		readyText.Text = "READY?";

		yield return new WaitForSeconds(0.1f);

		// reduce is heart count minus the stored life of the selected line; that many hearts are
		// tinted from the top down, e.g. 5 hearts with 3 life left tints hearts 4 and 3.
		var reduce = lineHealth - EncryptedPlayerPrefs.GetInt("Slot" + catSlot + "LineLife" + EncryptedPlayerPrefs.GetInt("SlotSelectedLine" + catSlot));
		if (reduce != 0)
		{
			for (int i = lineHealth - 1; i >= 0; i--)
			{
				if (reduce == 0)
				{
					break;
				}
				heartsMiniGame.transform.GetChild(i).GetComponent<SpriteRenderer>().color = new Color(0, 0.6156863f, 0.7803922f);
				reduce--;
			}
		}

		// Fades the hearts in one by one over 0.9 s in total.
		for (int i = 0; i < lineHealth; i++)
		{
			heartsMiniGame.transform.GetChild(i).GetComponent<Animator>().SetBool("Fade", true);
			yield return new WaitForSeconds(0.9f / lineHealth);
		}

		// From here on lineHealth is the stored remaining life rather than the number of hearts.
		lineHealth = EncryptedPlayerPrefs.GetInt("Slot" + catSlot + "LineLife" + EncryptedPlayerPrefs.GetInt("SlotSelectedLine" + catSlot));

		if (EncryptedPlayerPrefs.GetInt("Tutorial") == 9)
		{
			pauseButton.GetComponent<Animator>().SetBool("Fade", true);
		}

		readyText.Text = "GO!";

		yield return new WaitForSeconds(0.75f);

		readyText.gameObject.SetActive(false);

		// MoveFish starts only after GO, and start then lets taps pull the fish.
		InvokeRepeating("MoveFish", 0, 0.02f);

		start = true;

		if (EncryptedPlayerPrefs.GetInt("Tutorial") != 9)
		{
			tapTutorial.SetBool("Enter", true);
		}
		else
		{
			pauseButton.GetComponent<CircleCollider2D>().enabled = true;
		}
	}

	/// <summary>
	/// After 0.5 s recentres the hint, sets it to TAP! and replays its animation; callers restart
	/// it to push that delay back.
	/// </summary>
	IEnumerator ShowTap()
	{
		yield return new WaitForSeconds(0.5f);
		tapTutorial.transform.localPosition = Vector3.zero;
		tapTutorial.GetComponent<EasyFontTextMesh>().Text = "TAP!";
		tapTutorial.Play("TapStayout", 0, 0);
		tapTutorial.SetBool("Enter", true);
	}

	/// <summary>
	/// Each step resets the camera parent to (0, 0, -10) and adds an x jitter of up to ±0.1, then
	/// waits 0.05 s; five steps from a tap last about 0.25 s and the parent is left reset at the
	/// end.
	/// </summary>
	IEnumerator CameraVibrate(int times)
	{
		for (int i = 0; i < times; i++)
		{
			bgCamera.transform.parent.localPosition = new Vector3(0, 0, -10);
			bgCamera.transform.parent.localPosition = new Vector3(bgCamera.transform.parent.localPosition.x + UnityEngine.Random.Range(-0.1f, 0.1f), bgCamera.transform.parent.localPosition.y, -10);
			yield return new WaitForSeconds(0.05f);
		}
		bgCamera.transform.parent.localPosition = new Vector3(0, 0, -10);
	}

	/// <summary>
	/// Stops the looping pull sound and idles the cat 1/3 s after the last tap.
	/// </summary>
	IEnumerator SetIdle()
	{
		yield return new WaitForSeconds(1f / 3);

		GetComponent<AudioFromAnim>().StopAudioLoop();
		cat.SetInteger("Level", 0);
	}

	/// <summary>
	/// Accepts one single-finger swipe per arrow while an arrow is shown.
	/// </summary>
	void On_SwipeEnd(Gesture gesture)
	{
		if (gesture.fingerIndex == 0 && gesture.touchCount == 1 && swipe && !didSwipe)
		{
			// Nonzero accFactor keeps the Level setter from starting another jump on the next
			// MoveFish tick.
			accFactor = 0.01f;
			didSwipe = true;
			// Correct direction: in the first mode the fish is pulled one tapValue and normal time
			// restored after JumpStarted's slow motion.
			if ((int)gesture.swipe == randomSide)
			{
				if (GameLogic.Instance.fishes.Count > fishId)
				{
					Time.timeScale = 1;
					fish.transform.localPosition -= tapValue;
				}
				else
				{
					// Second mode: the first correct swipe grants 1 to 3 cat jumps used by
					// CatJump; each later one plays an unused pose, uses up a jump and plays the
					// level-up effect with 6 particles.
					if (!jumped)
					{
						jumped = true;
						jumpNumber = Random.Range(1, 4);
					}
					else
					{
						var selection = Random.Range(0, poses.Count);
						cat.SetInteger("Pose", poses[selection]);
						poses.RemoveAt(selection);
						cat.transform.parent.GetComponent<Animator>().SetTrigger("Pose");
						jumpNumber -= 1;
						cat.transform.GetChild(10).GetComponent<Animator>().SetTrigger("LVLUP");
						cat.transform.GetChild(10).GetComponent<ParticleSystem>().Emit(6);
					}
				}
				arrowMiniGame.color = new Color(0, 0.8823529f, 0.8352941f);

				arrowMiniGame.transform.parent.GetComponent<Animator>().SetBool("Enter", false);

				arrowMiniGame.transform.parent.GetComponent<Animator>().SetTrigger("Correct");
				GetComponent<AudioFromAnim>().PlayAudioSFX(3, 1f);
			}
			else
			{
				arrowMiniGame.color = new Color(1, 0.4196079f, 0.4980392f);
				GetComponent<AudioFromAnim>().PlayAudioSFX(1, 1f);
				GetComponent<AudioFromAnim>().PlayAudioSFX2(2, 0.3f);
				if (GameLogic.Instance.fishes.Count <= fishId)
				{
					DissappearArrow();
				}
				else
				{
					cat.SetBool("Damage", true);
				}

				// First mode: the jump chain ends, and with Tutorial at 9 one life is lost both in
				// memory and in the stored line life before the heart at the new count is tinted;
				// otherwise the top heart is tinted without losing life. The fish is then dragged
				// 1.306 units right.
				if (GameLogic.Instance.fishes.Count > fishId)
				{
					jumpNumber = 0;

					if (EncryptedPlayerPrefs.GetInt("Tutorial") == 9)
					{
						lineHealth -= 1;
						EncryptedPlayerPrefs.SetInt("Slot" + catSlot + "LineLife" + EncryptedPlayerPrefs.GetInt("SlotSelectedLine" + catSlot), EncryptedPlayerPrefs.GetInt("Slot" + catSlot + "LineLife" + EncryptedPlayerPrefs.GetInt("SlotSelectedLine" + catSlot)) - 1);
						heartsMiniGame.transform.GetChild(lineHealth).GetComponent<SpriteRenderer>().color = new Color(0, 0.6156863f, 0.7803922f);
					}
					else
					{
						heartsMiniGame.transform.GetChild(lineHealth - 1).GetComponent<SpriteRenderer>().color = new Color(0, 0.6156863f, 0.7803922f);
					}
					losePosition = new Vector3(fish.transform.localPosition.x + 1.306f, fish.transform.localPosition.y, fish.transform.localPosition.z);
				}
				else
				{
					// Second mode: during a granted jump sequence the penalty is the same and the
					// drag is one stage width, e.g. 6.904 / 5 = 1.3808 for 5 stages; with no jumps
					// pending losePosition is the fish's own spot, so Fail finishes on its first
					// call.
					if (jumpNumber != 0)
					{
						losePosition = new Vector3(fish.transform.localPosition.x + 6.904f / randomJumps, fish.transform.localPosition.y, fish.transform.localPosition.z);
						jumpNumber = 0;

						if (EncryptedPlayerPrefs.GetInt("Tutorial") == 9)
						{
							lineHealth -= 1;
							EncryptedPlayerPrefs.SetInt("Slot" + catSlot + "LineLife" + EncryptedPlayerPrefs.GetInt("SlotSelectedLine" + catSlot), EncryptedPlayerPrefs.GetInt("Slot" + catSlot + "LineLife" + EncryptedPlayerPrefs.GetInt("SlotSelectedLine" + catSlot)) - 1);
							heartsMiniGame.transform.GetChild(lineHealth).GetComponent<SpriteRenderer>().color = new Color(0, 0.6156863f, 0.7803922f);
						}
						else
						{
							heartsMiniGame.transform.GetChild(lineHealth - 1).GetComponent<SpriteRenderer>().color = new Color(0, 0.6156863f, 0.7803922f);
						}
					}
					else
					{
						losePosition = fish.transform.localPosition;
					}
				}

				GetComponent<AudioFromAnim>().PlayAudioSFX(6, 1f);
				accFactor = accFactor + 0.01f;
				Time.timeScale = 1;
				// Fail then runs repeatedly until the fish reaches losePosition, and stops itself
				// there.
				InvokeRepeating("Fail", 0f, 0.002f);
			}
			if (EncryptedPlayerPrefs.GetInt("Tutorial") != 9)
			{
				tapTutorial.SetBool("Enter", false);
			}
		}
	}

	/// <summary>
	/// Shows a new random arrow for each granted cat jump and waits until that arrow was swiped and
	/// its animator reached ArrowStayOut, or the cat's Jump bool turned off; correct swipes reduce
	/// jumpNumber and a wrong one zeroes it, which ends the loop.
	/// </summary>
	IEnumerator WaitForNextAction()
	{
		while (cat.GetComponent<Animator>().GetBool("Jump") && jumpNumber > 0)
		{
			arrowMiniGame.color = Color.white;
			didSwipe = false;
			randomSide = Random.Range(0, 4);
			arrowMiniGame.transform.localPosition = arrowPositions[randomSide];
			arrowMiniGame.transform.localEulerAngles = arrowRotations[randomSide];
			arrowMiniGame.transform.parent.GetComponent<Animator>().SetBool("Enter", true);
			swipe = true;
			yield return new WaitUntil(() => (didSwipe && arrowMiniGame.transform.parent.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("ArrowStayOut")) || cat.GetComponent<Animator>().GetBool("Jump") == false);
		}
	}

	void On_TouchStart(Gesture gesture)
	{
		// Touches on empty space while the cat's miniGame parameter is nonzero emit one touch
		// particle at a world point 10 units deep; with Tutorial at 9 they also restart the 2 s
		// hint timer.
		if (gesture.pickObject == null && cat.GetInteger("miniGame") != 0)
		{
			if (EncryptedPlayerPrefs.GetInt("Tutorial") == 9)
			{
				timetoclick = Time.time;
				tapTutorial.gameObject.SetActive(true);
				tapTutorial.SetBool("Enter", false);
			}
			touchAnimation.localPosition = gesture.GetTouchToWordlPoint(10f, false, null);
			touchAnimation.GetComponent<ParticleSystem>().Emit(1);
		}
		if (!swipe)
		{
			// Pulling responds to finger indexes 0 and 1 and only while no arrow waits.
			if (gesture.fingerIndex < 2)
			{
				// Resets drift acceleration and makes the next MoveFish tick eligible to start a
				// jump in Level.
				accFactor = 0;

				// Taps 0.5 s or more apart play a single pull sound, faster taps keep the pull
				// loop playing.
				if (Time.time - time >= 0.5f)
				{
					GetComponent<AudioFromAnim>().PlayAudioSFX(5, 0.05f);
				}
				else
				{
					GetComponent<AudioFromAnim>().PlayAudioLoop(4, 0.05f);
				}
				time = Time.time;
				StartCoroutine(CameraVibrate(5));

				// The win test uses the fish position before this tap moves it, so the fish must
				// already be at x 1.316 or less when the tap lands.
				if (fish.transform.localPosition.x <= 1.316f)
				{
					if (EncryptedPlayerPrefs.GetInt("Tutorial") != 9)
					{
						StopCoroutine(showTap);
						tapTutorial.SetBool("Enter", false);
						EncryptedPlayerPrefs.SetInt("Tutorial", 7);
					}

					if (newFish)
					{
						EncryptedPlayerPrefs.SetInt("NewFish", 1);
					}

					cat.SetTrigger("Win");

					// Second mode plays a win splash and fish animation; the first mode clears
					// miniGame and hides the swimming fish.
					if (GameLogic.Instance.fishes.Count <= fishId)
					{
						cat.GetComponent<AudioFromAnim>().PlayAudioSFX(5, 1f);
						splashCat.SetBool("Win", true);
						fish.GetComponent<Animator>().SetBool("Win", true);
					}
					else
					{
						cat.SetInteger("miniGame", 0);
						fish.gameObject.SetActive(false);
					}

					NPBinding.NotificationService.CancelLocalNotification(EncryptedPlayerPrefs.GetString("notif" + catSlot));
					EncryptedPlayerPrefs.DeleteKey("notif" + catSlot);

					// Marking an arrow as taken blocks all later taps and swipes, and
					// CancelInvoke() with no name stops every invoke on this behaviour, including
					// MoveFish and Fail, before ZoomOut starts.
					swipe = true;
					didSwipe = true;
					Time.timeScale = 0.75f;

					CancelInvoke();
					InvokeRepeating("ZoomOut", 0f, 0.02f);

					// The slot's capture key is removed before the badge check, so the badge
					// clears only when none of slots 1 to 3 still has one.
					EncryptedPlayerPrefs.DeleteKey("IdleTime" + catSlot);
					EncryptedPlayerPrefs.DeleteKey("PossibleCaptureFish" + catSlot);

					if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android)
					{
						bool fishWaiting = false;

						for (int i = 1; i < 4; i++)
						{
							if (EncryptedPlayerPrefs.HasKey("PossibleCaptureFish" + i))
							{
								fishWaiting = true;
								break;
							}
						}

						if (!fishWaiting)
						{
							NPBinding.Utility.SetApplicationIconBadgeNumber(0);
						}
					}

					// Fish toward the next level: 1 by default, doubled for cat 2 and doubled
					// again by PowerUp2, giving 1, 2, 2 or 4.
					if (EncryptedPlayerPrefs.GetInt("PowerUp2") == 1)
					{
						if (EncryptedPlayerPrefs.GetInt("CatSelected" + catSlot) == 2)
						{
							EncryptedPlayerPrefs.SetInt("FishestoLevel", EncryptedPlayerPrefs.GetInt("FishestoLevel") + 4);
						}
						else
						{
							EncryptedPlayerPrefs.SetInt("FishestoLevel", EncryptedPlayerPrefs.GetInt("FishestoLevel") + 2);
						}
					}
					else
					{
						if (EncryptedPlayerPrefs.GetInt("CatSelected" + catSlot) == 2)
						{
							EncryptedPlayerPrefs.SetInt("FishestoLevel", EncryptedPlayerPrefs.GetInt("FishestoLevel") + 2);
						}
						else
						{
							EncryptedPlayerPrefs.SetInt("FishestoLevel", EncryptedPlayerPrefs.GetInt("FishestoLevel") + 1);
						}
					}

					// Tasks 8, 9 and 10 count Steps down by one per capture, never below zero.
					if (EncryptedPlayerPrefs.GetInt("ActualTask") == 8 || EncryptedPlayerPrefs.GetInt("ActualTask") == 9 || EncryptedPlayerPrefs.GetInt("ActualTask") == 10)
					{
						if (EncryptedPlayerPrefs.GetInt("Steps") > 0)
						{
							EncryptedPlayerPrefs.SetInt("Steps", EncryptedPlayerPrefs.GetInt("Steps") - 1);
						}
					}

					EncryptedPlayerPrefs.SetInt("TotalCapture", EncryptedPlayerPrefs.GetInt("TotalCapture") + 1);

					// The digit only goes up, e.g. stored 1 and difficulty 3 becomes 3; the string
					// is saved back either way.
					char[] fishNumbers = EncryptedPlayerPrefs.GetString("FishNumbers").ToCharArray();

					if (char.GetNumericValue(fishNumbers[fishId]) < difficulty)
					{
						fishNumbers[fishId] = difficulty.ToString()[0];
					}
					EncryptedPlayerPrefs.SetString("FishNumbers", new string(fishNumbers));

					// Both leaderboard and achievement callbacks only log; a failed report is not
					// retried.
					NPBinding.GameServices.ReportScoreWithGlobalID("Captured Fishes", EncryptedPlayerPrefs.GetInt("TotalCapture"), (bool _success, string _error) =>
					{
						if (_success)
						{
							Debug.Log("Success");
							Debug.Log(string.Format("New score= {0}.", EncryptedPlayerPrefs.GetInt("TotalCapture")));
						}
						else
						{
							Debug.Log("Error");
							Debug.Log(string.Format("Request to report score to leaderboard with GID= {0} failed.", EncryptedPlayerPrefs.GetInt("TotalCapture")));
						}
					});
					// Progress is a percentage of the achievement's step count, e.g. 45 captures
					// against 300 steps reports 15.
					double capturedFishesAchievementProgress = ((double)EncryptedPlayerPrefs.GetInt("TotalCapture") / (double)NPBinding.GameServices.GetNoOfStepsForCompletingAchievement("That’s a lot of fish you’ve got there!")) * 100;
					NPBinding.GameServices.ReportProgressWithGlobalID("That’s a lot of fish you’ve got there!", capturedFishesAchievementProgress, (bool _success, string _error) =>
					{
						if (_success)
						{
							Debug.Log("Achievement finished successfully.");
						}
						else
						{
							Debug.Log("Fail to report progress");
						}
					});
					double capturedFishesAchievementProgress2 = ((double)EncryptedPlayerPrefs.GetInt("TotalCapture") / (double)NPBinding.GameServices.GetNoOfStepsForCompletingAchievement("900 fish already? Gosh! you’re amazing!")) * 100;
					NPBinding.GameServices.ReportProgressWithGlobalID("900 fish already? Gosh! you’re amazing!", capturedFishesAchievementProgress2, (bool _success, string _error) =>
					{
						if (_success)
						{
							Debug.Log("Achievement finished successfully.");
						}
						else
						{
							Debug.Log("Fail to report progress");
						}
					});

					for (int i = 0; i < heartsMiniGame.transform.childCount; i++)
					{
						heartsMiniGame.transform.GetChild(i).GetComponent<Animator>().SetBool("Fade", false);
					}

					pauseButton.GetComponent<Animator>().SetBool("Fade", false);
					pauseButton.GetComponent<CircleCollider2D>().enabled = false;
				}

				// A tap pulls the fish only after GO and while it is right of 1.316; outside
				// Tutorial 9 it also restarts the tap hint's delay.
				if (start)
				{
					if (fish.transform.localPosition.x > 1.316f)
					{
						fish.transform.localPosition -= tapValue;
						if (EncryptedPlayerPrefs.GetInt("Tutorial") != 9)
						{
							tapTutorial.transform.localPosition = Vector3.zero;
							tapTutorial.GetComponent<EasyFontTextMesh>().Text = "TAP!";
							tapTutorial.SetBool("Enter", false);
							StopCoroutine(showTap);
							showTap = ShowTap();
							StartCoroutine(showTap);
						}
					}
				}

				StopCoroutine(setIdle);
				setIdle = SetIdle();
				StartCoroutine(setIdle);

				// Stages 0 and 1 both give cat Level 2, higher stages give stage plus one.
				if (level == 0)
				{
					cat.SetInteger("Level", 2);
				}
				else
				{
					cat.SetInteger("Level", level + 1);
				}
				// MoveFish sets Pulling back to false every tick, so it stays true only briefly
				// after each tap.
				fish.GetComponent<Animator>().SetBool("Pulling", true);
			}
		}
	}

	/// <summary>
	/// End sequence for a lost fish: zeroes the stored life of the selected line, deselects the
	/// line, tints the remaining hearts top down over 0.3 s, waits, then hands off to
	/// YesQuit.ExitMiniGame. Realtime waits keep its timing independent of the time scale changes
	/// made elsewhere.
	/// </summary>
	IEnumerator HeartsOff()
	{
		tapTutorial.SetBool("Enter", false);
		pauseButton.GetComponent<CircleCollider2D>().enabled = false;
		EncryptedPlayerPrefs.SetInt("Slot" + catSlot + "LineLife" + EncryptedPlayerPrefs.GetInt("SlotSelectedLine" + catSlot), 0);
		EncryptedPlayerPrefs.SetInt("SlotSelectedLine" + catSlot, 0);

		EncryptedPlayerPrefs.DeleteKey("IdleTime" + catSlot);

		if (GameLogic.Instance.fishes.Count <= fishId)
		{
			yield return new WaitForSecondsRealtime(0.5f);
			GetComponent<AudioFromAnim>().PlayAudioSFX(7, 1f);
		}

		if (lineHealth > 0)
		{
			for (int i = lineHealth - 1; i >= 0; i--)
			{
				yield return new WaitForSecondsRealtime(0.3f / lineHealth);
				heartsMiniGame.transform.GetChild(i).GetComponent<SpriteRenderer>().color = new Color(0, 0.6156863f, 0.7803922f);
			}
		}
		else
		{
			yield return new WaitForSecondsRealtime(0.3f);
		}

		if (GameLogic.Instance.fishes.Count > fishId)
		{
			yield return new WaitForSecondsRealtime(3.5f);
			GetComponent<AudioFromAnim>().PlayAudioSFX(7, 1f);
		}
		else
		{
			yield return new WaitForSecondsRealtime(1f);
		}

		tapTutorial.gameObject.SetActive(false);
		pauseButton.transform.parent.GetChild(2).gameObject.SetActive(true);
		yesQuitMiniGame.GetComponent<YesQuit>().StartCoroutine(yesQuitMiniGame.GetComponent<YesQuit>().ExitMiniGame());
	}
	/// <summary>
	/// Runs every 0.02 s while the fish is free: hint timing, camera and mountain framing, stage
	/// updates, drift and the loss test at the right end.
	/// </summary>
	void MoveFish()
	{
		// The hint reappears 2 s after the last touch unless the cat is already in DraggedFail.
		if (Time.time - timetoclick >= 2f && EncryptedPlayerPrefs.GetInt("Tutorial") == 9)
		{
			var stateInfo = cat.GetCurrentAnimatorStateInfo(0);

			if (!stateInfo.IsName("DraggedFail"))
			{
				tapTutorial.gameObject.SetActive(true);
				tapTutorial.SetBool("Enter", true);
			}
		}

		var cameraTarget = new Vector3();

		if (GameLogic.Instance.fishes.Count > fishId)
		{
			// t = (x − 1.316) / 5.224 runs 0 at the win point to 1 at x 6.54; e.g. x 3.928 gives t
			// 0.5, camera target (−0.875, −0.285) and size halfway between 3.72 and orthoSize,
			// reached smoothly by lerp and slerp.
			cameraTarget = new Vector3(Mathf.Clamp(-1.75f * (1 - ((fish.transform.localPosition.x - 1.316f) / 5.224f)), -1.75f, 0), Mathf.Clamp(-0.57f * (1 - ((fish.transform.localPosition.x - 1.316f) / 5.224f)), -0.57f, 0), 0);
			bgCamera.orthographicSize = Mathf.Clamp(Mathf.Lerp(bgCamera.orthographicSize, 3.72f + ((orthoSize - 3.72f) * (fish.transform.localPosition.x - 1.316f) / 5.224f), Time.deltaTime), 3.72f, orthoSize);
		}
		else
		{
			// Second mode spreads t over 6.904 units, and on iPad or screens with aspect 1.3 to
			// 1.4 it uses a larger x offset and a minimum size of 4.5.
			if (SystemInfo.deviceModel.Contains("iPad") || (Camera.main.aspect >= 1.3f && Camera.main.aspect <= 1.4f))
			{
				cameraTarget = new Vector3(Mathf.Clamp(-3.5f * (1 - ((fish.transform.localPosition.x - 1.316f) / 6.904f)), -3.5f, 0), Mathf.Clamp(-0.49f * (1 - ((fish.transform.localPosition.x - 1.316f) / 6.904f)), -0.4935355f, 0), 0);
				bgCamera.orthographicSize = Mathf.Clamp(Mathf.Lerp(bgCamera.orthographicSize, 4.5f + ((orthoSize - 4.5f) * (fish.transform.localPosition.x - 1.316f) / 6.904f), Time.deltaTime), 4.5f, orthoSize);
			}
			else
			{
				cameraTarget = new Vector3(Mathf.Clamp(-3.34f * (1 - ((fish.transform.localPosition.x - 1.316f) / 6.904f)), -3.34f, 0), Mathf.Clamp(-0.4935355f * (1 - ((fish.transform.localPosition.x - 1.316f) / 6.904f)), -0.4935355f, 0), 0);
				bgCamera.orthographicSize = Mathf.Clamp(Mathf.Lerp(bgCamera.orthographicSize, 3.72f + ((orthoSize - 3.72f) * (fish.transform.localPosition.x - 1.316f) / 6.904f), Time.deltaTime), 3.72f, orthoSize);
			}
		}

		bgCamera.transform.localPosition = Vector3.Slerp(bgCamera.transform.localPosition, cameraTarget, Time.deltaTime);

		// Mountains part as the fish nears the win point, by up to aspect × 0.4 / 1.778667 left
		// and aspect × 0.38 / 1.778667 right; both modes use the 5.224 range here.
		Vector3 m1 = new Vector3(Mathf.Clamp(mountains1Position.x - ((Camera.main.aspect * 0.4f) / 1.778667f) * (1 - ((fish.transform.localPosition.x - 1.316f) / 5.224f)), (mountains1Position.x - ((Camera.main.aspect * 0.4f) / 1.778667f)), mountains1Position.x), mountains1Position.y, 0);
		mountains1.localPosition = Vector3.MoveTowards(mountains1.localPosition, m1, Time.deltaTime);

		Vector3 m2 = new Vector3(Mathf.Clamp(mountains2Position.x + ((Camera.main.aspect * 0.38f) / 1.778667f) * (1 - ((fish.transform.localPosition.x - 1.316f) / 5.224f)), mountains2Position.x, (mountains2Position.x + ((Camera.main.aspect * 0.38f) / 1.778667f))), mountains2Position.y, 0);
		mountains2.localPosition = Vector3.MoveTowards(mountains2.localPosition, m2, Time.deltaTime);

		// Stage = 4 − ceil(t / 0.25), at least 0; e.g. x 3.928 gives 4 − 2 = 2 and x 4.0 gives 4 −
		// ceil(2.05) = 1.
		if (GameLogic.Instance.fishes.Count > fishId)
		{
			if (4 - (int)(Mathf.Ceil((fish.transform.localPosition.x - 1.316f) / 5.224f / 0.25f)) < 0)
			{
				Level = 0;
			}
			else
			{
				Level = 4 - (int)(Mathf.Ceil((fish.transform.localPosition.x - 1.316f) / 5.224f / 0.25f));
			}
		}
		else
		{
			// Second mode uses randomJumps stages of 6.904 / randomJumps each; e.g. 5 stages and x
			// 1.316 + 2.8616 + 0.1 gives 5 − ceil(3.07) = 1.
			if (randomJumps - (int)(Mathf.Ceil((fish.transform.localPosition.x - 1.316f) / 6.904f / (1f / randomJumps))) < 0)
			{
				Level = 0;
			}
			else
			{
				Level = randomJumps - (int)(Mathf.Ceil((fish.transform.localPosition.x - 1.316f) / 6.904f / (1f / randomJumps)));
			}
		}

		// The fish drifts only with Tutorial at 9, at fishSpeed plus accFactor per second; at 50
		// ticks a second accFactor grows by about 0.5 per second without taps.
		if (EncryptedPlayerPrefs.GetInt("Tutorial") == 9)
		{
			if (GameLogic.Instance.fishes.Count > fishId)
			{
				fish.transform.localPosition = Vector3.MoveTowards(fish.transform.localPosition, new Vector3(9.52f, fish.transform.localPosition.y, fish.transform.localPosition.z), ((fishSpeed + accFactor) * Time.deltaTime));
			}
			else
			{
				fish.transform.localPosition = Vector3.MoveTowards(fish.transform.localPosition, new Vector3(12f, fish.transform.localPosition.y, fish.transform.localPosition.z), ((fishSpeed + accFactor) * Time.deltaTime));
			}
		}

		// Reaching 9.52, or 12 in the second mode, with life left loses the fish; with no life
		// left this only unsubscribes and stops, since the life-loss path runs the ending.
		if (GameLogic.Instance.fishes.Count > fishId)
		{
			if (fish.transform.localPosition.x >= 9.52 && lineHealth > 0)
			{
				StartCoroutine(HeartsOff());
				cat.SetInteger("miniGame", 0);
				cat.SetBool("Damage", false);
				cat.SetTrigger("Lose");
				StartCoroutine(CrashGameOver());

				NPBinding.NotificationService.CancelLocalNotification(EncryptedPlayerPrefs.GetString("notif" + catSlot));
				EncryptedPlayerPrefs.DeleteKey("notif" + catSlot);
				CancelInvoke("MoveFish");
				if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android)
				{
					bool fishWaiting = false;

					for (int i = 1; i < 4; i++)
					{
						if (EncryptedPlayerPrefs.HasKey("PossibleCaptureFish" + i))
						{
							fishWaiting = true;
							break;
						}
					}

					if (!fishWaiting)
					{
						NPBinding.Utility.SetApplicationIconBadgeNumber(0);
					}
				}
				CancelInvoke("MoveFish");
			}
			else if (fish.transform.localPosition.x >= 9.52f && lineHealth <= 0)
			{
				EasyTouch.On_TouchStart -= On_TouchStart;
				EasyTouch.On_SwipeEnd -= On_SwipeEnd;
				CancelInvoke("MoveFish");
			}
		}
		else
		{
			if (fish.transform.localPosition.x >= 12f && lineHealth > 0)
			{
				StartCoroutine(HeartsOff());
				if (GameLogic.Instance.fishes.Count > fishId)
				{
					cat.SetInteger("miniGame", 0);
				}
				cat.SetBool("Damage", false);
				cat.SetTrigger("Lose");
				StartCoroutine(CrashGameOver());

				if (showTap != null)
				{
					StopCoroutine(showTap);
				}

				NPBinding.NotificationService.CancelLocalNotification(EncryptedPlayerPrefs.GetString("notif" + catSlot));
				EncryptedPlayerPrefs.DeleteKey("notif" + catSlot);
				CancelInvoke("MoveFish");
				if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android)
				{
					bool fishWaiting = false;

					for (int i = 1; i < 4; i++)
					{
						if (EncryptedPlayerPrefs.HasKey("PossibleCaptureFish" + i))
						{
							fishWaiting = true;
							break;
						}
					}

					if (!fishWaiting)
					{
						NPBinding.Utility.SetApplicationIconBadgeNumber(0);
					}
				}
				CancelInvoke("MoveFish");
			}
			else if (fish.transform.localPosition.x >= 12f && lineHealth <= 0)
			{
				EasyTouch.On_TouchStart -= On_TouchStart;
				EasyTouch.On_SwipeEnd -= On_SwipeEnd;
				CancelInvoke("MoveFish");
			}
		}

		// accFactor is raised after Level has been evaluated above, which is what limits jump
		// starts to the first tick after a tap.
		fish.GetComponent<Animator>().SetBool("Pulling", false);
		accFactor = accFactor + 0.01f;
	}

	/// <summary>
	/// Shows a random arrow for the current fish jump and slows time to 0.25 × difficulty, e.g. 0.5
	/// at difficulty 2.
	/// </summary>
	public void JumpStarted()
	{
		arrowMiniGame.color = Color.white;
		didSwipe = false;
		randomSide = Random.Range(0, 4);
		arrowMiniGame.transform.localPosition = arrowPositions[randomSide];
		arrowMiniGame.transform.localEulerAngles = arrowRotations[randomSide];
		arrowMiniGame.transform.parent.GetComponent<Animator>().SetBool("Enter", true);
		swipe = true;
		if (EncryptedPlayerPrefs.GetInt("Tutorial") != 9)
		{
			StopCoroutine(showTap);
			showTap = ShowTap();
			// Outside Tutorial 9, the hint switches to SWIPE! and sits higher (2.75 instead of
			// 2.4) for arrow index 2.
			if (randomSide == 2)
			{
				tapTutorial.transform.localPosition = new Vector3(0, 2.75f, 0);
			}
			else
			{
				tapTutorial.transform.localPosition = new Vector3(0, 2.4f, 0);
			}
			tapTutorial.SetBool("Enter", true);
			tapTutorial.GetComponent<EasyFontTextMesh>().Text = "SWIPE!";
			tapTutorial.Play("TapEnter", 0, 0);
		}

		Time.timeScale = 0.25f * difficulty;

	}

	/// <summary>
	/// Starts a cat jump only when jumps are pending; one jump plays at 1.5× speed, two at 1× and
	/// three at 0.7×, and other counts keep the previous multiplier.
	/// </summary>
	public void CatJump()
	{
		swipe = false;

		if (jumpNumber > 0)
		{
			splashCat.SetTrigger("Splash");
			cat.GetComponent<Animator>().SetBool("Jump", true);
			cat.transform.parent.GetComponent<Animator>().SetBool("Jump", true);

			if (jumpNumber == 1)
			{
				cat.transform.parent.GetComponent<Animator>().SetFloat("SpeedMultiplier", 1.5f);
				splashCat.SetFloat("SpeedMultiplier", 1.5f);
			}
			else if (jumpNumber == 2)
			{
				cat.transform.parent.GetComponent<Animator>().SetFloat("SpeedMultiplier", 1);
				splashCat.SetFloat("SpeedMultiplier", 1f);
			}
			else if (jumpNumber == 3)
			{
				cat.transform.parent.GetComponent<Animator>().SetFloat("SpeedMultiplier", 0.7f);
				splashCat.SetFloat("SpeedMultiplier", 0.7f);
			}

			// Arrow handling for the whole jump sequence, camera zoom for the jump and tear stop
			// all start here.
			StartCoroutine(WaitForNextAction());

			tearsEmission.rateOverTime = 0;

			orthographicStart = bgCamera.orthographicSize;
			bgCameraStart = bgCamera.transform.localPosition.y;
			InvokeRepeating("CameraZoomOut", 0f, 0.02f);
		}
	}

	/// <summary>
	/// Second mode only: keeps bouncing while granted jumps remain.
	/// </summary>
	public void JumpAnimation()
	{
		if (GameLogic.Instance.fishes.Count <= fishId && jumpNumber > 0)
		{
			cat.transform.parent.GetComponent<Animator>().SetTrigger("Boing");
		}
	}

	/// <summary>
	/// While the cat parent is in its Jump state, size and y follow a triangle over normalizedTime:
	/// from the captured start to 6.4 (7.4 on iPad-like aspects) and y 0 at 0.5, and back by 1.0;
	/// e.g. start 4 at 0.25 gives size 5.2.
	/// </summary>
	void CameraZoomOut()
	{
		var stateInfo = cat.transform.parent.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0);
		if (stateInfo.IsName("Jump"))
		{
			if (SystemInfo.deviceModel.Contains("iPad") || (Camera.main.aspect >= 1.3f && Camera.main.aspect <= 1.4f))
			{
				if (cat.transform.parent.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).normalizedTime <= 0.5f)
				{
					bgCamera.orthographicSize = orthographicStart + ((7.4f - orthographicStart) * (cat.transform.parent.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).normalizedTime / 0.5f));
					bgCamera.transform.localPosition = new Vector3(bgCamera.transform.localPosition.x, bgCameraStart + ((0 - bgCameraStart) * (cat.transform.parent.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).normalizedTime / 0.5f)));
				}
				else
				{
					bgCamera.orthographicSize = orthographicStart + ((7.4f - orthographicStart) * ((1 - cat.transform.parent.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).normalizedTime) / 0.5f));
					bgCamera.transform.localPosition = new Vector3(bgCamera.transform.localPosition.x, bgCameraStart + ((0 - bgCameraStart) * ((1 - cat.transform.parent.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).normalizedTime) / 0.5f)), 0);
				}
			}
			else
			{
				if (cat.transform.parent.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).normalizedTime <= 0.5f)
				{
					bgCamera.orthographicSize = orthographicStart + ((6.4f - orthographicStart) * (cat.transform.parent.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).normalizedTime / 0.5f));
					bgCamera.transform.localPosition = new Vector3(bgCamera.transform.localPosition.x, bgCameraStart + ((0 - bgCameraStart) * (cat.transform.parent.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).normalizedTime / 0.5f)));
				}
				else
				{
					bgCamera.orthographicSize = orthographicStart + ((6.4f - orthographicStart) * ((1 - cat.transform.parent.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).normalizedTime) / 0.5f));
					bgCamera.transform.localPosition = new Vector3(bgCamera.transform.localPosition.x, bgCameraStart + ((0 - bgCameraStart) * ((1 - cat.transform.parent.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).normalizedTime) / 0.5f)), 0);
				}
			}
		}
	}

	/// <summary>
	/// Forces arrow index 2, pauses drift and slows time to 0.6.
	/// </summary>
	public void CatArrow()
	{
		arrowMiniGame.color = Color.white;
		didSwipe = false;
		randomSide = 2;
		arrowMiniGame.transform.localPosition = arrowPositions[randomSide];
		arrowMiniGame.transform.localEulerAngles = arrowRotations[randomSide];
		arrowMiniGame.transform.parent.GetComponent<Animator>().SetBool("Enter", true);
		swipe = true;
		CancelInvoke("MoveFish");
		Time.timeScale = 0.6f;
	}

	public void DissappearArrow()
	{
		arrowMiniGame.transform.parent.GetComponent<Animator>().SetBool("Enter", false);
	}

	/// <summary>
	/// Outside Tutorial 9 hearts are tinted without losing life, so the top heart turns white again
	/// after 0.5 s.
	/// </summary>
	IEnumerator ReturnHeartColor()
	{
		yield return new WaitForSeconds(0.5f);
		heartsMiniGame.transform.GetChild(lineHealth - 1).GetComponent<SpriteRenderer>().color = Color.white;
	}

	/// <summary>
	/// First mode: each finished fish jump uses one jumpNumber and triggers the next fish jump, or,
	/// when none remain, penalizes an unswiped last arrow and restarts drift that the Level setter
	/// paused.
	/// </summary>
	public void JumpEnded()
	{
		if (GameLogic.Instance.fishes.Count > fishId)
		{
			jumpNumber -= 1;
			if (jumpNumber <= 0)
			{
				if (!didSwipe)
				{
					if (EncryptedPlayerPrefs.GetInt("Tutorial") == 9)
					{
						lineHealth -= 1;
						EncryptedPlayerPrefs.SetInt("Slot" + catSlot + "LineLife" + EncryptedPlayerPrefs.GetInt("SlotSelectedLine" + catSlot), EncryptedPlayerPrefs.GetInt("Slot" + catSlot + "LineLife" + EncryptedPlayerPrefs.GetInt("SlotSelectedLine" + catSlot)) - 1);
					}

					GetComponent<AudioFromAnim>().PlayAudioSFX2(2, 0.3f);
					if (GameLogic.Instance.fishes.Count > fishId)
					{
						losePosition = new Vector3(fish.transform.localPosition.x + 1.306f, fish.transform.localPosition.y, fish.transform.localPosition.z);
					}
					else
					{
						losePosition = new Vector3(fish.transform.localPosition.x + 6.904f / randomJumps, fish.transform.localPosition.y, fish.transform.localPosition.z);
					}
					cat.SetBool("Damage", true);
					if (EncryptedPlayerPrefs.GetInt("Tutorial") == 9)
					{
						heartsMiniGame.transform.GetChild(lineHealth).GetComponent<SpriteRenderer>().color = new Color(0, 0.6156863f, 0.7803922f);
					}
					else
					{
						heartsMiniGame.transform.GetChild(lineHealth - 1).GetComponent<SpriteRenderer>().color = new Color(0, 0.6156863f, 0.7803922f);
					}
					accFactor = accFactor + 0.01f;
					InvokeRepeating("Fail", 0f, 0.002f);
				}
				if (EncryptedPlayerPrefs.GetInt("Tutorial") != 9)
				{
					tapTutorial.SetBool("Enter", false);
					StopCoroutine(showTap);
					showTap = ShowTap();
					StartCoroutine(showTap);
				}

				InvokeRepeating("MoveFish", 0, 0.02f);
			}
			else
			{
				fish.GetComponent<Animator>().SetInteger("difficulty", Random.Range(1, difficulty + 1));
				fish.GetComponent<Animator>().SetTrigger("Jump");
				GetComponent<AudioFromAnim>().StopAudioLoop();
			}
			swipe = false;
			Time.timeScale = 1;
		}
		else
		{
			CancelInvoke("CameraZoomOut");
			InvokeRepeating("MoveFish", 0, 0.02f);

			cat.GetComponent<Animator>().SetInteger("Pose", 0);
			poses = new List<int>() { 1, 2, 3 };

			swipe = false;
			cat.GetComponent<Animator>().SetBool("Jump", false);
			cat.transform.parent.GetComponent<Animator>().SetBool("Jump", false);
			cat.transform.parent.GetComponent<Animator>().SetTrigger("Boing");
			cat.SetFloat("speedMultiplier", 1f);
			splashCat.SetFloat("SpeedMultiplier", 1f);
			if (EncryptedPlayerPrefs.GetInt("CatSelected" + catSlot) != 7)
			{
				tearsEmission.rateOverTime = 4;
			}

			if (!didSwipe)
			{
				lineHealth -= 1;
				EncryptedPlayerPrefs.SetInt("Slot" + catSlot + "LineLife" + EncryptedPlayerPrefs.GetInt("SlotSelectedLine" + catSlot), EncryptedPlayerPrefs.GetInt("Slot" + catSlot + "LineLife" + EncryptedPlayerPrefs.GetInt("SlotSelectedLine" + catSlot)) - 1);

				GetComponent<AudioFromAnim>().PlayAudioSFX2(2, 0.3f);
				losePosition = new Vector3(fish.transform.localPosition.x + 6.904f / randomJumps, fish.transform.localPosition.y, fish.transform.localPosition.z);
				cat.SetBool("Damage", true);
				DissappearArrow();
				heartsMiniGame.transform.GetChild(lineHealth).GetComponent<SpriteRenderer>().color = new Color(0, 0.6156863f, 0.7803922f);
				accFactor = accFactor + 0.01f;
				InvokeRepeating("Fail", 0f, 0.002f);
			}

			Time.timeScale = 1;

			if (lineHealth <= 0)
			{
				EasyTouch.On_TouchStart -= On_TouchStart;
				EasyTouch.On_SwipeEnd -= On_SwipeEnd;

				EncryptedPlayerPrefs.DeleteKey("IdleTime" + catSlot);
				EncryptedPlayerPrefs.DeleteKey("PossibleCaptureFish" + catSlot);
				cat.SetBool("Damage", false);
				cat.SetTrigger("Lose");
				StartCoroutine(CrashGameOver());

				fishSpeed = 5f;
				StartCoroutine(HeartsOff());
				CancelInvoke("Fail");
			}
		}
	}

	/// <summary>
	/// Acts only when no cat jumps were granted: costs a life with Tutorial at 9, drags the fish
	/// one stage right, plays crash animations on cat and buoy, and resumes drift.
	/// </summary>
	public void CatCrash()
	{
		if (jumpNumber == 0)
		{
			if (EncryptedPlayerPrefs.GetInt("Tutorial") == 9)
			{
				lineHealth -= 1;
				EncryptedPlayerPrefs.SetInt("Slot" + catSlot + "LineLife" + EncryptedPlayerPrefs.GetInt("SlotSelectedLine" + catSlot), EncryptedPlayerPrefs.GetInt("Slot" + catSlot + "LineLife" + EncryptedPlayerPrefs.GetInt("SlotSelectedLine" + catSlot)) - 1);
			}

			swipe = false;
			GetComponent<AudioFromAnim>().PlayAudioSFX2(2, 0.3f);
			losePosition = new Vector3(fish.transform.localPosition.x + 6.904f / randomJumps, fish.transform.localPosition.y, fish.transform.localPosition.z);
			cat.SetBool("Damage", true);
			cat.transform.parent.GetComponent<Animator>().SetTrigger("Crash");
			buoy.GetComponent<Animator>().SetBool("Crash", true);
			accFactor = accFactor + 0.01f;
			heartsMiniGame.transform.GetChild(lineHealth).GetComponent<SpriteRenderer>().color = new Color(0, 0.6156863f, 0.7803922f);
			Time.timeScale = 1;
			InvokeRepeating("Fail", 0f, 0.002f);
			InvokeRepeating("MoveFish", 0, 0.02f);
		}
	}

	/// <summary>
	/// Each call jitters the camera parent by up to ±0.3 and moves the fish toward losePosition at
	/// 1 unit per second until within 0.00005.
	/// </summary>
	void Fail()
	{
		if (!Approximately(fish.transform.localPosition.x, losePosition.x, 0.00005f))
		{
			bgCamera.transform.parent.localPosition = new Vector3(0, 0, -10);
			bgCamera.transform.parent.localPosition = new Vector3(bgCamera.transform.parent.localPosition.x + UnityEngine.Random.Range(-0.3f, 0.3f), bgCamera.transform.parent.localPosition.y + UnityEngine.Random.Range(-0.3f, 0.3f), -10);
			fish.transform.localPosition = Vector3.MoveTowards(fish.transform.localPosition, losePosition, 1f * Time.deltaTime);
		}
		else
		{
			// At zero life the first mode ends the game here; the second mode does so only when
			// the cat is not mid-jump, otherwise JumpEnded ends it.
			if (lineHealth <= 0)
			{
				if (GameLogic.Instance.fishes.Count > fishId)
				{
					EasyTouch.On_TouchStart -= On_TouchStart;
					EasyTouch.On_SwipeEnd -= On_SwipeEnd;

					EncryptedPlayerPrefs.DeleteKey("IdleTime" + catSlot);
					EncryptedPlayerPrefs.DeleteKey("PossibleCaptureFish" + catSlot);
					cat.SetBool("Damage", false);
					cat.SetInteger("miniGame", 0);
					cat.SetTrigger("Lose");
					fishSpeed = 5f;
					StartCoroutine(HeartsOff());
					CancelInvoke("Fail");
				}
				else
				{					
					EasyTouch.On_TouchStart -= On_TouchStart;
					EasyTouch.On_SwipeEnd -= On_SwipeEnd;

					EncryptedPlayerPrefs.DeleteKey("IdleTime" + catSlot);
					EncryptedPlayerPrefs.DeleteKey("PossibleCaptureFish" + catSlot);
					if (showTap != null)
					{
						StopCoroutine(showTap);
					}
					if (!cat.transform.parent.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("Jump"))
					{
						cat.SetBool("Damage", false);
						cat.SetTrigger("Lose");
						StartCoroutine(CrashGameOver());
						fishSpeed = 5f;
						StartCoroutine(HeartsOff());
						CancelInvoke("Fail");
					}
				}				
			}

			bgCamera.transform.parent.localPosition = new Vector3(0, 0, -10);
			cat.transform.parent.GetComponent<Animator>().SetFloat("SpeedMultiplier", 1f);

			if (EncryptedPlayerPrefs.GetInt("Tutorial") != 9)
			{
				StartCoroutine(ReturnHeartColor());
			}			

			// Runs on every arrival, so Fail stops after the fish reaches losePosition whether or
			// not the game ended.
			CancelInvoke("Fail");
		}
	}

	/// <summary>
	/// Waits until the cat animator reaches DraggedFail before stopping tears and playing the
	/// splash lose animation.
	/// </summary>
	IEnumerator CrashGameOver()
	{
		yield return new WaitUntil(() => cat.GetCurrentAnimatorStateInfo(0).IsName("DraggedFail") == true);

		tearsEmission.rateOverTime = 0;
		splashCat.SetTrigger("Lose");
	}

	/// <summary>
	/// Clears sprites, scales and flips on all three fish copies and whitens the hearts, so the
	/// next OnEnable starts from blank objects.
	/// </summary>
	void OnDisable()
	{
		level = 0;
		for (int i = 0; i < fish.GetChild(3).GetChild(0).childCount; i++)
		{
			fish.GetChild(3).GetChild(0).GetChild(i).GetComponent<SpriteRenderer>().sprite = null;
			catFish.GetChild(2).GetChild(0).GetChild(i).GetComponent<SpriteRenderer>().sprite = null;
			if (fishBanner != null)
			{
				fishBanner.GetChild(i).GetComponent<SpriteRenderer>().sprite = null;
				fishBanner.GetChild(i).localScale = Vector3.one;
			}
			fish.GetChild(3).GetChild(0).GetChild(i).localScale = Vector3.one;
			catFish.GetChild(2).GetChild(0).GetChild(i).localScale = Vector3.one;
			if (fish != null && fish.transform.GetChild(3).GetChild(0).GetChild(i).name.Contains("Right"))
			{
				fish.transform.GetChild(3).GetChild(0).GetChild(i).GetComponent<SpriteRenderer>().flipX = false;
				if (fishBanner != null)
					fishBanner.transform.GetChild(i).GetComponent<SpriteRenderer>().flipX = false;
				catFish.transform.GetChild(2).GetChild(0).GetChild(i).GetComponent<SpriteRenderer>().flipX = false;
			}
		}

		if (heartsMiniGame != null)
		{
			for (int i = 0; i < heartsMiniGame.transform.childCount; i++)
			{
				heartsMiniGame.transform.GetChild(i).GetComponent<SpriteRenderer>().color = Color.white;

			}
		}

		EasyTouch.On_TouchStart -= On_TouchStart;
		EasyTouch.On_SwipeEnd -= On_SwipeEnd;
		fish.transform.GetChild(3).GetChild(0).GetComponent<Animator>().enabled = false;
		fish.transform.GetChild(3).GetChild(0).GetComponent<Animator>().enabled = true;
	}

	/// <summary>
	/// Removing handlers that are not subscribed leaves the events unchanged, so this is harmless
	/// after OnDisable.
	/// </summary>
	void OnDestroy()
	{
		EasyTouch.On_TouchStart -= On_TouchStart;
		EasyTouch.On_SwipeEnd -= On_SwipeEnd;
	}

	/// <summary>
	/// Inclusive absolute-difference test, e.g. (1.0, 1.004, 0.005) is true and (1.0, 1.006, 0.005)
	/// is false.
	/// </summary>
	public static bool Approximately(float a, float b, float threshold)
	{
		return ((a < b) ? (b - a) : (a - b)) <= threshold;
	}
}
