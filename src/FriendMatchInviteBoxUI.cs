/*
 * Modal box shown while a match invitation is pending, counting down from 30 seconds. Open
 * activates and fills the box and stores the cancel callback. When time runs out, the player
 * cancels or the UI is shut, OnCancel fires that callback once and hides the box. Close clears the
 * callback before hiding, so nothing fires.
 */
using System;
using UnityEngine;

public class FriendMatchInviteBoxUI : UIBase
{
	[SerializeField]
	UILabel					label				= null;
	[SerializeField]
	UILabel					label_timer			= null;
	[SerializeField]
	UILabel					label_invite		= null;
	[SerializeField]
	UIProgressBar			slier_timer			= null;

	public	Action			onCancel			= null;

	float					InviteTime = 30.0f;

	public static FriendMatchInviteBoxUI	Open(string name, Action onCancel)
	{
		FriendMatchInviteBoxUI	ui	= MainUI.ActiveUI<FriendMatchInviteBoxUI>(UI.FriendMatchInviteBoxUI, new UIResc("Friend/FriendMatchInviteBoxUI"), true);
		
		if(ui != null)
		{
			ui.Apply(name);
			ui.onCancel		= onCancel;
		}
		
		return	ui;
	}

	public static void	Close()
	{
		FriendMatchInviteBoxUI	ui	= MainUI.GetUI<FriendMatchInviteBoxUI>(UI.FriendMatchInviteBoxUI);
		
		if(ui != null)
		{
			ui.onCancel		= null;
			ui.SetActive(false);
		}
	}
	
	public override void	Init()
	{
		base.Init();
		UIUtil.SetLabel(label, 912212);
	}
	
	public override  void	Clear()
	{
		onCancel		= null;
		
		base.Clear();
	}

	public override bool	Shuts()
	{
		// Shutting the box goes through the same cancel path, then returns true.
		OnCancel();

		return true;
	}

	void		Apply(string name)
	{
		// Each Open restarts the countdown and refills the bar.
		InviteTime = 30.0f;

		UIUtil.SetLabel(label_timer, ((int)InviteTime).ToString() );
		UIUtil.SetLabel(label_invite, Manage.Utility.GetStringFormat(912213, new object[] { name }) );

		slier_timer.value	= 1.0f;
	}

	void		Update()
	{
		// For example, after 12.4 s the time is 17.6, the label reads 17 and the bar sits at about
		// 0.587.
		InviteTime -= Time.deltaTime;

		if(InviteTime <= 0.0f)
		{
			// Expiry reuses the cancel path, so it runs the callback and hides the box.
			OnCancel();
		}
		UIUtil.SetLabel(label_timer, ((int)InviteTime).ToString() );
		slier_timer.value	= InviteTime/30.0f;
	}

	public void		OnCancel()
	{
		if(onCancel != null)
		{
			onCancel();
			// The callback is cleared after the call so it runs at most once. The cancel sound
			// plays only when a callback was present.
			onCancel = null;
			AppSound.PlayUISound(UIEffectSound.Cancel);
		}

		SetActive(false);
	}
}
//end of class	FriendMatchInviteBoxUI
