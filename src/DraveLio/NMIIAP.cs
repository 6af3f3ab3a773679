using System.Collections.Generic;
using UnityEngine;
using LitJson;

namespace DraveLio.Internal
{
    public interface IIAP
    {
        /// <summary>
        /// The version string of this IAP module.
        /// </summary>
        string VERSION { get; }

        void SetUseNmsLog( bool isUsed );
        void SetUseSkuAlert( bool isUsed ); // OneStore에서 Sku 에러 발생 시 Alert를 띄울지 여부
        /// <summary>
        /// Returns bool while the request calls below return int, so the results are checked in
        /// different ways.
        /// </summary>
        bool CreateIAP( string storeType, IAP.CreateIAPDelegate callback );
        /// <summary>
        /// GetRemainTransactions, ConsumeItems, Purchase, SkuList, AntiFraud and
        /// ReplaceSubscription return an int at once and pass their result to the callback.
        /// </summary>
        int GetRemainTransactions( IAP.GetRemainTransactionsDelegate callback );
        int ConsumeItems( bool isPurchase, string serverResponse, IAP.ConsumeItemsDelegate callback ); // Google Inventory에 있는 모든 아이템 Consume
        /// <summary>
        /// The purchase takes the server response string as input.
        /// </summary>
        int Purchase( string serverResponse, IAP.PurchaseDelegate callback );
        int SkuList( string storeType, IAP.SkuListDelegate callback );
        int AntiFraud( string storeType, IAP.AntiFraudDelegate callback );
        /// <summary>
        /// Takes the old and new subscription items as strings.
        /// </summary>
        int ReplaceSubscription( string oldSubsItem, string newSubsItem, IAP.ReplaceSubscriptionDelegate callback );
        /// <summary>
        /// Unlike SkuList, this returns nothing, so its result comes only from the callback.
        /// </summary>
        void SkuListCustom( string storeType, IAP.SkuCustomDelegate callback );

        // Google Promotions
        // PurchaseReceiver / Wallet 앱을 통한 Google 인앱 구매가 성공된 후에 호출되는 listener 등록
        // 자세한 내용은 https://developers.google.com/wallet/digital/docs/wallet-operations#receive_iab_and_in-app_subscription_callbacks 에서 확인 가능
        /// <param name='iabBroadcastDelegate'>
        /// Iab broadcast delegate.
        /// </param>
        bool RegisterGooglePromoListener( IAP.IabBroadcastDelegate iabBroadcastDelegate, IAP.RegisterGooglePromoDelegate callback );

        // Google Promotions
        // GooglePromotions Listener 해제
        bool UnregisterGooglePromoListener();

        // AppleStore Promotions
        // PromotionIAPDelegator에서 전달되는 AppleStoreSKPayment를 처리하기 위한 delegator 셋팅
        bool SetIapObserver( IAP.PromotionIAPDelegate callback );

        // AppleStore Promotions
        // Get any created IAP promotion order for this app in App Store Connect
        bool GetPromotionOrder( IAP.GetPromotionOrderDelegate callback );

        // AppleStore Promotions
        // ordered list of promotion productIds (already created in App Store Connect) to be displayed as Store Promotions in the store.
        /// <param name='productIdList'>
        /// Product identifier list.
        /// </param>
        bool SetPromotionOrder( List<string> productIdList, IAP.SetPromotionOrderDelegate callback );

        // AppleStore Promotions
        // View one promotion visibility setting for the IAP product.
        // productId : IAP product ID
        bool GetPromotionVisibility( string productId, IAP.GetPromotionVisibilityDelegate callback );

        // AppleStore Promotions
        //
        // Set visibility a product for sale on the App Store.
        //
        // productId  - The product ID of the IAP to make available in StoreKit Promotions.
        // visibility - The visibility level of the IAP in the store.
        //
        bool SetPromotionVisibility( string productId, PromoVisibility visibility, IAP.SetPromotionVisibilityDelegate callback );
    }

    // Android Google Promotions
    // PromoVisibility로 Google Promotions, Apple Promotions 모드 변경
    public enum PromoVisibility
    {
        /// <summary>
        /// Values start at 1, so 0 is not a visibility. ERROR is set far apart at 999.
        /// </summary>
        HIDE    = 1,
        SHOW    = 2,
        DEFAULT = 3,
        ERROR   = 999,
    }
}
