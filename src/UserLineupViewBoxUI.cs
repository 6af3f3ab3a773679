/*
 * Popup box that shows another user's lineup read-only: team header, staff effects, uniform,
 * either the team and club summaries or the versus record, and a tab-switched pitcher, batter or
 * staff list. Open shows the box and sets only the contents type. ApplyLineup then stores the
 * roster number and the UserTeamInfo, fills the header panels from the matching roster and calls
 * RefreshUI, which redraws the tab bar and the list for the current lineup type. Tab callbacks
 * wired in Init change roster, lineup type or DH mode and redraw through the same path. Copy sends
 * the shown lineup as an optimize request for one of the local user's rosters, and the friend
 * buttons send a delete or a versus invite for the shown user.
 */
using UnityEngine;
using System.Collections.Generic;

public class UserLineupViewBoxUI : LineupViewGroupUI
{
    [SerializeField]
    private UIButton            button_FriendRequest;
    [SerializeField]
    private UIButton            button_FriendDelete;
    [SerializeField]
    private UIButton            button_SendVersus;

    /// <summary>
    /// Holds the roster number, contents type, lineup type, DH flag and selection that every
    /// refresh reads. It is created in Init, and ApplyLineup and the refresh methods use it without
    /// a null check, so Init must run first; only SetContentsType tolerates a null.
    /// </summary>
    private LineupBoxSetInfo    setInfo;
    /// <summary>
    /// Set only by ApplyLineup. Until then the three properties below return null, and anything
    /// that dereferences them fails.
    /// </summary>
    private UserTeamInfo        userTeamInfo;

    private UserVsRankInfo      userVsRankInfo          { get { return (null == userTeamInfo) ? null : userTeamInfo.vsRankInfo; } }
    private UserRosterInfo      userRosterInfo          { get { return (null == userTeamInfo) ? null : userTeamInfo.rosterInfo; } }
    private UserClubInfo        userClubInfo            { get { return (null == userTeamInfo) ? null : userTeamInfo.clubInfo;   } }

    public override void Init()
    {
        base.Init();

        // The selection type given to the constructor is replaced at once with None.
        setInfo = new LineupBoxSetInfo(LineupView.ContentsType.UserView, true, LineupBoxSetInfo.SelectType.Only);
        setInfo.SetSelectType(LineupBoxSetInfo.SelectType.None);

        // The versus record and the auction graph start hidden. ApplyLineup later swaps the
        // summaries and the versus record according to the contents type.
        groupTeamInfo.SetActive(true);
        groupSelectTap.SetActive(true);
        groupPlayerList.SetActive(true);
        groupStaffList.SetActive(true);
        groupStaffEffect.SetActive(true);
        groupUniformInfo.SetActive(true);
        groupTeamBaseInfo.SetActive(true);
        groupClubBaseInfo.SetActive(true);
        groupVersusRecord.SetActive(false);
        groupAcutionGraph.SetActive(false);

        // 탭관련 액션 등록
        if (null != groupSelectTap.uiObject)
        {
            // Routes tab-bar actions back into this box. The my-card check and copy callbacks are
            // wired here but not in VersusLineupViewBoxUI.
            groupSelectTap.uiObject.onChangeTap = OnChangeLineup;
            groupSelectTap.uiObject.onChangeTapDH = OnChangeLineupDH;
            groupSelectTap.uiObject.onChangeRoster = OnChangeRoster;
            groupSelectTap.uiObject.onCheckMyCard = OnCheckMyCard;
            groupSelectTap.uiObject.onCopyRoster = OnCopyRoster;
        }

        // 라인업 리스트 관련 이벤트
        if (null != groupPlayerList.uiObject)
        {
            groupPlayerList.uiObject.onClickCard = OnClickPlayer;
        }

        BoxBaseFrameUI titleFrame = GetComponent<BoxBaseFrameUI>();
        if (null != titleFrame)
        {
            titleFrame.SetTitleString(900169);
        }

        SetStaticUI();
    }

