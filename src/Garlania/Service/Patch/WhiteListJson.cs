/*
 * Holds the whitelist parsed from JSON. The comma-separated maintenanceSkipPID string is split
 * into lstPID.
 */
using System.Collections.Generic;
using UnityEngine;
using LitJson;

namespace Garlania.Service.Patch {
    public class WhiteListJson : ConfigJson {
        /// <summary>
        /// This property can only be written. Each set appends to the list and skips values already
        /// present. For example, "a,b,a" gives [a, b]. Parts are not trimmed, so "a, b" gives "a"
        /// and " b".
        /// </summary>
        public string maintenanceSkipPID {
            set {
                if (lstPID == null) {
                    lstPID = new List<string>();
                }

                string[] data = value.Split(",".ToCharArray());

                for (int i = 0; i < data.Length; i++) {
                    if (lstPID.Contains(data[i])) {
                        continue;
                    }

                    lstPID.Add(data[i]);
                }
            }
        }

        public List<string> lstPID { get; private set; }
    }
}
