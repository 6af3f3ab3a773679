/*
 * Runs a popup for picking a player for a numbered slot, with tabs for roster 1, roster 2 and the
 * non-roster players. Open creates or activates the popup, then calls Setup to reset the selection
 * and build the two preview cards once, and Apply to store the slot and load the roster 1 list. A
 * click in the list sets selectPlayerUID and shows the player on the preview cards, and the
 * training check then enables or disables the select button. Confirming passes the front card's
 * player and the stored slot index to onClickSelectPlayer and closes the popup.
 */
using UnityEngine;

using System.Collections.Generic;

using Manage.App;

public class PlayerSelectPopupUI : UIBase
{
	#region Const
		
	/// <summary>
	/// Values start at 1, so (int)selectTap gives the 1, 2 or 3 that SetToggle expects; RosterA and
	/// RosterB also become roster numbers 1 and 2 in GetPlayerList.
	/// </summary>
	public enum Type
	{
		RosterA = 1,
		RosterB,
		NonRoster
	}
	
	public enum SortState
	{
		None,
		
		Team,
		Year,
		Name,
		Overall,
		Enchant,
		Position,
		Level,
		Contract,
		Price,
	}
	
	public enum Fillter
	{
		All,
		Batter,
		Pitcher,
	}
	
	#endregion Const
	
	#region Public Variable
	
	public delegate void dgOnClickSelectPlayer(PlayerBase pb, byte selectSlotIndex);	
	/// <summary>
	/// Set by Open after Setup and Apply. It is called from OnClick_SelectPlayer with the front
	/// card's player and selectSlotIndex.
	/// </summary>
	public dgOnClickSelectPlayer onClickSelectPlayer = null;
	/// <summary>
	/// Given to the message box that OnClick_Tap_RosterB shows when roster 2 is not valid; the box
	/// is shown only if this is non-null.
	/// </summary>
	public dgMsgInvoke	onClickRosterB = null;
	#endregion Public Variable
	
	#region serialized Variable
	
	[SerializeField]	private UIPanel panel;
	[SerializeField]	private PlayerInvenListUI lstUI;
	
	[SerializeField]	private GameObject frontCardPrefab;
	[SerializeField]	private GameObject frontCardPos;
	private PlayerCardUI frontCard;
	
	[SerializeField]	private GameObject backCardPrefab;
	[SerializeField]	private GameObject backCardPos;
	private PlayerCardUI backCard;
	
	[SerializeField]	private GameObject empty;
	[SerializeField]	private UILabel		label_empty;
	
	[SerializeField]	private GameObject infoGroupA;
	[SerializeField]	private GameObject infoGroupB;

	[SerializeField]	private UIButton btn_Select;
	
	#endregion serialized Variable
	
	#region private
	
	private SortState sortState = SortState.None;
	
	#endregion private

	public PlayerListGroupUI listGroupUI;
	
	[SerializeField] private UIToggleGx	toggle_RosterA;
	[SerializeField] private UIToggleGx	toggle_RosterB;
	[SerializeField] private UIToggleGx	toggle_NonRoster;
	[SerializeField] private UIButton btn_RosterA;
	[SerializeField] private UIButton btn_RosterB;
	[SerializeField] private UIButton btn_NonRoster;
	[SerializeField] private UIButton btn_Ok;
	[SerializeField] private UILabel	label_RosterA;
	[SerializeField] private UILabel	label_RosterB;
	[SerializeField] private UILabel	label_NonRoster;
	[SerializeField] private UILabel	label_OKTitle;
	[SerializeField] private UILabel	label_EmptySlot;
	
	/// <summary>
	/// The tab whose list is shown. Each tab handler returns early when it already matches, so a
	/// repeated click does not reload the list.
	/// </summary>
	Type  selectTap = Type.RosterA;
	ListTypePlayerCardUI.CardInfoGroup cardInfoGroup = ListTypePlayerCardUI.CardInfoGroup.TypeA;
	/// <summary>
	/// 0 means no player is picked. OK stays disabled while it is 0, and the training check reads
	/// it.
	/// </summary>
	int selectPlayerUID = 0;
	/// <summary>
	/// Stored by Apply and passed back unchanged to onClickSelectPlayer.
	/// </summary>
	byte selectSlotIndex = 0;
	
	
	CardManager cardMgr	{ get{ return Singleton<CardManager>.Inst; } }
	
	#region Initialize

	/// <summary>
	/// Sets the list's card-click callback, so it must run before any list is shown.
	/// </summary>
	public override void Init()
	{
		base.Init();
		
		listGroupUI.Init();
		listGroupUI.onClickPlayerCard = OnClick_Card;
	}
	
	/// <summary>
	/// Closes through OnClose, which also resets the tab toggle, and reports the popup as handled.
	/// </summary>
	public override bool Shuts()
	{
		OnClose();
		return true;
	}
	
