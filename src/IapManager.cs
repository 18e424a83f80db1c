using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.SceneManagement;

/// <summary>
/// Listener for Unity IAP. The controller and extension references are static, so they outlive this
/// object and are shared by every IapManager instance.
/// </summary>
public class IapManager : MonoBehaviour, IStoreListener
{
    // Unity IAP objects 
    private static IStoreController m_StoreController;          // The Unity Purchasing system.
    /// <summary>
    /// Both references are set together in OnInitialized and stay null if initialization fails.
    /// IsInitialized needs both of them.
    /// </summary>
    private static IExtensionProvider m_StoreExtensionProvider; // The store-specific Purchasing subsystems.

    // Product identifiers for all products capable of being purchased. Define the same identifiers 
    // also on each platform's publisher dashboard (iTunes Connect, Google Play Developer Console, etc.)

    // General product identifiers for the consumable and non-consumable products.
    // Use these handles in the code to reference which product to purchase. Also use these values 
    // when defining the Product Identifiers on the store.

    // OJO HANDLE PRODUCT -----------------------------------------
    // Catalog: 1) cervelli 1400, 2) cervelli 10 000, 3) cervelli 25 000, 4) cervelli 65 000, 5) ads_free 
    public static string Product_1400_Coins = "coins1400";          // Buy 1400 coins
    /// <summary>
    /// These identifiers must match the store dashboard entries exactly, because ProcessPurchase
    /// compares them with ordinal, case-sensitive equality.
    /// </summary>
    public static string Product_10000_Coins = "coins10000";         // Buy 10000 coins
    public static string Product_25000_Coins = "coins25000";      // Buy 25000 coins
    public static string Product_65000_Coins = "coins65000";      // Buy 65000 coins
    public static string Product_Ads_Block = "adsblock";        // Buy No Ads

    /// <summary>
    /// Holds a reference to the DataSave dictionary, not a copy, so edits in ProcessPurchase change
    /// the shared save data before it is written.
    /// </summary>
    public Dictionary<string, string> myDictionary;
    /// <summary>
    /// Set only on the instance that received OnInitialized. GetProductCheck returns this flag, not
    /// IsInitialized.
    /// </summary>
    public bool ProductCheck = false;

    /// <summary>
    /// Skipped when a controller already exists from an earlier instance. That instance's
    /// ProductCheck then stays false.
    /// </summary>
    void Awake()
    {
        // If we haven't set up the Unity Purchasing reference
        if (m_StoreController == null)
        {
            // Begin to configure our connection to Purchasing
            InitializePurchasing();
        }        
    }    

    /// <summary>
    /// Returns early if already connected. Otherwise the result arrives later through OnInitialized
    /// or OnInitializeFailed.
    /// </summary>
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

        // Add a product to sell / restore by way of its identifier.
        // [OJO] HANDLING:  1) cervelli 1400, 2) cervelli 10 000, 3) cervelli 25 000, 4) cervelli 65 000, 5) ads_free
        builder.AddProduct(Product_1400_Coins, ProductType.Consumable);
        // Consumables can be bought again and again, and each purchase arrives in ProcessPurchase.
        builder.AddProduct(Product_10000_Coins, ProductType.Consumable);
        builder.AddProduct(Product_25000_Coins, ProductType.Consumable);
        builder.AddProduct(Product_65000_Coins, ProductType.Consumable);
        // A non-consumable is owned once and comes back on restore, so ProcessPurchase can see it
        // again for the same buyer.
        builder.AddProduct(Product_Ads_Block, ProductType.NonConsumable);

