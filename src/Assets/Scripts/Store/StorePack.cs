/*
 * Drives one store pack button: packSelected 1 is a rewarded video that pays coins, and 2 to 8 are
 * in-app purchases. OnEnable refreshes the pack each time it is enabled. It greys out the video
 * pack when the video cannot play, and writes the store's localized price into the label of the
 * other packs. PackLogic, run on release, maps the same numbers to the ad or to
 * IAPManager.BuyConsumable. Packs 3, 4 and 8 switch to a promo product when the encrypted
 * PromoNumber pref is 2, 3 or 4. HandleShowResult pays out only when the video finishes.
 */
using UnityEngine;
using VoxelBusters.NativePlugins;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;

public class StorePack : MonoBehaviour
{
	private Vector3 originalSize;
	/// <summary>
	/// Checked together with the ad service's own readiness; while false, the video pack is always
	/// greyed out.
	/// </summary>
	public bool adReady;
	public GameObject storeButton;
	/// <summary>
	/// Material for the video pack when it can play. blackWhite replaces it on the pack and on
	/// children 0 and 4 when it cannot.
	/// </summary>
	public Material pixelPerfect;
	public Material blackWhite;
	public int packSelected;

	void OnEnable()
	{
		// The video pack is available only when the device is online, adReady is true and the
		// rewardedVideo placement is ready. Then children 1 and 2 show and child 3 hides; in every
		// other case it is the reverse, with the black-and-white material.
		if(packSelected == 1){
			if(Application.internetReachability != NetworkReachability.NotReachable){
				if(adReady){
					if(Advertisement.IsReady("rewardedVideo")){
						GetComponent<SpriteRenderer>().material = pixelPerfect;
						transform.GetChild(1).gameObject.SetActive(true);
						transform.GetChild(2).gameObject.SetActive(true);
						transform.GetChild(3).gameObject.SetActive(false);
						transform.GetChild(0).GetComponent<SpriteRenderer>().material = pixelPerfect;
						transform.GetChild(4).GetComponent<SpriteRenderer>().material = pixelPerfect;
					}
					else{
						GetComponent<SpriteRenderer>().material = blackWhite;
						transform.GetChild(1).gameObject.SetActive(false);
						transform.GetChild(2).gameObject.SetActive(false);
						transform.GetChild(3).gameObject.SetActive(true);
						transform.GetChild(0).GetComponent<SpriteRenderer>().material = blackWhite;
						transform.GetChild(4).GetComponent<SpriteRenderer>().material = blackWhite;
					}
				}
				else{
					GetComponent<SpriteRenderer>().material = blackWhite;
					transform.GetChild(1).gameObject.SetActive(false);
					transform.GetChild(2).gameObject.SetActive(false);
					transform.GetChild(3).gameObject.SetActive(true);
					transform.GetChild(0).GetComponent<SpriteRenderer>().material = blackWhite;
					transform.GetChild(4).GetComponent<SpriteRenderer>().material = blackWhite;
				}
			}
			else{
				GetComponent<SpriteRenderer>().material = blackWhite;
				transform.GetChild(1).gameObject.SetActive(false);
				transform.GetChild(2).gameObject.SetActive(false);
				transform.GetChild(3).gameObject.SetActive(true);
				transform.GetChild(0).GetComponent<SpriteRenderer>().material = blackWhite;
				transform.GetChild(4).GetComponent<SpriteRenderer>().material = blackWhite;
			}
		}
		else if(packSelected == 2){
			// The price is written only when online and once IAPManager's store controller exists.
			// Otherwise the label keeps the text it already had.
			if(Application.internetReachability != NetworkReachability.NotReachable && IAPManager.m_StoreController != null){
				transform.GetChild(6).GetChild(0).GetComponent<EasyFontTextMesh>().Text = IAPManager.m_StoreController.products.WithID("pack1_id").metadata.localizedPriceString;
			}
		}
		else if(packSelected == 3){
			// A stored PromoNumber of 2 swaps this pack's price to promo2_id and shows children 7
			// and 8. PackLogic buys the same product, so the shown price and the purchase agree.
			if(EncryptedPlayerPrefs.GetInt("PromoNumber") == 2){
				//Change string with new price
				if(Application.internetReachability != NetworkReachability.NotReachable && IAPManager.m_StoreController != null){
					transform.GetChild(6).GetChild(0).GetComponent<EasyFontTextMesh>().Text = IAPManager.m_StoreController.products.WithID("promo2_id").metadata.localizedPriceString;
				}
				transform.GetChild(7).gameObject.SetActive(true);
				transform.GetChild(8).gameObject.SetActive(true);
			}
			else{
				if(Application.internetReachability != NetworkReachability.NotReachable && IAPManager.m_StoreController != null){
					transform.GetChild(6).GetChild(0).GetComponent<EasyFontTextMesh>().Text = IAPManager.m_StoreController.products.WithID("pack2_id").metadata.localizedPriceString;
				}
				transform.GetChild(7).gameObject.SetActive(false);
				transform.GetChild(8).gameObject.SetActive(false);
			}
		}
		else if(packSelected == 4){
			// Same as pack 3, with PromoNumber 3 selecting promo3_id over pack3_id.
			if(EncryptedPlayerPrefs.GetInt("PromoNumber") == 3){
				//Change string with new price
				if(Application.internetReachability != NetworkReachability.NotReachable && IAPManager.m_StoreController != null){
					transform.GetChild(6).GetChild(0).GetComponent<EasyFontTextMesh>().Text = IAPManager.m_StoreController.products.WithID("promo3_id").metadata.localizedPriceString;
				}
				transform.GetChild(7).gameObject.SetActive(true);
				transform.GetChild(8).gameObject.SetActive(true);
			}
			else{
				if(Application.internetReachability != NetworkReachability.NotReachable && IAPManager.m_StoreController != null){
					transform.GetChild(6).GetChild(0).GetComponent<EasyFontTextMesh>().Text = IAPManager.m_StoreController.products.WithID("pack3_id").metadata.localizedPriceString;
				}
				transform.GetChild(7).gameObject.SetActive(false);
				transform.GetChild(8).gameObject.SetActive(false);
			}
		}
		else if(packSelected == 5){
			if(Application.internetReachability != NetworkReachability.NotReachable && IAPManager.m_StoreController != null){
				transform.GetChild(6).GetChild(0).GetComponent<EasyFontTextMesh>().Text = IAPManager.m_StoreController.products.WithID("pack4_id").metadata.localizedPriceString;
			}
		}
		else if(packSelected == 6){
			if(Application.internetReachability != NetworkReachability.NotReachable && IAPManager.m_StoreController != null){
				transform.GetChild(6).GetChild(0).GetComponent<EasyFontTextMesh>().Text = IAPManager.m_StoreController.products.WithID("pack5_id").metadata.localizedPriceString;
			}
		}
		else if(packSelected == 7){
			if(Application.internetReachability != NetworkReachability.NotReachable && IAPManager.m_StoreController != null){
				transform.GetChild(6).GetChild(0).GetComponent<EasyFontTextMesh>().Text = IAPManager.m_StoreController.products.WithID("pack6_id").metadata.localizedPriceString;
			}
		}
		else if(packSelected == 8){
			// Same pattern, with PromoNumber 4 selecting promo4_id over pack7_id.
			if(EncryptedPlayerPrefs.GetInt("PromoNumber") == 4){
				//Change string with new price
				if(Application.internetReachability != NetworkReachability.NotReachable && IAPManager.m_StoreController != null){
					transform.GetChild(6).GetChild(0).GetComponent<EasyFontTextMesh>().Text = IAPManager.m_StoreController.products.WithID("promo4_id").metadata.localizedPriceString;
				}
				transform.GetChild(7).gameObject.SetActive(true);
				transform.GetChild(8).gameObject.SetActive(true);
			}
			else{
				if(Application.internetReachability != NetworkReachability.NotReachable && IAPManager.m_StoreController != null){
					transform.GetChild(6).GetChild(0).GetComponent<EasyFontTextMesh>().Text = IAPManager.m_StoreController.products.WithID("pack7_id").metadata.localizedPriceString;
				}
				transform.GetChild(7).gameObject.SetActive(false);
				transform.GetChild(8).gameObject.SetActive(false);
			}
		}
	}

