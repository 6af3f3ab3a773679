/*
 * Builds and maintains the scrollable list of enchantable player cards. Apply_TargetList empties
 * the pooled grid and spawns one card item per player. Adjust pushes fresh player data into the
 * existing items, matched by unique ID. Apply_SelectedPlayer stores the chosen target and material
 * and restyles every card. Selection and blind states come only from targetPB and materialPB, so
 * both must be set before Refresh_SelectedCard runs. Card clicks, detail requests and sort button
 * presses are handed on to the public delegates that the owning screen assigns.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class PlayerEnchantMaterialListUI : UIBase
{
	public delegate void OnClick();
	public OnClick onClickSortRuleBtn = null;
	public OnClick onClickSortMenuBtn = null;

	public PlayerCardUI.dgOnClickCard onClickCard = null;
    public PlayerCardUI.dgOnClickCard onClickCardUID = null;
    public dgOnUIEventArg1 onDetail = null;

	[SerializeField]
	private GameObject prefab = null;

	[SerializeField]
	private UIGrid grid = null;

	[SerializeField]
	private UIScrollView sv = null;

	/// <summary>
	/// Created once by Init; items spawned from it are parented under grid and handed back to it in
	/// Clear.
	/// </summary>
	private GameObjectPool pool = null;

	[SerializeField]
	private UISprite sprite_SortRule = null;

	private List<PlayerBase> lstData = null;
	private PlayerBase targetPB = null;
	private PlayerBase materialPB = null;

	/// <summary>
	/// Only drives the sort button's sprite flip; the order of the list itself comes from the
	/// caller.
	/// </summary>
	private bool isGreaterSort = true;

	/// <summary>
	/// Card items currently spawned, in lstData order; filled by Refresh_TargetList and emptied by
	/// Clear.
	/// </summary>
	private List<PlayerEnchantCardItem> lstCard = new List<PlayerEnchantCardItem>();

	public override void Init()
	{
		if(null == pool && null != prefab)
		{
			// The pool is made only when none exists, so a second Init keeps the pooled objects
			// already created.
			pool = GameObjectPool.MakeComponent(this.gameObject, prefab, 12, 12);
		}
	}

	public override void Clear()
	{
		lstData = null;
		targetPB = null;
		materialPB = null;
		lstCard.Clear();

		// Returns every pooled child of grid to the pool, so the next Refresh_TargetList starts
		// from an empty grid.
		if(null != pool) pool.Remove(grid.gameObject);
	}


    /// <summary>
    /// Updates card contents in place without respawning, so the item count and scroll position
    /// stay as they are. Players that have no card yet get none, and a null list keeps the previous
    /// data.
    /// </summary>
    public void Adjust(List<PlayerBase> lst)
    {
        if (null == lst) return;
        lstData = lst;
        Adjust_TargetList();
    }

	public void Apply_TargetList(List<PlayerBase> lst)
	{
		// Clear also drops targetPB and materialPB, so the list shows no selection until
		// Apply_SelectedPlayer is called.
		Clear();
		lstData = lst;
		Refresh();
	}

	public void Apply_SelectedPlayer(PlayerBase targetPB, PlayerBase materialPB)
	{
		this.targetPB = targetPB;
		this.materialPB = materialPB;

		Refresh_SelectedCard();
	}

	public void Refresh()
	{
		Refresh_SortRuleBtn();
		Refresh_TargetList();
		Refresh_SelectedCard();
	}

	private void Refresh_TargetList()
	{
		if (null == lstData || 0 == lstData.Count) return;

		for (int i = 0; i < lstData.Count; ++i)
		{
			GameObject go = pool.AddChild(grid.gameObject);

			if (null == go) continue;

			PlayerEnchantCardItem item = go.GetComponent<PlayerEnchantCardItem>();
			if (null == item) continue;

			item.Apply(lstData[i]);
			item.onClickLineupCard = new PlayerEnchantCardItem.dgOnClickIndexEvent(OnClickCard);
            item.onDetail = new dgOnUIEventArg1(OnDetail);

            item.SetActive(true);
			// Every card starts unselected and unblinded; Refresh_SelectedCard then applies the
			// real selection state.
			item.SetSelected(false, Card.SelectType.Dest);
			item.SetBlindCard(false);
			item.SetEventTag(targetPB);

            lstCard.Add(item);
        }

		// 어쩔수없이 position 조정한번 해준다 -_-
		grid.repositionNow = true;

		if (null != sv)
		{
			sv.ResetPosition();
			// Scrolling is on only with more than five cards: 5 cards leave it off, 6 turn it on.
			sv.enabled = 5 < lstData.Count ? true : false;
		}
	}

    /// <summary>
    /// Nested search costing players × cards; the inner break stops at the first card with the same
    /// unique ID.
    /// </summary>
    private void Adjust_TargetList()
    {
        foreach(PlayerBase pb in lstData)
        {
            foreach (PlayerEnchantCardItem item in lstCard)
            {
                if (pb.uniqueID == item.uniqueID)
                {
                    item.Apply(pb);
                    break;
                }
            }
        }
    }

	private void Refresh_SelectedCard()
	{
		if (null == lstCard || 0 == lstCard.Count) return;

		foreach (PlayerEnchantCardItem item in lstCard)
		{
			CheckSelectState(item);
			CheckBlindState(item);
		}
	}

	private void CheckSelectState(PlayerEnchantCardItem item)
	{
		// The target check comes first, so a card matching both gets the Dest style. The target
		// card gets no event tag, while every other card is tagged against the target.
		if (null != targetPB && item.uniqueID == targetPB.uniqueID)
		{
			item.SetSelected(true, Card.SelectType.Dest);
			item.SetEventTag(null);
		}
		else if (null != materialPB && item.uniqueID == materialPB.uniqueID)
		{
			item.SetSelected(true, Card.SelectType.Src);
			item.SetEventTag(targetPB);
		}
		else
		{
			item.SetSelected(false, Card.SelectType.Dest);
			item.SetEventTag(targetPB);
		}
	}

	private void CheckBlindState(PlayerEnchantCardItem item)
	{
		// With neither chosen, every card is visible. A material without a target matches no
		// branch and leaves the card's blind state unchanged.
		if (null == targetPB && null == materialPB) { item.SetBlindCard(false); return; }

		// target 선택 중
		if (null != targetPB && null == materialPB)
		{
			// With only a target, cards whose playerUID equals the target's playerID stay visible
			// and all others are blinded.
			item.SetBlindCard((item.playerUID == targetPB.playerID) ? false : true);
		}
		// material 선택 중
		else if (null != targetPB && null != materialPB)
		{
			if (item.uniqueID == targetPB.uniqueID || item.uniqueID == materialPB.uniqueID) item.SetBlindCard(false);
			else item.SetBlindCard(true);
		}
	}

	private void Refresh_SortRuleBtn()
	{
		// true shows the sprite as it is, false mirrors it.
		if (true == isGreaterSort) sprite_SortRule.flip = UIBasicSprite.Flip.Nothing;
		else sprite_SortRule.flip = UIBasicSprite.Flip.Horizontally;
	}

	public void OnClick_SortRuleBtn()
	{
		// The flag flips and the sprite is redrawn before the listener runs, so the button already
		// shows the new direction.
		isGreaterSort = !isGreaterSort;
		Refresh_SortRuleBtn();

		if (null != onClickSortRuleBtn) onClickSortRuleBtn();
	}

	public void OnClick_SortMenuBtn()
	{
		if (null != onClickSortMenuBtn) onClickSortMenuBtn();
	}

	public void OnClickCard(int id)
	{
		if (null != onClickCard) onClickCard(id);
	}

    public void OnClickCardUID(int uid)
    {
        if (null != onClickCardUID) onClickCardUID(uid);
    }

    public void OnDetail(int id)
    {
        if (null != onDetail) onDetail(id);
    }
}