    /// <summary>
    /// Back handling: an open tab-bar sub-popup gets the first chance to consume back through
    /// OnBack. The box closes only if OnBack returns false. Both paths return true.
    /// </summary>
    public override bool Shuts()
    {
        AppSound.PlayUISound(UIEffectSound.Cancel, true);

        // 서브 팝업 먼저 닫아주기
        if (groupSelectTap.uiObject.isActive == true)
        {
            if (groupSelectTap.uiObject.OnBack() == true)
                return true;
        }

        // 창닫기
        OnClose();
        return true;
    }

    private void SetStaticUI()
    {
        UIUtil.SetLabel(transform, "Label_ActionText", 913022);
        UIUtil.SetLabel(transform, "Label_SimulText", 913023);
        UIUtil.SetLabel(transform, "Label_TeamRecordDesc", 900148);
        UIUtil.SetButton(button_FriendRequest, true, 961003);
        UIUtil.SetButton(button_FriendDelete, true, 913025);
        UIUtil.SetButton(button_SendVersus, true, 913026);
    }

    private void SetContentsType(LineupView.ContentsType type)
    {
        if (null != setInfo)
        {
            setInfo.SetContentsType(type);
        }
    }

    public void OnClose()
    {
        this.SetActive(false);
    }

    /// <summary>
    /// The roster number is stored before the lookup, so FindRoster uses the new number. userInfo
    /// must not be null, because userRosterInfo is dereferenced at once and RefreshUI reads
    /// userTeamInfo.userIndex. If no roster matches, the panels keep their previous content but
    /// RefreshUI still runs.
    /// </summary>
    public void ApplyLineup(int _rosterNo, UserTeamInfo userInfo)
    {
        setInfo.SetRosterNo(_rosterNo);
        userTeamInfo = userInfo;

        // 실제 제어할 라인업 정보 셋업
        Roster currRoster = userRosterInfo.FindRoster(setInfo.rosterNo);
        if( null != currRoster )
        {
            // The symbol and the uniform panel get a team ID derived from the user's team number,
            // not the number itself.
            int teamID = Manage.Utility.GetTeamIDFromTeamNO(userRosterInfo.userTeamNo);

            if (null != groupTeamInfo.uiObject)
            {
                groupTeamInfo.uiObject.SetTeamSymbolFromTeamID(teamID, UnitEnum.TeamSymbol.Symbol_32, false);
                groupTeamInfo.uiObject.SetUserName(userRosterInfo.userName);
                groupTeamInfo.uiObject.SetUserNation(userRosterInfo.userNation, true);
            }

            if (null != groupStaffEffect.uiObject)
            {
                groupStaffEffect.uiObject.Apply(userRosterInfo.BuildStaffRoster(setInfo.rosterNo), currRoster.GetLineupPlayers());
            }

            if (null != groupUniformInfo.uiObject)
            {
                groupUniformInfo.uiObject.Apply(teamID, currRoster.uniformItemID);
            }

            if (null != groupVersusRecord.uiObject)
            {
                 groupVersusRecord.uiObject.Apply(userVsRankInfo);
            }

            if (null != groupTeamBaseInfo.uiObject)
            {
                groupTeamBaseInfo.uiObject.Apply(currRoster);
            }

            if (null != groupClubBaseInfo.uiObject)
            {
                groupClubBaseInfo.uiObject.Apply(userClubInfo);
            }

            // 컨탠츠가 대전기록이면 따로 처리
            switch (setInfo.contentsType)
            {
                case LineupView.ContentsType.VersusAction:
                case LineupView.ContentsType.VersusSimul:
                    {
                        groupTeamBaseInfo.SetActive(false);
                        groupClubBaseInfo.SetActive(false);
                        groupVersusRecord.SetActive(true);
                        break;
                    }
                default:
                    {
                        groupTeamBaseInfo.SetActive(true);
                        groupClubBaseInfo.SetActive(true);
                        groupVersusRecord.SetActive(false);
                        break;
                    }
            }
        }

        RefreshUI();
    }

