// Publisher SDK stand-in: the game server's answer that opens a purchase, as the store reads it.
// The answer is JSON: {"resCode":0, "transactionId":123, "productId":"...", "applicationId":"..."}.
// getResult(): resCode; -1 for an empty answer; -999 when it cannot be read.
using System;
using LitJson;

namespace DraveLio
{
    public class PurchaseData
    {
        private readonly string platformId;
        private readonly string platformCode;
        private readonly string serverResponse;
        private readonly int result = -1;
        private readonly long transactionId;
        private readonly string productId = string.Empty;
        private readonly string applicationId = string.Empty;

        public PurchaseData(string platformId, string platformCode, string serverResponse)
        {
            this.platformId = platformId;
            this.platformCode = platformCode;
            this.serverResponse = serverResponse ?? string.Empty;
            if (this.serverResponse.Length == 0)
                return;
            try
            {
                JsonData json = JsonMapper.ToObject(this.serverResponse);
                result = Convert.ToInt32(json["resCode"].ToString());
                if (json.ContainsKey("transactionId"))
                    transactionId = Convert.ToInt64(json["transactionId"].ToString());
                if (json.ContainsKey("productId"))
                    productId = json["productId"].ToString();
                if (json.ContainsKey("applicationId"))
                    applicationId = json["applicationId"].ToString();
            }
            catch (Exception)
            {
                result = -999;
            }
        }

        public int getResult() { return result; }
        public string getServerResponse() { return serverResponse; }
        public long getTransactionId() { return transactionId; }
        public string getProductId() { return productId; }
        public string getApplicationId() { return applicationId; }
    }
}
