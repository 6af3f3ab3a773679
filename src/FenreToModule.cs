/*
 * Implements IModule by passing platform-service requests to the DraveLio SDK's UI views, session,
 * push and web view, or by opening fixed web pages in the external browser. Each view request
 * passes a private callback that receives the view's UIViewState. When the main promotion closes
 * or fails, its callback moves on to the intro notice. A REWARDED state from the promotion views
 * sends a reward-verification request through DataGlobalProtocol. Local pushes keep state across
 * calls in PlayerPrefs, which maps each caller id to the id the SDK returned. The identity getters
 * GetUDID through GetUID return the literal "0", and the account checks return false.
 */
using Garlania;
using Garlania.Wrapper;
using System.Collections.Generic;
using UnityEngine;

public class FenreToModule : IModule
{
    public void ShowEvent()
    {
        // Event promotions use the ETC category and a callback that acts only on REWARDED, so
        // closing this view leads to no notice.
        DraveLio.UIView.Show(DraveLio.Promotion.ETC, OnShowEventPromotionView);
    }

    public void ShowPromotion()
    {
        // Read from the server config loaded at login; while inReview is set, view code 100 is
        // shown instead of the main promotion.
        bool inReview = LoginStateCDNCheck.serverConfig.inReview;

        DraveLio.UIView.Show((!inReview) ? DraveLio.Promotion.MAIN : 100, OnShowPromotionView);
    }

    public void ShowNotice()
    {
        DraveLio.UIView.Show(DraveLio.Notice.INGAME, OnShowNoticeView);
    }

    public void ShowInquire()
    {
        // Most values are URL-escaped, and each is passed through ParamIsNullOrEmpty so an empty
        // one becomes "unknown". The player id goes in unescaped, and NetWork and TelCompany
        // always come out as "unknown".
        string url = string.Format("{0}?GameIndex=55&RoleName={1}&PlayerID={2}&DeviceName={3}&OSInfo={4}&GameVersion={5}&NetWork={6}&TelCompany={7}",
            "https://member.publisher.example/Mobile/Report",
            ParamIsNullOrEmpty(WWW.EscapeURL(Singleton<UserBase>.Inst.TeamName)),
            ParamIsNullOrEmpty(DraveLio.Session.GetInstance().GetPlayerID()),
            ParamIsNullOrEmpty(WWW.EscapeURL(Analytics.DeviceModel)),
            ParamIsNullOrEmpty(WWW.EscapeURL(SystemInfo.operatingSystem)),
            ParamIsNullOrEmpty(WWW.EscapeURL(Application.version)),
            ParamIsNullOrEmpty(string.Empty),
            ParamIsNullOrEmpty(string.Empty));

        Application.OpenURL(url);
    }

    public void ShowPrivacy()
    {
        string url = "https://member.publisher.example/Others/pitw2_contract.html";

        Application.OpenURL(url);
    }

    public void ShowCommunity()
    {
        // The community address comes from the string table entry rather than a literal in this
        // class.
        Application.OpenURL(Manage.Utility.GetString(991067));
    }

    public void ShowCoupon()
    {
        string url = "https://member.publisher.example/Mobile/serialexchange_PI";

        Application.OpenURL(url);
    }

    public void HiveLogin()
    {
    }

    public void ShowHive()
    {
    }

    public bool GetOfferwallState()
    {
        return false;
    }

    public void ShowOfferwall()
    {
    }

    public string GetPID()
    {
        return DraveLio.Session.GetInstance().GetPlayerID();
    }

    public string GetGameToken()
    {
        return DraveLio.Session.GetInstance().GetGameToken();
    }

    public string GetUDID()
    {
        return "0";
    }

    public string GetADID()
    {
        return "0";
    }

    public string GetJoinedCountryCode()
    {
        return "0";
    }

    public string GetLanguageCode()
    {
        return "0";
    }

    public string GetUID()
    {
        return "0";
    }

    public bool IsAccount()
    {
        return false;
    }

    public bool IsGuest()
    {
        return false;
    }

    public void ShowReview(int market)
    {
        // Zero or negative market codes do nothing. Code 100 always opens the review view. Any
        // other code opens it only when it equals the build's market, e.g. 3 on a build whose
        // buildMarket is 3.
        if (market > 0)
        {
            Debug.LogErrorFormat("ShowReivew {0}", new object[]
            {
                market
            });

            if (market == 100)
            {
                DraveLio.UIView.Show(DraveLio.Review.REVIEW, OnGameReview);
            }
            else if ((int)BuildConfig.buildMarket == market)
            {
                DraveLio.UIView.Show(DraveLio.Review.REVIEW, OnGameReview);
            }
        }
    }

    public void AccountAlert(MsgID id)
    {
        SocialManager.AccountAlert(id);
    }

    public void SendLocalPush(int id, string msg, int sec)
    {
        // Cancelling first keeps at most one pending notification per caller id, because the
        // stored SDK id is overwritten below.
        CancelLocalPush(id);

        var data = new Dictionary<string, object>();
        var sound = "whistle.mp3";

        var pushID = DraveLio.Push.SetLocalNotification(sec, msg, id, sound, data);

        // The key is the caller id as text, e.g. "7", and the value is the SDK's push id, which
        // CancelLocalPush reads back.
        PlayerPrefs.SetInt(id.ToString(), pushID);

        Debug.LogFormat("[LocalPush - Send] id : {0}, msg : {1}, sec : {2}, localPushID : {3}", (LocalPush.LocalPushID)id, msg, sec.ToString(), pushID);
    }

