/*
 * Shows the play-count reward track as one pooled row per reward step, each pairing the basic and
 * premium reward of the same index. Apply rebuilds the rows, marks rows up to winCount - 1 as
 * reached, scrolls toward that row, and shows the non-premium group until the premium track is
 * purchased. Refresh only reapplies data to the rows that already exist. Reward clicks from each
 * row are forwarded through onClickRewardItem.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Manage;

public class SurvivalRewardUI : UIBase
{
	#region Serialize
	[SerializeField] Unit.StringUIs stringUIs;

	[SerializeField] UIScrollView uiScroll;
	[SerializeField] UIGrid uiGrid;
	[SerializeField] UICenterOnChild centerOnChild;
	[SerializeField] GameObject nonePremiumGroup;
	#endregion

	#region Field
	GameObjectPool goPool;

	List<SurvivalRewardLowUI> lstLowUI;

	int centerIndex;
	#endregion

	public Action<bool> onClickRewardItem;

	public override void Init()
	{
		base.Init();

		centerOnChild.Recenter();
		centerOnChild.onCenter = OnCenter;
		// Centering is enabled only inside SetCenterOn, and OnCenter disables it again once a
		// child is centered.
		centerOnChild.enabled = false;

		goPool = GameObjectPool.MakeComponent(gameObject, UIManager.LoadOBJ(new UIResc("Survival/SurvivalPlayCountRewardItemUI")), 15, 5);
		lstLowUI = new List<SurvivalRewardLowUI>();

		centerIndex = 0;

		SetStaticUIs();
	}

	public override void Clear()
	{
		base.Clear();
	}

	void SetStaticUIs()
	{
		Unit.StringUIs.SetLabel(stringUIs, 0, 917046);
		Unit.StringUIs.SetLabel(stringUIs, 1, 917047);
		Unit.StringUIs.SetLabel(stringUIs, 2, 917048);
		Unit.StringUIs.SetLabel(stringUIs, 3, 917050);
	}

	public void Apply(Survival.VicRewardInfo basicInfo, Survival.VicRewardInfo premiumInfo, int winCount)
	{
		// winCount counts from one: 3 wins makes row index 2 the center, so rows 0 to 2 are marked
		// reached.
		centerIndex = winCount - 1;

		SetLowUI(basicInfo, premiumInfo);
		SetCenterOn();

		SetNonePremiumUI(premiumInfo.isPurchase);
	}

	public void Refresh(Survival.VicRewardInfo basicInfo, Survival.VicRewardInfo premiumInfo)
	{
		for(int i=0; i<lstLowUI.Count; ++i)
		{
			// Both lstBase lists need at least as many entries as the rows built by the last
			// Apply.
			lstLowUI[i].ApplyBasic(basicInfo.lstBase[i], basicInfo.isPurchase);
			lstLowUI[i].ApplyPremium(premiumInfo.lstBase[i], premiumInfo.isPurchase);
		}

		SetNonePremiumUI(premiumInfo.isPurchase);
	}

	void SetLowUI(Survival.VicRewardInfo basicInfo, Survival.VicRewardInfo premiumInfo)
	{
		// When the lengths differ, an error is logged and the previous rows and lstLowUI are left
		// untouched.
		if (basicInfo.lstBase.Count != premiumInfo.lstBase.Count)
		{
			Debug.LogErrorFormat("Survival reward Count isn't Equire : basic ({0}), premium ({1})", basicInfo.lstBase.Count, premiumInfo.lstBase.Count);
			return;
		}

		goPool.Remove(uiGrid.gameObject);
		lstLowUI.Clear();

		for (int i = 0; i < basicInfo.lstBase.Count; i++)
		{
			var _generic = goPool.AddChild(uiGrid.gameObject);
			if (null != _generic)
			{
				var item = _generic.GetComponent<SurvivalRewardLowUI>();
                item.Apply(i, i <= centerIndex);
				item.ApplyBasic(basicInfo.lstBase[i], basicInfo.isPurchase);
				item.ApplyPremium(premiumInfo.lstBase[i], premiumInfo.isPurchase);
				item.onClickRewardItem = OnClickRewardItem;

				lstLowUI.Add(item);
			}
		}

        uiScroll.ResetPosition();
		uiGrid.Reposition();		
	}

	void SetNonePremiumUI(bool isPurchase)
	{
		UIUtil.SetActive(nonePremiumGroup, !isPurchase);
	}

	void SetCenterOn()
	{
		// Clamps so the last row is never centered: with 10 rows, centerIndex 9 becomes 8.
		// Centering happens only past index 1, so low indexes keep the reset scroll position.
		if (lstLowUI.Count - 2 <= centerIndex)
			centerIndex = lstLowUI.Count - 2;

		if (1 < centerIndex)
		{
			centerOnChild.enabled = true;
			centerOnChild.CenterOn(lstLowUI[centerIndex].transform);
		}
	}

	void OnCenter(GameObject go)
	{
		centerOnChild.enabled = false;
	}

	void OnClickRewardItem(bool isPremium)
	{
		if (null != onClickRewardItem)
			onClickRewardItem(isPremium);
	}
}
