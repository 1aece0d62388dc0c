/*
 * Handles the confirm tap in the gear dialog, turning a release into one of three actions chosen
 * by inspector flags: closing the banner when locked, buying a cat, rod, line or bait, or
 * repairing a line. Each purchase or repair first compares priceCost with the saved balance and
 * opens the store when it is too high. Otherwise it plays a sound, writes unlock, selection and
 * counter keys through EncryptedPlayerPrefs, deducts the price, and calls the related buttons'
 * refresh methods so they redraw from the new keys. Every successful branch ends by starting the
 * banner's DeactivateBanner coroutine.
 */
using UnityEngine;
using UnityEngine.Purchasing;
using VoxelBusters.NativePlugins;


public class ConfirmButton : MonoBehaviour {
	private Vector3 originalSize;
	/// <summary>
	/// The flags are tested in the order locked, buy, repair, so the first true one decides what a
	/// release does; buyType is read only when buy wins.
	/// </summary>
	public bool locked;
	public bool buy;
	public bool repair;
	public int priceCost;
    /// <summary>
    /// Selects the purchase branch: 1 is a cat paid from jewel_currency_ID, and 2 (rod), 3 (line)
    /// and 4 (bait) are paid from coin_currency_ID; any other value does nothing beyond the scale
    /// reset and collider change.
    /// </summary>
    public int buyType;
    /// <summary>
    /// Slot number folded into the per-slot keys; it is 1-based, since puppets is indexed with
    /// gearcat - 1.
    /// </summary>
    public int gearcat;
    /// <summary>
    /// Item number folded into keys; in the bait branch it also indexes poings directly, so there
    /// it is 0-based.
    /// </summary>
    public int buyNumber;
    public int maxLineLife;
    public GameObject cancelDescription;
    public GameObject storeButton;
    public GameObject baitCount;
	public AchievementButton	catUnlocked;
	public AchievementButton	gearUnlocked;
	public AchievementButton	repairGear;
	public AchievementButton	totalBait;
    public CatConstructor[] puppets;
    public GameObject[] catButtons;
    public GameObject[] rodsButtons;
    public GameObject[] linesButtons;
    public BaitButton[] baitsButtons;
    public Animator[] poings;

	private void Start () {
		// Captured once so OnMouseUp can put back the exact size after the press shrink, instead
		// of dividing by 0.9.
		originalSize = transform.localScale;
	}

	private void OnCurrencyBalanceChanged(){
		EncryptedPlayerPrefs.OnCurrencyBalanceChanged += OnCurrencyBalanceChanged;
	}

	private void OnMouseDown () {
		transform.localScale *= 0.9f;
	}

