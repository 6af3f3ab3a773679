/*
 * Builds match teams for the season, home run derby and tutorial modes and registers them with a
 * match data manager. Each public builder calls a private _Build method, which looks the team up
 * in TeamListTBL and TeamGroupTBL and fills a 25-slot player array. The builder then sets the play
 * flag, user code and field side and passes the result to teamMgr.AddTeam. AI teams get newly
 * built cards from lineup tables, the user's team gets clones of the chosen roster, and tutorial
 * teams come from tutorial tables. A missing table row yields null, which the caller logs and
 * reports as false.
 */
using System;
using UnityEngine;


//==============================================
/// <summary>
/// 팀 생성
/// </summary>
//==============================================
public static class TeamFactory
{
    //==============================================
    /// <summary>
    /// AI Team Lineup 빌드
    /// </summary>
    static Match.TeamInfo _Build_AITeam(int teamID, int starter, int level, int enchant, bool isWithDH, byte breakValue)
    {
        // Needs three table rows: the team, its group for the display name, and a lineup for the
        // given DH setting. Any missing row returns null before a TeamInfo is created.
        var _teamData = TeamListTBL.GetData(teamID);
        if (_teamData == null)
            return null;

        var _groupData = TeamGroupTBL.GetData(_teamData.teamNo);
        if (_groupData == null)
            return null;

        var _lineupData = SeasonTeamLineupTBL.GetData(teamID, isWithDH);
        if (_lineupData == null)
            return null;

        var _team = new Match.TeamInfo();

        _team.teamName = Manage.Utility.GetString(_groupData.teamNameFullNo);
        _team.teamID = teamID;
        _team.teamNo = _teamData.teamNo;
        // Clamped to 0 through 11, so 15 becomes 11. The batter loop below compares this value
        // with pitcherIndex when a catcher slot has no card.
        _team.starter = Mathf.Clamp(starter, 0, 11);
        // Up to 11 pitchers and 14 batters are packed from slot 0 with no gaps, because index
        // advances only when a card is built.
        _team.players = new PlayerBase[25];

        //팀 덱
        _team.teamDeckIDs = Season.Utility.GetSeasonDifficultAITeamDeck(level);

        // 팀 유니폼
        _team.teamUniformID = 0;
        // teamUniform[0] is the away uniform and [1] the home uniform. The other builders here
        // read them the same way.
        _team.awayUniformID = _teamData.teamUniform[0];
        _team.homeUniformID = _teamData.teamUniform[1];

        int index = 0;

        // 투수
        for (int i = 0; i < 11; ++i)
        {
            // Lineup slots 0 to 4 read starting pitchers and 5 to 10 read sub pitchers, so i = 7
            // reads subPitcher[2].
            int playerID = i < 5 ? _lineupData.startingPitcher[i] : _lineupData.subPitcher[i - 5];
            // An ID of zero or below marks an empty slot and skips the table lookup.
            PlayerData tblData = 0 < playerID ? PlayerTBL.GetData(playerID) : null;
            if (tblData != null)
            {
                PlayerBase player = PlayerFactory.BuildNewCard(playerID, enchant, breakValue, 0);
                if (player != null)
                {
                    player.pitcherIndex = i;
                    player.pitcherPosition = GetPitcherPositionByLineup(i);
                    player.originCondition = ConditionState.Normal;
                    player.staminaRate = 1.0f;

                    _team.players[index++] = player;
                }
            }
        }

        // 타자
        for (int i = 0; i < 14; ++i)
        {
            // Slots 0 to 8 read the starting lineup with its table positions. Slots 9 to 13 are
            // subs and all get the DH position, so i = 11 reads subBatter[2].
            int playerID = i < 9 ? _lineupData.startingBatterLineUp[i] : _lineupData.subBatter[i - 9];
            int position = i < 9 ? _lineupData.startingBatterPosition[i] : (int)PlayerPosition.DH;
            PlayerData tblData = 0 < playerID ? PlayerTBL.GetData(playerID) : null;
            if (tblData != null)
            {
                PlayerBase player = PlayerFactory.BuildNewCard(playerID, enchant, breakValue, 0);
                if (player != null)
                {
                    player.batterIndex = i;
                    player.batterPosition = (PlayerPosition)position;
                    player.originCondition = ConditionState.Normal;
                    player.staminaRate = 1.0f;

                    _team.players[index++] = player;
                }
            }
            else if (position == (int)PlayerPosition.C)
            {
                for (int j = 0; j < _team.players.Length; ++j)
                {
                    if (_team.players[j] != null && _team.players[j].pitcherIndex == _team.starter)
                    {
                        _team.players[j].batterIndex = i;
                        _team.players[j].batterPosition = (PlayerPosition)position;
                        break;
                    }
                }
            }
        }

        // 슈퍼팀 스탯 적용
        Season.Utility.ApplyAITeamStat(_team, level);

        return _team;
    }

