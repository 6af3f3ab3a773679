/*
 * Shows the current batter's card in a match: base info, lineup slot and position, the situation
 * recorded for this batter, skill, synergy and set-equipment indicators, record, and hits in this
 * game. Apply reads live game data through Match.Instance's game manager on each call, so it can
 * only run while a match exists. The two serializable structs only tint or swap sprites. The
 * synergy check uses the attacking team's synergy IDs.
 */
using System;

using Manage;
using Unit;
using UnityEngine;
using Utility = Manage.Utility;

public class MatchBatterSituationItem : UIBase
{
	[SerializeField]
	private Unit.PlayerBaseUI	unit_PlayerBase = null;

	[SerializeField]
	private Unit.PlayerRecordUI	unit_Record = null;

	[SerializeField]
	private MatchSituationInfoUI item_Situation = null;

	[SerializeField]
	private SkillInfo item_Skill = new SkillInfo();

	[SerializeField]
	private SkillInfo item_Synergy = new SkillInfo();

	[SerializeField]
	private SetEquipInfo item_SetEquip = new SetEquipInfo();

	[SerializeField]
	private UILabel label_Bat = null;

	public Boolean isSetting { get; private set; }
	private Match.GameManager			gameMgr			{ get { return Match.Instance.gameMgr;		} }
	private Match.GameSituation			gameSituation	{ get { return gameMgr.gameSituation;		} }
	private Match.InningType			inningType		{ get { return gameMgr.gameInfo.gameScore.inningType;	} }

	public void Apply(Match.Player player)
	{
		// A null batter hides the whole item instead of clearing its fields.
		if(player == null)
		{
			SetActive(false);

			return;
		}

		if(unit_PlayerBase != null)
		{
			unit_PlayerBase.Apply(player.playerBase);
			unit_PlayerBase.SetPlayerPosition(player.lineupData.batter_pos, true);
			unit_PlayerBase.SetPlayerSlotIndex(player.lineupData.batter_idx, false);
			unit_PlayerBase.SetPlayerOverall(player.realOverall);
		}

		if(item_Situation != null)
		{
			// Looks up this player's entry for the current inning type. The view is applied even
			// when no entry is found, but the situation marker is set only for a found entry.
			Match.GameSituationInfo situation = gameSituation.FindFromDesc(player.playerID, inningType);

			item_Situation.Apply(situation);

			if(situation != null)
			{
				item_Situation.SetSituation(situation.situation, 0);
			}
		}

		item_Skill.ApplySkill(player);

		item_Synergy.ApplySynergy(player, gameMgr.attackTeam.teamInfo.synergyIDs);

		item_SetEquip.ApplySetEquip(player.playerBase);

		if(unit_Record != null)
		{
			unit_Record.Apply(Utility.GetRecord(player));
		}

		if(label_Bat != null)
		{
			// A missing batting record counts as 0 hits in 0 at-bats. For example, 2 hits in 4
			// at-bats shows as 2/4, with each number wrapped in its own colour tag.
			Int32 hit = player.batterRec != null ? player.batterRec.HIT : 0;
			Int32 ab  = player.batterRec != null ? player.batterRec.AB : 0;

			UIUtil.SetLabel(label_Bat, string.Format("[FF0000]{0}[-][22252A]/{1}[-]", hit, ab), null);
		}
	}

	public void Reset()
	{
		item_Situation.Reset();
	}

	[Serializable]
	public struct SkillInfo
	{
		[SerializeField]
		private UISprite sprite_Icon;

		[SerializeField]
		private UISprite sprite_Lock;

		public void ApplySkill(Match.Player player)
		{
			if(sprite_Icon == null)
			{
				return;
			}

			// The lock sprite starts hidden, so the early return for a player without skills
			// leaves it hidden.
			UIUtil.SetActive(sprite_Lock, false);

			if(player == null
			|| player.skillCaster == null
			|| player.skillCaster.skills == null
			|| player.skillCaster.skills.Count <= 0)
			{
				UIUtil.SetSprite(sprite_Icon, "SKILL", false);

				return;
			}

			// Each entry flagged as a skill overwrites the icon, so with several skills the last
			// one's grade icon stays. A grade missing from the table falls back to the default
			// sprite.
			for(Int32 i = 0; i < player.skillCaster.skills.Count; ++i)
			{
				if(player.skillCaster.skills[i].isSkill == false)
				{
					continue;
				}

				SkillData data = player.skillCaster.skills[i].skillData;
				SkillGradeData gradeData = SkillGradeTBL.GetData(data != null ? data.skillGrade : 0);

				if(sprite_Icon != null)
				{
					UIUtil.SetSprite(sprite_Icon, gradeData != null ? gradeData.gradeIcon : "SKILL", false);
				}
			}

			// The lock sprite is shown and given 1f when the skill is locked; otherwise it is
			// hidden and given 0.4f.
			UIUtil.SetActive(sprite_Lock, player.isSkillLock);
			UIUtil.SetColor(sprite_Lock, player.isSkillLock ? 1f : 0.4f);
		}

		public void ApplySynergy(Match.Player player, Synergy.IDs _IDs)
		{
			Boolean bExit = false;

			if(player != null
			&& player.skillCaster != null
			&& player.skillCaster.skills != null)
			{
				String strUID = String.Empty;

				// For each positive synergy ID, searches the player's skills for one whose unique
				// ID matches the synergy's skill UID. An active match sets colour 13 and returns
				// at once. An inactive match sets colour 7 but keeps searching, so a later active
				// match still wins. With no match, the icon gets colour 10 below.
				for(Int32 i = 0; i < _IDs.Count; ++i)
				{
					if(_IDs[i] <= 0)
					{
						continue;
					}

					for(Int32 j = 0; j < player.skillCaster.skills.Count; ++j)
					{
						Match.SkillInfo info = player.skillCaster.skills[j];

						if(info == null || info.skillData == null)
						{
							continue;
						}

						SynergyData data = PlayerSynergyTBL.GetData(_IDs[i]);

						if(data != null && info.skillData.uniqueID == data.skillUID)
						{
							bExit = true;

							if(info.isActive)
							{
								UIUtil.SetColor(sprite_Icon, ContentsColorTBL.GetColor(13));

								return;
							}
							else
							{
								UIUtil.SetColor(sprite_Icon, ContentsColorTBL.GetColor(7));
							}
						}
					}
				}
			}

			if(bExit == false
			&& sprite_Icon != null)
			{
				UIUtil.SetColor(sprite_Icon, ContentsColorTBL.GetColor(10));
			}
		}
	}

	[Serializable]
	public struct SetEquipInfo
	{
		[SerializeField]
		private UISprite sprite_Icon;

		public void ApplySetEquip(PlayerBase player)
		{
			// The icon gets colour 13 when the player has at least one set equipment entry, and
			// colour 7 otherwise.
			if(player.equipment.setEquips != null
			&& 0 < player.equipment.setEquips.Count)
			{
				UIUtil.SetColor(sprite_Icon, ContentsColorTBL.GetColor(13));
			}
			else
			{
				UIUtil.SetColor(sprite_Icon, ContentsColorTBL.GetColor(7));
			}
		}
	}
}
