/*
 * Displays the outcome of a plate appearance. Init attaches OnTurnResult to the game interface's
 * "OnTurnResult" delegate; that handler unpacks the result and the player and calls Set. Set
 * refreshes every result item and, for a strikeout in a manual or view game, shows the swinging or
 * looking marker according to gameInfo.isSwing. GetRecord builds the milestone text that each item
 * shows. Reset, run on entering PitchAndSteal, puts the items back to TurnResult.Max and hides
 * both markers, so each pitch starts with nothing shown.
 */
using UnityEngine;
using Match;

public class MatchHitResultUI : UIBase, IGameStateUI
{
    [SerializeField]
    private MatchHitResultItem[] item_Results;

    [SerializeField]
    private GameObject object_PStrike;
    [SerializeField]
    private GameObject object_Looking;
    [SerializeField]
    private Unit.StringUIs unit_Strings;

    /// <summary>
    /// Last result passed to the items; TurnResult.Max is used as the no-result value by Reset.
    /// </summary>
    TurnResult currResult { get; set; }

    GameManager gameMgr
    {
        get { return Instance.gameMgr; }
    }

    public override void Init()
    {
        base.Init();
        gameMgr.gameInterface.AttachDelegate("OnTurnResult", OnTurnResult);

        // Both strikeout markers start hidden; Set only ever turns them on, and Reset turns them
        // off again.
        if (object_PStrike != null)
            UIUtil.SetActive(object_PStrike, false);
        if (object_Looking != null)
            UIUtil.SetActive(object_Looking, false);
        SetStrings();
    }

    void SetStrings()
    {
        Unit.StringUIs.SetLabel(unit_Strings, 0, 910370);
    }

    /// <summary>
    /// Each item gets the player, the attacking team's ID, the result and the record text from
    /// GetRecord; currResult is updated only when the item array exists.
    /// </summary>
    public void Set(Player player, TurnResult res, float rec)
    {
        if (item_Results != null)
        {
            currResult = res;
            for (int i = 0; i < item_Results.Length; i++)
            {
                if (item_Results[i] != null)
                {
                    item_Results[i].SetActive(false);
                    item_Results[i].Set(player, gameMgr.attackTeam.teamInfo.teamID);
                    item_Results[i].SetActive(res);
                    item_Results[i].SetRecord(GetRecord(player, res));
                }
            }
        }

        // 루킹 스트라이크인가?
        if (res == TurnResult.StrikeOut)
        {
            // Markers appear only in manual or view games: isSwing true shows object_PStrike and
            // false shows object_Looking. Set never hides a marker, so clearing them depends on
            // Reset.
            if (gameMgr.isManualGame || gameMgr.isViewGame)
            {
                if (gameMgr.gameInfo.isSwing)
                {
                    if (object_PStrike != null)
                        UIUtil.SetActive(object_PStrike, true);
                }
                else
                {
                    if (object_Looking != null)
                        UIUtil.SetActive(object_Looking, true);
                }
            }
        }
    }

    public void Reset()
    {
        if (item_Results != null)
        {
            currResult = TurnResult.Max;
            for (int i = 0; i < item_Results.Length; i++)
            {
                if (item_Results[i] != null)
                {
                    item_Results[i].SetActive(currResult);
                }
            }
        }

        if (object_PStrike != null)
            UIUtil.SetActive(object_PStrike, false);
        if (object_Looking != null)
            UIUtil.SetActive(object_Looking, false);
    }

    /// <summary>
    /// args[0] must hold a boxed TurnResult and args[1] a Player; a second element that is not a
    /// Player becomes null, which makes GetRecord return no record text.
    /// </summary>
    public void OnTurnResult(object[] args)
    {
        if (args == null)
        {
            Debug.LogErrorFormat("[ TURN RESULT ] NOT Parameter !! ");
            return;
        }

        TurnResult result = (TurnResult)args[0];
        Player player = args[1] as Player;
        float rec = 0;
        Set(player, result, rec);
    }

    /// <summary>
    /// Returns milestone text built from the player's stored count plus one, or null for a null
    /// player, for results not listed, for home runs in network or club occupy games, for steals in
    /// network, all-star or club occupy games, and in every turn-versus game.
    /// </summary>
    string GetRecord(Player player, TurnResult res)
    {
        if (player == null)
            return null;

        string format = null;

        switch (res)
        {
            case TurnResult.Homerun:
            case TurnResult.Grandslam:
                if (gameMgr.isNetworkGame)
                    break;
                if (gameMgr.isClubOccupy)
                    break;
                // A batter with 2 stored home runs gets string 910083 formatted with 3; Grandslam
                // uses the same home-run count.
                int homerun = player.recorder.totalRecord.GetRecord(BatterRecord.Type.Homerun);
                format = Manage.Utility.GetStringFormat(910083, homerun + 1);
                break;
            case TurnResult.StrikeOut:
                // The strikeout count is read from the pitcher record of the same player object
                // passed in, not from the batter record.
                int strikeOut = player.recorder.pitcherRecord.GetRecord(PitcherRecord.Type.PStrikeOut);
                format = Manage.Utility.GetStringFormat(910084, strikeOut + 1);
                break;
            case TurnResult.Safe:
                if ((gameMgr.isNetworkGame) || (gameMgr.isAllStar) || (gameMgr.isClubOccupy))
                    break;
                int steal = player.recorder.totalRecord.GetRecord(BatterRecord.Type.StealSuccess);
                format = Manage.Utility.GetStringFormat(910085, steal + 1);
                break;
        }

        // Turn-versus overrides every case above, so no record text is shown in that mode.
        if (gameMgr.isTurnVersus)
            format = null;

        return format;
    }

    #region IGameStateUI
    /// <summary>
    /// Reset runs only when PitchAndSteal is entered, clearing the previous result before the next
    /// pitch.
    /// </summary>
    public void OnEnter(StateType state)
    {
        SetActive(state);

        if (!isActive)
            return;

        switch (state)
        {
            case StateType.PitchAndSteal:
                Reset();
                break;
        }
    }

    public void OnUpdate(StateType state)
    {

    }

    public void OnExit(StateType state)
    {

    }

    /// <summary>
    /// TurnEnd keeps the current visibility by reading base.isActive, so a result already on screen
    /// stays up through TurnEnd and a hidden panel stays hidden.
    /// </summary>
    public void SetActive(StateType state)
    {
        bool isActive = false;
        switch (state)
        {
            case StateType.Hit:
            case StateType.ThrowEnd:
            case StateType.Hold:
            case StateType.Control:
            case StateType.ControlEnd:
            case StateType.HomeRun:
            case StateType.PitchAndSteal:
                isActive = true;
                break;
            case StateType.TurnEnd:
                isActive = base.isActive;
                break;
        }

        SetActive(isActive);
    }
    #endregion
}
