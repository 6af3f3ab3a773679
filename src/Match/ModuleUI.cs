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

		/// <summary>Closes every panel the module opened.</summary>
		public virtual void Destroy()
		{
			if (null != sceneUI && null != sceneUI.gameStateUI)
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