    //===================================================
    /// <summary>
    /// 투수라인업에따른 포지션
    /// </summary>
    internal static PlayerPosition GetPitcherPositionByLineup(int index)
    {
        // Slots 0 to 4 are starters, 5 to 9 relievers, and 10 and above closers, so 9 gives RP and
        // 10 gives CP.
        if (index < 5)
            return PlayerPosition.SP;
        else if (index < 10)
            return PlayerPosition.RP;
        else
            return PlayerPosition.CP;
    }

    //==============================================
    /// <summary>
    /// Season 모드 AI 팀 생성
    /// </summary>
    public static bool BuildSeasonAITeam(Match.DataManager dataMgr, FieldType fieldType, int teamID, int starter = 0, int level = 1, int enchant = 1, bool bPlay = false)
    {
        // Uses the team ID as the unique code as well, and leaves breakValue at its default of 0.
        return BuildSeasonAITeamEx(dataMgr, teamID, fieldType, teamID, starter, level, enchant, bPlay);
    }

    /// <summary>
    /// Season 모드 AI 팀 생성
    /// </summary>
    public static bool BuildSeasonAITeamEx(Match.DataManager dataMgr, int uniqueCode, FieldType fieldType, int teamID, int starter = 0, int level = 1, int enchant = 1, bool bPlay = false, byte breakValue = 0)
    {
        if (dataMgr == null)
        {
            Debug.LogError("[TEAM] AITeam build error!");
            return false;
        }

        // The DH setting comes from the data manager rather than a parameter, so the same team ID
        // can produce different lineups for different matches.
        var _data = _Build_AITeam(teamID, starter, level, enchant, dataMgr.isWithDH, breakValue);
        if (_data == null)
        {
            Debug.LogErrorFormat("[TEAM] AITeam build error! : {0}, {1}, {2}", dataMgr.gameMode, fieldType, teamID);
            return false;
        }

        _data.bPlay = bPlay;
        // userCode takes the caller's unique code, which BuildSeasonAITeam sets to the team ID.
        _data.userCode = uniqueCode;
        _data.fieldType = fieldType;
        _data.synergyIDs = default(Synergy.IDs);

        // The team is handed over only once every field is set, so AddTeam receives a finished
        // TeamInfo.
        dataMgr.teamMgr.AddTeam(_data);

        Debug.LogFormat("[TEAM] AITeam build success! : {0}, {1}, {2}", dataMgr.gameMode, _data.fieldType, _data.teamID);
        return true;
    }

