/// <summary>
/// The all-star game of the season's break: the round's match is the game of the two all-star teams
/// (SeasonManager.asFactory), the user playing his. The play options are chosen (the all-star game
/// is played through: the box's auto tabs say so) and the server starts it with both lineups.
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
	/// An auto tab (Simulation, Quick) plays all innings, as the box says, and takes no ticket; the
	/// person's stored tab stays for his next games. Without the choice the main screen comes back.
	/// </summary>
	void OnPlaySelect(MsgID id)
	{
		if (id != MsgID.Ok)
		{
			sceneMgr.ChangeState(Type.SeasonMain, true);
			return;
		}
		if (seasonMgr.playType == Match.PlayType.Simul) seasonMgr.ApplyPlayType(Match.PlayType.Play, Match.PlayStyle.All, false, false);
		sceneProtocol.OnSend_R_SEASON_ALLSTAR_START(seasonMgr.playType, seasonMgr.playStyle, seasonMgr.passInning, 0);
	}
}
