/*
 * Builds and owns the child panels of the homerun start screen: top info, lineup, selected-player
 * info, buff list and buff tooltip. Clicks from the lineup and buff panels, and from its own
 * pitcher and start buttons, are raised as public delegate events that the scene assigns. Refresh
 * and update calls from the scene are passed on to the matching child panel, and each call is
 * skipped when that panel was not created.
 */
using Manage;
using UnityEngine;
using System.Collections.Generic;

public class HomerunStartSceneUI : UIManager
{
	// Events
	public dgOnUIEvent	onClickRosterChange;
	public dgOnUIEventArg1 onClickLineupCard;
	public dgOnClickBuffItem	onClickSelectBuff;
	public dgOnUIEvent	onClickPitcherRightHand;
	public dgOnUIEvent	onClickPitcherLeftHand;
	public dgOnUIEvent	onClickStartGame;

	// UIs
	public HomerunTopInfoUI			uiTopInfo { get; private set; }			// Top배치 UI
	public HomerunLineupInfoUI		uiLineupInfo { get; private set; }		// 배치 UI
	public HomerunSelectPlayerInfoUI uiSelectPlayerInfo { get; private set; }	// 정보 UI
	public HomerunBuffItemInfoUI	uiBuffItemInfo { get; private set; }	// 버프 정보 UI
	public HomerunBuffTooltipUI		uiBuffToolTip { get; private set; }		// 버프 툴팁 UI

	// References
	[SerializeField]	UILabel		label_LeftHand;
	[SerializeField]	UILabel		label_RightHand;
	[SerializeField]	UILabel		label_StartGame;
	[SerializeField]	UILabel		label_SelectPitcherDesc;

	/// <summary>
	/// Each value is the slot index of a child panel; Max is the slot count passed to NewBases.
	/// </summary>
	public enum UI : int
	{
		TopInfo	= 0,
		LineupInfo,
		SelectPlayerInfo,
		BuffItemInfo,
		BuffTooltip,
		Max
	}

	public override void Init()
	{
		// The slots are allocated before base.Init and before any Active call that indexes them by
		// UI value.
		NewBases( (int)UI.Max );
		base.Init();

		uiTopInfo		= this.Active<HomerunTopInfoUI>( (int)UI.TopInfo, new UIResc("HomerunTopInfoUI"), null, true, false );

		uiLineupInfo	= this.Active<HomerunLineupInfoUI>( (int)UI.LineupInfo, new UIResc("HomerunLineupInfoUI"), null, true, false );
		// Lineup card clicks go through this class's OnClickLineupCard, which raises the public
		// onClickLineupCard event.
		if( null != uiLineupInfo )
			uiLineupInfo.onClickLineupCard = OnClickLineupCard;

		uiSelectPlayerInfo = this.Active<HomerunSelectPlayerInfoUI>( (int)UI.SelectPlayerInfo, new UIResc("HomerunSelectPlayerInfoUI"), null, true, false );

		uiBuffItemInfo	= this.Active<HomerunBuffItemInfoUI>( (int)UI.BuffItemInfo, new UIResc("HomerunBuffItemInfoUI"), null, true, false );
		if( null != uiBuffItemInfo )
			uiBuffItemInfo.onClickSelectBuff = OnClickSelectBuff;

		uiBuffToolTip	= this.Active<HomerunBuffTooltipUI>( (int)UI.BuffTooltip, new UIResc("HomerunBuffTooltipUI"), null, true, false );
		// The tooltip is created hidden and is filled when a buff is clicked.
		if( null != uiBuffToolTip ) uiBuffToolTip.SetActive( false );

		// Set Default Label
		SetDefaultLabel();

		// Set Homerun Ticket Info. ( 잔여 개수 + 타이머 )
		SetHomerunTicketInfo();
	}

	public override void Clear()
	{
		base.Clear();
	}
	