	void Start()
	{
		originalSize = transform.localScale;
	}

	/// <summary>
	/// Shows the rewardedVideo ad only when online and the placement is ready. Online with no ad
	/// ready does nothing; offline shows a native one-button alert whose callback only logs.
	/// </summary>
	public void ShowRewardedAd()
	{
		if(Application.internetReachability != NetworkReachability.NotReachable){
			if(Advertisement.IsReady("rewardedVideo")){
				// The ad's result arrives later in HandleShowResult, not on return from Show.
				var options = new ShowOptions { resultCallback = HandleShowResult };
				Advertisement.Show("rewardedVideo", options);
			}
		}
		else{
			NPBinding.UI.ShowAlertDialogWithSingleButton("Error",
					"Unable to connect to the Internet",
					"OK",
					(string _buttonPressed) => {
						Debug.Log("Alert dialog closed");
						Debug.Log("ButtonPressed=" + _buttonPressed);
					});
		}
	}

	/// <summary>
	/// Only a finished video pays out; skipped or failed views change nothing.
	/// </summary>
	private void HandleShowResult(ShowResult result)
	{
		switch(result){
			case ShowResult.Finished:
				//Successful
				//Rewarded with 100 coins
				storeButton.GetComponent<StoreButton>().AddTime();
				// Coin particles start from child 0's world position.
				CoinParticle.particlePosition = transform.GetChild(0).position;
				CoinParticle.CallNonStaticEmission(10, 1);
				this.GetComponent<AudioFromAnim>().PlayAudioSFX(0, 1f);
				//Store the 100 coins
				EncryptedPlayerPrefs.SetInt("coin_currency_ID", EncryptedPlayerPrefs.GetInt("coin_currency_ID") + 100);
				break;
			case ShowResult.Skipped:
				//Skipped
				break;
			case ShowResult.Failed:
				//Error
				break;
		}
	}

