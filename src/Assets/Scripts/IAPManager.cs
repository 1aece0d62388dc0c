using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.Purchasing.Extension;
using UnityEngine.Purchasing.Security;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using VoxelBusters.NativePlugins;

public class IAPManager : MonoBehaviour, IStoreListener{
    /// <summary>
    /// This is public and static so other scripts and later instances share the one controller
    /// obtained at initialization.
    /// </summary>
    public static IStoreController m_StoreController;
    private static IExtensionProvider m_StoreExtensionProvider;

    public GameObject storeButton;
    public GameObject storeBanner;
    public GameObject powerUpsBanner;
    public GameLogic gameLogic;
    public AchievementButton catUnlocked;
    public AchievementButton gearUnlocked;
    public PromoButton promoButton;
    public CancelPromos cancelPromo;
    public CancelPowerUps cancelPowerUps;
    public EasyFontTextMesh becomeVipText;
    public EasyFontTextMesh becomeVipText2;
    public PowerUpButton powerUp1;
    public PowerUpButton powerUp2;
    public PowerUpButton powerUp3;

    [HideInInspector]
    public List<int> noCaughtFishes = new List<int>();

    // Product identifiers for all products capable of being purchased: 
    // "convenience" general identifiers for use with Purchasing, and their store-specific identifier 
    // counterparts for use with and outside of Unity Purchasing. Define store-specific identifiers 
    // also on each platform's publisher dashboard (iTunes Connect, Google Play Developer Console, etc.)

    // General product identifiers for the consumable and non-consumable products.
    // Use these handles in the code to reference which product to purchase. Also use these values 
    // when defining the Product Identifiers on the store.
    public static string PACK1 = "pack1_id";
    public static string PACK2 = "pack2_id";
    public static string PACK3 = "pack3_id";
    public static string PACK4 = "pack4_id";
    public static string PACK5 = "pack5_id";
    public static string PACK6 = "pack6_id";
    public static string PACK7 = "pack7_id";
    public static string POWERUP1 = "powerup1_id";
    public static string POWERUP2 = "powerup2_id";
    public static string POWERUP3 = "powerup3_id";
    public static string PROMO1 = "promo1_id";
    public static string PROMO2 = "promo2_id";
    public static string PROMO3 = "promo3_id";
    public static string PROMO4 = "promo4_id";

    public static IAPManager Instance { get; set; }

    void Awake()
    {
        // This always points at the most recently awakened IAPManager, even if an earlier one is
        // still alive.
        Instance = this;
        
        // It stays ahead of the first EncryptedPlayerPrefs write in this method and ahead of any
        // purchase callback.
        EncryptedPlayerPrefs.Init();
        Application.targetFrameRate = 60;
        DontDestroyOnLoad(this.gameObject);
        // The controller is static and this object survives scene loads. A later IAPManager
        // therefore only initializes if no controller was ever obtained.
        if (m_StoreController == null)
        {
            // Begin to configure our connection to Purchasing
            InitializePurchasing();
        }
        // This tests the plain PlayerPrefs key, and only when it is absent are all three power-up
        // counts seeded to 0.
        if (!PlayerPrefs.HasKey("PowerUp1"))
        {
            EncryptedPlayerPrefs.SetInt("PowerUp1", 0);
            EncryptedPlayerPrefs.SetInt("PowerUp2", 0);
            EncryptedPlayerPrefs.SetInt("PowerUp3", 0);
        }
    }

    private void OnCurrencyBalanceChanged()
    {
    }

    public void InitializePurchasing()
    {
        //Si ya fue inicializado se sale
        if (IsInitialized())
        {
            // Repeat calls after a successful initialization do nothing, so the catalog is
            // registered once per session.
            return;
        }
        // Create a builder, first passing in a suite of Unity provided stores.
        var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());

        builder.AddProduct(PACK1, ProductType.Consumable);
        builder.AddProduct(PACK2, ProductType.Consumable);
        builder.AddProduct(PACK3, ProductType.Consumable);
        builder.AddProduct(PACK4, ProductType.Consumable);
        builder.AddProduct(PACK5, ProductType.Consumable);
        builder.AddProduct(PACK6, ProductType.Consumable);
        builder.AddProduct(PACK7, ProductType.Consumable);

