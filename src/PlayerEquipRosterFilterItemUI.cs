/*
 * One button in the roster filter list, bound to a single RosterType set in the inspector. Apply
 * marks it selected when the given filter equals its own, sets its caption from the string table,
 * and colours the label and background. A click plays a sound, runs the base handling and reports
 * the button's own filter type through onClickFilter.
 */
using UnityEngine;


using TeamManage.Equip;

public class PlayerEquipRosterFilterItemUI : FrameFilterSortItem
{
  public delegate void dgOnClickFilter(RosterType type);
  public dgOnClickFilter onClickFilter;

  // 필터 타입.
  [SerializeField] RosterType filterType = RosterType.RosterA;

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
    // Instead of calling the base, restores colours from the current selection, so a selected
    // button keeps the press background after release.
    UIUtil.SetColor(label_Name, GetColorByLabel(currSelType));
    UIUtil.SetColor(sprite_BG, currSelType == SelectType.Select ? color_PressBG : color_DefaultBG);
  }

  public override void OnClickItem()
  {
    AppSound.PlayUISound(UIEffectSound.MenuSelect);

    base.OnClickItem();

    if( onClickFilter != null )
    {
      onClickFilter(filterType);
    }
  }

  protected override void SetColors()
  {
    color_DefaultBG = CustomColor.Color_05;
    color_PressBG = CustomColor.Color_07;

    color_DefaultLabel = CustomColor.Color_10;
    color_PressLabel = CustomColor.Color_20;
    color_SelectLabel = CustomColor.Color_20;
  }

  protected override UIColor GetColorByLabel(SelectType selType)
  {
    return base.GetColorByLabel(selType);
  }

  protected override UIColor GetColorBySpriteBG(SelectType selType)
  {
    // Press and Select share the press background; any other state gets the default background.
    switch (selType)
    {
      case SelectType.Select:
      case SelectType.Press:
      {
        return color_PressBG;
      }break;

      default:
      {
        return color_DefaultBG;
      }break;
    }
  }

  public void Apply( RosterType selFilter )
  {
    // Both branches set the same caption; only the selection state and therefore the colours
    // differ.
    if( selFilter == filterType )
    {
      currSelType = SelectType.Select;
      UIUtil.SetLabel(label_Name, GetSortName());
    }
    else 
    {
      currSelType = SelectType.Default;
      UIUtil.SetLabel(label_Name, GetSortName());
    }

    UIUtil.SetColor(label_Name, GetColorByLabel(currSelType));
    UIUtil.SetColor(sprite_BG, GetColorBySpriteBG(currSelType));
  }

  string GetSortName()
  {
    // The three listed RosterType values each map to a string-table ID; any other value gives an
    // empty caption.
    switch (filterType)
    {
      // All
      case RosterType.RosterA:
      {
        return Manage.Utility.GetString(929139);
      }

      // 팀
      case RosterType.RosterB:
      {
        return Manage.Utility.GetString(929140);
      }

      // 후보
      case RosterType.None:
      {
        return Manage.Utility.GetString(929141);
      }
    }

    return string.Empty;
  }
}
