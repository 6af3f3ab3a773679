/*
 * Sort option button built on FrameFilterSortItem: it labels itself from its serialized sortType,
 * marks itself selected when Apply receives that type, and reports sortType through onClickSort on
 * click. The color, press and release overrides only call the base versions. The one local color
 * rule is in Apply, which keeps the background at the default color even for the selected item.
 */
using UnityEngine;
using Manage;

public class RosterPlayerSortItem : FrameFilterSortItem
{
    [SerializeField]
    private TeamManage.Roster.PlayerSortType sortType                   ///< 정렬 타입
        = TeamManage.Roster.PlayerSortType.OldPlayer;

    public delegate void dgOnClickSort(TeamManage.Roster.PlayerSortType type);
    public dgOnClickSort onClickSort;               ///< 정렬 타입 클릭시 호출 이벤트

    #region Base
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

    /// <summary>
    /// Plays the sound before calling the empty base handler and then the callback, so the sound
    /// plays even with no listener.
    /// </summary>
    public override void OnClickItem()
    {
        AppSound.PlayUISound(UIEffectSound.MenuSelect);

        base.OnClickItem();

        if (null != onClickSort)
            onClickSort(sortType);
    }

    /// <summary>
    /// base.SetColors runs during Init and overwrites any colors set in the inspector with table
    /// colors.
    /// </summary>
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

    #endregion Base

    /// <summary>
    /// 필터 설정
    /// </summary>
    public void Apply(TeamManage.Roster.PlayerSortType selSort)
    {
        // Example: with sortType HighOverall, Apply(HighOverall) gives color_SelectLabel and any
        // other type gives color_DefaultLabel. A later release uses currSelType, so a selected
        // item's background then turns to color_PressBG.
        if (selSort == sortType)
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
        UIUtil.SetColor(sprite_BG, GetColorBySpriteBG(SelectType.Default));
    }

    /// <summary>
    /// 필터 상태 얻기
    /// </summary>
    public SelectType GetSelectType(TeamManage.Roster.PlayerSortType selType)
    {
        // Answers for a given type without touching currSelType or the colors.
        if (selType == sortType)
            return SelectType.Select;
        else
            return SelectType.Default;
    }

    /// <summary>
    /// 정렬 이름 얻기
    /// </summary>
    string GetSortName()
    {
        switch (sortType)
        {
        case TeamManage.Roster.PlayerSortType.HighOverall:  return Utility.GetString(925231);
        case TeamManage.Roster.PlayerSortType.LowOverall:   return Utility.GetString(925232);
        case TeamManage.Roster.PlayerSortType.NewPlayer:    return Utility.GetString(925233);
        case TeamManage.Roster.PlayerSortType.OldPlayer:    return Utility.GetString(925234);
        case TeamManage.Roster.PlayerSortType.Power:        return Utility.GetString(900009);
        case TeamManage.Roster.PlayerSortType.RContact:     return Utility.GetString(900007);
        case TeamManage.Roster.PlayerSortType.LContact:     return Utility.GetString(900008);
        }
        
        // A sortType not listed above gives an empty label.
        return string.Empty;
    }
}
