/*
 * View for the three relation tabs. A toggle array indexed by the Type enum selects the tab.
 * SetFriendList maps the tab to a friend manager list, rebuilds pooled rows, and shows an
 * empty-list label when there are none. Row actions pass through private forwarders to the public
 * Actions the scene assigns, and the refresh button is locked until an ExpireTimer runs out in
 * Update.
 */
using System;
using UnityEngine;

public class FriendRelationSceneUI : UIBase
{
	[SerializeField]
	GameObjectPool				pool				= null;
	[SerializeField]
	UIGrid						Grid				= null;
	[SerializeField]
	UIScrollView				scroll				= null;
	[SerializeField]
	UIToggleEx[]				toggle				= null;
	[SerializeField]
	Unit.StringUIs				stringUIs			= null;
	[SerializeField]
	UILabel						label_Timer			= null;
	[SerializeField]
	UISprite					sprite_refresh		= null;
	[SerializeField]
	UIButton					btn_Refresh			= null;
	[SerializeField]
	UILabel						label_empty			= null;

	public	Action<FriendData>	onCancel			= null;
	public	Action<FriendData>	onAccept			= null;
	public	Action<FriendData>	onDelete			= null;
	public	Action<FriendData>	onRequest			= null;
	public	Action				onRefresh			= null;

	ExpireTimer					refreshTimer		= default(ExpireTimer);

	/// <summary>
	/// The enum values double as indexes into toggle, so the toggle array set in the inspector must
	/// follow this order.
	/// </summary>
	public	enum		Type
	{
		Recommend	= 0,	// 추천
		Receive,			// 받은 요청
		Request,			// 보낸 요청
	}

	public override void	Init()
	{
		UIUtil.SetLabel(toggle[(int)Type.Recommend].textLabel, 961031);
		UIUtil.SetLabel(toggle[(int)Type.Receive].textLabel, 961032);
		UIUtil.SetLabel(toggle[(int)Type.Request].textLabel, 961033);
		
		Unit.StringUIs.SetLabel	(stringUIs, 0, 961034);

		base.Init();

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

	public	void		Apply()
	{
		// Skips the rebuild while the panel is inactive.
		if(gameObject.activeSelf == false)
			return;

		// Rebuilds the first tab whose toggle is on; if none is on, nothing is rebuilt.
		for(int i = 0; i < toggle.Length; ++ i)
		{
			if(toggle[i].value == true)
			{	
				SetFriendList((Type)i);
				break;
			}
		}
	}

	public Type		GetType()
	{
		for(int i = 0; i < toggle.Length; ++ i)
		{
			if(toggle[i].value == true)
			{	
				return (Type)i;
			}
		}

		// With no toggle on, Receive is reported, even though Apply builds nothing in that case.
		return Type.Receive;
	}

	void SetFriendList(Type type)
	{
		FriendList	list = null;

		// Receive reads the manager's Respond list, Request reads the Request list and Recommend
		// reads the Recommend list, each with its own empty-label text.
		if(type == Type.Receive)
		{
			list = Singleton<FriendManager>.Inst.GetFriends(FriendType.Respond);

			UIUtil.SetLabel(label_empty, 961043);
		}
		else if(type == Type.Request)
		{
			list = Singleton<FriendManager>.Inst.GetFriends(FriendType.Request);

			UIUtil.SetLabel(label_empty, 961044);
		}
		else if(type == Type.Recommend)
		{
			list = Singleton<FriendManager>.Inst.GetFriends(FriendType.Recommend);

			UIUtil.SetLabel(label_empty, 961042);
		}

		// Forces the toggle on, so a tab chosen from code is also shown as selected.
		toggle[(int)type].value = true;
		// Old rows go back to the pool before new ones are made.
		pool.Remove(Grid.gameObject);
		
		for(int i = 0; i < list.friendCount; ++ i)
		{
			GameObject obj = pool.AddChild(Grid.gameObject);
			
			obj.GetComponent<FriendRelationListItem>().Apply(list[i], type);

			obj.GetComponent<FriendRelationListItem>().onCancel			= OnCancel;
			obj.GetComponent<FriendRelationListItem>().onAccept			= OnAccept;
			obj.GetComponent<FriendRelationListItem>().onDelete			= OnDelete;
			obj.GetComponent<FriendRelationListItem>().onRequest		= OnRequest;
		}

		// The label set above appears only when the chosen list has no friends.
		if(list.friendCount == 0)
		{
			label_empty.gameObject.SetActive(true);
		}
		else
		{
			label_empty.gameObject.SetActive(false);
		}

		scroll.ResetPosition();
		Grid.Reposition();
	}

	public void OnToggleRecommand()
	{
		AppSound.PlayUISound(UIEffectSound.Ok);
		SetFriendList(Type.Recommend);
	}

	public void OnToggleReceive()
	{
		AppSound.PlayUISound(UIEffectSound.Ok);
		SetFriendList(Type.Receive);
	}

	public void OnToggleSend()
	{
		AppSound.PlayUISound(UIEffectSound.Ok);
		SetFriendList(Type.Request);
	}

	void OnCancel(FriendData data)
	{
		// The forwarders call the scene's Actions without a null check.
		onCancel(data);
	}

	void OnAccept(FriendData data)
	{
		onAccept(data);
	}

	void OnDelete(FriendData data)
	{
		onDelete(data);
	}

	void OnRequest(FriendData data)
	{
		onRequest(data);
	}

	public void OnRefresh()
	{
		AppSound.PlayUISound(UIEffectSound.Ok);
		onRefresh();

		btn_Refresh.isEnabled	= false;
		// Works like the list tab's lock: the button stays disabled until the timer expires, and
		// the label shows its seconds meanwhile.
		refreshTimer.Active(GameCommonTBL.GetData(GameCommonData.FRIEND_REFRESH_TIME));
		
		label_Timer.gameObject.SetActive(true);
		sprite_refresh.gameObject.SetActive(false);
	}

	public void	Update()
	{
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
}
