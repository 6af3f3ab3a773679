/*
 * Shows trade records in a wrapping scroll view and relays row button clicks. Init sets the fixed
 * labels, builds a pool of showItemCount rows and hooks UpdateScrollview, so scrolling refills
 * each recycled row with the record at its real index. Apply stores the list, rebuilds the first
 * rows, enables the receive-all button from AuctionManager's trade record state and sets the
 * tooltip. The onClick actions are copied onto each row when it is applied, so they should be set
 * before Apply.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

using Auction;
using Unit;

public class AuctionRecordUI : UIBase 
{
	[SerializeField] StringUIs staticStrings;
	[SerializeField] ScrollViewUI scrollView;
	[SerializeField] UIButton button_AllRecive;
	[SerializeField] GameObject goToolTip;

	public List<TradeRecordInfo> listRecord { get; private set; }
	public Action<long> onClickSuccess;
	public Action<long> onClickFail;
	public Action<long> onClickReRegist;
	public Action<long> onClickEventSell;
	public Action onClickAllRecive;

	/// <summary>
	/// Fixed at 10: it sizes the pool and caps how many rows ResetScrollView creates, and the
	/// remaining records are shown by recycling those rows.
	/// </summary>
	private int showItemCount
	{
		get { return 10; }
	}
	
	public override void Init()
	{
		base.Init();

		// 텍스트는 Init에서 한 번 설정
		staticStrings.SetLabel(0, 933040);
		staticStrings.SetLabel(1, 933041);
		staticStrings.SetLabel(2, 933042);
        staticStrings.SetLabel(3, 933043);
		staticStrings.SetLabel(4, 933044);
		staticStrings.SetLabel(5, 933045);
		staticStrings.SetLabel(6, 933046);
		staticStrings.SetLabel(7, 933047);
		staticStrings.SetLabel(8, 933048);
		staticStrings.SetLabel(9, 933138);
		staticStrings.SetLabel(10, 933139);
        staticStrings.SetLabel(11, 933192);


		scrollView.Init();
		scrollView.MakeGameObjectPool(showItemCount, 5);
		// Wrap updates go to UpdateScrollview, which maps the recycled row to its list record.
		scrollView.onWrapUpdate = UpdateScrollview;
	}

	public override void Clear()
	{		
		base.Clear();
	}

	public void OnEnable()
	{
		// Lays the rows out again and resets the scroll each time the panel is enabled.
		if(scrollView != null)
		{
			scrollView.Reposition();
			scrollView.ResetPosition();
		}
	}

	public void Apply(List<TradeRecordInfo> list)
	{
		listRecord = list;
		// listRecord is assigned before the check, so a null list is stored but the view, the
		// button and the tooltip are left as they were.
		if(null == listRecord) return;

		ResetScrollView();
		UIUtil.SetButtonEnable(button_AllRecive, AuctionManager.Inst.tradeRecord.existSoldOutRecord);

		SetActiveTooltip();
	}

	private void ResetScrollView()
	{
		if(null == scrollView) return;
		
		scrollView.RemoveAll();
		if(null == listRecord || listRecord.Count < 1)
			return;

		scrollView.wrapContents.hideInactive = false;
		// Gives the wrap contents the full record count while creating at most showItemCount rows;
		// e.g. 25 records get 10 rows that are refilled while scrolling.
		scrollView.SetWrapContents(listRecord.Count);
		for(int i = 0, max = Mathf.Min(showItemCount, listRecord.Count); i < max; ++i)
		{
			AuctionRecruitRegistListItem item = scrollView.AddItem<AuctionRecruitRegistListItem>();
			TradeRecordInfo info = listRecord[i];
			ApplyListItem(ref item, ref info);
		}

		scrollView.Reposition();
		scrollView.ResetPosition();
		scrollView.SortBasedOnScrollMovement();

		// After the reset, the scroll panel's local position is set to a fixed offset.
		if( scrollView != null && scrollView.scrollView != null )
			scrollView.scrollView.transform.localPosition = new Vector3(0f, 118.5f, 0f);
	}

	private void ApplyListItem(ref AuctionRecruitRegistListItem item, ref TradeRecordInfo info)
	{
		if(null == item || null == info) return;

		item.Apply(info);
		// The actions are reassigned on every apply, so a recycled row always picks up the current
		// handlers.
		item.onClickSuccess = onClickSuccess;
		item.onClickFail = onClickFail;
		item.onClickReregist = onClickReRegist;
		item.onClickEventSell = onClickEventSell;
	}

	private void RefreshScrollView()
	{
		if(null == scrollView) return;

		if(null == listRecord || listRecord.Count < 1)
			return;

		for(int i = 0, max = Mathf.Min(showItemCount, listRecord.Count); i < max; ++i)
		{
			if(listRecord.Count <= i) return;

			AuctionRecruitRegistListItem item = scrollView.FindItem<AuctionRecruitRegistListItem>(i);
			if(null != item)
				item.Apply(listRecord[i]);
		}
	}

	private void UpdateScrollview(GameObject go, int wrapIndex, int realIndex)
	{
		if(null == listRecord || listRecord.Count < 1)
			return;

		// A realIndex past the end of the list leaves the recycled row unchanged.
		if(realIndex < listRecord.Count)
		{
			AuctionRecruitRegistListItem item = scrollView.FindItem<AuctionRecruitRegistListItem>(wrapIndex);
			TradeRecordInfo info = listRecord[realIndex];
			ApplyListItem(ref item, ref info);
		}
	}

	// 거래 내역 - KBO이면 툴팁 활성화
	private void SetActiveTooltip()
	{
		// Tooltip is shown only when Config.isSYVIZO is set.
		UIUtil.SetActive(goToolTip, Config.isSYVIZO);
	}

	#region EVENT
	public void OnClickAllRecive()
	{
		AppSound.PlayUISound(UIEffectSound.MenuSelect);

		if (null != onClickAllRecive)
		{
			onClickAllRecive();
		}
	}
	#endregion
}
