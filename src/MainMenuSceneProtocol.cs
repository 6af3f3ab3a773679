/*
 * Handles the main menu's network traffic. Initialize binds to a MainMenuScene and installs
 * OnRecvMessage as the network receive callback, and Destroy restores
 * GlobalProtocol.OnRecvMessage, so the two calls bracket the scene's lifetime. OnRecvMessage
 * handles hot-time, daily attendance, daily gift, comeback attendance and comeback mission
 * replies, and forwards any other type to the global handler. Most handlers parse through
 * Net.GProtocol, update UserBase singleton data and the DailyCheckBox, then call the scene's
 * Adjust_ methods while a scene is still bound.
 */
using System.Collections.Generic;

using UnityEngine;


// 메인메뉴에 대한 프로토콜 담당자
public class MainMenuSceneProtocol : IProtocol
{
    /// <summary>
    /// Null after Destroy or a failed Initialize. Handlers check it before calling back so a late
    /// reply does not touch a torn-down scene.
    /// </summary>
    MainMenuScene 		scene 		{ get; set; }
	/// <summary>
	/// Looks up the singleton on every access rather than storing it.
	/// </summary>
	NetworkManager 		netMgr 		{ get { return Singleton<NetworkManager>.Inst; } }

    public bool Initialize(IScene obj)
    {
        // Any object that is not a MainMenuScene gives null here. An error is then logged and
        // false is returned without installing the receive callback.
        scene = obj as MainMenuScene;
        if(null == scene)
        {
            Debug.LogError("[PROTOCOL] menu scene object failed!");
            return false;
        }
        netMgr.CallBackRecv(OnRecvMessage);
        return true;
    }

    public void Destroy()
    {
        scene = null;
		// Reinstalls the global handler so replies after the menu closes still get processed.
		netMgr.CallBackRecv(GlobalProtocol.OnRecvMessage);
    }
    public void OnRecvMessage(PROTOCOL_TYPE pType, PacketRead reader)
    {
		switch (pType)
		{
			case PROTOCOL_TYPE.A_HOTTIME_INFO						: OnRecv_A_HOTTIME_INFO(reader); break;
			case PROTOCOL_TYPE.A_DAILY_UPDATE_ATTENDANCE			: OnRecv_A_DAILY_UPDATE_ATTENDANCE(reader); break;
			case PROTOCOL_TYPE.A_DAILY_GIFT_ADD						: OnRecv_A_DAILY_GIFT_ADD(reader); break;
			case PROTOCOL_TYPE.A_DAILY_UPDATE_COMEBACK				: OnRecv_A_DAILY_UPDATE_COMEBACK(reader);			break;
			case PROTOCOL_TYPE.A_COMEBACK_MISSION_REWARD			: OnRecv_A_COMEBACK_MISSION_REWARD(reader);			break;

			// Reply types this class does not handle fall through to the global handler unchanged.
			default: GlobalProtocol.OnRecvMessage(pType, reader); break;
		}
    }
	
	//-------------------------------------------------------------------
	public void OnSend_R_HOTTIME_INFO()
	{
		// If the lock fails, the method returns before showing the waiting UI or sending anything.
		if(!Packet.Lock(PROTOCOL_TYPE.R_HOTTIME_INFO)) return;

		WaitingUI.Active(true);
		var packet = netMgr.PacketEx(PROTOCOL_TYPE.R_HOTTIME_INFO);
		packet.SendPacketEx(false);
	}
	
    void OnRecv_A_HOTTIME_INFO(PacketRead reader)
    {
		// The lock and waiting UI are released as soon as the reply arrives, before any field is
		// read.
		Packet.Unlock(PROTOCOL_TYPE.R_HOTTIME_INFO);
		WaitingUI.Active(false);

        List<HotTimeEvent> lstEvent = new List<HotTimeEvent>();

        // Reply layout: one leading byte, then an event-count byte, then 11 bytes per event (byte,
        // byte, int32, byte, int32). For example, an event count of 2 consumes 22 bytes.
        byte count = reader.ReadByte();
        byte eventCount = reader.ReadByte();

        for(	int i = 0 ; i < eventCount	; i++)
        {
            HotTimeEvent evt = new HotTimeEvent();
            evt.btMode					= reader.ReadByte();
            evt.btDetail				= reader.ReadByte();
            evt.nExpireTime				= reader.ReadInt32();
            evt.btType					= reader.ReadByte();
            evt.nValue					= reader.ReadInt32();
            lstEvent.Add(evt);
        }

        // Period entries follow the events. Each is 28 bytes (int32, two bytes, int32, two bytes,
        // four int32), and both kinds go into the same list.
        byte periodCount = reader.ReadByte();
        for(	int i = 0 ; i < periodCount	; i++)
        {
            HotTimeEvent evt = new HotTimeEvent();
            evt.nSeq					= reader.ReadInt32();
            evt.btMode					= reader.ReadByte();
            evt.btDetail				= reader.ReadByte();
            evt.nExpireTime				= reader.ReadInt32();
            evt.btType					= reader.ReadByte();
            evt.btPlayType				= reader.ReadByte();
            evt.nPlayCount				= reader.ReadInt32();
            evt.nMaxCount				= reader.ReadInt32();
            evt.nItemUID				= reader.ReadInt32();
            evt.nItemCount				= reader.ReadInt32();
            lstEvent.Add(evt);
        }
		
        if(lstEvent.Count == 0) return;
    }
	//-------------------------------------------------------------------
	void OnSend_R_DAILY_UPDATE_ATTENDANCE()
	{
		Net.GProtocol.OnSend_R_DAILY_UPDATE_ATTENDANCE();
	}
	
