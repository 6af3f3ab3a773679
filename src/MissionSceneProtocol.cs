/*
 * Routes network packets for the mission scene to the sub-scenes that display them. Initialize
 * binds OnRecvMessage as the NetworkManager receive callback, and Destroy restores
 * GlobalProtocol.OnRecvMessage; packet types not matched here also fall through to that global
 * handler. Each OnSend method only forwards to GProtocol. Each OnRecv handler parses the reply
 * through GProtocol, looks up its sub-scene by type with scene.sceneMgr.Find and refreshes it.
 * Reward replies also open an item dialog and refresh the money display. Club reward replies
 * additionally update ClubManager state and request fresh club mission info.
 */
using UnityEngine;
using System.Collections.Generic;
using Net;

public class MissionSceneProtocol : IProtocol
{
    #region 변수 & 프로퍼티
    /// <summary>
    /// Set by Initialize and cleared by Destroy. Every receive handler reaches sub-scenes through
    /// it.
    /// </summary>
    MissionScene scene { get; set; }
    NetworkManager netMgr { get { return Singleton<NetworkManager>.Inst; } }
    UserBase userBase { get { return Singleton<UserBase>.Inst; } }
    /// <summary>
    /// Null unless ClubMission is the current sub-scene, so a club info reply that arrives after
    /// leaving it changes nothing on screen.
    /// </summary>
    ClubMission clubMissionScene
    {
        get
        {
            return scene.sceneMgr.currentScene == MissionSubScene.Type.ClubMission ? scene.sceneMgr.currentObject as ClubMission : null;
        }
    }
    #endregion
    #region IProtocol

    public bool Initialize(IScene obj)
    {
        scene = obj as MissionScene;
        // Returns without registering the receive callback, so this protocol never receives
        // packets.
        if (null == scene) { Debug.LogError("[PROTOCOL] MailBox scene object failed!"); return false; }

        // Registered only after scene is set, because the handlers dereference it.
        netMgr.CallBackRecv(OnRecvMessage);         // 네트워크 수신 핸들러 
        return true;
    }

    public void Destroy()
    {
        scene = null;
        // Receiving goes back to the global handler so shared packets are still processed after
        // the mission scene is gone.
        netMgr.CallBackRecv(GlobalProtocol.OnRecvMessage);
    }

    /// <summary>
    /// Dispatches by packet type. E_GOOGLE_ACHIEVEMENT is accepted, but its handler has an empty
    /// body. Unlisted types go to GlobalProtocol so packets shared with other scenes still work
    /// here.
    /// </summary>
    public void OnRecvMessage(PROTOCOL_TYPE pType, PacketRead reader)
    {
        switch (pType)
        {
            case PROTOCOL_TYPE.A_HOF_LIST: //명예의 전당 랭킹목록
                OnRecv_A_HALLOFFAME_LIST(reader);
                break;
            case PROTOCOL_TYPE.A_HOF_RANK://명예의 전당 랭킹조회
                OnRecv_A_HALLOFFAME_RANK(reader);
                break;
            case PROTOCOL_TYPE.E_HOF_REWARD://명예의 전당 랭킹보상
                OnRecv_E_HALLOFFAME_REWARD(reader);
                break;
            case PROTOCOL_TYPE.A_DAILY_MISSION_INFO: //일일 미션 정보
                OnRecv_A_DAILY_MISSION_INFO(reader);
                break;
            case PROTOCOL_TYPE.A_DAILY_MISSION_REWARD: //일일 미션 보상
                OnRecv_A_DAILY_MISSION_REWARD(reader);
                break;
            case PROTOCOL_TYPE.A_ACHIEVEMENT_INFO: //업적 미션 정보
                OnRecv_A_ACHIEVEMENT_INFO(reader);
                break;
            case PROTOCOL_TYPE.A_ACHIEVEMENT_REWARD: //업적 미션 보상
                OnRecv_A_ACHIEVEMENT_REWARD(reader);
                break;
            case PROTOCOL_TYPE.A_COLLECTION_REWARD: //전리품 보상
                OnRecv_A_COLLECTION_REWARD(reader);
                break;
            case PROTOCOL_TYPE.A_DAILY_MISSION_EVENT_REWARD: //이벤트 일일 미션 보상
                OnRecv_A_DAILY_MISSION_EVENT_REWARD(reader);
                break;
            //------------------------------------------------------------
            //미션 로비
            //------------------------------------------------------------        
            case PROTOCOL_TYPE.A_MISSION_LOBBY_INFO: //미션 로비 정보
                OnRecv_A_MISSION_LOBBY_INFO(reader);
                break;
			//------------------------------------------ 구글 플레이 게임 서비스
			case PROTOCOL_TYPE.E_GOOGLE_ACHIEVEMENT:
				OnRecv_E_GOOGLE_ACHIEVEMENT(reader);
				break;
            case PROTOCOL_TYPE.A_CLUB_MISSION_INFO:
                OnRecv_A_CLUB_MISSION_INFO(reader);
                break;
            case PROTOCOL_TYPE.A_CLUB_MISSION_REWARD:
                OnRecv_A_CLUB_MISSION_REWARD(reader);
                break;
            case PROTOCOL_TYPE.A_CLUB_WEEKLY_MISSION_REWARD:
                OnRecv_A_CLUB_WEEKLY_MISSION_REWARD(reader);
                break;
            default:
                GlobalProtocol.OnRecvMessage(pType, reader);
                break;
        }
    }
    #endregion

