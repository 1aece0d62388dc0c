/*
 * Restores saved game progress from cloud key-value storage into local encrypted player prefs,
 * guarded by the "RestoreSuccess" flag so it runs only once. OnEnable colors the label blue while
 * no restore has succeeded and gray afterward, and OnMouseUp calls RestoreData only while that
 * flag is 0. RestoreData copies each cloud key that exists, merges the fish-number string with the
 * local one, and fills defaults for some per-slot gear values. It then marks the restore done and
 * loads scene 0.
 */
using UnityEngine;

public class RestoreButton : MonoBehaviour {

	private Vector3 originalSize; 
	Color blueText = new Color(1f / 255f, 172f / 255f, 202f / 255f, 1f);
	Color grayText = new Color(193f / 255f, 193f / 255f, 193f / 255f, 1f);

	void OnEnable () 
	{
		if (EncryptedPlayerPrefs.GetInt ("RestoreSuccess") == 0) {
			GetComponent<EasyFontTextMesh> ().FontColorTop = blueText;
		} else {
			GetComponent<EasyFontTextMesh> ().FontColorTop = grayText;
		}
	}

	void Start () 
	{
		// Scale is captured once in Start, so OnMouseDown and OnMouseUp always scale relative to
		// the first value.
		originalSize = transform.localScale;
	}

	void OnMouseDown ()
	{
		transform.localScale *= 0.8f;
	}

	void OnMouseUp ()
	{
		transform.localScale = originalSize;
		GetComponent<AudioFromAnim> ().PlayAudioSFX (0, 1f);
		if (EncryptedPlayerPrefs.GetInt ("RestoreSuccess") == 0) {
			RestoreData ();
		}
	}