    private void RefreshUI()
    {
        if (null != groupSelectTap.uiObject)
        {
            // The last argument is false when the shown user is the local user (nUserKey equals
            // userIndex) and true otherwise.
            groupSelectTap.uiObject.Apply(setInfo, userRosterInfo, (Singleton<UserBase>.Inst.nUserKey == userTeamInfo.userIndex) ? false : true);
        }

        // Pitcher and Batter both go to RefreshPlayers, which branches again on isPitcherType. A
        // lineup type not listed here redraws no list.
        switch (setInfo.lineupType)
        {
            case LineupBoxSetInfo.LineupType.Pitcher: RefreshPlayers(); break;
            case LineupBoxSetInfo.LineupType.Batter : RefreshPlayers(); break;
            case LineupBoxSetInfo.LineupType.Staff  : RefreshStaffs();  break;
        }
    }

    private void RefreshPlayers()
    {
        groupStaffList.SetActive(false);
        groupPlayerList.SetActive(true);

        // The selection is cleared before each rebuild, so SetSelectActive below redraws with no
        // player selected.
        setInfo.SelPlayersClear();

        var roster = userRosterInfo.FindRoster(setInfo.rosterNo);
        if (null != roster)
        {
            List<PlayerBase> clubBaseInfo = null;
            if (true == setInfo.isPitcherType)
            {
                clubBaseInfo = roster.GetLineupPitchers();
            }
            else
            {
                // With DH the full batter lineup is used; without DH the batters are taken for the
                // current starter number.
                if (true == setInfo.isDH)
                {
                    clubBaseInfo = roster.GetLineupBatters();
                }
                else
                {
                    clubBaseInfo = roster.GetLineupBatters(this.setInfo.starterNo);
                }
            }

            if (null != groupPlayerList.uiObject)
            {
                // The team-record argument is null here, while the versus box passes its mode's
                // record.
                groupPlayerList.uiObject.Apply(setInfo, clubBaseInfo, null, false, false);
                groupPlayerList.uiObject.SetSelectActive(setInfo);
            }
        }
    }

    private void RefreshStaffs()
    {
        groupStaffList.SetActive(true);
        groupPlayerList.SetActive(false);

        setInfo.SelPlayersClear();

        if (null != groupStaffList.uiObject)
        {
            groupStaffList.uiObject.Apply(userRosterInfo.FindStaffRoster(setInfo.rosterNo));
        }
    }

    /// <summary>
    /// Returns false when the player list is missing; otherwise it returns the list's own result,
    /// which OnCheckMyCard hands to the tab bar.
    /// </summary>
    private bool RefreshMyRosterCheck(bool bCheck)
    {
        if (null != groupPlayerList.uiObject)
        {
            return groupPlayerList.uiObject.ApplyMyRosterCheck(bCheck);
        }

        return false;
    }

    /// <summary>
    /// Picking the roster already shown does nothing. Otherwise the whole box is reapplied with the
    /// same user data.
    /// </summary>
    private void OnChangeRoster( int rosterNo )
    {
        if (setInfo.rosterNo == rosterNo)
        {
            return;
        }

        ApplyLineup(rosterNo, userTeamInfo);
    }

    /// <summary>
    /// Turning the check on reports the list's result to the tab bar. Turning it off clears the
    /// check UI instead.
    /// </summary>
    public void OnCheckMyCard(bool bCheck)
    {
        bool bResult = RefreshMyRosterCheck(bCheck);
        if (bCheck == true)
        {
            groupSelectTap.uiObject.SetCheckMyCardResult( bResult );
        }
        else
        {
            groupSelectTap.uiObject.ClearCheckUI(true);
        }
    }

