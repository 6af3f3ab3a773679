namespace Match
{
	/// <summary>
	/// The screen side of one play module: Initialize opens the panels the module needs on the
	/// match scene UI, and the game states reach them through the scene UI's gameStateUI list.
	/// </summary>
	public abstract class ModuleUI
	{
		protected GamePlaySceneUI sceneUI { get; private set; }

		protected ModuleUI(GamePlaySceneUI sceneUI)
		{
			this.sceneUI = sceneUI;
		}

		public abstract PlayModuleType GetModuleType();

		/// <summary>Opens this module's panels.</summary>
		public virtual bool Initialize()
		{
			return null != sceneUI;
		}

		/// <summary>The match scene's panels a module opens (the stadium's own are not a module's).</summary>
		static readonly GamePlaySceneUI.UI[] panels =
		{
			GamePlaySceneUI.UI.GamePlay, GamePlaySceneUI.UI.ActionPlay, GamePlaySceneUI.UI.SimulPlay, GamePlaySceneUI.UI.VersusPlay,
			GamePlaySceneUI.UI.BatterControl, GamePlaySceneUI.UI.RunnerControl, GamePlaySceneUI.UI.PitcherControl, GamePlaySceneUI.UI.DefenderControl,
			GamePlaySceneUI.UI.TurnVersusPlay, GamePlaySceneUI.UI.HRModePlay, GamePlaySceneUI.UI.HRDerbyPlay,
			GamePlaySceneUI.UI.WatchAction, GamePlaySceneUI.UI.WatchSimul, GamePlaySceneUI.UI.WatchPitchZoneUI,
		};

		/// <summary>Closes every panel the module opened (a module opens only the scene's module
		/// panels, one module at a time) and clears their state listeners.</summary>
		public virtual void Destroy()
		{
			if (null == sceneUI) return;
			foreach (GamePlaySceneUI.UI panel in panels)
				sceneUI.Inactive<UIBase>((int)panel);
			if (null != sceneUI.gameStateUI)
				sceneUI.gameStateUI.Clear();
		}

		public virtual void OnEnter(StateType state)
		{
			if (null != sceneUI) sceneUI.OnEnter(state);
		}

		public virtual void OnUpdate(StateType state)
		{
			if (null != sceneUI) sceneUI.OnUpdate(state);
		}

		public virtual void OnExit(StateType state)
		{
			if (null != sceneUI) sceneUI.OnExit(state);
		}
	}
}
