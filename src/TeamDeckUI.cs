/*
 * Shows one roster's team decks as an info view, a selectable list and a stat preview. Apply
 * fetches the roster by number and gives its teamDeckIDs to all three parts. A list item click
 * selects or clears one deck and recomputes the preview against the roster's IDs. Apply, init and
 * OK clicks are only relayed outward through the public delegates, which TeamDeckSynergyBoxUI
 * wires on first use.
 */
using UnityEngine;

//===================================================
//	[[ Naming ]]
//		1. UI = TeamDeck
//===================================================
public class TeamDeckUI : UIBase
{
	public dgOnUIEvent onTeamDeckInit;
	public dgOnUIEvent onTeamDeckOK;
	public dgOnClickTeamDeck onClickTeamDeck;
	public dgOnClickTeamDeck onTeamDeckApply;

	[SerializeField] private TeamDeckInfoUI uiInfo;
	[SerializeField] private TeamDeckListUI uiList;
	[SerializeField] private TeamDeckStatInfoUI uiStatInfo;

	[SerializeField] private UIButtonEx buttonEx_Init;
	[SerializeField] private UIButtonEx buttonEx_OK;

	public	TeamDeckData	selTeamDeckData { get; private set; }
	public	int				selTeamDeckUID	{ get { return ( selTeamDeckData != null ) ? selTeamDeckData.uID : 0 ; } }
	/// <summary>
	/// A selection counts only with a positive uID; with nothing selected the UID reads 0, so this
	/// is false.
	/// </summary>
	public	bool			isSelDataValid	{ get { return ( 0 < selTeamDeckUID ) ? true : false ; } }
	public	bool			isInitialize	{ get; private set; }

	/// <summary>
	/// Deck IDs used for the preview; Apply and each item click reload them from the roster before
	/// one group's deck ID is set.
	/// </summary>
	private	TeamDeck.IDs	selTeamDeckIDs;
	public	Roster			roster			{ get; private set; }

	//-----------------------------------------------------------------------
	// override
	//-----------------------------------------------------------------------
	public override void Init()
	{
		base.Init ();

		if( null != uiInfo )
		{
			uiInfo.Init();
		}
		if( null != uiList )
		{
			uiList.Init();
			// The list's item clicks go into the selection logic below, and its apply clicks go to
			// the outward relay.
			uiList.onClickTeamDeck	= OnClick_DeckItem;
			uiList.onTeamDeckApply	= OnClick_DeckApply;
		}
		uiStatInfo.Init();
		SetStaticUI();

		// This is set last, so the box's isInitialize check skips setup only after every part has
		// run Init.
		isInitialize	= true;
    }

	public	void	Apply( int rosterNo )
	{
		//-- Roster 가 없으면 말자.
		roster = Singleton<RosterManager>.Inst.FindRoster(rosterNo);
		// With no roster found, none of the three parts is refreshed.
		if( roster != null )
		{
			selTeamDeckIDs = roster.teamDeckIDs;
			uiInfo.Apply( roster.teamDeckIDs );
			uiList.Apply( roster );
			uiStatInfo.Apply(  roster.teamDeckIDs );
		}
	}

	private void	SetStaticUI()
	{
		UIUtil.SetLabel(transform, "Label_TeamDeckInit",	925414 );
		UIUtil.SetLabel(transform, "Label_TeamDeckOK",		925415 );
	}

	public	void		OnClick_DeckItem( TeamDeckData data )
	{
		selTeamDeckIDs = roster.teamDeckIDs;
		if( isSelDataValid )
		{
			//-- 이미 선택된 상태임. ( 선택된 걸 클릭한거면 선택해제. )
			//		다른걸 클릭한거면 바꾸고 바꾼걸로 Stat 계산.
			if( selTeamDeckUID == data.uID )
			{
				// Example: with deck 5 selected, clicking deck 5 again clears the selection and
				// previews only the roster's IDs; clicking deck 7 instead makes 7 the selection in
				// its groupType and previews both sets of IDs.
				selTeamDeckData = null;
				uiStatInfo.Apply( roster.teamDeckIDs );
			}
			else
			{
				selTeamDeckData = data;
				selTeamDeckIDs.SetDeckID(data.groupType, data.uID);
				uiStatInfo.Apply( roster.teamDeckIDs, selTeamDeckIDs);
			}
		}
		else
		{
			//-- 선택한 그룹인 최초 선택상태임.
			selTeamDeckData = data;
			selTeamDeckIDs.SetDeckID(data.groupType, data.uID);
			uiStatInfo.Apply( roster.teamDeckIDs, selTeamDeckIDs);
		}
		// The list highlight follows selTeamDeckData, which is null after a deselect.
		uiList.SetSelected(selTeamDeckData);
	}

	public	void	OnClick_DeckApply( TeamDeckData data )
	{
		if( onTeamDeckApply != null )
		{
			onTeamDeckApply(data);
		}
	}

	public	void		OnClick_TeamDeckInit()
	{
		// Both buttons play the OK sound even when no listener is set.
		AppSound.PlayUISound(UIEffectSound.Ok);
		if( onTeamDeckInit != null )
		{
			onTeamDeckInit();
		}
	}

	public	void		OnClick_TeamDeckOK()
	{
		AppSound.PlayUISound(UIEffectSound.Ok);
		if( onTeamDeckOK != null )
		{
			onTeamDeckOK();
		}
	}
}
