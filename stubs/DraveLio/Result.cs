// Publisher SDK stand-in: the result every SDK callback carries (code 0 is success).
namespace DraveLio
{
    public class Result
    {
        public const string DOMAIN = "DRAVELIO_DOMAIN";
        public const int SUCCESS = 0;
        /// <summary>The code the SDK gives for an API the channel does not support.</summary>
        public const int NOT_SUPPORTED = 196611;

        public string Domain { get; private set; }
        public int Code { get; private set; }
        public int DetailCode { get; private set; }
        public string Message { get; private set; }

        public Result(string domain, int code, string message) : this(domain, code, -1, message) { }

        public Result(string domain, int code, int detailCode, string message)
        {
            Domain = domain;
            Code = code;
            DetailCode = detailCode;
            Message = message;
        }

        public static Result Success()
        {
            return new Result(DOMAIN, SUCCESS, "Success");
        }

        public bool IsSuccess()
        {
            return Code == SUCCESS;
        }

        public override string ToString()
        {
            return "[Result] Domain(" + Domain + "), Code(" + Code + "), DetailCode(" + DetailCode + "), Message(" + Message + ")";
        }
    }
}
