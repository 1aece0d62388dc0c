using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Purchasing;

/// <summary>
/// Store promo button. It rotates which of the four promo banners is shown on a deadline saved in
/// "ChangeDayPromo". Its per-second CountDown also counts days logged and switches the day/night
/// climate.
/// </summary>
public class PromoButton : MonoBehaviour
{
	Vector3 originalSize;
	bool bannerEnter;

	public ClimateLogic climateLogic;
	public WeatherButton weatherButton;
	public GameObject weatherBanner;
    public DailyRewardsButton dailyRewards;

	public GameObject promosBanner;
	public EasyFontTextMesh QuantityText1;
	public EasyFontTextMesh QuantityText2;
	public EasyFontTextMesh QuantityText3;
	public EasyFontTextMesh QuantityText4;
	public SpriteRenderer storePlusSprite;
	public Animator fadePromos;
    
	public DateTime changeDay;
	DateTime actualDate;
	TimeSpan timeLeft;
	string timeString;

	List<int> promoChoice;

	private void OnEnable()
	{
		originalSize = transform.localScale;
		promosBanner.transform.parent.gameObject.SetActive(false);

		EncryptedPlayerPrefs.Init();

        // Prices are filled only when the device is online and the store controller exists.
        // Otherwise the text meshes keep their scene values.
        if (Application.internetReachability != NetworkReachability.NotReachable) //Si tengo conexion a internet, junto los precios del plugin con los textmesh
        {
            if (IAPManager.m_StoreController != null) //Combino el texto de los precios de las banderas de promos
            {
                promosBanner.transform.GetChild(1).GetChild(7).GetComponent<EasyFontTextMesh>().Text = IAPManager.m_StoreController.products.WithID("promo1_id").metadata.localizedPriceString;
                promosBanner.transform.GetChild(2).GetChild(5).GetComponent<EasyFontTextMesh>().Text = IAPManager.m_StoreController.products.WithID("pack2_id").metadata.localizedPriceString;
                promosBanner.transform.GetChild(2).GetChild(10).GetComponent<EasyFontTextMesh>().Text = IAPManager.m_StoreController.products.WithID("promo2_id").metadata.localizedPriceString;
                promosBanner.transform.GetChild(3).GetChild(5).GetComponent<EasyFontTextMesh>().Text = IAPManager.m_StoreController.products.WithID("pack3_id").metadata.localizedPriceString;
                promosBanner.transform.GetChild(3).GetChild(10).GetComponent<EasyFontTextMesh>().Text = IAPManager.m_StoreController.products.WithID("promo3_id").metadata.localizedPriceString;
                promosBanner.transform.GetChild(4).GetChild(5).GetComponent<EasyFontTextMesh>().Text = IAPManager.m_StoreController.products.WithID("pack7_id").metadata.localizedPriceString;
                promosBanner.transform.GetChild(4).GetChild(10).GetComponent<EasyFontTextMesh>().Text = IAPManager.m_StoreController.products.WithID("promo4_id").metadata.localizedPriceString;
            }
        }

        #region PromoInit
		// First run: promo 0 (shown as child 1), notification on, and the first rotation comes
		// after 3 days rather than the usual 24 hours.
		if (!EncryptedPlayerPrefs.HasKey("PromoNumber")) //Si no existe promo number en el prefs (inicio normal del juego), empiezo en cero
		{
			EncryptedPlayerPrefs.SetInt("PromoNumber", 0);
			EncryptedPlayerPrefs.SetInt("PromoNotif", 1);
			changeDay = DateTime.Now.AddDays(3);
			EncryptedPlayerPrefs.SetString("ChangeDayPromo", changeDay.ToString());

			promosBanner.transform.GetChild(1).gameObject.SetActive(true); //Activo la bandera seleccionada
			promosBanner.transform.GetChild(2).gameObject.SetActive(false);
			promosBanner.transform.GetChild(3).gameObject.SetActive(false);
			promosBanner.transform.GetChild(4).gameObject.SetActive(false);
		}
		else //Si ya existía promo number en el inicio (normal o abusivo del juego), busco que número tengo en el prefs
		{
			// PromoNumber 0 and 1 both show child 1. Values 2 to 4 map directly to the child
			// index.
			if (EncryptedPlayerPrefs.GetInt("PromoNumber") == 0) //Si el número encontrado es cero, entonces empiezo en cero
			{
				promosBanner.transform.GetChild(1).gameObject.SetActive(true); //Activo la bandera seleccionada
				promosBanner.transform.GetChild(2).gameObject.SetActive(false);
				promosBanner.transform.GetChild(3).gameObject.SetActive(false);
				promosBanner.transform.GetChild(4).gameObject.SetActive(false);
			}
			else //Si es un número distinto a cero, me aseguro que solo active uno de los cuatro hijos del promo banner
			{
				for (int i = 1; i < 5; i++) //Itero por las cuatro banderas
				{
					if (i == EncryptedPlayerPrefs.GetInt("PromoNumber")) //Si el promo number en el prefs corresponde al hijo activo
					{
						promosBanner.transform.GetChild(i).gameObject.SetActive(true); //Activo la bandera seleccionada
					}
					else //Si el promo number en el prefs no corresponde al hijo activo
					{
						promosBanner.transform.GetChild(i).gameObject.SetActive(false); //Desactivo las otras banderas
					}
				}
			}
		}
		#endregion

        #region Promo Notif
		//LOGICA DE LAS NOTIFICACIONES DEL BANNER DE PROMOCIONES
		if (EncryptedPlayerPrefs.GetInt("PromoNotif") == 1) //Si el dispositivo contiene una oferta sin usos ...
		{
			transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = true; //Mostrar notificación de oferta
		}
		else //Si el dispositivo no contiene una oferta sin usos ...
		{
			transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false; //Ocultar notificación de oferta
		}
        #endregion

        #region Climate Variables
        if (!EncryptedPlayerPrefs.HasKey("LastDayLogged"))
        {
			EncryptedPlayerPrefs.SetString("LastDayLogged", DateTime.Now.Date.ToString()); 
        }
        #endregion

		actualDate = DateTime.Now;
		// Read back with DateTime.Parse. Both this and the ToString that wrote it use the current
		// culture's format.
		changeDay = DateTime.Parse(EncryptedPlayerPrefs.GetString("ChangeDayPromo"));

		//Invoke del countdown
		CancelInvoke("CountDown");
		// CancelInvoke first so re-enabling never stacks two timers. Delay 0 means the first tick
		// runs immediately.
		InvokeRepeating("CountDown", 0, 1);
	}