    #region A_MISSION_LOBBY_INFO
    public void OnSend_A_MISSION_LOBBY_INFO()
    {
        GProtocol.OnSend_A_MISSION_LOBBY_INFO();
    }
    public void OnRecv_A_MISSION_LOBBY_INFO(PacketRead reader)
    {
        int dailyTotalCount;
        int dailyCompleteCount;
        int achievementCompleteCount;
        // GProtocol fills the three counters. Lobby is found by type rather than taken from the
        // current state, so it is refreshed even when another sub-scene is showing.
        GProtocol.OnRecv_A_MISSION_LOBBY_INFO(reader, out dailyTotalCount, out dailyCompleteCount, out achievementCompleteCount);

        MissionLobby missionLobby = scene.sceneMgr.Find(MissionSubScene.Type.Lobby) as MissionLobby;
        missionLobby.Refresh(dailyTotalCount, dailyCompleteCount, achievementCompleteCount);
    }
    #endregion

    #region 명예의 전당
    //-------------------------------------------------------------------------------
    // 명예의 전당 전체 리스트 정보 요청
    //-------------------------------------------------------------------------------
    public void OnSend_R_HALLOFFAME_LIST()
    {
        GProtocol.OnSend_R_HOF_LIST();
    }
    //-------------------------------------------------------------------------------
    // 명예의 전당 전체 리스트 정보
    //-------------------------------------------------------------------------------
    void OnRecv_A_HALLOFFAME_LIST(PacketRead reader)
    {
        // Hall of Fame is refreshed only when the parse reports isOK; a failed result is ignored.
        if (GProtocol.OnRecv_A_HOF_LIST(reader).isOK)
            (scene.sceneMgr.Find(MissionSubScene.Type.HallofFame) as HallofFame).RefreshTotalRank();
    }
    //-------------------------------------------------------------------------------
    // 명예의 전당 랭킹 정보 요청
    //-------------------------------------------------------------------------------
    public void OnSend_R_HALLOFFAME_RANK(byte type, int UID, int weekly)
    {
        GProtocol.OnSend_R_HOF_RANK(type, UID, weekly);
    }