	void RestoreData ()
	{
		// Stored as a DateTime string three days after the moment of restoring, whatever the cloud
		// holds.
		EncryptedPlayerPrefs.SetString ("ChangeDayPromo", System.DateTime.Now.AddDays (3).ToString ());
		if (NPBinding.CloudServices.HasKey ("FirstDayCicle")) {
			EncryptedPlayerPrefs.SetString ("FirstDayCicle", NPBinding.CloudServices.GetString ("FirstDayCicle"));
		}
		if (NPBinding.CloudServices.HasKey ("FishNumbers")) {
			string s = NPBinding.CloudServices.GetString ("FishNumbers");
			// When the cloud string is shorter than fishes.Count + 6, zeros are inserted before
			// its last six characters until it reaches that length; the insert index simplifies to
			// s.Length - 6. Example: with 10 fishes and a 12-character string, 4 zeros go in at
			// index 6, giving 16 characters.
			if (s.Length - 6 < GameLogic.Instance.fishes.Count && s.Length != 0) {
				string w = string.Empty;
				for (int z = 0; z < GameLogic.Instance.fishes.Count - (s.Length - 6); z++) {
					w += "0";
				}
				s = s.Insert (GameLogic.Instance.fishes.Count - ((GameLogic.Instance.fishes.Count - (s.Length - 6))), w);
			} else {
				// Otherwise the cloud string is padded with '0' to the local length, and each of
				// the first f.Length positions keeps the higher of the cloud and local digits.
				// Example: local "0210" and cloud "12" pad to "1200" and merge to "1210". An empty
				// cloud string also lands here and yields the local string.
				string f = EncryptedPlayerPrefs.GetString ("FishNumbers");
				s = s.PadRight (f.Length, '0');
				for (int k = 0; k < f.Length; k++) {
					if (char.GetNumericValue (s [k]) < char.GetNumericValue (f [k])) {
						char[] digits = s.ToCharArray ();
						digits [k] = f [k];
						s = new string (digits);
					}
				}
			}
			EncryptedPlayerPrefs.SetString ("FishNumbers", s);
		}

		if (NPBinding.CloudServices.HasKey ("coin_currency_ID")) {
			// Cloud numbers come back as long, and the (int) cast keeps only the low 32 bits of
			// values outside the int range. Each key is copied only when the cloud has it, so
			// missing keys leave local values untouched.
			EncryptedPlayerPrefs.SetInt ("coin_currency_ID", (int)NPBinding.CloudServices.GetLong ("coin_currency_ID"));
		}
		if (NPBinding.CloudServices.HasKey ("jewel_currency_ID")) {
			EncryptedPlayerPrefs.SetInt ("jewel_currency_ID", (int)NPBinding.CloudServices.GetLong ("jewel_currency_ID"));
		}
		if (NPBinding.CloudServices.HasKey ("Tutorial")) {
			EncryptedPlayerPrefs.SetInt ("Tutorial", (int)NPBinding.CloudServices.GetLong ("Tutorial"));
		}
		if (NPBinding.CloudServices.HasKey ("CatCollection")) {
			EncryptedPlayerPrefs.SetInt ("CatCollection", (int)NPBinding.CloudServices.GetLong ("CatCollection"));
		}
		if (NPBinding.CloudServices.HasKey ("GearUnlock")) {
			EncryptedPlayerPrefs.SetInt ("GearUnlock", (int)NPBinding.CloudServices.GetLong ("GearUnlock"));
		}
		if (NPBinding.CloudServices.HasKey ("TotalBait")) {
			EncryptedPlayerPrefs.SetInt ("TotalBait", (int)NPBinding.CloudServices.GetLong ("TotalBait"));
		}
		if (NPBinding.CloudServices.HasKey ("RepairGear")) {
			EncryptedPlayerPrefs.SetInt ("RepairGear", (int)NPBinding.CloudServices.GetLong ("RepairGear"));
		}
		if (NPBinding.CloudServices.HasKey ("RodLaunches")) {
			EncryptedPlayerPrefs.SetInt ("RodLaunches", (int)NPBinding.CloudServices.GetLong ("RodLaunches"));
		}
		if (NPBinding.CloudServices.HasKey ("FishPorcentage")) {
			EncryptedPlayerPrefs.SetInt ("FishPorcentage", (int)NPBinding.CloudServices.GetLong ("FishPorcentage"));
		}
		if (NPBinding.CloudServices.HasKey ("ShareApp")) {
			EncryptedPlayerPrefs.SetInt ("ShareApp", (int)NPBinding.CloudServices.GetLong ("ShareApp"));
		}
		if (NPBinding.CloudServices.HasKey ("Later")) {
			EncryptedPlayerPrefs.SetInt ("Later", (int)NPBinding.CloudServices.GetLong ("Later"));
		}
		if (NPBinding.CloudServices.HasKey ("DailyRewards")) {
			EncryptedPlayerPrefs.SetInt ("DailyRewards", (int)NPBinding.CloudServices.GetLong ("DailyRewards"));
		}
		if (NPBinding.CloudServices.HasKey ("VIPMember")) {
			EncryptedPlayerPrefs.SetInt ("VIPMember", (int)NPBinding.CloudServices.GetLong ("VIPMember"));
		}
		if (NPBinding.CloudServices.HasKey ("NewFish")) {
			EncryptedPlayerPrefs.SetInt ("NewFish", (int)NPBinding.CloudServices.GetLong ("NewFish"));
		}
		if (NPBinding.CloudServices.HasKey ("FishestoLevel")) {
			EncryptedPlayerPrefs.SetInt ("FishestoLevel", (int)NPBinding.CloudServices.GetLong ("FishestoLevel"));
		}
		if (NPBinding.CloudServices.HasKey ("Level")) {
			EncryptedPlayerPrefs.SetInt ("Level", (int)NPBinding.CloudServices.GetLong ("Level"));
		}
		if (NPBinding.CloudServices.HasKey ("ExtraSlot")) {
			EncryptedPlayerPrefs.SetInt ("ExtraSlot", (int)NPBinding.CloudServices.GetLong ("ExtraSlot"));
		}
		if (NPBinding.CloudServices.HasKey ("TotalCapture")) {
			EncryptedPlayerPrefs.SetInt ("TotalCapture", (int)NPBinding.CloudServices.GetLong ("TotalCapture"));
		}
		if (NPBinding.CloudServices.HasKey ("PromoNumber")) {
			EncryptedPlayerPrefs.SetInt ("PromoNumber", (int)NPBinding.CloudServices.GetLong ("PromoNumber"));
		}
		if (NPBinding.CloudServices.HasKey ("PromoNotif")) {
			EncryptedPlayerPrefs.SetInt ("PromoNotif", (int)NPBinding.CloudServices.GetLong ("PromoNotif"));
		}
		if (NPBinding.CloudServices.HasKey ("DayNight")) {
			EncryptedPlayerPrefs.SetInt ("DayNight", (int)NPBinding.CloudServices.GetLong ("DayNight"));
		}
		if (NPBinding.CloudServices.HasKey ("UsedCode1")) {
			EncryptedPlayerPrefs.SetInt ("UsedCode1", (int)NPBinding.CloudServices.GetLong ("UsedCode1"));
		}
		if (NPBinding.CloudServices.HasKey ("DaysLogged")) {
			EncryptedPlayerPrefs.SetInt ("DaysLogged", (int)NPBinding.CloudServices.GetLong ("DaysLogged"));
		}
		// DailyFishes uses indices 0 to 4, unlike the 1-based families below.
		for (int i = 0; i < 5; i++) {
			if (NPBinding.CloudServices.HasKey ("DailyFishes" + i)) {
				EncryptedPlayerPrefs.SetInt ("DailyFishes" + i, (int)NPBinding.CloudServices.GetLong ("DailyFishes" + i));
			}

		}
		// Mastery and max-level keys both run from 1 to 8, and bait quantities from 1 to 7.
		for (int e = 1; e < 9; e++) {
			if (NPBinding.CloudServices.HasKey ("MasteryAchievement" + e)) {
				EncryptedPlayerPrefs.SetInt ("MasteryAchievement" + e, (int)NPBinding.CloudServices.GetLong ("MasteryAchievement" + e));
			}
			if (NPBinding.CloudServices.HasKey ("MaxLevel" + e)) {
				EncryptedPlayerPrefs.SetInt ("MaxLevel" + e, (int)NPBinding.CloudServices.GetLong ("MaxLevel" + e));
			}
		}
		for (int a = 1; a < 8; a++) {
			if (NPBinding.CloudServices.HasKey ("BaitQuantity" + a)) {
				EncryptedPlayerPrefs.SetInt ("BaitQuantity" + a, (int)NPBinding.CloudServices.GetLong ("BaitQuantity" + a));
			}
		}
		// Three slots, b = 1 to 3. Selections are copied for every slot, but line choice and gear
		// ownership only for unlocked slots.
		for (int b = 1; b < 4; b++) {
			if (NPBinding.CloudServices.HasKey ("PossibleCaptureFish" + b)) {
				EncryptedPlayerPrefs.SetInt ("PossibleCaptureFish" + b, (int)NPBinding.CloudServices.GetLong ("PossibleCaptureFish" + b));
			}
			if (NPBinding.CloudServices.HasKey ("PossibleLevelFish" + b)) {
				EncryptedPlayerPrefs.SetInt ("PossibleLevelFish" + b, (int)NPBinding.CloudServices.GetLong ("PossibleLevelFish" + b));
			}
			if (NPBinding.CloudServices.HasKey ("IdleTime" + b)) {
				EncryptedPlayerPrefs.SetString ("IdleTime" + b, NPBinding.CloudServices.GetString ("IdleTime" + b));
			}
			if (NPBinding.CloudServices.HasKey ("CatSelected" + b)) {
				EncryptedPlayerPrefs.SetInt ("CatSelected" + b, (int)NPBinding.CloudServices.GetLong ("CatSelected" + b));
			}
			if (NPBinding.CloudServices.HasKey ("SelectedBait" + b)) {
				EncryptedPlayerPrefs.SetInt ("SelectedBait" + b, (int)NPBinding.CloudServices.GetLong ("SelectedBait" + b));
			}
			if (NPBinding.CloudServices.HasKey ("SlotSelectedRod" + b)) {
				EncryptedPlayerPrefs.SetInt ("SlotSelectedRod" + b, (int)NPBinding.CloudServices.GetLong ("SlotSelectedRod" + b));
				Debug.Log ((int)NPBinding.CloudServices.GetLong ("SlotSelectedRod" + b));
			}
			// Slot b counts as unlocked when b - 1 <= ExtraSlot: only slot 1 for ExtraSlot 0,
			// slots 1 and 2 for 1, and all three for 2. ExtraSlot was restored above, so the cloud
			// value is used when it existed; a missing selected line defaults to 1.
			if (b - 1 <= EncryptedPlayerPrefs.GetInt ("ExtraSlot")) {
				if (NPBinding.CloudServices.HasKey ("SlotSelectedLine" + b)) {
					EncryptedPlayerPrefs.SetInt ("SlotSelectedLine" + b, (int)NPBinding.CloudServices.GetLong ("SlotSelectedLine" + b));
				} else {
					EncryptedPlayerPrefs.SetInt ("SlotSelectedLine" + b, 1);
				}
			}

			if (NPBinding.CloudServices.HasKey ("RodLaunchCat" + b)) {
				EncryptedPlayerPrefs.SetInt ("RodLaunchCat" + b, (int)NPBinding.CloudServices.GetLong ("RodLaunchCat" + b));
			}
			if (NPBinding.CloudServices.HasKey ("PowerUp" + b)) {
				EncryptedPlayerPrefs.SetInt ("PowerUp" + b, (int)NPBinding.CloudServices.GetLong ("PowerUp" + b));
			}
			// Rod and line ownership for items 1 to 6, with no default written when a key is
			// missing.
			for (int c = 1; c < 7; c++) {
				if (b - 1 <= EncryptedPlayerPrefs.GetInt ("ExtraSlot")) {
					if (NPBinding.CloudServices.HasKey ("Slot" + b + "Rod" + c)) {
						EncryptedPlayerPrefs.SetInt ("Slot" + b + "Rod" + c, (int)NPBinding.CloudServices.GetLong ("Slot" + b + "Rod" + c));
					} 
					if (NPBinding.CloudServices.HasKey ("Slot" + b + "Line" + c)) {
						EncryptedPlayerPrefs.SetInt ("Slot" + b + "Line" + c, (int)NPBinding.CloudServices.GetLong ("Slot" + b + "Line" + c));
					} 
				}
			}
			// Line life for items 1 to 7 in unlocked slots; a missing cloud value resets it to 3.
			for (int c = 1; c < 8; c++) {
				if (b -1 <= EncryptedPlayerPrefs.GetInt ("ExtraSlot")) {
					if (NPBinding.CloudServices.HasKey ("Slot" + b + "LineLife" + c)) {
						EncryptedPlayerPrefs.SetInt ("Slot" + b + "LineLife" + c, (int)NPBinding.CloudServices.GetLong ("Slot" + b + "LineLife" + c));
					} else {
						EncryptedPlayerPrefs.SetInt ("Slot" + b + "LineLife" + c, 3);
					}
				}
			}
		}
		// Cat characters 1 to 9.
		for (int k=1; k<10; k++) {
			if (NPBinding.CloudServices.HasKey ("CatCharacter" + k)) {
				EncryptedPlayerPrefs.SetInt ("CatCharacter" + k, (int)NPBinding.CloudServices.GetLong ("CatCharacter" + k));
			}
		}
		// The flag is set only after every copy has run, so from here on OnEnable shows gray and
		// OnMouseUp skips RestoreData.
		EncryptedPlayerPrefs.SetInt ("RestoreSuccess", 1);
		UnityEngine.SceneManagement.SceneManager.LoadScene (0);
	}
}
