/*
 * In-app purchase contract covering initialize, fetch products, purchase, product info by ID, and
 * remain; each async call answers through a callback delegate declared on IAP, and an initialized
 * flag is set and read separately.
 */
namespace Garlania.IAP
{
    public interface IIAP
    {
        void Initialize(IAP.OnInitialize onInitialize);
        void GetProducts(IAP.OnGetProducts onGetProducts);
        void Purchase(string PID, IAP.OnPurchase onPurchase);

        void Remain(IAP.OnRemain onRemain);

        Product ProductInfo(string PID);

        void SetInitialiedIAP(bool isSuccess);
        bool IsInitializedIAP();
    }
}
