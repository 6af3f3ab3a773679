// Publisher SDK stand-in: the native store behind DraveLio.IAP. No store exists on this machine
// and no payment can be taken: every purchase answers MARKET_ERROR "not paid". The one way to a
// paid answer is a test's own call to Purchase.TestSetNextPaid(); the game then sends that purchase
// to the server, whose verification (ShopHandlers.OnIapVerify) credits the shop's goods of its
// product (the rest is not verified). The product list answers MARKET_ERROR (the game then shows its own price
// table); there are never unconsumed transactions.
using System;

namespace DraveLio.Internal
{
    public class StandInStore
    {
        // Codes of the SDK's ResultCode.
        private const int OK = 0;
        private const int MARKET_ERROR = 3;
        private const int NO_SUPPORTED_API = 4;

        public object Handle(string method, object[] args)
        {
            Delegate callback = null;
            foreach (object a in args)
                if (a is Delegate) callback = (Delegate)a;

            switch (method)
            {
                case "get_VERSION":
                    return "stand-in";
                case "SetUseNmsLog":
                case "SetUseSkuAlert":
                    return null;
                case "CreateIAP":
                    Log.Debug("[IAP] store created : " + args[0]);
                    CallbackManager.Post(callback, Answer(OK, "Success."));
                    return true;
                case "SkuList":
                case "SkuListCustom":
                    CallbackManager.Post(callback, Answer(MARKET_ERROR, "No store on this machine: no product list."), null);
                    return 0;
                case "Purchase":
                case "ReplaceSubscription":
                    return Buy(method, args[0] as string, callback);
                case "ConsumeItems":
                case "AntiFraud":
                    CallbackManager.Post(callback, Answer(OK, "Success."));
                    return 0;
                case "GetRemainTransactions":
                    CallbackManager.Post(callback, Answer(OK, "Success."), null);
                    return 0;
                default:
                    CallbackManager.Post(callback, Answer(NO_SUPPORTED_API, "This API is not supported in this market."), null);
                    return false;
            }
        }

        private static object Buy(string method, string serverResponse, Delegate callback)
        {
            PurchaseData data = new PurchaseData(string.Empty, string.Empty, serverResponse);
            Purchase purchase = new Purchase(data);
            bool paid = method == "Purchase" && Purchase.TakeTestPaid();
            Log.Warning("[IAP] " + method + " product(" + data.getProductId() + ") transaction(" + data.getTransactionId() + ") : "
                + (paid ? "paid by the test hook" : "not paid"));
            if (paid)
                CallbackManager.Post(callback, Answer(OK, "Success."), purchase);
            else
                CallbackManager.Post(callback, Answer(MARKET_ERROR, "Not paid: no store on this machine takes payment."), purchase);
            return 0;
        }

        private static Result Answer(int code, string message)
        {
            return new Result(Result.DOMAIN, code, -1, message);
        }
    }
}
