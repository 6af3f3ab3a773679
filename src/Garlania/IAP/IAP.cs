/*
 * Declares the callback delegate types for the in-app purchase flow. Each one reports a Result,
 * and the product query also passes the product list.
 */
using System.Collections.Generic;

namespace Garlania.IAP {
    public class IAP {
        public delegate void OnGetProducts(Result result, List<Product> lstProduct);
        public delegate void OnInitialize(Result result);
        public delegate void OnPurchase(Result result);
        public delegate void OnRemain(Result result);
    }
}
