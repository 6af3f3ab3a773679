/*
 * Represents one choice in the card-pack sort box, bound to a sort type set in the inspector. A
 * click plays the menu sound, runs the base click handling, then reports this item's sort type
 * through onSortType. Apply marks the item selected when the given sort matches its own, then
 * redraws the label text and colour for that state.
 */
using Staff.Expup;
using System;

using UnityEngine;

public class StaffCardPackInvenSortItemUI : FrameFilterSortItem
{
    public Action<SortTypeByCardPack> onSortType;

    [SerializeField]
    SortTypeByCardPack sortType;
    

    public override void Init()
    {
        base.Init();
    }

    public override void OnPressItem()
    {
        base.OnPressItem();
    }

    public override void OnReleaseItem()
    {
        base.OnReleaseItem();
    }

    public override void OnClickItem()
    {
        AppSound.PlayUISound(UIEffectSound.MenuSelect);

        base.OnClickItem();

        if (null != onSortType)
            onSortType(sortType);
    }
    
    protected override void SetColors()
    {
        base.SetColors();
    }

    protected override UIColor GetColorByLabel(SelectType selType)
    {
       return base.GetColorByLabel(selType);
    }

    protected override UIColor GetColorBySpriteBG(SelectType selType)
    {
        return base.GetColorBySpriteBG(selType);
    }

    /// <summary>
    /// currSelType is set before the colour lookup so GetColorByLabel returns the colour for the
    /// new state; for an item bound to HighExp, Apply(HighExp) shows it selected and Apply(LowExp)
    /// shows it as default.
    /// </summary>
    public void Apply(SortTypeByCardPack selSort)
    {
        if (selSort == sortType)
            currSelType = SelectType.Select;
        else
            currSelType = SelectType.Default;

        UIUtil.SetLabel(label_Name, GetString());
        UIUtil.SetColor(label_Name, GetColorByLabel(currSelType));
    }

    string GetString()
    {
        switch (sortType)
        {
            case SortTypeByCardPack.HighExp:
                return Manage.Utility.GetString(929468);
            case SortTypeByCardPack.LowExp:
                return Manage.Utility.GetString(929469);
            default:
                return string.Empty;
        }
    }
}
