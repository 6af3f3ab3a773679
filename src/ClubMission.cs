/*
 * Runs the club-mission sub-scene. On entry it shows the bottom bar, activates the ClubMissionUI,
 * wires that UI's click callbacks to the handlers here, and requests mission info through
 * sceneProtocol. Reward clicks, whether single or receive-all, become daily or weekly reward
 * requests depending on the mission type, and move clicks jump to another scene through AppMove. A
 * refresh registration under the key "ClubMission" re-requests mission info when
 * RefreshType.Shop_Close fires, and Exit removes it under that same key before hiding the UI.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Club;

public class ClubMission : MissionSubScene
{
    public ClubMissionUI ui;

    public ClubMission(MissionScene root, bool bRootScene, bool bBackScene)
        : base(root, MissionSubScene.Type.ClubMission, bRootScene, bBackScene)
    { }

    public override void Enter()
    {
        base.Enter();

        MainBottomUI.Active(MainBottomUI.Type.Default, Manage.Utility.GetString(955000), null, -1, false);

        // The as-cast yields null when the active UI is not a ClubMissionUI, and then no callbacks
        // are wired.
        ui = sceneUI.ActiveUI(MissionSubScene.Type.ClubMission) as ClubMissionUI;
        if (null != ui)
        {
            ui.onClickReward_Daily = OnClickReward_Daily;
            ui.onClickReward_Weekly = OnClickReward_Weekly;
            ui.onClickMove = OnClickMove;
            ui.onClickRecieveAll = OnClickRecieveAll;
        }
        RefreshUI.Register("ClubMission", RefreshType.Shop_Close, OnShopRefresh);    

        sceneProtocol.OnSend_R_CLUB_MISSION_INFO();

    }

    public override void Exit()
    {
        RefreshUI.Remove("ClubMission");

        ui = null;
        sceneUI.Inactive<ClubMissionUI>(5);

        base.Exit();
    }

    public override bool OnBack()
    {
        return false;
    }

    public void Apply()
    {
    }

    private void OnClickReward_Daily(List<int> uIDs)
    {
        List<int> uIDList = new List<int>();        
        sceneProtocol.OnSend_R_CLUB_MISSION_REWARD(uIDs);
    }

    private void OnClickReward_Weekly(List<int> uIDs)
    {
        List<int> uIDList = new List<int>();
        sceneProtocol.OnSend_R_CLUB_WEEKLY_MISSION_REWARD(uIDs);
    }

    void OnClickMove(int scene, int subScene)
    {
        AppMove.Action(scene, subScene);
    }

	
	void OnClickRecieveAll(Club.Mission.ClubMissionType type)
	{
        // A null list ends the handler. An empty list also sends nothing, and so does any type
        // other than Daily or Weekly.
        List<int> uIDs = Singleton<ClubManager>.Inst.mission.GetClearReward(type);
        if (null == uIDs)
            return;

        List<int> uIDList = new List<int>();     
        if (uIDs.Count > 0)
        {
            switch ((int)type)
            {
                case (int) Club.Mission.ClubMissionType.Daily:
                    sceneProtocol.OnSend_R_CLUB_MISSION_REWARD(uIDs);
                    break;

                case (int)Club.Mission.ClubMissionType.Weekly:
                    sceneProtocol.OnSend_R_CLUB_WEEKLY_MISSION_REWARD(uIDs);
                    break;
            }
        }
	}

    void OnShopRefresh()
    {
        sceneProtocol.OnSend_R_CLUB_MISSION_INFO();
    }
}
