/// <summary>
/// The publisher services the game uses through ServiceModule (events, notices, sign-in,
/// account, push, web view, review); FenreToModule is the implementation.
/// </summary>
public interface IModule
{
	void ShowEvent();
	void ShowPromotion();
	void ShowNotice();
	void ShowInquire();
	void ShowPrivacy();
	void ShowCommunity();
	void ShowCoupon();
	void HiveLogin();
	void ShowHive();
	bool GetOfferwallState();
	void ShowOfferwall();
	string GetPID();
	string GetGameToken();
	string GetUDID();
	string GetADID();
	string GetJoinedCountryCode();
	string GetLanguageCode();
	string GetUID();
	bool IsAccount();
	bool IsGuest();
	void ShowReview(int market);
	void AccountAlert(MsgID id);
	void SendLocalPush(int id, string msg, int sec);
	void CancelLocalPush(int id);
	void WebView(string url);
}
