/// <summary>
/// After the pennant result or the post-season's: a team seeded for the post-season goes on to it;
/// otherwise the season is over, so it is closed on the server and the lobby's season state comes
/// back with the end reply.
/// </summary>
public class SeasonResultScene : SeasonSubScene
{
	public SeasonResultScene(SeasonScene root) : base(root, Type.SeasonResult, true, false)
	{
	}

	public override void Enter()
	{
		base.Enter();
		// The pennant result puts a seeded team into the post-season: its bracket is loaded.
		SeasonSeries next = seasonInfo.nextSeriesType;
		if (seasonMgr.isPennantRace && SeasonSeries.PostSeason_C <= next && next <= SeasonSeries.PostSeason_S)
		{
			seasonMgr.Reset(next, 0, SeasonMatchStatus.Waiting);
			seasonMgr.ApplyPostSeason();
			seasonMgr.OnStatus(SeasonStatus.Load_Schedule);
			sceneMgr.ChangeState(Type.SeasonLoad, true);
			return;
		}
		seasonMgr.OnStatus(SeasonStatus.Result);
		sceneProtocol.OnSend_R_SEASON_END();
	}
}
