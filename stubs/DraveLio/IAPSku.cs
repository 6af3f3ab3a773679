// Publisher SDK stand-in: one product of a store's product list.
namespace DraveLio
{
    public class IAPSku
    {
        private readonly string productNo, storeProductNo, amount, currencyCode, currencySymbol, displayAmount,
            productName, productNote, imgUrl, discountRate, source, extra;

        public IAPSku(string productNo, string storeProductNo, string amount, string currencyCode, string currencySymbol,
            string displayAmount, string productName, string productNote, string imgUrl, string discountRate, string source, string extra)
        {
            this.productNo = productNo;
            this.storeProductNo = storeProductNo;
            this.amount = amount;
            this.currencyCode = currencyCode;
            this.currencySymbol = currencySymbol;
            this.displayAmount = displayAmount;
            this.productName = productName;
            this.productNote = productNote;
            this.imgUrl = imgUrl;
            this.discountRate = discountRate;
            this.source = source;
            this.extra = extra;
        }

        /// <summary>The game's product number.</summary>
        public string getItemId() { return productNo; }
        /// <summary>The product's id in the store.</summary>
        public string getProductId() { return storeProductNo; }
        public string getAmount() { return amount; }
        public string getCurrencyCd() { return currencyCode; }
        public string getCurrencySymbol() { return currencySymbol; }
        public string getDispAmount() { return displayAmount; }
        public string getDispName() { return productName; }
    }
}
