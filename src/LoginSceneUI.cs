/*
 * The login screen view, which shows one panel at a time: status text, patch progress, load
 * progress, channel selection or enter-game. Each public Update method picks a panel through
 * UpdateUI, which hides the current panel and shows the new one. The active enum value is tracked
 * so that repeated calls do not toggle panels. Button handlers forward to callbacks that
 * LoginScene assigns.
 */
using UnityEngine;

/// <summary>
/// LoginScene에 대한 UI 관리
/// </summary>
public class LoginSceneUI : UIBase
{
    private enum eLoginUI
    {
        eLoginState_None,
        eLoginState_StateText,
        eLoginState_Patch,
        eLoginState_Load,
        eLoginState_SelectChannel,
        eLoginState_EnterGame
    }

    /// <summary>
    /// This starts at None while Init points uiCurrent at uiState. As a result, the first
    /// UpdateStateMsg still goes through UpdateUI and activates uiState.
    /// </summary>
    private eLoginUI eCurrent = eLoginUI.eLoginState_None;

    GameObject uiCurrent = null;
    GameObject uiPrev = null;

    public EventDelegate.Callback onEnterGame { get; set; }
    public EventDelegate.Callback onFaceBook { get; set; }
    public EventDelegate.Callback onGuest { get; set; }

    public UILabel label_version;

    public GameObject uiPatch;
    public UIProgressBar uiProgressBar;
    public UILabel label_Percent;
    public UILabel label_DownLoad;
        
    public GameObject uiLoad;
    public UIProgressBar uiProgressBarLoad;
    public UILabel label_PercentLoad;
    public UILabel label_Loading;

    public GameObject uiEnterGame;

    public GameObject uiSelectChannel;
    public UILabel label_SelectChannel;

    public GameObject uiState;
    public UILabel label_StateMsg;

    [SerializeField] private LoadingGuideUI scrollImageGuideUI = null;

    public override void Init()
    {
        base.Init();

        this.uiProgressBar.value = 0;
        this.uiProgressBarLoad.value = 0;

        this.uiPrev = null;
        this.uiCurrent = this.uiState;

        UIUtil.SetLabel(this.label_SelectChannel, 999046);

        UIUtil.SetLabel(this.label_version, string.Format("Ver.{0}", BuildConfig.VersionName));
    }

    public override bool Shuts()
    {
        return base.Shuts();
    }

    public override void Clear()
    {
        base.Clear();
    }

    void UpdateUI(eLoginUI eUI)
    {
        // Repeated calls for the same panel return here, so progress updates only move the bar and
        // label.
        if (eCurrent == eUI)
            return;

        eCurrent = eUI;

        UIUtil.SetActive(uiCurrent, false);

        uiPrev = uiCurrent;
        uiCurrent = FindNextUI(eUI);

        UIUtil.SetActive(uiCurrent, true);
    }

    GameObject FindNextUI(eLoginUI eUI)
    {
        switch (eUI)
        {
            case eLoginUI.eLoginState_StateText:
                {
                    return uiState;
                }
            case eLoginUI.eLoginState_Patch:
                {
                    return uiPatch;
                }
            case eLoginUI.eLoginState_Load:
                {
                    return uiLoad;
                }
            case eLoginUI.eLoginState_SelectChannel:
                {
                    return uiSelectChannel;
                }
            case eLoginUI.eLoginState_EnterGame:
                {
                    return uiEnterGame;
                }
        }
        // None and any unlisted value map to null.
        return null;
    }
    
    public void UpdateStateMsg(string msg)
    {
        UpdateUI(eLoginUI.eLoginState_StateText);

        UIUtil.SetLabel(this.label_StateMsg, msg);
    }

    public void UpdatePatch(float percent)
    {
        // Values above 100 are ignored entirely, and the panel is not switched. Example: 42.7 sets
        // the bar to 0.427 and the label to "42%", because the int cast truncates.
        if (percent > 100.0f)
            return;

        UpdateUI(eLoginUI.eLoginState_Patch);

        uiProgressBar.value = percent / 100.0f;

        UIUtil.SetLabel(this.label_Percent, string.Format("{0}%", ((int)percent).ToString()));
    }

    public void UpdateLoad(float percent)
    {
        // Same bound and scaling as UpdatePatch, applied to the load panel.
        if(percent > 100.0f)
        {
            return;
        }

        UpdateUI(eLoginUI.eLoginState_Load);

        uiProgressBarLoad.value = percent / 100.0f;
        UIUtil.SetLabel(this.label_PercentLoad, string.Format("{0}%", ((int)percent).ToString()));
    }

    public void UpdateSelectChannel()
    {
        UpdateUI(eLoginUI.eLoginState_SelectChannel);
    }

    public void UpdateEnterGame()
    {
        UpdateUI(eLoginUI.eLoginState_EnterGame);
    }

    public void OnClick_ConnectFaceBook()
    {
        if (null != this.onFaceBook)
        {
            this.onFaceBook();
        }
    }

    public void OnClick_Guest()
    {
        // The guest button only switches to the enter-game panel.
        UpdateEnterGame();
    }

    public void OnClick_EnterGame()
    {
        if (null != this.onEnterGame)
        {
            AppSound.PlayUISound(UIEffectSound.GameStart);
            this.onEnterGame();

            // Clearing the callback makes entering the game one-shot: later clicks do nothing and
            // play no sound.
            this.onEnterGame = null;
        }
    }
}
