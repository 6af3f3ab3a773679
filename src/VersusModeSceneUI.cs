/*
 * Screen UI for a versus mode. Init allocates the slot table, loads the top bar, detail info and
 * rank list panels, sets up the mode tab and static labels, and routes panel events to its own
 * public Action fields. Each of those Actions is fired only when set. Apply redraws the detail,
 * rank list and tab panels from a VersusMode.SetInfo and leaves the top bar alone. Tab clicks pass
 * from each select button through ModeTabUI to onClickMode.
 */
using UnityEngine;
using System;

//--------------------------------------------------
//--------------------------------------------------
// VersusModeSceneUI
//--------------------------------------------------
//--------------------------------------------------
public class VersusModeSceneUI : UIManager
{
	/// <summary>
	/// Slot indices for Active; Max sizes the table allocated in Init.
	/// </summary>
	public enum 	UI
	{
		TopbarBox = 0,
		ModeDetailInfo,
		ModeRankList,
		
		Max,
	}

	public Action<VersusMode.ModeMoveType>	onClickMode;
	public Action< Match.GameRule, Versus.eInningType >	onInningRule;
	public Action<IVersusMode>				onRosterChange;
	public Action							onHistory;
	public Action							onRankHistory;
	public Action							onInGameStart;
	public Action<Versus.eModeType> onClickWatch;

	[SerializeField] private VersusModeDetailInfoUI		uiModeDetailInfo;
	[SerializeField] private VersusModeRankListUI		uiModeRankList;
	[SerializeField] private ModeTabUI					uiModeTab;

	[SerializeField] private UIButtonEx buttonEx_InGameStart;
	[SerializeField] private UIButtonEx buttonEx_Watch;

	public VersusTopbarBoxUI		uiTopBarBox	{ get; private set; }
	public VersusModeInfoUI			uiVersusModeInfo	{ get; private set; }

	//--------------------------------------------------
	// Apply
	//--------------------------------------------------
	public override void Init()
	{
		// The slot table must exist before base.Init and before any Active call indexes into it.
		NewBases( ( int )UI.Max );

		base.Init();

		// Only the top bar keeps the instance Active returns; the detail and rank list panels
		// below are set up through their serialized references.
		uiTopBarBox = Active<VersusTopbarBoxUI>( ( int )UI.TopbarBox, new UIResc( "VersusTopbarBox" ), null, true, false );
		if( uiTopBarBox != null )
		{
			uiTopBarBox.Init();
		}
		// TopBar
		if( uiTopBarBox != null )
		{
			uiTopBarBox.SetActive( true );
		}

		Active<VersusModeDetailInfoUI>( ( int )UI.ModeDetailInfo, new UIResc( "VersusModeDetailInfoUI" ), null, true, false );
		// DetailInfo
		if( null != uiModeDetailInfo )
		{
			uiModeDetailInfo.Init();
			uiModeDetailInfo.SetActive( true );
			// The detail panel's inning, roster and history events are forwarded to this class's
			// Actions, which the owning scene assigns.
			uiModeDetailInfo.onInningRule = OnClickInningRule;
			uiModeDetailInfo.onRosterChange = OnClickRosterChange;
			uiModeDetailInfo.onHistory = OnClickRecordHistory;
		}


		// Uses the ModeRankList slot, separate from the slot of
		// the detail info panel.
		Active<VersusModeRankListUI>( ( int )UI.ModeRankList, new UIResc( "VersusModeRankListUI" ), null, true, false );
		// RankList
		if( null != uiModeRankList )
		{
			uiModeRankList.Init();
			uiModeRankList.SetActive( true );
			uiModeRankList.onRankHistory = OnClickRankHistory;
		}

		// Tab
		if( uiModeTab != null )
		{
			uiModeTab.Init();
			uiModeTab.onClickMode = OnClickMoveMode;
		}

		// SetStaticUI
		SetStaticUI();
	}
	private void SetStaticUI()
	{
		UIUtil.SetLabel( transform, "Label_ModeFriendlyName", 913054 );	// 친선
		UIUtil.SetLabel( transform, "Label_ModeHallofFameName", 913055 );	// 명예의 전당

		UIUtil.SetButton( buttonEx_InGameStart, true, 911005);
		UIUtil.SetButton( buttonEx_Watch, true, 972005 );	// 관전하기
	}

