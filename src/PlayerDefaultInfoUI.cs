/*
 * Fills the default-info page of a player detail view: the detail state panel, record year,
 * favorite icon, auction price graph, skill list and a record table. The table switches between
 * real, season, action and simulation records. Apply runs the setup in a fixed order, and
 * InitRecord clears every cached record except Real, which is built locally from the player. When
 * a picked type's slot is still null, sendRecordAction asks the owner to fetch it. ApplyRecord
 * later fills the six fetched slots and shows the type stored in setInfo.recType. Two nested
 * serializable classes drive the skill list and the record-type picker.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Text;

public class PlayerDefaultInfoUI : MonoBehaviour
{
	/// <summary>
	/// Values index the record cache, and Max is its length.
	/// </summary>
	public enum Record
	{
		Real		= 0,
		Season		= 1,
		Action		= 2,
		Simul		= 3,
		TotalSeason	= 4,
		TotalAction	= 5,
		TotalSimul	= 6,

		Max			= 7,
	}

	[SerializeField] private UILabel[]				label;
	[SerializeField] private Unit.PlayerRecordUI	recordUI;
	[SerializeField] private RecordSelectedUI		uiRecordSelected;
	[SerializeField] private SkillListGroupUI		uiSkillGroup;

	[SerializeField] private GameObject					uiDetailInfoGroup;
	[SerializeField] public PlayerDetailStateUI			DetailStateUI;
	[SerializeField] private AuctionGraphUI				auctionGraphUI;
	[SerializeField] private UILabel					label_RecodeYear;
	[SerializeField] private UILabel					label_Check_RacordYear;
	[SerializeField] private UISprite					sprite_FavoriteIcon;

	[SerializeField] private UIToggleGx[]			toggle_record;

	public PlayerDetailBoxUI.SetInfo	setInfo		{ get; private set; }
	public PlayerBase					playerBase	{ get; private set; }

	/// <summary>
	/// One slot per Record value; a null slot means that record has not yet been delivered through
	/// ApplyRecord.
	/// </summary>
	private IRecord[] record = new IRecord[(int) Record.Max];

	/// <summary>
	/// Assigned by the owner after Apply; OnSeason, OnVersus and OnVersusAction invoke it when
	/// their slot is null, so it must be set before those run.
	/// </summary>
	public Action	sendRecordAction;

	/// <summary>
	/// The skill group and record picker are null-checked, but auctionGraphUI and DetailStateUI are
	/// used directly. The callback lets the detail panel swap the detail group for the skill list.
	/// </summary>
	private void Awake()
	{
		UIUtil.SetLabel(label[0], 900202);
		UIUtil.SetLabel(label[1], 900148);
		UIUtil.SetLabel(label[3], 900302);
		UIUtil.SetLabel(label[4], 900303);
		UIUtil.SetLabel(label[5], 900304);
		UIUtil.SetLabel(label[7], 900302);
		UIUtil.SetLabel(label[8], 900303);
		UIUtil.SetLabel(label[9], 900304);

		if (uiSkillGroup != null)		uiSkillGroup.Init();
		if (uiRecordSelected != null)	uiRecordSelected.Init();
		auctionGraphUI.SetStaticUI();

		DetailStateUI.onOtherPlayerSkillList = OpenOtherSkillList;
	}

	public void Adjust()
	{
		DetailStateUI.Adjust();
	}

	/// <summary>
	/// setInfo is stored first because SetRecoredSelected and InitRecord read it.
	/// SetActiveOtherSkill(false) runs last, so the page always ends with the detail group shown
	/// and the skill list hidden.
	/// </summary>
	public void Apply(PlayerDetailBoxUI.SetInfo setInfo, PlayerBase _player, bool bMyPlayer, DetailBox.DetailButton _detailButton)
	{
		this.setInfo	= setInfo;
		this.playerBase = _player;

		DetailStateUI.Apply(_player, bMyPlayer, _detailButton);
		SetRecodeYear(playerBase);
		SetFavoriteIcon(playerBase.playerID);

		ResetAuctionGraph();
		SetSkillList(playerBase);
		SetRecoredSelected();

		InitRecord(bMyPlayer);
		SetActiveOtherSkill(false);
	}

	public void RefreshPrice()
	{
		DetailStateUI.SetPrice();
	}

	/// <summary>
	/// Clears the previous player's graph points until ApplyAuction delivers new ones; nothing
	/// happens when the graph or its data is absent.
	/// </summary>
	private void ResetAuctionGraph()
	{
		if (auctionGraphUI != null && auctionGraphUI.curData != null)
		{
			auctionGraphUI.curData.ClearList();
		}
	}

	/// <summary>
	/// todayInfo is appended to the weekly data before the graph draws it, so the current entry is
	/// included with the weekly list.
	/// </summary>
	public void ApplyAuction(Auction.WeeklyPrice graphData)
	{
		graphData.AddAuctionInfo(graphData.todayInfo);
		auctionGraphUI.Apply(graphData);
	}
	
	private void SetRecodeYear(PlayerBase _player)
	{
		// A year of zero or less shows the fixed string 900309 in both labels; any positive year
		// is printed as its number.
		if (_player.year <= 0)
		{
			UIUtil.SetLabel(label_Check_RacordYear, 900309);
			UIUtil.SetLabel(label_RecodeYear, 900309);
		}
		else
		{
			UIUtil.SetLabel(label_Check_RacordYear, _player.year.ToString());
			UIUtil.SetLabel(label_RecodeYear, _player.year.ToString());
		}
	}

	private void SetFavoriteIcon(int _playerID)
	{
		SetFavoriteIcon(Auction.App.Utility.IsFavorite(_playerID));
	}

	/// <summary>
	/// Marked favorites use Color_13; all others use Color_07.
	/// </summary>
	private void SetFavoriteIcon(bool bActive)
	{
		UIUtil.SetColor(sprite_FavoriteIcon, bActive ? CustomColor.Color_13 : CustomColor.Color_07);
	}

	private void SetDetailInfo(PlayerBase _player, bool bMyPlayer, DetailBox.DetailButton _detailButton)
	{
		UIUtil.SetActive(uiDetailInfoGroup, true);
		DetailStateUI.Apply(_player, bMyPlayer, _detailButton);
		ResetAuctionGraph();
	}

	private void SetSkillList(PlayerBase _player)
	{
		uiSkillGroup.Apply(_player);
	}

	private void SetRecoredSelected()
	{
		if (uiRecordSelected != null && setInfo != null)
			uiRecordSelected.Apply(setInfo);
	}

	private void OpenOtherSkillList()
	{
		SetActiveOtherSkill(true);
	}

	public void CloseOtherSkillList()
	{
		SetActiveOtherSkill(false);
	}

	private void SetActiveOtherSkill(bool bActive)
	{
		uiSkillGroup.SetActive(bActive);

		UIUtil.SetActive(uiDetailInfoGroup, !bActive);
	}

	public void OnBookMark()
	{
		AppSound.PlayUISound(UIEffectSound.MenuSelect);
		// The returned flag sets the icon color directly, without reading the favorite state
		// again.
		bool favorite = Auction.App.Utility.ApplyFavoritePlayer(playerBase.playerID);
		SetFavoriteIcon(favorite);
	}

	/// <summary>
	/// Fills every slot except Real. The handlers store recType before calling sendRecordAction, so
	/// the reply redisplays the type the user picked.
	/// </summary>
	public void ApplyRecord(Net.PlayerRecordInfo info)
	{
		record[(int) Record.Season]			= info.seasonRecord;
		record[(int) Record.Action]			= info.actionRecord;
		record[(int) Record.Simul]			= info.simulRecord;
		record[(int) Record.TotalSeason]	= info.seasonTotalRecord;
		record[(int) Record.TotalAction]	= info.actionTotalRecord;
		record[(int) Record.TotalSimul]		= info.simulTotalRecord;

		OnSelectdRecord(setInfo.recType);
	}

	/// <summary>
	/// Sets the nine columns for pitcher or batter and clears the cache so a previous player's
	/// records are not reused. It then resets the toggles with the first one on, builds Real, and
	/// sets toggles 1 to 3 from bMyPlayer.
	/// </summary>
	private void InitRecord(bool bMyPlayer)
	{
		if (playerBase.IsPitcher())
			SetPitcherData();
		else
			SetBatterData();

		for (int i=0; i<record.Length; i++)
		{
			record[i] = null;
		}

		for (int i=0; i<toggle_record.Length; i++)
		{
			toggle_record[i].Set(false);
		}

		toggle_record[0].Set(true);

		record[(int) Record.Real] = new RealRecord(playerBase);

		UIUtil.SetToggle(toggle_record[1], bMyPlayer);
		UIUtil.SetToggle(toggle_record[2], bMyPlayer);
		UIUtil.SetToggle(toggle_record[3], bMyPlayer);

		// Shows Real on open, so opening a player also plays the menu sound.
		OnRealRecord();
	}

	public void OnRealRecord()
	{
		AppSound.PlayUISound(UIEffectSound.MenuSelect);

		OnSelectdRecord(Record.Real);
		recordUI.Apply(record[(int) Record.Real]);
	}

	public void OnSeason()
	{
		AppSound.PlayUISound(UIEffectSound.MenuSelect);

		// With no season record yet, it only stores the choice and requests data; the display
		// changes when ApplyRecord arrives.
		if (record[(int) Record.Season] == null)
		{
			setInfo.SetSelectedRecord(Record.Season);
			sendRecordAction();
		}
		else
		{
			OnSelectdRecord(Record.Season);
		}
	}

	public void OnVersus()
	{
		AppSound.PlayUISound(UIEffectSound.MenuSelect);

		if (record[(int) Record.Simul] == null)
		{
			setInfo.SetSelectedRecord(Record.Simul);
			sendRecordAction();
		}
		else
		{
			OnSelectdRecord(Record.Simul);
		}
	}

	public void OnVersusAction()
	{
		AppSound.PlayUISound(UIEffectSound.MenuSelect);

		// Unlike OnSeason and OnVersus, it switches the display even after requesting, so
		// recordUI.Apply receives null until ApplyRecord fills the slot.
		if (record[(int) Record.Action] == null)
		{
			setInfo.SetSelectedRecord(Record.Action);
			sendRecordAction();
		}

		OnSelectdRecord(Record.Action);
	}

	public void OnOpenSelectedBox()
	{
		if (uiRecordSelected != null)
			uiRecordSelected.SetActiveBox(true);
	}

	/// <summary>
	/// Picker entry handlers switch directly and never request data, so a slot that is still null
	/// goes to recordUI as it is.
	/// </summary>
	public void OnSelectedSeason()
	{
		OnSelectdRecord(Record.Season);
	}
	public void OnSelectedTotalSeason()
	{
		OnSelectdRecord(Record.TotalSeason);
	}
	public void OnSelectedAction()
	{
		OnSelectdRecord(Record.Action);
	}
	public void OnSelectedTotalAction()
	{
		OnSelectdRecord(Record.TotalAction);
	}
	public void OnSelectedSimul()
	{
		OnSelectdRecord(Record.Simul);
	}
	public void OnSelectedTotalSimul()
	{
		OnSelectdRecord(Record.TotalSimul);
	}

	/// <summary>
	/// Every change of the shown record passes through here. It stores recType, passes the cached
	/// record (possibly null) to recordUI, updates the picker caption and marks, and closes the
	/// picker box.
	/// </summary>
	private void OnSelectdRecord(Record recType)
	{
		setInfo.SetSelectedRecord(recType);
		recordUI.Apply(record[(int) recType]);
		uiRecordSelected.Apply(setInfo);
		uiRecordSelected.SetActiveBox(false);
	}
	
	/// <summary>
	/// Assigns the nine record columns, slots 0 to 8; SetBatterData fills the same slots with
	/// batting stats.
	/// </summary>
	private void SetPitcherData()
	{
		recordUI.SetType(0, UnitEnum.PlayerRecord.P_ERA);
		recordUI.SetType(1, UnitEnum.PlayerRecord.P_Win);
		recordUI.SetType(2, UnitEnum.PlayerRecord.P_Lose);

		recordUI.SetType(3, UnitEnum.PlayerRecord.P_Save);
		recordUI.SetType(4, UnitEnum.PlayerRecord.P_Hold);
		recordUI.SetType(5, UnitEnum.PlayerRecord.P_Inning);

		recordUI.SetType(6, UnitEnum.PlayerRecord.P_WHIP);
		recordUI.SetType(7, UnitEnum.PlayerRecord.P_PStrikeOut);
		recordUI.SetType(8, UnitEnum.PlayerRecord.P_Balls);
	}

	private void SetBatterData()
	{
		recordUI.SetType(0, UnitEnum.PlayerRecord.B_AB);
		recordUI.SetType(1, UnitEnum.PlayerRecord.B_AVG);
		recordUI.SetType(2, UnitEnum.PlayerRecord.B_HIT);

		recordUI.SetType(3, UnitEnum.PlayerRecord.B_Homerun);
		recordUI.SetType(4, UnitEnum.PlayerRecord.B_RBI);
		recordUI.SetType(5, UnitEnum.PlayerRecord.B_Runs);

		recordUI.SetType(6, UnitEnum.PlayerRecord.B_StealSuccess);
		recordUI.SetType(7, UnitEnum.PlayerRecord.B_Balls);
		recordUI.SetType(8, UnitEnum.PlayerRecord.B_OBP);
	}

	#region class SkillListGroupUI
	/// <summary>
	/// Shows a scroll list of the player's probability skills, or the common-skill panel when that
	/// list is empty. Init must run before Apply because it sets up the scroll view.
	/// </summary>
	[Serializable]
	public class SkillListGroupUI
	{
		[SerializeField] private GameObject	 	root;
		[Header("* SpecialGroup")]
		[SerializeField] private GameObject	 	rootSpecialGroup;
		[SerializeField] private Unit.ScrollViewUI		unit_ScrollView;
		[Header("* CommonGroup")]
		[SerializeField] private GameObject		rootCommonGroup;

		public List<SkillData> probabilitySkills { get; private set; }
		
		public void Init()
		{
			unit_ScrollView.Init();

			UIUtil.SetLabel(root, "LabelGx_SkillListTitle", 926003);
			UIUtil.SetLabel(root, "LabelGx_CommonSkillDesc", 926004);
		}

		public void Apply(PlayerBase player)
		{
			// A null result leaves both groups unchanged; an empty list shows only the common
			// group.
			probabilitySkills = Manage.Utility.GetSkillList(player.playerID, 1, player.playerEnchant);

			if (probabilitySkills != null )
			{
				bool	bSpecial = 0 < probabilitySkills.Count;

				UIUtil.SetActive(rootSpecialGroup, bSpecial);
				UIUtil.SetActive(rootCommonGroup, !bSpecial);

				if (bSpecial)
				{
					// Rows from the previous player are removed first. Each new row is named by
					// its index padded to three digits, so row 7 becomes "007".
					unit_ScrollView.RemoveAll();

					for (int i=0; i<probabilitySkills.Count; i++)
					{
						if (probabilitySkills.Count <= i)
							return;
											
						PlayerSkillListItemUI	skillItem = unit_ScrollView.AddItem<PlayerSkillListItemUI>();
						if (skillItem != null)
						{
							skillItem.Init();
							skillItem.Apply(probabilitySkills[i]);
							skillItem.transform.name = string.Format("{0:D3}", i);
						}
					}

					unit_ScrollView.Reposition();
					unit_ScrollView.ResetPosition();
				}
			}
		}

		/// <summary>
		/// SetActiveOtherSkill pairs this with the opposite state of the detail group.
		/// </summary>
		public void SetActive(bool bActive)
		{
			UIUtil.SetActive(root, bActive);
		}
	}
	#endregion class SkillListGroupUI

	#region class RecordSelectedUI
	/// <summary>
	/// Record-type picker: a caption naming the current type plus a box of six entries.
	/// </summary>
	[Serializable]
	public class RecordSelectedUI
	{
		[SerializeField] private GameObject		root;
		[SerializeField] private Unit.StringUIs	stringUIs;
		[SerializeField] private UILabel		label_SelectedRecord;

		[Header("* SelectedBox")]
		[SerializeField] private GameObject		rootSelectedBox;
		[SerializeField] private UIScrollView	scrollView;
		[SerializeField] private UIGrid			grid;
		[SerializeField] private GameObject[]	selectedList;

		public void Init()
		{
			// Entries take string IDs 940041 to 940046 in order, the same IDs SetSelectedRecored
			// uses for Season, Action, Simul, TotalSeason, TotalAction and TotalSimul.
			if (stringUIs != null && 0 < stringUIs.Length)
			{
				int	i = 0;
				stringUIs.Apply(i++, 940041);
				stringUIs.Apply(i++, 940042);
				stringUIs.Apply(i++, 940043);
				stringUIs.Apply(i++, 940044);
				stringUIs.Apply(i++, 940045);
				stringUIs.Apply(i++, 940046);
			}

			Reposition();
		}

		/// <summary>
		/// Hides the whole picker for Real, then writes the caption, sets the marks and always
		/// closes the box.
		/// </summary>
		public void Apply(PlayerDetailBoxUI.SetInfo setInfo)
		{
			SetActive(setInfo);
			SetSelectedRecored(setInfo);
			SetSelectedList(setInfo);

			SetActiveBox(false);
		}

		public void SetActiveBox(bool active)
		{
			UIUtil.SetActive(rootSelectedBox, active);
		}

		private void SetSelectedRecored(PlayerDetailBoxUI.SetInfo setInfo)
		{
			// Stays empty for Real, which IsActive also excludes.
			string	strSelected = string.Empty;

			switch (setInfo.recType)
			{
			case Record.Season:			strSelected = Manage.Utility.GetString(940041);	break;
			case Record.Action:			strSelected = Manage.Utility.GetString(940042);	break;
			case Record.Simul:			strSelected = Manage.Utility.GetString(940043);	break;
			case Record.TotalSeason:	strSelected = Manage.Utility.GetString(940044);	break;
			case Record.TotalAction:	strSelected = Manage.Utility.GetString(940045);	break;
			case Record.TotalSimul:		strSelected = Manage.Utility.GetString(940046);	break;
			}

			UIUtil.SetLabel(label_SelectedRecord, strSelected);
		}

		private void SetSelectedList(PlayerDetailBoxUI.SetInfo setInfo)
		{
	 		// Six marks in two groups of three, one per family; a type and its total light the
	 		// same marks. For example, recType TotalAction turns on entries 1 and 4. A non-empty
	 		// array needs at least six elements.
	 		if (selectedList != null && 0 < selectedList.Length)
			{
				int	i = 0;
				UIUtil.SetActive(selectedList[i++], setInfo.recType == Record.Season		|| setInfo.recType == Record.TotalSeason);
				UIUtil.SetActive(selectedList[i++], setInfo.recType == Record.Action	|| setInfo.recType == Record.TotalAction);
				UIUtil.SetActive(selectedList[i++], setInfo.recType == Record.Simul		|| setInfo.recType == Record.TotalSimul);
				UIUtil.SetActive(selectedList[i++], setInfo.recType == Record.Season		|| setInfo.recType == Record.TotalSeason);
				UIUtil.SetActive(selectedList[i++], setInfo.recType == Record.Action	|| setInfo.recType == Record.TotalAction);
				UIUtil.SetActive(selectedList[i++], setInfo.recType == Record.Simul		|| setInfo.recType == Record.TotalSimul);
	 		}

			Reposition();
		}

		private void Reposition()
		{
			// repositionNow makes the grid lay out its children again, and ResetPosition scrolls
			// the view back.
			if (null != grid)
				grid.repositionNow = true;

			if (null != scrollView)
				scrollView.ResetPosition();
		}

		public void SetActive(PlayerDetailBoxUI.SetInfo setInfo)
		{
			SetActive(setInfo.recType);
		}

		public void SetActive(Record type)
		{
			UIUtil.SetActive(root, IsActive(type));
		}

		/// <summary>
		/// True for every type except Real and Max, so the picker appears only while a fetched
		/// record type is selected.
		/// </summary>
		private bool IsActive(Record type)
		{
			switch (type)
			{
			case Record.Season:
			case Record.Action:
			case Record.Simul:
			case Record.TotalSeason:
			case Record.TotalAction:
			case Record.TotalSimul:
				return true;
			}

			return false;
		}
	}
	#endregion class RecordSelectedUI
}
