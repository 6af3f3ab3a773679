/*
 * Fills a modal box that reports a club's stadium occupation result and the rewards earned from
 * it. The static Open activates the box and calls Apply. Apply sets the description labels, then
 * hands one shared GameObjectPool to three nested panels, each filling its own grid with item
 * icons: OccupyResultUI for the occupied stadium, and two RewardUI instances for the club-rank and
 * personal-point rewards. Closing goes through OnClose, which plays a cancel sound and deactivates
 * the box; Shuts routes the generic close request there as well.
 */
using System.Collections.Generic;
using UnityEngine;

public class ClubOccupyResultRewardBoxUI : UIBase
{
	#region serializable
	/// <summary>
	/// Panel for the occupation outcome. It shows the stadium texture, emblem, buff text and item
	/// rewards when the player's club holds the stadium, and otherwise shows go_Empty with two
	/// message lines.
	/// </summary>
	[System.Serializable]
	public class OccupyResultUI
	{
		public UILabel										label_Title			= null;
		public UIScrollView									sv					= null;
		public UIGrid										grid				= null;

		public UITexture									texture_Stadium		= null;
		public UITexture									texture_Emblem		= null;

		public UILabel										label_Emblem		= null;
		public UILabel										label_Reward		= null;
		public GameObject									go_Empty			= null;
		public Unit.StringUIs								stringUIs			= null;

		#region private method
		/// <summary>
		/// Hands this panel's grid to the pool for removal; the grid is flagged to re-lay itself
		/// only when the pool reports that it removed something.
		/// </summary>
		void ClearPool(GameObjectPool goPool)
		{
			if(goPool.Remove(grid.gameObject))
				grid.repositionNow = true;
		}
		#endregion

		public void Apply(int titleID, Net.GProtocol.OccupyReward reward, GameObjectPool goPool)
		{
			UIUtil.SetLabel(label_Title, titleID);

			// 리워드 셋팅 일단 없애놓음
			SetActiveReward(false);

			// A stadium ID of zero or less always falls to the empty messages, because the &&
			// stops before IsMyClubOccupied is asked.
			if(0 < reward.staidumID && reward.IsMyClubOccupied())
			{
				// Must run before SetStadium, which may hide label_Reward again when no buff row
				// exists for the stadium.
				SetActiveReward(true);

				SetStadium(reward.staidumID);
				SetEmblem(reward.staidumID);

				SetList(reward.occupyReward, goPool);
			}
			else SetEmptyUIs();
		}

		void SetStadium(int stadiumID)
		{
			UIUtil.SetTexture(texture_Stadium, Club.Utility.GetStadiumTexture(stadiumID));

			// A null row means the stadium has no buff, so the buff line stays hidden.
			ClubOccupyBuffRewardData reward = ClubOccupyBuffRewardTBL.GetData(stadiumID);

			if(null != reward)
			{
				UIUtil.SetActive(label_Reward, true);
				UIUtil.SetLabel(label_Reward, Manage.Utility.GetStringFormat(900073,
					Manage.Utility.GetAddStatName(reward.addStat.statType),
					reward.addStat.statValue));
			}
			else UIUtil.SetActive(label_Reward, false);
		}

		void SetEmblem(int stadiumID)
		{
			UIUtil.SetLabel(label_Emblem, 970907);
			UIUtil.SetTexture(texture_Emblem, Club.Utility.GetSuccessiveOneEmblemTexture(stadiumID));
		}

		/// <summary>
		/// Clears earlier entries and adds one icon per item, re-laying the grid after each
		/// addition. Once all items are placed, it scrolls the view back to its start.
		/// </summary>
		void SetList(List<ItemUnit> items, GameObjectPool goPool)
		{
			ClearPool(goPool);

			for(int i = 0; i < items.Count; ++i)
			{
				AddItem(items[i], goPool);

				if(null != grid)
					grid.Reposition();
			}

			if(null != sv)
				sv.ResetPosition();
		}

