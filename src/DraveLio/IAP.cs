using System.Collections.Generic;
using DraveLio.Internal;

namespace DraveLio {
    /// <summary>
    /// <para> 인앱 결제 - 사용자 편의 클래스 </para>
    /// Nmg IAP :<br/>
    /// (구) NLiapsv4, GOOGLE_I3, AMAZON_I3
    /// </summary>
    ///
    public class IAP {
        private static readonly string VERSION = "4.3.3.4300.1";

        private static IIAP iap;

        /// <summary>
        /// Set only by a successful createIAP call, so it stays string.Empty until a store has been
        /// created.
        /// </summary>
        private static string mStoreType = string.Empty;

        /// <summary>
        /// GetVersion - SDK 버전을 반환
        /// </summary>
        public static string getVersion() {
            // Returns this wrapper's version, not the implementation's, which is only logged.
            return VERSION;
        }

        /// <summary>
        ///
        /// getStoreType - API 서버 타입을 반환
        /// <para>
        /// "GOOGLE_PLAY"
        /// "IAPGOOGLE_V3" - Deprecated
        /// "IAPAMAZON_V2" - Deprecated
        /// </para>
        /// </summary>
        public static string getStoreType () {
            // The storeType last accepted by createIAP, or string.Empty if none was accepted.
            return mStoreType;
        }

        /// <summary>
        /// deprecated<br/>
        /// setZone - 인증· 결제·쿠폰 서버의 Zone 설정
        /// </summary>
        [System.Obsolete ("zone setting is obsolete and has no effect")]
        public static void setZone (string zone) {
            Log.Debug ("[IAP] setZone");
            // zone is only logged; nothing reads or stores it.
            Log.Debug (zone);
        }

        /// <summary>
        /// deprecated<br/>
        /// setUseNmsLog - parameter Logging 여부 설정
        /// </summary>
        [System.Obsolete ("this setting is obsolete and has no effect")]
        public static void setUseNmsLog (bool isUsed) {
            Log.Debug ("[IAP] setUseNmsLog");
            IAPImpl.SetUseNmsLog (isUsed);
        }

        /// <summary>
        /// deprecated<br/>
        /// setUseSkuAlert - SKU 정보 Logging 여부 설정
        /// </summary>
        [System.Obsolete ("this setting is obsolete and has no effect")]
        public static void setUseSkuAlert (bool isUsed) {
            Log.Debug ("[IAP] setUseSkuAlert");
            IAPImpl.SetUseSkuAlert (isUsed);
        }

        /// <summary>
        /// deprecated<br/>
        /// createIAP - IAP 객체를 생성
        /// </summary>
        [System.Obsolete ("This API is deprecated. Use createIAP(String storeType, CreateIAPDelegate callback)")]
        public static bool createIAP (string type, bool debuggable, string gameCode, CreateIAPDelegate callback) {
            // type becomes storeType; debuggable and gameCode are dropped.
            return createIAP (type, callback);
        }

        /// <summary>
        /// createIAP - IAP 객체를 생성
        /// </summary>
        public static bool createIAP (string storeType, CreateIAPDelegate callback) {
            Log.Debug ("[IAP] createIAP");
            // A null or empty storeType fails without reaching the implementation and leaves
            // mStoreType unchanged.
            if (string.IsNullOrEmpty(storeType)) {
                return false;
            } else if (IAPImpl.CreateIAP (storeType, callback)) {
                // Stored only when the implementation reports success, so a failed call keeps the
                // previous store type.
                mStoreType = storeType;
                return true;
            } else {
                return false;
            }
        }

        /// <summary>
        /// deprecated<br/>
        /// purchase - 상품을 구매
        /// </summary>
        [System.Obsolete ("This API is deprecated. Use purchase(string serverResponse, PurchaseDelegate callback)")]
        public static int purchase (PurchaseData purchaseData, PurchaseDelegate listener) {
            // Only the server response is taken from purchaseData, which must not be null.
            return purchase(purchaseData.getServerResponse(), listener);
        }