    void OnRecv_A_DAILY_UPDATE_ATTENDANCE(PacketRead reader)
    {
		byte bTerm			= 0;
		byte bLoginCount	= 0;
		byte bMarksLength	= 0;
		
		byte count			= 0;

		// Net.GProtocol parses the reply and fills term, login count, marks length and count
		// through ref parameters.
		Message msg = Net.GProtocol.OnRecv_A_DAILY_UPDATE_ATTENDANCE(reader, ref bTerm, ref bLoginCount, ref bMarksLength, ref count);
		// The table row for term and login count, and its item, must all exist. If any is missing,
		// the method returns before UserBase is changed.
		if(msg.isOK)
		{
			var gDailyTable = DailyGiftTBL.GetDataList(bTerm);
			if (gDailyTable == null)
			{
				return;
			}

			var gDaily = gDailyTable.GetData(bLoginCount);
			if (gDaily == null)
			{
				return;
			}

			var itemData = ItemTBL.GetData(gDaily.nItemUID);
			if(itemData == null)
			{
				return;				
			}

			Singleton<UserBase>.Inst.dailyData.SetAttendanceTerm(bTerm);
			Singleton<UserBase>.Inst.dailyData.SetLogintCount(bLoginCount);
			
			// The continuous-attendance record takes the count together with the marks length from
			// the same reply.
			Singleton<UserBase>.Inst.continueDailyData.SetContinueAttend(count, bMarksLength);
			var continueGiftData = Singleton<UserBase>.Inst.continueDailyData.GetGiftItem();

			DailyCheckBox.Adjust_CheckElement(bLoginCount, bMarksLength);

			// The UI refresh is skipped when the scene has already been destroyed.
			if (null != scene)
			{
				scene.Adjust_ContinueCheck();
				scene.Adjust_UserProperty();
			}
		}
    }

	//-------------------------------------------------------------------	
	void OnSend_R_DAILY_GIFT_ADD()
	{
		Net.GProtocol.OnSend_R_DAILY_GIFT_ADD();
	}
	void OnRecv_A_DAILY_GIFT_ADD(PacketRead reader)
	{
		byte bTerm			= 0;
		byte bLoginCount	= 0;
		long winningResult	= 0L;

		Message msg = Net.GProtocol.OnRecv_A_DAILY_GIFT_ADD(reader, ref bTerm, ref bLoginCount, ref winningResult);
		if(msg.isOK)
		{
			// The login count and money display are updated before the table checks, so they
			// change even when a lookup below returns early.
			Singleton<UserBase>.Inst.dailyData.SetLogintCount(bLoginCount);
			MainTopUI.RefreshMyMoney();

			var gDailyTable = DailyGiftTBL.GetDataList(bTerm);
			if (gDailyTable == null)
			{
				return;
			}

			var gDaily = gDailyTable.GetData(bLoginCount);
			if (gDaily == null)
			{
				return;
			}

			var itemData = ItemTBL.GetData(gDaily.nItemUID);
			if(itemData == null)
			{
				return;
			}
				
			string msg2 = string.Format(Manage.Utility.GetString(936027), bLoginCount);

            // Marks the new login count in the daily check box, with 0 as the second argument
            // here.
            DailyCheckBox.Adjust_CheckElement(bLoginCount, 0);

			if (null != scene)
			{
				scene.Adjust_UserProperty();
			}
		}
		else
		{
			// A failed reply shows MessageUI notice 936026 instead of updating state.
			MessageUI.Active(936026, 2f, true, false, null, true);
		}
	}
	
    // 복귀형 유저 출석체크 보상 요청.
	void OnSend_R_DAILY_UPDATE_COMEBACK()
	{
		Net.GProtocol.OnSend_R_DAILY_UPDATE_COMEBACK();;
	}

    // 복귀형 유저 출석체크 로그인 보상 갯수리턴
    void OnRecv_A_DAILY_UPDATE_COMEBACK(PacketRead reader)
    {
		byte day = 0;
		int itemUID = 0;
		int itemCount = 0;

		Message msg = Net.GProtocol.OnRecv_A_DAILY_UPDATE_COMEBACK(reader, ref day, ref itemUID, ref itemCount);
		// Only server code 0 applies the reward. Codes 4 and 100, like any other value, change
		// nothing.
		switch(msg.server)
		{
			case 0:
			{
				// A missing item row aborts before the new-user data is touched.
				var itemData = ItemTBL.GetData(itemUID);
				if(itemData == null)
				{
					return;				
				}

                // The reply's day is stored as both the login count and the received count.
                Singleton<UserBase>.Inst.newDailyData.SetLoginCount(day);
                Singleton<UserBase>.Inst.newDailyData.SetAttendRecvCount(day);

                DailyCheckBox.Adjust_CheckElement(day, 0);

                //로그
                OnSendLogRecvCombackGift(Singleton<UserBase>.Inst.newDailyData.term, Singleton<UserBase>.Inst.newDailyData.userCase, day);

                if (null != scene)
				{
					scene.Adjust_MoneyInfo();
				}
			}
			break;
			
			case 4:
			{
			}
			break;
			
			case 100:
            {
            }
			break;
		}
    }