        builder.AddProduct(POWERUP1, ProductType.Consumable);
        // The store keeps ownership of NonConsumable products, so a restore can deliver these
        // again through ProcessPurchase. Their branches set the flag to 1 rather than adding to
        // it.
        builder.AddProduct(POWERUP2, ProductType.NonConsumable);
        builder.AddProduct(POWERUP3, ProductType.NonConsumable);

        builder.AddProduct(PROMO1, ProductType.Consumable);
        builder.AddProduct(PROMO2, ProductType.Consumable);
        builder.AddProduct(PROMO3, ProductType.Consumable);
        builder.AddProduct(PROMO4, ProductType.Consumable);


        // The result arrives asynchronously in OnInitialized or OnInitializeFailed, not on return
        // from this call.
        UnityPurchasing.Initialize(this, builder);
    }

    private bool IsInitialized()
    {
        // Both references are assigned together in OnInitialized. Until then every buy and restore
        // call only logs and returns.
        return m_StoreController != null && m_StoreExtensionProvider != null;
    }

    /// <summary>
    /// This is used for every product id, including the NonConsumable power-ups. It only forwards
    /// to BuyProductID.
    /// </summary>
    public void BuyConsumable(string consumableId){
        BuyProductID(consumableId);
    }

    private void BuyProductID(string productId)
    {
        // If Purchasing has been initialized ...
        if (IsInitialized())
        {
            // ... look up the Product reference with the general product identifier and the Purchasing 
            // system's products collection.
            Product product = m_StoreController.products.WithID(productId);

            // If the look up found a product for this device's store and that product is ready to be sold ... 
            if (product != null && product.availableToPurchase)
            {
                Debug.Log(string.Format("Purchasing product asychronously: '{0}'", product.definition.id));// ... buy the product. Expect an asynchronous response: ProcessPurchase or OnPurchaseFailed ... 
                // Rewards are not granted here. They are applied only when ProcessPurchase
                // receives the store's confirmation.
                m_StoreController.InitiatePurchase(product);
            }
            else
            {
                Debug.Log("BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");
            }
        }
        else
        {
            Debug.Log("BuyProductID FAIL. Not initialized.");
        }
    }

    // Restore purchases previously made by this customer. Some platforms automatically restore purchases, like Google. 
    // Apple currently requires explicit purchase restoration for IAP, conditionally displaying a password prompt.
    public void RestorePurchases()
    {
        // If Purchasing has not yet been set up ...
        if (!IsInitialized())
        {
            // ... report the situation and stop restoring. Consider either waiting longer, or retrying initialization.
            Debug.Log("RestorePurchases FAIL. Not initialized.");
            return;
        }

        // If we are running on an Apple device ... 
        if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.OSXPlayer)
        {
            // ... begin restoring purchases
            Debug.Log("RestorePurchases started ...");

            // Fetch the Apple store-specific subsystem.
            var apple = m_StoreExtensionProvider.GetExtension<IAppleExtensions>();
            // Begin the asynchronous process of restoring purchases. Expect a confirmation response in 
            // the Action<bool> below, and ProcessPurchase if there are previously purchased products to restore.
            apple.RestoreTransactions((result) =>
            {
                // The first phase of restoration. If no more responses are received on ProcessPurchase then 
                // no purchases are available to be restored.
                Debug.Log("RestorePurchases continuing: " + result + ". If no further messages, no purchases available to restore.");
            });
        }
        // Otherwise ...
        else
        {
            // We are not running on an Apple device. No work is necessary to restore purchases.
            Debug.Log("RestorePurchases FAIL. Not supported on this platform. Current = " + Application.platform);
        }
    }

    //  
    // --- IStoreListener
    //
    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        // Purchasing has succeeded initializing. Collect our Purchasing references.
        Debug.Log("OnInitialized: PASS");

        // Overall Purchasing system, configured with products for this application.
        m_StoreController = controller;
        // Store specific subsystem, for accessing device-specific store features.
        m_StoreExtensionProvider = extensions;
    }

    /// <summary>
    /// The controller stays null here, so buying stays disabled. A later IAPManager Awake will call
    /// InitializePurchasing again.
    /// </summary>
    public void OnInitializeFailed(InitializationFailureReason error)
    {
        // Purchasing set-up has not succeeded. Check error for reason. Consider sharing this reason with the user.
        Debug.Log("OnInitializeFailed InitializationFailureReason:" + error);
    }

    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
    {
        //consumo de monedas por comprarlas
        // A consumable product has been purchased by this user.
        if (string.Equals(args.purchasedProduct.definition.id, PACK1, StringComparison.Ordinal))
        {
            // VIP points for PACK1 to PACK7 run 25, 50, 100, 200, 400, 800 and 1500. The
            // 2000-point threshold used below is the same figure shown in the remaining-points
            // text.
            Debug.Log("bought 500 coins and 10 jewels");
            //se le da por VIP los puntos de las monedas compradas.
            EncryptedPlayerPrefs.SetInt("VIPMember", (EncryptedPlayerPrefs.GetInt("VIPMember") + 25));
            EncryptedPlayerPrefs.SetInt("coin_currency_ID", (EncryptedPlayerPrefs.GetInt("coin_currency_ID") + 500));
            EncryptedPlayerPrefs.SetInt("jewel_currency_ID", (EncryptedPlayerPrefs.GetInt("jewel_currency_ID") + 10));
            // This shows the points left to 2000. With VIPMember at 1975 after this pack, the
            // number in the text is 25.
            becomeVipText.Text = LocalizationText.GetText("BecomeVIP1-1") + (2000 - EncryptedPlayerPrefs.GetInt("VIPMember")) + LocalizationText.GetText("BecomeVIP1-2");
            // The particle origin depends on child order under storeBanner. PACK1 to PACK7 use
            // children 2 to 8, and the promos reuse child 8.
            CoinParticle.particlePosition = storeBanner.transform.GetChild(2).position;
            CoinParticle.CallNonStaticEmission(10, 2);
            GetComponent<AudioFromAnim>().PlayAudioSFX(0, 1);
            EncryptedPlayerPrefs.OnCurrencyBalanceChanged += OnCurrencyBalanceChanged;
        }
        else if (string.Equals(args.purchasedProduct.definition.id, PACK2, StringComparison.Ordinal))
        {
            Debug.Log("bought 1000 coins and 20 jewels");
            //se le da por VIP los puntos de las monedas compradas.
            EncryptedPlayerPrefs.SetInt("VIPMember", (EncryptedPlayerPrefs.GetInt("VIPMember") + 50));
            EncryptedPlayerPrefs.SetInt("coin_currency_ID", (EncryptedPlayerPrefs.GetInt("coin_currency_ID") + 1000));
            EncryptedPlayerPrefs.SetInt("jewel_currency_ID", (EncryptedPlayerPrefs.GetInt("jewel_currency_ID") + 20));
            CoinParticle.particlePosition = storeBanner.transform.GetChild(3).position;
            becomeVipText.Text = LocalizationText.GetText("BecomeVIP1-1") + (2000 - EncryptedPlayerPrefs.GetInt("VIPMember")) + LocalizationText.GetText("BecomeVIP1-2");
            CoinParticle.CallNonStaticEmission(15, 2);
            GetComponent<AudioFromAnim>().PlayAudioSFX(0, 1);
            EncryptedPlayerPrefs.OnCurrencyBalanceChanged += OnCurrencyBalanceChanged;
        }
        else if (string.Equals(args.purchasedProduct.definition.id, PACK3, StringComparison.Ordinal))
        {
            Debug.Log("bought 2500 coins and 40 jewels");
            //se le da por VIP los puntos de las monedas compradas.
            EncryptedPlayerPrefs.SetInt("VIPMember", (EncryptedPlayerPrefs.GetInt("VIPMember") + 100));
            EncryptedPlayerPrefs.SetInt("coin_currency_ID", (EncryptedPlayerPrefs.GetInt("coin_currency_ID") + 2500));
            EncryptedPlayerPrefs.SetInt("jewel_currency_ID", (EncryptedPlayerPrefs.GetInt("jewel_currency_ID") + 40));
            CoinParticle.particlePosition = storeBanner.transform.GetChild(4).position;
            // From PACK3 upward, reaching 2000 switches the label to the member text instead of a
            // remaining count.
            if (EncryptedPlayerPrefs.GetInt("VIPMember") >= 2000){
                becomeVipText.Text = LocalizationText.GetText("VIPMember");
            }
            else{
                becomeVipText.Text = LocalizationText.GetText("BecomeVIP1-1") + (2000 - EncryptedPlayerPrefs.GetInt("VIPMember")) + LocalizationText.GetText("BecomeVIP1-2");
            }
            CoinParticle.CallNonStaticEmission(20, 2);
            GetComponent<AudioFromAnim>().PlayAudioSFX(0, 1);
            EncryptedPlayerPrefs.OnCurrencyBalanceChanged += OnCurrencyBalanceChanged;
        }
        else if (string.Equals(args.purchasedProduct.definition.id, PACK4, StringComparison.Ordinal))
        {
            Debug.Log("bought 4500 coins and 80 jewels");
            //se le da por VIP los puntos de las monedas compradas.
            EncryptedPlayerPrefs.SetInt("VIPMember", (EncryptedPlayerPrefs.GetInt("VIPMember") + 200));
            EncryptedPlayerPrefs.SetInt("coin_currency_ID", (EncryptedPlayerPrefs.GetInt("coin_currency_ID") + 4500));
            EncryptedPlayerPrefs.SetInt("jewel_currency_ID", (EncryptedPlayerPrefs.GetInt("jewel_currency_ID") + 80));
            CoinParticle.particlePosition = storeBanner.transform.GetChild(5).position;
            if (EncryptedPlayerPrefs.GetInt("VIPMember") >= 2000)
            {
                becomeVipText.Text = LocalizationText.GetText("VIPMember");
            }
            else
            {
                becomeVipText.Text = LocalizationText.GetText("BecomeVIP1-1") + (2000 - EncryptedPlayerPrefs.GetInt("VIPMember")) + LocalizationText.GetText("BecomeVIP1-2");
            }
            CoinParticle.CallNonStaticEmission(25, 2);
            GetComponent<AudioFromAnim>().PlayAudioSFX(0, 1);
            EncryptedPlayerPrefs.OnCurrencyBalanceChanged += OnCurrencyBalanceChanged;
        }
        else if (string.Equals(args.purchasedProduct.definition.id, PACK5, StringComparison.Ordinal))
        {
            Debug.Log("bought 9000 coins and 170 jewels");
            //se le da por VIP los puntos de las monedas compradas.
            EncryptedPlayerPrefs.SetInt("VIPMember", (EncryptedPlayerPrefs.GetInt("VIPMember") + 400));
            EncryptedPlayerPrefs.SetInt("coin_currency_ID", (EncryptedPlayerPrefs.GetInt("coin_currency_ID") + 9000));
            EncryptedPlayerPrefs.SetInt("jewel_currency_ID", (EncryptedPlayerPrefs.GetInt("jewel_currency_ID") + 170));
            CoinParticle.particlePosition = storeBanner.transform.GetChild(6).position;
            if (EncryptedPlayerPrefs.GetInt("VIPMember") >= 2000)
            {
                becomeVipText.Text = LocalizationText.GetText("VIPMember");
            }
            else
            {
                becomeVipText.Text = LocalizationText.GetText("BecomeVIP1-1") + (2000 - EncryptedPlayerPrefs.GetInt("VIPMember")) + LocalizationText.GetText("BecomeVIP1-2");
            }
            CoinParticle.CallNonStaticEmission(30, 2);
            GetComponent<AudioFromAnim>().PlayAudioSFX(0, 1);
            EncryptedPlayerPrefs.OnCurrencyBalanceChanged += OnCurrencyBalanceChanged;
        }
        else if (string.Equals(args.purchasedProduct.definition.id, PACK6, StringComparison.Ordinal))
        {
            Debug.Log("bought 20000 coins and 350 jewels");
            //se le da por VIP los puntos de las monedas compradas.
            EncryptedPlayerPrefs.SetInt("VIPMember", (EncryptedPlayerPrefs.GetInt("VIPMember") + 800));
            EncryptedPlayerPrefs.SetInt("coin_currency_ID", (EncryptedPlayerPrefs.GetInt("coin_currency_ID") + 20000));
            EncryptedPlayerPrefs.SetInt("jewel_currency_ID", (EncryptedPlayerPrefs.GetInt("jewel_currency_ID") + 350));
            CoinParticle.particlePosition = storeBanner.transform.GetChild(7).position;
            if (EncryptedPlayerPrefs.GetInt("VIPMember") >= 2000)
            {
                becomeVipText.Text = LocalizationText.GetText("VIPMember");
            }
            else
            {
                becomeVipText.Text = LocalizationText.GetText("BecomeVIP1-1") + (2000 - EncryptedPlayerPrefs.GetInt("VIPMember")) + LocalizationText.GetText("BecomeVIP1-2");
            }
            CoinParticle.CallNonStaticEmission(35, 2);
            GetComponent<AudioFromAnim>().PlayAudioSFX(0, 1);
            EncryptedPlayerPrefs.OnCurrencyBalanceChanged += OnCurrencyBalanceChanged;
        }
        else if (string.Equals(args.purchasedProduct.definition.id, PACK7, StringComparison.Ordinal))
        {
            Debug.Log("bought 50000 coins and 800 jewels");
            //se le da por VIP los puntos de las monedas compradas.
            EncryptedPlayerPrefs.SetInt("VIPMember", (EncryptedPlayerPrefs.GetInt("VIPMember") + 1500));
            EncryptedPlayerPrefs.SetInt("coin_currency_ID", (EncryptedPlayerPrefs.GetInt("coin_currency_ID") + 50000));
            EncryptedPlayerPrefs.SetInt("jewel_currency_ID", (EncryptedPlayerPrefs.GetInt("jewel_currency_ID") + 800));
            CoinParticle.particlePosition = storeBanner.transform.GetChild(8).position;
            if (EncryptedPlayerPrefs.GetInt("VIPMember") >= 2000)
            {
                becomeVipText.Text = LocalizationText.GetText("VIPMember");
            }
            else
            {
                becomeVipText.Text = LocalizationText.GetText("BecomeVIP1-1") + (2000 - EncryptedPlayerPrefs.GetInt("VIPMember")) + LocalizationText.GetText("BecomeVIP1-2");
            }
            CoinParticle.CallNonStaticEmission(40, 2);
            GetComponent<AudioFromAnim>().PlayAudioSFX(0, 1);
            EncryptedPlayerPrefs.OnCurrencyBalanceChanged += OnCurrencyBalanceChanged;
        }
        else if (string.Equals(args.purchasedProduct.definition.id, PROMO1, StringComparison.Ordinal))
        {
            Debug.Log("Compro la Promo 1, 2500 monedas, 25 gemas, 25 carnadas normales y a marchello");
            EncryptedPlayerPrefs.SetInt("coin_currency_ID", (EncryptedPlayerPrefs.GetInt("coin_currency_ID") + 2500));
            EncryptedPlayerPrefs.SetInt("jewel_currency_ID", (EncryptedPlayerPrefs.GetInt("jewel_currency_ID") + 25));
            EncryptedPlayerPrefs.SetInt("BaitQuantity0", (EncryptedPlayerPrefs.GetInt("BaitQuantity0") + 25));
            // Walks CatCharacter2 to CatCharacter9 and unlocks only the first one still at 0. The
            // break limits it to one cat per purchase. When all eight are already set, neither a
            // cat nor CatCollection changes.
            for (int i = 2; i < 10; i++){
                if (EncryptedPlayerPrefs.GetInt("CatCharacter" + i) == 0){
                    EncryptedPlayerPrefs.SetInt("CatCharacter" + i, 1);
                    EncryptedPlayerPrefs.SetInt("CatCollection", (EncryptedPlayerPrefs.GetInt("CatCollection") + 1));
                    break;
                }
            }
            // The double casts keep integer division from cutting the ratio to 0. For example, a
            // CatCollection of 4 against 8 steps reports 50.0 as the percent.
            double quotient = ((double)EncryptedPlayerPrefs.GetInt("CatCollection") / (double)NPBinding.GameServices.GetNoOfStepsForCompletingAchievement("Now the whole gang is complete!")) * 100;
            NPBinding.GameServices.ReportProgressWithGlobalID("Now the whole gang is complete!", quotient, (bool _success, string _error) => {
                if (_success)
                {
                    Debug.Log("Achievement finished successfully.");
                }
                else
                {
                    Debug.Log("Fail to report progress");
                }
            });
            catUnlocked.AchievementProgressLogic();
            CoinParticle.particlePosition = storeBanner.transform.GetChild(8).position;
            CoinParticle.CallNonStaticEmission(40, 2);
            GetComponent<AudioFromAnim>().PlayAudioSFX(0, 1);
            EncryptedPlayerPrefs.OnCurrencyBalanceChanged += OnCurrencyBalanceChanged;
            // This is stamped with local device time, the same as in every promo branch.
            promoButton.changeDay = DateTime.Now;
            // Only PROMO1 writes StarterPack. It is also the only promo that grants no VIP points.
            EncryptedPlayerPrefs.SetInt("StarterPack", 1);
            cancelPromo.StartCoroutine(cancelPromo.DeactivateBanner());
        }
        else if (string.Equals(args.purchasedProduct.definition.id, PROMO2, StringComparison.Ordinal))
        {
            Debug.Log("Compro la Promo 2, 1000 monedas y 20 gemas");
            EncryptedPlayerPrefs.SetInt("VIPMember", (EncryptedPlayerPrefs.GetInt("VIPMember") + 50));
            EncryptedPlayerPrefs.SetInt("coin_currency_ID", (EncryptedPlayerPrefs.GetInt("coin_currency_ID") + 1000));
            EncryptedPlayerPrefs.SetInt("jewel_currency_ID", (EncryptedPlayerPrefs.GetInt("jewel_currency_ID") + 20));
            CoinParticle.particlePosition = storeBanner.transform.GetChild(8).position;
            CoinParticle.CallNonStaticEmission(40, 2);
            GetComponent<AudioFromAnim>().PlayAudioSFX(0, 1);
            EncryptedPlayerPrefs.OnCurrencyBalanceChanged += OnCurrencyBalanceChanged;
            promoButton.changeDay = DateTime.Now;
            // Unity refuses to start a coroutine on an inactive GameObject. So the banner
            // coroutine only starts when the promo panel two levels up is active.
            if (cancelPromo.transform.parent.parent.gameObject.activeSelf)
            {
                cancelPromo.StartCoroutine(cancelPromo.DeactivateBanner());
            }
        }
        else if (string.Equals(args.purchasedProduct.definition.id, PROMO3, StringComparison.Ordinal))
        {
            Debug.Log("Compro la Promo 3, 2500 monedas y 40 gemas");
            EncryptedPlayerPrefs.SetInt("VIPMember", (EncryptedPlayerPrefs.GetInt("VIPMember") + 100));
            EncryptedPlayerPrefs.SetInt("coin_currency_ID", (EncryptedPlayerPrefs.GetInt("coin_currency_ID") + 2500));
            EncryptedPlayerPrefs.SetInt("jewel_currency_ID", (EncryptedPlayerPrefs.GetInt("jewel_currency_ID") + 40));
            CoinParticle.particlePosition = storeBanner.transform.GetChild(8).position;
            CoinParticle.CallNonStaticEmission(40, 2);
            GetComponent<AudioFromAnim>().PlayAudioSFX(0, 1);
            EncryptedPlayerPrefs.OnCurrencyBalanceChanged += OnCurrencyBalanceChanged;
            promoButton.changeDay = DateTime.Now;
            if (cancelPromo.transform.parent.parent.gameObject.activeSelf)
            {
                cancelPromo.StartCoroutine(cancelPromo.DeactivateBanner());
            }
        }
        else if (string.Equals(args.purchasedProduct.definition.id, PROMO4, StringComparison.Ordinal))
        {
            Debug.Log("Compro la Promo 4");
            // PROMO4 grants the same coins, jewels and VIP points as PACK7.
            EncryptedPlayerPrefs.SetInt("VIPMember", (EncryptedPlayerPrefs.GetInt("VIPMember") + 1500));
            EncryptedPlayerPrefs.SetInt("coin_currency_ID", (EncryptedPlayerPrefs.GetInt("coin_currency_ID") + 50000));
            EncryptedPlayerPrefs.SetInt("jewel_currency_ID", (EncryptedPlayerPrefs.GetInt("jewel_currency_ID") + 800));
            CoinParticle.particlePosition = storeBanner.transform.GetChild(8).position;
            CoinParticle.CallNonStaticEmission(40, 2);
            GetComponent<AudioFromAnim>().PlayAudioSFX(0, 1);
            EncryptedPlayerPrefs.OnCurrencyBalanceChanged += OnCurrencyBalanceChanged;
            promoButton.changeDay = DateTime.Now;
            if (cancelPromo.transform.parent.parent.gameObject.activeSelf)
            {
                cancelPromo.StartCoroutine(cancelPromo.DeactivateBanner());
            }
        }
        else if (string.Equals(args.purchasedProduct.definition.id, POWERUP1, StringComparison.Ordinal))
        {
            Debug.Log("Dar los beneficios de poweup 1");
            // This sets the count to 3 rather than adding to it, so buying again resets the count
            // instead of stacking it.
            EncryptedPlayerPrefs.SetInt("PowerUp1", 3);
            EncryptedPlayerPrefs.SetInt("VIPMember", (EncryptedPlayerPrefs.GetInt("VIPMember") + 25));
            GetComponent<AudioFromAnim>().PlayAudioSFX(0, 1);
            becomeVipText2.Text = LocalizationText.GetText("BecomeVIP1-1") + (2000 - EncryptedPlayerPrefs.GetInt("VIPMember")) + LocalizationText.GetText("BecomeVIP1-2");
            powerUp1.PowerUpsLogic();
            // This uses the same guard as the promos, with the power-ups panel one level up
            // checked before the coroutine starts.
            if (powerUpsBanner.transform.parent.gameObject.activeSelf)
            {
                cancelPowerUps.StartCoroutine(cancelPowerUps.DeactivateBanner());
            }
            //Seleccionar los 3 pescados aleatorios que pueden atrapar de la primera vez
            char[] fishManagement = EncryptedPlayerPrefs.GetString("FishNumbers").ToCharArray();
            for (int i = 0; i < fishManagement.Length; i++)
            {
                if ((int)Char.GetNumericValue(fishManagement[i]) == 0)
                {
                    noCaughtFishes.Add(i);
                }
            }
            for (int i = 0; i < noCaughtFishes.Count; i++)
            {
                Debug.Log("Pez que falta es: " + noCaughtFishes[i]);
            }
            int randomFish;
            for (int i = 1; i < 4; i++)
            {
                // Only slots 1 to 3 whose key already exists get a new fish. Each pick is removed
                // from the list, so the slots get distinct fish. PowerUp1 drops by one per filled
                // slot, so filling two slots leaves it at 1.
                if (EncryptedPlayerPrefs.HasKey("PossibleCaptureFish" + i) && noCaughtFishes.Count > 0)
                {
                    // The int overload of Random.Range excludes the max, so the index always stays
                    // within 0 to Count - 1.
                    randomFish = noCaughtFishes[UnityEngine.Random.Range(0, noCaughtFishes.Count)];
                    // The values are distinct indices from FishNumbers, so removing by value drops
                    // exactly the fish just picked.
                    noCaughtFishes.Remove(randomFish);
                    EncryptedPlayerPrefs.SetInt("PossibleCaptureFish" + i, randomFish);
                    EncryptedPlayerPrefs.SetInt("PowerUp1", EncryptedPlayerPrefs.GetInt("PowerUp1") - 1);
                }
            }
        }
        else if (string.Equals(args.purchasedProduct.definition.id, POWERUP2, StringComparison.Ordinal))
        {
            Debug.Log("Dar los beneficios de poweup 2");
            // The flag is assigned, not incremented, so a repeat delivery leaves it at 1.
            EncryptedPlayerPrefs.SetInt("PowerUp2", 1);
            EncryptedPlayerPrefs.SetInt("VIPMember", (EncryptedPlayerPrefs.GetInt("VIPMember") + 100));
            GetComponent<AudioFromAnim>().PlayAudioSFX(0, 1);
            becomeVipText2.Text = LocalizationText.GetText("BecomeVIP1-1") + (2000 - EncryptedPlayerPrefs.GetInt("VIPMember")) + LocalizationText.GetText("BecomeVIP1-2");
            powerUp2.PowerUpsLogic();
        }
        else if (string.Equals(args.purchasedProduct.definition.id, POWERUP3, StringComparison.Ordinal))
        {
            Debug.Log("Dar los beneficios de poweup 3");
            EncryptedPlayerPrefs.SetInt("PowerUp3", 1);
            EncryptedPlayerPrefs.SetInt("VIPMember", (EncryptedPlayerPrefs.GetInt("VIPMember") + 200));
            GetComponent<AudioFromAnim>().PlayAudioSFX(0, 1);
            becomeVipText2.Text = LocalizationText.GetText("BecomeVIP1-1") + (2000 - EncryptedPlayerPrefs.GetInt("VIPMember")) + LocalizationText.GetText("BecomeVIP1-2");
            powerUp3.PowerUpsLogic();
        }
        // Or ... an unknown product has been purchased by this user.
        else
        {
            Debug.Log(string.Format("ProcessPurchase: FAIL. Unrecognized product: '{0}'", args.purchasedProduct.definition.id));
        }
        //Se comprobar si el VIP ya es de 2000 puntos para que pueda desbloquear al pez dorado y desbloquear accesosirios dorados
        if (EncryptedPlayerPrefs.GetInt("VIPMember") >= 2000)
        {
            // CatCharacter9 is the last cat in the range that PROMO1 walks, so it is never handed
            // out by the promo loop once already set here.
            EncryptedPlayerPrefs.SetInt("CatCharacter" + 9, 1);
            EncryptedPlayerPrefs.SetInt("Slot1Rod6", 1);
            EncryptedPlayerPrefs.SetInt("Slot2Rod6", 1);
            EncryptedPlayerPrefs.SetInt("Slot3Rod6", 1);
            EncryptedPlayerPrefs.SetInt("Slot1Line6", 1);
            EncryptedPlayerPrefs.SetInt("Slot2Line6", 1);
            EncryptedPlayerPrefs.SetInt("Slot3Line6", 1);
            EncryptedPlayerPrefs.SetInt("CatCollection", (EncryptedPlayerPrefs.GetInt("CatCollection") + 1));
            EncryptedPlayerPrefs.SetInt("GearUnlock", (EncryptedPlayerPrefs.GetInt("GearUnlock") + 6));
            catUnlocked.AchievementProgressLogic();
            gearUnlocked.AchievementProgressLogic();
            // This is the same percent as in PROMO1. It is reported after CatCollection has been
            // increased just above.
            double quotient = ((double)EncryptedPlayerPrefs.GetInt("CatCollection") / (double)NPBinding.GameServices.GetNoOfStepsForCompletingAchievement("Now the whole gang is complete!")) * 100;
            NPBinding.GameServices.ReportProgressWithGlobalID("Now the whole gang is complete!", quotient, (bool _success, string _error) => {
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
        // Return a flag indicating whether this product has completely been received, or if the application needs 
        // to be reminded of this purchase at next app launch. Use PurchaseProcessingResult.Pending when still 
        // saving purchased products to the cloud, and when that save is delayed. 
        return PurchaseProcessingResult.Complete;
    }

    public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
    {
        // A product purchase attempt did not succeed. Check failureReason for more detail. Consider sharing 
        // this reason with the user to guide their troubleshooting actions.
        Debug.Log("Purchase Failed");
    }

    void OnDisable()
    {
        // Removing a handler that was never added is a no-op for C# events, so running this in
        // both OnDisable and OnDestroy is harmless.
        EncryptedPlayerPrefs.OnCurrencyBalanceChanged -= OnCurrencyBalanceChanged;
    }

    private void OnDestroy()
    {
        EncryptedPlayerPrefs.OnCurrencyBalanceChanged -= OnCurrencyBalanceChanged;
    }
}