    //-------------------------------------------------------------------------------
    // 명예의 전당 랭킹 정보 응답
    //-------------------------------------------------------------------------------
    void OnRecv_A_HALLOFFAME_RANK(PacketRead reader)
    {
        HofRankTypeInfo hofRankTypeInfo = null;
        // hofRankTypeInfo is read only after isOK. Its type and subType select which ranking list
        // to redraw, and the total rank view is refreshed after it.
        if (GProtocol.OnRecv_A_HOF_RANK(reader, out hofRankTypeInfo).isOK)
        {
            (scene.sceneMgr.Find(MissionSubScene.Type.HallofFame) as HallofFame).RefreshRankingList(hofRankTypeInfo.type, hofRankTypeInfo.subType);
            (scene.sceneMgr.Find(MissionSubScene.Type.HallofFame) as HallofFame).RefreshTotalRank();
        }
    }

    //-------------------------------------------------------------------------------
    // 명예의 전당 랭킹 보상
    //-------------------------------------------------------------------------------
    void OnRecv_E_HALLOFFAME_REWARD(PacketRead reader)
    {
        List<HallofFameRankingData> totalRankUI = null;
        // totalRankUI is filled by the parse and read only on success.
        if (GProtocol.OnRecv_E_HOF_REWARD(reader, ref totalRankUI).isOK)
        {
            int total = 0;
            // Adds up the reward of every entry. For example, entries paying 100 and 50 pass a
            // total of 150 to RecvReward along with the list. InitPrevExchange and the log call
            // run once per entry.
            for (int i = 0; i < totalRankUI.Count; i++)
            {
                HallofFameRankingData rankdata = totalRankUI[i];
                total += rankdata.reward;
                userBase.InitPrevExchange();
                //로그
                Log.LogSystem.OnSend_HallOfFame_Log(rankdata.type, rankdata.rank);
            }

            (scene.sceneMgr.Find(MissionSubScene.Type.HallofFame) as HallofFame).RecvReward(total, totalRankUI);
        }
    }
	#endregion

    #region 일일 미션
    public void OnSend_R_DAILY_MISSION_INFO()
	{
		GProtocol.OnSend_R_DAILY_MISSION_INFO();
	}
	void OnRecv_A_DAILY_MISSION_INFO(PacketRead reader)
	{
        if (GProtocol.OnRecv_A_DAILY_MISSION_INFO(reader).isOK)
            (scene.sceneMgr.Find(MissionSubScene.Type.Mission) as DailyMission).RecvInfo();
	}
	public void OnSend_R_DAILY_MISSION_REWARD(List<int> nMissionUID)
	{
        GProtocol.OnSend_R_DAILY_MISSION_REWARD(nMissionUID);
	}
	void OnRecv_A_DAILY_MISSION_REWARD(PacketRead reader)
	{
		List<MissionDailyData> datalist = null;
        // datalist holds the missions whose rewards were granted. The Mission sub-scene is
        // refreshed first, then one dialog lists all of their items.
        Result result = GProtocol.OnRecv_A_DAILY_MISSION_REWARD(reader, ref datalist);
        if (result.isOK)
        {
            (scene.sceneMgr.Find(MissionSubScene.Type.Mission) as DailyMission).RecvInfo();
            //일일미션 결과 UI출력//

            List<ItemUnitEx> itemList = new List<ItemUnitEx>();
            // One entry per mission, with no merging. Two missions paying the same item show two
            // entries.
            for (int i = 0; i < datalist.Count; i++)
            {
                itemList.Add(new ItemUnitEx(datalist[i].m_data.nReward_Item, datalist[i].m_data.nReward_Count));
            }
            // A separate loop sends one item log per mission, each tagged with "1".
            for (int i = 0; i < datalist.Count; i++)
            {
                //로그
                Log.LogSystem.OnSend_ItemGet_DailyMission_Log(datalist[i].m_data.nUID, "1", datalist[i].m_data.nReward_Item, datalist[i].m_data.nReward_Count);
            }
            MessageItemBoxUI.OpenDialog(itemList, null, null, MsgType.Ok, null, NotiType.Notification, Manage.Utility.GetString(952003));
            // Runs after the dialog opens so the top bar shows the new currency totals.
            MainTopUI.RefreshMyMoney();
        }
        else { Debug.LogErrorFormat("OnRecv_A_DAILY_MISSION_INFO Error : {0}", result.ToString()); }
	}
	public void OnSend_R_DAILY_MISSION_EVENT_REWARD()
	{
        GProtocol.OnSend_R_DAILY_MISSION_EVENT_REWARD();
	}
	void OnRecv_A_DAILY_MISSION_EVENT_REWARD(PacketRead reader)
	{
        ItemUnitEx itemUnitEx = null;
        // The event reward is a single item. Its count is cast to int for the dialog.
        Result result = GProtocol.OnRecv_A_DAILY_MISSION_EVENT_REWARD(reader, ref itemUnitEx);
        if (result.isOK)
        {
            (scene.sceneMgr.Find(MissionSubScene.Type.Mission) as DailyMission).RecvInfo();
            MessageItemBoxUI.OpenDialog(MessageItemBoxUI.TYPE.Item, itemUnitEx.itemID, (int)itemUnitEx.itemCount, MsgType.Ok, null, NotiType.Notification, Manage.Utility.GetString(952003));
            MainTopUI.RefreshMyMoney();
        }
        else { Debug.LogErrorFormat("OnRecv_A_DAILY_MISSION_INFO Error : {0}", result.ToString()); }
	}
    #endregion