	/// <summary>
	/// packSelected 1 plays the video, and 2 to 8 buy pack1_id to pack7_id in order. The exceptions
	/// are 3, 4 and 8, which buy a promo product while PromoNumber is 2, 3 or 4. Any other value
	/// does nothing.
	/// </summary>
	void PackLogic()
	{
		switch(packSelected){
			case 1:
				ShowRewardedAd();
				break;
			case 2:
				IAPManager.Instance.BuyConsumable("pack1_id");
				break;
			case 3:
				if(EncryptedPlayerPrefs.GetInt("PromoNumber") == 2){
					IAPManager.Instance.BuyConsumable("promo2_id");
				}
				else{
					IAPManager.Instance.BuyConsumable("pack2_id");
				}
				break;
			case 4:
				if(EncryptedPlayerPrefs.GetInt("PromoNumber") == 3){
					IAPManager.Instance.BuyConsumable("promo3_id");
				}
				else{
					IAPManager.Instance.BuyConsumable("pack3_id");
				}
				break;
			case 5:
				IAPManager.Instance.BuyConsumable("pack4_id");
				break;
			case 6:
				IAPManager.Instance.BuyConsumable("pack5_id");
				break;
			case 7:
				IAPManager.Instance.BuyConsumable("pack6_id");
				break;
			case 8:
				if(EncryptedPlayerPrefs.GetInt("PromoNumber") == 4){
					IAPManager.Instance.BuyConsumable("promo4_id");
				}
				else{
					IAPManager.Instance.BuyConsumable("pack7_id");
				}
				break;
		}
	}

	void OnMouseDown()
	{
		transform.localScale *= 0.9f;
	}

	void OnMouseUp()
	{
		transform.localScale = originalSize;
		// The click sound plays here for every pack, before any purchase or ad starts.
		this.GetComponent<AudioFromAnim>().PlayAudioSFX(0, 1f);
		PackLogic();
	}
}