    public void CancelLocalPush(int id)
    {
        // PlayerPrefs.GetInt returns 0 for a key that was never stored, so cancelling an id that
        // was never sent passes 0 to the SDK.
        var pushID = PlayerPrefs.GetInt(id.ToString());

        var isSuccess = DraveLio.Push.CancelLocalNotification(pushID);

        Debug.LogFormat("[LocalPush - Cancel] {0} id : {1}, localPushID : {2}", isSuccess.ToString(), ((LocalPush.LocalPushID)id).ToString(), pushID);
    }

    public void WebView(string url)
    {
        DraveLio.CommonWebView.Show(url, OnWebView);
    }

    #region Private Method
    /// <summary>
    /// Only logs each state; unlike the promotion callbacks, a REWARDED state here sends no reward
    /// request.
    /// </summary>
    private void OnWebView(DraveLio.UIViewState viewState)
    {
        Debug.Log("[Callback] Show CommonWebView : " + viewState);
        if (viewState == DraveLio.UIViewState.OPENED)
        {
            Debug.Log("CommonWebView is opened.");
        }
        else if (viewState == DraveLio.UIViewState.FAILED)
        {
            Debug.Log("CommonWebView is failed.");
        }
        else if (viewState == DraveLio.UIViewState.CLOSED)
        {
            Debug.Log("CommonWebView is closed.");
        }
        else if (viewState == DraveLio.UIViewState.REWARDED)
        {
            Debug.Log("Rewarded.");
        }
    }

    private void OnShowPromotionView(DraveLio.UIViewState viewState)
    {
        Debug.Log("[Callback] OnShowPromotionView : " + viewState);
        switch (viewState)
        {
            case DraveLio.UIViewState.OPENED:
                break;
            // Both outcomes lead on to the intro notice, but only when the app config's notice
            // flag is on.
            case DraveLio.UIViewState.CLOSED:
            case DraveLio.UIViewState.FAILED:
                if (LoginStateCDNCheck.appConfig.notice)
                    DraveLio.UIView.Show(DraveLio.Notice.INTRO, OnShowNoticeView);
                break;
            // A reward earned in the promotion view is sent to the server for verification as a
            // promotion reward.
            case DraveLio.UIViewState.REWARDED:
                Singleton<DataGlobalProtocol>.Inst.OnSend_N_VERIFY_RM(DataGlobalProtocol.NMRewardRequest.Promotion_Reward);
                break;
        }
    }

    private void OnShowEventPromotionView(DraveLio.UIViewState viewState)
    {
        Debug.Log("[Callback] OnShowPromotionView : " + viewState);
        switch (viewState)
        {
            case DraveLio.UIViewState.OPENED:
            case DraveLio.UIViewState.CLOSED:
            case DraveLio.UIViewState.FAILED:
                break;
            case DraveLio.UIViewState.REWARDED:
                Singleton<DataGlobalProtocol>.Inst.OnSend_N_VERIFY_RM(DataGlobalProtocol.NMRewardRequest.Promotion_Reward);
                break;
        }

    }

    private void OnGameReview(DraveLio.UIViewState viewState)
    {
        Debug.Log("[Callback] OnGameReview : " + viewState);
    }

    /// <summary>
    /// Logs the opened, failed and closed states and returns. Only REWARDED goes on to request
    /// verification of a coupon reward; any other state returns without action.
    /// </summary>
    private void OnShowCouponView(DraveLio.UIViewState viewState)
    {
        if (viewState == DraveLio.UIViewState.OPENED)
        {
            Debug.Log("Coupon view is opened.");
            return;
        }
        else if (viewState == DraveLio.UIViewState.FAILED)
        {
            Debug.Log("Coupon view is failed.");
            return;
        }
        else if (viewState == DraveLio.UIViewState.CLOSED)
        {
            Debug.Log("Coupon view is closed.");
            return;
        }
        else
        {
            if (viewState != DraveLio.UIViewState.REWARDED)
            {
                return;
            }
            Singleton<DataGlobalProtocol>.Inst.OnSend_N_VERIFY_RM(DataGlobalProtocol.NMRewardRequest.Coupon_Reward);
        }
    }

    private void OnShowCustomerSupportView(DraveLio.UIViewState viewState)
    {
    }

    private void OnShowNoticeView(DraveLio.UIViewState viewState)
    {
        Debug.Log("[Callback] OnShowNoticeView : " + viewState);

    }

    private void OnShowTermsOfServiceView(DraveLio.UIViewState viewState)
    {
        Debug.Log("[Callback] OnShowTermsOfServiceView : " + viewState);
    }

    /// <summary>
    /// 값이 비어 있으면 "unknown"으로 채운다.
    /// </summary>
    private string ParamIsNullOrEmpty(string param)
    {
        // null or "" gives "unknown"; whitespace such as " " is kept as it is.
        return string.IsNullOrEmpty(param) ? "unknown" : param;
    }
    #endregion
}
