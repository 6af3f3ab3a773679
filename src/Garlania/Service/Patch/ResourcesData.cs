/*
 * Wraps the resource manifest, a list of asset bundle entries that is either built empty or parsed
 * from JSON. Entries are looked up by name with a linear scan or by index. They are added without
 * duplicate names and removed by name. The count property and both indexers treat a null object or
 * a null list as empty.
 */
using System.Collections.Generic;
using UnityEngine;
using LitJson;

namespace Garlania.Service.Patch {
    public class ResourcesData {
		/// <summary>
		/// Readonly applies only to the reference. Add and Remove still change the list inside it.
		/// </summary>
		public readonly ResourcesJson resourcesJson;

        /// <summary>
        ///  최초 생성자
        /// </summary>
        public ResourcesData () {
			// The list inside stays null until the first Add creates it.
			this.resourcesJson = new ResourcesJson();
        }

        /// <summary>
        /// 패치하고 생성된 json 데이터로 생성
        /// </summary>
        /// <param name="json"></param>
        public ResourcesData (string json) {
			// The JSON keys must match the property names of ResourcesJson and AssetBundleData.
			this.resourcesJson = JsonMapper.ToObject<ResourcesJson>(json);
        }
		
		/// <summary>
		/// 리스트 크기 반환
		/// </summary>
		public int count {
			get {
				if (resourcesJson == null || resourcesJson.assetBundleList == null) {
					return 0;
				}
				return resourcesJson.assetBundleList.Count;
			}
		}

        /// <summary>
        /// 리스트 reference보고 싶을때..
        /// </summary>
        /// <param name="bundleName"></param>
        /// <returns></returns>
        public AssetBundleData this[string bundleName] {
            get {
                if (resourcesJson == null || resourcesJson.assetBundleList == null) {
                    return null;
				}

                for (int i = 0; i < resourcesJson.assetBundleList.Count; i++) {
                    // Returns the first entry with the name. The match is ordinal and
                    // case-sensitive.
                    if (resourcesJson.assetBundleList[i].bundleName.Equals(bundleName)) {
						return resourcesJson.assetBundleList[i];
                    }
                }

                return null;
            }
        }

		public AssetBundleData this[int idx] {
			get {
				if (resourcesJson == null || resourcesJson.assetBundleList == null) {
					return null;
				}
				// An index out of range throws, because there is no bounds check.
				return resourcesJson.assetBundleList[idx];
			}
		}
        /// <summary>
        /// 리소스 추가
        /// </summary>
        /// <param name="data"></param>
        public void Add(AssetBundleData data) {
            // An entry whose bundleName is already present is ignored, so the first entry with
            // that name is kept.
            if (!HasBundleName(data.bundleName)) {
                // The list is created on the first add, because a new object, or JSON that lacks
                // the list, leaves it null.
                if (resourcesJson.assetBundleList == null) {
					resourcesJson.assetBundleList = new List<AssetBundleData>();
                }
                resourcesJson.assetBundleList.Add(data);
            }
        }

        /// <summary>
        /// 리소스 삭제
        /// </summary>
        /// <param name="bundleName"></param>
        public void Remove(string bundleName) {
            // Removes only the first entry with the name. A list built only through Add holds at
            // most one entry per name.
            AssetBundleData data = this[bundleName];
            if (data != null) {
				resourcesJson.assetBundleList.Remove(data);
            }
        }

		/// <summary>
		/// 리소스 이름 체크
		/// </summary>
		/// <param name="bundleName"></param>
		/// <returns></returns>
        public bool HasBundleName(string bundleName) {
			// Goes through count and the int indexer, so a null list returns false instead of
			// throwing.
			for (int i = 0; i < count; i++) {
				if (this[i].bundleName.Equals(bundleName)) {
					return true;
				}
			}
			return false;
        }

		#region data class

		public class ResourcesJson {
			public List<AssetBundleData> assetBundleList { get; set; }
		}

		public class AssetBundleData {
			public string bundleName { get; set; }
			public string crc { get; set; }
			public string crc32 {get;set;}
			public string targetDirName { get; set; }
			public int bytes { get; set; }
		}

		#endregion class
	}
}
