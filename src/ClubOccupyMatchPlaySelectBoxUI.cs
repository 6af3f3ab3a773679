/*
 * Popup for choosing how to play an occupation match: full, attack-only or defense-only play with
 * an inning slider, or auto simulation with or without a quick ticket. Open activates it and calls
 * Apply, which loads the saved choice from the occupy manager and selects the matching tab. Tab
 * clicks change the pending choice. Only the first button writes it back, and it is refused when
 * quick play has no ticket. The result callback is invoked at most once per Apply, and the ticket
 * count is redrawn when the shop closes.
 */
using UnityEngine;

// 점령전 경기 방식 선택 창
public class ClubOccupyMatchPlaySelectBoxUI : UIBase
{
	/// <summary>
	/// 티켓 수 표시
	/// </summary>
	[System.Serializable]
	public class TicketCountGroup
	{
		[SerializeField]	UISprite		sprite_Color = null;
		[SerializeField]	UILabel			label_Count = null;

		public void		SetTicket(int count)
		{
			UIUtil.SetLabel(label_Count, count.ToString(), null);
			// The color shows whether any ticket is left: a count of 0 or less uses the second
			// color.
			UIUtil.SetColor(sprite_Color, 0 < count ? CustomColor.Color_01 : CustomColor.Color_15);
        }
	}

	/// <summary>
	/// Tag 정보
	/// </summary>
	enum TogType
	{
		/// <summary>
		/// Values are used as indexes into uiToggle, so their order must match the serialized
		/// toggle array.
		/// </summary>
		Play_All,			// 전체 (Default)
		Play_Attack,		// 공격 (Default)
		Play_Defense,		// 수비 (Default)
		Auto_Simul,			// 오토 (Default)
		Auto_Quick,			// 오토 퀵 (Must Use Ticket)
		MAX,
	}

	// Tag & 선택 Control
	[SerializeField]	Unit.StringUIs			unit_strings;		// 하위 UI ( Defals & Identify )
	[SerializeField]	UIToggleEx[]			uiToggle;
	[SerializeField]	TicketCountGroup		group_ticket = null;
	[SerializeField]	Unit.SliderSelectUI		slider_inning = null; // Inning
	[SerializeField]	UILabel					label_inning = null;
	[SerializeField]	UILabel					label_TypeDesc = null;
	[SerializeField]	UILabel					label_PlayDesc = null;

	/// <summary>
	/// The tab that is currently shown. OnChangeTab compares against it to ignore a click on the
	/// same tab.
	/// </summary>
	TogType selTagType = TogType.Play_All;


	// 팝업~
	#region CALLBACK_POPUP

	/// <summary>
	/// 팝업창 열기
	/// </summary>
	public static ClubOccupyMatchPlaySelectBoxUI Open(dgMsgInvoke onMsg)
	{
		// Apply runs only if activation returned a popup, and the caller may receive null.
		var pop = MainUI.ActiveUI<ClubOccupyMatchPlaySelectBoxUI>(UI.SeasonMatchPlaySelectBoxUI, new UIResc("Club/Occupy/ClubOccupyMatchPlaySelectBoxUI"));
		if( null != pop )
		{
			pop.Apply(onMsg);
		}
		return pop;
	}

	/// <summary>
	/// 팝업창 닫기
	/// </summary>
	public static void Close()
	{
		MainUI.InactiveUI<ClubOccupyMatchPlaySelectBoxUI>(UI.SeasonMatchPlaySelectBoxUI);
    }
	#endregion CALLBACK_POPUP


	//---------------------------------------------------------------------------------------
	Club.OccupyManager occupyMgr { get { return Singleton<ClubManager>.Inst.occupyMgr; } }

	//---------------------------------------------------------------------------------------
	dgMsgInvoke onMessage { get; set; }

	Match.PlayType selPlayType { get; set; }
	bool selPlayQuick { get; set; }
	Match.PlayStyle selPlayStyle { get; set; }
	int selPassInning { get; set; }
    /// <summary>
    /// Read fresh on every access, so it reflects purchases made while the popup is open.
    /// </summary>
    int getQuickCount
    {
        get
        {
            return Manage.Utility.GetMyItemCount(ITEM_EFFECT_CATEGORY.ClubQuickTicket);
        }
    }

	//---------------------------------------------------------------------------------------------
	public override void Init()
	{
		base.Init();

        onMessage = null;

		SetDefaultUI();
		// Registered under a fixed key, and Clear removes that same key.
		RefreshUI.Register("ClubOccupyQuickTicket", RefreshType.Shop_Close, RefreshQuickTicketUIs, false);
	}

	public override void Clear()
	{
		onMessage = null;

        RefreshUI.Remove("ClubOccupyQuickTicket");

		base.Clear();
    }

	public override bool Shuts()
	{
        AppSound.PlayUISound(UIEffectSound.Cancel);

		// Closing this way does not invoke onMessage, so the caller gets neither Ok nor Cancel.
		OnClose();
		return true;
	}