	void CountDown() //Invoke que se reinicia cada dia. Partes de logica de Día y noche según promo banner.
	{
		// "HHmm" as an int: 18:05 gives 1805 and 05:59 gives 559. The literal 0559 below is
		// decimal 559, since C# has no octal literals.
		int actualDaytime = int.Parse(DateTime.Now.ToString("HHmm"));

        #region LastDayLogged Control
		var actual = DateTime.Now.Date;
		var previous = DateTime.Parse(EncryptedPlayerPrefs.GetString("LastDayLogged"));
		// Only dates are compared, so DaysLogged rises by at most 1 per check, even after several
		// days away.
		if (actual > previous.Date)
		{
			//declare here code to execute once per day
			EncryptedPlayerPrefs.SetInt("DaysLogged", EncryptedPlayerPrefs.GetInt("DaysLogged") + 1);
			EncryptedPlayerPrefs.SetString("LastDayLogged", DateTime.Now.Date.ToString());
		}
        #endregion

		#region Lógica de Día y Noche
		if (transform.parent.gameObject.activeSelf) //Si la bandera está disponible
		{
			if (EncryptedPlayerPrefs.GetInt("DayNight") == 0) //Si el tiempo del juego es de dia
			{
				// Night runs from 18:00 through 05:59. The switch happens on the first tick inside
				// the window, only if the stored state is still day.
				if (actualDaytime >= 1800 || actualDaytime <= 0559) //Cambia si es de noche
				{
					// Range(0, 101) gives 0 to 100, i.e. 101 values. <=55 covers 56 of them (about
					// 55.4%), 56-85 covers 30 (about 29.7%) and 86-100 covers 15 (about 14.9%).
					int randomClimate = UnityEngine.Random.Range(0, 101);
					// 55% - Scattered
					// 30% - Broken
					// 15% - Overcast

					List<int> nightChoice = new List<int>()
					{2,4,6};

					if (randomClimate <= 55)
					{
						randomClimate = nightChoice[0]; //55% chance - 2 "Scattered Clouds"
					}
					else if (randomClimate > 55 && randomClimate <= 85)
					{
						randomClimate = nightChoice[1]; //30% change - 4 "Broken Clouds"
					}
					else
					{
						randomClimate = nightChoice[2]; //15% change - 6 "Overcast"
					}

					//Seteo Actual Climate y el tiempo del dia en el pefs
					EncryptedPlayerPrefs.SetInt("DayNight", 1);
					// Night climates are always even codes and day climates always odd.
					EncryptedPlayerPrefs.SetInt("ActualClimate", randomClimate); //0: Clear, 2: Scattered, 4: Broken, 6: Overcast, 8: Rain, 10: Thunderstorm

					// Clears DailyFishes0 to DailyFishes4 before DailyFish runs, so the new period
					// starts without the previous period's stored entries.
					for (int i = 0; i < 5; i++)
					{
						EncryptedPlayerPrefs.DeleteKey("DailyFishes" + i);
					}

					// bannerEnter stays true until the weather banner is actually shown. A switch
					// during the tutorial therefore shows it later, once Tutorial reaches 9.
					bannerEnter = true;

					//Manejo de peces y clima
					GameLogic.Instance.DailyFish();
					climateLogic.ChangeComponents();
				}
			}
			else if (EncryptedPlayerPrefs.GetInt("DayNight") == 1 && actualDaytime >= 0600 && actualDaytime <= 1759) //Si el tiempo del juego es de noche
			{
				int randomClimate = UnityEngine.Random.Range(0, 101);
				// 55% - Scattered
				// 30% - Broken
				// 15% - Overcast

				List<int> dayChoice = new List<int>()
				{1,3,5};

				if (randomClimate <= 55)
				{
					randomClimate = dayChoice[0]; //55% chance - 1
				}
				else if (randomClimate > 55 && randomClimate <= 85)
				{
					randomClimate = dayChoice[1]; //30% change - 3
				}
				else
				{
					randomClimate = dayChoice[2]; //15% change - 5
				}

				//Seteo Actual Climate y el tiempo del dia en el pefs
				EncryptedPlayerPrefs.SetInt("DayNight", 0);
				EncryptedPlayerPrefs.SetInt("ActualClimate", randomClimate);

				for (int i = 0; i < 5; i++)
				{
					EncryptedPlayerPrefs.DeleteKey("DailyFishes" + i);
				}

				bannerEnter = true;

				//Manejo de peces y clima
				GameLogic.Instance.DailyFish();
				climateLogic.ChangeComponents();
			}

			if (bannerEnter && EncryptedPlayerPrefs.GetInt("Tutorial") == 9 && GetComponent<CircleCollider2D>().enabled) //Si paso el primer dia y ya acabe el tutorial, activa el banner de weather por primera vez
			{
				weatherBanner.transform.GetChild(1).gameObject.SetActive(false);
				weatherBanner.transform.GetChild(8).gameObject.SetActive(false);
				weatherButton.gameObject.SetActive(true);
				weatherButton.StartCoroutine(weatherButton.ActivateBanner());
				bannerEnter = false;
			}

            if (EncryptedPlayerPrefs.GetInt("Tutorial") == 9)
            {
                dailyRewards.ButtonChecker();
            }
		}
        #endregion

        #region Logica del Timer y Promos
		actualDate = DateTime.Now;

		timeLeft = changeDay - actualDate;
		// Under one hour the display shows minutes and seconds: 0:42:07 gives "42m:07s". Otherwise
		// it shows total hours: 1 day 3 h 5 min gives "27h: 05m".
		if ((int)timeLeft.TotalHours == 0)
		{
			timeString = timeLeft.Minutes.ToString("D2") + "m:" + timeLeft.Seconds.ToString("D2") + "s";
		}
		else
		{
			timeString = ((int)timeLeft.TotalHours).ToString("D2") + "h: " + timeLeft.Minutes.ToString("D2") + "m";
		}

		transform.GetChild(1).GetComponent<EasyFontTextMesh>().Text = timeString;


		if (actualDate >= changeDay) //Cuando el timer venza, cambio la promo a una disintinta a la que ya tenia
		{
			// Cancels every invoke on this behaviour. CountDown is restarted at the end of this
			// block.
			CancelInvoke();

			if (EncryptedPlayerPrefs.GetInt("PromoNumber") == 0)
			{
				promoChoice = new List<int>()
				{2,3,4};
			}
			else
			{
				promoChoice = new List<int>()
				{2,3,4};

				// Excludes the current promo so the next one differs. Promo 1 is never in the
				// list, so after the first rotation only 2, 3 or 4 can appear.
				promoChoice.Remove(EncryptedPlayerPrefs.GetInt("PromoNumber"));
			}

			// Integer Range excludes the maximum, so this is a valid index from 0 to Count-1.
			int random = UnityEngine.Random.Range(0, promoChoice.Count);

			EncryptedPlayerPrefs.SetInt("PromoNotif", 1);
			EncryptedPlayerPrefs.SetInt("PromoNumber", promoChoice[random]);

			//Activo la bandera seleccionada y desactivo las otras
			for (int i = 1; i < 5; i++) 
			{
				if (i == EncryptedPlayerPrefs.GetInt("PromoNumber")) //Si la promo number guardada en el prefs corresponde al hijo activo ...
				{
					promosBanner.transform.GetChild(i).gameObject.SetActive(true); //Activo la bandera seleccionada
				}
				else //Si la promo number guardada en el prefs no corresponde al hijo activo ...
				{
					promosBanner.transform.GetChild(i).gameObject.SetActive(false); //Desactivo las otras banderas
				}
			}

			if (EncryptedPlayerPrefs.GetInt("PromoNotif") == 1) //Si el dispositivo contiene una oferta sin usos ...
			{
				transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = true; //Mostrar notificación de oferta
			}
			else //Si el dispositivo no contiene una oferta sin usos ...
			{
				transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false; //Ocultar notificación de oferta
			}

			actualDate = DateTime.Now;
			// Rotations after the first one come every 24 hours.
			changeDay = actualDate.AddHours(24);
			EncryptedPlayerPrefs.SetString("ChangeDayPromo", changeDay.ToString());

			//Reinicio el timer
			CancelInvoke("CountDown");
			InvokeRepeating("CountDown", 0, 1);
		}
        #endregion
	}
	
