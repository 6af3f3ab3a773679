using UnityEngine;

public static class BuildConfig {

	/// <summary>
	/// Any platform other than Android or iOS, the editor included, gives BuildMarket.None.
	/// </summary>
	public static BuildMarket buildMarket {
		get {
			switch (Application.platform) {
				case RuntimePlatform.Android : return BuildMarket.GooglePlay;
				case RuntimePlatform.IPhonePlayer : return BuildMarket.AppStore;
				default : break;
			}
			return BuildMarket.None;
		}
	}

	public static string VersionName {
		get {
			return Application.version;
		}
	}

	/// <summary>
	/// CYVERA follows the device language, CPBL is always Chinese, and every other build is Korean.
	/// </summary>
	public static SystemLanguage FindLanagage () {
	
		if( Config.isCYVERA) {
			return Application.systemLanguage;
		}
		else if( Config.isCPBL ) {
			return SystemLanguage.Chinese;
		}

		
		return SystemLanguage.Korean;
    }
}
