/*
 * One entry of the member control menu. Its controllType, which must be set before Init, picks the
 * label text and decides whether Apply shows the entry for a given viewer and member. One Apply
 * overload covers plain club members and the other covers Club.OccupyUser entries, each with its
 * own visibility rules. A click on the child button raises onControll with controllType.
 */
using Club;
using System;
using UnityEngine;

public class ClubMemberControllMenuItemUI : UIBase
{
    [SerializeField] UILabel label_Name;

    public ClubMemberControllMenuType controllType;
    public Action<ClubMemberControllMenuType> onControll; // 조작상태 호출

    Club.User myInfo { get { return Singleton<ClubManager>.Inst.myMemberInfo; } }

    /// <summary>
    /// Clears the child button's click list before adding OnControll, so a repeated Init leaves a
    /// single handler. Without a child button, clicks never arrive.
    /// </summary>
    public override void Init()
    {
        base.Init();
        SetName();

        UIButtonEx button = GameObjectUtil.FindChildInComponent<UIButtonEx>(this.transform);

        if (null != button)
        {
            button.onClick.Clear();
            EventDelegate.Add(button.onClick, OnControll);
        }

    }

    #region 클럽 유저
    public void Apply(Club.User baseInfo, Club.User user)
    {
        SetActive(IsCheckActive(baseInfo, user));
    }

    /// <summary>
    /// Detail and LineupView are always shown. Types not listed here, including the Occupy ones,
    /// are hidden for club members.
    /// </summary>
    bool IsCheckActive(Club.User baseInfo, Club.User user)
    {
        switch (controllType)
        {
            case ClubMemberControllMenuType.Detail:
                return true;
            case ClubMemberControllMenuType.LineupView:
                return true;
            case ClubMemberControllMenuType.Withdraw:
                return IsWithdraw(baseInfo, user);
            case ClubMemberControllMenuType.ModifyAuth:
                return IsModifyAuth(baseInfo, user);
            case ClubMemberControllMenuType.FriendRequest:
                return IsFriendRequest(baseInfo, user);
            case ClubMemberControllMenuType.FriendVersus:
                return IsFriendVersus(baseInfo, user);
            default:
                return false;
        }
    }

