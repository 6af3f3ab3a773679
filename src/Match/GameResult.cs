/*
 * Holds the outcome of one match: the box score, the situation log, both teams' records and the
 * win, lose and save pitcher IDs. It is filled either by GatherBy from a running GameManager or by
 * GameLoader from saved data. The derived properties work out scores, margins and each side's
 * deciding pitcher, and fall back to 0 when there is no score.
 */
namespace Match
{
////////////////////////////////////////////////////////////////////////////////
// GameResult
public class GameResult
{
    public GameScore            gameScore { get; set; }
    public GameSituation        gameSituation { get; set; }
    public TeamRecord           awayTeamRecord { get; set; }
    public TeamRecord           homeTeamRecord { get; set; }
    public int                  winPitcherUID { get; set; }
    public int                  losePitcherUID { get; set; }
    public int                  savePitcherUID { get; set; }

    public bool                 isValid { get { return (gameScore != null); } }
    public int                  awayScore { get { return (gameScore == null) ? 0 : gameScore.awayScore; } }
    public int                  awayDeltaScore { get { return (gameScore == null) ? 0 : gameScore.awayScore - gameScore.homeScore; } }
    /// <summary>
    /// A positive margin picks the win pitcher; a loss or a tie picks the lose pitcher. Example:
    /// away 5, home 3 gives away delta 2, so away gets winPitcherUID, while home delta -2 gives
    /// home losePitcherUID.
    /// </summary>
    public int                  awayPitcherUID { get { return 0 < awayDeltaScore ? winPitcherUID : losePitcherUID; } }
    public int                  homeScore { get { return (gameScore == null) ? 0 : gameScore.homeScore; } }
    public int                  homeDeltaScore { get { return (gameScore == null) ? 0 : gameScore.homeScore - gameScore.awayScore; } }
    public int                  homePitcherUID { get { return 0 < homeDeltaScore ? winPitcherUID : losePitcherUID; } }

    public GameResult() {}

    public void Clear()
    {
        gameScore = null;
        gameSituation = null;
        awayTeamRecord = null;
        homeTeamRecord = null;
        winPitcherUID = 0;
        losePitcherUID = 0;
        savePitcherUID = 0;
    }

    /// <summary>
    /// Clones the score and situation log so later play does not alter them, but takes the team
    /// records and pitcher IDs from the recorder as returned.
    /// </summary>
    public void GatherBy(GameManager gameMgr)
    {
        gameScore = gameMgr.gameInfo.gameScore.Clone();
        gameSituation = gameMgr.gameSituation.Clone();
        awayTeamRecord = gameMgr.gameRecorder.awayTeam.GetTeamRecord();
        homeTeamRecord = gameMgr.gameRecorder.homeTeam.GetTeamRecord();
        winPitcherUID = gameMgr.gameRecorder.winPitcherUID;
        losePitcherUID = gameMgr.gameRecorder.losePitcherUID;
        savePitcherUID = gameMgr.gameRecorder.savePitcherUID;   
    }

    /// <summary>
    /// Assigns the same object references into the target, so both results share the score, log and
    /// team records.
    /// </summary>
    public void CopyTo(GameResult gRst)
    {
        gRst.gameScore = gameScore;
        gRst.gameSituation = gameSituation;
        gRst.awayTeamRecord = awayTeamRecord;
        gRst.homeTeamRecord = homeTeamRecord;
        gRst.winPitcherUID = winPitcherUID;
        gRst.losePitcherUID = losePitcherUID;
        gRst.savePitcherUID = savePitcherUID;
    }
}
}
