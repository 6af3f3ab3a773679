/*
 * Builds and refreshes a scrolling list of player cards taken from a pool of a prefab. Apply sorts
 * the given players, recycles all pooled cards, and creates one card per player, forwarding each
 * card's click, press and change events through this group's callbacks. RefreshSort and
 * RefreshFilter then reuse those same cards, rewriting their contents in sorted order and toggling
 * their visibility by position filter. An empty-state panel replaces the list when there are no
 * players or when filtering hides them all. Initialize must run before Apply, because the pool is
 * created there.
 */
using UnityEngine;
using System.Collections.Generic;

public class TeamManageInvenGroupUI : UIBase 
{
	/// <summary>
	/// The empty-state panel is shown in place of the scroll view. Its buttons are labelled once in
	/// Init, and its description text depends on whether the list is truly empty or only empty
	/// after filtering.
	/// </summary>
	[System.Serializable]
	public class NullGroupUI
	{
		public enum UIType
		{
			Null = 0,
			Filter,
		}

		public	GameObject	goRoot;

		public	UIButton	button_MoveAuction;
		public	UIButton	button_MoveShop;

		public	UILabel		label_NullDesc;

		public void Init()
		{
			SetStaticUI();
		}

		/// <summary>
		/// The description text is set even when the panel is being hidden, so type only decides
		/// what will be shown the next time it becomes visible.
		/// </summary>
		public void SetActive(bool bActive, UIType type = UIType.Null)
		{
			UIUtil.SetActive(goRoot, bActive);
			
			switch (type) 
			{
			case UIType.Null:
				UIUtil.SetLabel(label_NullDesc, 925254, null);
				break;

			case UIType.Filter:
				UIUtil.SetLabel(label_NullDesc, 925255, null);
				break;
			}
		}

		private void SetStaticUI()
		{
			UIUtil.SetButton(button_MoveAuction, true, 925256, null);
			UIUtil.SetButton(button_MoveShop, true, 925257, null);
		}
	}

	public dgOnUIEventArg1 onClickCard;
	public dgOnUIEventArg1 onPressCard;
	public dgOnUIEvent onPlayerChangeEvent;
	public dgOnUIEvent onPositionChangeEvent;

	public dgOnUIEvent onMoveAuction;
	public dgOnUIEvent onMoveShop;

	[SerializeField]
	UIScrollView		uiScrollView;

	[SerializeField]
	UIGrid				uiGrid;

	[SerializeField]
	NullGroupUI			uiNullGroup;

	[SerializeField]
	private TeamManageCardItem	cardPrefab;
	/// <summary>
	/// Holds the cards in the order Apply created them. RefreshSort keeps this order and rewrites
	/// each card with the player at the same index.
	/// </summary>
	public List<TeamManageCardItem> playerCards { get; private set; }

	GameObjectPool		goPool;

	/// <summary>
	/// Stores the last filter handled by RefreshFilter. The scroll position is reset only when a
	/// new filter differs from it.
	/// </summary>
	private TeamManage.Roster.PositionFilterType	prevFilterType;

	#region Init / Clear =========================================================
	public override void Init()
	{
		base.Init();

		Initialize();
	}

	public override void Clear()
	{
		base.Clear();
	}

	/// <summary>
	/// Returns false and creates no pool when cardPrefab is unset. ClearPool and Apply both use
	/// goPool and depend on this having succeeded.
	/// </summary>
	public bool Initialize()
	{
		if (null == cardPrefab)
		{
			Debug.LogError("[TeamManage] InvenGroupUI : CardUI ( null )");
			return false;
		}

		goPool = GameObjectPool.MakeComponent(this.gameObject, UIManager.LoadOBJ(new UIResc(cardPrefab)), 
												11,
												11);
		uiNullGroup.Init();
		
		return true;
	}

	public void FindUIs()
	{
		uiScrollView = GameObjectUtil.FindChildComponentByName<UIScrollView>(this.transform, "ScrollView");
		uiGrid = GameObjectUtil.FindChildComponentByName<UIGrid>(this.transform, "Grid");
	}
    #endregion

