/*
 * Holds the server config list parsed from JSON, plus selected_config. GetConfig returns the entry
 * whose type matches, or null when the list is missing or nothing matches.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LitJson;

namespace Garlania.Service.Patch {
	public class ServerConfigJson : ConfigJson {
		public string selected_config { get; set; }
		public List<ServerConfig> config_list { get; set; }

		public ServerConfig GetConfig(string serverType) {
			if (config_list == null) {
				return null;
			}

			ServerConfig config = null;
			// The loop never breaks, so the last match wins. For example, with two entries of type
			// "live", the second one is returned.
			for (int i = 0; i < config_list.Count; i++) {
				if (config_list[i].type.Equals(serverType)) {
					config = config_list[i];
				}
			}
			return config;
		}
		#region sub ServerConfig

		public class ServerConfig {
			public string type { get; set; }
			public string zone { get; set; }
			public bool useLog { get; set; }
			public string serverAddress { get; set; }
			public string serverPort { get; set; }
			public string serverID { get; set; }
			public bool maintenance { get; set; }
			public string maintenanceMessage { get; set; }
			public bool inReview { get; set; }
			/// <summary>
			/// When this is empty, the resource URLs in URL fall back to rootURL.
			/// </summary>
			public string patchRootURL { get; set; }
		}
		#endregion
	}
}
