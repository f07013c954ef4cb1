using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Purchasing;
using GoogleMobileAds.Api;

/// <summary>
/// Loads coins and chances from PlayerPrefs, sells two consumable coin packs through Unity
/// Purchasing, and runs the replay countdown that refills Chances to 2.
/// </summary>
public class IAPManager : MonoBehaviour, IStoreListener
{
    public static string Product_250_Coins = "250coins_bouncyball";
    public static string Product_500_Coins = "500coins_bouncyball";

    public static IAPManager Instance { get; set; }
    private static IStoreController m_StoreController;          // The Unity Purchasing system.
    private static IExtensionProvider m_StoreExtensionProvider; // The store-specific Purchasing subsystems.
    private float ReplayTimer;
    private int TotalCoins ;
    private int Chances;
    public Text TotalCoinstxt;
    public GameObject panel250;
    public GameObject panel500;
    private BannerView bannerView;
    public Sprite[] ChancesSprite;
    public Image ChancesImage;
    void Start()
    {
        // If we haven't set up the Unity Purchasing reference
        if (m_StoreController == null)
        {   
            // Begin to configure our connection to Purchasing
            InitializePurchasing();
        }
        // ReplayTimer is stored as whole seconds. Saves round up with CeilToInt, so 0.2 s left is
        // kept as 1 s rather than 0.
        ReplayTimer = PlayerPrefs.GetInt("ReplayTimer", 0);
        TotalCoins = PlayerPrefs.GetInt("TotalCoins",0);
        TotalCoinstxt.text = TotalCoins.ToString();
        RequestBanner();
        Chances = PlayerPrefs.GetInt("Chances", 0);
        if (Chances > 0)
        {
            // Chances is one-based against ChancesSprite: 1 shows sprite 0 and 2 shows sprite 1.
            // Zero keeps the current sprite, and a value past the array length throws.
            ChancesImage.sprite = ChancesSprite[Chances-1];
        }
    }

    private void RequestBanner()
    {

        string adUnitId = "YOUR_AD_UNIT_ID";
        bannerView = new BannerView(adUnitId, AdSize.SmartBanner, AdPosition.Bottom);

        // Load a banner Ad
        AdRequest request = new AdRequest.Builder()
            .Build();

        bannerView.LoadAd(request);

    }

    void Update()
    {
        // The countdown runs only while positive. On reaching zero it clamps to 0, saves that, and
        // resets Chances to 2 with sprite index 1.
        if (ReplayTimer > 0)
        {
            ReplayTimer -= Time.deltaTime;

            if (ReplayTimer <= 0)
            {
                ReplayTimer = 0;
                PlayerPrefs.SetInt("ReplayTimer", (int)ReplayTimer);
                Chances = 2;
                PlayerPrefs.SetInt("Chances", 2);
                ChancesImage.sprite = ChancesSprite[1];
            }

        }
    }


    public void InitializePurchasing()
    {
        // If we have already connected to Purchasing ...
        if (IsInitialized())
        {
            // ... we are done here.
            return;
        }

        // Create a builder, first passing in a suite of Unity provided stores.
        var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());

