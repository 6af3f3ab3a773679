/*
 * Hosts the season main info panel, which holds a progress group and a state group found by child
 * name, and relays their events to owners through public delegates. Init finds and initializes
 * both groups. It also routes the state group's roster, recovery and exit-time callbacks into this
 * class's forwarding methods. Apply and Refresh store the season manager and pass it down, and the
 * click handlers that read seasonMgr depend on one of them having run first. Most button handlers
 * play the UI sound and invoke the matching delegate when it is set.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Manage;
using Unit;

public class SeasonMainInfoUI : UIBase
{
    [SerializeField] private UIButton btn_SeasonInit;

    public dgOnUIEvent onMatchStart;
    public dgOnUIEvent onSeasonExit;
    public dgOnUIEvent onSeasonExitTimeEnd;
    public dgOnUIEvent onSeasonProgressInfo;
    public dgOnChangePlayRoster onRosterChange;

    public System.Action<List<int>, int> onRecoveryStamina;     // 스태미너 회복 다짜기. (uids, _uid 마지막 회복 네임)
    public System.Action<List<int>, int> onRecoveryCondition;   // 컨디션 회복 다짜기. (uids, _uid 마지막 회복 네임)

    private SeasonProgressInfoUI uiProgressInfo;
    private SeasonStateInfoUI uiStateInfo;

    private SeasonManager seasonMgr;

    public override void Init()
    {
        base.Init();

        // Either group may be missing; each later use checks it for null.
        uiProgressInfo = GameObjectUtil.FindChildComponentByName<SeasonProgressInfoUI>(this.transform, "SeasonProgressInfoGroup");
        if (uiProgressInfo != null)
        {
            uiProgressInfo.Init();
        }

        uiStateInfo = GameObjectUtil.FindChildComponentByName<SeasonStateInfoUI>(this.transform, "SeasonStateInfoGroup");
        if (uiStateInfo != null)
        {
            uiStateInfo.Init();
            // The state group's events pass through this class, so owners subscribe only here.
            uiStateInfo.onRosterChange = OnClickRosterChange;
            uiStateInfo.onRecoveryCondition = OnRecoveryCondition;
            uiStateInfo.onRecoveryStamina = OnRecoveryStamina;
            uiStateInfo.onSeasonExitTimeEnd = OnSeasonExitTimeEnd;
        }

        UIUtil.SetButton(btn_SeasonInit, true, 911502);
    }

    public override void Clear()
    {
        base.Clear();
    }

    public void Apply(SeasonManager sMgr, SeasonMainScene.Mode mode)
    {
        // Kept for OnSeasonInit and OnClickRosterChange, which read it later.
        seasonMgr = sMgr;

        if (uiProgressInfo != null)
        {
            uiProgressInfo.Apply(sMgr);
        }

        if (uiStateInfo != null)
        {
            uiStateInfo.Apply(sMgr, mode);
        }
    }

    public void Refresh(SeasonManager sMgr)
    {
        seasonMgr = sMgr;

        if (uiProgressInfo != null)
        {
            uiProgressInfo.Refresh(sMgr);
        }

        if (uiStateInfo != null)
        {
            uiStateInfo.Refresh(sMgr);
        }
    }

    public void OnMatchStart()
    {
        AppSound.PlayUISound(UIEffectSound.Ok);

        if (onMatchStart != null)
            onMatchStart();
    }

    public void OnSeasonInit()
    {
        AppSound.PlayUISound(UIEffectSound.Ok);

        var seasonInitUI = SeasonInitUI.Open(seasonMgr.seasonInfo);
        // Confirming in the init popup is routed to the exit delegate.
        seasonInitUI.onSeasonInit = OnSeasonExit;
    }

    public void OnSeasonExit()
    {
        if (onSeasonExit != null)
            onSeasonExit();

    }

    public void OnSeasonCancel()
    {
    }

    public void OnSeasonProgressInfo()
    {
        AppSound.PlayUISound(UIEffectSound.Ok);

        if (onSeasonProgressInfo != null)
            onSeasonProgressInfo();
    }

    public void OnSeasonAwardBox()
    {
        AppSound.PlayUISound(UIEffectSound.Ok);

        SeasonAwardBoxUI.Open();
    }

    public void OnClickRosterChange(int roster)
    {
        // Roster changes are refused with a message while a match is in progress; otherwise the
        // roster index is passed on.
        if (seasonMgr.seasonInfo.isMatchPlaying)
        {
            MessageUI.Active(911152, -1, true);
            return;
        }

        if(onRosterChange != null)
        {
            onRosterChange(roster);
        }
    }

    void OnRecoveryCondition(List<int> uIDs, int _uID)
    {
        if (onRecoveryCondition != null) onRecoveryCondition(uIDs, _uID);
    }

    void OnRecoveryStamina(List<int> uIDs, int _uID)
    {
        if (onRecoveryStamina != null) onRecoveryStamina(uIDs, _uID);
    }

    void OnSeasonExitTimeEnd()
    {
        if (onSeasonExitTimeEnd != null) onSeasonExitTimeEnd();
    }
}
