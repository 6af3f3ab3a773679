/*
 * Spectator chat panel. Init builds one pooled icon per chat-table entry under the grid and hooks
 * the chat window's own-message callback. Clicking an icon hides the group and the toggle button,
 * blocks sending and sends the ID through the game interface; OnMyChatFinish allows sending again.
 * ShowChat receives chat from the game interface and queues it in the chat window. isSituationUI,
 * set through SetChatButtonActive, also decides whether the toggle button may show.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class WatchChatUI : UIBase, Match.IGameStateUI
{
	//==============================================================================================
	// MANUAL
	//----------------------------------------------------------------------------------------------
	// 기존 채팅 delegate식 유지.
	//==============================================================================================
	
	//==============================================================================================
	// MEMBERS
	//----------------------------------------------------------------------------------------------
	public	Action										onOnOff;
	public	Action<int>									onClickChat;

	[SerializeField]
	UIButton											button_OnOff;
	[SerializeField]
	GameObject											goGroup;
	[SerializeField]
	UIGrid												grid;
	[SerializeField]
	UILabel												label_chat;
	[SerializeField]
	WatchChatWindowUI									watchChatWindowUI;
	/// <summary>
	/// Pool of icon objects. It is created in Init, so SetChatIcons and ClearPool require Init to
	/// have run.
	/// </summary>
	private	GameObjectPool								goPool;

	//==============================================================================================
	// PROPERTIES
	//----------------------------------------------------------------------------------------------
	Match.GameManager									gameMgr	{	get { return Match.Instance.gameMgr; } }
	Match.GameInfo										gameInfo	{	get { return gameMgr.gameInfo; } }

	bool												isOn {	get; set;	}
	bool												isEnableSend { get; set; }

	/// <summary>
	/// Set through SetChatButtonActive. When false, the toggle button stays hidden and the group is
	/// closed when a state is entered.
	/// </summary>
	bool												isSituationUI { get; set; }
	//==============================================================================================
	// METHODS (UIBase)
	//----------------------------------------------------------------------------------------------
	public override void Init()
	{
		base.Init();

		isOn				= false;
		isEnableSend		= true;
		isSituationUI		= true;

		// pool을 사용
		goPool 				= GameObjectPool.MakeComponent( gameObject, UIManager.LoadOBJ( new UIResc("Watch/WatchChatItemUI")), 10, 10);
		watchChatWindowUI.Init();
		// The window reports the end of the local player's own message here, which allows sending
		// again.
		watchChatWindowUI.onFinishMyChat = OnMyChatFinish;

		SetChatIcons();
	}

	void SetChatIcons()
	{
		// Existing icons are removed first, so rebuilding doesn't duplicate them. An empty or null
		// table leaves the grid empty.
		ClearPool();
		List<WatchChatData> chatDatas = WatchChatTBL.GetListDatas();
		if(null != chatDatas && 0 < chatDatas.Count )
		{
			foreach(WatchChatData chatData in chatDatas)
			{
				// Each entry gets an icon under the grid. Objects without a WatchChatItemUI are
				// added but not configured.
				GameObject go = goPool.AddChild(grid.gameObject);
				if(null != go)
				{
					WatchChatItemUI	chatIcon = go.GetComponent<WatchChatItemUI>();
					if(null != chatIcon)
					{
						chatIcon.Apply(chatData);
						chatIcon.onClickChat = OnClickChat;
					}
				}
			}
		}
	}

	public void SetChatButtonActive(bool isActive)
	{
		// Only stores the flag. It takes effect at the next OnMyChatFinish or state entry.
		isSituationUI	= isActive;
	}

	private void ClearPool()
	{
		goPool.Remove(grid.gameObject);
	}

	//==============================================================================================
	// METHODS (Event)
	//----------------------------------------------------------------------------------------------
	public	void	OnClickOnOff()
	{
		// Flips isOn and shows or hides the icon group to match.
		isOn	= isOn ? false : true;
		UIUtil.SetActive( goGroup, isOn );
	}	

	public void OnClickChat(int id)
	{
		// The toggle button stays hidden until OnMyChatFinish restores it.
		UIUtil.SetActive( goGroup, false );
		UIUtil.SetActive( button_OnOff, false );
		isEnableSend = false;

		gameMgr.gameInterface.OnSendChat( id );
	}

	public void OnMyChatFinish()
	{		
		isEnableSend = true;
		// After the own-message timeout, the button returns only if isSituationUI still allows it.
		UIUtil.SetActive( button_OnOff, isSituationUI );
	}

	//==============================================================================================
	// METHODS (Local)
	//----------------------------------------------------------------------------------------------
	public void ShowChat(object[] args)
	{
		if ( null == args)
			return;
		if ( args.Length <= 0 )
			return;

		// Expects the team name as a string at index 0 and the chat ID as an int at index 1; the
		// casts throw on other types. IDs not found in the table are ignored.
		string teamName	= (string)args[0];
		int chatID = (int)args[1];
		WatchChatData	chatData 	= WatchChatTBL.GetData( chatID );

		if ( chatData != null ) 
		{
			watchChatWindowUI.Apply( chatData, teamName );
		}
	}
	//==============================================================================================
	// 
	//----------------------------------------------------------------------------------------------
	//--------------------------------------------------------------------------------
	public void OnEnter( Match.StateType state )
	{
		SetActive(state);
	}

	//--------------------------------------------------------------------------------
	public void OnUpdate( Match.StateType state )
	{
	}

	//--------------------------------------------------------------------------------
	public void OnExit( Match.StateType state )
	{
	}

	//--------------------------------------------------------------------------------
	// State update callback
	//--------------------------------------------------------------------------------
	public void SetActive( Match.StateType state )
    {
		// Visible by default. The listed pre-play and information states hide the panel.
		bool	bActive	= true;

        switch ( state )
        {
            case Match.StateType.None:
            case Match.StateType.StartWait:
            case Match.StateType.Wait:
            case Match.StateType.MatchInfo:
            case Match.StateType.AttackLineupInfo:
            case Match.StateType.DefenseLineupInfo:
			case Match.StateType.BatterAdmission:
			case Match.StateType.PlayerStatusView:
                bActive = false;
                break;
        }

		SetActive(bActive);

		if ( bActive == true ) 
		{
			// The toggle button needs both no pending send and isSituationUI.
			UIUtil.SetActive( button_OnOff, isEnableSend && isSituationUI);

			if ( false == isSituationUI )
			{
				UIUtil.SetActive(goGroup, false);
			}
		}
    }
}
