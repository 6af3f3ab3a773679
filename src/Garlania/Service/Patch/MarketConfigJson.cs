/*
 * Holds the per-market config list parsed from JSON. GetMarketConfig returns the first entry whose
 * buildMarket string matches the enum name, or null when none does.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LitJson;

namespace Garlania.Service.Patch {
	public class MarketConfigJson : ConfigJson {
		public List<MarketConfig> market_config_list { get; set; }

		public MarketConfig GetMarketConfig(BuildMarket market) {
			for (int i = 0; i < market_config_list.Count; i++) {
				// The comparison is exact and case-sensitive. For example, BuildMarket.GooglePlay
				// matches "GooglePlay" but not "googleplay".
				if (market_config_list[i].buildMarket.Equals(market.ToString())) {
					return market_config_list[i];
				}
			}
			return null;
		}

		#region MarketConfig
		public class MarketConfig {
			public string buildMarket { get; set; }
			public string url { get; set; }
			public string mustUpdate { get; set; }
			public string mustUpdateMessage { get; set; }
		}
		#endregion
	}
}
