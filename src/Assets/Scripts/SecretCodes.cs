/*
 * Redeems eight-character promo codes typed into an input field. Start hooks ValueChangeCheck to
 * every text change and, on first run, seeds the flags UsedCode0 to UsedCode7 with 0. When the
 * text is exactly 8 characters and equals entry i of codesWinner, a status of 0 or 1 redeems it
 * through CorrectCode with choose set to i, while status 2 plays the AlreadyUsed feedback.
 * CorrectCode grants the reward for index i and sets UsedCode i to 2, so each code pays out once.
 */
using UnityEngine;
using System.Collections;

public class SecretCodes : MonoBehaviour {

	/// <summary>
	/// Index into codesWinner of the code being redeemed, set by ValueChangeCheck just before
	/// CorrectCode starts and read there to pick the reward.
	/// </summary>
	int choose;
	public UnityEngine.UI.InputField codeText;
	public AchievementButton catUnlocked;
	public AchievementButton gearUnlocked;
	/// <summary>
	/// Entry i pairs with flag UsedCode i and with reward branch i in CorrectCode; only indices 0
	/// to 7 have a reward branch.
	/// </summary>
	public string[] codesWinner;
	string errorCode = "T.T";
	UnityEngine.UI.Text placeholder;

	void Start () 
	{
		codeText.onValueChanged.AddListener (delegate {ValueChangeCheck ();});
		placeholder = transform.GetChild (0).GetChild (0).GetComponent<UnityEngine.UI.Text> ();
		// UsedCode1 acts as the marker for the whole set: if it exists, none of the eight flags is
		// reset, so restored or redeemed states survive.
		if (!EncryptedPlayerPrefs.HasKey ("UsedCode1")) {
			for (int i = 0; i < 8; i++) {
				EncryptedPlayerPrefs.SetInt ("UsedCode" + i, 0);
			}
		}
	}

