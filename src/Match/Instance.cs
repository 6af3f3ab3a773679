/*
 * Holds the match-wide managers as static properties that other code reaches without passing
 * references around. Initialize builds them from a DataManager and sets the table levels. Loading
 * then polls the resource loader. Update and FixedUpdate forward to the GameManager only once
 * loading is done. Destroy tears it all down and clears every reference.
 */
using UnityEngine;


namespace Match
{
	public static class Instance
	{
		public static DataManager	dataMgr			{ get; private set; }
		public static GameManager	gameMgr			{ get; private set; }
		/// <summary>
		/// Falls back to GameMode.None when no DataManager has been set, so isTutorial stays false
		/// before Initialize.
		/// </summary>
		public static GameMode		gameMode		{ get { return (dataMgr != null) ? dataMgr.gameMode : GameMode.None; } }
		public static MatchProtocol	matchProtocol	{ get; private set; }
		public static MatchSimulator matchSimulator	{ get; private set; }
		public static RescLoader	rescLoader		{ get; private set; }
		/// <summary>
		/// With no loader this reads as not loading, so Update and FixedUpdate are not blocked.
		/// </summary>
		public static bool			isLoading		{ get { return (rescLoader != null) ? (!rescLoader.isDone) : false; } }
		public static bool 			isTutorial		{ get { return (gameMode == GameMode.Tutorial) ? true : false; } }

		public static bool Initialize(DataManager data, RescLoader loader = null, bool simulator = false)
		{
			dataMgr = data;
			gameMgr = new GameManager();
			matchProtocol = new MatchProtocol();
			matchSimulator = simulator ? new MatchSimulator() : null;
			rescLoader = (loader != null) ? loader : new RescLoader();

			// One game level from the set info selects the level of all three rule tables, and it
			// is cast to each table's own enum. They are set before gameMgr.Initialize runs.
			var level = data.setInfo.gameLevel;
			GameRuleTBL.SetLevel((GameRuleLevel)level);
			GameConfigTBL.SetLevel((GameConfigLevel)level);
			GlobalConstTBL.SetLevel((GlobalConstLevel)level);
			
			// On failure the properties stay assigned, so callers should still call Destroy.
			if (!gameMgr.Initialize(data, simulator))
				return false;

			return true;
		}

		public static bool Loading()
		{
			// Res 로딩 대기
			if (!rescLoader.Loading())
				return false;

			return true;
		}

		public static void Destroy()
		{
			if (gameMgr != null)
			{
				gameMgr.Destroy();
			}
			gameMgr = null;
			dataMgr = null;
			matchProtocol = null;
			matchSimulator = null;
			rescLoader = null;
		}

		public static void Update()
		{
			// Frames are skipped while resources are still loading, so GameManager never runs on a
			// partly loaded state.
			if (gameMgr != null && !isLoading)
			{
				gameMgr.Update();
			}
		}

		public static void FixedUpdate()
		{
			if (gameMgr != null && !isLoading)
			{
				gameMgr.FixedUpdate();
			}
		}
	}
}
