/*
 * A lineup version of the card list. Initialize creates the card pool, Apply recycles the pool and
 * builds one card per player keyed by uniqueID, and the other methods update those cards in place,
 * either by ID or all at once. Card events are forwarded unchanged through this group's callbacks,
 * with no sound and no sorting.
 */
using UnityEngine;
using System.Collections.Generic;

public class TeamManageLineupGroupUI : UIBase 
{
	public dgOnUIEventArg1 onClickCard;
	public dgOnUIEventArg1 onPressCard;
	public dgOnUIEvent onPlayerChangeEvent;
	public dgOnUIEvent onPositionChangeEvent;

	[SerializeField]
	UIScrollView		uiScrollView;

	[SerializeField]
	UIGrid				uiGrid;

	[SerializeField]
	private TeamManageCardItem	cardPrefab;
	/// <summary>
	/// Keyed by each card's uniqueID. Dictionary.Add throws if two players produce the same
	/// uniqueID.
	/// </summary>
	public Dictionary<int, TeamManageCardItem> dicCardList { get; private set; }

	GameObjectPool		goPool;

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

	public bool Initialize()
	{
		if (null == cardPrefab)
		{
			Debug.LogError("[TeamManage] LineupGroupUI : CardUI ( null )");
			return false;
		}

		goPool = GameObjectPool.MakeComponent(this.gameObject, UIManager.LoadOBJ(new UIResc(cardPrefab)), 
											  11, 
											  2);
		return true;
	}
	public void FindUIs()
	{
		uiScrollView = GameObjectUtil.FindChildComponentByName<UIScrollView>(this.transform, "ScrollView");
		uiGrid = GameObjectUtil.FindChildComponentByName<UIGrid>(this.transform, "Grid");
	}
	#endregion // Init / Clear
	
	#region Apply =========================================================
	/// <summary>
	/// Returns the pooled cards and empties the dictionary. The dictionary must already exist,
	/// which Apply ensures before calling this.
	/// </summary>
	public void ClearPool()
	{
		if(goPool.Remove(uiGrid.gameObject))
			uiGrid.repositionNow = true;

		dicCardList.Clear();
	}	
	/// <summary>
	/// The pool is cleared before pList is checked, so a null list logs an error and leaves the
	/// grid empty.
	/// </summary>
	public void Apply(TeamManage.SetInfo setInfo, List<PlayerBase> pList)
	{
		if (null == dicCardList) {
			dicCardList = new Dictionary<int, TeamManageCardItem>();
		}

		ClearPool();

		if (null == pList) {
			Debug.LogError(" [TeamManage] PlayerBase List is exist !! ( null )");
			return;
		}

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

					dicCardList.Add(uiCard.uniqueID, uiCard);
				}
			}

			uiGrid.Reposition();
		}

		uiScrollView.ResetPosition();
	}
	
	/// <summary>
	/// Each player is compared against every card, so the cost grows with players times cards.
	/// Players with no matching card are ignored.
	/// </summary>
	public void Adjust(TeamManage.SetInfo setInfo, List<PlayerBase> pList)
	{
		foreach(var player in pList)
		{
			foreach(var card in dicCardList)
			{
				if(player.uniqueID == card.Value.uniqueID)
				{
					card.Value.Adjust(setInfo, player);
					card.Value.SetSelected(setInfo);
				}
			}
		}
	}

	/// <summary>
	/// An unknown uID, or a dictionary that Apply has not created yet, is ignored without any
	/// error.
	/// </summary>
	public void SetSelectCard(int uID, bool bSelect, Card.SelectType type)
	{
		TeamManageCardItem card;
		if (null != dicCardList && dicCardList.TryGetValue(uID, out card)) card.SetSelected(bSelect, type);
	}
	#endregion // Apply

	#region OnClick =========================================================
	public void OnClickCard(int uID)
	{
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
	#endregion // OnClick

	// 라인업 카드의 경우 실시간으로 상태값 변경되는 경우가 없음.
	public void SetSelectActive(TeamManage.SetInfo setInfo)
	{
		if (null != dicCardList) {		
			foreach (var card in dicCardList) 
			{
				card.Value.SetSelected(setInfo);
			}
		}
	}

	// 네트워크 List<PlayerBase> 콜백 이후 라인업 교체 대상이 바뀌면 카드 상태 초기화.
	public void ResetCardUI()
	{
		// Resets each card's own UI state. Before the first Apply, the call does nothing.
		if(dicCardList != null)
		{
			foreach(var card in dicCardList)
			{
				card.Value.ResetCardUI();
			}
		}
	}
}
