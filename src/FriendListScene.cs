/*
 * Drives the accepted-friends tab of the friend scene. On entry it activates the list UI, binds
 * the UI's callbacks to this scene's handlers and fills the list. Button actions come in from the
 * UI and become requests through sceneProtocol or the global DataGlobalProtocol. The public
 * Receive/Send methods take a result list from their caller, redraw every row and show a notice
 * box. Enter must run before Apply or any of those methods, since they use the ui field it sets.
 */
using System.Collections.Generic;

public class FriendListScene : FriendSubScene
{
	FriendListSceneUI			ui;

	public FriendListScene( FriendScene root ) : base(root, Type.List ) { }

	public override void	Enter()
	{
		base.Enter();

		// The as-cast yields null rather than throwing if the returned UI is not a
		// FriendListSceneUI, and in that case no callback is wired.
		ui = sceneUI.ActiveUI(FriendSubScene.Type.List) as FriendListSceneUI;

		if(ui != null)
		{
			ui.match						= OnMatchStart;
			ui.onSend						= OnSend;
			ui.onReceive					= OnReceive;
			ui.onInvite						= OnInvite;
			ui.onReceiveAll					= OnReceiveAll;
			ui.onReward						= OnReward;
			ui.onSendAll					= OnSendAll;
			ui.onRefresh					= OnRefresh;
			ui.onUserLineupView				= OnUserLineupView;
			ui.onVersusDetailView			= OnVersusDetailView;
		}
		// Builds the rows from the friend manager's accepted list. It runs after the wiring above
		// so the handlers are in place before any row can be pressed.
		Apply();

		scene.RefreshFriendCount();
	}
	public override void	Exit()
	{
		// Deactivates this tab's UI before the base exit runs.
		sceneUI.InActiveUI(FriendSubScene.Type.List);

		base.Exit();
	}

	public	void Apply()
	{
		ui.Apply();
	}

	public void OnMatchStart( int index )
	{
		// Looks the friend up in the accepted list by the index the row reported. A missing entry
		// trips an assert and no invite is sent.
		FriendData data = Singleton<FriendManager>.Inst.GetFriend(FriendType.Accept, index);

		if(data == null)
		{
			App.Utility.Assert(false);
			return;
		}

		Singleton<DataGlobalProtocol>.Inst.OnSend_R_EXERCISE_INVITE_SEND(data.friendIndex, data.friendName);
	}

	public void OnSend(FriendData data)
	{

		// A single friend is wrapped in a one-element list so the same send request serves both
		// this method and OnSendAll.
		List<FriendData> list = new List<FriendData>();
		list.Add(data);
		sceneProtocol.OnSend_R_FRIEND_SEND_MILEAGE(list);
	}

	public void OnRefresh()
	{
		sceneProtocol.OnSend_R_FRIEND_LIST();
	}
	public void OnReceive(FriendData data)
	{
		List<FriendData> list = new List<FriendData>();
		list.Add(data);
		sceneProtocol.OnSend_R_FRIEND_RECV_MILEAGE(list);
	}

	public void OnInvite(FriendData data)
	{
		sceneProtocol.OnSend_R_CLUB_INVITE_SEND(data.friendName);
	}

	public void OnSendAll()
	{
		// Collects only accepted friends whose isSendOK flag is set. For example, with 5 friends
		// of which 2 are flagged, the request carries those 2.
		FriendList			list	= Singleton<FriendManager>.Inst.GetFriends(FriendType.Accept);
		List<FriendData>	glist	= new List<FriendData>();
		for(int i = 0; i < list.friendCount; ++ i)
		{
			if(list[i].isSendOK == true)
				glist.Add(list[i]);
		}

		// With no eligible friend a notice box opens and no request goes out.
		if(glist.Count == 0)
		{
			MessageBoxUI.Open(MsgType.Ok, null, NotiType.Notification, null, Manage.Utility.GetString(961030), null, null);
			return;
		}

		sceneProtocol.OnSend_R_FRIEND_SEND_MILEAGE(glist);
	}