		void AddItem(ItemUnit item, GameObjectPool goPool)
		{
			// Items with an ID of zero or less are skipped, so the grid can hold fewer entries
			// than the list.
			if(0 < item.itemID)
			{
				GameObject go = goPool.AddChild(grid.gameObject);

				if(null != go)
				{
					Unit.ItemUnitUI itemUI = go.GetComponent<Unit.ItemUnitUI>();

					if(null != itemUI)
					{
						itemUI.SetToolTip(Singleton<ItemToolTip>.Inst);
						// This panel uses the uiItemUnit64Name prefab for icons, while RewardUI
						// uses uiItemIcon64.
						itemUI.SetItemIconPrefab(new UIResc(AppResc.uiItemUnit64Name));
						itemUI.SetViewer(new Unit.ItemUnitUI.Viewer(true, false));
						itemUI.Apply(item);
					}
				}
			}
		}

		void SetEmptyUIs()
		{
			// Slots 0 and 1 of stringUIs hold the two lines of the not-occupied message.
			Unit.StringUIs.SetLabel(stringUIs, 0, 970769);
			Unit.StringUIs.SetLabel(stringUIs, 1, 970770);
		}

		void SetActiveReward(bool isReward)
		{
			UIUtil.SetActive(sv, isReward);
			UIUtil.SetActive(grid, isReward);

			UIUtil.SetActive(texture_Stadium, isReward);
			UIUtil.SetActive(texture_Emblem, isReward);

			UIUtil.SetActive(label_Reward, isReward);
			UIUtil.SetActive(label_Emblem, isReward);

			// go_Empty is always set to the opposite of the reward parts, so the reward view and
			// the empty view never show together.
			UIUtil.SetActive(go_Empty, !isReward);
		}
	}

	/// <summary>
	/// Panel reused for both the club-rank and user-point sections. The two Apply overloads differ
	/// only in how label_Rank is filled, and which one runs depends on the declared type of the
	/// second argument.
	/// </summary>
	[System.Serializable]
	public class RewardUI
	{
		public UIScrollView									sv					= null;
		public UIGrid										grid				= null;

		public UILabel										label_Title			= null;
		public UILabel										label_Rank			= null;
		public UILabel										label_Empty			= null;

		#region private method
		void ClearPool(GameObjectPool goPool)
		{
			if(goPool.Remove(grid.gameObject))
				grid.repositionNow = true;
		}
		#endregion

		public void Apply(int titleID, int rank, List<ItemUnit> items, GameObjectPool goPool)
		{
			UIUtil.SetLabel(label_Title, titleID);
			// A rank of zero or less shows a fixed string instead of a formatted rank; for
			// example, rank 3 is formatted into the rank text, while rank 0 gets the fixed string.
			UIUtil.SetLabel(label_Rank, (0 < rank) ?
				Manage.Utility.GetStringFormat(970768, rank) : Manage.Utility.GetString(970616));

			SetList(items, goPool);
		}

		public void Apply(int titleID, long point, List<ItemUnit> items, GameObjectPool goPool)
		{
			UIUtil.SetLabel(label_Title, titleID);
			// The point is turned into money-style text by GetMoneyText before it goes into the
			// format string.
			UIUtil.SetLabel(label_Rank, Manage.Utility.GetStringFormat(970608,
				Manage.Utility.GetMoneyText(point, false)));

			SetList(items, goPool);
		}

		void SetList(List<ItemUnit> items, GameObjectPool goPool)
		{
			ClearPool(goPool);

			// Shows the list parts up front. An empty list switches them back off, shows
			// label_Empty instead and returns before any item is added.
			SetActiveReward(true);

			if(items.Count < 1)
			{
				SetActiveReward(false);
				UIUtil.SetLabel(label_Empty, 970774);
				return;
			}

			for(int i = 0; i < items.Count; ++i)
			{
				AddItem(items[i], goPool);

				if(null != grid)
					grid.Reposition();
			}

			if(null != sv)
				sv.ResetPosition();
		}

		void AddItem(ItemUnit item, GameObjectPool goPool)
		{
			if(0 < item.itemID)
			{
				GameObject go = goPool.AddChild(grid.gameObject);

				if(null != go)
				{
					Unit.ItemUnitUI itemUI = go.GetComponent<Unit.ItemUnitUI>();

					if(null != itemUI)
					{
						itemUI.SetToolTip(Singleton<ItemToolTip>.Inst);
						itemUI.SetItemIconPrefab(new UIResc(AppResc.uiItemIcon64));
						itemUI.SetViewer(new Unit.ItemUnitUI.Viewer(true, false));
						itemUI.Apply(item);
					}
				}
			}
		}