    /// <summary>
    /// 복귀형 출석체크 보상 로그
    /// </summary>
    public void OnSendLogRecvCombackGift(int term, int userCase, int day)
    {
        // InitPrevExchange runs before the log is sent. Only the NEW and RETURN user cases send a
        // log; any other case sends none.
        Singleton<UserBase>.Inst.InitPrevExchange();

        switch((NewDailyData.UserCase)userCase)
        { 
            case NewDailyData.UserCase.NEW:
                Log.LogSystem.OnSend_ItemGet_NewbeDailyCheck_Log(day);
            break;
            case NewDailyData.UserCase.RETURN:
                Log.LogSystem.OnSend_ItemGet_ReturnDailyCheck_Log(day);
            break;
        }
    }

    void OnRecv_A_COMEBACK_MISSION_REWARD(PacketRead reader)
    {
	    ItemUnitEx tempItem = null;
        // tempItem is filled by the parse through its ref parameter.
        Message msg = Net.GProtocol.OnRecv_A_COMEBACK_MISSION_REWARD(reader, ref tempItem);
        if (msg.isOK)
        {
            // The dialog text is chosen by user case, with the current mission stage formatted in.
            // Only NEW and RETURN open a dialog.
            switch(Singleton<UserBase>.Inst.newDailyData.userCase)
            {
                case (int)NewDailyData.UserCase.NEW:
                {
                    string msgText = string.Format(Manage.Utility.GetString(936036), Singleton<UserBase>.Inst.newDailyData.mission_Current, Manage.Utility.GetString(936003));
                    MessageItemBoxExUI.OpenDialog(MessageItemBoxExUI.TYPE.Item,
                                                    tempItem.itemID,
                                                    tempItem.itemCount,
                                                    MsgType.Ok,                                                            
                                                    null,
                                                    NotiType.Notification,
                                                    null,
											        msgText);
                }
                break;
                case (int)NewDailyData.UserCase.RETURN:
                {
                    string msgText = string.Format(Manage.Utility.GetString(936036), Singleton<UserBase>.Inst.newDailyData.mission_Current, Manage.Utility.GetString(936031));
                    MessageItemBoxExUI.OpenDialog(MessageItemBoxExUI.TYPE.Item,
                                                    tempItem.itemID,
                                                    tempItem.itemCount,
                                                    MsgType.Ok,                                                            
                                                    null,
                                                    NotiType.Notification,
                                                    null,
											        msgText);
                }
                break;
            }
                        
            if (null != scene)
			{
				scene.Adjust_MoneyInfo();
			}
                        
           // The daily check box is updated with the current mission and received count after the
           // money refresh.
           DailyCheckBox.Adjust_NewDailyMission(Singleton<UserBase>.Inst.newDailyData.mission_Current, Singleton<UserBase>.Inst.newDailyData.mission_RecvCount);

            //로그
            int term = Singleton<UserBase>.Inst.newDailyData.term;
            int userCase = Singleton<UserBase>.Inst.newDailyData.userCase;
            int missionStage = Singleton<UserBase>.Inst.newDailyData.mission_Current;

            // The log uses the term, user case and stage read after the reply has been applied.
            WriteLogRecvComebackMissionReward(term, userCase, missionStage);
		}
    }


    /// <summary>
    /// 복귀형 유저 미션 보상 획득 로그쓰기
    /// </summary>
    void WriteLogRecvComebackMissionReward(int term, int userCase, int missionStage)
    {
        // Looks up the mission row by term, user case and stage. If none is found, an error is
        // logged, the waiting UI is hidden, and no log is sent.
        NewDailyMissionTBLData miTblData = Singleton<NewDailyMissionTBL>.Inst.GetData(term, userCase, missionStage);
        if (miTblData == null)
        {
            Debug.LogError("DataGlobal::OnRecv_A_ADAPTMISSION_REWARD()__Failed_RecvMissionReward");
            WaitingUI.Active(false);
            return;
        }

        Singleton<UserBase>.Inst.InitPrevExchange();

        //로그
        switch ((NewDailyData.UserCase)userCase)
        {
            // The log sends the table row's own UID and mission stage, not the raw arguments.
            case NewDailyData.UserCase.NEW: Log.LogSystem.OnSend_MissionComplete_Newbe_Log(miTblData.nUID, miTblData.nMission_Stage); break;
            case NewDailyData.UserCase.RETURN: Log.LogSystem.OnSend_MissionComplete_Return_Log(miTblData.nUID, miTblData.nMission_Stage); break;
        }
    }
}
