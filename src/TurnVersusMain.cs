/// <summary>
/// Turn versus lobby: the week's info and the running and played matches; a match is opened
/// by asking the server for it, and its reply starts the match.
/// </summary>
public class TurnVersusMain : TurnVersusSubScene
{
	TurnVersusMainUI mainUI;

	public TurnVersusMain(TurnVersusScene root, bool bRootScene, bool bBackScene)
		: base(root, TurnVersusSubScene.Type.Main, bRootScene, bBackScene)
	{
	}

	public override void Enter()
	{
		base.Enter();
		mainUI = sceneUI.ActiveUI(TurnVersusSubScene.Type.Main) as TurnVersusMainUI;
		if (mainUI != null)
		{
			mainUI.onClickMatch = OnClickMatch;
			mainUI.onClickPlay = OnClickPlay;
		}
		Refresh();
		MainBottomUI.Active(MainBottomUI.Type.Default, Manage.Utility.GetString(915050), null);//Versus
	}

	public override void Exit()
	{
		mainUI = null;
		sceneUI.InActiveUI(TurnVersusSubScene.Type.Main);
		base.Exit();
	}

	/// <summary>
	/// Redraws the lobby from the manager.
	/// </summary>
	public void Refresh()
	{
		if (mainUI != null) mainUI.Apply(turnVsMgr);
	}

	void OnClickPlay(byte isMatching, uint matchIDx)
	{
		sceneProtocol.OnSend_R_TURNVERSUS_MATCH_PLAY(isMatching, 0, matchIDx);
	}

	void OnClickMatch(uint matchIDx)
	{
		sceneProtocol.OnSend_R_TURNVERSUS_MATCH_INFO(matchIDx);
	}
}
