/*
 * Fallback IIAP implementation that does nothing: every method returns false or 0, or nothing, and
 * never invokes the supplied callback. Since no callback ever fires, callers using it get only the
 * immediate return value. IAPAndroid differs: its unsupported calls still answer through the
 * callback.
 */
using System.Collections.Generic;
using DraveLio.Internal;

namespace DraveLio
{
    public class IAPPlatform : IIAP {
        public IAPPlatform() {
        }

        public string VERSION {
            // A constant string; no native layer is consulted.
            get { return "0.0.0.0000"; }
        }

        public void SetUseNmsLog(bool isUsed) {
        }

        public void SetUseSkuAlert(bool isUsed) {
        }

        public bool CreateIAP(string storeType, IAP.CreateIAPDelegate callback) {
            return false;
        }

        /// <summary>
        /// Returns 0 without registering a handler, so no id exists and the delegate is never
        /// called; the other int-returning operations behave the same way.
        /// </summary>
        public int GetRemainTransactions(IAP.GetRemainTransactionsDelegate callback) {
            return 0;
        }

        public int ConsumeItems(bool isPurchase, string serverResponse, IAP.ConsumeItemsDelegate callback) {
            return 0;
        }

        public int Purchase(string serverResponse, IAP.PurchaseDelegate callback) {
            return 0;
        }

        public int SkuList(string storeType, IAP.SkuListDelegate callback) {
            return 0;
        }

        public int AntiFraud(string storeType, IAP.AntiFraudDelegate callback) {
            return 0;
        }

        public int ReplaceSubscription(string oldSubsItem, string newSubsItem, IAP.ReplaceSubscriptionDelegate callback) {
            return 0;
        }

        public void SkuListCustom(string storeType, IAP.SkuCustomDelegate callback) {
        }

        public bool RegisterGooglePromoListener(IAP.IabBroadcastDelegate iabBroadcastDelegate, IAP.RegisterGooglePromoDelegate callback) {
            return false;
        }

        public bool UnregisterGooglePromoListener() {
            return false;
        }

        /// <summary>
        /// Returns false without reporting NO_SUPPORTED_API to the callback, unlike IAPAndroid.
        /// </summary>
        public bool SetIapObserver(IAP.PromotionIAPDelegate callback)
        {
            return false;
        }

        public bool GetPromotionOrder(IAP.GetPromotionOrderDelegate callback)
        {
            return false;
        }

        public bool SetPromotionOrder(List<string> productIdList, IAP.SetPromotionOrderDelegate callback)
        {
            return false;
        }

        public bool GetPromotionVisibility(string productId, IAP.GetPromotionVisibilityDelegate callback)
        {
            return false;
        }

        public bool SetPromotionVisibility(string productId, PromoVisibility visibility, IAP.SetPromotionVisibilityDelegate callback)
        {
            return false;
        }
    }
}
