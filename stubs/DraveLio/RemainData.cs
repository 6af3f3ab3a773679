// Publisher SDK stand-in: the unconsumed transactions the game still has to verify.
using System.Collections.Generic;

namespace DraveLio
{
    public class RemainData
    {
        private readonly List<Purchase> purchases = new List<Purchase>();

        /// <summary>Keeps the purchases that carry a transaction id.</summary>
        public RemainData(List<Purchase> list)
        {
            if (list == null)
                return;
            foreach (Purchase p in list)
                if (p != null && p.getTransactionId() != 0)
                    purchases.Add(p);
        }

        public List<Purchase> getRemainData()
        {
            return purchases;
        }
    }
}