	public IEnumerator ActivateBanner() //Activa el banner de Promos
	{
		foreach (Collider2D col in transform.parent.GetComponentsInChildren<Collider2D>()) //Desactiva los colliders de la tienda
		{
			col.enabled = false;
		}

		storePlusSprite.enabled = false;

		// Language is read from plain PlayerPrefs, not the encrypted store. Languages other than 0
		// and 1 keep the scene's font sizes.
		if (PlayerPrefs.GetInt("language") == 0)
		{
			QuantityText1.Size = 0.417f;
			promosBanner.transform.GetChild(1).GetChild(0).GetChild(0).GetComponent<EasyFontTextMesh>().Size = 0.63f;
			promosBanner.transform.GetChild(2).GetChild(0).GetChild(0).GetComponent<EasyFontTextMesh>().Size = 0.63f;
			promosBanner.transform.GetChild(3).GetChild(0).GetChild(0).GetComponent<EasyFontTextMesh>().Size = 0.63f;
			promosBanner.transform.GetChild(4).GetChild(0).GetChild(0).GetComponent<EasyFontTextMesh>().Size = 0.63f;
		}
		else if (PlayerPrefs.GetInt("language") == 1)
		{
			QuantityText1.Size = 0.37f;
			promosBanner.transform.GetChild(1).GetChild(0).GetChild(0).GetComponent<EasyFontTextMesh>().Size = 0.5f;
			promosBanner.transform.GetChild(2).GetChild(0).GetChild(0).GetComponent<EasyFontTextMesh>().Size = 0.5f;
			promosBanner.transform.GetChild(3).GetChild(0).GetChild(0).GetComponent<EasyFontTextMesh>().Size = 0.5f;
			promosBanner.transform.GetChild(4).GetChild(0).GetChild(0).GetComponent<EasyFontTextMesh>().Size = 0.5f;
		}

		QuantityText1.Text = LocalizationText.GetText("QuantityText1");
		QuantityText2.Text = LocalizationText.GetText("QuantityText2");
		QuantityText3.Text = LocalizationText.GetText("QuantityText3");
		QuantityText4.Text = LocalizationText.GetText("QuantityText4");


		promosBanner.transform.parent.gameObject.SetActive(true);
		fadePromos.SetBool("Fade", true);
		base.GetComponent<AudioFromAnim>().PlayAudioSFX(0,1f);
		promosBanner.GetComponent<Animator>().SetBool("Grow", true);
		yield return new WaitForSeconds(0.3f);

		// Banner colliders turn on only after the 0.3 s grow animation, so taps during the opening
		// are ignored.
		foreach(Collider2D col in promosBanner.GetComponentsInChildren<Collider2D>()) //Activo los colliders del banner de promos
		{
			col.enabled = true;
		}
	}

	private void OnMouseDown()
	{
		transform.localScale *= 0.9f;
	}

	void OnMouseUp()
	{
		transform.localScale = originalSize;
		// Opening the banner clears the notification persistently until the next rotation sets it
		// again.
		EncryptedPlayerPrefs.SetInt("PromoNotif", 0);
		transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false; //Ocultar notificación de oferta
		StartCoroutine(ActivateBanner());
	}

    /// <summary>
    /// On resume the deadline is reloaded and CountDown restarted with no delay, so the timer,
    /// day/night switch and rotation catch up at once.
    /// </summary>
    private void OnApplicationPause(bool pauseStatus)
    {
		if (!pauseStatus)
		{
			//CANCELA E INICIA EL COUNTDOWN
			actualDate = DateTime.Now;
			changeDay = DateTime.Parse(EncryptedPlayerPrefs.GetString("ChangeDayPromo"));
			CancelInvoke("CountDown");
			InvokeRepeating("CountDown", 0, 1);
		}
    }
}