		void SetActiveReward(bool isReward)
		{
			UIUtil.SetActive(sv, isReward);
			UIUtil.SetActive(grid, isReward);

			UIUtil.SetActive(label_Rank, isReward);
			// label_Empty is always the opposite of the list and rank label.
			UIUtil.SetActive(label_Empty, !isReward);
		}
	}
	#endregion

	#region serialize variables
	/// <summary>
	/// A single pool is shared by all three panels; Init builds it from goPrefab when the inspector
	/// leaves it unset.
	/// </summary>
	[SerializeField]
	GameObjectPool											goPool				= null;
	[SerializeField]
	GameObject												goPrefab			= null;

	[SerializeField]
	OccupyResultUI											uiOccupyResult		= null;
	[SerializeField]
	RewardUI												uiRank				= null;
	[SerializeField]
	RewardUI												uiUserPoint			= null;

	[SerializeField]
	UILabel													label_MainDesc		= null;
	[SerializeField]
	UILabel													label_Desc			= null;
	[SerializeField]
	ClubBoxBaseFrameUI										boxUI				= null;
	#endregion

	#region static methods
	public static ClubOccupyResultRewardBoxUI Open(Net.GProtocol.OccupyReward reward)
	{
		// ActiveUI fetches the box for this UI ID using the given resource path; Apply runs only
		// when a box comes back.
		ClubOccupyResultRewardBoxUI ui = MainUI.ActiveUI<ClubOccupyResultRewardBoxUI>(UI.ClubOccupyResultRewardBoxUI,
			new UIResc("Club/BoxUI/ClubOccupyResultRewardBoxUI"));

		if(null != ui)
			ui.Apply(reward);

		return ui;
	}

	public static void Close()
	{
		ClubOccupyResultRewardBoxUI ui = MainUI.ActiveUI<ClubOccupyResultRewardBoxUI>(UI.ClubOccupyResultRewardBoxUI,
			new UIResc("Club/BoxUI/ClubOccupyResultRewardBoxUI"));

		if(null != ui)
			ui.OnClose();
	}
	#endregion

	#region override method
	public override void Init()
	{
		base.Init();

		if(null == goPool)
			goPool = GameObjectPool.MakeComponent(gameObject, goPrefab);
	}

	public override void Clear()
	{
		// Drops the pool reference before base cleanup, so a later Init makes a new pool component
		// on this object.
		goPool = null;

		base.Clear();
	}

	public override bool Shuts()
	{
		// Sends the generic close request through Close and reports it as handled.
		Close();
		return true;
	}
	#endregion

	#region public method
	/// <summary>
	/// Refreshes every section from one server reward record. Each section is skipped when its
	/// panel is not assigned.
	/// </summary>
	public void Apply(Net.GProtocol.OccupyReward reward)
	{
		SetDesc();
		SetOccupyResult(reward);
		SetRank(reward);
		SetUserPoint(reward);
		SetBox();
	}
	#endregion

	#region private method
	void SetOccupyResult(Net.GProtocol.OccupyReward reward)
	{
		if(null != uiOccupyResult)
			uiOccupyResult.Apply(970763, reward, goPool);
	}

	void SetRank(Net.GProtocol.OccupyReward reward)
	{
		if(null != uiRank)
			uiRank.Apply(970765, reward.clubRank, reward.clubRankReward, goPool);
	}

	void SetUserPoint(Net.GProtocol.OccupyReward reward)
	{
		if(null != uiUserPoint)
			uiUserPoint.Apply(970766, reward.userPoint, reward.userReward, goPool);
	}

	void SetDesc()
	{
		UIUtil.SetLabel(label_MainDesc, 970767);
		UIUtil.SetLabel(label_Desc, 970771);

	}

	void SetBox()
	{
		if(null != boxUI)
			boxUI.SetOKButtonName(970096);
	}

	public void OnClose()
	{
		AppSound.PlayUISound(UIEffectSound.Cancel);
		// The sound plays before the box is deactivated.
		MainUI.InactiveUI<ClubOccupyResultRewardBoxUI>(UI.ClubOccupyResultRewardBoxUI);
	}
	#endregion
}
