// PlayerDetailInfo
public class PlayerDetailInfoUI
{
    #region enum
    /// <summary>
    /// Kinds of player detail info that can be shown.
    /// </summary>
    public enum InfoType {
        Equip, // 장비 정보
        Skill, // 코치 스킬
        Grow, // 성장 정보
        Price // 판매 정보
    }
    #endregion
}