	#endregion Initialize
	
	#region Setup functions
	
	/// <summary>
	/// Runs on each Open. It clears the selection before the cards are built, so on a first opening
	/// the card updates are skipped because the cards are still null.
	/// </summary>
	public void Setup()
	{
		selectPlayerUID = 0;
		
		Apply_SelectCard(null);
		UIUtil.SetActive(empty, true);
		
		toggle_RosterA.Set(true, true);
		
		// Each preview card is instantiated only once and then reused on later openings.
		if(null == frontCard)
		{		
			frontCard = UIUtil.GetPrefab<PlayerCardUI>(frontCardPos, frontCardPrefab, false);
			if (frontCard != null)
			{
				UIUtil.SetActive(frontCard, true);
				frontCard.onClick = OnClickPlayerCard;
				
				// The card anchors start hidden and are shown only once a player is selected.
				UIUtil.SetActive(frontCardPos, false);
			}
			
		}
		
		if(null == backCard)
		{
			backCard = UIUtil.GetPrefab<PlayerCardUI>(backCardPos, backCardPrefab, false);
			if (null != backCard)
			{
				UIUtil.SetActive(backCard, true);
				backCard.onClick = OnClickBackCard;
				
				UIUtil.SetActive(backCardPos, false);
			}
		}
		
		UIUtil.SetActive(empty, true);
		
		Setup_StaticText();
	}
	
	void Setup_StaticText()
	{
		UIUtil.SetLabel(label_RosterA, 925801, null);
		UIUtil.SetLabel(label_RosterB, 925802, null);
		UIUtil.SetLabel(label_NonRoster, 925803, null);
		
		UIUtil.SetLabel(label_OKTitle, 900081, null);
		
		UIUtil.SetLabel(label_EmptySlot, 925901, null);
	}
	
	#endregion Setup functions
	
	public void OnClose()
	{
		toggle_RosterA.Set(true, true);
		
		SetActive(false);
	}
	
	/// <summary>
	/// Loads the same player into both cards and shows the front anchor. The back is then already
	/// filled when FlipPlayerCard switches sides.
	/// </summary>
	public void Adjust_SelectCard(PlayerBase player)
	{
		if(null != frontCard)
		{
			UIUtil.SetActive(frontCard, true);
			frontCard.Apply(player);
			
			UIUtil.SetActive(frontCardPos, true);
		}
		
		if(null != backCard)
		{
			UIUtil.SetActive(frontCard, true);
			backCard.Apply(player);
			
			UIUtil.SetActive(backCardPos, false);
		}
		
		SetEnableOkBtn();
	}
	
	private void Apply(byte slotIndex)
	{
		selectSlotIndex = slotIndex;
		
		// Always starts on the roster 1 tab with no filter. Assigning selectTap inside the call
		// keeps the early return in OnClick_Tap_RosterA consistent.
		listGroupUI.Apply(GetPlayerList(selectTap = Type.RosterA, Fillter.All), true, false, false, false, false);
		
		Apply_CardInfoGroup(cardInfoGroup);

		SetEnableOkBtn();
	}
		
	/// <summary>
	/// A null player hides both cards and shows the empty placeholder. With bCheck false, the
	/// select button is not updated.
	/// </summary>
	public void Apply_SelectCard(PlayerBase pb, bool bCheck = true)
	{		
		if(pb != null)
		{
			UIUtil.SetActive(empty, false);		
			Adjust_SelectCard(pb);
		}
		else
		{
			UIUtil.SetActive(frontCardPos, false);
			UIUtil.SetActive(backCardPos, false);
			UIUtil.SetActive(empty, true);
			SetEnableOkBtn();
		}
		
		if(bCheck == true)
		{
			CheckSelectCardState(pb);
		}
	}
	
	/// <summary>
	/// Returns true when the selection is blocked, either because nothing is picked or because the
	/// card has training data. In the training case it also shows a message.
	/// </summary>
	bool CheckSelectCardState(PlayerBase pb)
	{
		if(null == pb)
		{
			Apply_SelectBtnState(false);
			
			return true;
		}
		
		// Reads selectPlayerUID, so callers must store the new UID before calling
		// Apply_SelectCard, as OnClick_Card does.
		if(true == CheckTrainingPlayer(selectPlayerUID))
		{
			MessageUI.Active(925638, -1f, true, false, null, true);
			Apply_SelectBtnState(false);
			return true;
		}
		
		Apply_SelectBtnState(true);
		
		return false;
	}
	
	public void Apply_SelectBtnState(bool enable)
	{
		UIUtil.SetButton(btn_Select, enable);
	}
	