	IEnumerator CorrectCode() 
	{
		// Branches 0 to 6 each show ":D", emit 200 coin particles at the field, mark the code
		// used, play sound 0 and add coins and jewels, rising from 500 and 10 for index 0 to 50000
		// and 800 for index 6, then wait one second.
		if (choose == 0) {
			codeText.text = ":D";
			placeholder.text = ":D";
			CoinParticle.particlePosition = transform.GetChild (0).position;
			CoinParticle.CallNonStaticEmission (200, 2);
			EncryptedPlayerPrefs.SetInt ("UsedCode0", 2);
			GetComponent<AudioFromAnim> ().PlayAudioSFX (0, 1f);
			EncryptedPlayerPrefs.SetInt ("coin_currency_ID", EncryptedPlayerPrefs.GetInt ("coin_currency_ID") + 500);
			EncryptedPlayerPrefs.SetInt ("jewel_currency_ID", EncryptedPlayerPrefs.GetInt ("jewel_currency_ID") + 10);
			yield return new WaitForSeconds (1f);
		} else if (choose == 1) {
			codeText.text = ":D";
			placeholder.text = ":D";
			CoinParticle.particlePosition = transform.GetChild (0).position;
			CoinParticle.CallNonStaticEmission (200, 2);
			EncryptedPlayerPrefs.SetInt ("UsedCode1", 2);
			GetComponent<AudioFromAnim> ().PlayAudioSFX (0, 1f);
			EncryptedPlayerPrefs.SetInt ("coin_currency_ID", EncryptedPlayerPrefs.GetInt ("coin_currency_ID") + 1000);
			EncryptedPlayerPrefs.SetInt ("jewel_currency_ID", EncryptedPlayerPrefs.GetInt ("jewel_currency_ID") + 20);
			yield return new WaitForSeconds (1f);
		} else if (choose == 2) {
			codeText.text = ":D";
			placeholder.text = ":D";
			CoinParticle.particlePosition = transform.GetChild (0).position;
			CoinParticle.CallNonStaticEmission (200, 2);
			EncryptedPlayerPrefs.SetInt ("UsedCode2", 2);
			GetComponent<AudioFromAnim> ().PlayAudioSFX (0, 1f);
			EncryptedPlayerPrefs.SetInt ("coin_currency_ID", EncryptedPlayerPrefs.GetInt ("coin_currency_ID") + 2500);
			EncryptedPlayerPrefs.SetInt ("jewel_currency_ID", EncryptedPlayerPrefs.GetInt ("jewel_currency_ID") + 40);
			yield return new WaitForSeconds (1f);
		} else if (choose == 3) {
			codeText.text = ":D";
			placeholder.text = ":D";
			CoinParticle.particlePosition = transform.GetChild (0).position;
			CoinParticle.CallNonStaticEmission (200, 2);
			EncryptedPlayerPrefs.SetInt ("UsedCode3", 2);
			GetComponent<AudioFromAnim> ().PlayAudioSFX (0, 1f);
			EncryptedPlayerPrefs.SetInt ("coin_currency_ID", EncryptedPlayerPrefs.GetInt ("coin_currency_ID") + 4500);
			EncryptedPlayerPrefs.SetInt ("jewel_currency_ID", EncryptedPlayerPrefs.GetInt ("jewel_currency_ID") + 80);
			yield return new WaitForSeconds (1f);
		} else if (choose == 4) {
			codeText.text = ":D";
			placeholder.text = ":D";
			CoinParticle.particlePosition = transform.GetChild (0).position;
			CoinParticle.CallNonStaticEmission (200, 2);
			EncryptedPlayerPrefs.SetInt ("UsedCode4", 2);
			GetComponent<AudioFromAnim> ().PlayAudioSFX (0, 1f);
			EncryptedPlayerPrefs.SetInt ("coin_currency_ID", EncryptedPlayerPrefs.GetInt ("coin_currency_ID") + 9000);
			EncryptedPlayerPrefs.SetInt ("jewel_currency_ID", EncryptedPlayerPrefs.GetInt ("jewel_currency_ID") + 170);
			yield return new WaitForSeconds (1f);
		} else if (choose == 5) {
			codeText.text = ":D";
			placeholder.text = ":D";
			CoinParticle.particlePosition = transform.GetChild (0).position;
			CoinParticle.CallNonStaticEmission (200, 2);
			EncryptedPlayerPrefs.SetInt ("UsedCode5", 2);
			GetComponent<AudioFromAnim> ().PlayAudioSFX (0, 1f);
			EncryptedPlayerPrefs.SetInt ("coin_currency_ID", EncryptedPlayerPrefs.GetInt ("coin_currency_ID") + 20000);
			EncryptedPlayerPrefs.SetInt ("jewel_currency_ID", EncryptedPlayerPrefs.GetInt ("jewel_currency_ID") + 350);
			yield return new WaitForSeconds (1f);
		} else if (choose == 6) {
			codeText.text = ":D";
			placeholder.text = ":D";
			CoinParticle.particlePosition = transform.GetChild (0).position;
			CoinParticle.CallNonStaticEmission (200, 2);
			EncryptedPlayerPrefs.SetInt ("UsedCode6", 2);
			GetComponent<AudioFromAnim> ().PlayAudioSFX (0, 1f);
			EncryptedPlayerPrefs.SetInt ("coin_currency_ID", EncryptedPlayerPrefs.GetInt ("coin_currency_ID") + 50000);
			EncryptedPlayerPrefs.SetInt ("jewel_currency_ID", EncryptedPlayerPrefs.GetInt ("jewel_currency_ID") + 800);
			yield return new WaitForSeconds (1f);
		} else if (choose == 7) {
			codeText.text = ":D";
			placeholder.text = ":D";
			EncryptedPlayerPrefs.SetInt ("UsedCode7", 2);
			GetComponent<AudioFromAnim> ().PlayAudioSFX (0, 1f);
			EncryptedPlayerPrefs.SetInt ("VIPMember", EncryptedPlayerPrefs.GetInt("VIPMember") + 2000);
			EncryptedPlayerPrefs.SetInt ("CatCharacter" + 9, 1);
			EncryptedPlayerPrefs.SetInt ("Slot1Rod6", 1);
			EncryptedPlayerPrefs.SetInt ("Slot2Rod6", 1);
			EncryptedPlayerPrefs.SetInt ("Slot3Rod6", 1);
			EncryptedPlayerPrefs.SetInt ("Slot1Line6", 1);
			EncryptedPlayerPrefs.SetInt ("Slot2Line6", 1);
			EncryptedPlayerPrefs.SetInt ("Slot3Line6", 1);
			EncryptedPlayerPrefs.SetInt ("CatCollection", EncryptedPlayerPrefs.GetInt("CatCollection") + 1);
			EncryptedPlayerPrefs.SetInt ("GearUnlock", EncryptedPlayerPrefs.GetInt("GearUnlock") + 6);
			catUnlocked.AchievementProgressLogic ();
			gearUnlocked.AchievementProgressLogic ();
			// Progress is a percentage of the achievement's step count; for example, 3 collected
			// cats out of 9 steps reports about 33.3.
			double progress = ((double)EncryptedPlayerPrefs.GetInt ("CatCollection") / (double) NPBinding.GameServices.GetNoOfStepsForCompletingAchievement ("Now the whole gang is complete!")) * 100;
			NPBinding.GameServices.ReportProgressWithGlobalID ("Now the whole gang is complete!", progress, ( bool _success, string _error) => {
				if (_success)
				{
					Debug.Log("Achievement finished successfully.");
				}
				else
				{
					Debug.Log("Fail to report progress");
				}
			});

		}
		// Runs after whichever branch ran; an index above 7 matches no branch, so only this line
		// takes effect.
		placeholder.text = string.Empty;
	}

	/// <summary>
	/// Feedback for a code with status 2: sound 1 and ":(" for half a second, then both texts are
	/// cleared.
	/// </summary>
	IEnumerator AlreadyUsed()
	{
		codeText.text = ":(";
		placeholder.text = ":(";
		GetComponent<AudioFromAnim> ().PlayAudioSFX (1, 1f);
		yield return new WaitForSeconds (0.5f);
		codeText.text = string.Empty;
		placeholder.text = string.Empty;
	}

	public void ValueChangeCheck() 
	{
			// Only entries of exactly 8 characters are compared, so the shorter ":D" and ":("
			// feedback text written into the field can't match a code.
			if (codeText.text.Length == 8) {
				for (int i = 0; i < codesWinner.Length; i++) {
					if (codeText.text == codesWinner [i]) {
						// Statuses 0 and 1 both count as unused; CorrectCode writes 2.
						if (EncryptedPlayerPrefs.GetInt ("UsedCode"+i) <= 1) {
							choose = i;
							Debug.Log ("Codigo Correcto");
							// The field is cleared before the reward runs, and CorrectCode then
							// writes ":D" into it.
							codeText.text = null;
							StartCoroutine (CorrectCode ());
						} else if (EncryptedPlayerPrefs.GetInt ("UsedCode"+i) == 2) {
							StartCoroutine (AlreadyUsed ());
						}
					} 
				}
			} 
	}
}
