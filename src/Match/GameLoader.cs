/*
 * Rebuilds a baseball match from saved state in two directions: ApplyMatchGame pushes the loaded
 * team, runner, count and situation data into a live GameManager, and ApplyMatchResult turns the
 * same data into a GameResult held by the DataManager. Callers fill the public fields first, then
 * call one of these entry points. In net mode the game side only restores players, staff skills
 * and season records. The result side builds the box score first, then per-player batting,
 * pitching and streak records by lineup slot and appearance order, then pitcher decisions and the
 * situation log. IsGameEnd judges from the loaded fields alone whether the saved game had already
 * finished.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Match
{
////////////////////////////////////////////////////////////////////////////////
// GameLoader
public class GameLoader
{
    public xTeamLoadInfo        awayTeamInfo = new xTeamLoadInfo();
    public xTeamLoadInfo        homeTeamInfo = new xTeamLoadInfo();
    /// <summary>
    /// Each base starts with player ID 0, which ApplyGameRunner treats as an empty base, so unset
    /// bases create no runner.
    /// </summary>
    public xRunnerData          runner_01base = new xRunnerData(0, 0);
    public xRunnerData          runner_02base = new xRunnerData(0, 0);
    public xRunnerData          runner_03base = new xRunnerData(0, 0);
    public xStaffSkillData      awayStaffSkill = new xStaffSkillData();
    public xStaffSkillData      homeStaffSkill = new xStaffSkillData();
    public bool                 isWatch;
    /// <summary>
    /// When true, ApplyMatchGame stops after players, staff skills and season records, and leaves
    /// records, innings, runners, situations and game state untouched.
    /// </summary>
    public bool                 isNetMode;        // on client
    public bool                 isContinue;
    public bool                 playQuick;
    public PlayType             playType;
    public int                  playInning;
    public InningType           playInningType;
    public int                  outCount;
    public int                  ballCount;
    public int                  strikeCount;
    /// <summary>
    /// The win, lose and save pitcher IDs feed both the live game recorder (ApplyGameRecord with a
    /// GameManager) and the result (ApplyGameRecord with a GameResult); 0 is the default.
    /// </summary>
    public int                  winPitcherID = 0;
    public int                  losePitcherID = 0;
    public int                  savePitcherID = 0;
    /// <summary>
    /// A null value makes both ApplyGameSituation overloads return false without changing the
    /// target.
    /// </summary>
    public GameSituation        gameSituation;

    public GameLoader() {}

    /// <summary>
    /// The order matters: player substitutions and batting order come before records, so records
    /// attach to the restored roster. ApplyGameInning clears runners before ApplyGameRunner creates
    /// them, so runners placed earlier would be wiped. The state is chosen last, after the out
    /// count and the score are in place. The return value is always true; individual step results
    /// are ignored.
    /// </summary>
    public bool ApplyMatchGame(GameManager gameMgr, bool isSimul = false)
    {
        // 게임 기록 시작
        GameRecorder.OnGameStart();
        // 선수 정보 설정 (타순 설정도 있음)
        ApplyTeamPlayer(gameMgr.awayTeam, awayTeamInfo);
        ApplyTeamPlayer(gameMgr.homeTeam, homeTeamInfo);
        // 스텝스킬 정보 설정
        ApplyStaffSkill(gameMgr.awayTeam, awayStaffSkill);
        ApplyStaffSkill(gameMgr.homeTeam, homeStaffSkill);
        // 시즌기록 설정
        ApplySeasonRecord(gameMgr.awayTeam, awayTeamInfo);
        ApplySeasonRecord(gameMgr.homeTeam, homeTeamInfo);

        if (isNetMode == false)
        {
            // 게임 기록 설정
            ApplyTeamRecord(gameMgr.awayTeam, awayTeamInfo);
            ApplyTeamRecord(gameMgr.homeTeam, homeTeamInfo);
            // 현황 설정
            ApplyGameInning(gameMgr, isSimul);
            // 주자 설정
            ApplyGameRunner(gameMgr, runner_01base, E_PLAYER_POSITION.ePP_RUNNER_1B);
            ApplyGameRunner(gameMgr, runner_02base, E_PLAYER_POSITION.ePP_RUNNER_2B);
            ApplyGameRunner(gameMgr, runner_03base, E_PLAYER_POSITION.ePP_RUNNER_3B);
            // 상황 설정
            ApplyGameSituation(gameMgr);
            // 게임 기록 설정
            ApplyGameRecord(gameMgr, 
                            winPitcherID, losePitcherID, savePitcherID, 
                            homeTeamInfo.holdCondition, awayTeamInfo.holdCondition);
            // 게임 상태 설정
            ApplyGameState(gameMgr);
        }

        Debug.Log("[LOADER] Match(...) game loading success!");
        return true;        
    }

    /// <summary>
    /// Replays the saved per-inning scores into the live GameScore, using SetInning and
    /// SetInningType as a cursor for AddScore: away runs go into top halves, home runs into bottom
    /// halves. Zero-run innings are skipped. The cursor is then moved to the inning being played,
    /// and the count and inning change are applied.
    /// </summary>
    private bool ApplyGameInning(GameManager gameMgr, bool isSimul)
    {
        GameScore   gameScore = gameMgr.gameInfo.gameScore;

        // 점수 설정
        gameScore.SetInningType(InningType.Top);
        // Example: away inningScore entries of (1, 0), (3, 2) leave only inning 3 touched, adding
        // 2 runs to the top of the 3rd.
        foreach (xInningScore inningScore in awayTeamInfo.inningScore) {
            if (0 < inningScore.score) {
                gameScore.SetInning(inningScore.inning);
                gameScore.AddScore(inningScore.score);
            }
        }
        gameScore.SetInningType(InningType.Bottom);
        foreach (xInningScore inningScore in homeTeamInfo.inningScore) {
            if (0 < inningScore.score) {
                gameScore.SetInning(inningScore.inning);
                gameScore.AddScore(inningScore.score);
            }
        }

        // 이닝 설정
        gameScore.SetInning(playInning);
        gameScore.SetInningType(playInningType);

        // 현황 정보 설정
        gameMgr.gameInfo.SetOutCount(outCount);
        gameMgr.gameInfo.SetBallCount(ballCount);
        gameMgr.gameInfo.SetStrikeCount(strikeCount);
        gameMgr.ChangeInning(playInningType, isSimul);

        // In simulation the on-field players are not rebuilt; otherwise both sides are cleared and
        // the pitcher, batter and defenders are created fresh, and the defence AI is then pointed
        // at them.
        if (isSimul == false) {
            gameMgr.attackTeam.ClearPlayer();
            gameMgr.defenseTeam.ClearPlayer();
            gameMgr.playerMgr.ClearRunner();
            gameMgr.playerMgr.CreatePitcher();
            gameMgr.playerMgr.CreateBatter();
            gameMgr.playerMgr.CreateDefender();

            // 수비 AI 정보 설정
            gameMgr.defenseAIMgr.SetDefensePlayer();
        }
        return true;
    }

    /// <summary>
    /// Applies saved stamina to players found by ID, ignoring IDs the team does not have. Then it
    /// replays each substitution in list order, so chained changes resolve as they happened. Then
    /// it sets team.pitcher's pitch count, empties the change list, and restores the batting order
    /// position.
    /// </summary>
    private bool ApplyTeamPlayer(Team team, xTeamLoadInfo teamData)
    {
        if (teamData.players != null) {
            foreach (xPlayerData data in teamData.players) {
                Player      player = team.FindPlayer(data.playerID);
                if (player != null) {
                    player.StaminaRate = data.staminaRate;
                }
            }
        }

        if (teamData.changeDatas != null) {
            foreach (xChangeData data in teamData.changeDatas) {
                team.ChangePlayer(data.outPlayerID, data.inPlayerID);
            }
        }

        team.pitcher.playerBase.pitchCount = teamData.pitchCount;
        team.changeList.Clear();

        team.SetBattingOrder(teamData.batterIndex);
        return true;
    }

    /// <summary>
    /// lastPlayer caches the previous lookup, so consecutive records for the same player ID skip
    /// the Find call. Records whose player or recorder is missing are dropped silently. The raw
    /// recordType integer is cast to the record enum of the list being read.
    /// </summary>
    private bool ApplyTeamRecord(Team team, xTeamLoadInfo teamData)
    {
        Player      lastPlayer = null;

        if (teamData.batterRecords != null) {
            foreach(xPlayerRecord data in teamData.batterRecords) {
                if (lastPlayer == null || lastPlayer.playerID != data.playerID)
                     lastPlayer = team.FindBatter(data.playerID);
                if (lastPlayer != null && lastPlayer.recorder != null)
                    lastPlayer.recorder.SetRecord((BatterRecord.Type)data.recordType, data.recordValue);
            }
        }

        if (teamData.pitcherRecords != null) {
            foreach(xPlayerRecord data in teamData.pitcherRecords) {
                if (lastPlayer == null || lastPlayer.playerID != data.playerID)
                    lastPlayer = team.FindPitcher(data.playerID);
                if (lastPlayer != null && lastPlayer.recorder != null)
                    lastPlayer.recorder.SetRecord((PitcherRecord.Type)data.recordType, data.recordValue);
            }
        }

        if (teamData.streakRecords != null) {
            foreach(xStreakRecord data in teamData.streakRecords) {
                if (lastPlayer == null || lastPlayer.playerID != data.playerID)
                    lastPlayer = team.FindPlayer(data.playerID);
                if (lastPlayer != null && lastPlayer.recorder != null)
                    lastPlayer.recorder.SetRecord((StreakRecord.Type)data.recordType, data.recordValue);
            }
        }
        return true;
    }

    /// <summary>
    /// A playerID of 0 or less means the base is empty and nothing happens. Otherwise the runner is
    /// placed and an at-bat is opened for that batter against the pitcher saved with the runner;
    /// the pitcher lookup may return null and is passed on as is.
    /// </summary>
    private bool ApplyGameRunner(GameManager gameMgr, xRunnerData data, E_PLAYER_POSITION pos)
    {
        if (0 < data.playerID) {
            gameMgr.playerMgr.CreateRunner(pos, data.playerID);

            Player      batter = gameMgr.attackTeam.FindBatter(data.playerID);
            Player      pitcher = gameMgr.defenseTeam.FindPitcher(data.pitcherID);
            if (batter != null) {
                GameRecorder.OnEnterAtBat(batter, pitcher);
            }
        }
        return true;
    }

    /// <summary>
    /// Recomputes both team recorders' records before assigning the decisions and hold conditions.
    /// Note the parameter order: home hold condition first, then away, which matches the call in
    /// ApplyMatchGame. The game keeper is reset afterwards.
    /// </summary>
    private bool ApplyGameRecord(GameManager gameMgr, 
                                int winPID, int losePID, int savePID, int homeHC, int awayHC)
    {
        if (gameMgr.gameRecorder != null) {
            TeamRecorder            teamRecorder = null;

            teamRecorder = gameMgr.gameRecorder.awayTeam;
            if (teamRecorder != null)
                teamRecorder.RefreshRecords();

            teamRecorder = gameMgr.gameRecorder.homeTeam;
            if (teamRecorder != null)
                teamRecorder.RefreshRecords();

            gameMgr.gameRecorder.ApplyPitchers(winPID, losePID, savePID, homeHC, awayHC);
        }

        if (gameMgr.gameKeeper != null) {
            gameMgr.gameKeeper.Reset();
        }
        return true;
    }
        
    /// <summary>
    /// Feeds each saved entry through Happend, so the live log keeps the saved sequence numbers and
    /// its counter moves up to the highest one. The keeper logs the situations and is then reset.
    /// </summary>
    private bool ApplyGameSituation(GameManager gameMgr)
    {
        if (gameSituation == null)
            return false;

        for (int index = 0; index < gameSituation.count; index++)
             gameMgr.gameSituation.Happend(gameSituation[index]);
        
        if (gameMgr.gameKeeper != null) {
            gameMgr.gameKeeper.LOG_GameSituations();
            gameMgr.gameKeeper.Reset();
        }
        return true;
    }

    /// <summary>
    /// Three or more outs means the half inning is over, so the state becomes ChangeInning.
    /// Otherwise a continued game resumes with GameContinue. A fresh start goes to PitchReady,
    /// except in a tutorial that is not a turn-versus game, which starts at TutorialPitcher.
    /// </summary>
    private bool ApplyGameState(GameManager gameMgr)
    {
        if (gameMgr.gameInfo.IsGameEnd()) {
            gameMgr.SetGameState(StateType.GameEnd, false);
        } else {
            if (2 < gameMgr.gameInfo.outCount) {
                gameMgr.SetGameState(StateType.ChangeInning, false);
            }
            else {
                if (gameMgr.isTurnVersus) {
                    gameMgr.SetGameState((isContinue ? StateType.GameContinue : StateType.PitchReady), false);
                } else {
                    if (gameMgr.isTutorial) {
                        gameMgr.SetGameState((isContinue ? StateType.GameContinue : StateType.TutorialPitcher), false);
                    } else {
                        gameMgr.SetGameState((isContinue ? StateType.GameContinue : StateType.PitchReady), false);
                    }
                }
            }
        }
        return true;
    }

    /// <summary>
    /// Season records are matched to players through record.subID. Records for players the team
    /// lacks, or for players without a recorder, are skipped. It returns false only when there is
    /// no season list.
    /// </summary>
    private bool ApplySeasonRecord(Team team, xTeamLoadInfo teamData)
    {
        if (teamData.seasonRecords == null)
            return false;

        foreach (IRecord record in teamData.seasonRecords) {
            Player      player = team.FindPlayer(record.subID);
            if (player != null && player.recorder != null)
                player.recorder.SetSeasonRecord(record);
        }
        return true;
    }

    /// <summary>
    /// Restores staff skill logs. A skill that is not forced and has no remaining time (currentTime
    /// 0 or less) is re-reserved. Any other skill is re-activated with its remaining time and then
    /// passed to Optimize. Example: a non-forced skill with currentTime 0 goes to OnReserve; a
    /// forced skill with currentTime 0 goes to OnAction. Null log entries and skill IDs the manager
    /// cannot find are skipped.
    /// </summary>
    private bool ApplyStaffSkill(Team team, xStaffSkillData data)
    {
        if (data == null || data.skillLogs == null)
            return false;

        for (int i=0; i < data.skillLogs.Count; i++)
        {
            if (data.skillLogs[i] == null)
                continue;

            StaffSkillInfo      staffSkill = team.sSkillMgr.Get(data.skillLogs[i].staffSkillID);            
            if (staffSkill != null) {
                if (staffSkill.isForce == false && data.skillLogs[i].currentTime <= 0) {
                    team.sSkillMgr.OnReserve(data.skillLogs[i].staffSkillID,
                                             data.skillLogs[i].ticketID,
                                             data.skillLogs[i].currentTime);

                } else {
                    team.sSkillMgr.OnAction(data.skillLogs[i].staffSkillID,
                                            data.skillLogs[i].ticketID,
                                            data.skillLogs[i].currentTime);
                    team.sSkillMgr.Optimize(staffSkill);   
                }
            }
        }
        return true;
    }

    /// <summary>
    /// Judges the end from the loaded fields without a GameManager, and never before the 9th
    /// inning. In the top half the game ends only when the home side leads after three outs; for
    /// example, inning 9, Top, away 2, home 3, outCount 3 gives true. In the bottom half, a home
    /// lead ends it at once; otherwise three outs end it unless the score is tied, and a tie goes
    /// on to extra innings.
    /// </summary>
    public bool IsGameEnd()
    {
        int     awayScore = awayTeamInfo.score;
        int     homeScore = homeTeamInfo.score;

        if (playInning < 9)
            return false;
        
        // 초일 경우
        if (playInningType == InningType.Top) {
            if (awayScore < homeScore && 2 < outCount)
                return true;
        }
        // 말일 경우
        else {
            if (awayScore < homeScore)
                return true;
            else if (2 < outCount && awayScore != homeScore)
                return true;
        }
        return false;
    }

    /// <summary>
    /// ApplyGameScore must run first: it creates gResult.gameScore, which
    /// ApplyTeamRecord(GameResult) writes hits, walks and errors into.
    /// </summary>
    public bool ApplyMatchResult(DataManager dataMgr)
    {		
        dataMgr.gameResult.Clear();
        ApplyGameScore(dataMgr.gameResult);
        ApplyTeamRecord(dataMgr.gameResult);
        ApplyGameRecord(dataMgr.gameResult);
        ApplyGameSituation(dataMgr.gameResult);
        return true;
    }

    /// <summary>
    /// Builds a new GameScore sized from inning 1 to Config.gameMaxInning. It seeds hits, balls and
    /// errors from the team info; ApplyTeamRecord later replaces these with values computed from
    /// the player records when both team totals exist. Innings with zero runs are skipped as in
    /// ApplyGameInning.
    /// </summary>
    private bool ApplyGameScore(GameResult gResult)
    {
        GameScore   gameScore = gResult.gameScore = new GameScore();

        gameScore.Reset(1, Config.gameMaxInning);
        
        // 점수 설정
        gameScore.SetInningType(InningType.Top);
        gameScore.awayRecord.hits   = awayTeamInfo.hitCount;
        gameScore.awayRecord.balls  = awayTeamInfo.ballCount;
        gameScore.awayRecord.errors = awayTeamInfo.errorCount;
        foreach (xInningScore inningScore in awayTeamInfo.inningScore) {
            if (0 < inningScore.score) {
                gameScore.SetInning(inningScore.inning);
                gameScore.AddScore(inningScore.score);
            }
        }
        gameScore.SetInningType(InningType.Bottom);
        gameScore.homeRecord.hits   = homeTeamInfo.hitCount;
        gameScore.homeRecord.balls  = homeTeamInfo.ballCount;
        gameScore.homeRecord.errors = homeTeamInfo.errorCount;
        foreach (xInningScore inningScore in homeTeamInfo.inningScore) {
            if (0 < inningScore.score) {
                gameScore.SetInning(inningScore.inning);
                gameScore.AddScore(inningScore.score);
            }
        }

        // 이닝 설정
        gameScore.SetInning(playInning);
        gameScore.SetInningType(playInningType);
        return true;
    }

    /// <summary>
    /// For each side, the hits and balls come from the team batting totals, and the errors are the
    /// sum of batting-side BError and pitching-side PError. Example: a BError total of 1 plus a
    /// PError total of 2 records 3 errors.
    /// </summary>
    private bool ApplyTeamRecord(GameResult gResult)
    {
        TeamRecord      awayTeamRecord = null;
        if (ApplyTeamRecord(out awayTeamRecord, awayTeamInfo)) {
            gResult.awayTeamRecord = awayTeamRecord;

            BatterRecord    batRecord = awayTeamRecord.GetTeamBatterRecord();
            PitcherRecord   pitRecord = awayTeamRecord.GetTeamPitcherRecord();
            if (batRecord != null && pitRecord != null) {
                gResult.gameScore.awayRecord.SetHits(batRecord.HIT);
                gResult.gameScore.awayRecord.SetBalls(batRecord.BSD);
                gResult.gameScore.awayRecord.SetErrors(
                        batRecord.GetRecord(BatterRecord.Type.BError) + pitRecord.GetRecord(PitcherRecord.Type.PError));
            }
        }

        TeamRecord      homeTeamRecord = null;
        if (ApplyTeamRecord(out homeTeamRecord, homeTeamInfo)) {
            gResult.homeTeamRecord = homeTeamRecord;

            BatterRecord    batRecord = homeTeamRecord.GetTeamBatterRecord();
            PitcherRecord   pitRecord = homeTeamRecord.GetTeamPitcherRecord();
            if (batRecord != null && pitRecord != null) {
                gResult.gameScore.homeRecord.SetHits(batRecord.HIT);
                gResult.gameScore.homeRecord.SetBalls(batRecord.BSD);
                gResult.gameScore.homeRecord.SetErrors(
                        batRecord.GetRecord(BatterRecord.Type.BError) + pitRecord.GetRecord(PitcherRecord.Type.PError));
            }
        }
        return true;
    }

    /// <summary>
    /// It always returns true, so both callers in ApplyTeamRecord(GameResult) always store the
    /// record. The TeamRecord tracks streaks only if the team info carries streak records.
    /// SetPlayerOrder must run before the loops, because GetBatter and GetPitcher select players by
    /// the batter_order and pitcher_order it assigns.
    /// </summary>
    private bool ApplyTeamRecord(out TeamRecord teamRecord, xTeamLoadInfo teamData)
    {
        teamRecord = new TeamRecord(teamData.userID, teamData.teamID, 
                                    (teamData.streakRecords != null) ? true : false);
        
        SetPlayerOrder(teamData);

        // 타석
        for (int lineup=0; lineup < 9; ++lineup) {
            int         order = 1;

            xPlayerData playerData = GetBatter(lineup, order, teamData.players);
            while (playerData != null) {
                BatterRecord    data = teamRecord.MakeBatterRecord(playerData.uniqueID, 
                                                                    playerData.playerID, teamData.teamID);
                data.SetGamePlay(lineup, order);
                data.SetBaseInfo(playerData.enchant, playerData.batter_pos, playerData.breakValue);

                playerData = GetBatter(lineup, ++order, teamData.players);
            }
        }

        // 투구
        int         refPitcherOrder = 1;
        xPlayerData refPitcherData = GetPitcher(refPitcherOrder, teamData.players);
        while (refPitcherData != null) {
            PitcherRecord   data = teamRecord.MakePitcherRecord(refPitcherData.uniqueID, 
                                                                refPitcherData.playerID, teamData.teamID);
            // Only the first pitcher by order is tagged P; everyone after is tagged RP.
            PlayerPosition  playPos = (refPitcherOrder == 1) ? PlayerPosition.P : PlayerPosition.RP;
            data.SetGamePlay(refPitcherOrder);
            data.SetBaseInfo(refPitcherData.enchant, (int)playPos, refPitcherData.breakValue);

            refPitcherData = GetPitcher(++refPitcherOrder, teamData.players); 
        }

        // 타격기록
        BatterRecord    preBatter = null;
        // batterRecords and pitcherRecords are skipped when null, as in the
        // in-game ApplyTeamRecord.
        if (teamData.batterRecords != null)
        foreach(xPlayerRecord record in teamData.batterRecords) {
            // Consecutive stat rows for the same player reuse the last record found. A row whose
            // player has no record is logged and dropped.
            if (preBatter == null || preBatter.playerUID != record.playerID)
                preBatter = teamRecord.FindBatterRecord(0, record.playerID);
            if (preBatter != null)
                preBatter.SetRecord((BatterRecord.Type)(record.recordType), record.recordValue);
            else
                Debug.LogErrorFormat("[RECORD] batter.({0}) find is failed!", record.playerID);
        }

        // 투구기록
        PitcherRecord   prePitcher = null;
        if (teamData.pitcherRecords != null)
        foreach(xPlayerRecord record in teamData.pitcherRecords) {
            if (prePitcher == null || prePitcher.playerUID != record.playerID)
                prePitcher = teamRecord.FindPitcherRecord(0, record.playerID);
            if (prePitcher != null)
                prePitcher.SetRecord((PitcherRecord.Type)record.recordType, record.recordValue);
            else
                Debug.LogErrorFormat("[RECORD] pitcher.({0}) find is failed!", record.playerID);
        }

        // 연속기록
        if (teamData.streakRecords != null) {
            // A streak record is created for every listed player before the rows are applied, so
            // rows for any listed player find their record.
            foreach (xPlayerData playerData in teamData.players) {
                teamRecord.MakeStreakRecord(playerData.uniqueID, playerData.playerID, teamData.teamID);
            }

            StreakRecord        preStreak = null;
            foreach(xStreakRecord record in teamData.streakRecords) {
                if (preStreak == null || preStreak.playerUID != record.playerID)
                    preStreak = teamRecord.FindStreakRecord(0, record.playerID);
                if (preStreak != null)
                    preStreak.SetRecord((StreakRecord.Type)record.recordType, record.recordValue);
                else
                    Debug.LogErrorFormat("[RECORD] streak.({0}) find is failed!", record.playerID);
            }
        }
        return true;
    }

    private bool ApplyGameRecord(GameResult gResult)
    {
        gResult.winPitcherUID = winPitcherID;
        gResult.losePitcherUID = losePitcherID;
        gResult.savePitcherUID = savePitcherID;
        return true;
    }

    /// <summary>
    /// With no situation log, the editor is paused and false is returned; otherwise the result
    /// shares the same GameSituation object rather than a copy.
    /// </summary>
    private bool ApplyGameSituation(GameResult gResult)
    {
        if (gameSituation == null) {
            gResult = new GameResult();
            Debug.Break();
            return false;
        }

        gResult.gameSituation = gameSituation;
        return true;
    }

    /// <summary>
    /// Marks starters with order 1: batter_idx below 9 for batters, pitcher_idx below 5 for
    /// pitchers. Then each substitution, in list order, gives the incoming player the outgoing
    /// player's slot and position and the outgoing order plus 1. It does this only if the outgoing
    /// player has an order and the incoming one has none yet. Example: a starter in slot 4 is
    /// replaced by A, then A by B, so A gets order 2 and B gets order 3, both in slot 4. With no
    /// player list, it logs, pauses the editor and returns false.
    /// </summary>
    private bool SetPlayerOrder(xTeamLoadInfo teamInfo)
    {
        if (teamInfo.players == null) {
            Debug.LogError("!!!--ERROR--!!!");
            Debug.Break();
            return false;
        }

        foreach (xPlayerData playerData in teamInfo.players) {
            if (playerData.batter_idx < 9)
                playerData.batter_order = 1;
            if (playerData.pitcher_idx < 5)
                playerData.pitcher_order = 1;
        }

        if (teamInfo.changeDatas != null) {
            foreach (xChangeData change in teamInfo.changeDatas) {
                xPlayerData     inPlayer = GetPlayer(change.inPlayerID, teamInfo.players);
                xPlayerData     outPlayer = GetPlayer(change.outPlayerID, teamInfo.players);

                if (inPlayer != null && outPlayer != null) {
                    if (0 < outPlayer.batter_order && inPlayer.batter_order == 0) {
                        inPlayer.batter_idx = outPlayer.batter_idx;
                        inPlayer.batter_pos = outPlayer.batter_pos;
                        inPlayer.batter_order = outPlayer.batter_order + 1;
                    }
                        
                    if (0 < outPlayer.pitcher_order && inPlayer.pitcher_order == 0) {
                        inPlayer.pitcher_idx = outPlayer.pitcher_idx;
                        inPlayer.pitcher_pos = outPlayer.pitcher_pos;
                        inPlayer.pitcher_order = outPlayer.pitcher_order + 1;
                    }
                }
            }
        }
        return true;
    }
        
    /// <summary>
    /// Linear scan that returns the first player with that ID, or null.
    /// </summary>
    private xPlayerData GetPlayer(int playerID, List<xPlayerData> players) {
        foreach (xPlayerData playerData in players) {
            if (playerData.playerID == playerID)
                return playerData;
        }
        return null;
    }
        
    /// <summary>
    /// Returns the first player in that lineup slot with that appearance order, or null, which ends
    /// the caller's walk of the slot.
    /// </summary>
    private xPlayerData GetBatter(int lineup, int order, List<xPlayerData> players) {
        foreach (xPlayerData playerData in players) {
            if (playerData.batter_idx == lineup && playerData.batter_order == order)
                return playerData;
        }
        return null;
    }
        
    /// <summary>
    /// Returns the first player whose pitcher_order matches, ignoring slot, or null, which ends the
    /// caller's pitcher walk.
    /// </summary>
    private xPlayerData GetPitcher(int order, List<xPlayerData> players) {
        foreach (xPlayerData playerData in players) {
            if (playerData.pitcher_order == order)
                return playerData;
        }
        return null;
    }

    public void LOG_GameInfo()
    {
    }

    public void LOG_TeamInfo()
    {
    }

    public void LOG_RunnerInfo()
    {
    }

    public void LOG_GameRecords() {
    }

    public void LOG_TeamRecords(FieldType type, xTeamLoadInfo teamData) {
    }
}
}
