using System.IO;
using UnityEngine;

namespace Garlania.Service.Patch {
	public class PatchDir {
		
		/// <summary>
		/// 리소스 json패스 
		/// definePath/Android or iOS/resources.json
		/// </summary>
		/// <value>The resource json path.</value>
		public static string resourcesJsonPath {
			get {
				return Path.Combine(Config.dataPath, "resources.json");
			}
		}

		/// <summary>
		/// 리소스 폴더 패스 definePath/Android or iOS/assetBundle
		/// </summary>
		public static string assetBundleDir {			
			get {
				return Config.assetBundleDir;
			}
		}

		/// <summary>
		/// 리소스 패치 상태 체크
		/// </summary>
		public static bool IsPatched {
			// True once the data folder and resources.json both exist. File contents are not
			// checked.
			get {
				if (Directory.Exists(Config.dataPath) == false) {
					return false;
				}
				if (File.Exists(resourcesJsonPath) == false) {
					return false;
				}
				return true;
			}
		}
	}
}
