/*
 * Shows the win, hold, save and lose pitchers of a finished game, each in its own PitcherInfoUI
 * slot. Apply gathers hold pitcher IDs from both team records and passes each slot either one ID
 * or the list of hold IDs. Each slot looks the player up in PlayerTBL and shows the name, year
 * text and year icon. If no player is found, it shows a dash over a different background color.
 */
using UnityEngine;
using System.Collections.Generic;

public class MatchResultPitcherUI : UIBase
{
	/// <summary>
	/// Values are passed as indices into stringUIS for the four title labels.
	/// </summary>
	enum StringUIS_Index
	{
		TITLE_WIN = 0,
		TITLE_HOLD = 1,
		TITLE_SAVE = 2,
		TITLE_LOSE = 3,
	}

	[SerializeField]
	private Unit.StringUIs			stringUIS = null;				// 라벨 모음
	[SerializeField]
	private PitcherInfoUI			uiWinInfo = null;
	[SerializeField]
	private PitcherInfoUI			uiHoldInfo = null;
	[SerializeField]
	private PitcherInfoUI			uiSaveInfo = null;
	[SerializeField]
	private PitcherInfoUI			uiLoseInfo = null;

	public override void Init()
	{
		base.Init();
		
		// The titles are set once here from text IDs; Apply never touches them.
		Unit.StringUIs.SetLabel(stringUIS, (int)StringUIS_Index.TITLE_WIN, 900121);
		Unit.StringUIs.SetLabel(stringUIS, (int)StringUIS_Index.TITLE_HOLD, 900147);
		Unit.StringUIs.SetLabel(stringUIS, (int)StringUIS_Index.TITLE_SAVE, 900124);
		Unit.StringUIs.SetLabel(stringUIS, (int)StringUIS_Index.TITLE_LOSE, 912056);
	}
	
	public override void Clear()
	{
		base.Clear();
	}

	public void Apply(Match.GameResult result, bool isHome)
	{
		// Hold IDs from the isHome side are gathered before the other team's. Only the first ID in
		// the list gets its name shown in the hold slot.
		List<int> _holdIDs = GetListHold(result, isHome);
		SetPitchersRecord(result.winPitcherUID, result.savePitcherUID, result.losePitcherUID, _holdIDs);
	}

	void SetPitchersRecord(int winID, int saveID, int loseID, int holdID)
	{
		uiWinInfo.Apply(winID);
		uiSaveInfo.Apply(saveID);
		uiLoseInfo.Apply(loseID);
		uiHoldInfo.Apply(holdID);
	}

	void SetPitchersRecord(int winID, int saveID, int loseID, List<int> holdIDs)
	{
		uiWinInfo.Apply(winID);
		uiSaveInfo.Apply(saveID);
		uiLoseInfo.Apply(loseID);
		uiHoldInfo.Apply(holdIDs);
	}

	List<int> GetListHold(Match.GameResult result, bool isHome)
	{
		List<int> _listHoldIDs = new List<int>();

		if (isHome)
		{
			result.homeTeamRecord.GatherHoldPitcherIDs(ref _listHoldIDs);
			result.awayTeamRecord.GatherHoldPitcherIDs(ref _listHoldIDs);
		}
		else
		{
			result.awayTeamRecord.GatherHoldPitcherIDs(ref _listHoldIDs);
			result.homeTeamRecord.GatherHoldPitcherIDs(ref _listHoldIDs);
		}

		return _listHoldIDs;
	}

	[System.Serializable]
	public class PitcherInfoUI
	{
		public UILabel		label_Name;
		public UILabel		label_Year;
		public UISprite		sprite_Year;
		public UISprite		sprite_BG;


		public void Apply(int playerID)
		{
			// An ID of zero or below means no pitcher and skips the table lookup. A lookup that
			// returns null gets the same dash display.
			PlayerData _data = (playerID <= 0) ? null : PlayerTBL.GetData(playerID);
			if (_data != null)
			{
				SetBG(true);
				SetActiveYear(true);
				SetPitchInfo(_data);
			}
			else
			{
				SetBG(false);
				SetActiveYear(false);
				UIUtil.SetLabel(label_Name, "       -");
			}
		}


		public void Apply(List<int> playerIDs)
		{
			// Only the first ID's player is shown, and _count is the number of further holds. For
			// example, three IDs show the first name combined with 2 through format 910908. If the
			// first ID has no table entry, the slot shows the dash even when later IDs exist.
			int _count = 0;
			PlayerData _data = null;
			if (playerIDs != null && 0 < playerIDs.Count)
			{
				_data = PlayerTBL.GetData(playerIDs[0]);
				_count = playerIDs.Count - 1;
			}

			if (_data != null)
			{
				SetBG(true);
				SetActiveYear(true);
				if (0 < _count)
				{
					SetPitchInfo(_data, _count);
				}
				else
				{
					SetPitchInfo(_data);
				}
			}
			else
			{
				SetBG(false);
				SetActiveYear(false);
				UIUtil.SetLabel(label_Name, "       -");
			}						
		}


		void SetActiveYear(bool isActive)
		{
			UIUtil.SetActive(label_Year, isActive);
			UIUtil.SetActive(sprite_Year, isActive);
		}

		
		void SetPitchInfo(PlayerData player, int count = 0)
		{
			if (0 < count)
			{
				UIUtil.SetLabel(label_Name, Manage.Utility.GetStringFormat(910908, player.name, count));
			}
			else
			{
				UIUtil.SetLabel(label_Name, player.name);
			}

			UIUtil.SetLabel(label_Year, Card.Utility.GetYearText(player));
			Card.Utility.SetCardIcon(sprite_Year, Card.Utility.GetYearIcon(player, UnitEnum.Size.Large));
		}


		/// <summary>
		/// Uses Color_07 for a filled slot and Color_06 for an empty one; a slot with no sprite
		/// assigned is left alone.
		/// </summary>
		void SetBG(bool isVaild)
		{
			if (null != sprite_BG)
			{
				sprite_BG.color = isVaild ? CustomColor.Color_07 : CustomColor.Color_06;
			}
		}

	}
}
