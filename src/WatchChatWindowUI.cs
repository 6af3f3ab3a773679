/*
 * Queues received chat lines and shows them one at a time. Apply enqueues a line. Each Update
 * after the timer expires shows the next queued line with a 2.5 second timer, or hides the window
 * when the queue is empty. A line whose team name matches the local user's also schedules
 * onFinishMyChat.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Collections;

public class WatchChatWindowUI : UIBase 
{
	/// <summary>
	/// Pairs a chat entry with the sender's team name for the queue.
	/// </summary>
	public class WatchChatInfo
	{
		public WatchChatData chatData { get; private set; }
		public string	teamName { get; private set; }

		public WatchChatInfo(WatchChatData data, string name)
		{
			chatData = data;
			teamName = name;
		}
	}

	[SerializeField]	
	UILabel label_Chat;
	[SerializeField]
	UISprite sprite_Mask;

	Queue<WatchChatInfo> que;
	public Action onFinishMyChat;

	private ExpireTimer	timer;
	/// <summary>
	/// Write-only. Assigning a value activates the expire timer with that duration.
	/// </summary>
	private float time	{ set { timer.Active( value ); } }

	public WatchChatWindowUI()
	{
		// The queue is created in the constructor, so Apply works before Init.
		que = new Queue<WatchChatInfo>();
	}

	public override void Init()
	{
		base.Init();
		UIUtil.SetActive( sprite_Mask, false );
	}

	public void Update()
	{
		// Nothing changes until the current line's timer has expired.
		if ( false == timer.isExpire )
			return;

		if ( 0 < que.Count ) 
		{
			ShowChat();
		} 
		else 
		{
			SetActiveChatUI(false);
		}
	}

	public void	Apply( WatchChatData data, string teamName )
	{
		// Null data is ignored and never queued.
		if ( null != data ) 
		{
			WatchChatInfo info = new WatchChatInfo( data, teamName);
			que.Enqueue( info );
		}
	}

	public void ShowChat()
	{
		if ( que.Count <= 0 ) 
			return;

		WatchChatInfo info = que.Peek ();
		if ( null != info) 
		{
			// The timer is set before the Invoke below, which reads its totalSeconds.
			time = 2.5f;
			SetChatUI ( info );
			if ( true == IsMyUserName(info.teamName) ) 
			{
				// The delay is the timer's totalSeconds multiplied by Time.timeScale.
				Invoke( "OnFinishMyChat", (float)(timer.totalSeconds * Time.timeScale) );
			}
			// The line is dequeued only after it is shown, so the Peek above and this Dequeue
			// refer to the same entry.
			que.Dequeue ();
		}

	}

	void SetChatUI( WatchChatInfo info )
	{
		if ( null == info )
			return;

		SetActiveChatUI ( true );
		// NGUI color tags show the team name and the message text in two different colors.
		UIUtil.SetLabel ( label_Chat, string.Format ( "[ff7e00]({0})       [ffffff]{1}",info.teamName, info.chatData.text  ));
	}

	void SetActiveChatUI( bool isActive )
	{
		UIUtil.SetActive ( sprite_Mask, isActive );
		UIUtil.SetActive ( label_Chat, isActive );
	}

	bool IsMyUserName(string name)
	{		
		// Ordinal comparison with the local user's team name is what marks a line as the player's
		// own.
		return string.Equals ( name, Singleton<UserBase>.Inst.TeamName );
	}

	void OnFinishMyChat()
	{
		if (null != onFinishMyChat)
			onFinishMyChat ();
	}
}
