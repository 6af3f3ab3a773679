/*
 * Holds the outcome of an IAP call as an integer code, an optional detail code and a message, and
 * converts it to and from JSON with LitJson. The constructors set all values and the getters read
 * them. isSuccess compares the code with ResultCode.OK.
 */
using LitJson;

namespace DraveLio
{
    public class IAPResult {
        public static string KEY_CODE = "code";
        public static string KEY_DETAIL_CODE = "detailCode";
        public static string KEY_MSG = "msg";
        private int response;
        /// <summary>
        /// Stays -1 unless the three-argument constructor sets it; the JSON constructor never reads
        /// a detail code.
        /// </summary>
        private int detailCode = -1;
        private string message;

        public IAPResult(int response, string message) {
            this.response = response;
            this.message = message;
        }

        public IAPResult(int response, int detailCode, string message) {
            this.response = response;
            this.detailCode = detailCode;
            this.message = message;
        }

        public IAPResult(string json) {
            // A missing code or msg key, or a non-numeric code, falls into the catch and gives
            // EXCEPTION_OCCURE with a fixed message.
            try {
                var jsonData = JsonMapper.ToObject(json);

                response = System.Convert.ToInt32(jsonData[KEY_CODE].ToString());
                message = jsonData[KEY_MSG].ToString();
            } catch (System.Exception) {
                response = ResultCode.EXCEPTION_OCCURE;
                message = "Exception occured";
            }
        }

        public int getResponse() {
            return response;
        }

        public int getDetailCode() {
            return detailCode;
        }

        public string getMessage() {
            return message;
        }

        public bool isSuccess() {
            return response == ResultCode.OK;
        }

        /// <summary>
        /// Uses the same key names as the KEY_ constants plus detailCode, e.g.
        /// {"code":0,"detailCode":-1,"msg":"Success."}.
        /// </summary>
        public string toJSONString() {
            var jsonWriter = new JsonWriter();
            jsonWriter.WriteObjectStart();
            jsonWriter.WritePropertyName("code");
            jsonWriter.Write(response);
            jsonWriter.WritePropertyName("detailCode");
            jsonWriter.Write(detailCode);
            jsonWriter.WritePropertyName("msg");
            jsonWriter.Write(message);
            jsonWriter.WriteObjectEnd();

            return jsonWriter.ToString();
        }
    }
}
