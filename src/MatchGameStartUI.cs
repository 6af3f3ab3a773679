/*
 * Shows the pre-match introduction screen. On Init, two serialized TeamInfo blocks fill their
 * widgets from the away team and the home team, and the stadium label is set from the stadium data
 * found for the set info's stadium ID. Each widget is optional and skipped when it is not
 * assigned. The panel can be shown only in the MatchInfo state, and even then it stays hidden for
 * a continued turn-versus game or when gameMgr.isHomerun is set. OnUpdate and OnExit do nothing.
 */
using UnityEngine;
using Match;
using System;

public class MatchGameStartUI : UIBase, IGameStateUI
{
    /// <summary>
    /// Serializable so each side's widgets can be assigned in the Inspector; the struct reads
    /// managers through Instance instead of keeping its own references.
    /// </summary>
    [Serializable]
    public struct TeamInfo
    {
        public Unit.TeamInfoUI unit_teamInfo;

        public UILabel label_ModeInfo;

        public UISprite sprite_VersusRank;
        public UISprite sprite_VersusRank_S;

        private DataManager dataMgr
        {
            get { return Instance.dataMgr; }
        }
        private GameManager gameMgr
        {
            get { return Instance.gameMgr; }
        }

        /// <summary>
        /// Fills one side's header, mode text and versus rank emblem for the given team; the team
        /// must be non-null when unit_teamInfo is set.
        /// </summary>
        public void Apply(GameMode gameMode, Team team)
        {
            if (unit_teamInfo != null)
            {
                unit_teamInfo.Apply(team.teamInfo, false);
                unit_teamInfo.SetTeamSubColorFromTeamID(team.teamInfo.teamID, 0.4f);
            }

            if (label_ModeInfo != null)
            {
                // The label is hidden first, so it stays hidden when there is no game mode info or
                // the game is an all-star game.
                UIUtil.SetActive(label_ModeInfo, false);

                if (dataMgr.gameModeInfo != null && gameMgr.isAllStar == false)
                {
                    UIUtil.SetActive(label_ModeInfo, true);
                    // GetValueString gets true for the away team and false for the home team, so
                    // each side shows its own mode value.
                    UIUtil.SetLabel(label_ModeInfo, dataMgr.gameModeInfo.GetValueString(team == Instance.gameMgr.awayTeam));
                }
            }

            if (sprite_VersusRank != null)
            {
                // The emblem is hidden first and shown only when the mode is Versus, the versus
                // mode info exists and the rank table has a matching row.
                UIUtil.SetActive(sprite_VersusRank, false);

                if (GameMode.Versus == gameMode)
                {
                    VersusModeInfo _VersusModeInfo = dataMgr.GetGameModeInfo<VersusModeInfo>();
                    if (_VersusModeInfo != null)
                    {
                        bool bIsAwayTeam = team == Instance.gameMgr.awayTeam;
                        // The team is matched to a side by reference, so any team that is not
                        // gameMgr.awayTeam reads the home value.
                        var versusValue = bIsAwayTeam == true ? _VersusModeInfo.awayValue : _VersusModeInfo.homeValue ;
                        VersusUserGroupPointData _VersusUserGroupPointData = VersusUserGroupPointTBL.GetData(_VersusModeInfo.modeType, versusValue);
                        if (_VersusUserGroupPointData != null)
                        {
                            UIUtil.SetActive(sprite_VersusRank, true);
                            Manage.Utility.SetGradeEmblemAtlas(sprite_VersusRank, _VersusUserGroupPointData.classIcon, UnitEnum.IconSize.IconSize_64);
                            Manage.Utility.SetGradeEmblemAtlas(sprite_VersusRank_S, _VersusUserGroupPointData.classMark_S, UnitEnum.IconSize.IconSize_64);
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Two copies of the same widget block, one per side, filled in the same way by Apply.
    /// </summary>
    [SerializeField]
    private TeamInfo ui_AwayTeam;
    [SerializeField]
    private TeamInfo ui_HomeTeam;

    [SerializeField]
    private UILabel label_StadiumName;

    GameManager gameMgr
    {
        get { return Instance.gameMgr; }
    }
    DataManager dataMgr
    {
        get { return Instance.dataMgr; }
    }

    public override void Init()
    {
        base.Init();

        ui_AwayTeam.Apply(dataMgr.gameMode, gameMgr.awayTeam);
        ui_HomeTeam.Apply(dataMgr.gameMode, gameMgr.homeTeam);

        if (label_StadiumName != null)
        {
            StadiumData stadiumData = Manage.Utility.GetStadiumData(dataMgr.setInfo.stadiumID);
            if (stadiumData != null)
            {
                // When no stadium data is found, the label keeps whatever text it already had.
                UIUtil.SetLabel(label_StadiumName, stadiumData.name, null);
            }
        }
    }

    public override void Clear()
    {
        base.Clear();
    }

    public void OnEnter(StateType state)
    {
        SetActive(state);
    }
    public void OnUpdate(StateType state)
    {
    }
    public void OnExit(StateType state)
    {
    }

    /// <summary>
    /// Only MatchInfo can show the panel; the two later checks can then hide it, so either
    /// condition alone is enough to keep it hidden.
    /// </summary>
    public void SetActive(StateType state)
    {
        bool isActive = false;
        switch (state)
        {
            case StateType.MatchInfo:
                {
                    isActive = true;

                    if (gameMgr.isTurnVersus && dataMgr.isContinuGame)
                        isActive = false;

                    if (gameMgr.isHomerun)
                        isActive = false;
                }
                break;
        }

        SetActive(isActive);
    }
}
