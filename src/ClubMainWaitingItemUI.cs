/*
 * Shows one pending join request, with accept and refuse buttons that report the stored user key.
 */
using System;
using UnityEngine;
using App;

public class ClubMainWaitingItemUI : UIBase
{
    [SerializeField] private Unit.ClubMemberUI unit_Member;
    [SerializeField] private UIButton button_Accept;
    [SerializeField] private UIButton button_Refuse;

    public Action<int> onClickAccept;
    public Action<int> onClickRefuse;

    private int userKey;

    public bool Apply(Club.User user)
    {
        if (user == null)
        {
            return false;
        }

        // The key is kept for the button callbacks; a null user leaves the previous key in place.
        this.userKey = user.userKey;

        if (this.unit_Member != null)
        {
            this.unit_Member.SetUserName(user.userName);
            this.unit_Member.SetUserNation(user.nationNO);
            this.unit_Member.SetTeamSymbolFromTeamNO(user.teamNO, UnitEnum.TeamSymbol.Symbol_32);
        }

        return true;
    }
    
    // 승인 및 거절 버튼 활성화, 비활성화
    public void SettingAuth(ClubMemberLevel authLevel)
    {
        // 구단가입 승인 권한여부
        bool isAuth = Club.Utility.IsAuth(ClubAuthority.isJoinConfirm, authLevel);
        // Both buttons share one authority check, so they are enabled or disabled together.
        this.button_Accept.isEnabled = isAuth;
        this.button_Refuse.isEnabled = isAuth;
    }
    // 승인 버튼
    public void OnClickAccept()
    {
        if (this.onClickAccept != null)
        {
            // Passes the key from the last successful Apply.
            this.onClickAccept.Invoke(this.userKey);
        }
    }
    // 거절 버튼
    public void OnClickRefuse()
    {
        if (this.onClickRefuse != null)
        {
            this.onClickRefuse.Invoke(this.userKey);
        }
    }
}
