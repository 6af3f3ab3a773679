/*
 * Drives the club occupy main sub-scene. Enter activates its UI, wires the UI's callbacks to the
 * handlers here and hides it, then Initialize resets the selection and Refresh shows it again.
 * Most handlers only send requests through sceneProtocol. Refresh, Refresh_Stadium and
 * OnOpenSituation are public entry points for updating the view. setInfo is read from the
 * sub-scene UI, so it is null before Enter and after Exit. Submitting checks the member's
 * authority and may confirm a CP cost, and entering the field may first offer to resume a match.
 */
using System;
using UnityEngine;

using Club;


public class ClubOccupyMainScene : ClubSubScene
{
	public ClubOccupyMainSceneUI subSceneUI{ get; private set; }

	OccupyManager occupyMgr { get{ return clubMgr.occupyMgr; } }
	OccupyState state { get{ return occupyMgr.state; } }

	/// <summary>
	/// Null without a UI, so Initialize and OnCheckMoveByClubMain rely on Enter having run.
	/// </summary>
	public ClubOccupyMain.SetInfo setInfo{ get{ return (null != subSceneUI ) ? subSceneUI.setInfo : null; } }
		
	public ClubOccupyMainScene(ClubScene root) : base(root, ClubSubScene.Type.OccupyMain)
	{
	}
	
	public override void Enter()
	{
		base.Enter();
		
		MainBottomUI.Active( MainBottomUI.Type.Default, Manage.Utility.GetString(970600) );
		
		subSceneUI = sceneUI.ActiveClubSceneUI<ClubOccupyMainSceneUI>( ClubSceneUI.UIType.OccupyMain );
		
		subSceneUI.Apply();
		subSceneUI.onClickStadium = OnClickStadium;
		subSceneUI.onClickSubmit = OnClickSubmit;
		subSceneUI.onClickEnterField = OnClickEnterField;
		subSceneUI.onClickSituation = OnClickSituation;
		subSceneUI.onClickRecord = OnClickRecord;
		subSceneUI.onClickChat = OnClickChat;
		
		subSceneUI.onMoveClubMain = OnCheckMoveByClubMain;
		
		// Kept hidden until Refresh, reached through Initialize, shows it again.
		UIUtil.SetActive( subSceneUI, false );
			
		Initialize();
	}
	
	public override void Execute()
	{
		base.Execute();
	}
	
	public override void Exit()
	{
		subSceneUI = null;

		if( null != sceneUI )
		{
			sceneUI.InactiveClubSceneUI<ClubOccupyMainSceneUI>( ClubSceneUI.UIType.OccupyMain );
		}
		
		base.Exit();
	}
	
	public override bool OnBack()
	{
		ClubInterface.OnMoveSubScene( ClubSceneState.Main );
		return true;
	}

	private bool Initialize()
	{
		// Selection 0 means nothing is chosen; OnClickSubmit rejects stadium ID 0 with a message.
		setInfo.SetSelectID(0);
		
		Refresh();
		
		return true;
	}
	
	public void Refresh()
	{
		if( null != sceneUI )
		{
			UIUtil.SetActive( subSceneUI, true );
			subSceneUI.Refresh();
		}
	}
	
	public void Refresh_Stadium( Occupy occupy )
	{
		if( null != sceneUI )
		{			
			subSceneUI.Refresh_Stadium( occupy );
		}
	}

	public void OnOccupyInfo()
	{
		sceneProtocol.OnSend_R_CLUB_OCCUPY_INFO();
	}
	
	public void OnClickStadium( int selectID )
	{
		sceneProtocol.OnSend_R_CLUB_OCCUPY_DETAIL( selectID );
	}

	public void OnClickSubmit(int stadiumID)
	{
		if( stadiumID == 0 )
		{
			MessageUI.Active( 970906, -1.0f, true);
			return;
		}
		
		int level = (int)clubMgr.myMemberInfo.authLevel;

		int cp = ClubOccupyDefineTBL.GetData( ClubOccupyDefine.Apply_CP );
		string moneyCPMsg = Manage.Utility.GetStringFormat(970696, Manage.Utility.GetMoneyText(cp, false));
		
		// Authority is checked against the member's level. Without it, a message is shown and
		// nothing is sent.
		bool isSubmitAuth = Club.Utility.IsAuth( ClubAuthority.isSubmitOccupy, (ClubMemberLevel)level );
		bool isUserOccupy = occupyMgr.IsUserOccupyBySelect( stadiumID );
		
		if( isSubmitAuth )
		{
			// A stadium the user already occupies is registered directly. Any other stadium first
			// asks the user to confirm the CP cost, and only OK sends the request.
			if( isUserOccupy)
			{
				sceneProtocol.OnSend_R_CLUB_OCCUPY_REGIST( stadiumID, level );
			}
			else
			{
				MessageBoxUI.Open( MsgType.OkCancel, moneyCPMsg, delegate( MsgID msgID )
				                  {
					if( msgID == MsgID.Ok )
					{
						sceneProtocol.OnSend_R_CLUB_OCCUPY_REGIST( stadiumID, level );       
					}
				}, NotiType.Question, null, null, null, -1, -1, -1, cp );
			}
		}
		else
		{
			MessageUI.Active( 970804, -1.0f, true );
		}
	}
	
