/*
 * Draws one row of the occupy situation user list, either as a register button for an empty slot
 * or as a member card with a control menu. Apply picks the mode from userKey, hides every part
 * first, then shows and fills only the part it needs. Later clicks report the stored user: the
 * register button sends its fieldIdx and slotIdx, and control menu picks are passed on together
 * with it. MemberInfoUI merges club member data and switches between join status and point and
 * record labels, depending on whether the occupy is in progress.
 */
using System;
using Unit;
using Club;
using Utility = Club.Utility;

public class ClubOccupySituationUserListItemUI : UIBase
{
    #region EDITOR
    [UnityEngine.SerializeField]
    RegistUI                            uiRegist;

    [UnityEngine.SerializeField]
    MemberInfoUI                        uiMemberInfo;

    [UnityEngine.SerializeField]
    ClubOccupyUserCotrolMenuUI          uiControlMenu;
    #endregion // EDITOR

    #region DELEGATE
    public Action<int, int>             onClickRegist;
    public Action<ClubMemberControllMenuType, OccupyUser>           onControl;
    #endregion // DELEGATE

    #region VARIABLES
    /// <summary>
    /// Starts as an empty OccupyUser, so user is not null before the first Apply.
    /// </summary>
    OccupyUser                          user = new OccupyUser();
    #endregion // VARIABLES

    #region PUBLIC
    public void Apply( OccupyUser _user )
    {
        user = _user;

        // Every part is hidden first, so a reused pooled item does not keep the other mode
        // visible.
        SetActiveAll( false );

        // 제일 마지막 빈슬롯은 하나의 공간을 모두 차지한다.
        if( user.userKey < 1 )
        {
            // A userKey below 1, including 0, marks an empty slot; only the register part is shown
            // and filled.
            if( null != uiRegist ) uiRegist.SetActive( true );
            
            SetRegist();
        }
        else
        {
            // Any userKey of 1 or more is a member: the member info is shown and filled, and the
            // control menu is applied.
            if( null != uiMemberInfo ) uiMemberInfo.SetActive( true );
                
            SetMemberInfo( user );
            SetControllMenu( user );
        }
    }
    #endregion // PUBLIC

    #region INTERNAL
    void SetRegist()
    {
        if( null != uiRegist )
        {
            // fieldIdx is shifted down by one before the field name lookup, so fieldIdx 2 looks up
            // index 1.
            string fieldName                = Utility.GetFieldName( user.stadiumID, user.fieldIdx - 1 );
            uiRegist.Apply( Manage.Utility.GetStringFormat(970628, fieldName), Manage.Utility.GetString(970629) );      // {0} 필드로 포지션을 변경합니다. // 포지션 변경하기
        }
    }

    void SetMemberInfo( OccupyUser user )
    {
        if( null != uiMemberInfo )
        {
            uiMemberInfo.ApplyUser( user );
        }
    }

    void SetControllMenu( OccupyUser user )
    {
        if( null != uiControlMenu )
        {
            // The same user is passed as both arguments. Picks from the menu come back through
            // OnControl.
            uiControlMenu.Apply( user, user );
            uiControlMenu.onControl = OnControl;
        }
    }

    void SetActiveAll( bool isActive )
    {
        if( null != uiRegist )      uiRegist.SetActive( isActive );
        if( null != uiMemberInfo )  uiMemberInfo.SetActive( isActive );

        // The control menu is toggled through UIUtil rather than through a SetActive of its own.
        UIUtil.SetActive( uiControlMenu, isActive );
    }
    #endregion // INTERNAL

    #region CALLBACK
    public void OnClickRegsit()
    {
        AppSound.PlayUISound(UIEffectSound.MenuSelect);
        
        // Reports the slot this row stands for, taken from the user set by the last Apply.
        if( null != onClickRegist )
            onClickRegist( user.fieldIdx, user.slotIdx );
    }

    public void OnClickMenuOpen()
    {
        if( null != uiControlMenu ) uiControlMenu.OnOpen();
    }

    public void OnClickMenuClose()
    {
        if( null != uiControlMenu ) uiControlMenu.OnClose();
    }

    void OnControl( ClubMemberControllMenuType type )
    {
        // Menu picks carry only the type, so the stored user is added before forwarding to
        // onControl.
        if( null != onControl )
            onControl( type, user );
    }
    #endregion // CALLBACK


