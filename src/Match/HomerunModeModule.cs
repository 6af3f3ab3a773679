namespace Match
{
	/// <summary>
	/// The homerun mode: the derby's timed batting against the pitcher the user chose, alone and
	/// without the season's rounds. Each ball put in play is told to the server
	/// (N_HOMERUNMODE_DATA); when the clock has run out the run's totals become the homerun
	/// manager's result, which the homerun scene shows and reports when the play scene ends.
	/// </summary>
	public class HomerunModeModule : HomerunDerbyModule
	{
		public override PlayModuleType GetModuleType()
		{
			return PlayModuleType.HomerunMode;
		}

		/// <summary>The run is never waiting for an opponent: a wait ends it.</summary>
		protected override void OnEnterWait()
		{
			gameMgr.SetGameState(StateType.GameExit);
		}

		protected override void OnEnterPitchAndSteal()
		{
			if (0f < remainTime)
			{
				base.OnEnterPitchAndSteal();
				return;
			}
			// out of time: the run is over
			isCalcTime = false;
			hrDerby.isEnding = true;
			if (hrRound != null) hrRound.OnResult();
			HRDerbyPlayerEx user = userPlayer;
			if (user != null)
				Singleton<HomerunManager>.Inst.GetResult().Refresh(user.curPoint, user.totalCount, user.comboCount, (int)user.maxDistance);
			gameMgr.SetGameState(StateType.GameEnd);
		}

		/// <summary>A ball in play scores its hit point and its distance's point (HomerunDistancePointTBL).</summary>
		protected override void OnHit()
		{
			hrPoint.hitPoint = (int)HomerunDefineTBL.GetData(eHomerunDefine.eHomerunDefine_HitPoint);
			hrPoint.distancePoint = HomerunDistancePointTBL.GetPoint(gameInfo.impactDistance);
			base.OnHit();
			Send(false);
		}

		/// <summary>A homerun scores the homerun point and its distance's point.</summary>
		protected override void OnHomerun()
		{
			hrPoint.homerunPoint = (int)HomerunDefineTBL.GetData(eHomerunDefine.eHomerunDefine_HomerunPoint);
			hrPoint.distancePoint = HomerunDistancePointTBL.GetPoint(gameInfo.impactDistance);
			base.OnHomerun();
			if (userPlayer != null) userPlayer.player.AddRecord(1, gameInfo.impactDistance, hrPoint.totalPoint, hrCombo > 0 ? 1 : 0);
			Send(true);
		}

		void Send(bool isHomerun)
		{
			GamePlayScene scene = AppScene.scene as GamePlayScene;
			if (scene != null && scene.sceneProtocol != null && userPlayer != null)
				scene.sceneProtocol.OnSend_N_HOMERUNMODE_DATA(hrPoint.totalPoint, isHomerun, userPlayer.comboCount, (int)gameInfo.impactDistance);
		}

		protected override void OnUpdateGameEnd()
		{
			if (timer.Active && gameEndTime < timer.Time)
				gameMgr.SetGameState(StateType.GameExit);
		}
	}
}
