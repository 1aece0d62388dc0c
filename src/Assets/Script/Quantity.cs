/*
 * Picks a sprite and a set of Animator bool flags for this object from the device model and the
 * main camera's aspect ratio, and shows the coin and jewel balances in two child text meshes.
 * Awake and OnEnable run the same selection, so the choice is made on first activation and made
 * again each time the object is re-enabled. OnEnable also subscribes to
 * EncryptedPlayerPrefs.OnCurrencyBalanceChanged so that the texts refresh when a balance changes.
 * OnDisable and OnDestroy remove that handler, so it is attached once per enabled period rather
 * than piling up.
 */
using UnityEngine;

public class Quantity : MonoBehaviour {
	/// <summary>
	/// iphonexSprite is assigned only in the branch that matches an "iPhone10" model or an aspect
	/// of 2.16 to 2.17. Every other matched branch assigns normalSprite.
	/// </summary>
	public Sprite iphonexSprite;
	public Sprite normalSprite;

	/// <summary>
	/// The whole block sits inside the Animator check, so with no Animator the sprite is left as
	/// set in the scene as well.
	/// </summary>
	void Awake () {
		if (GetComponent<Animator>() != null) {
			// Branches are tested in order and the first match wins. Any model containing "iPhone"
			// but not "iPhone10" lands here whatever its aspect. Any device with an aspect of 1.7
			// to 1.8 lands here too, including a model containing "iPhone10" or "iPad". This is
			// the only branch that leaves all seven flags false.
			if ((SystemInfo.deviceModel.Contains ("iPhone") && !SystemInfo.deviceModel.Contains ("iPhone10")) || (Camera.main.aspect <= 1.8f && Camera.main.aspect >= 1.7f)) {
				this.GetComponent<SpriteRenderer> ().sprite = normalSprite;
				this.GetComponent<Animator> ().SetBool ("1610", false);
				this.GetComponent<Animator> ().SetBool ("18:9", false);
				this.GetComponent<Animator> ().SetBool ("samsung", false);
				this.GetComponent<Animator> ().SetBool ("iPhoneX", false);
				this.GetComponent<Animator> ().SetBool ("iPad", false);
				this.GetComponent<Animator> ().SetBool ("141:1", false);
				this.GetComponent<Animator> ().SetBool ("5:3", false);

			} else if (Camera.main.aspect >= 1.6f && Camera.main.aspect <= 1.61f) {
				// Covers aspects of 1.6 to 1.61 inclusive. An aspect of 1.615 falls between this
				// range and the next one, and on a model containing neither "iPhone10" nor "iPad"
				// it matches no branch at all.
				this.GetComponent<SpriteRenderer> ().sprite = normalSprite;
				this.GetComponent<Animator> ().SetBool ("1610", true);
				this.GetComponent<Animator> ().SetBool ("18:9", false);
				this.GetComponent<Animator> ().SetBool ("samsung", false);
				this.GetComponent<Animator> ().SetBool ("iPhoneX", false);
				this.GetComponent<Animator> ().SetBool ("iPad", false);
				this.GetComponent<Animator> ().SetBool ("141:1", false);
				this.GetComponent<Animator> ().SetBool ("5:3", false);

			} else if (Camera.main.aspect >= 1.62f && Camera.main.aspect <= 1.68f) {
				this.GetComponent<SpriteRenderer> ().sprite = normalSprite;
				this.GetComponent<Animator> ().SetBool ("5:3", true);
				this.GetComponent<Animator> ().SetBool ("1610", false);
				this.GetComponent<Animator> ().SetBool ("18:9", false);
				this.GetComponent<Animator> ().SetBool ("samsung", false);
				this.GetComponent<Animator> ().SetBool ("iPhoneX", false);
				this.GetComponent<Animator> ().SetBool ("iPad", false);
				this.GetComponent<Animator> ().SetBool ("141:1", false);

			} else if(Camera.main.aspect == 2f){
				// This uses exact float equality, so the branch is taken only when the aspect is
				// exactly 2. A value such as 2.001 goes on to the later checks.
				this.GetComponent<SpriteRenderer> ().sprite = normalSprite;
				this.GetComponent<Animator> ().SetBool ("1610", false);
				this.GetComponent<Animator> ().SetBool ("18:9", true);
				this.GetComponent<Animator> ().SetBool ("samsung", false);
				this.GetComponent<Animator> ().SetBool ("iPhoneX", false);
				this.GetComponent<Animator> ().SetBool ("iPad", false);
				this.GetComponent<Animator> ().SetBool ("141:1", false);
				this.GetComponent<Animator> ().SetBool ("5:3", false);

			}else if(Camera.main.aspect >= 2.05f && Camera.main.aspect <= 2.06f){
				// Only an aspect of 2.05 to 2.06 inclusive sets "samsung".
				this.GetComponent<SpriteRenderer> ().sprite = normalSprite;
				this.GetComponent<Animator> ().SetBool ("1610", false);
				this.GetComponent<Animator> ().SetBool ("18:9", false);
				this.GetComponent<Animator> ().SetBool ("samsung", true);
				this.GetComponent<Animator> ().SetBool ("iPhoneX", false);
				this.GetComponent<Animator> ().SetBool ("iPad", false);
				this.GetComponent<Animator> ().SetBool ("141:1", false);
				this.GetComponent<Animator> ().SetBool ("5:3", false);

			}else if(SystemInfo.deviceModel.Contains ("iPhone10") || (Camera.main.aspect >= 2.16f && Camera.main.aspect <= 2.17)){
				// Reached by a model containing "iPhone10" whose aspect missed every earlier
				// range, or by an aspect of 2.16 to 2.17 on a model that did not match the first
				// branch.
				this.GetComponent<SpriteRenderer> ().sprite = iphonexSprite;
				this.GetComponent<Animator> ().SetBool ("1610", false);
				this.GetComponent<Animator> ().SetBool ("18:9", false);
				this.GetComponent<Animator> ().SetBool ("samsung", false);
				this.GetComponent<Animator> ().SetBool ("iPhoneX", true);
				this.GetComponent<Animator> ().SetBool ("iPad", false);
				this.GetComponent<Animator> ().SetBool ("141:1", false);
				this.GetComponent<Animator> ().SetBool ("5:3", false);
			}else if(SystemInfo.deviceModel.Contains ("iPad") || Camera.main.aspect <= 1.34f){
				this.GetComponent<SpriteRenderer> ().sprite = normalSprite;
				this.GetComponent<Animator> ().SetBool ("1610", false);
				this.GetComponent<Animator> ().SetBool ("18:9", false);
				this.GetComponent<Animator> ().SetBool ("samsung", false);
				this.GetComponent<Animator> ().SetBool ("iPhoneX", false);
				this.GetComponent<Animator> ().SetBool ("iPad", true);
				this.GetComponent<Animator> ().SetBool ("141:1", false);
				this.GetComponent<Animator> ().SetBool ("5:3", false);
			}else if(Camera.main.aspect >= 1.4f && Camera.main.aspect <= 1.43){
				this.GetComponent<SpriteRenderer> ().sprite = normalSprite;
				this.GetComponent<Animator> ().SetBool ("1610", false);
				this.GetComponent<Animator> ().SetBool ("18:9", false);
				this.GetComponent<Animator> ().SetBool ("samsung", false);
				this.GetComponent<Animator> ().SetBool ("iPhoneX", false);
				this.GetComponent<Animator> ().SetBool ("iPad", false);
				this.GetComponent<Animator> ().SetBool ("141:1", true);
				this.GetComponent<Animator> ().SetBool ("5:3", false);
			}
		}

	}