    /// <summary>
    /// Copies the shown lineup into the local roster rosterNo. Pitcher or batter and DH follow the
    /// current tab, through the same branches as RefreshPlayers. For each shown player, the local
    /// best card with the same player ID is looked up; if any is missing, a message is shown and
    /// nothing is sent. The request goes out only if at least one card is not already at the same
    /// slot and position in the local lineup; otherwise a different message is shown.
    /// </summary>
    private void OnCopyRoster(int rosterNo)
    {
        bool bNeedRefresh = false;

        Roster myRoster    = Singleton<RosterManager>.Inst.FindRoster(rosterNo);
        Roster otherRoster = userRosterInfo.FindRoster(setInfo.rosterNo);

        if( null != otherRoster )
        {
            List<PlayerBase> clubBaseInfo = null;
            if (true == setInfo.isPitcherType)
            {
                clubBaseInfo = otherRoster.GetLineupPitchers();
            }
            else
            {
                if (true == setInfo.isDH)
                {
                    clubBaseInfo = otherRoster.GetLineupBatters();
                }
                else
                {
                    clubBaseInfo = otherRoster.GetLineupBatters(setInfo.starterNo);
                }
            }
            List<OptimizerData> lineup = new List<OptimizerData>();

            for( int i = 0; i < clubBaseInfo.Count; i++ )
            {
                var currOcardID   = clubBaseInfo[i].playerID;
                var currSlotIndex = clubBaseInfo[i].slotIndex;
                var currPosition  = clubBaseInfo[i].position;
                var card          = Singleton<CardManager>.Inst.FindCardBestCardID(currOcardID);
                if( null != card )
                {
                    var findPlayer = default(PlayerBase);
                    if (setInfo.isPitcherType)
                    {
                        findPlayer = myRoster.GetLineupPitcher(card.uniqueID);
                    }
                    else
                    {
                        findPlayer = myRoster.GetLineupBatter(card.uniqueID);
                    }

                    if (null != findPlayer)
                    {
                        // Example: a card that sits at slot 3 in the local lineup but at slot 5 in
                        // the shown one sets the flag. A card at the same slot and position leaves
                        // the flag unchanged.
                        if( findPlayer.slotIndex != currSlotIndex || findPlayer.position != currPosition )
                        {
                            bNeedRefresh = true;
                        }
                    }
                    else
                    {
                        bNeedRefresh = true;
                    }

                    // Each entry keeps the shown player's position and slot and uses the local
                    // card found above.
                    var data = new OptimizerData(card, currPosition, currSlotIndex);
                    data.isDH = true;
                    lineup.Add( data );
                }
                else
                {
                    MessageUI.Active(925324, -1f, true, false, null, true);
                    return;
                }
            }
        
            if (true == bNeedRefresh)
            {
                // selLineup is 0 for pitchers and 1 for batters.
                OnSend_R_LINEUP_OPTIMIZE(rosterNo, (byte)(setInfo.isPitcherType ? 0 : 1), lineup);
            }
            else
            {
                MessageUI.Active(925325, -1f, true, false, null, true);
            }
        }
    }

    void OnSend_R_LINEUP_OPTIMIZE(int rosterNo, byte selLineup, List<OptimizerData> lineup)
    {
        // The roster number is narrowed to a byte for the packet, so values outside 0 to 255 wrap.
        // The debug log is written only when the send reports isOK.
        if (Net.GProtocol.OnSend_R_LINEUP_OPTIMIZE((byte)rosterNo, selLineup, lineup).isOK == true)
        {
            Debug.LogFormat("[ LineupView ] SEND Packet >> R_LINEUP_OPTIMIZE !!");
        }
    }

    /// <summary>
    /// Choosing the tab already shown does nothing. Otherwise the new type is stored and the tab
    /// bar and list are redrawn.
    /// </summary>
    private void OnChangeLineup(LineupBoxSetInfo.LineupType type)
    {
        if (setInfo.lineupType == type)
        {
            return;
        }

        setInfo.SetLineupType(type);
        RefreshUI();
    }

    /// <summary>
    /// Same pattern as OnChangeLineup, applied to the DH flag.
    /// </summary>
    private void OnChangeLineupDH(bool bDHo)
    {
        if (setInfo.isDH == bDHo)
        {
            return;
        }

        setInfo.SetDHType(bDHo);
        RefreshUI();
    }

    /// <summary>
    /// Stores the clicked unique ID in setInfo and redraws only the list's selection highlight.
    /// </summary>
    private void OnClickPlayer(int uID)
    {
        setInfo.SetPlayer(uID);

        if (null != groupPlayerList.uiObject)
        {
            groupPlayerList.uiObject.SetSelectActive(setInfo);
        }
    }

