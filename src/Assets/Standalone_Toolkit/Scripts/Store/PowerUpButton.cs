using System.Timers;
using System;
using UnityEngine;
using UnityEngine.UI;
using Random = UnityEngine.Random;
using UnityEngine.Purchasing;

/// <summary>
/// Store button for power-ups 1–3, chosen by powerupNumber; any other value shows nothing and buys
/// nothing.
/// </summary>
public class PowerUpButton : MonoBehaviour
{
	Vector3 originalSize;
	public int powerupNumber;

	private void Awake()
	{
		EncryptedPlayerPrefs.Init();

		// Seeds PowerUp1–3 with 0 only when missing, so stored purchases survive.
		for (int i = 1; i < 4; i++) //Si no he guardado un valor para el power up en el juego, se lo inicio
		{
			if (!EncryptedPlayerPrefs.HasKey("PowerUp" + i))
			{
				EncryptedPlayerPrefs.SetInt("PowerUp" + i, 0);
			}
		}

		originalSize = transform.localScale;
    }

    private void OnEnable() //Cada vez que active y desactive la ventana de tienda
    {
		// The object named "BuyButton" only gets its localized label; languages other than 0 and 1
		// keep the prefab font size.
		if (base.name != "BuyButton")
		{
			PowerUpsLogic();
		}
		else
		{
			if (PlayerPrefs.GetInt("language") == 0)
			{
				transform.GetChild(0).GetComponent<EasyFontTextMesh>().Size = 0.63f;
			}
			else if (PlayerPrefs.GetInt("language") == 1)
			{
				transform.GetChild(0).GetComponent<EasyFontTextMesh>().Size = 0.53f;
			}
			transform.GetChild(0).GetComponent<EasyFontTextMesh>().Text = LocalizationText.GetText("Buy");
		}
    }

    //OPERACIONES DE PRECIO Y TEXTO POR VALOR EN EL PREFS
    public void PowerUpsLogic()
    {
		for (int i = 1; i < 4; i++) //Itero cada power up
		{
			if (powerupNumber == i) //Me aseguro que estoy en el power up correcto
			{
                // Until the store controller exists, the price label keeps whatever text it had.
                if (IAPManager.m_StoreController != null) //Cargo los precios del plugin y los modifico al power up correspondiente
                {
                    // The product id pattern "powerup<n>_id" must match the ids bought in
                    // OnMouseUp.
                    transform.GetChild(1).GetChild(0).GetComponent<EasyFontTextMesh>().Text = IAPManager.m_StoreController.products.WithID("powerup" + i + "_id").metadata.localizedPriceString; //Cargo el precio del PowerUp y lo escribo en el TextMesh
                }

                // 0 means not bought; any other value shows sold out and blocks clicks.
                if (EncryptedPlayerPrefs.GetInt("PowerUp" + i) == 0)
				{
					GetComponent<BoxCollider2D>().enabled = true; //Habilito el boton
					transform.GetChild(0).GetChild(0).GetComponent<SpriteRenderer>().enabled = false;	//Deshabilito el botón negro estático
					transform.GetChild(0).GetChild(1).GetComponent<SpriteRenderer>().enabled = false;	//Deshabilito el botón negro animable
					transform.GetChild(1).GetChild(0).gameObject.SetActive(true); //Activo la parte de la gema en la barra del botón
					transform.GetChild(1).GetChild(1).gameObject.SetActive(false); //Desactivo el texto del sold out en la barra del botón
				}
				else
				{
					GetComponent<BoxCollider2D>().enabled = false; //Deshabilito el botón
					transform.GetChild(0).GetChild(0).GetComponent<SpriteRenderer>().enabled = true; //Habilito el botón negro estático
					transform.GetChild(0).GetChild(1).GetComponent<SpriteRenderer>().enabled = true; //Habilito el botón negro animable
					transform.GetChild(1).GetChild(0).gameObject.SetActive(false); //Desactivo la parte de la gema en la barra del botón
					transform.GetChild(1).GetChild(1).gameObject.SetActive(true); //Activo el texto del sold out en la barra del botón
				}
			}
		}
    }

    //OPERACIONES DE ANIMACIÓN AL CLIQUEAR POR LA YOCASTA
    private void OnMouseDown()
	{
		if (GetComponent<Animator>() != null)
		{
            // The Animator is paused so an animated scale can't overwrite the press shrink.
            GetComponent<Animator>().enabled = false;
		}
        transform.localScale *= 0.8f;
    }

	//OPERACIONES DE ANIMACIÓN AL CLIQUEAR POR LA YOCASTA
    private void OnMouseUp()
	{
		if (GetComponent<Animator>() != null)
		{
            GetComponent<Animator>().enabled = true;
		}
        // The saved scale is restored rather than dividing by 0.8, which avoids rounding drift.
        transform.localScale = originalSize;

        #region VendorClasses
		    //LOGICA DEL STORE PLUS SEGÚN CADA VENDOR
		    if (powerupNumber == 1) //Si es el primer powerup
		    {
                IAPManager.Instance.BuyConsumable("powerup1_id");
		    }
		    else if (powerupNumber == 2) //Si es el segundo powerup
		    {
                IAPManager.Instance.BuyConsumable("powerup2_id");
		    }
		    else if (powerupNumber == 3) //Si es el tercer powerup
		    {
                IAPManager.Instance.BuyConsumable("powerup3_id");
		    }
        #endregion
	}
}