    #region Apply =========================================================
	/// <summary>
	/// Returns every pooled card under the grid, and flags the grid to reposition when anything was
	/// removed. playerCards must already exist, which Apply ensures before calling this.
	/// </summary>
	public void ClearPool()
	{
		if(goPool.Remove(uiGrid.gameObject))
			uiGrid.repositionNow = true;

		this.playerCards.Clear();
	}	

	/// <summary>
	/// Rebuilds every card. The list is sorted in place, so the caller's list is reordered; then
	/// one pooled card per player is initialised, wired to this group's handlers and added to
	/// playerCards. An empty list shows the empty panel in Null mode, while a null list leaves only
	/// the cleared grid.
	/// </summary>
	public void Apply(TeamManage.SetInfo setInfo, List<PlayerBase> pList)
	{
		if (null == playerCards) {
			playerCards = new List<TeamManageCardItem>();
		}

		ClearPool();

		GetSortList(setInfo, ref pList);

		if (null != pList)
		{
			if(pList.Count <= 0)
			{
				UIUtil.SetActive(uiScrollView, false);
				uiNullGroup.SetActive(true, NullGroupUI.UIType.Null);
			}
			else
			{
				UIUtil.SetActive(uiScrollView, true);
				uiNullGroup.SetActive(false, NullGroupUI.UIType.Null);

				foreach (var player in pList) 
				{
					var go = goPool.AddChild(uiGrid.gameObject);
					if (null != go) {
						var uiCard = go.GetComponent<TeamManageCardItem>();
						if (null != uiCard) {
							uiCard.Init();
							uiCard.Apply(setInfo, player);
							uiCard.SetSelected(setInfo);

							uiCard.onClickCard		= OnClickCard;
							uiCard.onPressCard		= OnPressCard;
							uiCard.onPlayerChangeEvent = OnClickPlayerChange;
							uiCard.onPositionChangeEvent = OnClickPositionChange;

							playerCards.Add(uiCard);
						}
					}
					
					// Reposition runs after each card is added, so the grid is laid out once per
					// player rather than once at the end.
					uiGrid.Reposition();
				}

				uiScrollView.ResetPosition();
			}
		}
	}

	/// <summary>
	/// 포지션 탭 외에 카드 대상이 변경될 시, 그대로 pList를 넣어준다.
	/// 상기 상황일 경우, 갱신 전 카드 리스트가 일대일 매칭 되지 않으면 텍스트 이상 정상만 출력되는 문제가 생김.
	/// </summary>
	/// <param name="setInfo">Set info.</param>
	/// <param name="pList">P list.</param>
	public void Adjust(TeamManage.SetInfo setInfo, List<PlayerBase> pList)
	{
		// Matches players to existing cards by uniqueID without recreating any card. Players with
		// no matching card are skipped, and cards with no matching player keep their current
		// state.
		foreach(var player in pList)
		{
			foreach(var card in playerCards)
			{
				if(player.uniqueID == card.uniqueID)
				{
					card.Adjust(setInfo, player);
				}
			}
		}
	}

	/// <summary>
	/// Re-sorts the players currently held by the cards and writes them back by index, so the cards
	/// stay in place while their contents move. Cards with no playerBase are left out of the sort.
	/// </summary>
	public void RefreshSort(TeamManage.SetInfo setInfo)
	{
		if(null == playerCards || playerCards.Count <= 0)
		{
			return;
		}
		// 리스트 생성 후 sort
		List<PlayerBase> list = new List<PlayerBase>();
		foreach(var card in playerCards)
		{
			if(card.playerBase != null)
			{
				list.Add(card.playerBase);
			}
		}

		GetSortList (setInfo, ref list);

		for(int i = 0; i < list.Count; i++)
		{
			playerCards[i].Apply(setInfo, list[i]);
			playerCards[i].SetSelected(setInfo);
		}
	}

