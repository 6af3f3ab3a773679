/*
 * One row of the weekly rank list. Apply fills the rank number, team name, rank points, previous
 * rank, team symbol and nation flag from a UserRankInfo. It also colors the rank background and
 * shows the movement since the previous rank. Clicking the row asks the server for that user's
 * lineup.
 */
using UnityEngine;

//--------------------------------------------------
//--------------------------------------------------
// VersusModeWeeklyRankItemUI
//--------------------------------------------------
//--------------------------------------------------
public class VersusModeWeeklyRankItemUI : UIBase
{
	[SerializeField] private UILabel			label_RankNo;
	[SerializeField] private UISprite			sprite_RankNoBG;
	[SerializeField] private UISprite			sprite_TeamSymbol;
	[SerializeField] private UISprite			sprite_National;
	[SerializeField] private UILabel			label_UserName;
	[SerializeField] private UILabel			label_UserRankPoint;
	[SerializeField] private UILabel			label_PrevRank;
	[SerializeField] private UILabel			label_CompareRank;
	[SerializeField] private GameObject			goUpArrow;
	[SerializeField] private GameObject			goDownArrow;

	/// <summary>
	/// Kept so OnClickLineupView can use this row's user. A null Apply stores null here and leaves
	/// every label as it was.
	/// </summary>
	public Versus.UserRankInfo userRank;

	//--------------------------------------------------
	// initialize
	//--------------------------------------------------
	public override void Init()
	{
		base.Init();
	}

	//--------------------------------------------------
	// apply
	//--------------------------------------------------
	public void	Apply( Versus.UserRankInfo _userRank )
	{
		userRank		= _userRank;

		if( _userRank != null )
		{
			UIUtil.SetLabel( label_RankNo, Manage.Utility.GetMoneyText( _userRank.ranking, false ) );
			UIUtil.SetLabel( label_UserName, _userRank.userTeamName );

			UIUtil.SetLabel( label_UserRankPoint, Manage.Utility.GetStringFormat( 913051, Manage.Utility.GetMoneyText( _userRank.rankPoint, false ) ) ); // 랭킹 점수 : {0}
			// A previous ranking of 0 or less means there is none, and it also hides the movement
			// label and both arrows.
			if( 0 < _userRank.prevRanking )
			{
				// 지난 랭킹 : {0}
				UIUtil.SetLabel( label_PrevRank, Manage.Utility.GetStringFormat( 913061, Manage.Utility.GetMoneyText( _userRank.prevRanking, false ) ) );
			}
			else
			{
				// 지난 랭킹 : -
				UIUtil.SetLabel( label_PrevRank, 913062 );
			}

			UIUtil.SetColor( sprite_RankNoBG, GetColorByRankBG( _userRank.ranking ) );

			Manage.Utility.SetTeamSymbol( sprite_TeamSymbol, Manage.Utility.GetTeamIDFromTeamNO( _userRank.userTeamNo ) );
			SetUserNation( _userRank.userNational );

			UIUtil.SetActive( label_CompareRank, 0 < _userRank.prevRanking );

			// Movement is previous minus current. With previous 10 and current 7 the label shows 3
			// with the up arrow. With previous 5 and current 8, -3 is passed with the down arrow.
			// Equal ranks show a dash and no arrow.
			var diff = _userRank.prevRanking - _userRank.ranking == 0 ? true : false;
			UIUtil.SetLabel( label_CompareRank, diff ? "-" : Manage.Utility.GetMoneyText( _userRank.prevRanking - _userRank.ranking, false ) );

			UIUtil.SetActive( goUpArrow, _userRank.ranking < _userRank.prevRanking && 0 < _userRank.prevRanking );
			UIUtil.SetActive( goDownArrow, _userRank.ranking > _userRank.prevRanking && 0 < _userRank.prevRanking );
		}
	}

	//--------------------------------------------------
	// [inner] sprite
	//--------------------------------------------------
	void	SetUserNation( int nationID, bool bPixelPerfect = true )
	{
		// Outside CYVERA builds the flag is always replaced by a dash.
		if( Config.isCYVERA == false )
		{
			nationID = 0;
		}

		if( sprite_National != null )
		{
			// Nation 0, including every forced case, shows a dash sprite narrowed to width 2
			// instead of a flag.
			if( nationID == 0 )
			{
				UIUtil.SetSprite( sprite_National, "-" );
				sprite_National.width = 2;
			}
			else
			{
				Manage.Utility.SetNationIcon( sprite_National, nationID );
				// Pixel-perfect sizing is on by default, so the flag takes the icon's native size
				// unless a caller passes false.
				if( bPixelPerfect == true )
				{
					sprite_National.MakePixelPerfect();
				}
			}
		}
	}

	//--------------------------------------------------
	// [inner] color
	//--------------------------------------------------
	UIColor		GetColorByRankBG( int rank )
	{
		// Ranks 1 to 3 each have their own background color; any other rank, including 0 or
		// negative, gets Color_08.
		if( rank == 3 )
		{
			return new UIColor( 132, 68, 53 );
		}
		else if( rank == 2 )
		{
			return CustomColor.Color_04;
		}
		else if( rank == 1 )
		{
			return new UIColor( 170, 141, 83 );
		}
		else
		{
			return CustomColor.Color_08;
		}
	}

	//--------------------------------------------------
	// CallBack
	//--------------------------------------------------
	public void	OnClickLineupView()
	{
		AppSound.PlayUISound( UIEffectSound.Ok );

		if( userRank != null )
		{
			DataGlobalProtocol		pt	= Singleton<DataGlobalProtocol>.Inst;
			// Unlike the friendly bottom bar's lineup request, this passes true and the
			// VersusAction view type.
			pt.OnSend_R_USER_LINEUP( userRank.userIndex, ( byte )userRank.userDevision, true, LineupView.ContentsType.VersusAction );
		}
	}
}
