/*
 * Shows the versus ranking screen: a season heading, the player's current and previous rank with
 * the change between them, and a scrolling list of ranked users. Init creates the pool of list
 * items from a loaded prefab, once. Apply reads the mode's VersusInfo through the given SetInfo,
 * redraws the player's summary and rebuilds the list from the pool.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class VersusModeRankListUI : UIBase
{
	[SerializeField]
	private UILabel label_SeasonDesc;

	[SerializeField]
	private UIScrollView uiScrollView;

	[SerializeField]
	private UIGrid uiGrid;

	[SerializeField]
	private VersusModeRankListUI.MyRankDescUI uiMyRankDesc;

	private GameObjectPool goPool;

	public Action onRankHistory;

	public VersusModeRankListUI()
	{
	}

	/// <summary>
	/// Returns the grid's pooled children, so each list build starts empty.
	/// </summary>
	private void ClearPool()
	{
		this.goPool.Remove(this.uiGrid.gameObject);
	}

	public override void Init()
	{
		base.Init();
		this.SetStaticUI();
		if (null == this.goPool)
		{
			this.goPool = GameObjectPool.MakeComponent(base.gameObject, UIManager.LoadOBJ(new UIResc("Versus/VersusModeWeeklyRankItemUI")), 100, 100);
		}
	}

	public void OnRankHistory()
	{
		AppSound.PlayUISound(UIEffectSound.Ok, true, 0f, 0f);
		if (this.onRankHistory != null)
		{
			this.onRankHistory();
		}
	}

	private void SetMyRankDesc(VersusMode.SetInfo setInfo)
	{
		if (this.uiMyRankDesc != null)
		{
			this.uiMyRankDesc.Apply(setInfo.vsInfo);
		}
	}

	private void SetRankerList(VersusMode.SetInfo setInfo)
	{
		// One pooled item is added per userRankList entry, in list order; the grid is re-laid out
		// after each add, and the scroll view is reset once at the end.
		this.ClearPool();
		foreach (Versus.UserRankInfo userRank in setInfo.vsInfo.rankerInfos.userRankList)
		{
			GameObject _goSelf = this.goPool.AddChild(this.uiGrid.gameObject);
			if (_goSelf != null)
			{
				VersusModeWeeklyRankItemUI rankItemUI = _goSelf.GetComponent<VersusModeWeeklyRankItemUI>();
				if (null != rankItemUI)
				{
					rankItemUI.Apply(userRank);
				}
			}
			this.uiGrid.Reposition();
		}
		this.uiScrollView.ResetPosition();
	}

	private void SetStaticUI()
	{
		UIUtil.SetLabel(base.transform, "Label_MyCurrRankDesc", 913057, null);
		UIUtil.SetLabel(base.transform, "Label_MyPrevRankDesc", 913058, null);
		UIUtil.SetLabel(base.transform, "LabelGx_ CompareRankDesc", 970328, null);
	}

	public void Apply(VersusMode.SetInfo setInfo)
	{
		UIUtil.SetLabel(this.label_SeasonDesc, Manage.Utility.GetStringFormat(913056, new object[] { setInfo.versusMgr.seasonNo }), null);
		this.SetMyRankDesc(setInfo);
		this.SetRankerList(setInfo);
	}

	[Serializable]
	public class MyRankDescUI
	{
		public UILabel label_CurrRank;

		public UILabel label_CurrRankPoint;

		public UILabel label_PrevRank;

		public UILabel label_CompareRank;

		public GameObject goUpArrow;

		public GameObject goDownArrow;

		public MyRankDescUI()
		{
		}

		public void Apply(VersusInfo vsInfo)
		{
			this.SetRankNo(this.label_CurrRank, vsInfo.nowRank);
			UIUtil.SetLabel(this.label_CurrRankPoint, Manage.Utility.GetStringFormat(913060, new object[] { Manage.Utility.GetMoneyText(vsInfo.nowRankPoint, false) }), null);
			this.SetRankNo(this.label_PrevRank, vsInfo.prevRank);
			// The change label and arrows appear only when both ranks are above 0; a rank of 0 or
			// below gets SetRankNo's fixed string.
			bool hasBothRanks = (0 >= vsInfo.prevRank ? false : 0 < vsInfo.nowRank);
			// Only a rank change of exactly zero shows "-"; any other change shows as a plain
			// number (not the "#" rank format), as VersusModeWeeklyRankItemUI does.
			int rankChange = Math.Abs(vsInfo.prevRank - vsInfo.nowRank);
			bool isUnchanged = (rankChange == 0 ? true : false);
			UIUtil.SetActive(this.label_CompareRank, hasBothRanks);
			UIUtil.SetLabel(this.label_CompareRank, (isUnchanged ? "-" : Manage.Utility.GetMoneyText(rankChange, false)), null);
			// A smaller rank number counts as better: prev 12 and now 5 shows the up arrow with
			// change 7, while prev 5 and now 12 shows the down arrow.
			UIUtil.SetActive(this.goUpArrow, (vsInfo.nowRank >= vsInfo.prevRank || 0 >= vsInfo.prevRank ? false : hasBothRanks));
			UIUtil.SetActive(this.goDownArrow, (vsInfo.nowRank <= vsInfo.prevRank || 0 >= vsInfo.prevRank ? false : hasBothRanks));
		}

		private void SetRankNo(UILabel uiLabel, int rankNo)
		{
			UIUtil.SetLabel(uiLabel, (0 >= rankNo ? Manage.Utility.GetString(912079) : Manage.Utility.GetStringFormat(913059, new object[] { Manage.Utility.GetMoneyText(rankNo, false) })), null);
		}
	}
}
