/*
 * Result carries the outcome of a call as an error code plus a message. A code of 0 means success.
 */
using System.Text;

namespace Garlania {
    public class Result {
        public const int Success = 0;
        public const int Error = -1;

        /// <summary>
        /// The message defaults to "success" even for a nonzero code. Callers that report a failure
        /// should pass their own message.
        /// </summary>
        public Result(int errorCode, string errorMsg = "success") {
            this.errorCode = errorCode;
            this.errorMsg = errorMsg;
        }

        public int errorCode { get; private set; }
        public string errorMsg { get; private set; }

        public bool IsSuccess() {
            return errorCode == 0;
        }

        /// <summary>
        /// This lower-case method is separate from object.ToString, so ToString still returns the
        /// default type name.
        /// </summary>
        public string toString() {
            StringBuilder sb = new StringBuilder();
            sb.Append("\n\n[RESULT] { errorCode : ");
            sb.Append(errorCode.ToString());
            sb.Append(", errorMsg : ");
            sb.Append(errorMsg);
            sb.Append(" }\n\n");

            return sb.ToString();
        }
    }
}
