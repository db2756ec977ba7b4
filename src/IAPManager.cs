/*
 * Wraps Unity IAP for one non-consumable product id, removeads. Start initializes purchasing only
 * while the static store controller is null. OnInitialized stores the controller and extensions,
 * and IsInitialized gates buy and restore calls on both being set. A processed purchase of that id
 * writes 50 to the removeads PlayerPrefs key, which GameManager reads to skip interstitials, and
 * hides the banner. Restore runs only on iPhone and macOS players, where restored products arrive
 * through ProcessPurchase.
 */
using UnityEngine;
using UnityEngine.Purchasing;
using System;

public class IAPManager : MonoBehaviour, IStoreListener {

    /// <summary>
    /// Static, so the controller outlives this component, and a later IAPManager skips
    /// initialization.
    /// </summary>
    private static IStoreController m_StoreController;
    private static IExtensionProvider m_StoreExtensionProvider;
    /// <summary>
    /// The same string is the store product id and the PlayerPrefs key written after a purchase.
    /// </summary>
    public static string PRODUCT_NOADS = "removeads";


    private static Action<bool> restoreCallback;
    public static IAPManager Instance {
        get; set;
    }
    private void Awake() {
        // Assigned in Awake, so each newer IAPManager replaces the earlier one.
        Instance = this;
    }

    void Start()
    {
        if (m_StoreController == null) {
            InitializePurchasing();
        }
    }

    public void InitializePurchasing() {
        if (IsInitialized()) {
            return;
        }

        var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
        builder.AddProduct(PRODUCT_NOADS, ProductType.NonConsumable);
        // Initialization is asynchronous; the result arrives through OnInitialized or
        // OnInitializeFailed on this listener.
        UnityPurchasing.Initialize(this, builder);
    }

    private bool IsInitialized() {
        return m_StoreController != null && m_StoreExtensionProvider != null;
    }

    public void BuyNoAds() {
        BuyProductID(PRODUCT_NOADS);
    }


    void BuyProductID(string productId) {
        if (IsInitialized()) {
            Product product = m_StoreController.products.WithID(productId);

            // WithID yields null for an unknown id, and availableToPurchase being false also
            // blocks the purchase.
            if (product != null && product.availableToPurchase) {
                Debug.Log(string.Format("Purchasing product asychronously: '{0}'", product.definition.id));
                // The outcome arrives later through ProcessPurchase or OnPurchaseFailed.
                m_StoreController.InitiatePurchase(product);
            }
            else {
                Debug.Log("BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");
            }
        }
        else {
            Debug.Log("BuyProductID FAIL. Not initialized.");
        }
    }

    public void RestorePurchases() {
        if (!IsInitialized()) {
            Debug.Log("RestorePurchases FAIL. Not initialized.");
            return;
        }

        if (Application.platform == RuntimePlatform.IPhonePlayer ||
            Application.platform == RuntimePlatform.OSXPlayer) {
            Debug.Log("RestorePurchases started ...");

            var apple = m_StoreExtensionProvider.GetExtension<IAppleExtensions>();
            // The bool result reports only whether the restore request went through; each restored
            // product is delivered through ProcessPurchase.
            apple.RestoreTransactions((result) => {
                Debug.Log("RestorePurchases continuing: " + result + ". If no further messages, no purchases available to restore.");
            });
        }
        else {
            Debug.Log("RestorePurchases FAIL. Not supported on this platform. Current = " + Application.platform);
        }
    }


    public void OnInitialized(IStoreController controller, IExtensionProvider extensions) {
        Debug.Log("OnInitialized: PASS");

        m_StoreController = controller;
        m_StoreExtensionProvider = extensions;
    }


    public void OnInitializeFailed(InitializationFailureReason error) {
        Debug.Log("OnInitializeFailed InitializationFailureReason:" + error);
    }

    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args) {
        // Ordinal comparison, so the id must match exactly, including case.
        if (string.Equals(args.purchasedProduct.definition.id, PRODUCT_NOADS, StringComparison.Ordinal)) {
            Debug.Log("You Buy No ads");
            // 50 is above the threshold of 5 that GameManager checks, so interstitials stop.
            PlayerPrefs.SetInt("removeads", 50);
            ReklamScript.BannerGizle();
        }
        else {
            Debug.Log(string.Format("ProcessPurchase: FAIL. Unrecognized product: '{0}'", args.purchasedProduct.definition.id));
        }

        // Complete is returned for unrecognized ids too, so every transaction handled here is
        // marked finished.
        return PurchaseProcessingResult.Complete;
    }

    public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason) {
        Debug.Log(string.Format("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}", product.definition.storeSpecificId, failureReason));
    }
}
