// Publisher SDK stand-in: what the store reports just before a purchase starts.
namespace DraveLio
{
    public class PurchaseStartData
    {
        public string ProductId { get; private set; }

        public PurchaseStartData(string productId)
        {
            ProductId = productId;
        }
    }
}