	/// <summary>
	/// Sorts first, then sets visibility per filter. Position filters keep only cards whose
	/// mainPosition matches, Usable acts only when isDestCard is set, and the pitcher, batter and
	/// other filters show every card.
	/// </summary>
	public void RefreshFilter(TeamManage.SetInfo setInfo)
	{
		if(null == playerCards || playerCards.Count <= 0)
		{
			return;
		}

		RefreshSort(setInfo);

		switch(setInfo.filterType)
		{
		case TeamManage.Roster.PositionFilterType.PosDH:
			SetActiveByCards(setInfo, PlayerPosition.DH);
			break;
		case TeamManage.Roster.PositionFilterType.PosC:
			SetActiveByCards(setInfo, PlayerPosition.C);
			break;
		case TeamManage.Roster.PositionFilterType.Pos1B:
			SetActiveByCards(setInfo, PlayerPosition.FB);
			break;
		case TeamManage.Roster.PositionFilterType.Pos2B:
			SetActiveByCards(setInfo, PlayerPosition.SB);
			break;
		case TeamManage.Roster.PositionFilterType.Pos3B:
			SetActiveByCards(setInfo, PlayerPosition.TB);
			break;
		case TeamManage.Roster.PositionFilterType.PosSS:
			SetActiveByCards(setInfo, PlayerPosition.SS);
			break;
		case TeamManage.Roster.PositionFilterType.PosLF:
			SetActiveByCards(setInfo, PlayerPosition.LF);
			break;
		case TeamManage.Roster.PositionFilterType.PosCF:
			SetActiveByCards(setInfo, PlayerPosition.CF);
			break;
		case TeamManage.Roster.PositionFilterType.PosRF:
			SetActiveByCards(setInfo, PlayerPosition.RF);
			break;
		case TeamManage.Roster.PositionFilterType.PosSP:
			SetActiveByCards(setInfo, PlayerPosition.SP);
			break;
		case TeamManage.Roster.PositionFilterType.PosRP:
			SetActiveByCards(setInfo, PlayerPosition.RP);
			break;
		case TeamManage.Roster.PositionFilterType.PosCP:
			SetActiveByCards(setInfo, PlayerPosition.CP);
			break;
		case TeamManage.Roster.PositionFilterType.Usable:
			{
				// When isDestCard is false, the Usable filter changes nothing, so every card keeps
				// the visibility it already had.
				if(setInfo.isDestCard)
				{
					foreach(var card in playerCards)
					{
						if(card.playerBase != null)
						{
							// 타입이 투수라면 pitcherPoisition으로
							if(setInfo.isPitcherType)
							{
								// For pitchers a card stays visible only when its stat for
								// the target pitcher position is above zero.
								bool bActive = (card.playerBase.GetPositionStat(setInfo.destPlayer.pitcherPosition) > 0);
								card.SetActive(bActive);
							}
							else if( (setInfo.destPlayer.batterPosition != PlayerPosition.DH) &&
								(setInfo.destPlayer.batterPosition != PlayerPosition.Max) )
							{
								// For a batter target, a card stays visible only when its stat for
								// that position is above zero. A DH or Max target skips this check
								// and keeps every card visible.
								bool bActive = (card.playerBase.GetPositionStat(setInfo.destPlayer.batterPosition) > 0);
								card.SetActive(bActive);
							}
							else 
							{ // DH
								card.SetActive(true);
							}

							card.SetSelected(setInfo);
						}
						
						// 카드 대상 바뀌면 카드 상태가 변하는것 적용.
						card.Adjust(setInfo, card.playerBase);
						uiGrid.Reposition();
					}
				}
			}	// End UseAble
			break;

		case TeamManage.Roster.PositionFilterType.PosPitcher:
		case TeamManage.Roster.PositionFilterType.PosBatter:
		default:
			foreach(var card in playerCards)
			{
				if (null != card) {
					card.SetActive(true);
					card.Adjust(setInfo, card.playerBase);
					card.SetSelected(setInfo);
				}

				uiGrid.Reposition();
			}
			break;
		}

		if(prevFilterType != setInfo.filterType)
		{
			prevFilterType = setInfo.filterType;
			uiScrollView.ResetPosition();
		}

		// With no visible cards left after filtering, the empty panel appears in Filter mode;
		// otherwise the panel is hidden.
		if(GetNonBlindCount() <= 0)
		{
			uiNullGroup.SetActive(true, NullGroupUI.UIType.Filter);
		}
		else
		{
			uiNullGroup.SetActive(false, NullGroupUI.UIType.Null);
		}
	}

