using System.Collections.Generic;

/// <summary>
/// The all-star game of the season's break: the round's match is the game of the two all-star teams
/// (SeasonManager.asFactory), the user playing his. The play options are chosen (the all-star game
/// is played through, or simulated with a quick ticket) and the server starts it with both lineups.
/// </summary>
public class SeasonAllStarGameScene : SeasonSubScene
{
	public SeasonAllStarGameScene(SeasonScene root) : base(root, Type.AllStarGame)
	{
	}

	public override void Enter()
	{
		base.Enter();
		Season.AllStarFactory factory = seasonMgr.asFactory;
		Season.AllStarTeam mine = factory.FindTeam(factory.userTeamID), other = factory.teams.Find(t => t != mine);
		seasonMgr.SetUserAllStarTeamID(mine.teamID);
		seasonMgr.pennantRace.matchPlaying.Clear();
		seasonMgr.pennantRace.matchPlaying.Add(new Season.MatchPlay(new Season.MatchInfo(seasonMgr.roundNumber, mine.teamID, other.teamID), true, true));

		Match.DataManager dataMgr = seasonMgr.matchDataMgr;
		dataMgr.Initialize();
		dataMgr.SetPlayRoster(seasonMgr.playRoster);
		int enchant = Season.Utility.GetSeasonDifficultEnchant(seasonMgr.seasonLevel);
		TeamFactory.BuildSeasonAllStarTeam(dataMgr, FieldType.Away, mine, seasonMgr.seasonLevel, enchant, true);
		TeamFactory.BuildSeasonAllStarTeam(dataMgr, FieldType.Home, other, seasonMgr.seasonLevel, enchant, false);
		SeasonMatchPlaySelectBoxUI.Open(OnPlaySelect);
	}

	/// <summary>
	/// A quick play takes the first quick ticket owned, as a pennant match does; without the choice
	/// the main screen comes back.
	/// </summary>
	void OnPlaySelect(MsgID id)
	{
		if (id != MsgID.Ok)
		{
			sceneMgr.ChangeState(Type.SeasonMain, true);
			return;
		}
		int ticket = 0;
		List<ItemData> tickets = Manage.Utility.GetMyItemList(ITEM_EFFECT_CATEGORY.QuickTicket);
		if (seasonMgr.playQuick && seasonMgr.playType == Match.PlayType.Simul && 0 < tickets.Count) ticket = tickets[0].nUniqueID;
		sceneProtocol.OnSend_R_SEASON_ALLSTAR_START(seasonMgr.playType, seasonMgr.playStyle, seasonMgr.passInning, ticket);
	}
}