	/// <summary>
	/// Maps the tab to roster 1, roster 2 or the non-roster set, and the filter to all, batters or
	/// pitchers. It returns null only for a tab value outside the three cases.
	/// </summary>
	List<PlayerBase> GetPlayerList(Type tap, Fillter fillter)
	{
		switch(tap)
		{
			case Type.RosterA:
			{
				if(fillter == Fillter.All)
					return cardMgr.GetRosterPlayers(1);
				else if(fillter == Fillter.Batter)
					return cardMgr.GetRosterBatters(1);
				else if(fillter == Fillter.Pitcher)
					return cardMgr.GetRosterPitchers(1);
			} break;
			case Type.RosterB:
			{
				if(fillter == Fillter.All)
					return cardMgr.GetRosterPlayers(2);
				else if(fillter == Fillter.Batter)
					return cardMgr.GetRosterBatters(2);
				else if(fillter == Fillter.Pitcher)
					return cardMgr.GetRosterPitchers(2);
			} break;
			case Type.NonRoster:
			{
				if(fillter == Fillter.All)
					return cardMgr.GetNonRosterPlayers();
				else if(fillter == Fillter.Batter)
					return cardMgr.GetNonRosterBatters();
				else if(fillter == Fillter.Pitcher)
					return cardMgr.GetNonRosterPitchers();
			} break;
		}
		
		return null;
	}
	
	#region Event Callback - OK, Cancel
	
	/// <summary>
	/// Any non-null training entry for selectPlayerUID counts as a player in training.
	/// </summary>
	bool CheckTrainingPlayer(int UID)
	{
		if(null != Singleton<TrainingManager>.Inst.GetDataByCardUID(selectPlayerUID))
		{
			return true;
		}
		
		return false;
	}
	
	#endregion Event Callback - OK, Cancel
	
	#region functions
	
	#region Sort
	
	void SortPlayerList(ref List<PlayerBase> lst)
	{
		switch(sortState)
		{
			case SortState.Team: 		lst.Sort(Manage.Utility.CompareByTeam); 		break;			
			case SortState.Year: 		lst.Sort(Manage.Utility.CompareByYear); 		break;			
			case SortState.Name: 		lst.Sort(Manage.Utility.CompareByName);		break;
			case SortState.Overall:		lst.Sort(Manage.Utility.CompareByOverRall);	break;
			case SortState.Enchant:		lst.Sort(Manage.Utility.CompareByEnchant); 	break;
			case SortState.Position: 	lst.Sort(Manage.Utility.CompareByPosition); 	break;
			case SortState.Level: 		lst.Sort(Manage.Utility.CompareByLevel);		break;
			case SortState.Contract:	lst.Sort(Manage.Utility.CompareByRecharter); 	break;
			case SortState.Price: 		lst.Sort(Manage.Utility.CompareByPrice); 		break;
		}
	}
	
	#endregion Sort
	
	void HidePanel()
	{
		panel.alpha = 1.0f;
	}
	
	void Apply_CardInfoGroup(ListTypePlayerCardUI.CardInfoGroup group)
	{
		UIUtil.SetActive(infoGroupA, false);
		UIUtil.SetActive(infoGroupB, false);
				
		switch(cardInfoGroup)
		{
			case ListTypePlayerCardUI.CardInfoGroup.TypeA: UIUtil.SetActive(infoGroupA, true); break;
			case ListTypePlayerCardUI.CardInfoGroup.TypeB: UIUtil.SetActive(infoGroupB, true); break;
		}
	}

	/// <summary>
	/// Takes the 1/2/3 numbering of Type. Other values and missing toggles do nothing.
	/// </summary>
	public void SetToggle(int roster)
	{
		switch (roster)
		{
			case 1:
				if(null != toggle_RosterA) { toggle_RosterA.Set(true, true); }
				break;
			case 2:
				if(null != toggle_RosterB) { toggle_RosterB.Set(true, true); }
				break;
			case 3:
				if(null != toggle_NonRoster) { toggle_NonRoster.Set(true, true); }
				break;
		}
	}

	/// <summary>
	/// Reports whether roster 2 is valid; OnClick_Tap_RosterB uses a false result to offer buying
	/// it.
	/// </summary>
	bool Check_RosterB()
	{
		RosterManager rosterManager = Singleton<RosterManager>.Inst;
		
		bool valid = rosterManager.IsValidRoster(2);
		if (valid == false)
		{
			return false;
		}
		
		return true;
	}

	#endregion functions
	
	#region static functions
	
