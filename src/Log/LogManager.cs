/*
 * Builds log text. LogStringUtility collects numbers or number pairs under string keys and joins
 * each key's values into comma-separated text, turning an empty key into a zero placeholder.
 * LogUtility checks whether an item ID belongs to one of three currency items.
 */
using System.Text;
using System.Collections.Generic;
using UnityEngine;

namespace Log
{
    public class LogStringUtility
    {
        public enum StringFormat
        {
            Comma = 0,
            Hyphen
        }

        /// <summary>
        /// Single values per key, read only by the Comma format.
        /// </summary>
        private Dictionary<string, List<long>> dicData = new Dictionary<string, List<long>>();
        /// <summary>
        /// Pairs per key, read only by the Hyphen format. Values added with the three-argument Add
        /// appear only there.
        /// </summary>
        private Dictionary<string, List<KeyValuePair<int, long>>> dicData2 = new Dictionary<string, List<KeyValuePair<int, long>>>();

        public void Add(string key, long data)
        {
            if (!this.dicData.ContainsKey(key))
            {
                this.dicData.Add(key, new List<long>());
            }

            this.dicData[key].Add(data);
        }

        public void Add(string key, int val_1, long val_2)
        {
            if (!this.dicData2.ContainsKey(key))
            {
                this.dicData2.Add(key, new List<KeyValuePair<int, long>>());
            }

            this.dicData2[key].Add(new KeyValuePair<int, long>(val_1, val_2));
        }

        /// <summary>
        /// A null or empty key clears everything. A named key is emptied but kept; if it exists in
        /// dicData, dicData2 is not checked, so a key present in both keeps its pairs.
        /// </summary>
        public void Clear(string key = null)
        {
            if (string.IsNullOrEmpty(key))
            {
                this.dicData.Clear();
                this.dicData2.Clear();
                return;
            }

            if (this.dicData.ContainsKey(key))
            {
                this.dicData[key].Clear();
                return;
            }

            if (this.dicData2.ContainsKey(key))
            {
                this.dicData2[key].Clear();
                return;
            }
        }

        /// <summary>
        /// A format value outside the enum returns null.
        /// </summary>
        public string ToString(string key, StringFormat format = StringFormat.Comma)
        {
            switch (format)
            {
                case StringFormat.Comma:
                    return this.ToStringComma(key);
                case StringFormat.Hyphen:
                    return this.ToStringHyphen(key);
            }

            return null;
        }

        /// <summary>
        /// Add("a", 5) followed by Add("a", 7) gives "5,7". A missing or emptied key gives "0".
        /// </summary>
        private string ToStringComma(string key)
        {
            StringBuilder st = new StringBuilder();
            st.Length = 0;

            if (this.dicData != null)
            {
                if (this.dicData.ContainsKey(key))
                {
                    foreach (var t in this.dicData[key])
                    {
                        if (st.Length == 0)
                        {
                            st.Append(t);
                        }
                        else
                        {
                            st.Append(",").Append(t);
                        }
                    }
                }
            }

            return st.Length > 0 ? st.ToString() : "0";
        }

        /// <summary>
        /// Pairs (3, 10) and (4, 20) under one key give "3-10,4-20". A key with no pairs gives
        /// "0-0".
        /// </summary>
        private string ToStringHyphen(string key)
        {
            StringBuilder st = new StringBuilder();
            st.Length = 0;

            if (this.dicData2 != null)
            {
                if (this.dicData2.ContainsKey(key))
                {
                    foreach (var pair in this.dicData2[key])
                    {
                        if (st.Length == 0)
                        {
                            st.Append(pair.Key).Append("-").Append(pair.Value);
                        }
                        else
                        {
                            st.Append(",").Append(pair.Key).Append("-").Append(pair.Value);
                        }
                    }
                }
            }

            return st.Length > 0 ? st.ToString() : "0-0";
        }
    }

    public class LogUtility
    {
        /// <summary>
        /// True when itemID equals the uID of the item found for the GameMoney, Cash or Mileage
        /// category.
        /// </summary>
        public static bool IsMoney(int itemID)
        {
            ItemTBLData cashItem = Manage.Utility.GetItemDataByCategory(ITEM_EFFECT_CATEGORY.GameMoney);
            ItemTBLData creditItem = Manage.Utility.GetItemDataByCategory(ITEM_EFFECT_CATEGORY.Cash);
            ItemTBLData mileageItem = Manage.Utility.GetItemDataByCategory(ITEM_EFFECT_CATEGORY.Mileage);

            if (cashItem.uID == itemID || creditItem.uID == itemID || mileageItem.uID == itemID)
                return true;

            return false;
        }
    }
}
