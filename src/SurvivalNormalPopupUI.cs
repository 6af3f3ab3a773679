/*
 * Builds the non-premium reward list popup. Init sets the static labels and creates a pool of
 * reward item prefabs. Apply fills the grid with one pooled item per reward entry of the given
 * info. The three public click handlers only forward to their Action fields when those are set, so
 * what they do depends on whoever assigns them.
 */
using System.Collections.Generic;
using UnityEngine;
using Manage;
using System;

public class SurvivalNormalPopupUI : UIBase
{
	#region Serialize
	[SerializeField] UILabel label_Title;
	[SerializeField] UIGrid grid;
	[SerializeField] GameObject go_Root;
	[SerializeField] UILabel label_Close;
	[SerializeField] UILabel label_Premium;
	#endregion

	#region Events
	public Action onClickPremium;
	public Action onClose;
	public Action onPremiumOpen;
	#endregion

	GameObjectPool go_Pool;
	List<SurvivalRewardData> lstData;
	Survival.VicRewardInfo info;
	int revceCount;

	public override void Init()
	{
		base.Init();

		SetStatic();

		lstData = new List<SurvivalRewardData>();

		// The pool is created only when missing; Clear nulls it, so a later Init builds a fresh
		// one.
		if (null == go_Pool)
		{
			go_Pool = GameObjectPool.MakeComponent(gameObject, UIManager.LoadOBJ(new UIResc("Survival/SurvivalRewardPopupItem")), 18, 1);
		}
	}

	public override void Clear()
	{
		base.Clear();

		go_Pool = null;
		lstData.Clear();
	}

	public void Apply(Survival.VicRewardInfo vInfo)
	{
		info = vInfo;
		revceCount = info.recvCount;        
		SetList(info.lstBase, info.isPurchase);       

	}

	void SetList(List<Survival.VicRewardBase> lstBase, bool isPurchase)
	{

		if (null != lstBase)
			{
				// Existing children go back to the pool first so that a repeated Apply replaces
				// the items instead of stacking them.
				if (null != go_Pool)
					go_Pool.Remove(grid.gameObject);
				for (int i = 0; i < lstBase.Count; i++)
				{
				
					var item = go_Pool.AddChild(grid.gameObject);
				
					if (null != item)
					{
						var reward = item.GetComponent<SurvivalRewardPopupItem>();
						reward.Apply(lstBase[i].data, isPurchase, info.isPremium);
						reward.SetAcuquire(lstBase[i].isRecieved, lstBase[i].isGet);
					}
				}

				grid.Reposition();
			}

	}

	void SetStatic()
	{
		UIUtil.SetLabel(label_Title, 917203);
		UIUtil.SetLabel(label_Close, 900081);
		UIUtil.SetLabel(label_Premium, 917204);
	}

	public void OnClickPremium()
	{
		if (null != onClickPremium)
			onClickPremium();
	}

	public void OnClose()
	{
		if (null != onClose)
			onClose();
	}

	public void OnPremiumOpen()
	{
		if (null != onPremiumOpen)
			onPremiumOpen();
	}
}
