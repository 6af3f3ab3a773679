/*
 * Wraps each public IAP delegate in a handler registered with CallbackManager and returns the
 * integer id that the platform layer passes to native code. When a CallbackMessage arrives for
 * that id, the handler logs it, turns its Result into an IAPResult, decodes any payload such as
 * purchase lists, SKU rows or product ids, and then invokes the caller's delegate. Every Set
 * method returns 0 and registers nothing when given a null delegate. The class has no fields; all
 * state lives in the closures handed to CallbackManager.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DraveLio.Internal;

namespace DraveLio
{
    public class IAPCallback
    {
        public IAPCallback()
        {
        }

        public int SetCreateIAPCallback(IAP.CreateIAPDelegate callback) {
            if (callback == null) {
                // A null delegate registers nothing. The 0 returned here is still forwarded to
                // Java by IAPAndroid.
                return 0;
            }

            // The closure captures callback, so the delegate passed in is the one invoked when the
            // message for the returned id arrives.
            int callbackID = CallbackManager.AddHandler (delegate(CallbackMessage message) {
                Log.Debug("[IAPCallback] SetCreateIAPCallback: " + message.ToString());

                Result result = message.GetResult();
                // Only the code and message are copied, so the caller's IAPResult keeps detail
                // code -1.
                IAPResult resultData = new IAPResult(result.Code, result.Message);

                if (callback != null)
                {
                    callback(resultData);
                }
            });

            return callbackID;
        }

        public int SetGetRemainTransactionsCallback(IAP.GetRemainTransactionsDelegate callback) {
            if (callback == null) {
                return 0;
            }

            int callbackID = CallbackManager.AddHandler (delegate(CallbackMessage message) {
                Log.Debug("[IAPCallback] SetGetRemainTransactionsCallback: " + message.ToString());

                Result result = message.GetResult();
                IAPResult resultData = new IAPResult(result.Code, result.Message);

                List<Purchase> purchaseList = null;
                // purchaseList stays null when purchases is absent or empty, so the delegate must
                // handle a null list as well as a filled one.
                IList purchases = message.GetList("purchases");
                if (purchases != null && purchases.Count > 0) {
                    purchaseList = new List<Purchase>();

                    foreach (IDictionary item in purchases) {
                        string transactionId = item.GetString("transactionId");
                        string storeType = item.GetString("storeType");
                        string applicationId = item.GetString("applicationId");
                        string productId = item.GetString("productId");
                        string marketTID = item.GetString("marketTID");
                        string currencyCodeOnMarket = item.GetString("currencyCodeOnMarket");
                        string amountMicrosOnMarket = item.GetString("amountMicrosOnMarket");
                        string ipaddr = item.GetString("ipaddr");
                        string purchaseData = item.GetString("purchaseData");
                        string signature = item.GetString("signature");
                        string receiptData = item.GetString("receiptData");
                        string promoFlag = item.GetString("promoFlag");
                        string adId = item.GetString("adid");
                        string sdkVer = item.GetString("sdkVer");
                        string platformId = item.GetString("platformId");
                        string nmDeviceKey = item.GetString("nmDeviceKey");

                        // Convert.ToInt64 turns a null transactionId into 0 and throws
                        // FormatException on non-numeric text. In that case the handler stops and
                        // the delegate is not called for this message.
                        purchaseList.Add(new Purchase(
                            storeType,
                            applicationId,
                            System.Convert.ToInt64(transactionId),
                            productId,
                            marketTID,
                            purchaseData,
                            receiptData,
                            signature,
                            currencyCodeOnMarket,
                            amountMicrosOnMarket,
                            ipaddr,
                            promoFlag,
                            adId,
                            platformId,
                            nmDeviceKey));
                    }
                }

                if (callback != null)
                {
                    callback(resultData, purchaseList);
                }
            });

            return callbackID;
        }

        public int SetConsumeItemsCallback(IAP.ConsumeItemsDelegate callback) {
            if (callback == null) {
                return 0;
            }

            int callbackID = CallbackManager.AddHandler (delegate(CallbackMessage message) {
                // Consume replies carry no payload beyond the result itself.
                Log.Debug("[IAPCallback] SetConsumeItemsCallback: " + message.ToString());

                Result result = message.GetResult();
                IAPResult resultData = new IAPResult(result.Code, result.Message);

                if (callback != null)
                {
                    callback(resultData);
                }
            });

            return callbackID;
        }

        public int SetPurchaseCallback(IAP.PurchaseDelegate callback) {
            if (callback == null) {
                return 0;
            }

            int callbackID = CallbackManager.AddHandler (delegate(CallbackMessage message) {
                Log.Debug("[IAPCallback] SetPurchaseCallback: " + message.ToString());

                Result result = message.GetResult();
                // Unlike the other handlers, the purchase result keeps the detail code, so the
                // caller's getDetailCode reflects what native code sent.
                IAPResult resultData = new IAPResult(result.Code, result.DetailCode, result.Message);
                // The purchase arrives as one string and is handed unchanged to the Purchase
                // constructor that takes a string.
                string data = message.GetString("purchase");

                if (callback != null)
                {
                    callback(resultData, new Purchase(data));
                }
            });

            return callbackID;
        }

        public int SetSkuListCallback(IAP.SkuListDelegate callback) {
            if (callback == null) {
                return 0;
            }

            int callbackID = CallbackManager.AddHandler (delegate(CallbackMessage message) {
                Log.Debug("[IAPCallback] SetSkuListCallback: " + message.ToString());

                Result result = message.GetResult();
                IAPResult resultData = new IAPResult(result.Code, result.Message);

                List<IAPSku> skuList = null;
                // As with purchases, an absent or empty skuList leaves the delegate's list null
                // rather than empty.
                IList skus = message.GetList("skuList");
                if (skus != null && skus.Count > 0) {
                    skuList = new List<IAPSku>();

                    foreach (IDictionary item in skus) {
                        // Each row is a dictionary keyed by upper-case column names. Every IAPSku
                        // built here gets null as its last constructor argument.
                        string productNo = item.GetString("PRODUCT_NO");
                        string storeProductNo = item.GetString("STORE_PRODUCT_NO");
                        string amount = item.GetString("AMOUNT");
                        string currencyCode = item.GetString("CURRENCY_CD");
                        string currencySymbol = item.GetString("CURRENCY_SYMBOL");
                        string displayAmount = item.GetString("DISP_AMOUNT");
                        string productName = item.GetString("PRODUCT_NAME");
                        string productNote = item.GetString("PRODUCT_NOTE");
                        string imgUrl = item.GetString("IMG_URL");
                        string discountRate = item.GetString("DISCOUNT_RATE");
                        string source = item.GetString("SOURCE");

                        skuList.Add(
                            new IAPSku(
                                productNo, storeProductNo, amount,
                                currencyCode, currencySymbol, displayAmount,
                                productName, productNote, imgUrl, discountRate, source, null
                            )
                        );
                    }
                }

                if (callback != null)
                {
                    callback(resultData, skuList);
                }
            });

            return callbackID;
        }

        public int SetAntiFraudCallback(IAP.AntiFraudDelegate callback) {
            if (callback == null) {
                return 0;
            }

            int callbackID = CallbackManager.AddHandler (delegate(CallbackMessage message) {
                Log.Debug("[IAPCallback] SetAntiFraudCallback: " + message.ToString());

                Result result = message.GetResult();
                // Anti-fraud replies, like consume replies, pass only the code and message to the
                // delegate.
                IAPResult resultData = new IAPResult(result.Code, result.Message);

                if (callback != null)
                {
                    callback(resultData);
                }
            });

            return callbackID;
        }

        public int SetReplaceSubscriptionCallback(IAP.ReplaceSubscriptionDelegate callback) {
            if (callback == null) {
                return 0;
            }

            int callbackID = CallbackManager.AddHandler (delegate(CallbackMessage message) {
                Log.Debug("[IAPCallback] SetReplaceSubscriptionCallback: " + message.ToString());

                Result result = message.GetResult();
                IAPResult resultData = new IAPResult(result.Code, result.Message);
                // Reads the same purchase key and uses the same Purchase string constructor as
                // SetPurchaseCallback, but this result has no detail code.
                string data = message.GetString("purchase");

                if (callback != null)
                {
                    callback(resultData, new Purchase(data));
                }
            });

            return callbackID;
        }

        public int SetSkuListCustomCallback(IAP.SkuCustomDelegate callback) {
            if (callback == null) {
                return 0;
            }

            int callbackID = CallbackManager.AddHandler (delegate(CallbackMessage message) {
                Log.Debug("[IAPCallback] SetSkuListCustomCallback: " + message.ToString());

                Result result = message.GetResult();
                IAPResult resultData = new IAPResult(result.Code, result.Message);

                List<IAPSkuCustom> skuList = null;
                IList skus = message.GetList("skuList");
                // Only a missing list gives null; a present but empty skuList gives an empty list,
                // unlike SetSkuListCallback. Each element must be a string, because the foreach
                // casts it and throws InvalidCastException otherwise.
                if (skus != null) {
                    skuList = new List<IAPSkuCustom>();

                    foreach (string item in skus) {
                        skuList.Add(new IAPSkuCustom(item));
                    }
                }

                if (callback != null)
                {
                    callback(resultData, skuList);
                }
            });

            return callbackID;
        }

        public int SetRegisterGooglePromoCallback(IAP.RegisterGooglePromoDelegate callback) {
            if (callback == null) {
                return 0;
            }

            int callbackID = CallbackManager.AddHandler (delegate(CallbackMessage message) {
                Log.Debug("[IAPCallback] SetRegisterGooglePromoCallback: " + message.ToString());

                Result result = message.GetResult();
                IAPResult resultData = new IAPResult(result.Code, result.Message);

                if (callback != null)
                {
                    callback(resultData);
                }
            });

            return callbackID;
        }

        public int SetIabBroadcastCallback(IAP.IabBroadcastDelegate callback) {
            if (callback == null) {
                return 0;
            }

            int callbackID = CallbackManager.AddHandler (delegate(CallbackMessage message) {
                Log.Debug("[IAPCallback] SetIabBroadcastCallback: " + message.ToString());

                Result result = message.GetResult();

                if (callback != null)
                {
                    // The delegate takes no arguments, so each broadcast message reaches the
                    // caller only as a bare notification.
                    callback();
                }
            });

            return callbackID;
        }

        public int SetPromotionIAPCallback(IAP.PromotionIAPDelegate callback) {
            if (callback == null) {
                return 0;
            }

            int callbackID = CallbackManager.AddHandler (delegate(CallbackMessage message) {
                Log.Debug("[IAPCallback] SetPromotionIAPCallback: " + message.ToString());

                // No result is read from the message: every promotion message is reported as OK
                // with the text Success., together with the itemId string.
                IAPResult resultData = new IAPResult(ResultCode.OK, "Success.");
                string itemId = message.GetString("itemId");

                if (callback != null)
                {
                    callback(resultData, itemId);
                }
            });

            return callbackID;
        }

        public int SetPromotionOrderCallback(IAP.SetPromotionOrderDelegate callback) {
            if (callback == null) {
                return 0;
            }

            int callbackID = CallbackManager.AddHandler (delegate(CallbackMessage message) {
                Log.Debug("[IAPCallback] SetPromotionOrderCallback: " + message.ToString());

                Result result = message.GetResult();
                IAPResult resultData = new IAPResult(result.Code, result.Message);

                if (callback != null)
                {
                    callback(resultData);
                }
            });

            return callbackID;
        }

        public int SetGetPromotionOrderCallback(IAP.GetPromotionOrderDelegate callback) {
            if (callback == null) {
                return 0;
            }

            int callbackID = CallbackManager.AddHandler (delegate(CallbackMessage message) {
                Log.Debug("[IAPCallback] SetGetPromotionOrderCallback: " + message.ToString());

                Result result = message.GetResult();
                IAPResult resultData = new IAPResult(result.Code, result.Message);

                List<string> productIdList = null;
                IList productIds = message.GetList("productOrder");
                // Product ids are copied in the order sent. A missing productOrder gives null and
                // an empty one gives an empty list.
                if (productIds != null) {
                    productIdList = new List<string>();

                    foreach (string item in productIds) {
                        productIdList.Add(item);
                    }
                }

                if (callback != null)
                {
                    callback(resultData, productIdList);
                }
            });

            return callbackID;
        }

        public int SetPromotionVisibilityCallback(IAP.SetPromotionVisibilityDelegate callback) {
            if (callback == null) {
                return 0;
            }

            int callbackID = CallbackManager.AddHandler (delegate(CallbackMessage message) {
                Log.Debug("[IAPCallback] SetPromotionVisibilityCallback: " + message.ToString());

                Result result = message.GetResult();
                IAPResult resultData = new IAPResult(result.Code, result.Message);

                if (callback != null)
                {
                    callback(resultData);
                }
            });

            return callbackID;
        }

        public int SetGetPromotionVisibilityCallback(IAP.GetPromotionVisibilityDelegate callback) {
            if (callback == null) {
                return 0;
            }

            int callbackID = CallbackManager.AddHandler (delegate(CallbackMessage message) {
                Log.Debug("[IAPCallback] SetGetPromotionVisibilityCallback: " + message.ToString());

                Result result = message.GetResult();
                IAPResult resultData = new IAPResult(result.Code, result.Message);
                int visibility = message.GetInt("visibility");

                // Any integer other than SHOW, HIDE and DEFAULT is turned into ERROR, so the cast
                // below always produces a declared PromoVisibility member.
                if (visibility != (int)PromoVisibility.SHOW &&
                    visibility != (int)PromoVisibility.HIDE &&
                    visibility != (int)PromoVisibility.DEFAULT) {
                    visibility = (int)PromoVisibility.ERROR;
                }

                if (callback != null)
                {
                    callback(resultData, (PromoVisibility)(visibility));
                }
            });

            return callbackID;
        }
    }
}
