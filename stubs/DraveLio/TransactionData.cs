// Publisher SDK stand-in: the request of the store's anti-fraud check.
namespace DraveLio
{
    public class TransactionData
    {
        private readonly string storeType;

        public TransactionData(string storeType)
        {
            this.storeType = storeType;
        }

        public string getStoreType() { return storeType; }
    }
}
