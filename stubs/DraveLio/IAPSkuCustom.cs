// Publisher SDK stand-in: one product of a custom product list, kept as the store's JSON text.
namespace DraveLio
{
    public class IAPSkuCustom
    {
        private readonly string json;

        public IAPSkuCustom(string json)
        {
            this.json = json;
        }

        public override string ToString()
        {
            return json;
        }
    }
}
