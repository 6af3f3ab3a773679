/*
 * Popup box that shows the local user's own lineup for a versus mode: team header, staff effects,
 * uniform, the action and simulation versus records, and a tab-switched pitcher, batter or staff
 * list. The mode-based Open converts the mode to a contents type and opens through the
 * contents-type Open, which calls Apply; it then stores the mode and redraws, so the player list
 * gets that mode's team record. Apply sets the contents type and the roster, chooses which summary
 * panels show, fills the panels from the local managers and calls RefreshUI. Tab callbacks change
 * roster, lineup type or DH and redraw, while onChangeLineup and onRefresh are hooks for the
 * caller.
 */
using UnityEngine;
using System.Collections.Generic;

public class VersusLineupViewBoxUI : LineupViewGroupUI
{
    /// <summary>
    /// onChangeLineup is raised by the change-lineup button. Refresh raises onRefresh whenever it
    /// finds the box active.
    /// </summary>
    public dgOnUIEvent onChangeLineup;
    public dgOnUIEvent onRefresh;

    [SerializeField]
    private UIButtonGx button_MoveChangeLineup;

    private LineupBoxSetInfo setInfo { get; set; }
    /// <summary>
    /// Set only by the mode-based Open, and only after Apply has run. The first RefreshUI inside
    /// Apply therefore reads curMode at its default value.
    /// </summary>
    private Versus.eModeType curMode { get; set; }

    /// <summary>
    /// Both properties query the manager on every access. curRecord is null when there is no versus
    /// info for curMode, and RefreshPlayers passes it to the player list.
    /// </summary>
    private VersusInfo curInfo      { get { return versusMgr.GetVersusInfo(curMode); } }
    private TeamRecord curRecord    { get { return (null == curInfo) ? null : versusMgr.GetVersusRecord(curInfo.setInfo.playType); } }

    private UserBase userBase       { get { return Singleton<UserBase>.Inst; } }
    private StaffManager staffMgr   { get { return Singleton<StaffManager>.Inst; } }
    private RosterManager rosterMgr { get { return Singleton<RosterManager>.Inst; } }
    private VersusManager versusMgr { get { return Singleton<VersusManager>.Inst; } }
    private ClubManager clubMgr     { get { return Singleton<ClubManager>.Inst; } }