        /// <summary>
        /// purchase - 상품을 구매
        /// </summary>
        public static int purchase (string serverResponse, PurchaseDelegate callback) {
            Log.Debug("[IAP] purchase");
            return IAPImpl.Purchase (serverResponse, callback);
        }

        /// <summary>
        /// deprecated<br/>
        /// consumeItems - 상품 소모 요청
        /// </summary>
        [System.Obsolete ("This API is deprecated. Use consumeItems(bool isPurchase, string serverResponse, PurchaseDelegate callback)")]
        public static int consumeItems (ConsumeData consumeData, ConsumeItemsDelegate listener) {
            // Unpacks the purchase flag and server response so both overloads take the same path;
            // consumeData must not be null.
            return consumeItems(consumeData.getPurchaseFlag(), consumeData.getServerResponse(), listener);
        }

        /// <summary>
        /// consumeItems - 상품 소모 요청
        /// </summary>
        public static int consumeItems (bool isPurchase, string serverResponse, ConsumeItemsDelegate callback) {
            Log.Debug("[IAP] consumeItems");
            return IAPImpl.ConsumeItems (isPurchase, serverResponse, callback);
        }

        /// <summary>
        /// getRemainTransactions - 소모되지 않은 상품 주문 목록을 돌려줌
        /// </summary>
        public static int getRemainTransactions (GetRemainTransactionsDelegate callback) {
            Log.Debug("[IAP] getRemainTransactions");
            return IAPImpl.GetRemainTransactions (callback);
        }

        /// <summary>
        /// deprecated<br/>
        /// GetIAPSkuList - SKU 조회
        /// </summary>
        [System.Obsolete ("This API is deprecated. Use skuList(string storeType, SkuListDelegate callback)")]
        public static int skuList (SkuData skuData, SkuListDelegate listener) {
            // Only the store type is taken from skuData.
            return skuList(skuData.getStoreType(), listener);
        }

        /// <summary>
        /// skuList - SKU 조회
        /// </summary>
        public static int skuList (string storeType, SkuListDelegate callback) {
            Log.Debug("[IAP] skuList");
            return IAPImpl.SkuList (storeType, callback);
        }

        /// <summary>
        /// deprecated<br/>
        /// antiFraud - 어뷰징 유저 접근 제한 API 호출 <br/>
        /// (iOS 전용 API 이므로 다른 플랫폼에서는 호출되지 않습니다.)
        /// </summary>
        [System.Obsolete ("This API is deprecated. Use skuList(string storeType, SkuListDelegate callback)")]
        public static int antiFraud (TransactionData transactionData, AntiFraudDelegate listener) {
            // Only the store type is taken from transactionData.
            return antiFraud(transactionData.getStoreType(), listener);
        }

        /// <summary>
        /// antiFraud - 어뷰징 유저 접근 제한 API 호출 <br/>
        /// (iOS 전용 API 이므로 다른 플랫폼에서는 호출되지 않습니다.)
        /// </summary>
        public static int antiFraud (string storeType, AntiFraudDelegate callback) {
            Log.Debug("[IAP] antiFraud");
            return IAPImpl.AntiFraud (storeType, callback);
        }

        /// <summary>
        /// replaceSubscription - 월 정액 구독 중인 상품을 플랜 변경
        /// </summary>
        public static int replaceSubscription (string oldSubsItem, string newSubsItem, ReplaceSubscriptionDelegate callback) {
            Log.Debug("[IAP] replaceSubscription");
            return IAPImpl.ReplaceSubscription (oldSubsItem, newSubsItem, callback);
        }

        /// <summary>
        /// Deprecated.<br/>
        /// skuListCustom - 상품정보 조회
        /// </summary>
        [System.Obsolete ("This API is deprecated.")]
        public static void skuListCustom (SkuData skuData, SkuCustomDelegate callback) {
            Log.Debug("[IAP] skuListCustom");
            // skuData is turned into a JSON string before being handed to the implementation;
            // skuData must not be null.
            IAPImpl.SkuListCustom (skuData.toJSONString(), callback);
        }