	//---------------------------------------------------------------------------------------------
	public void OnClose()
	{
		SetActive(false);
	}

	public void OnClick1stBtn()
	{
        AppSound.PlayUISound( UIEffectSound.Ok );
		// Quick auto play needs at least one ticket. Without one, a message is shown and the popup
		// stays open with nothing saved.
		if (selPlayQuick && getQuickCount <= 0)
		{
			MessageUI.Active(970738);
			return;
		}

		occupyMgr.ApplyPlayType(selPlayType, selPlayStyle, selPlayQuick);
		// The inning from the slider is saved only for Play, and every other type stores 1.
		occupyMgr.ApplyPassInning(Match.PlayType.Play == selPlayType ? selPassInning : 1);

		OnMessage(MsgID.Ok);
    }

    public void OnClick2ndBtn()
    {
        AppSound.PlayUISound( UIEffectSound.Cancel );
        OnMessage( MsgID.Cancel );
    }

    void OnMessage( MsgID msgID )
    {
		SetActive(false);

        if( null != onMessage )
        {
            // onMessage is cleared before the call, so the callback runs only once. A new callback
            // set during it, for example by reopening the popup, is not wiped out afterwards.
            dgMsgInvoke saveMsg = onMessage;
            onMessage = null;

            saveMsg( msgID );
        }
    }

    // 기본 셋팅 ( Global String )
    void SetDefaultUI()
    {
        // The indexes must follow the order of the labels in unit_strings.
        Unit.StringUIs.SetLabel( unit_strings, 0, 970720 );	        // 플레이
		Unit.StringUIs.SetLabel( unit_strings, 1, 970721 );			// 플레이 - 전체
		Unit.StringUIs.SetLabel( unit_strings, 2, 970722 );			// 플레이 - 전체 ( 상세-타이틀 )
		Unit.StringUIs.SetLabel( unit_strings, 3, 970723 );			// 플레이 - 전체 ( 상세-설명 )

		Unit.StringUIs.SetLabel( unit_strings, 4, 970724 );			// 플레이 - 공격
		Unit.StringUIs.SetLabel( unit_strings, 5, 970725 );			// 플레이 - 공격 ( 상세-타이틀 )
		Unit.StringUIs.SetLabel( unit_strings, 6, 970726 );			// 플레이 - 공격 ( 상세-설명 )

		Unit.StringUIs.SetLabel( unit_strings, 7, 970727 );			// 플레이 - 수비
		Unit.StringUIs.SetLabel( unit_strings, 8, 970728 );			// 플레이 - 수비 ( 상세-타이틀 )
		Unit.StringUIs.SetLabel( unit_strings, 9, 970729 );			// 플레이 - 수비 ( 상세-설명 )

		Unit.StringUIs.SetLabel( unit_strings, 10, 970730 );		// 자동
		Unit.StringUIs.SetLabel( unit_strings, 11, 970731 );		// 자동 ( 상세-타이틀 )

		Unit.StringUIs.SetLabel( unit_strings, 12, 970806 );		// 경기방식 - 3이닝
		Unit.StringUIs.SetLabel( unit_strings, 13, 970807 );		// 경기방식 - 5이닝

		if( null != slider_inning )
		{
			slider_inning.onFinish = OnSelPlayInning;
        }
	}
	//---------------------------------------------------------------------------------------------

	/// <summary>
	/// 저장된 플레이 설정에 따라서 Default 설정 값이 바뀐다.
	/// </summary>
	/// <param name="onMessage"></param>
	public void Apply(dgMsgInvoke onMessage)
	{
		this.onMessage = onMessage;

		selPlayType = occupyMgr.playType;
		selPlayQuick = occupyMgr.playQuick;
		selPlayStyle = occupyMgr.playStyle;
		// Saved values below 1 are raised to 1.
		selPassInning = Mathf.Max(1, occupyMgr.passInning);
		
		// There is no tab for View, so it opens as Play.
		if(selPlayType == Match.PlayType.View) {
			selPlayType = Match.PlayType.Play;
		}

		SetQuickTicketUI();

		// Simul picks the Auto tab by the quick flag, and other types pick by style. A style not
		// listed stays on Play_All. For example, Simul with quick off opens Auto_Simul.
		var defToggle = TogType.Play_All;
		if (Match.PlayType.Simul == selPlayType)
		{
			defToggle = selPlayQuick ? TogType.Auto_Quick : TogType.Auto_Simul;
        }
		else
		{
			switch (selPlayStyle)
			{
			case Match.PlayStyle.All: defToggle = TogType.Play_All; break;
			case Match.PlayStyle.Attack: defToggle = TogType.Play_Attack; break;
			case Match.PlayStyle.Defense: defToggle = TogType.Play_Defense; break;
			}
		}

		SetDefaultSetting(defToggle);
	}

