using Manage;
using UnityEngine;

using Utility = Manage.Utility;


/// <summary>
/// 하단 '드래프트 중! 명예의 전당으로~' 부분 그룹
/// </summary>
public class PRBottomComboGroupUI : UIBase
{
    [SerializeField]    UILabel label_Desc;                   // 라벨 : 드래프트 중! 명예의 전당으로~
    [SerializeField]    UILabel label_CostTitle;              // 라벨 : 보유머니 타이틀
    [SerializeField]    UILabel label_CostValue;              // 라벨 : 보유머니
    [SerializeField]    UISprite sprite_CostIcon;             // 스프라이트 : 보유머니 아이콘

    #region Functions
    #region Properties
    ScoutManager scoutMgr { get { return ScoutManager.Inst; } }
    #endregion

    #region Unity

    public override void Init()
    {
        base.Init();

        UIUtil.SetLabel(label_CostTitle, Utility.GetString(931013));
    }

    public override void Clear()
    {
        base.Clear();
    }

    public override bool Shuts()
    {
        return true;
    }

    #endregion // Unity

    /// <summary>
    /// 하단 '드래프트 중! 명예의 전당으로~' 부분에 정보 등록
    /// </summary>
    public void SetComboGroupInfo(int costType, int costValue, string desc)
    {
        UIUtil.SetLabel(label_Desc, desc);
        UIUtil.SetLabel(label_CostValue, Utility.GetMoneyText(costValue, false));
        UIUtil.SetSprite(sprite_CostIcon, string.Format("CASH_GOLD_00{0}", costType));
    }

    /// <summary>
    /// 하단 '드래프트 중! 명예의 전당으로~' 부분에 정보 등록(long 형식)
    /// </summary>
    public void SetComboGroupInfo(int costType, long costValue, string desc)
    {
        UIUtil.SetLabel(label_Desc, desc);
        UIUtil.SetLabel(label_CostValue, Utility.GetMoneyText(costValue, false));
        UIUtil.SetSprite(sprite_CostIcon, string.Format("CASH_GOLD_00{0}", costType));
    }
    #endregion // Functions
}
