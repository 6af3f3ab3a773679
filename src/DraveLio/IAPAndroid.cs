/*
 * Implements IIAP on Android by forwarding each store operation to static methods of a Java bridge
 * class through Unity's AndroidJavaClass. Most methods follow one order: register the caller's
 * delegate with the IAPCallback helper to get an integer id, then pass that id with the arguments
 * to the Java method. The reply later reaches the handler behind that id. The Java method's int or
 * bool return value goes straight back to the caller. SetIapObserver and the promotion order and
 * visibility calls are not bridged; they answer at once with NO_SUPPORTED_API.
 */
using System.Collections.Generic;
using UnityEngine;
using DraveLio.Internal;

namespace DraveLio
{
    public class IAPAndroid : IIAP
    {
        /// <summary>
        /// Handle to the Java bridge class, created once in the constructor and shared by every
        /// call.
        /// </summary>
        AndroidJavaClass iapClass = null;
        /// <summary>
        /// Builds the handlers whose ids are sent to Java; the same instance serves all operations.
        /// </summary>
        IAPCallback iapCallback = null;
        private string version = null;

        public IAPAndroid()
        {
            iapClass = new AndroidJavaClass("com.fenreto.unity.NMGIAPUnity");
            iapCallback = new IAPCallback();

            // Read once at construction, so VERSION returns the cached string without another call
            // into Java.
            version = iapClass.GetStatic<string>("VERSION");
        }

        public string VERSION
        {
            get { return version; }
        }

        public void SetUseNmsLog(bool isUsed)
        {
            iapClass.CallStatic("nmg_iap_setUseNmsLog", isUsed);
        }

        public void SetUseSkuAlert(bool isUsed)
        {
            iapClass.CallStatic("nmg_iap_setUseSkuAlert", isUsed);
        }

        /// <summary>
        /// The handler is registered before the Java call so that an id exists to pass. A null
        /// callback yields id 0, which is still forwarded.
        /// </summary>
        public bool CreateIAP(string storeType, IAP.CreateIAPDelegate callback) {
            int callbackID = iapCallback.SetCreateIAPCallback(callback);

            return iapClass.CallStatic<bool>("nmg_iap_createIAP", storeType, callbackID);
        }

        public int GetRemainTransactions(IAP.GetRemainTransactionsDelegate callback) {
            int callbackID = iapCallback.SetGetRemainTransactionsCallback(callback);
            
            // The same register-then-call order applies here and in the methods below; the int
            // returned by Java is passed back unchanged.
            return iapClass.CallStatic<int>("nmg_iap_getRemainTransactions", callbackID);
        }

        public int ConsumeItems(bool isPurchase, string serverResponse, IAP.ConsumeItemsDelegate callback) {
            int callbackID = iapCallback.SetConsumeItemsCallback(callback);

            return iapClass.CallStatic<int>("nmg_iap_consumeItems", isPurchase, serverResponse, callbackID);
        }

        public int Purchase(string serverResponse, IAP.PurchaseDelegate callback) {
            int callbackID = iapCallback.SetPurchaseCallback(callback);

            return iapClass.CallStatic<int>("nmg_iap_purchase", serverResponse, callbackID);
        }

        public int SkuList(string storeType, IAP.SkuListDelegate callback) {
            int callbackID = iapCallback.SetSkuListCallback(callback);

            return iapClass.CallStatic<int>("nmg_iap_skuList", storeType, callbackID);
        }

        public int AntiFraud(string storeType, IAP.AntiFraudDelegate callback) {
            int callbackID = iapCallback.SetAntiFraudCallback(callback);

            return iapClass.CallStatic<int>("nmg_iap_antiFraud", storeType, callbackID);
        }

        public int ReplaceSubscription(string oldSubsItem, string newSubsItem, IAP.ReplaceSubscriptionDelegate callback) {
            int callbackID = iapCallback.SetReplaceSubscriptionCallback(callback);

            return iapClass.CallStatic<int>("nmg_iap_replaceSubscription", oldSubsItem, newSubsItem);
        }

        public void SkuListCustom(string storeType, IAP.SkuCustomDelegate callback) {
            int callbackID = iapCallback.SetSkuListCustomCallback(callback);

            iapClass.CallStatic("nmg_iap_skuListCustom", storeType);
        }

        /// <summary>
        /// Two handlers are registered, one for broadcast notifications and one for the
        /// registration result. Their ids go to Java in that order, broadcast id first.
        /// </summary>
        public bool RegisterGooglePromoListener(IAP.IabBroadcastDelegate iabBroadcastDelegate, IAP.RegisterGooglePromoDelegate callback) {
            int callbackID = iapCallback.SetRegisterGooglePromoCallback(callback);
            int broadcastCallbackId = iapCallback.SetIabBroadcastCallback(iabBroadcastDelegate);

            return iapClass.CallStatic<bool>("nmg_iap_registerGooglePromoListener", broadcastCallbackId, callbackID);
        }

        /// <summary>
        /// Takes no callback, so the Java method's bool is the only outcome.
        /// </summary>
        public bool UnregisterGooglePromoListener() {
            return iapClass.CallStatic<bool>("nmg_iap_unregisterGooglePromoListener");
        }

        /// <summary>
        /// Answers without a native call. A non-null callback is invoked synchronously with
        /// NO_SUPPORTED_API and an empty item id, then the method returns false.
        /// </summary>
        public bool SetIapObserver(IAP.PromotionIAPDelegate callback)
        {
            Log.Debug("[IAPAndroid] not supported API");

            if (callback != null)
            {
                IAPResult resultData = new IAPResult(ResultCode.NO_SUPPORTED_API, "This API is not supported in this market.");
                callback(resultData, string.Empty);
            }

            return false;
        }

        /// <summary>
        /// Same pattern as SetIapObserver; the callback receives an empty list rather than null.
        /// </summary>
        public bool GetPromotionOrder(IAP.GetPromotionOrderDelegate callback)
        {
            Log.Debug("[IAPAndroid] not supported API");

            if (callback != null)
            {
                IAPResult resultData = new IAPResult(ResultCode.NO_SUPPORTED_API, "This API is not supported in this market.");
                callback(resultData, new List<string>());
            }

            return false;
        }

        public bool SetPromotionOrder(List<string> productIdList, IAP.SetPromotionOrderDelegate callback)
        {
            Log.Debug("[IAPAndroid] not supported API");

            if (callback != null)
            {
                IAPResult resultData = new IAPResult(ResultCode.NO_SUPPORTED_API, "This API is not supported in this market.");
                callback(resultData);
            }

            return false;
        }

        /// <summary>
        /// Along with the NO_SUPPORTED_API result, the callback receives PromoVisibility.ERROR as
        /// the visibility.
        /// </summary>
        public bool GetPromotionVisibility(string productId, IAP.GetPromotionVisibilityDelegate callback)
        {
            Log.Debug("[IAPAndroid] not supported API");

            if (callback != null)
            {
                IAPResult resultData = new IAPResult(ResultCode.NO_SUPPORTED_API, "This API is not supported in this market.");
                callback(resultData, PromoVisibility.ERROR);
            }

            return false;
        }

        public bool SetPromotionVisibility(string productId, PromoVisibility visibility, IAP.SetPromotionVisibilityDelegate callback)
        {
            Log.Debug("[IAPAndroid] not supported API");

            if (callback != null)
            {
                IAPResult resultData = new IAPResult(ResultCode.NO_SUPPORTED_API, "This API is not supported in this market.");
                callback(resultData);
            }

            return false;
        }
    }
}
