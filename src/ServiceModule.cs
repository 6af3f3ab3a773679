/*
 * ServiceModule is a singleton that forwards service, account and UI calls to the IModule set by
 * Init. Most methods check the module for null and return defaults: an empty PID and game token,
 * "0" for the ID and country values, "kr_ko" for the language, and false for the flags.
 * SendLocalPush, CancelLocalPush and WebView call the module with no null check, so they need Init
 * to have run first.
 */
using Garlania.Plugins;

public class ServiceModule : Singleton<ServiceModule> {
	// 모듈
	public IModule module;
	/// <summary>
	/// Replaces any earlier module.
	/// </summary>
	public void Init (IModule _module) {
		module = _module;
	}

	// 로컬 푸시
	public void SendLocalPush(int id, string msg, int sec) {
		// With no null check, this throws a NullReferenceException if Init has not run.
		// CancelLocalPush and WebView behave the same way.
		module.SendLocalPush(id, msg, sec);
	}
	public void CancelLocalPush(int id) {
		module.CancelLocalPush(id);
	}
	public void WebView (string url) {
		module.WebView(url);
	}
	public void ShowReview (int market) {
		if (module != null) {
			module.ShowReview(market);
		}
	}
	public void ShowEvent () {
		if (module != null) {
			module.ShowEvent();
		}
	}
	// 프로모션
	public void ShowPromotion () {
		if (module != null) {
			module.ShowPromotion();
		}
	}
	// 공지사항
	public void ShowNotice () {
		if (module != null) {
			module.ShowNotice();
		}
	}
	// 문의하기
	public void showInquire () {
		if (module != null) {
			module.ShowInquire();
		}
	}
	// 약관 및 개인정보
	public void ShowPrivacy () {
		if (module != null) {
			module.ShowPrivacy();
		}
	}
	// 게임리포트
	public void ShowCommunity () {
		if (module != null) {
			module.ShowCommunity();
		}
	}	
	// 쿠폰사용
	public void ShowCoupon () {
		if (module != null) {
			module.ShowCoupon();
		}
	}

	//서비스 관련

	public void HiveLogin(){
		if (module != null) {
			module.HiveLogin();
		}
	}

	public void ShowHive(){
		if (module != null) {
			module.ShowHive();
		}
	}

	//Account Setting
	public string GetPID () {
		if (module != null) {
			return module.GetPID();
		}
		return string.Empty;
	}
	public string GetUID() {
		if(module != null) {
			return module.GetUID();
		}
		// Without a module, the ID and country getters return the string "0" rather than an empty
		// string.
		return "0";
	}
	public string GetUDID () {
		if (module != null) {
			return module.GetUDID();
		}
		return "0";
	}
	public string GetADID () {
		if (module != null) {
			return module.GetADID();
		}
		return "0";
	}
	public string GetJoinedCountryCode () {
		if (module != null) {
			return module.GetJoinedCountryCode();
		}
		return "0";
	}
	public string GetLanguageCode () {
		if (module != null) {
			return module.GetLanguageCode();
		}
		// The language code used when no module is set.
		return "kr_ko";
	}

	public string GetGameToken () {
		if (module != null) {
			return module.GetGameToken();
		}
		return string.Empty;
	}
	public bool IsAccount () {
		if (module != null) {
			return module.IsAccount();
		}
		// With no module, both IsAccount and IsGuest return false, so neither state is reported.
		return false;
	}
	public bool IsGuest () {
		if (module != null) {
			return module.IsGuest();
		}
		return false;
	}

	/// <summary>
	/// The alert is skipped when no module is set.
	/// </summary>
	public void AccountAlert (MsgID id) {
		if(module != null) {
			module.AccountAlert(id);
		}
	}

	public bool GetOfferwallState () {
		if (module != null ) {
			return module.GetOfferwallState();
		}
		// The offerwall is reported as unavailable when no module is set.
		return false;
	}
	public void ShowOfferwall () {
		if (module != null) {
			module.ShowOfferwall();
		}
	}

}