        [System.Obsolete ("This API is deprecated.")]
        public static bool setStartPurchaseDelegate (StartPurchaseDelegate listener) {
            // Always returns false and drops listener; no start-purchase callback is ever
            // registered.
            return false;
        }

        /// <summary>
		/// registerGooglePromoListener - Register Google Promo Listener
		/// </summary>
		public static bool registerGooglePromoListener(RegisterGooglePromoDelegate listener, IabBroadcastDelegate receiver)
		{
			Log.Debug("[IAP] registerGooglePromoListener");
			// The implementation takes receiver first and listener second, the reverse of this
			// method's parameters; keep that order when editing.
			return IAPImpl.RegisterGooglePromoListener(receiver, listener);
		}

		/// <summary>
		/// unregisterGooglePromoListener - Unregister Google Promo Listener
		/// </summary>
		public static bool unregisterGooglePromoListener()
		{
			Log.Debug("[IAP] unregisterGooglePromoListener");
			// Takes no arguments, so it undoes the registration without naming the listeners.
			return IAPImpl.UnregisterGooglePromoListener();
		}

        /// <summary>
        /// setIapObserver - 커밋된 In-App 상품 결제시 옵저버 등록
        /// </summary>
        public static bool setIapObserver(PromotionIAPDelegate listener)
        {
            Log.Debug("[IAP] setIapObserver");
			return IAPImpl.SetIapObserver(listener);
        }

        /// <summary>
		/// getPromotionOrder - 상품의 표시 순서 정보를 얻어옵니다. Google Play(AOS) 전용 함수
		/// </summary>
		public static bool getPromotionOrder(GetPromotionOrderDelegate listener)
		{
			Log.Debug("[IAP] getPromotionOrder");
			return IAPImpl.GetPromotionOrder(listener);
		}

		/// <summary>
		/// setPromotionOrder - 상품의 표시 순서 정보를 설정합니다. Google Play(AOS) 전용 함수
		/// </summary>
		public static bool setPromotionOrder(List<string> productIdList, SetPromotionOrderDelegate listener)
		{
			// productIdList is passed on as given; its order is the display order being set.
			Log.Debug("[IAP] setPromotionOrder");
			return IAPImpl.SetPromotionOrder(productIdList, listener);
		}

		/// <summary>
		/// getPromotionVisibility - 상품의 표시 설정값을 불러옵니다. Google Play(AOS) 전용 함수
		/// </summary>
		public static bool getPromotionVisibility(string productId, GetPromotionVisibilityDelegate listener)
		{
			Log.Debug("[IAP] getPromotionVisibility");
			return IAPImpl.GetPromotionVisibility(productId, listener);
		}

		/// <summary>
		/// setPromotionVisibility - 상품의 표시 설정값(true or false)을 변경합니다. Google Play(AOS) 전용 함수
		/// </summary>
		public static bool setPromotionVisibility(string productId, PromoVisibility visibility, SetPromotionVisibilityDelegate listener)
		{
			Log.Debug("[IAP] setPromotionVisibility");
			return IAPImpl.SetPromotionVisibility(productId, visibility, listener);
		}

        /// <summary>
        /// Callback for antiFraud, which the documentation above describes as iOS only.
        /// </summary>
        public delegate void AntiFraudDelegate(IAPResult result);

        /// <summary>
        /// 상품 소모 요청 Callback Delegate
        /// </summary>
        /// <param name="result"></param>
        public delegate void ConsumeItemsDelegate(IAPResult result);

        /// <summary>
        /// In-app 생성 Callback Delegate
        /// </summary>
        /// <param name="result"></param>
        public delegate void CreateIAPDelegate(IAPResult result);