	public void Apply( VersusMode.SetInfo setInfo )
	{
		// uiTopbar 갱신은 Scene 에서
		SetModeDetailInfo( setInfo );
		SetModeRankList( setInfo );
		SetModeTab( setInfo );
	}

	public void SetInningRule( VersusMode.SetInfo setInfo )
	{
		// Redraws only the inning toggle from setInfo.vsInfo and leaves the rest of the detail
		// panel as it was.
		uiModeDetailInfo.SetInningToggle( setInfo.vsInfo );
	}

	private void SetModeDetailInfo( VersusMode.SetInfo setInfo )
	{
		if( null != uiModeDetailInfo )
		{
			uiModeDetailInfo.Apply( setInfo.vsInfo );
		}
	}

	private void SetModeRankList( VersusMode.SetInfo setInfo )
	{
		if( null != uiModeRankList )
		{
			uiModeRankList.Apply( setInfo );
		}
	}

	private void SetModeTab( VersusMode.SetInfo setInfo )
	{
		if( uiModeTab != null )
		{
			uiModeTab.Apply( setInfo );
		}
	}

	private void OnClickMoveMode( VersusMode.ModeMoveType type )
	{
		if( onClickMode != null )
			onClickMode( type );
	}
	private void OnClickInningRule( Match.GameRule rule, Versus.eInningType inning )
	{
		if( onInningRule != null )
			onInningRule( rule, inning );
	}
	private void OnClickRosterChange( IVersusMode iModes )
	{
		if( onRosterChange != null )
			onRosterChange( iModes );
	}
	public void OnClickRecordHistory()
	{
		if( onHistory != null )
			onHistory();
	}
	void OnClickRankHistory()
	{
		if( onRankHistory != null )
			onRankHistory();
	}

	/// <summary>
	/// Friendly and HallofFame moves also use onClickMode, so the owner's single handler covers
	/// every tab move.
	/// </summary>
	public void OnClickMoveFriendly()
	{
		AppSound.PlayUISound( UIEffectSound.Ok );
		if( onClickMode != null )
			onClickMode( VersusMode.ModeMoveType.Friendly );
	}
	public void OnClickMoveHallofFame()
	{
		AppSound.PlayUISound( UIEffectSound.Ok );
		if( onClickMode != null )
			onClickMode( VersusMode.ModeMoveType.HallofFame );
	}

	public void OnClickInGameStart()
	{
		AppSound.PlayUISound( UIEffectSound.Ok );
		if( onInGameStart != null )
			onInGameStart();
	}
	/// <summary>
	/// Opens the shop directly with fixed arguments instead of going through an Action.
	/// </summary>
	public void OnClickVerusTicket()
	{
		AppSound.PlayUISound( UIEffectSound.Ok );
		ShopPopUp.Open( 3, 0 ); // 시간이용권 구입 페이지로 이동
	}
	// 우승자 경기 관전하기
	public void OnClickWatch()
	{
		// Watches the mode shown in the detail panel's curInfo, not a value held in this class.
		if( onClickWatch != null )
			onClickWatch( uiModeDetailInfo.curInfo.modeType );
	}



	/// <summary>
	/// Serializable so its button array is set in the inspector; it relays any button's move type
	/// to its own onClickMode.
	/// </summary>
	[Serializable]
	public class ModeTabUI
	{
		public Action<VersusMode.ModeMoveType>	onClickMode;
		public VersusModeSelectButtonUI[]		selectButton;

		public void Init()
		{
			if( selectButton != null && 0 < selectButton.Length )
			{
				foreach( var item in selectButton )
				{
					item.Init();
				}
			}
		}

		public void	Apply( VersusMode.SetInfo setInfo )
		{
			if( selectButton != null && 0 < selectButton.Length )
			{
				foreach( var item in selectButton )
				{
					item.Apply( setInfo.modeType );

					// Assigned rather than added, so repeated Apply calls leave one handler per
					// button.
					item.onClickMode = OnClickMode;
				}
			}
		}

		private void OnClickMode( VersusMode.ModeMoveType type )
		{
			if( onClickMode != null )
				onClickMode( type );
		}
	}	// ModeTabUI
}
