// Publisher SDK stand-in: one store transaction as the store reports it.
// TestSetNextPaid() is a hook for tests only: the next purchase answers paid once.
using System;
using System.Text;
using DraveLio.Internal;
using LitJson;

namespace DraveLio
{
    public class Purchase
    {
        private static bool testNextPaid;

        private string storeType = string.Empty;
        private string applicationId = string.Empty;
        private long transactionId;
        private string productId = string.Empty;
        private string marketTID = string.Empty;
        private string purchaseData = string.Empty;
        private string receiptData = string.Empty;
        private string signature = string.Empty;
        private string currencyCodeOnMarket = string.Empty;
        private string amountMicrosOnMarket = string.Empty;
        private string ipaddr = string.Empty;
        private string promoFlag = string.Empty;
        private string adId = string.Empty;
        private string platformId = string.Empty;
        private string nmDeviceKey = string.Empty;

        /// <summary>Test hook: the next purchase the store is asked for answers paid. Nothing in the game calls it.</summary>
        public static void TestSetNextPaid()
        {
            testNextPaid = true;
        }

        internal static bool TakeTestPaid()
        {
            bool paid = testNextPaid;
            testNextPaid = false;
            return paid;
        }

        public Purchase() { }

        public Purchase(string storeType, string applicationId, long transactionId, string productId, string marketTID,
            string purchaseData, string receiptData, string signature, string currencyCodeOnMarket, string amountMicrosOnMarket,
            string ipaddr, string promoFlag, string adId, string platformId, string nmDeviceKey)
        {
            this.storeType = storeType;
            this.applicationId = applicationId;
            this.transactionId = transactionId;
            this.productId = productId;
            this.marketTID = marketTID;
            this.purchaseData = purchaseData;
            this.receiptData = receiptData;
            this.signature = signature;
            this.currencyCodeOnMarket = currencyCodeOnMarket;
            this.amountMicrosOnMarket = amountMicrosOnMarket;
            this.ipaddr = ipaddr;
            this.promoFlag = promoFlag;
            this.adId = adId;
            this.platformId = platformId;
            this.nmDeviceKey = nmDeviceKey;
        }

        /// <summary>Reads the JSON that toJSONString writes; unreadable text leaves the fields empty.</summary>
        public Purchase(string json)
        {
            if (string.IsNullOrEmpty(json))
                return;
            CallbackMessage m = new CallbackMessage(json);
            storeType = m.GetString("storeType") ?? string.Empty;
            applicationId = m.GetString("applicationId") ?? string.Empty;
            long.TryParse(m.GetString("transactionId"), out transactionId);
            productId = m.GetString("productId") ?? string.Empty;
            marketTID = m.GetString("marketTID") ?? string.Empty;
            purchaseData = m.GetString("purchaseData") ?? string.Empty;
            receiptData = m.GetString("receiptData") ?? string.Empty;
            signature = m.GetString("signature") ?? string.Empty;
            currencyCodeOnMarket = m.GetString("currencyCodeOnMarket") ?? string.Empty;
            amountMicrosOnMarket = m.GetString("amountMicrosOnMarket") ?? string.Empty;
            ipaddr = m.GetString("ipaddr") ?? string.Empty;
            promoFlag = m.GetString("promoFlag") ?? string.Empty;
            adId = m.GetString("adid") ?? string.Empty;
            platformId = m.GetString("platformId") ?? string.Empty;
            nmDeviceKey = m.GetString("nmDeviceKey") ?? string.Empty;
        }

        internal Purchase(PurchaseData data)
        {
            transactionId = data.getTransactionId();
            productId = data.getProductId();
            applicationId = data.getApplicationId();
            purchaseData = data.getServerResponse();
        }

        public void setTransactionId(long value) { transactionId = value; }
        public long getTransactionId() { return transactionId; }
        public string getStoreType() { return storeType; }
        public string getApplicationId() { return applicationId; }
        public string getProductId() { return productId; }

        public void toJSONWriter(ref JsonWriter writer)
        {
            writer.WriteObjectStart();
            Pair(writer, "transactionId", transactionId.ToString());
            Pair(writer, "storeType", storeType);
            Pair(writer, "applicationId", applicationId);
            Pair(writer, "productId", productId);
            Pair(writer, "marketTID", marketTID);
            Pair(writer, "currencyCodeOnMarket", currencyCodeOnMarket);
            Pair(writer, "amountMicrosOnMarket", amountMicrosOnMarket);
            Pair(writer, "ipaddr", ipaddr);
            Pair(writer, "purchaseData", purchaseData);
            Pair(writer, "signature", signature);
            Pair(writer, "receiptData", receiptData);
            Pair(writer, "promoFlag", promoFlag);
            Pair(writer, "adid", adId);
            Pair(writer, "platformId", platformId);
            Pair(writer, "nmDeviceKey", nmDeviceKey);
            writer.WriteObjectEnd();
        }

        private static void Pair(JsonWriter writer, string key, string value)
        {
            writer.WritePropertyName(key);
            writer.Write(value ?? string.Empty);
        }

        public string toJSONString()
        {
            StringBuilder sb = new StringBuilder();
            JsonWriter writer = new JsonWriter(sb);
            toJSONWriter(ref writer);
            return sb.ToString();
        }

        public override string ToString()
        {
            return toJSONString();
        }
    }
}
