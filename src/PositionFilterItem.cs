/*
 * One button in the roster position filter: it shows the name of its own serialized filterType and
 * colors itself by a three-state selection. Apply compares the currently chosen filter with
 * filterType and stores Select or Default in currSelType. The press and release handlers use that
 * stored state to pick the label color, and a click reports filterType through onClickPosition.
 * The item never changes its own selection on click, so it shows as selected only after its owner
 * calls Apply.
 */
using UnityEngine;
using Manage;

/// <summary>
/// 선수단 포지션 필터
/// </summary>
public class PositionFilterItem : UIBase 
{
    #region Widget
    [SerializeField]
    private UILabel label_PositionName;             ///< 포지션 텍스트
    [SerializeField]
    private UISprite sprite_BG;                     ///< 배경
    #endregion Widget

    #region Data
    /// <summary>
    /// 포지션 필터 타입 설정
    /// </summary>
    [SerializeField]
    private TeamManage.Roster.PositionFilterType filterType 
        = TeamManage.Roster.PositionFilterType.PosPitcher;
    #endregion Data

    #region Selector
    /// <summary>
    /// A private copy of the states FrameFilterSortItem declares; Press only picks a passing label
    /// color and is never stored in currSelType.
    /// </summary>
    enum SelectType : int
    {
        Default = 0,
        Press,
        Select,
    }
    /// <summary>
    /// Starts as Default, the enum's zero value, until Apply is called.
    /// </summary>
    SelectType currSelType;
    #endregion Selector

    #region Event
    public delegate void dgOnClickPosition(TeamManage.Roster.PositionFilterType type);
    public dgOnClickPosition onClickPosition;       ///< 포지션 아이템 클릭시 호출
    #endregion Event

    #region Base
    public override void Init()
    {
        base.Init();

        // Init always draws the unselected look: label Color_10 and background Color_08.
        UIUtil.SetLabel(label_PositionName, GetPositionName(), GetLabelColor(SelectType.Default));
        UIUtil.SetColor(sprite_BG, CustomColor.Color_08);
    }

