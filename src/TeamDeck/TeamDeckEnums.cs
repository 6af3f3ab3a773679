/*
 * Deck grade and group values plus a read-only terms contract; GroupType.AI sits at 99, apart from
 * groups 0 to 4.
 */
namespace TeamDeck
{
	public enum Grade
	{
		None,
		SS,
		S,
		A,
		B,
		C,
		Null
	};

	public enum GroupType
	{
		None,
		Year,
		Team,
		PlayerKind,
		Enchant,
		
		AI = 99,
	};

	public interface ITermsInfo
	{
		int team{get;}
		int kind{get;}
		int year{get;}
		int enchant{get;}
		int position{get;}
		int foreigner{get;}
		bool isYearJoker{get;}
		bool isTeamJoker{get;}
	}
}
