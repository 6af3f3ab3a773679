/*
 * Hosts the normal and premium reward panels in one box, and routes opening through static
 * methods. For non-premium info, Open and Refresh show the box directly. Premium info is parked in
 * the static premiumInfo, and the box is shown only once the shop opens, using the first
 * SurvivalItem goods. Init wires the panel's close and open-premium events back to this box.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Manage;

public class SurvivalRewardPopupUI : UIBase
{
	#region Serialize
	[SerializeField] SurvivalRewardPopupUIs uiPopup;
	[SerializeField] GameObject go_Normal;
	[SerializeField] GameObject go_Premium;
	[SerializeField] BoxBaseFrameUI boxBaseUI;
	#endregion

	Survival.VicRewardInfo info;
	GoodsData goodsData;

	public Action onOpenPremium;

	public override void Init()
	{
		if (null != uiPopup)
		{
			uiPopup.Init();
			uiPopup.onClose = OnClose;
			uiPopup.onPremiumOpen = OnOpenPremium;
		}
	}

	public override bool Shuts()
	{
		OnClose();
		return true;
	}

	public void OnClose()
	{
		AppSound.PlayUISound(UIEffectSound.Cancel);

		if (null != uiPopup)
		{
			// The refresh broadcast fires only when uiPopup exists, before the box itself is
			// hidden.
			RefreshUI.Action(RefreshType.Survival_Premium_Close);
		}

		UIUtil.SetActive(this, false);
	}

	public void Apply(Survival.VicRewardInfo vInfo, GoodsData goods)
	{
		info = vInfo;
		goodsData = goods;

		if(info != null)
		{
			ActiveGroup();
			SetBoxTitle();

			// For a non-premium Open called without goods, this passes null goods to the panel.
			uiPopup.Apply(info, goods);
		}
	}


	void ActiveGroup()
	{
		UIUtil.SetActive(go_Normal, !info.isPremium);
		UIUtil.SetActive(go_Premium, info.isPremium);
	}

	void SetBoxTitle()
	{
		if (info.isPremium)
			boxBaseUI.SetTitleString(917200);
		else
			boxBaseUI.SetTitleString(917201);
	}
	
	public void OnOpenPremium()
	{
		AppSound.PlayUISound(UIEffectSound.Ok);

		if (null != onOpenPremium)
			onOpenPremium();

		// Switches the title to the premium one, but ActiveGroup still reads the stored
		// info.isPremium.
		boxBaseUI.SetTitleString(917200);
		ActiveGroup();
	}


	/// <summary>
	/// Carries the info from Open or Refresh to the static OnOpen, whose callback parameters are
	/// only category numbers.
	/// </summary>
	static Survival.VicRewardInfo premiumInfo = null;

	SurvivalRewardPopupUI uiBox;

	static void OnOpen(int mainCategory, int subCategory)
	{
		SurvivalRewardPopupUI ui = MainUI.ActiveUI<SurvivalRewardPopupUI>(UI.SurvivalRewardPopupUI, new UIResc("Survival/SurvivalRewardPopup"));

		if(null != ui)
		{
			List<GoodsData> lstData = GoodsManager.Inst.GetGoodsList(GoodsCategory.SurvivalItem);

			// With no SurvivalItem goods, the box is closed instead of being shown.
			if(lstData.Count > 0)
			{
				ui.Apply(premiumInfo, lstData[0]);
			}
			else
			{
				ui.OnClose();
			}
		}
	}

	public static SurvivalRewardPopupUI Open(Survival.VicRewardInfo info, GoodsData goods = null)
	{
		// For premium info Open returns null, even though OnOpen may show the box later.
		if (info.isPremium)
		{
			premiumInfo = info;
            GoodsManager.Inst.ShopOpen(OnOpen, Close);
        }
		else
		{
			SurvivalRewardPopupUI ui = MainUI.ActiveUI<SurvivalRewardPopupUI>(UI.SurvivalRewardPopupUI, new UIResc("Survival/SurvivalRewardPopup"));

			if (null != ui)
			{
				ui.Apply(info, goods);
				return ui;
			}
		}

		return null;
	}

	public static void Refresh(Survival.VicRewardInfo info, GoodsData goods)
	{
		if (info.isPremium)
		{
			premiumInfo = info;
            GoodsManager.Inst.ShopOpen(OnOpen, Close);
        }
		else
		{
			SurvivalRewardPopupUI ui = MainUI.GetUI<SurvivalRewardPopupUI>(UI.SurvivalRewardPopupUI);

			if (null != ui)
			{
				ui.Apply(info, goods);
			}
		}
	}

	public static void Close()
	{
		SurvivalRewardPopupUI ui = MainUI.GetUI<SurvivalRewardPopupUI>(UI.SurvivalRewardPopupUI);

		if (null != ui)
			ui.OnClose();
	}
}