	public void OnClickEnterField( int stadiumID )
	{
		// When a match can be resumed, OK reloads it for the submitted stadium and Cancel does
		// nothing. Otherwise the scene moves straight to the field.
		if( clubMgr.occupyMgr.IsResume() )
		{
			MessageBoxUI.Open( MsgType.OkCancel, 970699, delegate( MsgID msgID )
			{
				if( msgID == MsgID.Ok )
				{
					if( null != occupyMgr.myClub )
					{
						sceneProtocol.OnSend_R_CLUB_OCCUPY_MATCH_LOAD( occupyMgr.myClub.submitStadiumID );
					}
				}
			}, NotiType.Notification );
		}
		else
		{
			ClubInterface.OnMoveSubScene( ClubSceneState.OccupyField );
		}
	}
	
	public void OnClickSituation()
	{
		sceneProtocol.OnSend_R_CLUB_OCCUPY_PARTY_LIST();
	}
	
	public void OnOpenSituation()
	{
		ClubOccupySituationBoxUI.Actions actions = new ClubOccupySituationBoxUI.Actions();
		actions.onClickField = OnClickFieldDetail;
		actions.onClickRegist = OnClickFieldRegist;
		actions.onControl = OnControl;
		
		ClubOccupySituationBoxUI.Open( clubMgr.occupyMgr.myClub.fields, actions, 970854);
	}
	
	void OnClickFieldDetail( int fieldIdx )
	{
		sceneProtocol.OnSend_R_CLUB_OCCUPY_PARTY_DETAIL( fieldIdx );
	}
	
	void OnClickFieldRegist( int fieldIdx, int slotIdx )
	{
		sceneProtocol.OnSend_R_CLUB_OCCUPY_PARTY_REGIST( fieldIdx, slotIdx );
	}
	
	void OnControl( ClubMemberControllMenuType type, Club.OccupyUser user )
	{
		switch( type )
		{
		case ClubMemberControllMenuType.Detail:
			sceneProtocol.OnSend_R_CLUB_MEMBER_INFO( user.userKey );
			break;
			
		case ClubMemberControllMenuType.LineupView:
			Singleton<DataGlobalProtocol>.Inst.OnSend_R_USER_LINEUP( user.userKey, (byte)user.divisionNo, true, LineupView.ContentsType.UserView );
			break;			
			
		case ClubMemberControllMenuType.Occupy_Change:
			sceneProtocol.OnSend_R_CLUB_OCCUPY_CHANGE_SEND( user.fieldIdx, user.slotIdx );
			break;
			
		case ClubMemberControllMenuType.Occupy_ChangeCancel:
			sceneProtocol.OnSend_R_CLUB_OCCUPY_PARTY_CHANGE_CANCEL();
			break;
			
		case ClubMemberControllMenuType.Occupy_Confirm:
			// OK confirms the change and Cancel denies it; any other result sends nothing.
			MessageBoxUI.Open( MsgType.OkCancel, 970676, delegate( MsgID msgID )
			{
				if( msgID == MsgID.Ok )
				{
					sceneProtocol.OnSend_R_CLUB_OCCUPY_PARTY_CHANGE_CONFIRM();
				}
				else if( msgID == MsgID.Cancel )
				{
					sceneProtocol.OnSend_R_CLUB_OCCUPY_PARTY_CHANGE_DENY();
				}
			}, NotiType.Notification );
			break;
			
		case ClubMemberControllMenuType.Occupy_Cancel:
			sceneProtocol.OnSend_R_CLUB_OCCUPY_PARTY_REGIST_CANCLE();
			break;
		}
	}
	
	public void OnClickRecord()
	{
		ClubInterface.OnSendClubOccupyHistory();
	}

	public void OnClickChat()
	{
		ClubChatBoxUI.Open( new ClubChatBoxUI.SetInfo() { chattings = clubMgr.community.chatting } );
	}

	private void OnCheckMoveByClubMain()
	{
		// An ongoing user occupation while still in this sub-scene sends the user back to club
		// main. Otherwise the first expired occupy in the list does the same, and the return stops
		// the message from repeating.
		if( setInfo.userOccupy != null && setInfo.userOccupy.isIngOccupy && sceneType == ClubSubScene.Type.OccupyMain )
		{
//	공성전이 끝남. 클럽메인 씬으로 되돌아감
			MessageUI.Active( 970758, 3.0f, true );
			
			ClubInterface.OnMoveSubScene( ClubSceneState.Main );
		}
		else
		{
			foreach( Occupy info in setInfo.lstOccupy )
			{
				if( info.IsOccupyExpire() )
				{
					MessageUI.Active( 970758, 3.0f, true );

					ClubInterface.OnMoveSubScene( ClubSceneState.Main );

					return;
				}
			}
		}
	}
}
