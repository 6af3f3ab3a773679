using UnityEngine;
using Match;

/// <summary>
/// Loads the match of GamePlayScene: Enter builds the match instance from the data of the
/// current mode and starts loading its resources; Execute (each frame) waits for the load,
/// then restores the saved match (or starts a new one), starts the mode's play module and
/// tells the scene the load is done.
/// </summary>
public class GameLoadScene
{
	readonly GamePlayScene scene;
	bool started;
	bool finished;

	public GameLoadScene(GamePlayScene scene)
	{
		this.scene = scene;
	}

	public void Enter()
	{
		DataManager data = GameData.matchDataMgr;
		if (data == null)
		{
			Debug.LogError("[LOAD] no match data for mode " + GameData.matchMode);
			return;
		}
		RescLoader loader = (scene != null) ? new RescAsyncLoader(scene) : null;
		if (!Match.Instance.Initialize(data, loader))
		{
			Debug.LogError("[LOAD] match initialize failed");
			return;
		}
		started = Match.Instance.Loading();
	}

	public void Execute()
	{
		if (!started || finished || Match.Instance.isLoading)
			return;
		finished = true;

		DataManager data = Match.Instance.dataMgr;
		GameManager gameMgr = Match.Instance.gameMgr;
		if (data.gameLoader != null)
			data.gameLoader.ApplyMatchGame(gameMgr);
		if (gameMgr.GetGameState() == StateType.None)
		{
			GameRecorder.OnGameStart();
			gameMgr.SetGameState(StateType.MatchStart, true);
		}
		gameMgr.ChangeModule(data.moduleType, true);

		if (scene != null)
			scene.OnLoadFinish();
	}

	/// <summary>The play scene is left before its load is over: the load stops, and its loading image closes.</summary>
	public void Break()
	{
		if (Match.Instance.rescLoader != null && Match.Instance.isLoading)
			Match.Instance.rescLoader.Break();
		Exit();
	}

	/// <summary>The load is over: the loading image that AppScene opened for the play scene closes.</summary>
	public void Exit()
	{
		started = false;
		LoadingImageUI.Close();
	}
}