        /// <summary>
        /// Callback for getPromotionOrder; productIdList carries the current display order.
        /// </summary>
        public delegate void GetPromotionOrderDelegate(IAPResult result, List<string> productIdList);

        /// <summary>
        /// Callback for getPromotionVisibility with the visibility of the requested product.
        /// </summary>
        public delegate void GetPromotionVisibilityDelegate(IAPResult result, PromoVisibility visibility);

        /// <summary>
        /// 소모되지 않은 주문 목록 조회 Callback Delegate
        /// </summary>
        /// <param name="result"></param>
        /// <param name="purchases"></param>
        public delegate void GetRemainTransactionsDelegate(IAPResult result, List<Purchase> purchases);

        /// <summary>
        /// 하나의 어플에서 in-app 결제만을 사용하는 경우에는 Promotion에 대한 예외 처리를 해줘야 합니다.
        /// 이때 Inapp Broadcast를 Receive하면 다시 In-app billing service에 bind를 합니다.
        /// 이 경우 bind 시점에서 예외 상황이 발생하지 않도록 예외 처리된 Broadcast를 넘겨야 합니다.
        /// </summary>
        public delegate void IabBroadcastDelegate();

		/// <summary>
		/// Promotion IAP 아이템에 대한 Observer 구현 시 호출될 Delegate
		/// </summary>
		/// <param name="result"></param>
		/// <param name="itemId"></param>
        public delegate void PromotionIAPDelegate(IAPResult result, string itemId);

        /// <summary>
        /// 상품 구매 Callback Delegate
        /// </summary>
        /// <param name="result"></param>
        /// <param name="purchase"></param>
        public delegate void PurchaseDelegate(IAPResult result, Purchase purchase);

        /// <summary>
		/// Register Google Promo의 Callback Delegate
		/// </summary>
		/// <param name="result"></param>
		public delegate void RegisterGooglePromoDelegate(IAPResult result);

        /// <summary>
        /// 구독 상품 플랜 변경 Callback Delegate
        /// </summary>
        /// <param name="result"></param>
        /// <param name="purchase"></param>
        public delegate void ReplaceSubscriptionDelegate(IAPResult result, Purchase purchase);

        /// <summary>
        /// Callback for setPromotionOrder; only a result is returned.
        /// </summary>
        public delegate void SetPromotionOrderDelegate(IAPResult result);

        /// <summary>
        /// Callback for setPromotionVisibility; only a result is returned.
        /// </summary>
        public delegate void SetPromotionVisibilityDelegate(IAPResult result);

        /// <summary>
        /// 상품정보 조회 Callback Delegate
        /// </summary>
        /// <param name="result"></param>
        /// <param name="skuList"></param>
        public delegate void SkuCustomDelegate(IAPResult result, List<IAPSkuCustom> skuList);

        /// <summary>
        /// SKU 조회 Callback Delegate
        /// </summary>
        /// <param name="result"></param>
        /// <param name="skuList"></param>
        public delegate void SkuListDelegate(IAPResult result, List<IAPSku> skuList);

        /// <summary>
        /// In-app 상품 구매 직전에 호출되는 Callback Delegate
        /// </summary>
        /// <param name="purchaseStartData">구매 시작 data.</param>
        public delegate void StartPurchaseDelegate(PurchaseStartData purchaseStartData);

        /// <summary>
        /// Resolved lazily under the key "IAP" and cached; unlike GameCenter.GameCenterImpl this
        /// accessor is private, so callers go only through the static methods.
        /// </summary>
        private static IIAP IAPImpl {
            get {
                if (iap == null) {
                    iap = ClassLoader.GetTargetClass("IAP") as IIAP;
                    // Logged once, on first resolution, as the wrapper version followed by the
                    // implementation's version in brackets, e.g. "4.3.3.4300.1(...)".
                    Log.Debug ("[IAP] NMGUnity Version : " + VERSION + "(" + iap.VERSION + ")");
                }
                return iap;
            }
        }
    }
}
