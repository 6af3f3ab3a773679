/*
 * Holds feature switches parsed from the app config JSON. The property names must match the JSON
 * keys. Product.GetUseMoney reads KRWTax to add 10% to KRW prices.
 */
using UnityEngine;
using LitJson;

namespace Garlania.Service.Patch {
    public class AppConfigJson : ConfigJson {
        public bool notice { get; set; }
        public bool promotion { get; set; }
        public bool pvpSimulation { get; set; }
        public bool pvpAction { get; set; }
        public bool pvpFriendly { get; set; }
		public bool transferMarket { get; set; }
        public bool club { get; set; }
        public bool KRWTax { get; set; }
    }
}
