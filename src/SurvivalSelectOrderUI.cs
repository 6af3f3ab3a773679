/*
 * Shows the pitcher and batter lineup groups for the survival order step and lets the user pick
 * two batters to swap. Init must run before Apply, because it builds the two SetInfo selection
 * objects that every later call reads. Apply stores the lineup and fills both groups. Each batter
 * card click updates the destination and source picks in batterSetInfo, and Adjust then redraws
 * the batters. When the group raises its change event with both picks set, the swap goes out
 * through onClickSwap as destination then source playerID and slotIndex, with a confirmation box
 * first in the penalty case.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class SurvivalSelectOrderUI : UIBase
{
    [SerializeField]
    private Unit.StringUIs stringUIs;
    [SerializeField]
    private TeamManageLineupGroupUI pitcherUI;
    [SerializeField]
    private TeamManageLineupGroupUI batterUI;

    /// <summary>
    /// Selection state for pitcher cards; no click handler in this class ever writes to it.
    /// </summary>
    private TeamManage.SetInfo pitcherSetInfo;
    /// <summary>
    /// Holds the batter destination pick (first pick) and source pick (second pick) that a swap is
    /// built from.
    /// </summary>
    private TeamManage.SetInfo batterSetInfo;

    private Survival.OrderLineupInfo lineupInfo;
    private List<PlayerBase> lstBatter { get { return lineupInfo.lstBatter; } }
    private List<PlayerBase> lstPitcher { get { return lineupInfo.lstPitcher; } }

    public Action<int, int, int, int> onClickSwap = null;
    public Action onClickOK = null;

    public override void Init()
    {
        base.Init();

        batterSetInfo = new TeamManage.SetInfo(
            TeamManage.ContentsType.SurvivalScene, 0,
            TeamManage.Roster.LineupType.Batter, true, true);
        pitcherSetInfo = new TeamManage.SetInfo(
            TeamManage.ContentsType.SurvivalScene, 0,
            TeamManage.Roster.LineupType.Pitcher, true, true);

        pitcherUI.Init();
        // Because the same onClickCard field accepts OnClickPitcherCard(int), this assignment and
        // the batter one below bind the int overloads.
        pitcherUI.onClickCard = OnClickPitcherCard;

        batterUI.Init();
        batterUI.onClickCard = OnClickBatterCard;
        // Fires when the batter group asks to commit a change; the handler does nothing unless
        // both picks exist.
        batterUI.onPlayerChangeEvent = OnClickBatterChange;

        SetStaticUIs();
    }

    public override void Clear()
    {
        base.Clear();
    }

    private void Reset()
    {
        // Clears both picks so that Refresh redraws the batters with nothing selected.
        batterSetInfo.srcInfo.Reset();
        batterSetInfo.destInfo.Reset();
    }

    private void SetStaticUIs()
    {
        Unit.StringUIs.SetLabel(stringUIs, 0, 917008);
        Unit.StringUIs.SetLabel(stringUIs, 1, 917009);
        Unit.StringUIs.SetLabel(stringUIs, 2, 917010);
        Unit.StringUIs.SetLabel(stringUIs, 3, 900081);
    }

    public void Apply(Survival.OrderLineupInfo lineupInfo)
    {
        if (lineupInfo == null)
        {
            return;
        }
        
        this.lineupInfo = lineupInfo;

        pitcherUI.Apply(pitcherSetInfo, lstPitcher);
        batterUI.Apply(batterSetInfo, lstBatter);
    }

    private void Adjust()
    {
        batterUI.Adjust(batterSetInfo, lstBatter);
    }

    public void Refresh()
    {
        // Refresh keeps the stored lineupInfo and drops only the current selection.
        Reset();

        batterUI.Apply(batterSetInfo, lstBatter);
    }

    private void OnClickBatterCard(PlayerBase pb)
    {
        if (pb == null) {
            return;
        }

        // With no destination yet, the clicked card becomes the destination. For example, click A
        // and dest is A; click B and src is B; click A again and B is promoted to dest while src
        // is cleared.
        if (!batterSetInfo.isDestCard) {
            batterSetInfo.SetDestInfo(pb, TeamManage.Roster.SelectCardType.Lineup);
        } else {
            // Clicking the destination again either promotes a Lineup-type source into its place
            // or clears the destination.
            if (batterSetInfo.destUID == pb.uniqueID) {
                if (batterSetInfo.isSrcCard) {
                    if (batterSetInfo.srcSelType == TeamManage.Roster.SelectCardType.Lineup) {
                        batterSetInfo.SetDestInfo(batterSetInfo.srcPlayer, TeamManage.Roster.SelectCardType.Lineup);
                        batterSetInfo.ResetSrcInfo();
                    } else {
                        batterSetInfo.ResetDestInfo();
                    }
                } else {
                    batterSetInfo.ResetDestInfo();
                }
            } else {
                // Clicking the current source toggles it off, and clicking any other card replaces
                // the source.
                if (batterSetInfo.isSrcCard) {
                    if (batterSetInfo.srcUID == pb.uniqueID) {
                        batterSetInfo.ResetSrcInfo();
                    } else {
                        batterSetInfo.SetSrcInfo(pb, TeamManage.Roster.SelectCardType.Lineup);
                    }
                } else {
                    batterSetInfo.SetSrcInfo(pb, TeamManage.Roster.SelectCardType.Lineup);
                }
            }
        }

        Adjust();
    }

    private void OnClickBatterCard(int UID)
    {
        PlayerBase pb = lineupInfo.GetBatter(UID);
        // Players whose position is Max cannot be picked at all, so the method shows a message and
        // leaves the selection unchanged.
        if (pb.position == PlayerPosition.Max) {
            MessageUI.Active(917023);
            return;
        }

        OnClickBatterCard(pb);
    }

    private void OnClickBatterChange()
    {
        if (batterSetInfo.destPlayer == null || batterSetInfo.srcPlayer == null) {
            return;
        }

        if (batterSetInfo.destPlayer != null) {
            OnBatterChange();
        }
    }

    private void OnBatterChange()
    {
        // The penalty question is asked only when at least one of the two batters has
        // batterPosition Max; otherwise the swap is sent at once.
        if (batterSetInfo.destPlayer.batterPosition == PlayerPosition.Max ||
            batterSetInfo.srcPlayer.batterPosition == PlayerPosition.Max)
        {
            if (IsPanaltyPosition(batterSetInfo))
            {
                MessageBoxUI.Open(MsgType.OkCancel, msgID =>
                {
                    if (msgID == MsgID.Ok)
                    {
                        OnClickSwap();
                    }
                }, NotiType.Question, 925207, 925267);
                // This return stops the immediate swap, so the swap happens only from the Ok
                // callback, and Cancel leaves the selection as it was.
                return;
            }
        }

        OnClickSwap();
    }

    private bool IsPanaltyPosition(TeamManage.SetInfo _setInfo)
    {
        // Each player is tested against the batterPosition the other one holds, which is the
        // position it would take after the swap.
        if (_setInfo.destPlayer.IsPanaltyPositionEx(_setInfo.srcPlayer.batterPosition) ||
            _setInfo.srcPlayer.IsPanaltyPositionEx(_setInfo.destPlayer.batterPosition))
        {
            return true;
        }

        return false;
    }

    private void OnClickPitcherCard(int UID)
    {
        MessageUI.Active(917011);
    }

    /// <summary>
    /// Dereferences both destPlayer and srcPlayer, so both picks must be set before this runs.
    /// </summary>
    public void OnClickSwap()
    {
        if (onClickSwap != null)
        {
            onClickSwap(
                batterSetInfo.destPlayer.playerID,
                batterSetInfo.destPlayer.slotIndex,
                batterSetInfo.srcPlayer.playerID,
                batterSetInfo.srcPlayer.slotIndex);
        }
    }

    public void OnClickOK()
    {
        if (onClickOK != null) 
        {
            onClickOK();  
        }
    }
}
