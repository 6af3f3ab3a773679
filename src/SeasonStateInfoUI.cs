/*
 * Manages the season state panels, keeping one panel per UI enum slot and showing at most one at a
 * time. Init reserves the slots, finds each panel group by name and wires child callbacks to this
 * class's forwarders. The forwarders relay those callbacks to the public delegates set by the
 * owner. Apply hides everything and then activates the panel for the given main-scene mode,
 * calling that panel's Apply if it implements IAction. Refresh reaches only the match waiting
 * panel.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class SeasonStateInfoUI : UIManager
{
    /// <summary>
    /// Panels implementing this get Apply when activated and Refresh when refreshed.
    /// </summary>
    public interface IAction
    {
        void Apply();
        void Refresh();
    }

    /// <summary>
    /// Values are slot indexes, and Max is the slot count.
    /// </summary>
    private enum UI
    {
        MatchWaiting = 0,
        MatchPlaying,
        HomerunDerby,
        AllStarGame,
        BreakTime,
        SeasonResult,

        Max,
    }

    public dgOnChangePlayRoster onRosterChange;
    public Action<List<int>, int> onRecoveryStamina;
    public Action<List<int>, int> onRecoveryCondition;

    public override void Init()
    {
        // The slots must be reserved before base.Init and before the AddByFind calls that fill
        // them.
        NewBases((int)UI.Max);

        base.Init();

        SeasonMatchWaitingStateUI notifyUI = AddByFind<SeasonMatchWaitingStateUI>((int)UI.MatchWaiting, new UIResc("SeasonMatchWaitingStateGroup"), null, false, false);
        if (notifyUI != null)
        {
            notifyUI.onRosterChange = OnClickRosterChange;
            notifyUI.onRecoveryCondition = OnRecoveryCondition;
            notifyUI.onRecoveryStamina = OnRecoveryStamina;
            notifyUI.onSeasonExitTimeEnd = OnSeasonExitTimeEnd;
        }

        SeasonMatchPlayingStateUI s_matchUI = AddByFind<SeasonMatchPlayingStateUI>((int)UI.MatchPlaying, new UIResc("SeasonMatchPlayingStateGroup"), null, false, false);
        s_matchUI.onSeasonExitTimeEnd = OnSeasonExitTimeEnd;
        
        SeasonHomerunDerbyStateUI s_HR = AddByFind<SeasonHomerunDerbyStateUI>((int)UI.HomerunDerby, new UIResc("SeasonHomerunDerbyStateGroup"), null, false, false);
        s_HR.onSeasonExitTimeEnd = OnSeasonExitTimeEnd;
        
        SeasonAllStarGameStateUI s_AS = AddByFind<SeasonAllStarGameStateUI>((int)UI.AllStarGame, new UIResc("SeasonAllStarGameStateGroup"), null, false, false);
        s_AS.onSeasonExitTimeEnd = OnSeasonExitTimeEnd;
        
        AddByFind<UIBase>((int)UI.BreakTime, new UIResc("SeasonBreakTimeStateGroup"), null, false, false);
        AddByFind<UIBase>((int)UI.SeasonResult, new UIResc("SeasonResultStateGroup"), null, false, false);

        // Every panel starts hidden until Apply picks one.
        SetActiveAll(false);
    }

    public override void Clear()
    {
        base.Clear();
    }

    private void InActiveStateUI()
    {
        SetActiveAll(false);
    }

    private void ActiveStateUI(UI uiType)
    {
        // The quick button is hidden only for the season result panel.
        MainTopUI.SetActiveQuickButton(UI.SeasonResult != uiType);
        SetActive(true, (int)uiType);
        // The cast checks the stored object's runtime type, so panels registered as plain UIBase
        // still get Apply if their component implements IAction.
        SeasonStateInfoUI.IAction action = At((int)uiType) as SeasonStateInfoUI.IAction;
        if (action != null)
        {
            action.Apply();
        }
    }

    private void RefreshStateUI(UI uiType)
    {
        SeasonStateInfoUI.IAction action = At((int)uiType) as SeasonStateInfoUI.IAction;
        if (action != null)
        {
            action.Refresh();
        }
    }

    public void Apply(SeasonManager seasonMgr, SeasonMainScene.Mode mode)
    {
        // Hiding everything first leaves a single panel visible; a mode not listed in the switch
        // leaves all panels hidden.
        InActiveStateUI();
        switch (mode)
        {   
            case SeasonMainScene.Mode.MatchTime:
                // Match time shows the playing panel while a match is running and the waiting
                // panel otherwise.
                if (seasonMgr.seasonInfo.isMatchPlaying) { ActiveStateUI(UI.MatchPlaying); }
                else { ActiveStateUI(UI.MatchWaiting); }
                break;
            
            case SeasonMainScene.Mode.BreakTime:
                ActiveStateUI(UI.BreakTime);
                break;
            
            case SeasonMainScene.Mode.HRDerby:
                ActiveStateUI(UI.HomerunDerby);
                break;
            
            case SeasonMainScene.Mode.AllStar:
                ActiveStateUI(UI.AllStarGame);
                break;
            
            case SeasonMainScene.Mode.Result:
                ActiveStateUI(UI.SeasonResult);
                break;
        }
    }

    public void Refresh(SeasonManager seasonMgr)
    {
        // Refresh reaches only the waiting panel, and only while a match is waiting.
        if (seasonMgr.seasonInfo.isMatchWaiting)
        {
            RefreshStateUI(UI.MatchWaiting);
        }
    }

    public void OnClickRosterChange(int roster)
    {
        // Each forwarder ignores the event when no listener is set.
        if (onRosterChange != null)
        {
            onRosterChange(roster); 
        }
    }

    private void OnRecoveryCondition(List<int> uIDs, int _uID)
    {
        if (onRecoveryCondition != null)
        {
            onRecoveryCondition(uIDs, _uID);
        }
    }

    private void OnRecoveryStamina(List<int> uIDs, int _uID)
    {
        if (onRecoveryStamina != null)
        {
            onRecoveryStamina(uIDs, _uID);
        }
    }
        
    public dgOnUIEvent onSeasonExitTimeEnd;
    private void OnSeasonExitTimeEnd()
    {
        if (onSeasonExitTimeEnd != null)
        {
            onSeasonExitTimeEnd();
        }
    }
}
