/*
 * A single staff filter tab that shows the label for its serialized FilterType and changes label
 * and background colors on press, release and selection. Apply marks the tab selected when the
 * given filter equals its own and keeps that state in currSelType. OnReleaseItem uses currSelType
 * to restore the right label color after a press. A click reports the tab's own filter through
 * onClickPosition.
 */
using System;
using UnityEngine;

public class StaffFilterItem : UIBase
{
    private enum SelectType
    {
        Default,
        Press,
        Select,
    }

    [SerializeField] private Staff.FilterType filterType;
    [SerializeField] private UILabel label_PositionName = null;
    [SerializeField] private UISprite sprite_BG = null;

    /// <summary>
    /// Holds only Default or Select, as last set by Apply; Press is never stored.
    /// </summary>
    private SelectType currSelType;

    public Action<Staff.FilterType> onClickPosition;

    public override void Init()
    {
        base.Init();

        // Until Apply runs, the tab shows the default label color and the normal background.
        UIUtil.SetLabel(label_PositionName, GetPositionName(), GetLabelColor(SelectType.Default));
        UIUtil.SetColor(sprite_BG, CustomColor.Color_08);
    }

    public void Apply(Staff.FilterType selFilter)
    {
        if (selFilter == filterType)
        {
            currSelType = SelectType.Select;
            UIUtil.SetLabel(label_PositionName, GetPositionName(), GetLabelColor(SelectType.Select));
        }
        else
        {
            currSelType = SelectType.Default;
            UIUtil.SetLabel(label_PositionName, GetPositionName(), GetLabelColor(SelectType.Default));
        }
    }

    /// <summary>
    /// A FilterType outside the five handled cases gives an empty label.
    /// </summary>
    private string GetPositionName()
    {
        string text = string.Empty;

        switch (filterType)
        {
            case Staff.FilterType.None:
                text = Manage.Utility.GetString(929417);
                break;
            case Staff.FilterType.Manager:
                text = Manage.Utility.GetString(820001);
                break;
            case Staff.FilterType.Pitcher:
                text = Manage.Utility.GetString(820002);
                break;
            case Staff.FilterType.Batter:
                text = Manage.Utility.GetString(820003);
                break;
            case Staff.FilterType.Head:
                text = Manage.Utility.GetString(820004);
                break;
        }

        return text;
    }

    /// <summary>
    /// Any unlisted value falls back to the default color.
    /// </summary>
    private UIColor GetLabelColor(SelectType selType)
    {
        switch (selType)
        {
            case SelectType.Default:
                return CustomColor.Color_10;
            case SelectType.Press:
                return CustomColor.Color_07;
            case SelectType.Select:
                return CustomColor.Color_12;
        }

        return CustomColor.Color_10;
    }


    #region 버튼 이벤트
    public void OnPressItem()
    {
        // Only an unselected tab changes its label color on press, so a selected tab keeps its
        // selected color; the background switches to the pressed color in every case.
        if (currSelType == SelectType.Default)
        {
            UIUtil.SetLabel(label_PositionName, GetPositionName(), GetLabelColor(SelectType.Press));
        }

        UIUtil.SetColor(sprite_BG, CustomColor.Color_20);
    }
    public void OnReleaseItem()
    {
        // The label color comes back from currSelType, so it returns to the selected or default
        // color that Apply last set.
        UIUtil.SetLabel(label_PositionName, GetPositionName(), GetLabelColor(currSelType));
        UIUtil.SetColor(sprite_BG, CustomColor.Color_08);
    }

    public void OnClickItem()
    {
        AppSound.PlayUISound(UIEffectSound.MenuSelect);

        if (onClickPosition != null)
        {
            onClickPosition(filterType);
        }
    }
    #endregion
}
