using UnityEngine;

using Utility = Manage.Utility;


/// <summary>
/// 하단 메시지 그룹
/// </summary>
public class PRBottomDescOnlyGroupUI : UIBase
{
    // 하단 메시지 그룹
    [SerializeField]    UILabel label_Desc;                   // 라벨 : 드래프트 중! 명예의 전당으로~

    #region Unity

    public override void Init()
    {
        base.Init();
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
    /// <param name="desc"></param>
    public void SetDesc(string desc)
    {
        UIUtil.SetLabel(label_Desc, desc);
    }
}
