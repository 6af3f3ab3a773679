/*
 * Shows the results of opening an item in pages of up to five, consuming entries from the front of
 * the list held by itemUnits. Apply sets the labels, registers EndAnimation with aniCheck so the
 * result effect appears when the animation finishes, renders the first page, and picks Next or
 * Close depending on whether entries remain. Next re-activates the result effect and renders the
 * following page. Each page sums the counts of its game-money entries and shows the gold group
 * only when that sum is nonzero.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Unit;

public class EffectItemOpen : UIBase
{
	[SerializeField] private GameObject eff_Result;
	[SerializeField] private GameObject eff_Scene;

	[SerializeField] private UIGrid grid;

	[SerializeField] private UITexture textureItem;

	[SerializeField] private GameObject button_Next;
	[SerializeField] private GameObject button_Close;

	[SerializeField] private UILabel label_Title;

	[SerializeField] private EffectAniCheck aniCheck;

	[SerializeField] private GameObject group_Gold;
	[SerializeField] private UILabel label_Gold;
    [SerializeField] private UILabel label_Gold_Title;

    /// <summary>
    /// Holds the caller's items list itself, so RefreshList's removals shrink it; ButtonCheck and
    /// Shuts read its count as the number of items not yet shown.
    /// </summary>
    private List<ItemUnitEx> itemList;

	public void Apply(int itemID, ItemUnitsEx itemUnits)
	{
		AppSound.PlayUISound(UIEffectSound.Get_Random, true);

        UIUtil.SetLabel(button_Next, "Label", 911107);
        UIUtil.SetLabel(button_Close, "Label", 911154);
        UIUtil.SetLabel(label_Gold_Title, 925545);

        itemList = itemUnits.items;

		aniCheck.AddEvent(this, "EndAnimation");

		RefreshList();

		// The result effect stays hidden until aniCheck calls EndAnimation.
		UIUtil.SetActive(eff_Result, false);

		UIUtil.SetTexture(textureItem, Manage.Utility.GetItemIcon(itemID));

		ItemTBLData itblData = ItemTBL.GetData(itemID);

		if (null != itblData)
		{
            UIUtil.SetLabel(label_Title, itblData.itemName, CustomColor.Color_08);
		}

		ButtonCheck();
	}

	private void RefreshList()
	{
		UtilityUI.ClearGridList(grid);

        long price = 0;

		// At most five entries per page, e.g. 12 entries give pages of 5, 5 and 2.
		int viewCount = (itemList.Count < 5) ? itemList.Count : 5;

		for (int i = 0; i < viewCount; i++)
		{
            // Money is summed before the UI is built, so the total covers every entry on this page
            // that the loop visits.
            if(itemList[0].itemData.effectCategory == ITEM_EFFECT_CATEGORY.GameMoney)
            {
                price += itemList[0].itemCount;
            }

            ItemUnitUI uiItemUnit = MakeUI<ItemUnitUI>(grid.gameObject, new UIResc(AppResc.uiItemUnit128E), true);

			if (null != uiItemUnit)
			{
                uiItemUnit.SetViewer(new ItemUnitUI.Viewer(false, true, 0f));

                uiItemUnit.Apply(itemList[0].itemUnit, CheckEquipItem(itemList[0].itemData));
                // The head is removed only when the item UI was created; the loop still stops
                // after viewCount iterations.
                itemList.Remove(itemList[0]);
            }
		}

		grid.Reposition();

        // A page with no game-money entries hides the gold group that an earlier page may have
        // shown.
        if(price != 0)
        {
            UIUtil.SetActive(group_Gold, true);
            UIUtil.SetLabel(label_Gold, Manage.Utility.GetMoneyText(price));
        }
        else
        {
            UIUtil.SetActive(group_Gold, false);
        }
	}

	private bool CheckEquipItem(ItemTBLData tblData)
	{
		if (null == tblData)
			return false;

		// True only for items that are both in the Equip filter and in the PlayerEquip effect
		// category; a null table row gives false.
		if(tblData.filter == ITEM_FILTER.Equip && tblData.effectCategory == ITEM_EFFECT_CATEGORY.PlayerEquip)
			return true;

		return false;
	}

	public void EndAnimation()
	{
		UIUtil.SetActive(eff_Result, true);
	}

	private void ButtonCheck()
	{
		if(itemList.Count != 0)
		{
			UIUtil.SetActive(button_Next, true);
			UIUtil.SetActive(button_Close, false);
		}
		else
		{
			UIUtil.SetActive(button_Next, false);
			UIUtil.SetActive(button_Close, true);
		}
	}

	#region 버튼 이벤트

	public void OnClick_Next()
	{
		AppSound.PlayUISound(UIEffectSound.Ok, true);

		// Turning the object off and on again re-runs its activation for the new page.
		UIUtil.SetActive(eff_Result, false);
		UIUtil.SetActive(eff_Result, true);

		RefreshList();
		ButtonCheck();
	}

	public void OnClick_Close()
	{
		AppSound.PlayUISound(UIEffectSound.Cancel, true);

		UIUtil.SetActive(this, false);
	}

	#endregion

	#region - 따라야 하는 함수 -

	public override void Init()
	{
		base.Init();
	}

	/// <summary>
	/// Returns true on every path, but only closes once every entry has been shown and neither the
	/// eff_Scene nor the eff_Result animation is playing.
	/// </summary>
	public override bool Shuts()
	{
		base.Shuts();

		if (null != itemList && itemList.Count != 0)
			return true;

		if( null != eff_Scene)
		{
			Animation anim = eff_Scene.GetComponent<Animation>();
			if(null != anim && true == anim.isPlaying)
				return true;
		}

		if( null != eff_Result)
		{
			Animation anim = eff_Result.GetComponent<Animation>();
			if(null != anim && true == anim.isPlaying)
				return true;
		}

		OnClick_Close();

		return true;
	}

	/// <summary>
	/// Activates the UI through MainUI and then fills it; a null result from ActiveUI is returned
	/// unchanged.
	/// </summary>
	public static EffectItemOpen Open(int itemID, ItemUnitsEx itemUnits)
	{
		EffectItemOpen ui = MainUI.ActiveUI<EffectItemOpen>(UI.ItemOpen, new UIResc("EffectUI/EffectItemOpen"), true, false);
		
		if(null != ui)
		{
			ui.Apply(itemID, itemUnits);
		}
		
		return ui;		
	}

	#endregion
}
