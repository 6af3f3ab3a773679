/*
 * Hosts a team deck panel and a synergy panel as two tabs of one box bound to a roster. Open
 * resolves or takes a roster, activates the box through MainUI, stores the roster and calls
 * ChangeToggle, which hides both panels, marks the chosen toggle, and shows and fills only that
 * panel with rosterNo. The team deck panel's callbacks are wired to private relays on its first
 * use, and the relays forward to this box's public delegates; the OK relay also closes the box.
 */
using UnityEngine;

//===================================================
//	[[ Naming ]]
//		1. UI = TeamDeckSynergyBox
//===================================================
public class TeamDeckSynergyBoxUI : UIBase
{
	public enum eType
	{
		TeamDeckUI,
		SynergyUI,
	}

	/// <summary>
	/// Targets of the relays below; each is checked for null before the call, so any of them may be
	/// left unset.
	/// </summary>
	public dgOnUIEvent onTeamDeckInit;
	public dgOnUIEvent onTeamDeckOK;
	public dgOnClickTeamDeck onClickTeamDeck;
	public dgOnClickTeamDeck onTeamDeckApply;

	[SerializeField] private TeamDeckUI uiTeamDeck;
	[SerializeField] private PlayerSynergyUI uiSynergy;

	[SerializeField] private UIToggle toggle_TeamDeck;
	[SerializeField] private UIToggle toggle_Synergy;

	/// <summary>
	/// Set only by Open, before ChangeToggle runs; it is null when Open(int) finds no roster for
	/// the number.
	/// </summary>
	public	Roster	roster		{ get; private set; }
	public	int		rosterNo 	{ get { return ( roster != null ) ? roster.rosterNo : 0 ; } }

	//-----------------------------------------------------------------------
	// override
	//-----------------------------------------------------------------------
	public override void Init()
	{
		base.Init ();
		SetStaticUI();
	}

	public override bool Shuts()
	{
		// Closing through Shuts plays the cancel sound, while the close after OK goes straight to
		// OnClose without it.
		AppSound.PlayUISound(UIEffectSound.Cancel);
		OnClose();
		return true;
	}

	private void SetStaticUI()
	{
		UIUtil.SetLabel(transform, "Label_TogTeamDeckName",	925412 );
		UIUtil.SetLabel(transform, "Label_TogSynergyName",	925413 );
	}

	//-----------------------------------------------------------------------
	// event
	//-----------------------------------------------------------------------
	public	void	OnClose()
	{
		SetActive(false);
	}

	public	void	Apply( int rosterNo )
	{

	}


	public	void	OnToggleTeamDeck()
	{
		ChangeToggle(eType.TeamDeckUI);
	}

	public	void	OnToggleSynergy()
	{
		ChangeToggle(eType.SynergyUI);
	}

	private void	ChangeToggle( eType type )
	{
		// Both panels are hidden first, so only the chosen one is active afterwards, whichever was
		// shown before.
		UIUtil.SetActive(uiTeamDeck, false);
		UIUtil.SetActive(uiSynergy, false);
		switch(type)
		{
		case eType.TeamDeckUI:	if( null != toggle_TeamDeck ){	toggle_TeamDeck.Set(true, true);	}break;
		case eType.SynergyUI:	if( null != toggle_Synergy ){	toggle_Synergy.Set(true, true);		}break;
		}
		switch(type)
		{
		case eType.TeamDeckUI:
			UIUtil.SetActive(uiTeamDeck, true);
			if( null != uiTeamDeck )
			{
				// TeamDeckUI sets isInitialize at the end of its Init, so setup and callback
				// wiring run once per panel instance; later switches back to this tab only reapply
				// the roster.
				if( ! uiTeamDeck.isInitialize )
				{
					uiTeamDeck.Init();
					uiTeamDeck.onTeamDeckInit	= OnClick_TeamDeckInit	;
					uiTeamDeck.onTeamDeckOK		= OnClick_TeamDeckOK	;
					uiTeamDeck.onClickTeamDeck	= OnClickDeckItem;
					uiTeamDeck.onTeamDeckApply	= OnClickDeckApply;
				}

				// This passes rosterNo, which is 0 when roster is null, as the synergy branch does.
				uiTeamDeck.Apply( rosterNo );
			}
			break;

		case eType.SynergyUI:
			UIUtil.SetActive(uiSynergy, true);
			if( null != uiSynergy )
			{
				// Same once-only guard as the team deck branch; this panel has no callbacks to
				// wire.
				if( ! uiSynergy.isInitialize )
				{
					uiSynergy.Init();
				}

				// Open sets roster just before it calls ChangeToggle; rosterNo is 0 when it is null.
				uiSynergy.Apply( rosterNo );
			}
			break;
		}
	}

	private	void	OnClickDeckItem( TeamDeckData data )
	{
		if( onClickTeamDeck != null )
		{
			onClickTeamDeck(data);
		}
	}

	private	void	OnClickDeckApply( TeamDeckData data )
	{
		if( onTeamDeckApply != null )
		{
			onTeamDeckApply(data);
		}
	}

	private	void	OnClick_TeamDeckInit()
	{
		if( onTeamDeckInit != null )
		{
			onTeamDeckInit();
		}
	}

	private	void	OnClick_TeamDeckOK()
	{
		if( onTeamDeckOK != null )
		{
			// The listener runs while the box is still active, and the box closes only after it
			// returns.
			onTeamDeckOK();
		}

		OnClose();
	}

	//-----------------------------------------------------------------------
	// static
	//-----------------------------------------------------------------------
	public	static	TeamDeckSynergyBoxUI	Open( int _rosterNo, eType _type = eType.SynergyUI )
	{
		// A missing roster is passed on as null, so both panels are filled with roster number 0.
		return Open( Singleton<RosterManager>.Inst.FindRoster(_rosterNo), _type );
	}

	public	static	TeamDeckSynergyBoxUI	Open( Roster _roster, eType _type = eType.SynergyUI )
	{
		// ActiveUI gets the UI key and the prefab resource path; on a null result, neither roster
		// nor tab is set and null is returned.
		TeamDeckSynergyBoxUI ui = MainUI.ActiveUI<TeamDeckSynergyBoxUI>( UI.TeamDeckSynergyBox, new UIResc("BoxUI/TeamDeckSynergyBoxUI") );
		if( ui != null )
		{
			// This must come before ChangeToggle, because ChangeToggle hands rosterNo to the
			// panel; swapping the two lines would fill the panel from the previous roster.
			ui.roster = _roster;
			ui.ChangeToggle(_type);
		}
		return ui;
	}

	public	static	void	Refresh()
	{
		TeamDeckSynergyBoxUI ui = MainUI.ActiveUI<TeamDeckSynergyBoxUI>( UI.TeamDeckSynergyBox );
		if( null != ui )
		{
		}
	}
}
