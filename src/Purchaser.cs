/*
 * Handles the single in-app purchase that removes ads, through Unity IAP. Awake keeps one
 * Purchaser alive across scene loads. Start begins store initialization when no controller exists
 * yet. The store calls back OnInitialized, which saves the controller and extension provider in
 * static fields and reads the localized price. A buy request checks that the store is ready and
 * the product is available, then starts the purchase. ProcessPurchase receives the result, writes
 * the ads-disabled flag through PlayerPrefsManager and reloads the main scene.
 */
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.SceneManagement;

public class Purchaser : MonoBehaviour, IStoreListener
{
    /// <summary>
    /// Product ID registered with the store and matched in ProcessPurchase. OnInitialized compares
    /// against the same literal separately, so the two must stay equal.
    /// </summary>
    public static string kProductIDConsumableRemoveAds = "pl.welvovel.staticgame.removeads";

    /// <summary>
    /// Set by the first Purchaser to wake. Later copies destroy their own GameObject.
    /// </summary>
    public static Purchaser instance = null;
    /// <summary>
    /// Empty until OnInitialized fills it with the store's localized price string.
    /// </summary>
    public string PriceRemoveAds { get; private set; }

    /// <summary>
    /// Static, so the controller and provider outlive any single Purchaser object; IsInitialized
    /// needs both to be non-null.
    /// </summary>
    private static IStoreController m_StoreController;          // The Unity Purchasing system.
    private static IExtensionProvider m_StoreExtensionProvider; // The store-specific Purchasing subsystems.

    private Admob admobManager;

    private void Awake()
    {
        MakeSingelton();
        admobManager = FindObjectOfType<Admob>();
    }

    /// <summary>
    /// Keeps the first instance and marks it DontDestroyOnLoad, so reloading a scene that holds
    /// another Purchaser does not make a second store listener.
    /// </summary>
    private void MakeSingelton()
    {
        if (instance != null)
        {
            Destroy(gameObject);
        }
        else
        {
            instance = this;
            DontDestroyOnLoad(gameObject);
        }
    }

    private void Start()
    {
        PriceRemoveAds = "";
        // Skips initialization when an earlier instance already received a controller, since the
        // static fields carry over.
        if (m_StoreController == null)
        {
            InitializePurchasing();
        }
    }

    public void InitializePurchasing()
    {
        if (IsInitialized())
        {
            return;
        }

        // Registers the product with the standard purchasing module. Initialize then calls
        // OnInitialized or OnInitializeFailed on this object.
        var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
        builder.AddProduct(kProductIDConsumableRemoveAds, ProductType.Consumable);
        UnityPurchasing.Initialize(this, builder);
    }

    private bool IsInitialized()
    {
        return m_StoreController != null && m_StoreExtensionProvider != null;
    }

    public void Buy_kProductIDConsumableRemoveAds()
    {
        BuyProductID(kProductIDConsumableRemoveAds);
    }

    /// <summary>
    /// Logs and does nothing when the store is not ready or the product is unknown or unavailable.
    /// Otherwise the result arrives later through ProcessPurchase or OnPurchaseFailed.
    /// </summary>
    private void BuyProductID(string productId)
    {
        if (IsInitialized())
        {
            Product product = m_StoreController.products.WithID(productId);

            if (product != null && product.availableToPurchase)
            {
                Debug.Log(string.Format("Purchasing product asychronously: '{0}'", product.definition.id));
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

    public void RestorePurchases()
    {
        if (!IsInitialized())
        {
            Debug.Log("RestorePurchases FAIL. Not initialized.");
            return;
        }

        // Restoring is attempted only on iOS and macOS players through the Apple extension. Any
        // restored purchase is delivered again through ProcessPurchase.
        if (Application.platform == RuntimePlatform.IPhonePlayer ||
            Application.platform == RuntimePlatform.OSXPlayer)
        {
            Debug.Log("RestorePurchases started ...");

            var apple = m_StoreExtensionProvider.GetExtension<IAppleExtensions>();
            apple.RestoreTransactions((result) => {
                Debug.Log("RestorePurchases continuing: " + result + ". If no further messages, no purchases available to restore.");
            });
        }
        else
        {
            Debug.Log("RestorePurchases FAIL. Not supported on this platform. Current = " + Application.platform);
        }
    }

    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        m_StoreController = controller;
        m_StoreExtensionProvider = extensions;

        // Searches every product for the matching store-specific ID to copy its display price.
        // With no match, PriceRemoveAds stays empty.
        foreach (var product in m_StoreController.products.all)
        {
            if (product.definition.storeSpecificId == "pl.welvovel.staticgame.removeads")
            {
                PriceRemoveAds = product.metadata.localizedPriceString;
            }
        }
    }

    /// <summary>
    /// Failures leave the static fields null, so later buy and restore calls log "Not initialized".
    /// </summary>
    public void OnInitializeFailed(InitializationFailureReason error)
    {
    }

    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
    {
        // Ordinal comparison, so only an exact, case-sensitive ID match removes ads. Any other
        // product is still reported Complete.
        if (string.Equals(args.purchasedProduct.definition.id, kProductIDConsumableRemoveAds, System.StringComparison.Ordinal))
        {
            RemoveAds();
        }
        // Return a flag indicating whether this product has completely been received, or if the application needs 
        // to be reminded of this purchase at next app launch. Use PurchaseProcessingResult.Pending when still 
        // saving purchased products to the cloud, and when that save is delayed. 
        return PurchaseProcessingResult.Complete;
    }

    /// <summary>
    /// A failed purchase changes nothing, and no flag is written.
    /// </summary>
    public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
    {
    }

    /// <summary>
    /// Writes the ads-disabled flag before loading "00_main", so the reloaded scene reads the new
    /// value.
    /// </summary>
    private void RemoveAds()
    {
        PlayerPrefsManager.DisableAds();

        SceneManager.LoadScene("00_main");
    }


}