	public void OnReceiveAll()
	{
		// Mirrors OnSendAll, but filters on isRecvOK and sends the receive request.
		FriendList			list	= Singleton<FriendManager>.Inst.GetFriends(FriendType.Accept);
		List<FriendData>	glist	= new List<FriendData>();
		for(int i = 0; i < list.friendCount; ++ i)
		{
			if(list[i].isRecvOK == true)
				glist.Add(list[i]);
		}

		if(glist.Count == 0)
		{
			MessageBoxUI.Open(MsgType.Ok, null, NotiType.Notification, null, Manage.Utility.GetString(961029), null, null);
			return;
		}

		sceneProtocol.OnSend_R_FRIEND_RECV_MILEAGE(glist);
	}

	public void OnReward()
	{
		sceneProtocol.OnSend_R_FRIEND_REWARD();
	}

	public void ReceiveMileage(List<FriendData> dataList, int nRecvCount)
	{
		// Rows are redrawn before the notice so the list behind the box already shows the new
		// state.
		ui.Refresh();

		string		msg	= null;
		// One entry gets a message built here around the friend's name. More than one uses a
		// localized format string that takes the count. An empty list matches neither branch, so
		// the box opens with a null message.
		if(dataList.Count == 1)
		{
			// The name is read from the friend manager's accepted list by the entry's friendIndex,
			// not from the passed entry itself.
			FriendData data = Singleton<FriendManager>.Inst.GetFriend(FriendType.Accept, dataList[0].friendIndex);
			// The red colour string sits in square brackets, the form NGUI labels read as a colour
			// code. The tail shows nRecvCount over the FriendGiftGiveMax table value, so 3 and 10
			// give "( 3/10 )".
			msg = string.Format("{0}{1}\n[{2}]{3} ( {4}/{5} )",
			                    CustomColor.Color_20.ToString(data.friendName), Manage.Utility.GetString(961025), CustomColor.ETC_Red.ToString(),
			                    Manage.Utility.GetString(961026), nRecvCount, GameCommonTBL.GetData(GameCommonData.FriendGiftGiveMax));
		}
		else if(1 < dataList.Count)
		{
			// The format string receives seven arguments: the count twice, two strings, the red
			// colour, nRecvCount and the maximum. Which of them appear depends on that string.
			msg = string.Format(Manage.Utility.GetString(961024), dataList.Count, Manage.Utility.GetString(961027),
			                    dataList.Count, Manage.Utility.GetString(961028), CustomColor.ETC_Red.ToString(), nRecvCount, GameCommonTBL.GetData(GameCommonData.FriendGiftGiveMax));
		}

		MessageBoxUI.Open(MsgType.Ok, null, NotiType.Notification, null, msg, null, null);
	}

	public void ReceiveSendMileage(List<FriendData> dataList, int nRecvCount)
	{
		// Same layout as ReceiveMileage but with the send-side strings. The tail still comes from
		// nRecvCount and FriendGiftGiveMax.
		ui.Refresh();
		
		string		msg	= null;
		if(dataList.Count == 1)
		{
			FriendData data = Singleton<FriendManager>.Inst.GetFriend(FriendType.Accept, dataList[0].friendIndex);
			msg = string.Format("{0}{1}\n[{2}]{3} ( {4}/{5} )",
			                    CustomColor.Color_20.ToString(data.friendName), Manage.Utility.GetString(961038), CustomColor.ETC_Red.ToString(),
			                    Manage.Utility.GetString(961039), nRecvCount, GameCommonTBL.GetData(GameCommonData.FriendGiftGiveMax));
		}
		else if(1 < dataList.Count)
		{
			msg = string.Format(Manage.Utility.GetString(961040), dataList.Count, Manage.Utility.GetString(961041),
			                    dataList.Count, Manage.Utility.GetString(961028), CustomColor.ETC_Red.ToString(), nRecvCount, GameCommonTBL.GetData(GameCommonData.FriendGiftGiveMax));
		}
		
		MessageBoxUI.Open(MsgType.Ok, null, NotiType.Notification, null, msg, null, null);
	}