    #region STRUCT
    [Serializable]
    public class RegistUI
    {
        [UnityEngine.SerializeField]
        UILabel                         label_Desc;
        [UnityEngine.SerializeField]
        UILabel                         label_ButtonDesc;
        [UnityEngine.SerializeField]
        UIButton                        button_Regist;

        public void Apply( string desc, string buttonDesc )
        {
            // Sets both texts only; visibility is handled separately by SetActive.
            SetDesc( desc );
            SetButton(buttonDesc);
        }

        public void SetActive( bool isActive )
        {
            UIUtil.SetActive( label_Desc, isActive );
            UIUtil.SetActive( button_Regist, isActive );
        }

        void SetDesc( string desc )
        {
            UIUtil.SetLabel(label_Desc, desc);
        }

        void SetButton( string desc )
        {
            UIUtil.SetLabel(label_ButtonDesc, desc);
        }
    }

    [Serializable]
    public class MemberInfoUI
    {
        [UnityEngine.SerializeField]
        ClubMemberUI                    uiMember;

        [UnityEngine.SerializeField]
        UISprite                        sprite_Change;

        // 놀기, 참가 표시, 스탯(가능하면 통합 전투력)
        [UnityEngine.SerializeField]
        UILabel                         label_Join;
        [UnityEngine.SerializeField]
        UILabel                         label_Point;
        [UnityEngine.SerializeField]
        UILabel                         label_Rate;

        [UnityEngine.SerializeField]
        UILabel                         label_PointDesc;
        [UnityEngine.SerializeField]
        UILabel                         label_OverallDesc;
        
        public void ApplyUser( OccupyUser user )
        {
            // A club member with the same userKey, if one is found, is passed to user.CopyTo
            // before display; with no match the user is shown as given.
            User member = Singleton<ClubManager>.Inst.members.Find( user.userKey );
            if( null != member )
            {
                user.CopyTo(member);
            }
            // The static labels and the member card are filled only when uiMember is assigned,
            // while the labels below are set in every case.
            if( null != uiMember )
            {
                SetStaticUIs();
                uiMember.Apply( user );
            }            

            // The change sprite is shown only for a user that is a player and has a change
            // request.
            UIUtil.SetActive( sprite_Change,   user.IsPlayer() && user.IsReqChange());
            UIUtil.SetLabel( label_Join, user.isJoin ? 970644 : 970645, user.isJoin ? ContentsColorTBL.GetUIColor(ContentsColorKind.BtnGreen1) : ContentsColorTBL.GetUIColor(ContentsColorKind.BtnRed1) );             // 놉니다 : 참가중   // 참가중 : 참가밖

            SetOccupyInfo( user );
            // While the occupy state is Ing, the point and record labels replace the join label;
            // in any other state the join label is shown instead.
            SetActiveRate( Singleton<ClubManager>.Inst.occupyMgr.state == OccupyState.Ing );
        }

        void SetOccupyInfo( OccupyUser user )
        {
            // point.point is formatted as money text before being inserted into the string.
            UIUtil.SetLabel(label_Point,        Manage.Utility.GetStringFormat(970608, Manage.Utility.GetMoneyText(user.point.point, false)) );      // {0}P
            UIUtil.SetLabel(label_Rate,         Manage.Utility.GetStringFormat(970653, user.point.win, user.point.draw, user.point.lose) );          // {0}승 {1}무 {2}패
        }
        
        void SetStaticUIs()
        {
            UIUtil.SetLabel(label_PointDesc,        970910);        // 종합점수
            UIUtil.SetLabel(label_OverallDesc,      970054);        // 종합능력
        }

        public void SetActive( bool isActive )
        {
            // Toggles the card and every status label together, regardless of state. ApplyUser
            // later narrows them through SetActiveRate.
            if( null != uiMember ) uiMember.SetActive( isActive );
            UIUtil.SetActive( sprite_Change, isActive );
            UIUtil.SetActive( label_Join, isActive );
            UIUtil.SetActive( label_Point, isActive );
            UIUtil.SetActive( label_Rate, isActive );
        }

        void SetActiveRate( bool isActive )
        {
            UIUtil.SetActive( label_Point,      isActive );
            UIUtil.SetActive( label_Rate,       isActive );
            UIUtil.SetActive( label_Join,     !isActive );
        }
    }
    #endregion // STRUCT
}
