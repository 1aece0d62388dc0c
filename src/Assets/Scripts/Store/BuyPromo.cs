/*
 * Starts an in-app purchase of one of four promo products through IAPManager on release, and sizes
 * its label text by the stored language.
 */
using UnityEngine;

public class BuyPromo : MonoBehaviour
{
	private Vector3 originalSize;
	public int promoNumber;

	void OnEnable()
	{
		// Language 1 or 2 gets the smaller 0.48 text size. Any other value, including an unset key
		// read as 0, gets 0.63.
		if(PlayerPrefs.GetInt("language") == 2 || PlayerPrefs.GetInt("language") == 1)
			this.transform.GetChild(0).GetComponent<EasyFontTextMesh>().Size = 0.48f;
		else
			this.transform.GetChild(0).GetComponent<EasyFontTextMesh>().Size = 0.63f;
	}

	void Start()
	{
		originalSize = transform.localScale;
	}

	void PromoLogic()
	{
		// promoNumber 1 to 4 picks promo1_id to promo4_id; any other value buys nothing.
		switch(promoNumber){
			case 1:
				IAPManager.Instance.BuyConsumable("promo1_id");
				break;
			case 2:
				IAPManager.Instance.BuyConsumable("promo2_id");
				break;
			case 3:
				IAPManager.Instance.BuyConsumable("promo3_id");
				break;
			case 4:
				IAPManager.Instance.BuyConsumable("promo4_id");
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
		PromoLogic();
	}
}
