/*
 * Fills one player's panel for the match: a card built from a prefab, base info with batting slot
 * and position, records, skill and synergy info, set equipment and a headline for an ongoing
 * streak. Apply takes the player's team for its synergy ids and reads skill casting state from the
 * current game manager. OnClick expands or collapses a grid, but only while isGridHaveChild is
 * true.
 */
using UnityEngine;

using Manage;
using Match;
using Utility = Manage.Utility;

public class GamePlayerInfo : UIBase
{
	[SerializeField] GameObject object_CardRoot;
	[SerializeField] Unit.PlayerBaseUI unit_PlayerBaseUI;
	[SerializeField] MatchSkillInfo skillInfo;
	[SerializeField] MatchSkillInfo synergyInfo;
	[SerializeField] PlayerRecord records;
	[HideInInspector] PlayerCardUI card;
	[SerializeField] UILabel label_Top;
	[SerializeField] UIButtonEx button_Extend;
	[SerializeField] UISprite sprite_ActiveBG;
	[SerializeField] UIGrid uiGrid;
	[SerializeField] MatchSetEquipInfo setEquipInfo;

	bool isGridActive = false;
	bool isGridHaveChild = false;

	GameManager gameMgr { get { return Match.Instance.gameMgr; } }
    bool isTutorial { get { return Instance.gameMgr.isTutorial; } }
	public override void Init()
	{
		base.Init();
		
	}

	/// <summary>
	/// The card is created under object_CardRoot on the first call and reused afterwards, so
	/// cardPrefab matters only on that first call. In a tutorial the card is built from the
	/// player's base data instead of the match player.
	/// </summary>
	public void Apply(Team team, Player player, GameObject cardPrefab)
	{
		if ( card == null ) { card = UIUtil.GetPrefab<PlayerCardUI>(object_CardRoot, cardPrefab, false); }
		if ( card != null )
		{
			if (isTutorial)
			{
				card.Apply(player.playerBase);
			}
			else
      		{
				card.Apply(player);
			}
			card.SetConditionActive(true);
		}

		if ( unit_PlayerBaseUI != null )
		{
			unit_PlayerBaseUI.Apply(player.playerBase);
			unit_PlayerBaseUI.SetPlayerSlotIndex(player.lineupData.batter_idx, false);
			unit_PlayerBaseUI.SetPlayerPosition(player.lineupData.pitcher_pos, true);
		}

		if ( records != null )
		{
			records.Apply(player);
		}

		if(skillInfo != null)
		{
			skillInfo.ApplySkill(player, gameMgr.skillCasting, player.playerBase.skillUID);
		}
		
		if(synergyInfo != null)
		{
			synergyInfo.ApplySynergy(player, gameMgr.skillCasting, team.teamInfo.synergyIDs);	
		}

		if ( setEquipInfo != null )
		{
			setEquipInfo.Apply(player);
		}

		SetTopLabel(player);
	}

	/// <summary>
	/// Scans streak table rows 0 to 9 for the player's role and shows the first row whose ongoing
	/// count has reached its threshold; rows after it are not checked. Rows that are missing,
	/// belong to the other role or have the RecordMax type are skipped. For example, a row with
	/// threshold 3 and ongoing 4 shows that streak with 4. If no row qualifies, the label is
	/// cleared.
	/// </summary>
	void SetTopLabel(Match.Player player)
	{
		if(null == label_Top)
		{
			return;
		}

		bool haveRecord = false;

		for (int i=0; i<10; ++i)
		{
			var rec = SeasonStreakRecordTBL.GetData(i, player.isPitcher);
			if (rec == null)
				continue;

			if (rec.isPitcher != player.isPitcher)
				continue;

			if (rec.type == StreakRecord.Type.RecordMax)
				continue;

			var record = player.recorder.GetRecord(rec.type);

			if (record.ongoing >= rec.streakRecordCount)
			{
				SetTopLabel(record, rec.type);
				haveRecord = true;
				break;
			}
		}

		if(!haveRecord)
		{
			UIUtil.SetLabel(label_Top, string.Empty);
		}			
	}

	/// <summary>
	/// Maps the streak type to a string id and formats it with the ongoing count. A type missing
	/// from the switch keeps id 0.
	/// </summary>
	void SetTopLabel(StreakRecord.Value value, StreakRecord.Type type)
	{
		int textID = 0;
		switch(type)
		{
			case StreakRecord.Type.Bat_Hit:
			textID = 910355;
			break;
			case StreakRecord.Type.Bat_Homerun:
			textID = 910356;
			break;
			case StreakRecord.Type.Game_Hit:
			textID = 910357;
			break;
			case StreakRecord.Type.Game_Homerun:
			textID = 910358;
			break;
			case StreakRecord.Type.Game_Steal:
			textID = 910359;
			break;
			case StreakRecord.Type.Game_RBI:
			textID = 910360;
			break;
			case StreakRecord.Type.Game_Runs:
			textID = 910361;
			break;
			case StreakRecord.Type.Bat_Strikeout:
			textID = 910362;
			break;
			case StreakRecord.Type.Bat_Out:
			textID = 910363;
			break;
			case StreakRecord.Type.Game_QS:
			textID = 910364;
			break;
		}

		UIUtil.SetLabel(label_Top, Utility.GetStringFormat(textID, value.ongoing.ToString()));
	}

	/// <summary>
	/// The grid and its background are toggled together, so they always match.
	/// </summary>
	public void OnClick()
	{
		if (false == isGridHaveChild)
			return;

		isGridActive = !isGridActive;

		UIUtil.SetActive(uiGrid, isGridActive);
		UIUtil.SetActive(sprite_ActiveBG, isGridActive);
	}

	/// <summary>
	/// The record part of the panel: stats come from Utility.GetRecord, and the title from the
	/// player's ranking wrapped in PlayerRecRank. Either unit may be unassigned.
	/// </summary>
	[System.Serializable]
	public class PlayerRecord
	{
		public Unit.PlayerRecordUI unit_PlayerRecord;
		public Unit.TitleHolderUI unit_TitleHolder;

		public void Apply(Match.Player player)
		{
			if ( unit_PlayerRecord != null ) { unit_PlayerRecord.Apply(Utility.GetRecord(player)); }
			if ( unit_TitleHolder != null ) { unit_TitleHolder.Apply(new PlayerRecRank(player.playerBase.ranking)); }
		}
	}
}
