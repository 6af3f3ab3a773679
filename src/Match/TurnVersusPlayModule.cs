namespace Match
{
	/// <summary>
	/// A turn of a turn versus match: the user plays one inning by hand against the AI of the rival
	/// team (batting in one half, pitching in the other). The end of each half inning, and of the
	/// game, is told to the server (R_TURNVERSUS_MATCH_INNING_END); its reply opens the reward on
	/// the turn versus screen, and closing it at the inning's or the game's end ends the turn.
	/// </summary>
	public class TurnVersusPlayModule : SinglePlayModule
	{
		bool isTurnOver;

		public override PlayModuleType GetModuleType()
		{
			return PlayModuleType.TurnVersus;
		}

		public override bool Initialize()
		{
			isTurnOver = false;
			return base.Initialize();
		}

		/// <summary>Each half inning's end is told to the server; the turn ends with the inning.</summary>
		protected override void OnEnterChangeInningEnd()
		{
			base.OnEnterChangeInningEnd();
			isTurnOver = gameInfo.inningType == InningType.Top;
		}

		/// <summary>Once the user has seen the half's reward: after the top half the bottom half goes
		/// on; after the inning the turn ends.</summary>
		protected override void OnUpdateChangeInningEnd()
		{
			if (isTurnOver)
			{
				if (IsRewardSeen())
					gameMgr.SetGameState(StateType.GameExit);
				return;
			}
			if (!IsRewardSeen())
				return;
			base.OnUpdateChangeInningEnd();
		}

		protected override void OnEnterGameEnd()
		{
			base.OnEnterGameEnd();
			EndTurn();
		}

		protected override void OnUpdateGameEnd()
		{
			if (IsRewardSeen())
				base.OnUpdateGameEnd();
		}

		void EndTurn()
		{
			isTurnOver = true;
			GameKeeper.OnSend_INGAME_INNING_CHANGE();
		}

		/// <summary>The server has answered the inning end and the user closed its reward.</summary>
		bool IsRewardSeen()
		{
			if (GameKeeper.IsPauseInningChange())
				return false;
			GameTurnVersusPlayUI ui = TurnUI();
			return ui == null || !ui.resultUI.isOpen;
		}

		static GameTurnVersusPlayUI TurnUI()
		{
			GamePlayScene scene = AppScene.scene as GamePlayScene;
			return scene != null && scene.sceneUI != null ? scene.sceneUI.uiTurnVersus : null;
		}
	}
}
