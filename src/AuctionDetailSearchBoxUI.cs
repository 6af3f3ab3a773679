/*
 * Popup for the detailed player search. Open activates it, runs Apply and stores the search
 * callback. The first Apply wires the wrap selectors for kind, year and team, gives the position
 * pad its click handler and resets name and positions; every Apply then re-adjusts the kind
 * choices with the optional blind-check delegate. Selections go straight into the shared
 * AuctionManager search info, except kind, which waits in selectedType until Search is clicked.
 */
using UnityEngine;
using System;

public class AuctionDetailSearchBoxUI : UIBase
{
	//------------------------------------------------------
	#region Constant & Variables
	//------------------------------------------------------
	[SerializeField]
	private Unit.StringUIs stringUIs;
	[SerializeField]
	private AuctionDetailSearchPadUI uiPad;
	[SerializeField]
	private AuctionDetailSearchWrapUI uiWarp;

	/// <summary>
	/// Guards the one-time setup in Apply; nothing in this class resets it, so later opens keep the
	/// earlier wiring and selections.
	/// </summary>
	private bool bLoaded = false;
	/// <summary>
	/// Starts at 1 and reaches searchInfo.kind only in OnClickSearch.
	/// </summary>
	public int selectedType = 1;
	#endregion

	//------------------------------------------------------
	#region Property
	//------------------------------------------------------
	public dgAuctionSearchInfo onClickSearch { get; set; }
	#endregion

	/// <summary>
	/// All reads and writes go to the manager's single instance, so the search state persists while
	/// this popup is closed.
	/// </summary>
	Auction.SearchInfo searchInfo { get { return Singleton<AuctionManager>.Inst.searchInfo;} }


	//------------------------------------------------------
	#region Init & Shut
	//------------------------------------------------------
	public override void Init()
	{
		base.Init();

		// Initialize also calls uiPad.Init, so Init runs the pad's Init twice.
		Initialize();

		if(null != uiPad)
		{
			uiPad.Init();
		}
	}

	public override void Clear()
	{
		base.Clear();

		if(null != uiPad)
		{
			uiPad.Clear();
		}
	}
	public override bool Shuts()
	{
		// Closes through the static Close, which plays the cancel sound, and reports true.
		Close();

		return true;
	}

	public bool Initialize()
	{
		Unit.StringUIs.SetLabel( stringUIs, 0, 933063);		//  선수조건확인
		Unit.StringUIs.SetLabel( stringUIs, 1, 933064);		//	선수검색
		Unit.StringUIs.SetLabel( stringUIs, 2, 900402);		//  선수분류
		Unit.StringUIs.SetLabel( stringUIs, 3, 900403);		//  선수년도
		Unit.StringUIs.SetLabel( stringUIs, 4, 933060);		//  팀선택
		Unit.StringUIs.SetLabel( stringUIs, 5, 933114);		//  선수명

		if(null != uiPad)
		{
			uiPad.Init();
		}
		return true;
	}
	/// <summary>
	/// 선수 오픈
	/// </summary>
	public void Apply( dgOnPlayerSearchBlindTypeCheck onCheckBlindKind = null )
	{
		if(false == bLoaded)
		{
			bLoaded = true;
			SetWrapUI();
			SetPadUI();
			SetInputUI();
		}

		// Runs on every open, not only the first.
		uiWarp.AdjustWrapType(onCheckBlindKind); 
	}


	void SetInputUI()
	{
		searchInfo.name = string.Empty;
	}

	void SetPadUI()
	{
		if(null != uiPad)
		{
			// The pad's Apply marks All visually but reports nothing, so the next line selects all
			// positions in the search info to match.
			uiPad.Apply(OnClickPadPosition);
		}

		searchInfo.AllPositionSelect();
	}

	void SetWrapUI()
	{
		// Kind goes to selectedType, year and team straight into searchInfo.
		uiWarp.onCenterType = SelectKind;
		uiWarp.onCenterYear = SelectYear;
		uiWarp.onCenterTeam = SelectTeam;

		uiWarp.Init();
		uiWarp.SetWrapType();
		uiWarp.SetWrapYear ();
		uiWarp.SetWrapTeam ();
	}
	#endregion Init & Shut