    //==============================================
    /// <summary>
    /// Season 모드 AllStar Team Lineup 빌드
    /// </summary>
    static Match.TeamInfo _Build_AllStarTeam(Season.AllStarTeam team, int enchant, int level, byte breakValue)
    {
        // Needs only the team and group rows. The lineup comes from team.players rather than a
        // table, and the deck is left at its default.
        var _teamData = TeamListTBL.GetData(team.teamID);
        if (_teamData == null)
            return null;

        var _groupData = TeamGroupTBL.GetData(_teamData.teamNo);
        if (_groupData == null)
            return null;

        var _team = new Match.TeamInfo();

        _team.teamName = Manage.Utility.GetString(_groupData.teamNameFullNo);
        _team.teamID = team.teamID;
        _team.teamNo = _teamData.teamNo;
        // Fixed at 0 here. Pitching order comes from each entry's lineup value instead.
        _team.starter = 0;
        _team.players = new PlayerBase[25];

        _team.teamDeckIDs = default(TeamDeck.IDs);

        // 팀 유니폼
        _team.teamUniformID = 0;
        _team.awayUniformID = _teamData.teamUniform[0];
        _team.homeUniformID = _teamData.teamUniform[1];

        int index = 0;

        foreach (var p in team.players)
        {
            PlayerBase copyPlayer = null;

            // A positive uniqueID looks up one of the user's cards and uses its Clone; if the card
            // is not found, copyPlayer stays null and takes the error branch. Otherwise a new card
            // is built from playerID and given AI stats for the level.
            if (0 < p.uniqueID)
            {
                var player = Singleton<CardManager>.Inst.FindCard(p.uniqueID);
                if (player != null)
                    copyPlayer = player.Clone();
            }
            else
            {
                copyPlayer = PlayerFactory.BuildNewCard(p.playerID, enchant, breakValue, 0);
                Season.Utility.ApplyAIPlayerStat(copyPlayer, level);
            }

            if (copyPlayer != null)
            {
                copyPlayer.staminaRate = 1.0f;
                copyPlayer.conditionData.SetOriginCondition(ConditionState.Normal);

                // A pitcher gets -1 and None on the batting side, and a batter the reverse, so
                // each player fills one role only.
                if (Manage.Utility.IsPitcherPosition((PlayerPosition)p.position))
                {
                    copyPlayer.pitcherPosition = (PlayerPosition)p.position;
                    copyPlayer.pitcherIndex = p.lineup;
                    copyPlayer.batterPosition = PlayerPosition.None;
                    copyPlayer.batterIndex = -1;
                }
                else
                {
                    copyPlayer.pitcherPosition = PlayerPosition.None;
                    copyPlayer.pitcherIndex = -1;
                    copyPlayer.batterPosition = (PlayerPosition)p.position;
                    copyPlayer.batterIndex = p.lineup;
                }

                // Built players are packed from slot 0. A failed entry logs, pauses the editor and
                // leaves no gap.
                _team.players[index++] = copyPlayer;
            }
            else
            {
                Debug.LogError("!!!--ERROR--!!!");
                Debug.Break();
            }
        }

        return _team;
    }

    //==============================================
    /// <summary>
    /// Season 모드 올스타 팀 생성
    /// </summary>
    public static bool BuildSeasonAllStarTeam(Match.DataManager dataMgr, FieldType fieldType, Season.AllStarTeam team, int level, int enchant = 1, bool bPlay = false, byte breakValue = 0)
    {
        if (dataMgr == null)
        {
            Debug.LogError("[TEAM] AllStar Team build error!");
            return false;
        }

        var _data = _Build_AllStarTeam(team, enchant, level, breakValue);
        if (_data == null)
        {
            Debug.LogErrorFormat("[TEAM] AllStar Team build error! : {0}, {1}, {2}", dataMgr.gameMode, fieldType, team.teamID);
            return false;
        }

        _data.bPlay = bPlay;
        // As in BuildSeasonAITeam, the user code is the team ID.
        _data.userCode = team.teamID;
        _data.fieldType = fieldType;
        _data.synergyIDs = default(Synergy.IDs);

        dataMgr.teamMgr.AddTeam(_data);

        Debug.LogFormat("[TEAM] AllStar Team build success! : {0}, {1}, {2}", dataMgr.gameMode, _data.fieldType, _data.teamID);
        return true;
    }

    /// <summary>
    /// Clones orgPlayer and gives the clone srcPlayer's batting and pitching slots and positions,
    /// so the clone can take over srcPlayer's place in the lineup.
    /// </summary>
    static PlayerBase CloneLineupInfo(PlayerBase orgPlayer, PlayerBase srcPlayer)
    {
        var copy = orgPlayer.Clone();
        copy.batterIndex = srcPlayer.batterIndex;
        copy.batterPosition = srcPlayer.batterPosition;
        copy.pitcherIndex = srcPlayer.pitcherIndex;
        copy.pitcherPosition = srcPlayer.pitcherPosition;
        return copy;
    }

