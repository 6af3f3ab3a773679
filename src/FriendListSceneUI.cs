/*
 * View for the accepted-friends tab. It rebuilds pooled rows from the friend manager, wires each
 * row's events back to itself, and forwards them with a click sound through public Action fields
 * that the owning scene assigns. Refresh creates no rows; it only asks each existing row to
 * redraw. The refresh button is locked after use, and an ExpireTimer checked in Update unlocks it.
 */
using System;
using UnityEngine;

public class FriendListSceneUI : UIBase
{
	[SerializeField]
	GameObjectPool				pool				= null;
	[SerializeField]
	UIGrid						Grid				= null;
	[SerializeField]
	UIScrollView				scroll				= null;
	[SerializeField]
	Unit.StringUIs				stringUIs			= null;
	[SerializeField]
	UILabel						label_Timer			= null;
	[SerializeField]
	UISprite					sprite_refresh		= null;
	[SerializeField]
	UIButton					btn_Refresh			= null;

	public	Action<int>			match				= null;
	public	Action<FriendData>	onSend				= null;
	public	Action<FriendData>	onReceive			= null;
	public	Action<FriendData> 	onInvite			= null;
	public	Action				onSendAll			= null;
	public	Action				onReceiveAll		= null;
	public	Action				onReward			= null;
	public	Action				onRefresh			= null;
	public Action<int, byte, bool> onUserLineupView	 = null;
	public Action<int, byte> onVersusDetailView      = null;

	ExpireTimer					refreshTimer		= default(ExpireTimer);

	public override void	Init()
	{
		Unit.StringUIs.SetLabel	(stringUIs, 0, 961007);
		Unit.StringUIs.SetLabel	(stringUIs, 1, 961008);

		base.Init();

		// The countdown label stays hidden until a refresh starts it.
		label_Timer.gameObject.SetActive(false);
	}

	public override bool	Shuts()
	{
		return base.Shuts();
	}

	public override  void	Clear()
	{
		base.Clear();
	}

	public void OnMatch(int index)
	{
		AppSound.PlayUISound(UIEffectSound.Ok);
		// These forwarding methods invoke their Action without a null check, so the scene must
		// assign them before rows can be clicked.
		match(index);
	}


	public void OnSend(FriendData data)
	{
		AppSound.PlayUISound(UIEffectSound.Ok);
		onSend(data);
	}

	public void OnReceive(FriendData data)
	{
		AppSound.PlayUISound(UIEffectSound.Ok);
		onReceive(data);
	}

	public void OnInvite(FriendData data)
	{
		AppSound.PlayUISound(UIEffectSound.Ok);
		onInvite(data);
	}

	public void OnSendAll()
	{
		AppSound.PlayUISound(UIEffectSound.Ok);
		onSendAll();
	}

	public void OnReceiveAll()
	{
		AppSound.PlayUISound(UIEffectSound.Ok);
		onReceiveAll();
	}

	public void OnReward()
	{
		AppSound.PlayUISound(UIEffectSound.Ok);
		onReward();
	}

	public void		Apply()
	{
		FriendList	list = Singleton<FriendManager>.Inst.GetFriends(FriendType.Accept);

		// The sort happens in place on the manager's list before rows are built, so row order
		// follows login order.
		list.Sort(FriendSortType.Login);

		// Returns all existing rows to the pool first, so repeated Apply calls do not stack
		// duplicates.
		pool.Remove(Grid.gameObject);

		for(int i = 0; i < list.friendCount; ++ i)
		{
			GameObject obj = pool.AddChild(Grid.gameObject);
			// Each row is filled with its friend and hooked to this view's forwarders, not to the
			// scene directly.
			obj.GetComponent<FriendListItem>().Apply(list[i]);
			obj.GetComponent<FriendListItem>().match				= OnMatch;
			obj.GetComponent<FriendListItem>().onSend				= OnSend;
			obj.GetComponent<FriendListItem>().onReceive			= OnReceive;
			obj.GetComponent<FriendListItem>().onInvite				= OnInvite;
			obj.GetComponent<FriendListItem>().onUserLineupView		= OnUserLineupView;
			obj.GetComponent<FriendListItem>().onClickVersusView	= OnVersusDetailView;	
		}

		// Scroll and grid are reset after all rows exist, so the layout covers the whole new set.
		scroll.ResetPosition();
		Grid.Reposition();
	}

	public void		Refresh()
	{
		// Redraws rows in place by walking the grid's children, so it assumes each child carries a
		// FriendListItem.
		for(int i = 0; i < Grid.transform.childCount; ++ i)
		{
			Grid.GetChild(i).GetComponent<FriendListItem>().Refresh();
		}
	}

	public void OnRefresh()
	{
		AppSound.PlayUISound(UIEffectSound.Ok);

		onRefresh();

		// Locks the button for FRIEND_REFRESH_TIME from the common table and swaps the icon for
		// the countdown label until Update sees the timer expire.
		btn_Refresh.isEnabled	= false;
		refreshTimer.Active(GameCommonTBL.GetData(GameCommonData.FRIEND_REFRESH_TIME));

		label_Timer.gameObject.SetActive(true);
		sprite_refresh.gameObject.SetActive(false);
	}

	public void OnOpenRelationshipPopup()
	{
		FriendRelationshipPopupUI.Open();
	}

	public void	Update()
	{
		// While the button is locked, the label shows the remaining seconds every frame, including
		// the frame that unlocks it.
		if(btn_Refresh.isEnabled == false)
		{
			if(refreshTimer.isExpire == true)
			{
				btn_Refresh.isEnabled = true;
				label_Timer.gameObject.SetActive(false);
				sprite_refresh.gameObject.SetActive(true);
			}

			UIUtil.SetLabel(label_Timer, refreshTimer.seconds.ToString());
		}
	}		

	private void OnUserLineupView(int userIndex, byte division, bool bFriend)
    {
        // Unlike the other forwarders, these two skip the call when no handler is set.
        if (onUserLineupView != null)
        {
            onUserLineupView(userIndex, division, bFriend);
        }
    }

    private void OnVersusDetailView(int userIndex, byte division)
    {
        if (onVersusDetailView != null)
        {
            onVersusDetailView(userIndex, division);
        }
    }
}