    /// <summary>
    /// Hidden for oneself. Otherwise the viewer needs a nonzero authLevel that is numerically lower
    /// than the member's, plus the isWithdraw authority. E.g. viewer 1 over member 3 qualifies if
    /// IsAuth allows level 1, while equal levels never do.
    /// </summary>
    bool IsWithdraw(Club.User baseInfo, Club.User user)
    {
        if (IsEqualsInfo(baseInfo, user))
        {
            return false;
        }

        if (baseInfo != null && baseInfo.authLevel != 0)
        {
            if (baseInfo.authLevel < user.authLevel && Club.Utility.IsAuth(ClubAuthority.isWithdraw, baseInfo.authLevel))
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Same rule as IsWithdraw, but checked against the isModifyAuth authority.
    /// </summary>
    bool IsModifyAuth(Club.User baseInfo, Club.User user)
    {
        if (IsEqualsInfo(baseInfo, user))
        {
            return false;
        }

        if (baseInfo != null && baseInfo.authLevel != 0)
        {
            if (baseInfo.authLevel < user.authLevel && Club.Utility.IsAuth(ClubAuthority.isModifyAuth, baseInfo.authLevel))
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Shown for any other member who is not a friend. A null member hides it.
    /// </summary>
    bool IsFriendRequest(Club.User baseInfo, Club.User user)
    {
        if (IsEqualsInfo(baseInfo, user))
        {
            return false;
        }

        if (user != null)
        {
            if (user.isFriend)
                return false;

            return true;
        }

        return false;
    }

    /// <summary>
    /// Shown only for a friend who is online, and never for oneself.
    /// </summary>
    bool IsFriendVersus(Club.User baseInfo, Club.User user)
    {
        if (IsEqualsInfo(baseInfo, user))
        {
            return false;
        }

        if (user != null)
        {
            if (user.isFriend && user.isLogin)
                return true;
        }

        return false;
    }

    /// <summary>
    /// Returns false when either side is null, so a missing viewer never counts as oneself.
    /// </summary>
    bool IsEqualsInfo(Club.User baseInfo, Club.User user)
    {
        if (baseInfo != null && user != null)
        {
            return baseInfo.userKey == user.userKey;
        }

        return false;
    }
    #endregion

    #region 클럽정기전
    public void Apply(Club.OccupyUser baseInfo, Club.OccupyUser user)
    {
        SetActive(IsCheckActive(baseInfo, user));
    }

    /// <summary>
    /// Occupy entries depend only on baseInfo's state. A player with a pending change request sees
    /// Confirm, and a player without one sees Cancel. A non-player without a request sees Change,
    /// and a non-player whose own request is pending sees ChangeCancel. Plain club types other than
    /// Detail and LineupView are hidden here.
    /// </summary>
    bool IsCheckActive(Club.OccupyUser baseInfo, Club.OccupyUser user)
    {
        switch (controllType)
        {
            case ClubMemberControllMenuType.Detail:
                return true;
            case ClubMemberControllMenuType.LineupView:
                return true;
            case ClubMemberControllMenuType.Occupy_Change:
                return IsReqChange(baseInfo, user);
            case ClubMemberControllMenuType.Occupy_Confirm:
                return IsConfirm(baseInfo, user);
            case ClubMemberControllMenuType.Occupy_Cancel:
                return IsCancel(baseInfo, user);
            case ClubMemberControllMenuType.Occupy_ChangeCancel:
                return IsReqChangeCancel(baseInfo, user);
            default:
                return false;
        }
    }

    bool IsReqChange(Club.OccupyUser baseInfo, Club.OccupyUser user)
    {
        if (baseInfo.IsPlayer())
            return false;

        if (baseInfo.IsReqChange())
            return false;

        return true;
    }

    bool IsReqChangeCancel(Club.OccupyUser baseInfo, Club.OccupyUser user)
    {
        if (baseInfo.IsPlayer())
            return false;

        if (baseInfo.IsMyReqChange())
            return true;

        return false;
    }

    bool IsConfirm(Club.OccupyUser baseInfo, Club.OccupyUser user)
    {
        if (baseInfo.IsPlayer())
        {
            if (baseInfo.IsReqChange())
                return true;
        }

        return false;
    }

    bool IsCancel(Club.OccupyUser baseInfo, Club.OccupyUser user)
    {
        if (baseInfo.IsPlayer())
        {
            if (baseInfo.IsReqChange())
                return false;

            return true;
        }

        return false;
    }
    #endregion

    /// <summary>
    /// Types without a case keep whatever text the label already had.
    /// </summary>
    void SetName()
    {
        switch (controllType)
        {
            case ClubMemberControllMenuType.Detail:
                UIUtil.SetLabel(label_Name, 970302, null); // 상세정보
                break;
            case ClubMemberControllMenuType.LineupView:
                UIUtil.SetLabel(label_Name, 970303, null); // 선발라인보기
                break;
            case ClubMemberControllMenuType.Withdraw:
                UIUtil.SetLabel(label_Name, 970304, null); // 강제탈퇴
                break;
            case ClubMemberControllMenuType.ModifyAuth:
                UIUtil.SetLabel(label_Name, 970305, null); // 권한변경
                break;
            case ClubMemberControllMenuType.FriendRequest:
                UIUtil.SetLabel(label_Name, 970306, null); // 친구신청
                break;
            case ClubMemberControllMenuType.FriendVersus:
                UIUtil.SetLabel(label_Name, 970307, null); // 친선대전
                break;
            // 클럽정기전
            case ClubMemberControllMenuType.Occupy_Change:
                UIUtil.SetLabel(label_Name, 970641, null); // 변경요청
                break;
            case ClubMemberControllMenuType.Occupy_Confirm:
                UIUtil.SetLabel(label_Name, 970642, null); // 변경승락
                break;
            case ClubMemberControllMenuType.Occupy_ChangeCancel:
                UIUtil.SetLabel(label_Name, 970643, null); // 변경취소
                break;
            case ClubMemberControllMenuType.Occupy_Cancel:
                UIUtil.SetLabel(label_Name, 970678, null); // 취소
                break;
        }
    }

    /// <summary>
    /// Does nothing when no listener is attached.
    /// </summary>
    public void OnControll()
    {
        if (null != onControll)
            onControll(controllType);
    }
}
