/*
 * One preset chat icon. Apply stores a chat entry and shows its name, and a click reports the
 * entry's uID through onClickChat, but only while an entry is set.
 */
using UnityEngine;
using System;

public class WatchChatItemUI : UIBase {
	//==============================================================================================
	// MEMBERS
	//----------------------------------------------------------------------------------------------
	[SerializeField]
	UILabel			label_Name;

	public Action<int>	onClickChat;

	//==============================================================================================
	// PROPERTIES
	//----------------------------------------------------------------------------------------------
	public WatchChatData	chatData	{	get; private set; }	
	/// <summary>
	/// True when chatData is not null.
	/// </summary>
	public bool				isValid		{	get { return (false == (null == chatData)); } }
	
	//==============================================================================================
	// METHODS (UIBase)
	//----------------------------------------------------------------------------------------------
	public override void Init()
	{
		base.Init();
	}

	public void Apply( WatchChatData chatData )
	{
		// Stored even when null. That makes isValid false and leaves the label text unchanged.
		this.chatData = chatData;

		if ( null != chatData )
		{
			UIUtil.SetLabel( label_Name, chatData.name );
		}
	}

	public void OnClickChatIcon()
	{
		// Clicks are ignored when there is no handler or no entry.
		if (null != onClickChat && true == isValid)
			onClickChat(chatData.uID);
	}
}
