using System;
 
namespace Garlania.IAP {
    public class Product {
        public Product(string PID, string marketPID, string productName, string currency, string currencySymbol, string price, string amount) {
            this.PID = PID;
            this.marketPID = marketPID;
            this.productName = productName;
            this.currency = currency;
            this.currencySymbol = currencySymbol;
            this.price = price;
            this.dispAmount = amount;
        }
        
        /// <summary>
        /// 상품 식별 ID
        /// </summary>
        /// <value>The PID.</value>
        public string PID { get; private set; }
		/// <summary>
		/// 마켓 등록ID
		/// </summary>
		/// <value>The market PID.</value>
		public string marketPID { get; private set; }
        /// <summary>
        /// 상품명
        /// </summary>
        /// <value>The name of the product.</value>
        public string productName { get; private set; }
		/// <summary>
		/// 결제 통화
		/// </summary>
		/// <value>The currency.</value>
		public string currency { get; private set; }
		/// <summary>
		/// 결제 통화 기호
		/// </summary>
		/// <value>The currency symbol.</value>
        public string currencySymbol { get; private set; }
		/// <summary>
		/// 가격
		/// </summary>
		/// <value>The price.</value>
		public string price { get; private set; }
		/// <summary>
		/// 화면에 표기될 가격
		/// </summary>
		/// <value>The amount.</value>
		public string dispAmount { get; private set; }

		/// <summary>
		/// 실제 결제되는 가격 반환
		/// </summary>
		/// <returns>The use money.</returns>
		/// <param name="addSurtax">If set to <c>true</c> add surtax.</param>
		public string GetUseMoney (bool addSurtax = true) {

		// The surtax applies only to KRW prices when addSurtax is set. Every other case returns
		// dispAmount unchanged.
		if( !string.IsNullOrEmpty(currency) && addSurtax && currency.Equals("KRW") ) {

				string money = string.Copy(price);
				double tempPrice = 0;
				// price must parse as a number, or dispAmount is returned. With KRWTax on, "1000"
				// becomes 1000 * 1.1 = 1100 and prints as the symbol plus 1,100, rounded to whole
				// units.
				if( double.TryParse(price, out tempPrice) ) {
					double useMoney = (LoginStateCDNCheck.appConfig.KRWTax) ? (tempPrice * 1.1) : tempPrice;
					return string.Format("{0}{1:n0}", currencySymbol, useMoney);
				}
			}
		
			return dispAmount;
		}

		/// <summary>
		/// To the string.
		/// </summary>
		/// <returns>The string.</returns>
		public string toString () {
			// This lowercase toString is a separate method and does not override object.ToString.
			string msg = string.Format("[IAP] Product\nPID : {0}, marketID : {1}, productName : {2}, currency : {3}, price : {4}", this.PID, this.marketPID, this.productName, this.currency, this.price);
			return msg;
		}
    }
}
