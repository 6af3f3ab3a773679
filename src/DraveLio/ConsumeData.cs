/*
 * Turns a server's JSON reply to a purchase or consume request into a result code and a list of
 * Purchase objects that hold only transaction ids. The constructor stores the flag and raw text
 * and then runs parseResponse at once, so every getter is ready as soon as the object exists.
 * parseResponse reads resCode through getResultCode, then pulls the results array through
 * getResultData into nested Result pairs and keeps entries according to their code and the
 * purchase flag. Parse failures are logged to the console and become the result value -999 instead
 * of escaping to the caller.
 */
using System;
using System.Collections.Generic;
using LitJson;

namespace DraveLio
{
    public class ConsumeData {
        /// <summary>
        /// True for a purchase reply and false for a consume reply; the flag decides which result
        /// entries parseResponse keeps.
        /// </summary>
        private bool isPurchase = true;
        private string serverResponse = string.Empty;
        /// <summary>
        /// Stays -1 until parsing sets it. Afterwards it holds the parsed resCode (0 on success),
        /// -1 for a null or empty response, or -999 after an exception.
        /// </summary>
        private int result = -1;
        private List<Purchase> mPurchases;

        public ConsumeData(bool isPurchase, string serverResponse) {
            this.isPurchase = isPurchase;
            this.serverResponse = serverResponse;

            parseResponse(serverResponse);
        }

        public int getResult() {
            return result;
        }

        public string getServerResponse() {
            return this.serverResponse;
        }

        public bool getPurchaseFlag() {
            return this.isPurchase;
        }

        public List<Purchase> getConsumeData() {
            return this.mPurchases;
        }

        /// <summary>
        /// Serializes only the flag and the raw server text, not the parsed purchases, as an object
        /// like {"isPurchase":true,"serverResponse":"..."}. If the writer throws, the partial text
        /// built so far is returned.
        /// </summary>
        public string toJSONString() {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();

            try {
                var writer = new JsonWriter(sb);
                writer.WriteObjectStart();
                writer.WritePropertyName("isPurchase");
                writer.Write(isPurchase);
                writer.WritePropertyName("serverResponse");
                writer.Write(serverResponse);
                writer.WriteObjectEnd();
            } catch (Exception ex) {
                Console.WriteLine(ex.ToString());
            }

            return sb.ToString();
        }

        private void parseResponse(string serverResponse) {
            // The list is created before the try block, so getConsumeData never returns null, even
            // when parsing throws.
            this.mPurchases = new List<Purchase>();

            try {
                var jsonObj = JsonMapper.ToObject(serverResponse);
                this.result = getResultCode(jsonObj, serverResponse);

                // With resCode 0, a purchase keeps only entries whose own result is 0, 2 or in 800
                // to 810, while a consume keeps every entry. For example, entry results 0, 5 and
                // 805 on a purchase give two Purchases, and on a consume give three.
                if (this.result == 0) {
                    // 응답 성공
                    List<ConsumeData.Result> rs = getResultData(jsonObj, serverResponse);
                    if (rs.Count > 0) {
                        foreach (ConsumeData.Result r in rs) {
                            if (r.result == 0 || r.result == 2	// 성공, 이미성공
                                    || (r.result >= 800 && r.result <= 810)	// iOS쪽 영수증 의심.
                                    || this.isPurchase == false) {				// 소비
                                Purchase purchase = new Purchase();
                                purchase.setTransactionId(r.transactionId);
                                this.mPurchases.Add(purchase);
                            }
                        }
                    }
                } else if (this.result != 0) {
                    // 응답 실패
                    if (this.isPurchase == false) {	// 소비
                        // Even with a failed resCode, a consume reply still collects every entry's
                        // transaction id; a purchase reply leaves the list empty.
                        List<ConsumeData.Result> rs = getResultData(jsonObj, serverResponse);
                        if (rs.Count > 0) {
                            foreach (ConsumeData.Result r in rs) {
                                Purchase purchase = new Purchase();
                                purchase.setTransactionId(r.transactionId);
                                this.mPurchases.Add(purchase);
                            }
                        }
                    }
                }
            } catch (Exception ex) {
                Console.WriteLine(ex.ToString());
                // Any throw, such as JsonMapper rejecting malformed text, replaces the result with
                // -999 and keeps whatever purchases were already added.
                this.result = -999;
            }
        }

        /// <summary>
        /// Builds one Result for each element of results whose transactionId and result texts are
        /// non-empty. An entry missing either key, or holding text that is not a number, throws.
        /// That ends the loop, sets the shared result field to -999, and returns the entries
        /// already collected.
        /// </summary>
        private List<Result> getResultData(JsonData jsonData, String serverResponse) {
            List<Result> rsResultData = new List<Result>();
            try {
                for (int i = 0; i < jsonData["results"].Count; i++) {
                    JsonData resultsData = jsonData["results"][i];
                    string s64TransactionId = resultsData["transactionId"].ToString();
                    string s32Result = resultsData["result"].ToString();
                    string s64ExpiryTimeMillis = "0";
                    int s32PaymentState = -1;
                    string s8IsValid = "Y";
                    var dic = resultsData as System.Collections.IDictionary;
                    if (dic != null) {
                        if (dic.Contains ("paymentState") && dic.Contains ("expiryTimeMillis")) {
                            s64ExpiryTimeMillis = resultsData ["expiryTimeMillis"].ToString ();
                            if (!int.TryParse(resultsData["paymentState"].ToString(), out s32PaymentState))
                            {
                                s32PaymentState = -1;
                            }
                        }

                        if (dic.Contains ("isValid")) {
                            s8IsValid = resultsData ["isValid"].ToString ();
                        }
                    }

                    if (s64TransactionId != null && s64TransactionId.Length > 0 &&
                        s32Result != null && s32Result.Length > 0) {
                        // For {"transactionId":"101","result":"2"} this yields Result(101, 2).
                        var result = new Result(Convert.ToInt64(s64TransactionId), Convert.ToInt32(s32Result));
                        rsResultData.Add(result);
                    }
                }
            } catch (Exception ex) {
                Console.WriteLine(ex.ToString());
                result = -999;
            }

            return rsResultData;
        }

        /// <summary>
        /// Returns -1 for a null or empty response, 0 when resCode's text is empty, and the numeric
        /// value of resCode otherwise. A missing or non-numeric resCode falls into the catch and
        /// gives -999.
        /// </summary>
        private int getResultCode(JsonData jsonData, String serverResponse) {
            int resultCode = 0;

            if (serverResponse == null || serverResponse.Length == 0) {
                resultCode = -1;
            } else {
                try {
                    string s32ResultCode = jsonData["resCode"].ToString();
                    if (s32ResultCode != null && s32ResultCode.Length > 0) {
                        resultCode = Convert.ToInt32(s32ResultCode);
                    }
                } catch (Exception ex) {
                    Console.WriteLine(ex.ToString());
                    resultCode = -999;
                }
            }

            return resultCode;
        }

        /// <summary>
        /// Pairs a transaction id with the result code of its own entry; getResultData passes these
        /// to parseResponse.
        /// </summary>
        public class Result {
            public long transactionId;
            public int result;

            public Result(long transactionId, int result) {
                this.transactionId = transactionId;
                this.result = result;
            }
        }
    }
}
