/*
 * Holds one ranked team's display data and draws one list row that compares an away ranker and a
 * home ranker. Apply stores the WatchingRankInfo and fills each side's RankerInfoUI from its team.
 * The enter button passes the match ID and the away team's userKey to onEnter, which the list box
 * sets.
 */
using System;
using UnityEngine;


public class WatchRankTeam
{
	public int userKey;
	public string teamName;
	public int teamID;
	public int nowRanking;
	public int rakingPoint;
}

//===================================================
//	[[ Naming ]]
//		1. UI = WatchingRankUserItem
//===================================================
public class WatchingRankUserItemUI : UIBase
{
	[Serializable]
	public class RankerInfoUI
	{
		[SerializeField] private UILabel label_Ranking;
		[SerializeField] private UILabel label_TeamName;
		[SerializeField] private UILabel label_point;
		[SerializeField] private UITexture texture_Emblem;
		[SerializeField] private UISprite sprite_TeamColor;
		[SerializeField] private UILabel label_button;

		public void Apply( WatchRankTeam info )
		{
			if( info != null )
			{
				// Emblem and colour come from the team table row; when teamID has no row, the
				// labels are still set and the emblem and colour are left as they were.
				TeamListData data			= TeamListTBL.GetData(info.teamID);

				UIUtil.SetLabel( label_TeamName, info.teamName );
				UIUtil.SetLabel( label_point, Manage.Utility.GetStringFormat(972008, info.rakingPoint) );	//-- {0}pt
				UIUtil.SetLabel( label_Ranking, Manage.Utility.GetStringFormat(972007, info.nowRanking) ); //-- {0} 위
				if( data != null )
				{
					UIUtil.SetTexture(texture_Emblem, Manage.Utility.GetTeamEmblemTexture(data.teamLogo_Temp02), false);
					UIUtil.SetColor( sprite_TeamColor, Manage.Utility.GetTeamColor( (byte)data.teamNo ) );
				}

				UIUtil.SetLabel( label_button, 972005 );
			}
		}
	}

	[SerializeField] private RankerInfoUI awayRanker;
	[SerializeField] private RankerInfoUI homeRanker;

	/// <summary>
	/// Receives the match ID and a user key when the enter button is clicked.
	/// </summary>
	public	System.Action<uint, int>	onEnter;

	public	WatchingRankInfo			rankInfo	{ get; private set; }

	//-----------------------------------------------------------------------
	// override
	//-----------------------------------------------------------------------
	public override void Init()
	{
		base.Init ();
	}
		
	public	void	Apply( WatchingRankInfo rankMatchInfo )
	{
		// Stored even when null; a null rankInfo makes OnClickEnterWatch do nothing.
		rankInfo = rankMatchInfo;
		if( rankMatchInfo != null )
		{
			awayRanker.Apply( rankMatchInfo.awayTeam );
			homeRanker.Apply( rankMatchInfo.homeTeam );
		}
	}

	//-----------------------------------------------------------------------
	// event
	//-----------------------------------------------------------------------
	public	void		OnClickEnterWatch()
	{
		if( onEnter != null
			&& rankInfo != null )
		{
			// Only the away team's userKey is sent.
			onEnter(rankInfo.uMatchID, rankInfo.awayTeam.userKey);
		}
	}
}