    #region 업적 미션

    //-------------------------------------------------------------------------------
    // 업적 미션 정보 요청
    //-------------------------------------------------------------------------------
    public void OnSend_R_ACHIEVEMENT_INFO()
	{
        GProtocol.OnSend_R_ACHIEVEMENT_INFO();
	}

    //-------------------------------------------------------------------------------
    // 업적 미션 정보 응답
    //-------------------------------------------------------------------------------
	void OnRecv_A_ACHIEVEMENT_INFO(PacketRead reader)
	{
        if (GProtocol.OnRecv_A_ACHIEVEMENT_INFO(reader).isOK)
            (scene.sceneMgr.Find(MissionSubScene.Type.Achievement) as Achievement).Refresh();
	}
    //-------------------------------------------------------------------------------
    // 업적 미션 보상 요청
    //-------------------------------------------------------------------------------
    public void OnSend_R_ACHIEVEMENT_REWARD(List<int> nAchieveUID, List<int> btLevel)
    {
        GProtocol.OnSend_R_ACHIEVEMENT_REWARD(nAchieveUID, btLevel);
    }

    //-------------------------------------------------------------------------------
    // 업적 미션 보상 수령
    //-------------------------------------------------------------------------------
    void OnRecv_A_ACHIEVEMENT_REWARD(PacketRead reader)
    {
        List<AchievementData> mAchievementDatas = null;
        Result result = GProtocol.OnRecv_A_ACHIEVEMENT_REWARD(reader, ref mAchievementDatas);
        if (result.isOK)
        {
            (scene.sceneMgr.Find(MissionSubScene.Type.Achievement) as Achievement).Refresh();
            List<ItemUnitEx> rewardInfos = new List<ItemUnitEx>(1);
            // Builds one reward entry per achievement the server returned.
            for (int i = 0; i < mAchievementDatas.Count; i++)
            {
                // For example, nClearLevel 3 reads reward slot 2. nClearLevel 0 clamps -1 up to
                // slot 0.
                int rewardLevel = Mathf.Clamp(mAchievementDatas[i].nClearLevel - 1, 0, MissionAchievementData.maxLevel); // 클리어 레벨 - 1 => 보상 레벨
                //보상 지급
                rewardInfos.Add(new ItemUnitEx(mAchievementDatas[i].missionAchieveData.nReward_Item[rewardLevel], mAchievementDatas[i].missionAchieveData.nReward_Count[rewardLevel]));
            }
            // Stops before the dialog when the first entry has no mission data.
            if (mAchievementDatas[0].missionAchieveData == null || rewardInfos.Count < 0) { return; }

            MissionAchievementData _missionAchieveData = mAchievementDatas[0].missionAchieveData;
            // Only the first achievement is described in the dialog. Its condition uses the same
            // clear-level-minus-one index as the rewards, but without the clamp.
            int rewardLevel_ = mAchievementDatas[0].nClearLevel - 1; // 클리어 레벨 - 1 => 보상 레벨
            string infoString = string.Format("{0}\n{1}", Manage.Utility.GetString(_missionAchieveData.szMission_Small_Name), Manage.Utility.GetStringFormat(_missionAchieveData.szMission_Text, _missionAchieveData.nMission_Condition[rewardLevel_].ToString()));
            // The dialog shows only rewardInfos[0], even when several achievements were claimed
            // together.
            MessageItemBoxExUI.OpenDialog(MessageItemBoxExUI.TYPE.Item, rewardInfos[0].itemID, rewardInfos[0].itemCount, MsgType.Ok, null, NotiType.Notification, Manage.Utility.GetString(952003), infoString, Manage.Utility.GetString(991060));
            MainTopUI.RefreshMyMoney();
        }
        else
        {
            // Server codes 1 and 2 each get a message box. Any other failure code is only logged.
            switch (result.server)
            {
                case 1: // 잘못된 요청 - 이미 처리된 미션 보상건
                    MessageBoxUI.Open(MsgType.Ok, null, NotiType.Notification, 952003, 952005, 0, 0, -1, -1, -1, -1);
                    break;
                case 2: // UID로 얻은 결과가 없다는 얘기니. 오류
                    MessageBoxUI.Open(MsgType.Ok, null, NotiType.Notification, 952003, 952006, 0, 0, -1, -1, -1, -1);
                    break;
                default:
                    Debug.LogErrorFormat("OnRecv_A_ACHIEVEMENT_REWARD Error : {0}", result.ToString());
                    break;
            }
        }
    }
    #endregion
    #region 전리품 수령 요청
    public void OnSend_R_COLLECTION_REWARD(int InputCollectionID)
    {
        GProtocol.OnSend_R_COLLECTION_REWARD(InputCollectionID);
    }

