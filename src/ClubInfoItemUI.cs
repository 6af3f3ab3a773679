/*
 * Renders one club information row in one of three forms: level-up details, an occupation rank
 * reward or an occupation point reward. Each form fills the title labels held in LabelGroup
 * entries, hides every IconGroup and then shows icons only for the items it has. The level-up form
 * also appends buff item icons after the reward item and repositions the grid.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ClubInfoItemUI : UIBase
{
	public enum UIType
	{
		LevelUp = 0,
		WarClub,
		WarPerson,
		Max
	}

	[Serializable]
	public class LabelGroup
	{
		public UILabel label_Title;
		public UILabel label_Value;
		
		//Function[ Set(Title, Value) ]
		public void Set(int _titleNO, string _valueStr)
		{
			this.SetTitle(_titleNO);
			this.SetValue(_valueStr);
		}

		//Function[ SetTitle() ]
		public void SetTitle(int _no)
		{
			if (this.label_Title != null)
				UIUtil.SetLabel(this.label_Title, _no);
		}

		//Function[ SetValue() ]
		public void SetValue(string _str)
		{
			if (this.label_Value != null)
				UIUtil.SetLabel(this.label_Value, _str);
		}

		//Function[ SetActive() ]
		public void SetActive(bool bActive)
		{
			if (this.label_Title != null)
				UIUtil.SetActive(this.label_Title, bActive);

			if (this.label_Value != null)
				UIUtil.SetActive(this.label_Value, bActive);

		}
	}

	[Serializable]
	public class IconGroup
	{
		public Unit.ItemUnitUI unit_itemUnit;
		public UILabel label_itemCount;

		public ItemUnit itemUnit = null;

		//Function[ Set(uId, count) ]
		public void Set(int uId, int count)
		{
			this.itemUnit = new ItemUnit(uId, count);

			if (this.unit_itemUnit != null)
			{
				this.unit_itemUnit.Apply(this.itemUnit, false);
				this.unit_itemUnit.SetToolTip(Singleton<ItemToolTip>.Inst, false);
			}

			// Counts of 0 or 1 hide the count label; a count of 3 shows it formatted with 3.
			if (count <= 1)
				UIUtil.SetActive(this.label_itemCount, false);
			else
			{
				UIUtil.SetActive(this.label_itemCount, true);
				UIUtil.SetLabel(this.label_itemCount, Manage.Utility.GetStringFormat(970276, count));
			}
		}

		//Function[ SetActive() ]
		public void SetActive(bool bActive)
		{
			if (this.unit_itemUnit != null)
				UIUtil.SetActive(this.unit_itemUnit, bActive);

			if (this.label_itemCount != null)
				UIUtil.SetActive(this.label_itemCount, bActive);
		}
	}

	#region Serialized private fields
	[SerializeField] LabelGroup[] uiLabels = null;			// [0]title, [1]memberCount, [2]levelCount, [3]skillCount
	[SerializeField] IconGroup[] uiIcons = null;			// [x] 원하는 만큼....

	[SerializeField] UIGrid grid_IconList;
	#endregion

	//Function[ Apply(LevelUpData, Buff List) ]
	public void Apply(ClubLevelUpData levelUpData, List<ClubBuffData> lstBuffDatas)
	{
		// An empty buff list returns early as well, so nothing on the row is updated in that case.
		if (levelUpData == null || lstBuffDatas == null || 0 >= lstBuffDatas.Count)
			return;

		// UILabel
		if (this.uiLabels[0] != null) this.uiLabels[0].Set(970053, levelUpData.level.ToString());
		if (this.uiLabels[1] != null) this.uiLabels[1].Set(970271, Manage.Utility.GetStringFormat(970277, levelUpData.memberCount));
		if (this.uiLabels[2] != null) this.uiLabels[2].Set(970272, Manage.Utility.GetStringFormat(970278, levelUpData.buffSlotCount));
		if (this.uiLabels[3] != null) this.uiLabels[3].Set(970273, Manage.Utility.GetStringFormat(970279, lstBuffDatas.Count));

		/// UIIconItem
		// Init
		for (int i = 0; i < uiIcons.Length; i++)
			this.uiIcons[i].SetActive(false);

		// Find RewardItem
		int itemIndex = 0;
		// The reward item, if any, takes icon 0, and buff icons start right after it.
		if (0 < levelUpData.reward.itemID && this.uiIcons[itemIndex] != null)
		{
			this.uiIcons[itemIndex].SetActive(true);
			this.uiIcons[itemIndex].Set(levelUpData.reward.itemID, levelUpData.reward.itemCount);
			itemIndex++;
		}

		// Find BuffItem
		int icnonCount = Mathf.Min(lstBuffDatas.Count, uiIcons.Length - itemIndex);
		for (int i = 0; i < icnonCount; i++)
		{
			if (this.uiIcons[itemIndex] != null && lstBuffDatas[i] != null)
			{
				this.uiIcons[itemIndex].SetActive(true);
				// Count 0 keeps the count label hidden for buff icons.
				this.uiIcons[itemIndex].Set(lstBuffDatas[i].itemUID, 0);
			}

			// Advances even when an entry was skipped, so a null buff leaves a hidden slot rather
			// than shifting later buffs forward.
			itemIndex++;
		}

		// 그리드 정렬
		RePosition();
	}

	//Function[ Apply(WarClubRewardData) ]
	public void Apply(ClubOccupyRankRewardData rewardData)
	{
		if (rewardData == null)
			return;

		// UILabel
		if (this.uiLabels[0] != null)
		{
			string _str = string.Empty;

			// An equal min and max gives a single-rank text; for example 4..10 uses the range
			// format with both values.
			if (rewardData.minRank == rewardData.maxRank)
				_str = Manage.Utility.GetStringFormat(970281, rewardData.maxRank);
			else
				_str = Manage.Utility.GetStringFormat(970282, rewardData.minRank, rewardData.maxRank);
			
			this.uiLabels[0].Set(970280, _str);
		}

		/// UIIconItem
		// Init
		for (int i = 0; i < this.uiIcons.Length; i++)
			this.uiIcons[i].SetActive(false);

		// Reward i always maps to icon i, so a reward with no item leaves its icon hidden and
		// later rewards keep their positions.
		for (int i = 0; i < rewardData.rewards.Length; i++)
		{
			if (this.uiIcons.Length <= i)
				break;

			if (rewardData.rewards[i].itemID <= 0)
				continue;

			this.uiIcons[i].SetActive(true);
			this.uiIcons[i].Set(rewardData.rewards[i].itemID, rewardData.rewards[i].itemCount);
		}
	}

	//Function[ Apply(ClubOccupyPointRewardData) ]
	public void Apply(ClubOccupyPointRewardData rewardData)
	{
		if (rewardData == null)
			return;

		// UILabel
		if (this.uiLabels[0] != null)
		{
			string _str = string.Empty;

			// Same single-value-or-range choice as the rank form, applied to points.
			if (rewardData.minPoint == rewardData.maxPoint)
				_str = Manage.Utility.GetStringFormat(970371, rewardData.maxPoint);
			else
				_str = Manage.Utility.GetStringFormat(970372, rewardData.minPoint, rewardData.maxPoint);

			this.uiLabels[0].Set(970373, _str);
		}

		/// UIIconItem
		// Init
		for (int i = 0; i < this.uiIcons.Length; i++)
			this.uiIcons[i].SetActive(false);

		for (int i = 0; i < rewardData.rewards.Length; i++)
		{
			if (this.uiIcons.Length <= i)
				break;

			if (rewardData.rewards[i].itemID <= 0)
				continue;

			this.uiIcons[i].SetActive(true);
			this.uiIcons[i].Set(rewardData.rewards[i].itemID, rewardData.rewards[i].itemCount);
		}
	}

	//Function - grid sort
	void RePosition()
	{
		if (this.grid_IconList != null)
			this.grid_IconList.Reposition();
	}
}