	public void ReceiveFriendShipPoint(List<FriendData> dataList, long changeValue, int nRecvCount)
	{
		ui.Refresh();
		
		string		msg	= null;
		if(dataList.Count == 1)
		{
			FriendData data = Singleton<FriendManager>.Inst.GetFriend(FriendType.Accept, dataList[0].friendIndex);
			// Like ReceiveMileage, except that the changed point amount is placed between two
			// strings after the name.
			msg = string.Format("{0}{1}{2}{3}\n[{4}]{5} ( {6}/{7} )",
			                    CustomColor.Color_20.ToString(data.friendName), Manage.Utility.GetString(961068), changeValue.ToString(), Manage.Utility.GetString(961069), CustomColor.ETC_Red.ToString(),
			                    Manage.Utility.GetString(961026), nRecvCount, GameCommonTBL.GetData(GameCommonData.FriendGiftGiveMax));
		}
		else if(1 < dataList.Count)
		{
			// The multi-entry format gets the count once, followed by the amount. changeValue is
			// passed here as a boxed long, while the single-entry branch formats it with ToString.
			msg = string.Format(Manage.Utility.GetString(961024), dataList.Count, Manage.Utility.GetString(961072),changeValue,Manage.Utility.GetString(961069), CustomColor.ETC_Red.ToString(), nRecvCount, GameCommonTBL.GetData(GameCommonData.FriendGiftGiveMax));
		}
		
		MessageBoxUI.Open(MsgType.Ok, null, NotiType.Notification, null, msg, null, null);
	}

	/// <summary>
	/// Send-side counterpart of ReceiveFriendShipPoint; here changeValue is an int.
	/// </summary>
	public void SendFriendshipPoint(List<FriendData> dataList, int changeValue, int nRecvCount)
	{
		ui.Refresh();
		
		string		msg	= null;
		if(dataList.Count == 1)
		{
			FriendData data = Singleton<FriendManager>.Inst.GetFriend(FriendType.Accept, dataList[0].friendIndex);
			msg = string.Format("{0}{1}{2}{3}\n[{4}]{5} ( {6}/{7} )",
			                    CustomColor.Color_20.ToString(data.friendName), Manage.Utility.GetString(961070), changeValue.ToString(),Manage.Utility.GetString(961069), CustomColor.ETC_Red.ToString(),
			                    Manage.Utility.GetString(961039), nRecvCount, GameCommonTBL.GetData(GameCommonData.FriendGiftGiveMax));
		}
		else if(1 < dataList.Count)
		{
			msg = string.Format(Manage.Utility.GetString(961040), dataList.Count, Manage.Utility.GetString(961073),changeValue.ToString(),Manage.Utility.GetString(961069),
			                    CustomColor.ETC_Red.ToString(), nRecvCount, GameCommonTBL.GetData(GameCommonData.FriendGiftGiveMax));
		}
		
		MessageBoxUI.Open(MsgType.Ok, null, NotiType.Notification, null, msg, null, null);
	}

	void OnUserLineupView(int userIndex, byte division, bool bFriend)
	{
		// The row's division is lowered by one before the request, so 3 becomes 2. The subtraction
		// runs in int and the result is cast back to byte.
		Singleton<DataGlobalProtocol>.Inst.OnSend_R_USER_LINEUP(userIndex, (byte)(division - 1), true, LineupView.ContentsType.UserView);
	}

	void OnVersusDetailView(int userIndex, byte division)
	{
		// Applies the same division shift as OnUserLineupView.
		Singleton<DataGlobalProtocol>.Inst.OnSend_R_VERSUS_DETAIL_VIEW(userIndex, (byte)(division - 1));
	}
}