    //-------------------------------------------------------------------------------
    // 전리품 보상 수령
    //-------------------------------------------------------------------------------
    void OnRecv_A_COLLECTION_REWARD(PacketRead reader)
    {
        int InputCollectionID = 0;
        // InputCollectionID is filled by the parse and used only for the log on success.
        Result result = GProtocol.OnRecv_A_COLLECTION_REWARD(reader, ref InputCollectionID);
        if (result.isOK)
        {
            // The confirmation box opens before the Collection refresh, the exchange reset and the
            // log.
            MessageBoxUI.Open(MsgType.Ok, null, NotiType.Notification, 952003, 953002, 0, 0, -1, -1, -1, -1);
            (scene.sceneMgr.Find(MissionSubScene.Type.Collection) as Collection).Refresh();
            userBase.InitPrevExchange();
            //로그
			Log.LogSystem.OnSend_Collection_Log(InputCollectionID);
        }
        else
        {
            // Codes 1 and 2 map to distinct message boxes. Other failure codes are only logged.
            switch (result.server)
            {
                case 1:  // 잘못된 요청 - 이미 처리된 미션 보상건
                    MessageBoxUI.Open(MsgType.Ok, null, NotiType.Notification, 952003, 953003, 0, 0, -1, -1, -1, -1);
                    break;
                case 2:
                    MessageBoxUI.Open(MsgType.Ok, null, NotiType.Notification, 952003, 953009, 0, 0, -1, -1, -1, -1);
                    break;
                default:
                    Debug.LogErrorFormat("OnRecv_A_COLLECTION_REWARD Error : {0}", result.ToString());
                    break;
            }
        }
    }

    #endregion

