using System;
using UnityEngine;
using UnityEngine.Advertisements;

/// <summary>
/// Button that ends catButton's wait either by a rewarded ad or by paying jewelCost jewels.
/// </summary>
public class PayCountDown : MonoBehaviour
{
	Vector3 originalSize;

	public CatsButton catButton;
	public StoreButton storeButton;
	public int catSlot;
	public int jewelCost;

    private void OnEnable()
    {
        // Removed in both OnDisable and OnDestroy; removing a handler that is not attached does
        // nothing, so the double removal is harmless.
        EasyTouch.On_TouchStart += On_TouchStart;
		EasyTouch.On_TouchUp += On_TouchUp;
    }

	// Use this for initialization
	void Start ()
	{
		originalSize = transform.localScale;
	}

	//CARGA DE ADS RECOMPENSADOS
	public void ShowRewardedAd()
	{
		// Check for internet connection
		if (Application.internetReachability == NetworkReachability.NotReachable) //Si no tengo internet, retorna nulo
		{
			// Offline, no ad is shown and no callback runs, so nothing is granted.
			return;
		}

		if (Advertisement.IsReady("rewardedVideo")) //Si tengo internet y un ADS para mostrar lo muestro
		{
			var options = new ShowOptions { resultCallback = HandleShowResult };
			Advertisement.Show("rewardedVideo", options);
		}
	}


	//OPCIONES DE ADS RECOMPENSADO
	private void HandleShowResult(ShowResult result)
	{
		// Only Finished grants the reward; Skipped and Failed leave the countdown running.
		switch (result)
		{
			case ShowResult.Skipped:
			break;
			case ShowResult.Finished: //Si el ADS se reprodujo por completo, gana un pollito
				base.GetComponent<AudioFromAnim>().PlayAudioSFX(0, 1f);
				// endTime is set to now before Finish so the countdown reads as already elapsed.
				catButton.endTime = DateTime.Now;
				catButton.Finish();
				break;
			case ShowResult.Failed:
			break;
		}
	}

	//OPCIONES DE LA YOCASTA
    void On_TouchStart(Gesture gesture)
	{
		if (gesture.pickObject == gameObject && gesture.fingerIndex == 0)
		{
			// TouchUp restores the saved scale instead of dividing by 0.8, so repeated presses
			// don't drift.
			transform.localScale *= 0.8f;
		}
	}

	//OPCIONES DE LA YOCASTA
    void On_TouchUp (Gesture gesture)
	{
		if (gesture.pickObject == gameObject && gesture.fingerIndex == 0)
		{
			transform.localScale = originalSize;
			// A stored count with remainder 2 (2, 5, 8...) offers a rewarded ad; every other count
			// pays with jewels only.
			if (EncryptedPlayerPrefs.GetInt("RodLaunchCat" + catSlot) % 3 == 2) //REWARDED
			{
				// Check for internet connection
				if (Application.internetReachability == NetworkReachability.NotReachable) //No tengo internet, gano con gemas
				{
					//Si cuento con las gemas necesarias, gano el pollito
					if (EncryptedPlayerPrefs.GetInt("jewel_currency_ID") >= jewelCost)
					{
						base.GetComponent<AudioFromAnim>().PlayAudioSFX(0, 1f);
						// The collider is disabled before paying so a second tap can't charge
						// twice.
						GetComponent<BoxCollider2D>().enabled = false;
						// The deduction follows the >= check, so a non-negative jewelCost never
						// pushes the balance below zero.
						EncryptedPlayerPrefs.SetInt("jewel_currency_ID", EncryptedPlayerPrefs.GetInt("jewel_currency_ID") - jewelCost);
						catButton.endTime = DateTime.Now;
						catButton.Finish();
					}
					else //Si no cuento con las gemas necesarias, abro la tienda
					{
						base.GetComponent<AudioFromAnim>().PlayAudioSFX(1, 1f);
						storeButton.StartCoroutine(storeButton.ActivateStore());
					}
				}
				else //Si tengo internet
				{
					// With no ad ready, this falls back to the same jewel logic used offline.
					if (Advertisement.IsReady("rewardedVideo")) //Si tengo un ADS recompensado, lo muestro
					{
						var options = new ShowOptions { resultCallback = HandleShowResult };
						Advertisement.Show("rewardedVideo", options);
					}
					else //Si no tengo un ADS que mostrar, recurro a la logica de gemas para ganar el pollito
					{
						//Si cuento con las gemas necesarias, gano el pollito
						if (EncryptedPlayerPrefs.GetInt("jewel_currency_ID") >= jewelCost)
						{
							base.GetComponent<AudioFromAnim>().PlayAudioSFX(0, 1f);
							GetComponent<BoxCollider2D>().enabled = false;
							EncryptedPlayerPrefs.SetInt("jewel_currency_ID", EncryptedPlayerPrefs.GetInt("jewel_currency_ID") - jewelCost);
							catButton.endTime = DateTime.Now;
							catButton.Finish();
						}
						else //Si no cuento con las gemas necesarias, abro la tienda
						{
							base.GetComponent<AudioFromAnim>().PlayAudioSFX(1, 1f);
							storeButton.StartCoroutine(storeButton.ActivateStore());
						}
					}
				}
			}
			else //GEMS
			{
				//Si cuento con las gemas necesarias, gano el pollito
				if (EncryptedPlayerPrefs.GetInt("jewel_currency_ID") >= jewelCost)
				{
					base.GetComponent<AudioFromAnim>().PlayAudioSFX(0, 1f);
					GetComponent<BoxCollider2D>().enabled = false;
					EncryptedPlayerPrefs.SetInt("jewel_currency_ID", EncryptedPlayerPrefs.GetInt("jewel_currency_ID") - jewelCost);
					// Only the jewel-only path cancels the pending local notification before
					// finishing.
					catButton.CancelLocalNotification();
					catButton.endTime = DateTime.Now;
					catButton.Finish();
				}
				else //Si no cuento con las gemas necesarias, abro la tienda
				{
					base.GetComponent<AudioFromAnim>().PlayAudioSFX(1, 1f);
					storeButton.StartCoroutine(storeButton.ActivateStore());
				}
			}
		}
	}

	private void OnDisable()
	{
		EasyTouch.On_TouchStart -= On_TouchStart;
		EasyTouch.On_TouchUp -= On_TouchUp;
	}

	private void OnDestroy()
	{
		EasyTouch.On_TouchStart -= On_TouchStart;
		EasyTouch.On_TouchUp -= On_TouchUp;
	}
}