        // Add a product to sell / restore by way of its identifier, associating the general identifier
        // with its store-specific identifiers.
        builder.AddProduct("250coins_bouncyball", ProductType.Consumable);
        // Continue adding the consumable product.
        builder.AddProduct("500coins_bouncyball", ProductType.Consumable);
        // Initialization is asynchronous. Until OnInitialized runs, IsInitialized is false and
        // purchase requests only log a failure.
        UnityPurchasing.Initialize(this, builder);
    }


    private bool IsInitialized()
    {
        // Only say we are initialized if both the Purchasing references are set.
        return m_StoreController != null && m_StoreExtensionProvider != null;
    }


    public void Buy250Coins()
    {
        // Saves the remaining countdown, rounded up, before the store flow starts, so leaving the
        // app during purchase keeps the time.
        PlayerPrefs.SetInt("ReplayTimer", Mathf.CeilToInt(ReplayTimer));
        BuyProductID(Product_250_Coins);
    }

    public void Buy500Coins()
    {
        PlayerPrefs.SetInt("ReplayTimer", Mathf.CeilToInt(ReplayTimer));
        BuyProductID(Product_500_Coins);
    }


    /// <summary>
    /// Purchases start only after initialization and only for products the store reports as
    /// available. Otherwise the request is only logged.
    /// </summary>
    void BuyProductID(string productId)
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
                Debug.Log(string.Format("Purchasing product asychronously: '{0}'", product.definition.id));
                // ... buy the product. Expect a response either through ProcessPurchase or OnPurchaseFailed 
                // asynchronously.
                m_StoreController.InitiatePurchase(product);

            }
            else
            {
                Debug.Log("BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");
            }
        }
        // Otherwise ...
        else
        {
            // ... report the product look-up failure situation  
            Debug.Log("BuyProductID FAIL. Not initialized.");
        }
    }

    public void RestorePurchases()
    {
        // If Purchasing has not yet been set up ...
        if (!IsInitialized())
        {
            // ... report the situation and stop restoring. Consider either waiting longer, or retrying initialization.
            Debug.Log("RestorePurchases FAIL. Not initialized.");
            return;
        }

        Debug.Log("RestorePurchases FAIL. Not supported on this platform. Current = " + Application.platform);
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


    public void OnInitializeFailed(InitializationFailureReason error)
    {
        // Purchasing set-up has not succeeded. Check error for reason. Consider sharing this reason with the user.
        Debug.Log("OnInitializeFailed InitializationFailureReason:" + error);
    }


    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
    {


        // Ordinal comparison means the ID must match exactly, case included.
        if (String.Equals(args.purchasedProduct.definition.id, Product_250_Coins, StringComparison.Ordinal))
        {
            // Coins are added and saved before Complete is returned. The store treats a Complete
            // purchase as delivered and does not report it again.
            TotalCoins = TotalCoins + 250;
            TotalCoinstxt.text = string.Empty + TotalCoins;
            PlayerPrefs.SetInt("TotalCoins", TotalCoins);
            Coins250Purchased();
        }
        else if (String.Equals(args.purchasedProduct.definition.id, Product_500_Coins, StringComparison.Ordinal))
        {
            TotalCoins = TotalCoins + 500;
            TotalCoinstxt.text = string.Empty + TotalCoins;
            PlayerPrefs.SetInt("TotalCoins", TotalCoins);
            Coins500Purchased();
        }
        // Or ... an unknown product has been purchased by this user. Fill in additional products here....
        else
        {
            Debug.Log(string.Format("ProcessPurchase: FAIL. Unrecognized product: '{0}'", args.purchasedProduct.definition.id));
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
        Debug.Log(string.Format("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}", product.definition.storeSpecificId, failureReason));
    }

    public void MainMenu()
    {
        // Both values are written before leaving, so scenes that read them in Start see the
        // current countdown and chances.
        PlayerPrefs.SetInt("ReplayTimer", Mathf.CeilToInt(ReplayTimer));
        PlayerPrefs.SetInt("Chances", Chances);
        SceneManager.LoadScene("MenuScene");
    }

    public void Coins250Purchased()
    {

        panel250.SetActive(true);
        // Invoke finds the method by name, so renaming DeActcoin250Panel leaves the panel showing.
        Invoke("DeActcoin250Panel", 1f);
    }

    void DeActcoin250Panel()
    {
        panel250.SetActive(false);
    }

    public void Coins500Purchased()
    {

        panel500.SetActive(true);
        Invoke("DeActcoin500Panel", 1f);
    }

    void DeActcoin500Panel()
    {
        panel500.SetActive(false);
    }
    private void OnDestroy()
    {
        // A banner is not tied to the scene, so it is destroyed here. Without this, each Start
        // would add another banner.
        bannerView.Destroy();
        PlayerPrefs.SetInt("ReplayTimer", Mathf.CeilToInt(ReplayTimer));
    }
}