    /// <summary>
    /// The request button is always hidden. For a friendly user, the delete and versus buttons are
    /// shown; delete is enabled only for a friend and versus only when the user is online.
    /// Otherwise both are hidden. It reads userRosterInfo, so ApplyLineup must have run first.
    /// </summary>
    public void SetActiveByFriendButton()
    {
        bool isOnline = false;
        bool isFriend = false;
        bool isFriendlyUser = this.IsFriendlyUser(AppScene.sceneType, this.userRosterInfo.userIndex, ref isOnline, ref isFriend);
        UIUtil.SetActive(this.button_FriendRequest, false);
        if (isFriendlyUser)
        {
            UIUtil.SetActive(this.button_FriendDelete, true);
            UIUtil.SetButtonEnable(this.button_FriendDelete, isFriend);
            UIUtil.SetActive(this.button_SendVersus, true);
            UIUtil.SetButtonEnable(this.button_SendVersus, isOnline);
        }
        else
        {
            UIUtil.SetActive(this.button_FriendDelete, false);
            UIUtil.SetActive(this.button_SendVersus, false);
        }
    }

    /// <summary>
    /// The local user is never friendly. In the friend scene, an accepted friend counts as friendly
    /// with that friend's online flag. In the club scene, a found member sets isOnline from isLogin
    /// and the method returns false. Every other case clears both flags and returns false.
    /// </summary>
    private bool IsFriendlyUser(SceneType sceneType, int userIndex, ref bool isOnline, ref bool isFriend)
    {
        if (Singleton<UserBase>.Inst.nUserKey == userIndex)
        {
            return false;
        }

        if (sceneType == SceneType.FriendScene)
        {
            var faceData = Singleton<FriendManager>.Inst.GetFriend(FriendType.Accept, userIndex);
            if (faceData != null)
            {
                isFriend = true;
                isOnline = faceData.isOnline;
                return true;
            }
        }
        else if (sceneType == SceneType.ClubScene)
        {
            Club.User user = Singleton<ClubManager>.Inst.members.Find(userIndex);
            if (user != null)
            {
                isFriend = false;
                isOnline = user.isLogin;
                return isFriend;
            }
        }

        isFriend = false;
        isOnline = false;
        return false;
    }

    public void OnClickFriendRequest()
    {
    }

    public void OnClickFriendDelete()
    {
        // The button is disabled before the check, so it stays disabled even when the roster info
        // is invalid and nothing is sent.
        UIUtil.SetButtonEnable(this.button_FriendDelete, false);
        if (this.userRosterInfo != null && this.userRosterInfo.isValid)
        {
            Net.GProtocol.OnSend_R_FRIEND_DELETE((byte)this.userRosterInfo.userDivision, this.userRosterInfo.userIndex);
        }
    }

    public void OnClickFriendSendVersus()
    {
        if (this.userRosterInfo != null && this.userRosterInfo.isValid)
        {
            // The invite carries the shown user's index and name, and only when the roster info is
            // present and valid.
            Singleton<DataGlobalProtocol>.Inst.OnSend_R_EXERCISE_INVITE_SEND(this.userRosterInfo.userIndex, this.userRosterInfo.userName);
        }
    }

    /// <summary>
    /// Only the contents type is set here. The caller must still call ApplyLineup on the result to
    /// load a user and a roster. The if (result) check uses Unity's object truthiness.
    /// </summary>
    public static UserLineupViewBoxUI Open(LineupView.ContentsType type = LineupView.ContentsType.UserView)
    {
        UserLineupViewBoxUI result = MainUI.ActiveUI<UserLineupViewBoxUI>(UI.UserLineupViewBox, new UIResc("BoxUI/UserLineupViewBoxUI"), true, false);
        if (result)
        {
            result.SetContentsType(type);
        }
        return result;
    }

    /// <summary>
    /// Returns the box only if it exists and is active, and null otherwise. It redraws nothing
    /// itself.
    /// </summary>
    public static UserLineupViewBoxUI Refresh()
    {
        UserLineupViewBoxUI ui = MainUI.GetUI<UserLineupViewBoxUI>(UI.UserLineupViewBox);
        if (ui != null && ui.isActive == true)
        {
            return ui;
        }
        return null;
    }
}