    public override void Init()
    {
        base.Init();

        setInfo = new LineupBoxSetInfo(LineupView.ContentsType.VersusAction, false, LineupBoxSetInfo.SelectType.Only);
        setInfo.SetSelectType(LineupBoxSetInfo.SelectType.None);
        // The DH flag starts from the local team number rather than a tab choice.
        setInfo.SetDHTypeByTeamNo(userBase.TeamNo, false);

        groupTeamInfo.SetActive(true);
        groupSelectTap.SetActive(true);
        groupPlayerList.SetActive(true);
        groupStaffList.SetActive(true);
        groupStaffEffect.SetActive(true);
        groupUniformInfo.SetActive(true);
        groupTeamBaseInfo.SetActive(false);
        groupClubBaseInfo.SetActive(false);
        groupVersusRecord.SetActive(true);
        groupAcutionGraph.SetActive(false);

        // 탭관련 액션 등록
        if (null != groupSelectTap.uiObject)
        {
            // Only three tab callbacks are wired; this box has no my-card check or copy action.
            groupSelectTap.uiObject.onChangeTap = OnChangeLineup;
            groupSelectTap.uiObject.onChangeTapDH = OnChangeLineupDH;
            groupSelectTap.uiObject.onChangeRoster = OnChangeRoster;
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
    /// Back closes the box at once, without the sub-popup check done in UserLineupViewBoxUI.
    /// </summary>
    public override bool Shuts()
    {
        AppSound.PlayUISound(UIEffectSound.Cancel, true);

        // 창닫기
        OnClose();
        return true;
    }

    private void SetStaticUI()
    {
        UIUtil.SetLabel(transform, "Label_ActionText", 913022);
        UIUtil.SetLabel(transform, "Label_SimulText", 913023);
        UIUtil.SetLabel(transform, "Label_ModeRecordDesc", 900148);
        UIUtil.SetButton(button_MoveChangeLineup, true, 911201);
    }

    public void OnClose()
    {
        this.SetActive(false);
    }

    /// <summary>
    /// Reuses the stored contents type, so a roster change keeps the current view.
    /// </summary>
    public void Apply(int rosterNo)
    {
        Apply(setInfo.contentsType, rosterNo);
    }

    public void Apply(LineupView.ContentsType type, int rosterNo)
    {
        setInfo.SetContentsType(type);
        setInfo.SetRosterNo(rosterNo);

        // 컨탠츠가 대전기록이면 따로 처리
        if (type == LineupView.ContentsType.VersusSimul || type == LineupView.ContentsType.VersusAction)
        {
            groupTeamBaseInfo.SetActive(false);
            groupClubBaseInfo.SetActive(false);
            groupVersusRecord.SetActive(true);
        }
        else
        {
            groupTeamBaseInfo.SetActive(true);
            groupClubBaseInfo.SetActive(true);
            groupVersusRecord.SetActive(false);
        }

        #region 실제 제어할 라인업 정보 셋업
        // The lookup uses setInfo.rosterNo, which was just set. If no roster matches, the panels
        // keep their old content but RefreshUI still runs.
        Roster currentRoster = rosterMgr.FindRoster(setInfo.rosterNo);
        if (currentRoster != null)
        {
            // Runs before any panel reads currentRoster, including uniformItemID below.
            Manage.Utility.RefreshUniformToRoster(currentRoster);

            if (null != groupTeamInfo.uiObject)
            {
                groupTeamInfo.uiObject.SetTeamSymbolFromTeamID(userBase.TeamID, UnitEnum.TeamSymbol.Symbol_32, false);
                groupTeamInfo.uiObject.SetUserName(userBase.TeamName);
                groupTeamInfo.uiObject.SetUserNation(userBase.nNation, true);
            }

            if (null != groupStaffEffect.uiObject)
            {
                groupStaffEffect.uiObject.Apply(staffMgr.BuildRoster(setInfo.rosterNo), currentRoster.GetLineupPlayers());
            }

            if (null != groupUniformInfo.uiObject)
            {
                groupUniformInfo.uiObject.Apply(userBase.TeamID, currentRoster.uniformItemID);
            }

            if (null != groupVersusRecord.uiObject)
            {
                // The record panel always gets both the action and the simulation rate info,
                // whatever the contents type.
                groupVersusRecord.uiObject.Apply(versusMgr.vsAction.rateInfo, versusMgr.vsSimulation.rateInfo);
            }

            if (null != groupTeamBaseInfo.uiObject)
            {
                // The team summary receives the roster number here, not a Roster object.
                groupTeamBaseInfo.uiObject.Apply(rosterNo);
            }

            if (null != groupClubBaseInfo.uiObject)
            {
                groupClubBaseInfo.uiObject.Apply(clubMgr.userClub.clubBase);
            }
        }
        #endregion

        RefreshUI();
    }

    private void RefreshUI()
    {
        if (null != groupSelectTap.uiObject)
        {
            groupSelectTap.uiObject.Apply(setInfo, null, (userBase.nUserKey == Singleton<UserBase>.Inst.nUserKey) ? false : true);
        }

        switch (setInfo.lineupType)
        {
            case LineupBoxSetInfo.LineupType.Pitcher: RefreshPlayers(); break;
            case LineupBoxSetInfo.LineupType.Batter: RefreshPlayers(); break;
            case LineupBoxSetInfo.LineupType.Staff: RefreshStaffs(); break;
        }
    }

    private void RefreshPlayers()
    {
        groupStaffList.SetActive(false);
        groupPlayerList.SetActive(true);

        setInfo.SelPlayersClear();

        Roster currRoster = rosterMgr.FindRoster(setInfo.rosterNo);
        if (null != currRoster)
        {
            List<PlayerBase> playerList;
            if (true == setInfo.isPitcherType)
            {
                playerList = currRoster.GetLineupPitchers();
            }
            else
            {
                if (true == setInfo.isDH)
                {
                    playerList = currRoster.GetLineupBatters();
                }
                else
                {
                    playerList = currRoster.GetLineupBatters(setInfo.starterNo);
                }
            }

            if (null != groupPlayerList.uiObject)
            {
                // curRecord is passed with the players, so what the list shows depends on curMode
                // having been set.
                groupPlayerList.uiObject.Apply(setInfo, playerList, curRecord, false, false);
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
            groupStaffList.uiObject.Apply(staffMgr.FindRoster(setInfo.rosterNo));
        }
    }

    /// <summary>
    /// Choosing the roster already shown does nothing. Otherwise Apply reruns with the stored
    /// contents type.
    /// </summary>
    private void OnChangeRoster(int rosterNo)
    {
        if (setInfo.rosterNo == rosterNo)
        {
            return;
        }

        Apply(rosterNo);
    }

    private void OnChangeLineup(LineupBoxSetInfo.LineupType type)
    {
        if (setInfo.lineupType == type)
        {
            return;
        }

        setInfo.SetLineupType(type);
        RefreshUI();
    }

    private void OnChangeLineupDH(bool bDHo)
    {
        if (setInfo.isDH == bDHo)
        {
            return;
        }

        setInfo.SetDHType(bDHo);
        RefreshUI();
    }

    private void OnClickPlayer(int uID)
    {
        setInfo.SetPlayer(uID);

        if (null != groupPlayerList.uiObject)
        {
            groupPlayerList.uiObject.SetSelectActive(setInfo);
        }
    }

    /// <summary>
    /// The OK sound plays even when no handler is set. The box does not change the lineup itself.
    /// </summary>
    public void OnClickMoveChangeLineup()
    {
        AppSound.PlayUISound(UIEffectSound.Ok, true);

        if (null != onChangeLineup)
        {
            onChangeLineup();
        }
    }

    /// <summary>
    /// Open for a mode runs Apply while curMode is still unset. It then sets curMode and calls
    /// RefreshUI again, so the list is redrawn with that mode's curRecord.
    /// </summary>
    public static VersusLineupViewBoxUI Open( Versus.eModeType mode, int _rosterNo )
    {
        VersusLineupViewBoxUI ui = Open(LineupView.Utility.GetConvertByVersusMode(mode), _rosterNo);
        if (ui != null)
        {
            ui.curMode = mode;
            ui.RefreshUI();
        }
        return ui;
    }

    public static VersusLineupViewBoxUI Open( LineupView.ContentsType type, int _rosterNo )
    {
        VersusLineupViewBoxUI ui = MainUI.ActiveUI<VersusLineupViewBoxUI>(UI.VersusLineupViewBox, new UIResc("BoxUI/VersusLineupViewBoxUI"), true, false);
        if (ui != null)
        {
            ui.Apply(type, _rosterNo);
        }
        return ui;
    }

    /// <summary>
    /// Returns null when the box is missing or inactive. Otherwise it raises onRefresh first and
    /// then returns the box.
    /// </summary>
    public static VersusLineupViewBoxUI Refresh()
    {
        VersusLineupViewBoxUI ui = MainUI.GetUI<VersusLineupViewBoxUI>(UI.VersusLineupViewBox);
        if (ui != null && ui.isActive == true)
        {
            if (null != ui.onRefresh)
            {
                ui.onRefresh();
            }

            return ui;
        }

        return null;
    }
}
