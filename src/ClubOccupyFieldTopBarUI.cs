/*
 * Shows the top bar: week number, title, a countdown for the running occupy timer, and a chat
 * button. Apply stores the timer and fills the labels. Update then redraws the countdown every
 * frame, and once the timer reports expiry it drops the timer, shows a 3-second message and
 * returns to the club main sub-scene. Apply_Result fills the same labels without a timer, writing
 * a stadium name into the countdown label.
 */
using UnityEngine;
using System;

public class ClubOccupyFieldTopBarUI :  UIBase
{
	[SerializeField]
	private UIButton button_Chat;
	[SerializeField]
	private UILabel label_Date;
	[SerializeField]
	private UILabel label_Title;
	[SerializeField]
	private UILabel label_Timer;

	public Action onClickChat;	

	public Club.OccupyTimer ingTimer;

	public override void Init()
	{
		base.Init();
	}
	
	public override void Clear()
	{
		base.Clear();
	}

	void Update()
	{
		if( ingTimer != null )
		{
			SetTimer();
			// ingTimer is cleared on expiry, so this branch runs once per timer.
			if( ingTimer.isExpire == true )
			{
				ingTimer = null;

				MessageUI.Active( 970853, 3.0f, true );

				ClubInterface.OnMoveSubScene( ClubSceneState.Main );
			}
		}
	}

	public void Apply( int weeklyIdx, int titleID, Club.OccupyTimer timer)
	{
		// Storing the timer here is what switches on the per-frame countdown in Update; a null
		// timer switches it off.
		ingTimer = timer;

		UIUtil.SetButton( button_Chat, true, Manage.Utility.GetString(970108) );
		
		SetWeekly( weeklyIdx );
		
		SetTitle( titleID );
		
		SetTimer();
	}
	
	/// <summary>
	/// Redraws the countdown on demand, in addition to the redraw Update does each frame.
	/// </summary>
	public void Refresh()
	{
		SetTimer();
	}
	
	
	private void SetTimer()
	{
		string timerString = Club.Utility.ToExpireTimerString( ingTimer );
		
		UIUtil.SetLabel( label_Timer, Manage.Utility.GetStringFormat(970647, timerString) );
	}
	
	public void Apply_Result( int weeklyIdx, int titleID, int stadiumID )
	{
		SetWeekly( weeklyIdx );
		
		SetTitle( titleID );
		
		SetStadium( stadiumID );
	}
	
	public void SetWeekly(int weeklyIdx)
	{
		UIUtil.SetLabel( label_Date, Manage.Utility.GetStringFormat(970626, weeklyIdx) );
	}
	
	
	public void SetTitle(int titleID)
	{
		UIUtil.SetLabel( label_Title, Manage.Utility.GetString(titleID) );
	}

	
	
	public void SetStadium(int stadiumID)
	{
		UIUtil.SetLabel( label_Timer, Club.Utility.GetStadiumName(stadiumID) );
	}
	
	
	public void OnClickChat()
	{
		if(onClickChat != null)
			onClickChat();
	}
}