    /// <summary>
    /// Repeats Awake's selection chain so the layout is re-evaluated on every enable. Any change to
    /// one chain needs the same change in the other.
    /// </summary>
    private void OnEnable()
    {
        if (GetComponent<Animator>() != null)
        {
            if ((SystemInfo.deviceModel.Contains("iPhone") && !SystemInfo.deviceModel.Contains("iPhone10")) || (Camera.main.aspect <= 1.8f && Camera.main.aspect >= 1.7f))
            {
                this.GetComponent<SpriteRenderer>().sprite = normalSprite;
                this.GetComponent<Animator>().SetBool("1610", false);
                this.GetComponent<Animator>().SetBool("18:9", false);
                this.GetComponent<Animator>().SetBool("samsung", false);
                this.GetComponent<Animator>().SetBool("iPhoneX", false);
                this.GetComponent<Animator>().SetBool("iPad", false);
                this.GetComponent<Animator>().SetBool("141:1", false);
                this.GetComponent<Animator>().SetBool("5:3", false);

            }
            else if (Camera.main.aspect >= 1.6f && Camera.main.aspect <= 1.61f)
            {
                this.GetComponent<SpriteRenderer>().sprite = normalSprite;
                this.GetComponent<Animator>().SetBool("1610", true);
                this.GetComponent<Animator>().SetBool("18:9", false);
                this.GetComponent<Animator>().SetBool("samsung", false);
                this.GetComponent<Animator>().SetBool("iPhoneX", false);
                this.GetComponent<Animator>().SetBool("iPad", false);
                this.GetComponent<Animator>().SetBool("141:1", false);
                this.GetComponent<Animator>().SetBool("5:3", false);

            }
            else if (Camera.main.aspect >= 1.62f && Camera.main.aspect <= 1.68f)
            {
                this.GetComponent<SpriteRenderer>().sprite = normalSprite;
                this.GetComponent<Animator>().SetBool("1610", false);
                this.GetComponent<Animator>().SetBool("18:9", false);
                this.GetComponent<Animator>().SetBool("samsung", false);
                this.GetComponent<Animator>().SetBool("iPhoneX", false);
                this.GetComponent<Animator>().SetBool("iPad", false);
                this.GetComponent<Animator>().SetBool("141:1", false);
                this.GetComponent<Animator>().SetBool("5:3", true);

            }
            else if (Camera.main.aspect == 2f)
            {
                this.GetComponent<SpriteRenderer>().sprite = normalSprite;
                this.GetComponent<Animator>().SetBool("1610", false);
                this.GetComponent<Animator>().SetBool("18:9", true);
                this.GetComponent<Animator>().SetBool("samsung", false);
                this.GetComponent<Animator>().SetBool("iPhoneX", false);
                this.GetComponent<Animator>().SetBool("iPad", false);
                this.GetComponent<Animator>().SetBool("141:1", false);
                this.GetComponent<Animator>().SetBool("5:3", false);

            }
            else if (Camera.main.aspect >= 2.05f && Camera.main.aspect <= 2.06f)
            {
                this.GetComponent<SpriteRenderer>().sprite = normalSprite;
                this.GetComponent<Animator>().SetBool("1610", false);
                this.GetComponent<Animator>().SetBool("18:9", false);
                this.GetComponent<Animator>().SetBool("samsung", true);
                this.GetComponent<Animator>().SetBool("iPhoneX", false);
                this.GetComponent<Animator>().SetBool("iPad", false);
                this.GetComponent<Animator>().SetBool("141:1", false);
                this.GetComponent<Animator>().SetBool("5:3", false);

            }
            else if (SystemInfo.deviceModel.Contains("iPhone10") || (Camera.main.aspect >= 2.16f && Camera.main.aspect <= 2.17))
            {
                this.GetComponent<SpriteRenderer>().sprite = iphonexSprite;
                this.GetComponent<Animator>().SetBool("1610", false);
                this.GetComponent<Animator>().SetBool("18:9", false);
                this.GetComponent<Animator>().SetBool("samsung", false);
                this.GetComponent<Animator>().SetBool("iPhoneX", true);
                this.GetComponent<Animator>().SetBool("iPad", false);
                this.GetComponent<Animator>().SetBool("141:1", false);
                this.GetComponent<Animator>().SetBool("5:3", false);
            }
            else if (SystemInfo.deviceModel.Contains("iPad") || Camera.main.aspect <= 1.34f)
            {
                this.GetComponent<SpriteRenderer>().sprite = normalSprite;
                this.GetComponent<Animator>().SetBool("1610", false);
                this.GetComponent<Animator>().SetBool("18:9", false);
                this.GetComponent<Animator>().SetBool("samsung", false);
                this.GetComponent<Animator>().SetBool("iPhoneX", false);
                this.GetComponent<Animator>().SetBool("iPad", true);
                this.GetComponent<Animator>().SetBool("141:1", false);
                this.GetComponent<Animator>().SetBool("5:3", false);
            }
            else if (Camera.main.aspect >= 1.4f && Camera.main.aspect <= 1.43)
            {
                this.GetComponent<SpriteRenderer>().sprite = normalSprite;
                this.GetComponent<Animator>().SetBool("1610", false);
                this.GetComponent<Animator>().SetBool("18:9", false);
                this.GetComponent<Animator>().SetBool("samsung", false);
                this.GetComponent<Animator>().SetBool("iPhoneX", false);
                this.GetComponent<Animator>().SetBool("iPad", false);
                this.GetComponent<Animator>().SetBool("141:1", true);
                this.GetComponent<Animator>().SetBool("5:3", false);
            }
        }
        // Init runs before the handler is attached and before the balances below are read.
        EncryptedPlayerPrefs.Init();
        // Paired with the removal in OnDisable. Because Unity alternates OnEnable and OnDisable,
        // at most one copy of this handler is attached while the object is active.
        EncryptedPlayerPrefs.OnCurrencyBalanceChanged += new EncryptedPlayerPrefs.CurrencyBalanceChanged(OnCurrencyBalanceChanged);
        // Child 0 must hold the coin text and child 1 the jewel text. "N0" formats with group
        // separators and no decimals; for example, 12345 becomes "12,345" under an English
        // culture.
        transform.GetChild(0).GetComponent<EasyFontTextMesh>().Text = EncryptedPlayerPrefs.GetInt("coin_currency_ID").ToString("N0");
        transform.GetChild(1).GetComponent<EasyFontTextMesh>().Text = EncryptedPlayerPrefs.GetInt("jewel_currency_ID").ToString("N0");
    }

