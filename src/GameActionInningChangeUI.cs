/*
 * Shows the panel for the inning-change state: both team headers, the score record, the inning
 * indicator and cards for the batters who come up next. OnEnter decides visibility through
 * SetActive and calls Apply only when the panel ended up active. Every value is read live from the
 * match GameManager, so Apply shows whatever state it holds at the moment of entry. The nested
 * InningInfo and NextBatter classes are inspector-serialized helpers, and each one renders one
 * part of the panel.
 */
using UnityEngine;
using System;
using Match;

public class GameActionInningChangeUI : UIBase, Match.IGameStateUI
{
    #region Field
    [SerializeField]
    protected Unit.TeamInfoUI 				    unit_Away;
    [SerializeField]
    protected Unit.TeamInfoUI 				    unit_Home;
    [SerializeField]
    protected MatchScoreRecordUI	            match_ScoreRec;
	[SerializeField]
	protected InningInfo inningInfos;
	[SerializeField]
	protected NextBatter[] nextBatters;
	[SerializeField]
	protected GameObject prefab_Card;
    #endregion
    #region Property
    private Match.GameManager gameMgr { get { return Match.Instance.gameMgr; } }
    private Match.GameScore gameScore { get { return gameMgr.gameInfo.gameScore; } }
    private Match.Team offenceTeam { get { return gameMgr.attackTeam; } }
	/// <summary>
	/// The team defending now is the one that bats after the change, so its batting order feeds the
	/// next-batter cards.
	/// </summary>
	private Match.Team nextOffenceTeam { get { return gameMgr.defenseTeam; } }
	private Match.Team awayTeam { get { return gameMgr.awayTeam; } }
    private Match.Team homeTeam { get { return gameMgr.homeTeam; } }
    #endregion
    #region Method

    public void Apply()
	{
		if(unit_Away != null) 
		{
			unit_Away.Apply(awayTeam.teamInfo, false);
			unit_Away.SetTeamSubColorFromTeamID(awayTeam.teamInfo.teamID, 0.4f);
		}

		if(unit_Home != null)
		{
			unit_Home.Apply(homeTeam.teamInfo, false);
			unit_Home.SetTeamSubColorFromTeamID(homeTeam.teamInfo.teamID, 0.4f);
		}

		if(match_ScoreRec != null)
		{
			match_ScoreRec.Apply(gameScore);
		}

		if(inningInfos != null)
		{
			inningInfos.Apply(gameScore);
        }

        // Fills one card per slot, starting at the next team's current batting order and wrapping
        // after index 8 so the order cycles through 0 to 8. For example, curBattingOrder 7 with
        // three slots shows batters 7, 8 and 0.
        if (nextBatters != null && 0 < nextBatters.Length)
        {
            int nxtIdx = nextOffenceTeam.curBattingOrder;

            for (int i = 0; i < nextBatters.Length; i++)
            {
                nextBatters[i].Apply(nextOffenceTeam.batters[nxtIdx], prefab_Card);
                nxtIdx++;

                if (nxtIdx > 8)
                {
                    nxtIdx = 0;
                }
            }
        }
    }
    #endregion

    #region Method Interface

    public void OnEnter(Match.StateType state)
    {
        SetActive(state);

        if (isActive == false)
        {
            return;
        }

        Apply();
    }

    public void OnUpdate(Match.StateType state)
    {
    }

    public void OnExit(Match.StateType state)
    {
    }

    /// <summary>
    /// The panel is visible only in the ChangeInning state, and only when the game is not
    /// turn-versus. Every other state hides it.
    /// </summary>
    public void SetActive(Match.StateType state)
    {
        bool show = false;

        switch (state)
        {
            case Match.StateType.ChangeInning:
                show = !gameMgr.isTurnVersus;
                break;
        }

        base.SetActive(show);
    }

    #endregion
    #region Sub class
    [Serializable]
    public class InningInfo
    {
        public UILabel label_Inning;
        public UISprite sprite_TopInning;
        public UISprite sprite_BotInning;

        /// <summary>
        /// When inningType is Bottom, the label shows inning + 1 and the top sprite is on. When it
        /// is Top, the label shows inning unchanged and the bottom sprite is on. For example,
        /// inning 3 at Bottom gives label 4 with the top sprite. Any other inningType turns both
        /// sprites off.
        /// </summary>
        public void Apply(Match.GameScore gameScore)
		{
			if(label_Inning != null)
			{
                UIUtil.SetLabel(label_Inning, (gameScore.inningType == Match.InningType.Bottom) ? (gameScore.inning + 1) : gameScore.inning);
			}

			if(sprite_TopInning != null)
			{
				UIUtil.SetActive(sprite_TopInning, gameScore.inningType == Match.InningType.Bottom );
			}

			if(sprite_BotInning != null)
			{
				UIUtil.SetActive(sprite_BotInning, gameScore.inningType == Match.InningType.Top );
			}
		}
    }

	[Serializable]
	public class NextBatter
	{
		public GameObject object_CardRoot;
		public UILabel label_Record;

        public SmallCardItem smallCardItem { get; set; }

        private bool isTutorial { get { return Match.Instance.gameMgr.isTutorial; } }

        /// <summary>
        /// The small card is instantiated from the prefab once under object_CardRoot and reused on
        /// later calls. In tutorial games the card gets only the player's base data, not the match
        /// player.
        /// </summary>
        public void Apply(Match.Player player, GameObject goPrefab)
		{
            if (smallCardItem == null)
            {
                smallCardItem = UIUtil.GetPrefab<SmallCardItem>(object_CardRoot, goPrefab, false);
            }

            if (smallCardItem != null)
            {
                if (isTutorial == true)
                {
                    smallCardItem.Apply(player.playerBase);
                }
                else
                {
                    smallCardItem.Apply(player);
                }

                smallCardItem.SetConditionActive(true);
            }

			if (label_Record != null)
			{
				// Hits and at-bats fall back to 0 when there is no batter record.
				int ab = (player != null && player.batterRec != null) ? player.batterRec.AB : 0;
				int hit = (player != null && player.batterRec != null) ? player.batterRec.HIT : 0;
                // The text is the lineup spot (batter_idx + 1, so index 0 shows 1), then the
                // string for that ID, then hits over at-bats. For example, index 2 with 1 hit in 3
                // at-bats ends in "(1/3)".
                string batbatOrder = string.Format("{0}{1}", player.lineupData.batter_idx + 1, Manage.Utility.GetString(910019));
				string msg = string.Format("{0}({1}/{2})", batbatOrder, hit, ab);
                UIUtil.SetLabel(label_Record, msg);
			}
        }
    }
    #endregion
}