    //==============================================
    /// <summary>
    /// Season 모드 홈런 더비 팀 생성
    /// </summary>
    public static bool BuildSeasonHRDerby(Match.DataManager dataMgr, FieldType fieldType, int teamID, PlayerBase player, bool bPlay, int pitcherID, int uniformSpecID)
    {
        if (dataMgr == null)
        {
            Debug.LogError("[TEAM] HRDerby build error!");
            return false;
        }

        if (player == null)
        {
            Debug.LogErrorFormat("[TEAM] HRDerby build error! : {0}", dataMgr.gameMode);
            return false;
        }

        // Always builds the DH lineup with starter 0, whatever the data manager's isWithDH
        // setting.
        var _data = _Build_MyTeam(teamID, dataMgr.playRoster, 0, true);
        if (_data == null)
        {
            Debug.LogErrorFormat("[TEAM] AITeam build error! : {0}, {1}, {2}, {3}, {4}", dataMgr.gameMode, dataMgr.playRoster, fieldType, teamID, player.playerID);
            return false;
        }

        _data.bPlay = bPlay;
        // Fixed codes by side: 101 for home and 102 for away.
        _data.userCode = fieldType == FieldType.Home ? 101 : 102;
        _data.fieldType = fieldType;
        // Replaces the table uniforms with ones derived from uniformSpecID for each side.
        _data.teamUniformID = uniformSpecID;
        _data.awayUniformID = Manage.Utility.GetGameUniformID(FieldType.Away, uniformSpecID, teamID);
        _data.homeUniformID = Manage.Utility.GetGameUniformID(FieldType.Home, uniformSpecID, teamID);

        // 상대방 선수를 투수로 막는다.
        var _hit_pitcher = PlayerFactory.BuildNewCard(int.MaxValue, pitcherID);
        // The first player with pitcherIndex 0 is replaced by the card built from pitcherID, and
        // the new card keeps that player's lineup slot and positions.
        for (int i = 0; i < _data.players.Length; i++)
        {
            if (_data.players[i] != null && _data.players[i].pitcherIndex == 0)
            {
                _data.players[i] = CloneLineupInfo(_hit_pitcher, _data.players[i]);
                break;
            }
        }

        // #1. 선수의 Instance를 서로 바꿔서 데이터를 지정한다.
        // #2. 변경된 위치에 따라서 포지션 정보를 바꾼다.
        bool bFindPlayer = false;
        // The chosen batter replaces the roster player with the same playerNO and keeps that
        // player's lineup data.
        for (int i = 0; i < _data.players.Length; i++)
        {
            if (_data.players[i] != null && _data.players[i].playerNO == player.playerNO)
            {
                _data.players[i] = CloneLineupInfo(player, _data.players[i]);
                bFindPlayer = true;
                break;
            }
        }

        // When no roster player shares the playerNO, every player with batterIndex 0 is replaced
        // by a clone of the chosen player instead.
        if (bFindPlayer == false)
        {
            for (int i = 0; i < _data.players.Length; i++)
            {
                if (_data.players[i] != null && _data.players[i].batterIndex == 0)
                {
                    _data.players[i] = CloneLineupInfo(player, _data.players[i]);
                }
            }
        }

        dataMgr.teamMgr.AddTeam(_data);

        Debug.LogFormat("[TEAM] MyTeam build success! : {0}, {1}, {2}, {3}, {4}", dataMgr.gameMode, dataMgr.playRoster, _data.fieldType, _data.teamID, player.playerID);
        return true;
    }

    //==============================================
    public static bool BuildSeasonHRDerbyEx(Match.DataManager dataMgr, FieldType fieldType, Match.HRDerbyPlayerEx hrPlayer,
        int pitcherID, int uniformSpecID)
    {
        // Unpacks the wrapper. Its isUserCtrl flag becomes bPlay.
        return BuildSeasonHRDerby(dataMgr, fieldType, hrPlayer.player.teamID, hrPlayer.player.player, hrPlayer.isUserCtrl, pitcherID, uniformSpecID);
    }