	private void SetDefaultLabel()
	{
		UIUtil.SetLabel( label_LeftHand, Utility.GetString(914016) );
		UIUtil.SetLabel( label_RightHand, Utility.GetString(914015) );
		UIUtil.SetLabel( label_StartGame, Utility.GetString(914018) );
		UIUtil.SetLabel( label_SelectPitcherDesc, Utility.GetString(914014) );
	}

	// DateInfo를 갱신한다.
	public void UpdateDateInfo()
	{
		if( null != uiTopInfo )
		{
			uiTopInfo.ApplyDateInfo();
		}
	}

	// 티켓 정보.
	public void SetHomerunTicketInfo()
	{
		// 티켓 개수
		if( null != uiTopInfo )
		{
			uiTopInfo.ApplyTicketInfo();
		}
	}

	// 초기 홈런 상태, 정보 갱신. ( 진입 / 티켓 충전 시 호출 )
	public void RefreshTopInfo( HomerunManager homerunMgr )
	{
		if( null != uiTopInfo )
		{
			uiTopInfo.ApplyBaseInfo( homerunMgr );
		}
	}

	public void RefreshPlayerInfo( TeamManage.SetInfo setInfo, List<PlayerBase> pBaseList )
	{
		// 라인업 재배치
		if( null != uiLineupInfo )
		{
			uiLineupInfo.RefreshLineup( pBaseList );
		}

		// 선택 정보 배치.
		if( null != uiSelectPlayerInfo )
		{
			// setInfo is read without a null check here, unlike the panel references.
			uiSelectPlayerInfo.Apply( setInfo.destUID );
		}
	}

	// 버프 정보 재배치
	public void RefreshBuffItemInfo()
	{
		if( null != uiBuffItemInfo )
		{
			uiBuffItemInfo.Apply();
		}
	}

	// 티켓 충전 하기 버튼 클릭
	public void OnClickChargeTicket()
	{
		AppSound.PlayUISound(UIEffectSound.Ok);
		// Opens the same shop view as the scene's no-ticket prompt.
		ShopPopUp.Open(3, 0);
	}

	// 카드 클릭
	public void OnClickLineupCard( int nUniqueID )
	{
		if( null != onClickLineupCard )
			onClickLineupCard( nUniqueID );
	}

	// 버프 선택
	private void OnClickSelectBuff( int buffID, bool bActive )
	{
		// The sound plays and the tooltip updates before the event is raised, whatever bActive is.
		AppSound.PlayUISound(UIEffectSound.Ok);

		// Tooltip 배치
		if( null != uiBuffToolTip )
			uiBuffToolTip.Apply( (BuffItemEffectType)buffID );

		// 이벤트
		if( null != onClickSelectBuff )
			onClickSelectBuff( buffID, bActive );
	}

	public void OnClickPitcherRightHand()
	{
		HomerunManager	homerunMgr = Singleton<HomerunManager>.Inst;
		if( null != homerunMgr )
		{
			Homerun.GameSetInfo	gameSetInfo = homerunMgr.GetGameSetInfo();
			// Choosing the hand that is already selected returns with no sound and no event. If
			// the manager is missing, the check is skipped and the event is still raised.
			if( gameSetInfo.selectPitcherType == Homerun.SelectPitcherType.Right_Hand )
				return;
		}
		AppSound.PlayUISound(UIEffectSound.Ok);

		if( null != onClickPitcherRightHand )
			onClickPitcherRightHand();
	}

	public void OnClickPitcherLeftHand()
	{
		HomerunManager	homerunMgr = Singleton<HomerunManager>.Inst;
		if( null != homerunMgr )
		{
			Homerun.GameSetInfo	gameSetInfo = homerunMgr.GetGameSetInfo();
			// Same rule as the right-hand button: repeat clicks on the current hand are ignored.
			if( gameSetInfo.selectPitcherType == Homerun.SelectPitcherType.Left_Hand )
				return;
		}
		AppSound.PlayUISound(UIEffectSound.Ok);

		if( null != onClickPitcherLeftHand )
			onClickPitcherLeftHand();
	}
	
	public void OnClickStartGame()
	{
		if( null != onClickStartGame )
			onClickStartGame();
	}
}