        // Kick off the remainder of the set-up with an asynchrounous call, passing the configuration 
        // and this class' instance. Expect a response either in OnInitialized or OnInitializeFailed.
        UnityPurchasing.Initialize(this, builder);
    }


    /// <summary>
    /// False until the asynchronous initialization callback has run.
    /// </summary>
    private bool IsInitialized()
    {
        // Only say we are initialized if both the Purchasing references are set.
        return m_StoreController != null && m_StoreExtensionProvider != null;
    }


    // Compra 1400 Cervelli
    public void Buy1400Coins()
    {
        // Buy the consumable product using its general identifier. Expect a response either 
        // through ProcessPurchase or OnPurchaseFailed asynchronously.
        BuyProductID(Product_1400_Coins);
    }


    // Compra 10000 Cervelli
    public void Buy10000Coins()
    {
        // Buy the consumable product using its general identifier. Expect a response either 
        // through ProcessPurchase or OnPurchaseFailed asynchronously.
        BuyProductID(Product_10000_Coins);
    }

    // Compra 25000 Cervelli
    public void Buy25000Coins()
    {
        // Buy the consumable product using its general identifier. Expect a response either 
        // through ProcessPurchase or OnPurchaseFailed asynchronously.
        BuyProductID(Product_25000_Coins);
    }

    // Compra 65000 Cervelli
    public void Buy65000Coins()
    {
        // Buy the consumable product using its general identifier. Expect a response either 
        // through ProcessPurchase or OnPurchaseFailed asynchronously.
        BuyProductID(Product_65000_Coins);
    }

    // Compra NoAds
    public void BuyNoAds()
    {
        // Buy the non-consumable product using its general identifier. Expect a response either 
        // through ProcessPurchase or OnPurchaseFailed asynchronously.
        BuyProductID(Product_Ads_Block);
    }


    /// <summary>
    /// Fails silently with only a log, so the UI caller gets no result. Unknown identifiers and
    /// items the store reports as unavailable are refused the same way.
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
            // Otherwise ...
            else
            {
                // ... report the product look-up failure situation  
                Debug.Log("BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");
            }
        }
        // Otherwise ...
        else
        {
            // ... report the fact Purchasing has not succeeded initializing yet. Consider waiting longer or 
            // retrying initiailization.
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
            // Stops here so that no extension lookup runs on null references.
            return;
        }

        // If we are running on an Apple device ... 
        if (Application.platform == RuntimePlatform.IPhonePlayer ||
            Application.platform == RuntimePlatform.OSXPlayer)
        {
            // ... begin restoring purchases
            Debug.Log("RestorePurchases started ...");

            // Fetch the Apple store-specific subsystem.
            var apple = m_StoreExtensionProvider.GetExtension<IAppleExtensions>();
            // Begin the asynchronous process of restoring purchases. Expect a confirmation response in 
            // the Action<bool> below, and ProcessPurchase if there are previously purchased products to restore.
            apple.RestoreTransactions((result) => {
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
        // Lets ShopBuyButton know that prices can now be read from the product metadata.
        ProductCheck = true;
    }


    /// <summary>
    /// The references stay null, so buy, restore and price calls cannot proceed. A later Awake with
    /// no controller tries again.
    /// </summary>
    public void OnInitializeFailed(InitializationFailureReason error)
    {
        // Purchasing set-up has not succeeded. Check error for reason. Consider sharing this reason with the user.
        Debug.Log("OnInitializeFailed InitializationFailureReason:" + error);
    }

    /**
    * nel metodo vado a verificare quali sono gli acquisti che vado a fare guardando qui la categoria 
    * riguarda cosa si acquista 1)Coins 2) No Ads 
    */
    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
    {
        // A consumable product has been purchased by this user.
        // OJO ACQUISTO CONSUMABILE OSSIA CHE SI CONSUMA NON PERMANENTE
        if (String.Equals(args.purchasedProduct.definition.id, Product_1400_Coins, StringComparison.Ordinal))
        {
            // dictionary contentente i dati di salvataggio del player
            myDictionary = GameObject.FindGameObjectWithTag("GameController").GetComponent<DataSave>().myDictionary;
            // Coins are stored as text. Parse, add, then store back, for example "500" becomes
            // "1900". Convert.ToInt32 throws on text that is not an integer or is outside the
            // Int32 range, and the unchecked addition wraps past int.MaxValue.
            myDictionary["coins"] = (Convert.ToInt32(myDictionary["coins"]) + 1400).ToString();
            // salvo il player
            SaveLoadManager.SavePlayer(myDictionary);
        }
        //OJO ACQUISTO CONSUMABILE OSSIA CHE SI CONSUMA NON PERMANENTE
        else if (String.Equals(args.purchasedProduct.definition.id, Product_10000_Coins, StringComparison.Ordinal))
        {
            // dictionary contentente i dati di salvataggio del player
            myDictionary = GameObject.FindGameObjectWithTag("GameController").GetComponent<DataSave>().myDictionary;
            // Same string round-trip as above, with 10000 added.
            myDictionary["coins"] = (Convert.ToInt32(myDictionary["coins"]) + 10000).ToString();
            // salvo il player
            SaveLoadManager.SavePlayer(myDictionary);
            
        }
        //OJO ACQUISTO CONSUMABILE OSSIA CHE SI CONSUMA NON PERMANENTE
        else if (String.Equals(args.purchasedProduct.definition.id, Product_25000_Coins, StringComparison.Ordinal))
        {
            // dictionary contentente i dati di salvataggio del player
            myDictionary = GameObject.FindGameObjectWithTag("GameController").GetComponent<DataSave>().myDictionary;
            // Same string round-trip as above, with 25000 added.
            myDictionary["coins"] = (Convert.ToInt32(myDictionary["coins"]) + 25000).ToString();
            // salvo il player
            SaveLoadManager.SavePlayer(myDictionary);
        }
        //OJO ACQUISTO CONSUMABILE OSSIA CHE SI CONSUMA NON PERMANENTE
        else if (String.Equals(args.purchasedProduct.definition.id, Product_65000_Coins, StringComparison.Ordinal))
        {
            // dictionary contentente i dati di salvataggio del player
            myDictionary = GameObject.FindGameObjectWithTag("GameController").GetComponent<DataSave>().myDictionary;
            // Same string round-trip as above, with 65000 added.
            myDictionary["coins"] = (Convert.ToInt32(myDictionary["coins"]) + 65000).ToString();
            // salvo il player
            SaveLoadManager.SavePlayer(myDictionary);
        }
        // OJO ACQUISTO NON CONSUMABILE OSSIA PERMANENTE
        else if (String.Equals(args.purchasedProduct.definition.id, Product_Ads_Block, StringComparison.Ordinal))
        {
            // vado semplicemente a controllare se l'acquisto è andato a buon fine 
            Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
        }
        // se il prodotto non è riconosciuto allora stampo nella console il fallimento 
        else
        {
            // Unrecognized identifiers still reach the Complete return below, so the store treats
            // them as delivered.
            Debug.Log(string.Format("ProcessPurchase: FAIL. Unrecognized product: '{0}'", args.purchasedProduct.definition.id));
        }

        // Return a flag indicating whether this product has completely been received, or if the application needs 
        // to be reminded of this purchase at next app launch. Is useful when saving purchased products to the cloud, 
        // and when purchase completion is deferred.
        return PurchaseProcessingResult.Complete;
    }
    /*
     verifico quali sono gli errori che posso avere nell'acquisto 
     */
    public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
    {
        // A product purchase attempt did not succeed. Check failureReason for more detail. Consider sharing 
        // this reason with the user to guide their troubleshooting actions.
        Debug.Log(string.Format("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}", product.definition.storeSpecificId, failureReason));
    }

    /// <summary>
    /// Works only after initialization. With a null controller, or an identifier missing from the
    /// catalog, this throws instead of returning an empty string.
    /// </summary>
    public string GetProductPrice(string id_product_s)
    {
        // The localized price string is already formatted by the store, currency symbol included.
        return m_StoreController.products.WithID(id_product_s).metadata.localizedPriceString;
    }

    /// <summary>
    /// Callers poll this before GetProductPrice so that they never read prices before
    /// initialization.
    /// </summary>
    public bool GetProductCheck()
    {
        return ProductCheck;
    }
}
