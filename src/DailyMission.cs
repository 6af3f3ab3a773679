/*
 * Drives the daily mission sub-scene of the mission scene. Enter shows the DailyMissionUI,
 * connects its all-receive callback, asks the server for mission info and registers for shop-close
 * refreshes, and Exit undoes these steps. The server reply reaches RecvInfo, which passes the
 * MissionDailyManager lists to the UI along with MissionItemAction as the click handler for each
 * row. A click does one of three things: it sends a reward request for a row in Success state,
 * sends the event reward request once the event counter reaches its maximum, or jumps to the
 * mission's link target.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class DailyMission : MissionSubScene
{
    DailyMissionUI ui;

    public DailyMission(MissionScene root, bool bRootScene, bool bBackScene)
        : base(root, Type.Mission, bRootScene, bBackScene)
    { }

    public override void Enter()
    {
        base.Enter();

        AppScene.Change((int)sceneType);

        MainBottomUI.Active(MainBottomUI.Type.Default, Manage.Utility.GetString(951001));
        // ui stays null outside Enter and Exit, so RecvInfo ignores replies that arrive while the
        // scene is not active.
        ui = sceneUI.ActiveUI(Type.Mission) as DailyMissionUI;
        ui.AllReceiveAction = AllReceiveAction;
        sceneProtocol.OnSend_R_DAILY_MISSION_INFO();

        // The key must match the one removed in Exit. Each time the shop closes, OnShopRefresh
        // requests the mission info again.
        RefreshUI.Register("DailyMission", RefreshType.Shop_Close, OnShopRefresh);

        // 일일 퀘스트 진행 시 체크
        Net.GProtocol.OnSend_N_DAILY_UPDATE((byte)Manage.Utility.GetLineupTotalOverall(1), (byte)Manage.Utility.GetLineupTotalOverall(2), Singleton<BannerManager>.Inst.eventPopupID);
    }

    public override void Exit()
    {
        RefreshUI.Remove("DailyMission");
        sceneUI.InActiveUI(Type.Mission);
        ui = null;
        base.Exit();
    }

    public void RecvInfo()
    {
        if (ui != null)
        {
            ui.Refresh(Singleton<MissionDailyManager>.Inst.m_missionDailyList, Singleton<MissionDailyManager>.Inst.m_EventmissionData, MissionItemAction, Singleton<MissionDailyManager>.Inst.GetCompleteCount());
        }
    }

    public void AllReceiveAction()
    {
        List<int> uidList = new List<int>();
        // Collects the UIDs of all rows in Success state so that one request claims every one of
        // them. If no row qualifies, no packet is sent.
        for (int i = 0; i < Singleton<MissionDailyManager>.Inst.m_missionDailyList.Count; ++i)
        {
            if (Singleton<MissionDailyManager>.Inst.m_missionDailyList[i].eState == MissionDailyData.MissionDailyState.Success)
            {
                uidList.Add(Singleton<MissionDailyManager>.Inst.m_missionDailyList[i].m_data.nUID);
            }
        }

        if (uidList.Count > 0)
        {
            sceneProtocol.OnSend_R_DAILY_MISSION_REWARD(uidList);
        }
    }

    /// <summary>
    /// 받기를 누르면 패킷 쏘고
    /// 받을수있는거 확인후 
    /// 받기 이동하기
    /// </summary>
    private void MissionItemAction(MissionDailyData data)
    {
        // A non-null data is a regular mission row. Success sends a reward request for that one
        // UID, and any other state follows the mission's link.
        if (data != null)
        {
            List<int> uidList = new List<int>();
            uidList.Add(data.m_data.nUID);

            if (data.eState == MissionDailyData.MissionDailyState.Success)
            {
                sceneProtocol.OnSend_R_DAILY_MISSION_REWARD(uidList);
            }
            else
            {
                MissionDailyMove(data);
            }
        }
        // 미션 클리어 달성률 100% = 데일리 컷케이크
        else if(Singleton<MissionDailyManager>.Inst.m_EventmissionData.nCurCount >= Singleton<MissionDailyManager>.Inst.m_EventmissionData.nMaxCount)
        {
            // This branch is reached for the event row, because DailyMissionItem's event Apply
            // stores null as its data and OnBtnClick passes that null here.
            sceneProtocol.OnSend_R_DAILY_MISSION_EVENT_REWARD();
        }
    }

    private void MissionDailyMove(MissionDailyData data)
    {
        if (data != null)
        {
            AppMove.Action(data.m_data.nLink_Type, data.m_data.nLink_SubType);
        }
    }

    private void OnShopRefresh()
    {
        sceneProtocol.OnSend_R_DAILY_MISSION_INFO();
    }
}
