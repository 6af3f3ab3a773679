/*
 * One reward slot, basic or premium, within a win-count row. Apply shows an empty placeholder when
 * the reward data is invalid. Otherwise it shows the item icon, count and name plus one of three
 * state groups. A click is forwarded with the slot's premium flag only while the reward reports
 * isGet.
 */
using System;
using UnityEngine;

public class SurvivalRewardItemUI : UIBase
{
	public System.Action<bool> onClickRewardItem;

	[SerializeField] private GameObject			recvGroup;
	[SerializeField] private GameObject			getGroup;
	[SerializeField] private GameObject			normalGroup;
	[SerializeField] private GameObject			emptyGroup;
	[SerializeField] private UILabel			label_NoneReward;

	[SerializeField, Header("Item")]
	private GameObject			itemGroup;
	[SerializeField] private UITexture			texture_Item;
	[SerializeField] private UILabel			label_ItemCount;
	[SerializeField] private UILabel			label_ItemName;

	private Survival.VicRewardBase				reward;
	private bool								isPremium;
	private enum ItemType
	{
		Normal,
		Empty,
		Recv,
		Get
	}

	public void Apply(Survival.VicRewardBase reward, bool isPurchase, bool isPremium)
	{
		// A null reward returns without touching the UI, so the previous reward and its state stay
		// displayed.
		if (null == reward)
			return;

		this.reward		= reward;
		this.isPremium	= isPremium;

		SetActiveValidUI(reward.data.isValid);

		if (true == reward.data.isValid)
		{
			SetItem(reward.data);

			// The received and get states show only when isPurchase is true. Without a purchase
			// the slot shows Normal; for example, an unpurchased premium slot with isGet true
			// still shows Normal.
			if (true == isPurchase && true == reward.isRecieved)
				SetActiveUI(ItemType.Recv);
			else if (true == isPurchase && true == reward.isGet)
				SetActiveUI(ItemType.Get);
			else
				SetActiveUI(ItemType.Normal);
		}
	}

	/// <summary>
	/// Turns the item group and all three state groups on or off together; SetActiveUI then narrows
	/// the state groups to one.
	/// </summary>
	private void SetActiveValidUI(bool isActive)
	{
		UIUtil.SetActive(itemGroup, isActive);
		UIUtil.SetActive(recvGroup, isActive);
		UIUtil.SetActive(getGroup, isActive);
		UIUtil.SetActive(normalGroup, isActive);
						 
		UIUtil.SetActive(emptyGroup, !isActive);
		if (!isActive)
		{
			UIUtil.SetLabel(label_NoneReward, Manage.Utility.GetString(917044));
		}
	}

	private void SetActiveUI(ItemType type)
	{
		UIUtil.SetActive(normalGroup, ItemType.Normal == type);
		UIUtil.SetActive(recvGroup, ItemType.Recv == type);
		UIUtil.SetActive(getGroup, ItemType.Get == type);
	}

	private void SetItem(SurvivalRewardData data)
	{
		if (false == data.isValid)
			return;

		UIUtil.SetTexture(texture_Item, Manage.Utility.GetItemIcon(data.itemUID), false);
		UIUtil.SetLabel(label_ItemCount, Manage.Utility.GetStringFormat(917049, data.itemCount));
		UIUtil.SetLabel(label_ItemName, Manage.Utility.GetItemName(data.itemUID));
	}

	public void OnClickRewardItem()
	{
		// Uses the reward stored by Apply and ignores the click unless its isGet is true.
		if (false == reward.isGet)
			return;

		if (null != onClickRewardItem)
			onClickRewardItem(isPremium);
	}
}