	private void OnMouseUp () {
		transform.localScale = originalSize;
		// OnMouse events need an enabled collider, so after this line the button receives no more
		// taps until something turns the collider back on.
		GetComponent<BoxCollider2D>().enabled = false;

		if (locked) {
			cancelDescription.GetComponent<CancelDescription> ().StartCoroutine (cancelDescription.GetComponent<CancelDescription> ().DeactivateBanner ());

		} else if (buy) {

			if (buyType == 1) {

				// The comparison is strict, so a price equal to the balance is accepted and leaves
				// a balance of 0.
				if (priceCost > EncryptedPlayerPrefs.GetInt ("jewel_currency_ID")) {
					
					storeButton.GetComponent<StoreButton> ().StartCoroutine (storeButton.GetComponent<StoreButton> ().ActivateStore ());

				} else {
					
					GetComponent<AudioFromAnim> ().PlayAudioSFX2 (0,1f);
					// Marks the cat as owned, makes it the slot's selected cat and counts it
					// toward the collection before the achievement logic reads the counters.
					EncryptedPlayerPrefs.SetInt ("CatCharacter"+buyNumber, 1);
					EncryptedPlayerPrefs.SetInt ("CatSelected" + gearcat, buyNumber);
					EncryptedPlayerPrefs.SetInt ("CatCollection", EncryptedPlayerPrefs.GetInt ("CatCollection") + 1);
					catUnlocked.AchievementProgressLogic ();
					EncryptedPlayerPrefs.SetInt ("jewel_currency_ID", EncryptedPlayerPrefs.GetInt ("jewel_currency_ID") - priceCost);


					// Rebuilds the three-slot cat carousel around the new selection, wrapping
					// between 1 and 9: slot 1 shows the previous cat and slot 3 the next. With cat
					// 1 selected the slots show 9, 1 and 2; with cat 9 selected they show 8, 9 and
					// 1.
					for (int i = 0; i < catButtons.Length; i++) {
						if (catButtons [i].GetComponent<CatCharacterButton> ().slotCat == 1) {
							if (EncryptedPlayerPrefs.GetInt ("CatSelected" + gearcat) == 1) {
								catButtons [i].GetComponent<CatCharacterButton> ().catType = 9;
							} else {
								catButtons [i].GetComponent<CatCharacterButton> ().catType = EncryptedPlayerPrefs.GetInt ("CatSelected" + gearcat) - 1;

							}
						} else if (catButtons [i].GetComponent<CatCharacterButton> ().slotCat == 2) {
							catButtons [i].GetComponent<CatCharacterButton> ().catType = EncryptedPlayerPrefs.GetInt ("CatSelected" + gearcat);
						} else if (catButtons [i].GetComponent<CatCharacterButton> ().slotCat == 3) {
							if (EncryptedPlayerPrefs.GetInt ("CatSelected" + gearcat) == 9) {
								catButtons [i].GetComponent<CatCharacterButton> ().catType = 1;
							} else {
								catButtons [i].GetComponent<CatCharacterButton> ().catType = EncryptedPlayerPrefs.GetInt ("CatSelected" + gearcat) + 1;

							}

						}
							
						// CatLogic runs after catType is set so each button redraws with its new
						// value.
						catButtons [i].GetComponent<CatCharacterButton> ().CatLogic ();
					}

					// Progress is reported as a percentage of the achievement's step count: 4 cats
					// collected against 8 steps gives 50. The callback only logs the result.
					double percent = ((double)EncryptedPlayerPrefs.GetInt ("CatCollection") / (double)NPBinding.GameServices.GetNoOfStepsForCompletingAchievement ("Now the whole gang is complete!")) * 100;
					NPBinding.GameServices.ReportProgressWithGlobalID ("Now the whole gang is complete!", percent, (bool _success, string _error) => {
						if (_success){
							Debug.Log ("Achievement finished successfully.");
						}else{
							Debug.Log ("Fail to report progress");
						}
					});
					// gearcat is 1-based, so slot 1 rebuilds puppets[0].
					puppets[gearcat-1].BuildCat();
					cancelDescription.GetComponent<CancelDescription> ().StartCoroutine (cancelDescription.GetComponent<CancelDescription> ().DeactivateBanner ());
				}

			} else if (buyType == 2) {

				if (priceCost > EncryptedPlayerPrefs.GetInt ("coin_currency_ID")) {

					storeButton.GetComponent<StoreButton> ().StartCoroutine (storeButton.GetComponent<StoreButton> ().ActivateStore ());

				} else {
					
					GetComponent<AudioFromAnim> ().PlayAudioSFX2 (0,1f);
					// Owned rods are keyed per slot and per rod number, so the same rod must be
					// bought separately for each slot.
					EncryptedPlayerPrefs.SetInt ("Slot"+gearcat+"Rod" + buyNumber, 1);
					EncryptedPlayerPrefs.SetInt ("SlotSelectedRod" + gearcat, buyNumber);
					EncryptedPlayerPrefs.SetInt ("GearUnlock", EncryptedPlayerPrefs.GetInt ("GearUnlock") + 1);
					gearUnlocked.AchievementProgressLogic ();
					EncryptedPlayerPrefs.SetInt ("coin_currency_ID", EncryptedPlayerPrefs.GetInt ("coin_currency_ID") - priceCost);

					for (int i = 0; i < rodsButtons.Length; i++) {
						rodsButtons [i].GetComponent<RodButton> ().RodLogic ();
					}

					cancelDescription.GetComponent<CancelDescription> ().StartCoroutine (cancelDescription.GetComponent<CancelDescription> ().DeactivateBanner ());
				}

			}else if(buyType == 3){

				if (priceCost > EncryptedPlayerPrefs.GetInt ("coin_currency_ID")) {

					storeButton.GetComponent<StoreButton> ().StartCoroutine (storeButton.GetComponent<StoreButton> ().ActivateStore ());

				} else {
					// Only the line purchase hides this button's second child, and it does so
					// before the sound and key writes.
					this.transform.GetChild(1).gameObject.SetActive(false);
					GetComponent<AudioFromAnim> ().PlayAudioSFX2 (0,1f);
					EncryptedPlayerPrefs.SetInt ("Slot"+gearcat+"Line" + buyNumber, 1);
					EncryptedPlayerPrefs.SetInt ("SlotSelectedLine" + gearcat, buyNumber);
					EncryptedPlayerPrefs.SetInt ("GearUnlock", EncryptedPlayerPrefs.GetInt ("GearUnlock") + 1);
					gearUnlocked.AchievementProgressLogic ();
					EncryptedPlayerPrefs.SetInt ("coin_currency_ID", EncryptedPlayerPrefs.GetInt ("coin_currency_ID") - priceCost);

					for (int i = 0; i < linesButtons.Length; i++) {
						linesButtons [i].GetComponent<LineButton> ().LineLogic ();
					}

					cancelDescription.GetComponent<CancelDescription> ().StartCoroutine (cancelDescription.GetComponent<CancelDescription> ().DeactivateBanner ());
				}

			}else if (buyType == 4){

					if (priceCost > EncryptedPlayerPrefs.GetInt ("coin_currency_ID")) {
						
						storeButton.GetComponent<StoreButton> ().StartCoroutine (storeButton.GetComponent<StoreButton> ().ActivateStore ());

					} else {

						
						GetComponent<AudioFromAnim> ().PlayAudioSFX2 (0,1f);
						EncryptedPlayerPrefs.SetInt ("SelectedBait" + gearcat, buyNumber);
					    EncryptedPlayerPrefs.SetInt ("coin_currency_ID", EncryptedPlayerPrefs.GetInt ("coin_currency_ID") - priceCost);
						// Each bait purchase adds 10 both to the lifetime TotalBait counter and to
						// this bait's stock.
						EncryptedPlayerPrefs.SetInt ("TotalBait", EncryptedPlayerPrefs.GetInt("TotalBait") + 10);
						totalBait.AchievementProgressLogic ();
					    EncryptedPlayerPrefs.SetInt ("BaitQuantity" + buyNumber, EncryptedPlayerPrefs.GetInt ("BaitQuantity" + buyNumber) + 10);

						// This achievement is reported at 100 on every bait purchase, not only the
						// first.
						NPBinding.GameServices.ReportProgressWithGlobalID ("Poor little things!", 100, (bool _success, string _error) => {
							if (_success){
								Debug.Log ("Achievement finished successfully.");
							}else{
								Debug.Log ("Fail to report progress");
							}
						});

						// Uses the same ratio as the cat achievement, with TotalBait as the
						// numerator: 30 bait against 60 steps gives 50.
						double percent = ((double)EncryptedPlayerPrefs.GetInt ("TotalBait") / (double)NPBinding.GameServices.GetNoOfStepsForCompletingAchievement ("A worm masacre!!!")) * 100;
						NPBinding.GameServices.ReportProgressWithGlobalID ("A worm masacre!!!", percent, (bool _success, string _error) => {
							if (_success){
								Debug.Log ("Achievement finished successfully.");
							}else{
								Debug.Log ("Fail to report progress");
							}
						});

						for (int i = 0; i < baitsButtons.Length; i++) {
						    baitsButtons [i].GetComponent<BaitButton> ().BaitLogic ();
						}

						baitCount.GetComponent<BaitCount> ().BaitsLogicNumber ();
						// Plays the bounce on the animator matching the bought bait, after the
						// count display has been refreshed.
						poings[buyNumber].SetTrigger ("Boing");
						cancelDescription.GetComponent<CancelDescription> ().StartCoroutine (cancelDescription.GetComponent<CancelDescription> ().DeactivateBanner ());

				}
			}

		} else if (repair) {

			if (priceCost > EncryptedPlayerPrefs.GetInt ("coin_currency_ID")) {
				
				storeButton.GetComponent<StoreButton> ().StartCoroutine (storeButton.GetComponent<StoreButton> ().ActivateStore ());

			} else {

				// The repair uses sound 1, where every purchase uses sound 0.
				GetComponent<AudioFromAnim> ().PlayAudioSFX2 (1,1f);

				// A repair resets the line's life for this slot and line number to maxLineLife,
				// whatever its current value.
				EncryptedPlayerPrefs.SetInt ("Slot" + gearcat + "LineLife" + buyNumber, maxLineLife);
				EncryptedPlayerPrefs.SetInt ("RepairGear", EncryptedPlayerPrefs.GetInt ("RepairGear") + 1);
				EncryptedPlayerPrefs.SetInt ("coin_currency_ID", EncryptedPlayerPrefs.GetInt ("coin_currency_ID") - priceCost);
				// At tutorial step 2 the repair achievement is not advanced; the button's second
				// child is hidden instead.
				if (EncryptedPlayerPrefs.GetInt ("Tutorial") != 2) {
					repairGear.AchievementProgressLogic ();
				} else {
					this.transform.GetChild (1).gameObject.SetActive (false);
				}


				for (int i = 0; i < linesButtons.Length; i++) {
					linesButtons [i].GetComponent<LineButton> ().LineLogic ();
				}

				cancelDescription.GetComponent<CancelDescription> ().StartCoroutine (cancelDescription.GetComponent<CancelDescription> ().DeactivateBanner ());
			}

		}
	}

	private void OnDisable(){
		EncryptedPlayerPrefs.OnCurrencyBalanceChanged -= OnCurrencyBalanceChanged;
	}

	private void OnDestroy(){
		EncryptedPlayerPrefs.OnCurrencyBalanceChanged -= OnCurrencyBalanceChanged;
	}

}
