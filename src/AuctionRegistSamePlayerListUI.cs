/*
 * Shows the current listings of one player for a single enchant and break tier, with up and down
 * arrows that step through the tiers. curTap is a tab index from 1 to 22. Tabs 1 to 9 equal the
 * enchant level, and tabs 10 to 22 encode enchant 10 to 13 with break values through
 * GetEnchantValue and GetBreakValue. An arrow calls SetChangeTap, which clamps the index, updates
 * the buttons and reports enchant and break through onClickChange. The owner then filters and
 * calls Apply with the tab and list to redraw. Init must run first, since it creates goPool.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class AuctionRegistSamePlayerListUI : UIBase 
{
    [SerializeField]
    private Unit.StringUIs stringUIs;
    [SerializeField]
    private UILabel label_EnchantDesc;
    [SerializeField]
    private UIButton button_Up;
    [SerializeField]
    private UIButton button_Down;

    [SerializeField]
    private UIGrid grid;
    [SerializeField]
    private GameObject goListNone;

    #region Property
    public GameObjectPool goPool { get; private set; }
    #endregion

    int curTap = 1;
    /// <summary>
    /// Last tab, which decodes to enchant 13, break 3.
    /// </summary>
    int maxTap = 22;

    #region Event
    public Action<int, byte> onClickChange { get; set; }
    #endregion

    public override void Init()
    {
        base.Init();

        Unit.StringUIs.SetLabel(stringUIs, 0, 933079);

        goPool = GameObjectPool.MakeComponent(this.gameObject, UIManager.LoadOBJ(new UIResc("PlayerRecruit/AuctionRegistSameListItemUI")), 30, 30);
    }

    public override void Clear()
    {
        base.Clear();
    }

    public void Apply(int enchant, List<Auction.DefaultInfo> lstInfo)
    {
        // The first argument is a tab index, as produced by the popup's GetUiIndex, not a raw
        // enchant.
        curTap = enchant;

        SetEnchantDesc();
        ClearList();
        SetList(lstInfo);

        SetEnableButton(curTap);
    }

    void SetList(List<Auction.DefaultInfo> lstInfo)
    {
        // An empty list shows goListNone; ClearList has already removed the old rows.
        if (lstInfo.Count <= 0)
        {
            UIUtil.SetActive(goListNone, true);
            return;
        }

        UIUtil.SetActive(goListNone, false);

        foreach (var item in lstInfo)
        {
            GameObject child = goPool.AddChild(grid.gameObject);

            if(null != child)
            {
                AuctionListItemUI ui = child.GetComponent<AuctionListItemUI>();

                // If a row rejects its data, a child is removed from the grid and no more rows are
                // added.
                if (null != ui && ui.ApplyRecruitPriceListItem(item) == false)
                {
                    goPool.Delete(grid.gameObject);
                    break;
                }
            }
        }
    }

    void SetEnchantDesc()
    {
        int enchant = GetEnchantValue(curTap);
        byte breakV = GetBreakValue(curTap);

        // Break 0 uses the format with enchant only; other tiers format enchant and break
        // together.
        if (breakV == 0)
        {
            UIUtil.SetLabel(label_EnchantDesc, Manage.Utility.GetStringFormat(933168, enchant));
        }
        else
        {
            UIUtil.SetLabel(label_EnchantDesc, Manage.Utility.GetStringFormat(933206, enchant, breakV));
        }
    }

    public void ClearList()
    {
        goPool.Remove(grid.gameObject);
        grid.repositionNow = true;
    }

    void SetChangeTap(int index)
    {
        AppSound.PlayUISound(UIEffectSound.Ok);

        // 세팅 갱신 값으로 수정해서.
        if (index < 1)
        {
            index = 1;
        }

        if(maxTap < index)
        {
            index = maxTap-1;
        }

        curTap = index;
        int enchant = GetEnchantValue(index);
        byte bValue = GetBreakValue(index);

        SetEnableButton(curTap);

        // Nothing is redrawn here; the list changes only when the owner answers with Apply.
        if (onClickChange != null)
        {
            onClickChange(enchant, bValue);
        }
    }

    /// <summary>
    /// Tab 17 gives enchant 12, and GetBreakValue gives break 2; tabs 10, 12, 15 and 19 are break
    /// 0.
    /// </summary>
    int GetEnchantValue(int index)
    {
        switch (index)
        {
            case 10: case 11: return 10;
            case 12: case 13: case 14: return 11;
            case 15: case 16: case 17: case 18: return 12;
            case 19: case 20: case 21: case 22: return 13;
            default: return index;
        }
    }

    byte GetBreakValue(int index)
    {
        switch (index)
        {
            case 11: case 13: case 16: case 20: return 1;
            case 14: case 17: case 21: return 2;
            case 18: case 22: return 3;
            default: return 0;
        }
    }

    void SetEnableButton(int index)
    {
        // Down is off at tab 1, and up is off at maxTap or above.
        UIUtil.SetButton(button_Down, index <= 1 ? false : true);
        UIUtil.SetButton(button_Up, maxTap <= index ? false : true);
    }

    public void OnClickUp()
    {
        SetChangeTap(curTap + 1);
    }

    public void OnClickDown()
    {
        SetChangeTap(curTap - 1);
    }
}
