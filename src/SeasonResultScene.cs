/// <summary>
/// End of a season: the ranking is final, so the season is closed on the server and the lobby's
/// season state comes back with the end reply.
/// </summary>
public class SeasonResultScene : SeasonSubScene
{
	public SeasonResultScene(SeasonScene root) : base(root, Type.SeasonResult, true, false)
	{
	}

	public override void Enter()
	{
		base.Enter();
		seasonMgr.OnStatus(SeasonStatus.Result);
		sceneProtocol.OnSend_R_SEASON_END();
	}
}
