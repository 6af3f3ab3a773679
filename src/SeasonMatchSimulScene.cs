/*
 * A season sub-scene that plays a simulated match inside Enter and moves on at once. It loads the
 * match data, applies the game loader when one is present, runs the simulator and sends the game
 * end. It then marks the season status as MatchFinish and switches to the MatchFinish state.
 * Execute does nothing, and Exit hides the waiting UI and destroys the match instance.
 */
using UnityEngine;

public class SeasonMatchSimulScene : SeasonSubScene
{
	// [ var define ]
	// ---------------------------------------------
	public SeasonMatchSimulScene(SeasonScene root) : base(root, SeasonSubScene.Type.MatchSimul)
	{
	}

	// [ property define ]
	// ---------------------------------------------
	Match.GameManager gameMgr
	{
		get { return (Match.Instance.gameMgr); }
	}

	// [ define function ]				<State>
	// ---------------------------------------------
	public override void Enter()
	{
		base.Enter();

		// 경기정보 로딩
		WaitingUI.Active(true, true);
		Match.Instance.Initialize(seasonMgr.matchDataMgr, null, true);
		Match.Instance.Loading(); // UI/경기 너무 느려서 비동기 포기..

		if (null != seasonMgr.matchDataMgr.gameLoader)
		{
			seasonMgr.matchDataMgr.gameLoader.ApplyMatchGame(gameMgr, true);
		}

		if (null != gameMgr.gameKeeper)
		{
			// The turn end sender is hooked up only when a game keeper exists.
			Match.GameKeeper.onSendGameEnd = SeasonMatchProtocol.OnSend_N_SEASON_INGAME_TURNEND;
		}
		Match.Instance.matchSimulator.Start();

		// 서버 동기화
		gameMgr.gameKeeper.ResetSimul();
		Match.GameKeeper.OnSend_INGAME_GAMEEND();

		seasonMgr.OnStatus(SeasonStatus.MatchFinish);
		sceneMgr.ChangeState(SeasonSubScene.Type.MatchFinish, true);
	}

	public override void Execute()
	{
	}

	public override void Exit()
	{
		WaitingUI.Active(false);

		Match.Instance.Destroy();

		base.Exit();
	}

	// [ command function ]
	// ---------------------------------------------
	public override bool OnBack()
	{
		return true;
	}
}