    //==============================================
    /// <summary>
    /// MY Team Lineup 빌드
    /// </summary>
    static Match.TeamInfo _Build_MyTeam(int teamID, int playRoster, int starter, bool isWithDH)
    {
        // Needs the team row, its group row and the roster for playRoster. Any missing one returns
        // null.
        var _teamData = TeamListTBL.GetData(teamID);
        if (_teamData == null)
            return null;

        var _groupData = TeamGroupTBL.GetData(_teamData.teamNo);
        if (_groupData == null)
            return null;

        var _roster = Singleton<RosterManager>.Inst.FindRoster(playRoster);
        if (_roster == null)
            return null;

        var _team = new Match.TeamInfo();

        _team.teamName = Manage.Utility.GetString(_groupData.teamNameFullNo);
        _team.teamID = teamID;
        _team.teamNo = _teamData.teamNo;
        // Clamped to 0 through 11, so 20 becomes 11. Without DH this starter is passed to
        // GetLineupPlayers.
        _team.starter = Mathf.Clamp(starter, 0, 11);
        _team.players = new PlayerBase[25];

        // 팀 덱
        _team.teamDeckIDs = _roster.teamDeckIDs;
        _team.synergyIDs = default(Synergy.IDs);

        // 팀 유니폼
        _team.teamUniformID = 0;
        _team.awayUniformID = _teamData.teamUniform[0];
        _team.homeUniformID = _teamData.teamUniform[1];

        // 스태프
        _team.staffs = Singleton<StaffManager>.Inst.FindRoster(playRoster);

        // 선수
        var _list = isWithDH == false ? _roster.GetLineupPlayers(_team.starter) : _roster.GetLineupPlayers();
        // Players are cloned into slots 0 onward in the order GetLineupPlayers returns them.
        for (int i = 0; i < _list.Count; i++)
        {
            _team.players[i] = _list[i].Clone();
        }

        // 상시 적용되는 스킬, 특성
        Staff.Utility.ApplyStaffStat(_team);

        return _team;
    }

    //==============================================
    /// <summary>
    /// Season MY TEAM 생성
    /// </summary>
    public static bool BuildSeasonMyTeam(Match.DataManager dataMgr, FieldType fieldType, int teamID, int starter, bool bPlay)
    {
        if (dataMgr == null)
        {
            Debug.LogError("[TEAM] MyTeam build error!");
            return false;
        }

        var _data = _Build_MyTeam(teamID, dataMgr.playRoster, starter, dataMgr.isWithDH);
        if (_data == null)
        {
            Debug.LogErrorFormat("[TEAM] MyTeam build error! : {0}, {1}, {2}, {3}", dataMgr.gameMode, dataMgr.playRoster, fieldType, teamID);
            return false;
        }

        _data.bPlay = bPlay;
        // The team ID doubles as the user code. The synergy IDs keep the default value set by
        // _Build_MyTeam.
        _data.userCode = teamID;
        _data.fieldType = fieldType;

        dataMgr.teamMgr.AddTeam(_data);

        Debug.LogFormat("[TEAM] MyTeam build success! : {0}, {1}, {2}, {3}", dataMgr.gameMode, dataMgr.playRoster, _data.fieldType, _data.teamID);
        return true;
    }
    public static bool RebuildSeasonMyTeam(Match.DataManager dataMgr)
    {
        if (dataMgr == null)
        {
            Debug.LogError("[TEAM] MyTeam rebuild error!");
            return false;
        }

        // The rebuild reuses the team ID, starter, play flag, user code and field side of the
        // current user team, so only the roster contents can differ.
        var _oldTeam = dataMgr.userTeamInfo;
        if (_oldTeam == null)
        {
            Debug.LogErrorFormat("[TEAM] MyTeam rebuild error! : {0}, {1}", dataMgr.gameMode, dataMgr.playRoster);
            return false;
        }

        var _data = _Build_MyTeam(_oldTeam.teamID, dataMgr.playRoster, _oldTeam.starter, dataMgr.isWithDH);
        if (_data == null)
        {
            Debug.LogErrorFormat("[TEAM] MyTeam rebuild error! : {0}, {1}, {2}, {3}", dataMgr.gameMode, dataMgr.playRoster, _oldTeam.fieldType, _oldTeam.teamID);
            return false;
        }

        _data.bPlay = _oldTeam.bPlay;
        _data.userCode = _oldTeam.userCode;
        _data.fieldType = _oldTeam.fieldType;

        // AddTeam receives the new TeamInfo. The old object is not modified here.
        dataMgr.teamMgr.AddTeam(_data);

        Debug.LogFormat("[TEAM] MyTeam rebuild success! : {0}, {1}, {2}, {3}", dataMgr.gameMode, dataMgr.playRoster, _data.fieldType, _data.teamID);
        return true;
    }