	public void SetSelectActive(TeamManage.SetInfo setInfo)
	{
		if (null != playerCards) {		
			foreach (var card in playerCards) 
			{
				card.SetSelected(setInfo);
			}
		}
	}

	// 텀 가지지는 마시오!
	private void SetActiveByCards(TeamManage.SetInfo setInfo, PlayerPosition type)
	{
		foreach (var card in playerCards) 
		{
			if (card.playerBase != null) 
			{
				card.SetActive (card.playerBase.mainPosition == type);
				card.SetSelected(setInfo);

				uiGrid.Reposition();
			}
		}
	}

	/// <summary>
	/// Sorts in place. LowOverall is the HighOverall order reversed, and NewPlayer is the OldPlayer
	/// order reversed. Any other sort type, and any null or empty list, leaves the order unchanged.
	/// </summary>
	private void GetSortList(TeamManage.SetInfo setInfo, ref List<PlayerBase> pbs)
	{
		if(null == pbs || pbs.Count <= 0)
		{
			return;
		}

		switch(setInfo.sortType)
		{
		case TeamManage.Roster.PlayerSortType.HighOverall:
			pbs.Sort(TeamManage.Utility.GetRosterInvenCompare);
			break;
		
		case TeamManage.Roster.PlayerSortType.LowOverall:
			pbs.Sort(TeamManage.Utility.GetRosterInvenCompare);
			pbs.Reverse();
			break;

		case TeamManage.Roster.PlayerSortType.NewPlayer:
			pbs.Sort(Manage.Utility.CompareByUniqueID);
			pbs.Reverse();
			break;

		case TeamManage.Roster.PlayerSortType.OldPlayer:
			pbs.Sort(Manage.Utility.CompareByUniqueID);
			break;
		}
	}

	/// <summary>
	/// Counts the cards whose isActive is true, skipping null entries.
	/// </summary>
	private int GetNonBlindCount()
	{
		int nullCount = 0;
		foreach(var card in playerCards)
		{
			if(null != card && card.isActive)
			{
				nullCount++;
			}
		}

		return nullCount;
	}
	#endregion // Apply

	#region OnClick =========================================================
	/// <summary>
	/// Plays the select sound even when nobody subscribes, then forwards the card's uniqueID.
	/// </summary>
	public void OnClickCard(int uID)
	{
		AppSound.PlayUISound(UIEffectSound.MenuSelect);
		if (null != onClickCard) {
			onClickCard(uID);
		}
	}

	public void OnPressCard(int uID)
	{
		if (null != onPressCard) {
			onPressCard(uID);
		}
	}

	public void OnClickPlayerChange()
	{
		if(onPlayerChangeEvent != null)
		{
			onPlayerChangeEvent();
		}
	}

	public void OnClickPositionChange()
	{
		if(onPositionChangeEvent != null)
		{
			onPositionChangeEvent();
		}
	}

	// 옥션으로 이동 버튼
	public void OnClickMoveAuction()
	{
		AppSound.PlayUISound(UIEffectSound.Ok);
		if(onMoveAuction != null)
		{
			onMoveAuction();
		}
	}

	public void OnClickMoveShop()
	{
		AppSound.PlayUISound(UIEffectSound.Ok);

		if(onMoveShop != null)
		{
			onMoveShop();
		}
	}
	#endregion // OnClick
}
