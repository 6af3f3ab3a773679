/*
 * Club summary card: Add creates the card prefab under a root and applies a club. Apply fills the
 * five fixed labels and the ranking label, then hands the club to the ClubBaseUI unit.
 */
using UnityEngine;

using Unit;
using Club;

public class ClubCardUI : UIBase
{
	[SerializeField]
	ClubBaseUI	unit_ClubBase	;
	[SerializeField]
	UILabel		label_Ranking	;
	[SerializeField]
	StringUIs	unit_Strings	;

	public static ClubCardUI Add( GameObject root, ClubBase clubBase )
	{
		// Returns null for a missing root or club, so callers must check the result.
		if( root == null || clubBase == null ) return null;

		ClubCardUI clubCard = UIUtil.GetPrefab< ClubCardUI >( root, new UIResc( "BoxUI/Club/ClubCardUI" ) );
		if( clubCard != null )
		{
			clubCard.Apply( clubBase );
		}
		return clubCard;
	}

	public bool Apply( ClubBase clubBase )
	{
		if( clubBase == null ) return false;

		ApplyStrings();
		ApplyClubRanking( clubBase );
		// The result reflects only the club base unit, so a missing ranking label still counts as
		// success.
		return ApplyClubBase( clubBase );
	}

	bool ApplyClubBase( ClubBase clubBase )
	{
		if( unit_ClubBase == null ) return false;
		
		unit_ClubBase.Apply( clubBase );
		return true;
	}

	void ApplyClubRanking( ClubBase clubBase )
	{
		if( label_Ranking == null ) return;

		// A ranking of zero or below uses fixed string 970501, while a ranking such as 3 is
		// formatted into string 970146.
		string rankingStr = ( clubBase.ranking <= 0 ) ? Manage.Utility.GetString( 970501 ) : Manage.Utility.GetStringFormat( 970146, clubBase.ranking );
		UIUtil.SetLabel( label_Ranking, rankingStr );
	}

	void ApplyStrings()
	{
		StringUIs.SetLabel( unit_Strings, 0, 970049 );
		StringUIs.SetLabel( unit_Strings, 1, 970050 );
		StringUIs.SetLabel( unit_Strings, 2, 970051 );
		StringUIs.SetLabel( unit_Strings, 3, 970052 );
		StringUIs.SetLabel( unit_Strings, 4, 970500 );
	}
}