    //==============================================
    /// <summary>
    /// MyTeam 선수 상태 갱신
    /// </summary>
    public static bool RefreshMyTeamPlayerStatus(Match.TeamInfo team)
    {
        if (team == null)
            return false;

        // For each filled slot, copies condition, stamina, recharge and training values from the
        // user's card with the same uniqueID. Players whose card is not found keep their values.
        // Returns false only for a null team.
        foreach (var p in team.players)
        {
            if (p == null)
                continue;

            var card = Manage.Utility.FindPlayerCard(p.uniqueID);
            if (card != null)
            {
                p.condition = card.condition;
                p.staminaRate = card.staminaRate;
                p.remainRecharter = card.remainRecharter;
                p.trainingEXP = card.trainingEXP;
                p.trainingPoint = card.trainingPoint;
            }
        }

        return true;
    }

//=============================================
// 튜토리얼 하드코딩
//=============================================

    //==============================================
    /// <summary>
    /// TUTORIAL MY TEAM 생성
    /// </summary>
    public static bool Build_MyTutorialTeam(Match.DataManager dataMgr, int teamID, int starter, bool isWithDH)
    {
        // Home side under player control. dataMgr must not be null, because it is used for logging
        // and AddTeam without a check.
        var _data = _Build_Team(teamID, starter, isWithDH, true);
        if (_data == null)
        {
            Debug.LogErrorFormat("[TEAM] MyTeam build error! : {0}, {1}, {2}, {3}", dataMgr.gameMode, dataMgr.playRoster, FieldType.Home, teamID);
            return false;
        }

        _data.bPlay = true;
        _data.userCode = teamID;
        _data.fieldType = FieldType.Home;

        dataMgr.teamMgr.AddTeam(_data);

        Debug.LogFormat("[TEAM] MyTeam build success! : {0}, {1}, {2}, {3}", dataMgr.gameMode, dataMgr.playRoster, _data.fieldType, _data.teamID);
        return true;
    }

    //==============================================
    /// <summary>
    /// TUTORIAL AI TEAM 생성
    /// </summary>
    public static bool Build_AITutorialTeam(Match.DataManager dataMgr, int teamID, int starter, bool isWithDH)
    {

        // Away side under AI control. Passing false makes the position stats come from set 1
        // instead of set 2.
        var _data = _Build_Team(teamID, starter, isWithDH, false);
        if (_data == null)
        {
            Debug.LogErrorFormat("[TEAM] MyTeam build error! : {0}, {1}, {2}, {3}", dataMgr.gameMode, dataMgr.playRoster, FieldType.Home, teamID);
            return false;
        }

        _data.bPlay = false;
        _data.userCode = teamID;
        _data.fieldType = FieldType.Away;

        dataMgr.teamMgr.AddTeam(_data);

        Debug.LogFormat("[TEAM] MyTeam build success! : {0}, {1}, {2}, {3}", dataMgr.gameMode, dataMgr.playRoster, _data.fieldType, _data.teamID);
        return true;
    }