	public static PlayerSelectPopupUI Open(byte slotIndex, dgOnClickSelectPlayer dgSelect, dgMsgInvoke dgRosterB)
	{
		// Returns null when the UI cannot be activated, and in that case no callbacks are stored.
		PlayerSelectPopupUI ui = MainUI.ActiveUI<PlayerSelectPopupUI>(UI.PlayerSelectPopupUI, new UIResc("TeamManage/PlayerSelectPopupUI"), true, false);
		
		if(null == ui) { return null;}
				
		ui.Setup();
		ui.Apply(slotIndex);
		
		ui.onClickSelectPlayer = dgSelect;
		ui.onClickRosterB = dgRosterB;
		return ui;
	}
	
	#endregion static functions
	
	void SetEnableOkBtn()
	{
		// If either the OK button or the front card is missing, the button keeps its previous
		// state.
		if(null != btn_Ok && null != frontCard)
		{
			// OK is enabled only while a player is picked and the front card holds a player.
			btn_Ok.isEnabled = (selectPlayerUID != 0 && frontCard.playerBase != null) ? true : false;
		}
	}
	
	#region CallBack Functions

	public void OnClick_Tap_RosterA()
	{
		AppSound.PlayUISound(UIEffectSound.MenuSelect);
		
		if(selectTap == Type.RosterA)
			return;
		
		selectPlayerUID = 0;		
		Apply_SelectCard(null);
		
		listGroupUI.Apply(GetPlayerList(selectTap = Type.RosterA, Fillter.All), true, false, false, false, false);
	}

	public void OnClick_Tap_RosterB()
	{
		AppSound.PlayUISound(UIEffectSound.MenuSelect);

		// When roster 2 is not valid, the tab does not switch. Instead the purchase cost from
		// table row 2 is offered.
		if (Check_RosterB() == false)
		{
			ManageRosterAddData rosterAddData = ManageRosterAddTBL.GetData(2);
			if (rosterAddData == null)
			{
				return;
			}
			
			// A zero cost becomes -1, the same value passed for the unused cost arguments, so for
			// example a cash cost of 0 is sent as -1.
			long cash = (rosterAddData.rosterAddCash == 0) ? -1 : rosterAddData.rosterAddCash;
			long money = (rosterAddData.rosterAddMoney == 0) ? -1 : rosterAddData.rosterAddMoney;

			if (onClickRosterB != null)
			{
				MessageBoxUI.Open(MsgType.OkCancel, onClickRosterB, NotiType.Notification, 925001, 925237, 0, 0, cash, money, -1, -1);
			}

			// Re-checks the current tab's toggle, so the roster 2 toggle does not stay selected.
			// For example, from NonRoster, (int) gives 3.
			SetToggle((int)selectTap);

			return;
		}
		
		if(selectTap == Type.RosterB)
			return;
		
		selectPlayerUID = 0;		
		Apply_SelectCard(null);
		
		listGroupUI.Apply(GetPlayerList(selectTap = Type.RosterB, Fillter.All), true, false, false, false, false);
	}
	
	public void OnClick_Tap_Inven()
	{
		AppSound.PlayUISound(UIEffectSound.MenuSelect);
		
		if(selectTap == Type.NonRoster)
			return;
		
		selectPlayerUID = 0;		
		Apply_SelectCard(null);
		
		listGroupUI.Apply(GetPlayerList(selectTap = Type.NonRoster, Fillter.All), true, false, false, false, false);
	}

	public void OnClick_Close()
	{
		OnClose();
	}
	
	/// <summary>
	/// Shows exactly one side: true hides the front anchor and shows the back.
	/// </summary>
	private void FlipPlayerCard(bool isFrontCard)
	{
		frontCardPos.SetActive(isFrontCard == false);
		backCardPos.SetActive(isFrontCard == true);
	}
	
	/// <summary>
	/// A click on the front card shows the back side, and OnClickBackCard reverses it.
	/// </summary>
	public void OnClickPlayerCard(int nPlayerUID)
	{
		FlipPlayerCard(true);
	}
	
	public void OnClickBackCard(int nPlayerUID)
	{
		FlipPlayerCard(false);
	}
	
	private void OnClick_Card(int UID, bool check)
	{
		// Clicking the already selected card is ignored, so the training message is not shown
		// again.
		if(selectPlayerUID == UID)return;
				
		selectPlayerUID = UID;
		Apply_SelectCard(cardMgr.FindCard(UID));		
	}
	
	public void OnClick_SelectPlayer()
	{
		AppSound.PlayUISound(UIEffectSound.Ok);
		
		if(null == frontCard)return;
		
		// A player with an enchant value of 10 or more is refused: a message is shown, the button
		// is disabled, and the popup stays open.
		if(10 <= frontCard.playerBase.playerEnchant)
		{
			MessageUI.Active(925639, -1f, true, false, null, true);
			Apply_SelectBtnState(false);
			return;
		}
		
		if(onClickSelectPlayer != null)
			onClickSelectPlayer(frontCard.playerBase, selectSlotIndex);
		
		OnClose();
	}

	#endregion CallBack Functions
};