	//------------------------------------------------------
	#region Event
	//------------------------------------------------------
	public void OnInputName( UIInput input )
	{
		// Surrounding spaces are dropped, e.g. " abc " is stored as "abc".
		searchInfo.name		= input.value.Trim();
	}

	void OnClickPadPosition( PlayerPositionPadKeyUI.KeyType keyType, bool value )
	{
		// Maps pad events onto lstPosition. All selects or clears every position; All_P keeps only
		// SP, RP and CP; All_B selects all, then removes those three. Any other key adds or
		// removes one position.
		switch( keyType )
		{
			case PlayerPositionPadKeyUI.KeyType.All:
			{
				if(value)
					searchInfo.AllPositionSelect ();
				else
					searchInfo.lstPosition.Clear ();
				break;
			}
			case PlayerPositionPadKeyUI.KeyType.All_P:
			{
				// Group keys are expected only with value true; the assert checks it.
				App.Utility.Assert( value );

				searchInfo.ClearPosition ();
				searchInfo.lstPosition.Add ((int)PlayerPosition.SP);
				searchInfo.lstPosition.Add ((int)PlayerPosition.RP);
				searchInfo.lstPosition.Add ((int)PlayerPosition.CP);

				break;
			}
			case PlayerPositionPadKeyUI.KeyType.All_B:
			{
				App.Utility.Assert( value );

				searchInfo.AllPositionSelect ();
				searchInfo.lstPosition.Remove ((int)PlayerPosition.SP);
				searchInfo.lstPosition.Remove ((int)PlayerPosition.RP);
				searchInfo.lstPosition.Remove ((int)PlayerPosition.CP);
				break;
			}
			default:
			{
				PlayerPosition event_type	= PlayerPositionPadKeyUI.ConvertBy( keyType );
				if( value )
				{
					// Add does not check for an existing entry, and Remove drops only the first
					// match.
					searchInfo.lstPosition.Add( (int)event_type );
				}
				else
				{
					searchInfo.lstPosition.Remove( (int)event_type );
				}
				break;
			}
		}
	}

	void SelectKind( int type )
	{
		selectedType = type;
	}

	void SelectYear( int year )
	{
		searchInfo.year = year;
	}

	void SelectTeam( int team )
	{
		// The league is always taken from the wrap; team 0 selects every team in that league
		// instead of one.
		searchInfo.league = uiWarp.selectLeague;
		if(0 == team)
		{
			searchInfo.AllTeamSelectByLeague(uiWarp.selectLeague);
			return;
		}

		searchInfo.lstTeam.Clear ();
		searchInfo.lstTeam.Add (team);
	}


	/// <summary>
	/// Search on click event.
	/// </summary>
	public void OnClickSearch()
	{
		AppSound.PlayUISound( UIEffectSound.Ok );

		// The popup is hidden before the callback runs, and the pending kind is copied in just
		// before it.
		SetActive( false );
		searchInfo.kind = selectedType;
		if( onClickSearch != null )
		{
			onClickSearch( searchInfo );
		}
	}
	public void OnClickClose()
	{
		Close();
	}
	#endregion Event

	//------------------------------------------------------
	#region Open & Close (static)
	//------------------------------------------------------
	public static AuctionDetailSearchBoxUI Open( dgAuctionSearchInfo onSearch, dgOnPlayerSearchBlindTypeCheck onCheckBlindKind = null )
	{
		// Opens under the AuctionDetailSearchPopupUI slot from the given resource path.
		AuctionDetailSearchBoxUI ui = MainUI.ActiveUI<AuctionDetailSearchBoxUI>( UI.AuctionDetailSearchPopupUI, new UIResc( "PlayerRecruit/AuctionDetailSearchBoxUI" ) );
		if( null != ui )
		{
			ui.Apply(onCheckBlindKind);
			ui.onClickSearch = onSearch;
		}
		// Returns the opened popup, or null when it could not be opened.
		return ui;
	}

	public static void Close()
	{
		AppSound.PlayUISound( UIEffectSound.Cancel );

		MainUI.InactiveUI<AuctionDetailSearchBoxUI>( UI.AuctionDetailSearchPopupUI );
	}
	#endregion Open & Close (static)
}
