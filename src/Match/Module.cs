using UnityEngine;

namespace Match
{
	/// <summary>
	/// One play module (single, AI, network, view, derby ...): GameModule drives the current one
	/// through the game states. Instance gives the managers of the running match.
	/// </summary>
	public abstract class Module
	{
		/// <summary>The managers of the match this module plays (the static Match.Instance).</summary>
		public sealed class MatchInstance
		{
			public DataManager		dataMgr			{ get { return global::Match.Instance.dataMgr; } }
			public GameManager		gameMgr			{ get { return global::Match.Instance.gameMgr; } }
			public MatchProtocol	matchProtocol	{ get { return global::Match.Instance.matchProtocol; } }
			public MatchSimulator	matchSimulator	{ get { return global::Match.Instance.matchSimulator; } }
			public GameMode			gameMode		{ get { return global::Match.Instance.gameMode; } }
		}

		static readonly MatchInstance instance = new MatchInstance();
		protected MatchInstance Instance { get { return instance; } }

		public abstract bool Initialize();
		public abstract void Destroy();
		public abstract PlayModuleType GetModuleType();

		public virtual float CalcTimeScale(StateType state) { return 1f; }
		public virtual void PauseTimer() { }
		public virtual void ResumeTimer() { }

		public virtual void OnEnter(StateType state) { }
		public virtual void OnUpdate(StateType state) { }
		public virtual void OnExit(StateType state) { }
	}
}
