/*
 * Popup for choosing the UI language and the separate name language. Open activates it through
 * MainUI, preselects both toggle groups from GameSetting and stores the two change callbacks. Each
 * change handler writes the index of the first toggle that is on into GameSetting and runs its
 * callback. Closing, either by button or through Shuts, only deactivates the popup.
 */
using UnityEngine;
using System;

public class OptionLanguageSelectBoxUI : UIBase
{
    [SerializeField]
    private Unit.StringUIs stringUIs;

    [SerializeField]
    private UIToggle[] Toggle_Language;
    [SerializeField]
    private UIToggle[] Toggle_NameLanguage;

    public Action ChangeLanguageAction = null;
    public Action ChangeNameLanguageAction = null;

    /// <summary>
    /// If MainUI returns null, nothing is applied and null is returned; otherwise the callbacks
    /// from the previous open are replaced.
    /// </summary>
    public static OptionLanguageSelectBoxUI Open(Action onChangeLanguage,Action onChangeNameLanguage)
    {
        OptionLanguageSelectBoxUI ui = MainUI.ActiveUI<OptionLanguageSelectBoxUI>(UI.OptionLanguageSelectBoxUI, new UIResc("Option/OptionLanguageSelectBoxUI"));
        if (ui != null)
        {
            ui.Apply();
            ui.ChangeLanguageAction = onChangeLanguage;
            ui.ChangeNameLanguageAction = onChangeNameLanguage;
        }

        return ui;
    }

    // Use this for initialization
    public override void Init()
    {
        base.Init();

        SetString();
    }

    public override void Clear()
    {
        base.Clear();
    }

    /// <summary>
    /// The back or close request plays the cancel sound, hides the popup and returns true.
    /// </summary>
    public override bool Shuts()
    {
        AppSound.PlayUISound(UIEffectSound.Cancel);
        OnClose();
        return true;
    }

    //Close popup "Close on" button.
    public void OnClose()
    {
        SetActive(false);
    }
    public void Apply()
    {
        // Both GameSetting enums index the toggle arrays directly, so the enum order must match
        // the toggle order.
        Toggle_Language[(int)GameSetting.Language].value = true;
        Toggle_NameLanguage[(int)GameSetting.Name_Language].value = true;
    }
    void SetString()
    {
        Unit.StringUIs.SetLabel(stringUIs, 0, STRING.L_LANG_TITLE);
        Unit.StringUIs.SetLabel(stringUIs, 1, STRING.L_MSG_RESTART);
        Unit.StringUIs.SetLabel(stringUIs, 2, STRING.MSG_OK);
        Unit.StringUIs.SetLabel(stringUIs, 3, STRING.OPTION_LANGUAGE_KR);
        Unit.StringUIs.SetLabel(stringUIs, 4, STRING.OPTION_LANGUAGE_CN);
        Unit.StringUIs.SetLabel(stringUIs, 5, STRING.OPTION_LANGUAGE_TW);
        Unit.StringUIs.SetLabel(stringUIs, 6, STRING.OPTION_LANGUAGE_JP);
        Unit.StringUIs.SetLabel(stringUIs, 7, STRING.OPTION_LANGUAGE_EN);
        Unit.StringUIs.SetLabel(stringUIs, 8, STRING.OPTION_LANGUAGE_KR);
        Unit.StringUIs.SetLabel(stringUIs, 9, STRING.OPTION_LANGUAGE_TW);
        Unit.StringUIs.SetLabel(stringUIs, 10, STRING.OPTION_LANGUAGE_EN);

    }
    /// <summary>
    /// Sets the first selected language and runs the callback, then re-labels the popup so it
    /// switches to the new language at once. If no toggle is on, only the labels are refreshed.
    /// </summary>
    public void OnChangeLanguage()
    {
        for (int i = 0; i < Toggle_Language.Length; i++)
        {
            if (Toggle_Language[i].value == true)
            {
                GameSetting.Language = (GameSetting.LANGUAGE)i;
                if (ChangeLanguageAction != null)
                    ChangeLanguageAction();

                break;
            }
        }

        SetString();
    }

    /// <summary>
    /// Works like OnChangeLanguage for the name language, but does not re-label the popup.
    /// </summary>
    public void OnChangeNameLanguage()
    {
        for (int i = 0; i < Toggle_NameLanguage.Length; i++)
        {
            if (Toggle_NameLanguage[i].value == true)
            {
                GameSetting.Name_Language = (GameSetting.LANGUAGE)i;
                if (ChangeNameLanguageAction != null)
                    ChangeNameLanguageAction();

                break;
            }
        }
    }

    public void OnClickSound()
    {
        AppSound.PlayUISound(UIEffectSound.Ok);
    }
}
