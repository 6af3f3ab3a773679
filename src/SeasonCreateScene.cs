/*
 * Drives the season-creation sub-scene. On Enter it resets the pending season settings, shows the
 * creation UI and wires that UI's create and level-select callbacks back to this class. Picking a
 * level records the level, event index and year into setInfo and swaps the reward panel. Pressing
 * create opens the confirm box, and only an Ok answer sends the season start request with setInfo.
 */
using System;
using UnityEngine;
using Manage;

public class SeasonCreateScene : SeasonSubScene 
{
    SeasonSetInfo setInfo;    

    Season.CreateBaseInfo createInfo = null;

    public SeasonCreateScene(SeasonScene root) : base(root, SeasonSubScene.Type.SeasonCreate)    
    {
        
    }

    public SeasonCreateSceneUI createSceneUI { get; private set; }

    public SeasonSetInfo seasonSetInfo { get { return setInfo; } }

    public override void Enter()
    {
        base.Enter();

        setInfo.seasonYear = 0;
        setInfo.seasonLevel = 0;
        setInfo.seasonTeamID = 0;

        // The callbacks are assigned before ApplyLevelSelectUI because that call selects level 1,
        // event 0 through this same chain, which fills setInfo and createInfo; without the
        // callbacks the default pick would be lost.
        createSceneUI = sceneUI.ActiveSeasonCreateUI();
        if(createSceneUI != null)
        {
            createSceneUI.onCreate = OnCreateSeason;
            createSceneUI.onSelectLevel = OnSelectSeasonLevel;
            createSceneUI.ApplyLevelSelectUI(seasonMgr.createInfo);
        }

        // Announces a newly opened difficulty. If that difficulty has no table row, the message is
        // formatted with an empty name.
        if(seasonMgr.createInfo.isNewSeasonOpen == true)
        {
            string SeasonName = string.Empty;
            string SeasonCount = string.Empty;

            SeasonSettingDifficult tblData = Season.Utility.GetSeasonDifficultData(seasonMgr.createInfo.btNewSeasonLevel);
            if (tblData != null)
            {
                SeasonName = Utility.GetString(tblData.nameStringID);
            }

            MessageUI.Active(Utility.GetStringFormat(911006, SeasonName));
        }

        seasonMgr.isOpenRoster = false;
    }

    public override void Exit()
    {
        if (createSceneUI != null)
        {
            // Drops the confirm box reference so the scene UI's per-second tick stops forwarding
            // to the box after exit.
            createSceneUI.uiConfirmBox = null;
        }
        createSceneUI = null;
        sceneUI.InactiveSeasonCreateUI();

        base.Exit();
    }

    public override bool OnBack()
    {
        AppScene.Back();
        return true;
    }


    public void OnCreateSeason()
    {
        // Keeping the box on the scene UI lets the UI's one-second timer refresh the box's event
        // countdown.
        createSceneUI.uiConfirmBox = SeasonCreateConfirmBoxUI.Open(createInfo, OnClickCreateSeason);
    }

    void OnClickCreateSeason(MsgID id)
    {
        if (id != MsgID.Ok) return;

        sceneProtocol.OnSend_R_SEASON_START(seasonSetInfo);

    }

    public void OnSelectSeasonLevel(int value, int evtIndex)
    {
        setInfo.seasonLevel = value;
        setInfo.eventIndex = evtIndex;

        // seasonYear keeps its previous value (0 after Enter) when no spec row exists for the
        // level.
        SeasonSpecData spec = Season.Utility.GetSeasonSpecData(value);
        if (spec != null)
            setInfo.seasonYear = spec.year;

        Season.CreateBaseInfo base_info = seasonMgr.createInfo.GetSeasonCreateInfo(value, evtIndex);
        if(createSceneUI != null && base_info != null)
        {
            createInfo = base_info;
            createSceneUI.ApplyRewardInfoUI(base_info);
        }
    }
}
