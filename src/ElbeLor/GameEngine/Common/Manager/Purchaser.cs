/*
 * Sets up in-app purchases for the store's items and credits them when they are bought. Start
 * registers each normal item as a consumable product and the no-ads item as a non-consumable, then
 * starts Unity IAP with this object as the listener. BuyProduct works only after OnInitialized has
 * stored the controller. It raises the Purchasing flag and the working mask, and ProcessPurchase
 * or OnPurchaseFailed lowers both through EndPurchase. A finished purchase adds coins, sets the
 * no-ads flag when the item grants it, saves the user data and refreshes every StoreList.
 */
using UnityEngine;
using UnityEngine.Purchasing;

namespace ElbeLor.GameEngine.Common.Manager.Manager
{
    /// <summary>
    /// Buys the store's items through Unity IAP: one product per normal item, then the no-ads
    /// item, in the order StoreList numbers them.
    /// </summary>
    public class Purchaser : MonoBehaviour, IStoreListener
    {
        private static Purchaser instance;

        IStoreController controller;

        public static Purchaser Instance
        {
            get { return instance; }
        }

        void Awake()
        {
            instance = this;
        }

        void Start()
        {
            ConfigurationBuilder builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
            foreach (StoreItemConfig item in StoreConfigManager.StoreConfigs[IAPItemType.Normal])
            {
                builder.AddProduct(item.Id, ProductType.Consumable);
            }
            builder.AddProduct(StoreConfigManager.NoAdsItem.Id, ProductType.NonConsumable);
            UnityPurchasing.Initialize(this, builder);
        }

        /// <summary>
        /// The item at that position of the normal items; one past them is the no-ads item.
        /// </summary>
        StoreItemConfig GetItem(int index)
        {
            var items = StoreConfigManager.StoreConfigs[IAPItemType.Normal];
            // Any index of Count or above gives the no-ads item. With 5 normal items, indexes 0 to
            // 4 are normal and 5 is no-ads.
            return index < items.Count ? items[index] : StoreConfigManager.NoAdsItem;
        }

        public void BuyProduct(int index)
        {
            // Covers the time before initialization and the case where initialization failed,
            // because the controller is only set in OnInitialized.
            if (controller == null)
            {
                Debug.Log("BuyProduct: store not initialized");
                return;
            }
            GlobalVariables.Purchasing = true;
            TopCanvasManager.Instance.SetWorkingMaskActive(true);
            controller.InitiatePurchase(controller.products.WithID(GetItem(index).Id));
        }

        public void OnInitialized(IStoreController storeController, IExtensionProvider extensions)
        {
            Debug.Log("Purchaser initialized");
            controller = storeController;
        }

        public void OnInitializeFailed(InitializationFailureReason error)
        {
            Debug.Log("Purchaser initialize failed " + error);
        }

        public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
        {
            // A product id that matches no normal item is treated as the no-ads item.
            StoreItemConfig item = StoreConfigManager.StoreConfigs[IAPItemType.Normal].Find(i => i.Id == args.purchasedProduct.definition.id) ?? StoreConfigManager.NoAdsItem;
            Debug.Log("Purchased " + item.Id);
            SceneTransManager.Instance.currentSceneManager.sceneUI.ShowAddCoinAnim(item.Coin);
            UserDataManager.Instance.GetService().coin += item.Coin;
            if (item.IfNoAds)
            {
                UserDataManager.Instance.GetService().removeAdPurchased = true;
                // Unity's bool check on the object skips a missing or destroyed ad manager.
                if (AdmobManager.Instance)
                {
                    AdmobManager.Instance.DestroyBanner();
                }
            }
            UserDataManager.Instance.Save();
            foreach (StoreList list in FindObjectsOfType<StoreList>())
            {
                list.UpdateList();
            }
            EndPurchase();
            // Complete tells Unity IAP that the purchase is fully handled, so the rewards above
            // are given in this call.
            return PurchaseProcessingResult.Complete;
        }

        public void OnPurchaseFailed(Product product, PurchaseFailureReason reason)
        {
            Debug.Log("Purchase of " + product.definition.id + " failed: " + reason);
            EndPurchase();
        }

        void EndPurchase()
        {
            GlobalVariables.Purchasing = false;
            TopCanvasManager.Instance.SetWorkingMaskActive(false);
        }
    }
}