	#region 구글플레이 게임 서비스
	//-------------------------------------------------------------------------------
	// 구글플레이 게임 서비스 리워드 응답
	//-------------------------------------------------------------------------------
	void OnRecv_E_GOOGLE_ACHIEVEMENT(PacketRead reader)
	{
	}
	#endregion

	#region 클럽미션
    public void OnSend_R_CLUB_MISSION_INFO()
    {
        GProtocol.OnSend_R_CLUB_MISSION_INFO();
    }

    void OnRecv_A_CLUB_MISSION_INFO(PacketRead reader)
    {
        Result result = GProtocol.OnRecv_A_CLUB_MISSION_INFO(reader);
        // Code 0 reapplies the club mission UI if it is showing. Code 1 shows a message and
        // changes to Lobby. Any other code shows a message formatted with that code.
        switch (result.server)
        {
            case 0:
                if(clubMissionScene != null)
                {
                    clubMissionScene.ui.Apply();
                }
                break;
            case 1:
                // 해당 클럽이 존재하지 않는 경우
                MessageUI.Active(970234, -1, true, false, null, true);
                scene.sceneMgr.Change(MissionSubScene.Type.Lobby, false);
                break;
            default:
                MessageUI.Active(Manage.Utility.GetStringFormat(970093, result.server), -1, true, false, null, true);
                break;
        }
    }


    public void OnSend_R_CLUB_MISSION_REWARD(List<int> dailyUIDs)
    {
        GProtocol.OnSend_R_CLUB_MISSION_REWARD(dailyUIDs);
    }

    void OnRecv_A_CLUB_MISSION_REWARD(PacketRead reader)
    {
        List<int> uidList;
        List<Club.MissionReward> itemList, refundList;
        int actionPoint, clubPoint;

        // GProtocol fills the reward lists in step with uidList. The loops below read
        // refundList[i] and itemList[i] at the same index as uidList[i].
        Result result = GProtocol.OnResv_A_CLUB_MISSION_REWARD(reader, out uidList, out itemList, out refundList, out actionPoint, out clubPoint);

        switch (result.server)
        {
            case 0:
                List<ItemUnitEx> itemList2 = new List<ItemUnitEx>();
                for (int i = 0; i < uidList.Count; i++)
                {
                    // Marks each claimed daily mission in ClubManager's daily list before the
                    // lists are re-sorted.
                    Singleton<ClubManager>.Inst.mission.RefreshState(uidList[i], true, Singleton<ClubManager>.Inst.mission.lstDailyMission);

                    // Missions absent from the daily table are not logged, but they have already
                    // been marked above.
                    MissionClubData mission = MissionClubDailyTBL.GetData(uidList[i]);
                    if(mission != null)
                    {
                        //팀 미션 클리어 로그
                        Log.LogSystem.OnSend_ClubMission_Log(Singleton<ClubManager>.Inst.userClub.clubBase.clubKey, uidList[i], actionPoint, mission.expCount, Singleton<ClubManager>.Inst.userClub.clubBase.clubPoint, Singleton<ClubManager>.Inst.userClub.clubBase.actionPoint); 
                    }
                }
                // Sorting runs after every state in the reply is set, so the order reflects all
                // claims at once.
                Singleton<ClubManager>.Inst.mission.SortDailyMission();
                Singleton<ClubManager>.Inst.mission.SortWeeklyMission();

                for (int i = 0; i < uidList.Count; i++)
                {
                    Club.MissionReward refund = refundList[i];
                    Club.MissionReward reward = itemList[i];

                    // A pair with either side null is skipped entirely. Otherwise each mission
                    // adds two entries, refund first, so two missions produce four items.
                    if (refund == null || reward == null)
                        continue;

                    itemList2.Add(new ItemUnitEx(refund.item.uID, refund.count));
                    itemList2.Add(new ItemUnitEx(reward.item.uID, reward.count));
                }
                MessageItemBoxUI.OpenDialog(itemList2, null, null, MsgType.Ok, null, NotiType.Notification, Manage.Utility.GetString(955001));
                MainTopUI.RefreshMyMoney();
                
                // Re-requests club info; its reply re-applies ClubMissionUI through
                // OnRecv_A_CLUB_MISSION_INFO if that sub-scene is showing.
                OnSend_R_CLUB_MISSION_INFO();
                break;
            case 1:
                // 해당 클럽이 존재하지 않는 경우
                MessageUI.Active(970234, -1, true, false, null, true);
                scene.sceneMgr.Change(MissionSubScene.Type.Lobby, false);
                break;
            case 2:
                //딜러 수가 비정상
                MessageUI.Active(953004, -1, true, false, null, true);
                break;
            default:
                MessageUI.Active(Manage.Utility.GetStringFormat(970093, result.server), -1, true, false, null, true);
                break;
        }
    }

