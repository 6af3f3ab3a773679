/*
 * Controls three record tabs: team history, pitchers and batters. Init sets the tab captions.
 * Apply stores the shown tab and highlights its caption, setting its toggle on. A click plays a
 * sound and then reports the tab index through onChangeRecordTab, unless the component is disabled
 * or the tab is already current. currentTab only changes in Apply, so the owner must call Apply
 * after handling the event, or each later click on the new tab fires again.
 */
using Manage;


using UnityEngine;

public class VersusHistoryRecordTabUI : UIBase
{
    public dgOnIndexEvent onChangeRecordTab = null;
    [SerializeField] UIToggle[] uiToggleTab = null;
    [SerializeField] UILabel[] uiToggleTitle = null;

    public enum eTabType
    {
        History,
        Pitcher,
        Batter,
        Max
    }
    int currentTab;

    public override void Init()
    {
        base.Init();

        SetTitleTabText();
    }

    public override void Clear()
    {
        base.Clear();
    }

    public void Apply(eTabType eTab)
    {
        currentTab = (int)eTab;
        SetTitleColor(eTab);
    }

    #region SetApply

    void SetTitleTabText()
    {
        // Fills three caption labels, so uiToggleTitle needs at least three entries.
        SetTitleLabel(uiToggleTitle[0], 911300);
        SetTitleLabel(uiToggleTitle[1], 911301);
        SetTitleLabel(uiToggleTitle[2], 911302);
    }

    void SetTitleLabel(UILabel ui, int stringID)
    {
        UIUtil.SetLabel(ui, stringID);
    }

    void SetTitleColor(eTabType eKind)
    {
        // uiToggleTab is read at the same index as uiToggleTitle, so it must be at least as long.
        // Toggles are only ever switched on here; unselected toggles are not touched.
        for (int i = 0; i < uiToggleTitle.Length; i++)
        {
            UIColor color = CustomColor.Color_10;

            if ((int)eKind == i)
            {
                color = CustomColor.Color_19;
            }

            uiToggleTitle[i].color = color;

            // The selected caption is the only one given Color_19, so this test picks out exactly
            // the tab whose index matches eKind.
            if(CustomColor.Color_19 == uiToggleTitle[i].color)
            {
                uiToggleTab[i].value = true;
            }
        }
    }
    #endregion

    #region CALLBACK    
    public void OnClickTeamRecordTab()
    {
        OnChangeTab(0);
    }

    public void OnClickPitcherTab()
    {
        OnChangeTab(1);
    }

    public void OnClickBatterTab()
    {
        OnChangeTab(2);
    }

    void OnChangeTab(int tab)
    {
        // The click sound plays before the guards, so it is heard even when the click is ignored.
        AppSound.PlayUISound(UIEffectSound.Ok);

        if (enabled == false)
            return;

        if (currentTab == tab)
            return;

        if (onChangeRecordTab != null)
            onChangeRecordTab(tab);
    }
    #endregion
}