    /// <summary>
    /// 선택된 필터에 따라 설정
    /// </summary>
    public void Apply(TeamManage.Roster.PositionFilterType selFilter)
    {
        // Example: an item with filterType PosC given PosC becomes Select with label Color_12;
        // given PosSS it becomes Default with Color_10. The background is not touched here.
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
    #endregion Base

    /// <summary>
    /// 필터 이름 얻기
    /// </summary>
    string GetPositionName()
    {
        string sPosName = string.Empty;

        switch (filterType)
        {
            case TeamManage.Roster.PositionFilterType.PosDH : 
                // Single positions show the local name followed by the English name in
                // parentheses.
                sPosName = string.Format("{0}({1})",
                        Utility.GetPositionName(PlayerPosition.DH),
                        Utility.GetPositionNameENG(PlayerPosition.DH));   break;
            case TeamManage.Roster.PositionFilterType.PosC  : 
                sPosName = string.Format("{0}({1})",
                        Utility.GetPositionName(PlayerPosition.C),
                        Utility.GetPositionNameENG(PlayerPosition.C));    break;
            case TeamManage.Roster.PositionFilterType.Pos1B : 
                sPosName = string.Format("{0}({1})",
                        Utility.GetPositionName(PlayerPosition.FB),
                        Utility.GetPositionNameENG(PlayerPosition.FB));   break;
            case TeamManage.Roster.PositionFilterType.Pos2B : 
                sPosName = string.Format("{0}({1})",
                        Utility.GetPositionName(PlayerPosition.SB),
                        Utility.GetPositionNameENG(PlayerPosition.SB));   break;
            case TeamManage.Roster.PositionFilterType.Pos3B : 
                sPosName = string.Format("{0}({1})",
                        Utility.GetPositionName(PlayerPosition.TB),
                        Utility.GetPositionNameENG(PlayerPosition.TB));   break;
            case TeamManage.Roster.PositionFilterType.PosSS : 
                sPosName = string.Format("{0}({1})",
                        Utility.GetPositionName(PlayerPosition.SS),
                        Utility.GetPositionNameENG(PlayerPosition.SS));   break;
            case TeamManage.Roster.PositionFilterType.PosLF : 
                sPosName = string.Format("{0}({1})",
                        Utility.GetPositionName(PlayerPosition.LF),
                        Utility.GetPositionNameENG(PlayerPosition.LF));   break;
            case TeamManage.Roster.PositionFilterType.PosCF : 
                sPosName = string.Format("{0}({1})",
                        Utility.GetPositionName(PlayerPosition.CF),
                        Utility.GetPositionNameENG(PlayerPosition.CF));   break;
            case TeamManage.Roster.PositionFilterType.PosRF : 
                sPosName = string.Format("{0}({1})",
                        Utility.GetPositionName(PlayerPosition.RF),
                        Utility.GetPositionNameENG(PlayerPosition.RF));   break;
            case TeamManage.Roster.PositionFilterType.PosSP : 
                sPosName = string.Format("{0}({1})",
                        Utility.GetPositionName(PlayerPosition.SP),
                        Utility.GetPositionNameENG(PlayerPosition.SP));   break;
            case TeamManage.Roster.PositionFilterType.PosRP : 
                sPosName = string.Format("{0}({1})",
                        Utility.GetPositionName(PlayerPosition.RP),
                        Utility.GetPositionNameENG(PlayerPosition.RP));   break;
            case TeamManage.Roster.PositionFilterType.PosCP : 
                sPosName = string.Format("{0}({1})",
                        Utility.GetPositionName(PlayerPosition.CP),
                        Utility.GetPositionNameENG(PlayerPosition.CP));   break;
            // The usable, pitcher and batter groups use one string table entry each instead of the
            // two-part name; a filter value not listed here yields an empty string.
            case TeamManage.Roster.PositionFilterType.Usable : 
                sPosName = string.Format(Utility.GetString(925522)); break;
            case TeamManage.Roster.PositionFilterType.PosPitcher : 
                sPosName = string.Format(Utility.GetString(925216)); break;
            case TeamManage.Roster.PositionFilterType.PosBatter : 
                sPosName = string.Format(Utility.GetString(925217)); break;
        }

        return sPosName;
    }

    /// <summary>
    /// Selector에 따라 라벨 색상 설정
    /// </summary>
    UIColor GetLabelColor(SelectType selType)
    {
        // Default, Press and Select map to Color_10, Color_07 and Color_12; an unlisted value
        // falls back to Color_10.
        switch (selType)
        {
        case SelectType.Default :   return CustomColor.Color_10;
        case SelectType.Press :     return CustomColor.Color_07;
        case SelectType.Select :    return CustomColor.Color_12;
        }  

        return CustomColor.Color_10;
    }   

    void SetSpriteBG()
    {
    }

    #region Event
    public void OnPressItem()
    {
        // The press label color is applied only to an unselected item, so a selected one keeps
        // Color_12, while the background switches to Color_20 in both cases; the text is rewritten
        // too because SetLabel sets text and color together.
        if ((int)currSelType == (int)SelectType.Default)
            UIUtil.SetLabel(label_PositionName, GetPositionName(), GetLabelColor(SelectType.Press));

        UIUtil.SetColor(sprite_BG, CustomColor.Color_20);
    }

    public void OnReleaseItem()
    {
        // Restores the label color of the stored state and always returns the background to
        // Color_08, whether or not the item is selected.
        UIUtil.SetLabel(label_PositionName, GetPositionName(), GetLabelColor(currSelType));
        UIUtil.SetColor(sprite_BG, CustomColor.Color_08);
    }

    public void OnClickPositionItem()
    {
        // The sound plays even when no callback is set.
        AppSound.PlayUISound(UIEffectSound.MenuSelect);

        if (null != onClickPosition)
            onClickPosition(filterType);
    }
    #endregion Event 
}