    /// <summary>
    /// Clears the Animator's "Enter" flag, but only when the parent object's name contains "Aqua".
    /// </summary>
    void OutCount(){
		if (transform.parent.name.Contains ("Aqua")) {
			GetComponent<Animator> ().SetBool ("Enter", false);
		}
	}

    /// <summary>
    /// Rereads both balances and rewrites the same two child texts that OnEnable fills.
    /// </summary>
    void OnCurrencyBalanceChanged()
    {
        transform.GetChild(0).GetComponent<EasyFontTextMesh>().Text = EncryptedPlayerPrefs.GetInt("coin_currency_ID").ToString("N0");
        transform.GetChild(1).GetComponent<EasyFontTextMesh>().Text = EncryptedPlayerPrefs.GetInt("jewel_currency_ID").ToString("N0");
    }

    void OnDisable()
    {
        // Removing a newly built delegate works because delegates compare equal by target and
        // method. Removing a handler that is not attached has no effect.
        EncryptedPlayerPrefs.OnCurrencyBalanceChanged -= new EncryptedPlayerPrefs.CurrencyBalanceChanged(OnCurrencyBalanceChanged);
    }

    void OnDestroy()
    {
        // If OnDisable already ran, this second removal finds nothing and does nothing.
        EncryptedPlayerPrefs.OnCurrencyBalanceChanged -= new EncryptedPlayerPrefs.CurrencyBalanceChanged(OnCurrencyBalanceChanged);
    }
}
