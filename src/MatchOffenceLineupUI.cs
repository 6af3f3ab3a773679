/*
 * Shows the attacking team's lineup in the AttackLineupInfo state. OnEnter clears every row
 * highlight, resets selectedIDx and calls Apply. Apply fills the team header, the batter rows, the
 * pitcher row, the occupy buff label and the staff view from gameMgr.attackTeam, then starts
 * NextSelect. NextSelect highlights one row at a time, shows that player on the front card and
 * schedules itself again one second later until it runs past the last row. The front card is
 * instantiated once in Init from the prefab under the card root.
 */
using UnityEngine;
using Match;
public class MatchOffenceLineupUI : UIBase, IGameStateUI
{
    [SerializeField]
    private MatchStartLineupItem[] item_lineupPlayers;

    [SerializeField]
    private MatchStartLineupItem item_Pitcher;

    [SerializeField]
    private GameObject object_CardRoot;

    [SerializeField]
    private GameObject object_CardPrefab;

    [SerializeField]
    private Unit.TeamInfoUI unit_teamInfo;

    [SerializeField]
    private UILabel label_OccupyBuff;

    [SerializeField]
    private Unit.StringUIs unit_StringUIs;

    [SerializeField]
    private GameStaffStatViewItem item_StaffView;

    GameManager gameMgr
    {
        get { return Instance.gameMgr; }
    }

    /// <summary>
    /// Read from the game manager on each access, so it always gives whichever team is attacking at
    /// that moment.
    /// </summary>
    Team team
    {
        get { return gameMgr.attackTeam; }
    }

    FrontCardItem frontCard { get; set; }

    /// <summary>
    /// selectedIDx is reset each time this screen is entered, so the highlight starts again
    /// from the first batter.
    /// </summary>
    int selectedIDx { get; set; }

    public override void Init()
    {
        base.Init();

        if (object_CardPrefab != null)
            frontCard = UIUtil.GetPrefab<FrontCardItem>(object_CardRoot, object_CardPrefab, false);

        SetStaticStrings();
    }

    public void Apply()
    {
        if (unit_teamInfo != null)
        {
            unit_teamInfo.Apply(team.teamInfo, false);
            unit_teamInfo.SetTeamSubColorFromTeamID(team.teamInfo.teamID, 0.4f);
        }

        // i indexes both team.batters and item_lineupPlayers, so there must be at least as many
        // rows as batters.
        if (item_lineupPlayers != null && 0 < item_lineupPlayers.Length)
        {
            for (int i = 0; i < team.batters.Length; i++)
            {
                Player player = team.batters[i];
                if (player == null)
                    continue;

                // A batter whose position is Max is skipped, and its row keeps what it showed
                // before.
                if (player.playerBase.batterPosition == PlayerPosition.Max)
                    continue;
                if (item_lineupPlayers[i] != null)
                    item_lineupPlayers[i].Apply(team.teamInfo.teamID, player, player.sBatterRec, true);
            }
        }

        if (item_Pitcher != null)
        {
            item_Pitcher.Apply(team.teamInfo.teamID, team.pitcher, team.pitcher.sPitcherRec, false);
        }

        if (label_OccupyBuff != null)
        {
            // An occupyStadiumID of zero or less shows string 910138 in the info color; a positive
            // ID shows that stadium's name in the occupy orange.
            if(team.teamInfo.occupyStadiumID <= 0)
            {
                UIUtil.SetLabel(label_OccupyBuff, Manage.Utility.GetString(910138), ContentsColorTBL.GetColor((int)UnitEnum.ContentsColorCode.LabelInfo));
            }
            else
            {
                UIUtil.SetLabel(label_OccupyBuff, Club.Utility.GetStadiumName(team.teamInfo.occupyStadiumID), ContentsColorTBL.GetColor((int)UnitEnum.ContentsColorCode.CustomOrange_Occupy));
            }
        }

        if (item_StaffView != null)
        {
            item_StaffView.Apply(team.managerStaff, team.pticherStaff, team.batterStaff, team.headStaff);
        }

        // The highlight sequence starts from selectedIDx, which OnEnter has just set to 0.
        NextSelect();
    }

    void SetStaticStrings()
    {
        Unit.StringUIs.SetLabel(unit_StringUIs, 0, 910002);
        Unit.StringUIs.SetLabel(unit_StringUIs, 1, 910137);
    }

    /// <summary>
    /// Called by Apply and then by its own timer. CancelInvoke comes first so that calling Apply
    /// again does not leave two timers running. With 9 rows, rows 0 to 8 are highlighted one second
    /// apart; the tenth call returns early, so row 8 stays highlighted and no more calls are
    /// scheduled.
    /// </summary>
    void NextSelect()
    {
        CancelInvoke("NextSelect");

        if (item_lineupPlayers == null)
            return;
        if (item_lineupPlayers.Length <= selectedIDx)
            return;

        if (0 < selectedIDx && item_lineupPlayers[selectedIDx - 1] != null)
            item_lineupPlayers[selectedIDx - 1].SetSelected(false);

        item_lineupPlayers[selectedIDx].SetSelected(true);

        if (frontCard != null && item_lineupPlayers[selectedIDx].player != null)
        {
            frontCard.Apply(item_lineupPlayers[selectedIDx].player);
            frontCard.SetConditionActive(true);
            frontCard.SetSignAnimation(false);
        }

        selectedIDx++;

        // Invoke finds the method by its name string, so renaming NextSelect would silently stop
        // the sequence after the first row.
        Invoke("NextSelect", 1f);
    }

    #region IGameStateUI
    /// <summary>
    /// The highlights and the index are reset before Apply, so each entry starts again from the
    /// first batter with no row left selected.
    /// </summary>
    public void OnEnter(StateType state)
    {
        SetActive(state);

        if (!isActive)
            return;

        selectedIDx = 0;
        if (item_lineupPlayers != null)
        {
            for (int i = 0; i < item_lineupPlayers.Length; i++)
            {
                if (item_lineupPlayers[i] != null)
                    item_lineupPlayers[i].SetSelected(false);
            }
        }

        Apply();
    }

    public void OnUpdate(StateType state)
    {

    }

    public void OnExit(StateType state)
    {

    }

    public void SetActive(StateType state)
    {
        bool isActive = false;
        switch (state)
        {
            case StateType.AttackLineupInfo:
                isActive = true;
                break;
        }

        SetActive(isActive);
    }
    #endregion
}