    public void OnSend_R_CLUB_WEEKLY_MISSION_REWARD(List<int> weeklyUIDs)
    {
        GProtocol.OnSend_R_CLUB_WEEKLY_MISSION_REWARD(weeklyUIDs);
    }

    void OnRecv_A_CLUB_WEEKLY_MISSION_REWARD(PacketRead reader)
    {
        List<int> uidList;
        List<Club.MissionReward> itemList, refundList;
        int actionPoint, clubPoint;

        // This follows the daily handler, except that states are marked in the weekly list and
        // expCount is read from the weekly table's defaultData.
        Result result = GProtocol.OnResv_A_CLUB_WEEKLY_MISSION_REWARD(reader, out uidList, out itemList, out refundList, out actionPoint, out clubPoint);

        switch (result.server)
        {
            case 0:
                List<ItemUnitEx> itemList2 = new List<ItemUnitEx>();
                for (int i = 0; i < uidList.Count; i++)
                {
                    Singleton<ClubManager>.Inst.mission.RefreshState(uidList[i], true, Singleton<ClubManager>.Inst.mission.lstWeeklyMisiion);
                    MissionClubWeeklyData mission = MissionClubWeeklyTBL.GetData(uidList[i]);
                    if (mission != null)
                    {
                        //팀 미션 클리어 로그
                        Log.LogSystem.OnSend_ClubMission_Log(Singleton<ClubManager>.Inst.userClub.clubBase.clubKey, uidList[i], actionPoint, mission.defaultData.expCount, Singleton<ClubManager>.Inst.userClub.clubBase.clubPoint, Singleton<ClubManager>.Inst.userClub.clubBase.actionPoint);
                    }
                }
                Singleton<ClubManager>.Inst.mission.SortDailyMission();
                Singleton<ClubManager>.Inst.mission.SortWeeklyMission();

                for (int i = 0; i < uidList.Count; i++)
                {
                    Club.MissionReward refund = refundList[i];
                    Club.MissionReward reward = itemList[i];

                    if (refund == null || reward == null)
                        continue;

                    itemList2.Add(new ItemUnitEx(refund.item.uID, refund.count));
                    itemList2.Add(new ItemUnitEx(reward.item.uID, reward.count));
                }
                MessageItemBoxUI.OpenDialog(itemList2, null, null, MsgType.Ok, null, NotiType.Notification, Manage.Utility.GetString(955001));
                MainTopUI.RefreshMyMoney();
                // Requests the same club info as after a daily claim, which refreshes the club
                // panel.
                OnSend_R_CLUB_MISSION_INFO();
                break;
            case 1:
                // 해당 클럽이 존재하지 않는 경우
                MessageUI.Active(970234, -1, true, false, null, true);
                scene.sceneMgr.Change(MissionSubScene.Type.Lobby, false);
                break;
            case 2:
                //딜러 수가 비정상
                MessageUI.Active(953004, -1, true, false, null, true);
                break;
            default:
                MessageUI.Active(Manage.Utility.GetStringFormat(970093, result.server), -1, true, false, null, true);
                break;
        }
    }
	#endregion
}
