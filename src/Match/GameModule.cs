using UnityEngine;

namespace Match
{
	/// <summary>
	/// Holds the play module of the running match and passes it the game state calls. A module
	/// change asked without force waits for the end of the turn (GameState calls OnChange when it
	/// leaves TurnEnd), so a pitch in progress is never played by two modules.
	/// </summary>
	public class GameModule
	{
		public Module			curModule		{ get; private set; }
		/// <summary>The type the current module was made for (a shared module class may report its own).</summary>
		public PlayModuleType	curModuleType	{ get; private set; }
		public PlayModuleType	nextModuleType	{ get; private set; }

		public GameModule()
		{
			curModule = null;
			curModuleType = PlayModuleType.Max;
			nextModuleType = PlayModuleType.Max;
		}

		public static Module Create(PlayModuleType type)
		{
			switch (type)
			{
				case PlayModuleType.Single:			return new SinglePlayModule();
				case PlayModuleType.SingleAI:		return new SingleAIPlayModule();
				case PlayModuleType.SingleView:		return new SingleViewPlayModule();
				case PlayModuleType.Network:		return new NetPlayModule();
				case PlayModuleType.TurnVersus:		return new TurnVersusPlayModule();
				case PlayModuleType.NetworkAI:		return new NetAIPlayModule();
				case PlayModuleType.NetworkView:
				case PlayModuleType.WatchAction:	return new NetViewPlayModule();
				case PlayModuleType.WatchSimul:		return new SingleViewPlayModule();
				case PlayModuleType.Tutorial:		return new TutorialModule();
				case PlayModuleType.HomerunDerby:	return new HomerunDerbyModule();
				case PlayModuleType.HomerunMode:	return new HomerunModeModule();
				case PlayModuleType.ClubOccupy:		return new ClubOccupyPlayModule();
				case PlayModuleType.ClubOccupyAI:	return new ClubOccupyAIModule();
				case PlayModuleType.ClubOccupyView:	return new ClubOccupyViewModule();
			}
			return null;
		}

		/// <summary>Marks the module to take over at the end of the current turn.</summary>
		public void SetNextModule(PlayModuleType type)
		{
			nextModuleType = type;
		}

		/// <summary>With force the module changes now; otherwise at the end of the turn.</summary>
		public void Change(PlayModuleType type, bool force = false)
		{
			nextModuleType = type;
			if (force || curModule == null)
				OnChange();
		}

		/// <summary>Swaps in the module set by Change/SetNextModule, if it differs.</summary>
		public void OnChange()
		{
			if (nextModuleType == PlayModuleType.Max)
				return;
			if (curModule != null && curModuleType == nextModuleType)
				return;

			Module module = Create(nextModuleType);
			if (module == null)
			{
				Debug.LogError("GameModule: no module for " + nextModuleType);
				return;
			}

			if (curModule != null)
				curModule.Destroy();
			curModule = module;
			curModuleType = nextModuleType;
			// A match played on this client alone is judged here (the AI of both sides runs on it);
			// in a network or watched match the match protocol tells which client is the main one.
			if (!IsNetworkModule(curModuleType) && Instance.gameMgr != null)
				Instance.gameMgr.gameInfo.mainClient = true;
			curModule.Initialize();
		}

		static bool IsNetworkModule(PlayModuleType type)
		{
			switch (type)
			{
				case PlayModuleType.Network: case PlayModuleType.NetworkAI: case PlayModuleType.NetworkView:
				case PlayModuleType.WatchAction: case PlayModuleType.WatchSimul:
					return true;
			}
			return false;
		}

		public void Enter(StateType state)	{ if (curModule != null) curModule.OnEnter(state); }
		public void Update(StateType state)	{ if (curModule != null) curModule.OnUpdate(state); }
		public void Exit(StateType state)	{ if (curModule != null) curModule.OnExit(state); }

		public void Destroy()
		{
			if (curModule != null)
				curModule.Destroy();
			curModule = null;
			curModuleType = PlayModuleType.Max;
			nextModuleType = PlayModuleType.Max;
		}
	}
}
