/*
 * Lineup view content sources, None 0 followed by nine modes, and IPlayerInfo, a read-only view of
 * a player's base, order name, record and stamina.
 */
namespace LineupView
{
	public enum ContentsType
	{
		None,
		Auction,
		Season,
		VersusSimul,
		VersusAction,
		TurnVersus,
		UserView,
		Friend,
		Ranker,
		Preview
	}

	public interface IPlayerInfo
	{
		PlayerBase playerBase { get; }

		string orderName { get; }

		string @record { get; }

		float stamina { get; }
	}
}