    //==============================================
    /// <summary>
    /// Team Lineup 빌드
    /// </summary>
    static Match.TeamInfo _Build_Team(int teamID, int starter, bool isWithDH, bool bHome)
    {
        var _teamData = TeamListTBL.GetData(teamID);
        if (_teamData == null)
            return null;

        var _groupData = TeamGroupTBL.GetData(_teamData.teamNo);
        if (_groupData == null)
            return null;

        var team = new Match.TeamInfo();

        team.teamName = Manage.Utility.GetString(_groupData.teamNameFullNo);
        team.teamID = teamID;
        team.teamNo = _teamData.teamNo;
        // Stored without clamping, unlike the season builders. _Build_PlayerArray also uses it to
        // pick the DH slot.
        team.starter = starter;
        team.teamUniformID = 0;
        team.awayUniformID = _teamData.teamUniform[0];
        team.homeUniformID = _teamData.teamUniform[1];
        // Null when the tutorial lineup row is missing. The team is still returned in that case.
        team.players = _Build_PlayerArray(_teamData.teamNo, starter, isWithDH, bHome);

        return team;
    }

    //==============================================
    /// <summary>
    /// Player Array 빌드
    /// </summary>
    static PlayerBase[] _Build_PlayerArray(int teamNo, int starter, bool isWithDH, bool bHome)
    {
        var _listData = TutorialInGameLineupTBL.GetData(teamNo);
        if (_listData == null)
            return null;

        var _array = new PlayerBase[25];

        for (int i = 0; i < _listData.Count; ++i)
        {
            // Table entries beyond the 25 slots are ignored.
            if (_array.Length <= i)
                break;

            _array[i] = new PlayerBase(_listData[i].PlayerUID, _listData[i].PlayerUID);

            if (_listData[i].IsPitcher(isWithDH))
            {
                // Order and position come from the DH or non-DH columns of the same row. The
                // stored order starts at 1 and is decremented below, so order 1 becomes index 0.
                _array[i].pitcherIndex = isWithDH ? _listData[i].DHBattingOrder : _listData[i].BattingOrder;
                _array[i].pitcherPosition = (PlayerPosition)(isWithDH ? _listData[i].DHPosition : _listData[i].Position);
                _array[i].batterIndex = -1;
                _array[i].batterPosition = PlayerPosition.None;
                _array[i].pitcherIndex--; // 인덱스 보정

                // Position stats are looked up by side, 2 for home and 1 for away, and by the
                // position just assigned.
                var positionData = TutorialInGamePlayerPositionTBL.GetData(bHome ? 2 : 1, (int)_array[i].pitcherPosition);
                _array[i].SetPositionStat(positionData.stats);
            }
            else
            {
                _array[i].pitcherIndex = -1;
                _array[i].pitcherPosition = PlayerPosition.None;
                _array[i].batterIndex = isWithDH ? _listData[i].DHBattingOrder : _listData[i].BattingOrder;
                _array[i].batterPosition = (PlayerPosition)(isWithDH ? _listData[i].DHPosition : _listData[i].Position);
                _array[i].batterIndex--; // 인덱스 보정

                var positionData = TutorialInGamePlayerPositionTBL.GetData(bHome ? 2 : 1, (int)_array[i].batterPosition);
                _array[i].SetPositionStat(positionData.stats);
            }
        }

        // Without DH, the first non-pitcher at catcher leaves the lineup with batterIndex 14 and
        // position Max. The player in array slot 14 + starter then takes over the catcher's
        // batting order as DH. For example, with starter 2 and the catcher at batterIndex 7, slot
        // 16 gets batterIndex 7.
        if (isWithDH == false)
        {
            int ohter = -1;
            for (int i = 0; i < _array.Length; ++i)
            {
                if (_array[i].isPitcher)
                    continue;

                if (_array[i].batterPosition != PlayerPosition.C)
                    continue;

                ohter = _array[i].batterIndex;
                _array[i].batterIndex = 14;
                _array[i].batterPosition = PlayerPosition.Max;
                break;
            }

            int index = 14 + starter;
            _array[index].batterIndex = ohter;
            _array[index].batterPosition = PlayerPosition.DH;
        }

        return _array;
    }
}