	void RefreshQuickTicketUIs()
    {
		SetQuickTicketUI();

        // The quick tab's description is redrawn after a shop visit, because the ticket count may
        // have changed.
        if (selTagType == TogType.Auto_Quick)
        {
            _On_Auto_Quick();
        }
    }

	void SetQuickTicketUI()
	{
		if (group_ticket != null)
		{
			group_ticket.SetTicket(getQuickCount);
		}
	}

	/// <summary>
	/// 선택된 Type에 따라서 Default 설정을 바꿔준다.
	/// </summary>
	void SetDefaultSetting(TogType tagType)
	{
		selTagType = tagType;
		// Assumes uiToggle has an entry for every TogType below MAX.
		uiToggle[(int)tagType].value = true;
		
		switch (tagType)
		{
		case TogType.Play_All: _On_Play_Mode(); break;
		case TogType.Play_Attack: _On_Play_Mode(); break;
		case TogType.Play_Defense: _On_Play_Mode(); break;
		case TogType.Auto_Simul: _On_Auto_Simul(); break;
		case TogType.Auto_Quick: _On_Auto_Quick(); break;
		}
	}

	void _On_Play_Mode()
	{
		UIUtil.SetActive(label_TypeDesc, false);
		// Play tabs show the inning slider and hide the type description. Both auto tabs do the
		// reverse.
		UIUtil.SetActive(slider_inning, true);
		if (slider_inning != null)
		{
			slider_inning.Setting(9, 1, selPassInning);
		}
		UIUtil.SetLabel(label_inning, Manage.Utility.GetStringFormat(970732, selPassInning), null);
		UIUtil.SetLabel(label_PlayDesc, 970733, null);
	}

	void _On_Auto_Simul()
	{
		UIUtil.SetActive(slider_inning, false);
		UIUtil.SetActive(label_TypeDesc, true);
		UIUtil.SetLabel(label_TypeDesc, 970734, null);
		UIUtil.SetLabel(label_PlayDesc, 970735, null);
	}

	void _On_Auto_Quick()
	{
		UIUtil.SetActive(slider_inning, false);
		UIUtil.SetActive(label_TypeDesc, true);
		UIUtil.SetLabel(label_TypeDesc, 970736, null);
		UIUtil.SetLabel(label_PlayDesc, 970737, null);
	}

	void OnSelPlayInning(int value)
	{
		// Slider values below 1 are stored as 1.
		selPassInning = Mathf.Max(1, value);
		UIUtil.SetLabel(label_inning, Manage.Utility.GetStringFormat(970732, selPassInning), null);
	}

	/// <summary>
	/// 타입 선택
	/// </summary>
	void OnChangeTab(TogType tab)
	{
        AppSound.PlayUISound( UIEffectSound.MenuSelect );
        // The select sound plays even when the click is ignored.
        if (selTagType == tab)
			return;

		// Each tab sets type, style and quick flag together, so switching tabs never leaves a
		// value from the previous tab.
		switch (tab)
		{
		case TogType.Play_All:
			selPlayType = Match.PlayType.Play;
			selPlayStyle = Match.PlayStyle.All;
			selPlayQuick = false;
			break;
		case TogType.Play_Attack:
			selPlayType = Match.PlayType.Play;
			selPlayStyle = Match.PlayStyle.Attack;
			selPlayQuick = false;
			break;
		case TogType.Play_Defense:
			selPlayType = Match.PlayType.Play;
			selPlayStyle = Match.PlayStyle.Defense;
			selPlayQuick = false;
			break;
		case TogType.Auto_Simul:
			selPlayType = Match.PlayType.Simul;
			selPlayStyle = Match.PlayStyle.All;
			selPlayQuick = false;
			break;
		case TogType.Auto_Quick:
			selPlayType = Match.PlayType.Simul;
			selPlayStyle = Match.PlayStyle.All;
			selPlayQuick = true;
			break;
		}
		
		SetDefaultSetting(tab);
    }

    public void OnClickPlayAllTab()    { OnChangeTab(TogType.Play_All); }
	public void OnClickPlayAttackTab() { OnChangeTab(TogType.Play_Attack); }
	public void OnClickPlayDefenseTab() { OnChangeTab(TogType.Play_Defense); }
	public void OnClickAutoSimulTab() { OnChangeTab(TogType.Auto_Simul); }
	public void OnClickAutoQuickTab() { OnChangeTab(TogType.Auto_Quick); }

	/// <summary>
	/// The shop opens on the club item category. The Shop_Close refresh registered in Init then
	/// updates the ticket count.
	/// </summary>
	public void OnClickQuickTicketAdd()
	{
		AppSound.PlayUISound(UIEffectSound.Ok);
		var msg = new ClubShopPopupUI.SetInfo();
		msg.openCategory = GoodsCategory.ClubItem;
		msg.subCategory = 0;
		ClubShopPopupUI.Open(msg);
	}

	public void OnPlaySound()
	{
		AppSound.PlayUISound(UIEffectSound.MenuSelect);
	}
}
