/// <summary>
/// Tracks the user's progress through one season. SeasonSetInfo carries year, level, the season's
/// own team id and event index, and SeasonInfo wraps it with series, round, match status, ranks and
/// side indexes. Start resets progress for a new season, Next queues the upcoming series and round,
/// Reset sets current and next together, and Clear returns to a zeroed SeasonEnd state. The Convert
/// methods swap between the user's team id and the season data team id, and a positive eventIndex
/// makes the season an event season with an expiry timer.
/// </summary>
public struct SeasonSetInfo
{
	public int seasonYear;
	public int seasonLevel;
	public int seasonTeamID;
	public int eventIndex;
	
	public SeasonSetInfo(int year, int level, int teamID, int evt)
	{
		this.seasonYear = year;
		this.seasonLevel = level;
		this.seasonTeamID = teamID;
		this.eventIndex = evt;
	}

	/// <summary>
	/// Returns a new value with a new level and event index, keeping year and team id.
	/// </summary>
	public static SeasonSetInfo UpdateSeasonLevel(SeasonSetInfo current, int level, int evt)
	{
		return new SeasonSetInfo(current.seasonYear, level, current.seasonTeamID, evt);
	}
}

public class SeasonInfo
{
	public SeasonSetInfo setInfo { get; private set; }
	public int seasonYear { get { return setInfo.seasonYear; } }
	public int seasonLevel { get { return setInfo.seasonLevel; } }
	public int seasonTeamID { get { return setInfo.seasonTeamID; } } //data teamid

	public int userTeamID { get; private set; }
	public SeasonSeries seriesType { get; private set; }
	public int roundNumber { get; private set; } //1 ~
	/// <summary>
	/// roundNumber is 1-based and roundIndex is its 0-based view; setting roundIndex 0 stores
	/// roundNumber 1.
	/// </summary>
	public int roundIndex { get { return this.roundNumber - 1; } private set { this.roundNumber = value + 1; } } //0 ~

	public SeasonMatchStatus matchStatus { get; private set; }

	public SeasonSeries nextSeriesType { get; private set; }
	public int nextRoundIndex { get; private set; }

	public int seriesRank { get; private set; }
	public int pennatRaceRank { get; private set; }
	public int postSeasonCase { get; private set; }
	public bool isHasPostSeason { get; private set; }
	public int hrDerbyIndex { get; private set; }
	public int allStarIndex { get; private set; }
	public int actionPoint { get; private set; }

	/// <summary>
	/// Valid only for a year strictly between 1800 and 2100, so the year 0 set by Clear reads
	/// invalid.
	/// </summary>
	public bool isValid { get { return (1800 < this.seasonYear && this.seasonYear < 2100) ? true : false; } }
	public bool isMatchPlaying { get { return (this.matchStatus == SeasonMatchStatus.Playing) ? true : false; } }
	public bool isMatchWaiting { get { return (this.matchStatus == SeasonMatchStatus.Waiting) ? true : false; } }

	/// <summary>
	/// Counts every series value numbered at or below PennantResult as part of the pennant race.
	/// </summary>
	public bool isPennantRace { get { return ((int)this.seriesType <= (int)SeasonSeries.PennantResult) ? true : false; } }
	public bool isPennantRaceResult { get { return (this.seriesType == SeasonSeries.PennantResult) ? true : false; } }
	public bool isSeasonResult { get { return (this.nextSeriesType == SeasonSeries.SeriesResult) ? true : false; } }

	/// <summary>
	/// Needs a positive level and a non-negative seriesType value; after Clear the level is 0, so
	/// this is false.
	/// </summary>
	public bool isExistSetInfo { get { return (0 < this.seasonLevel && -1 < (int)this.seriesType) ? true : false; } }
	public bool isEventSeason { get { return (0 < setInfo.eventIndex) ? true : false; } }

	private ExpireTimer eventTimer = new ExpireTimer();
	/// <summary>
	/// Non-event seasons never expire and show "--" as their remaining time.
	/// </summary>
	public bool isExpireSeason { get { if (isEventSeason) { return this.eventTimer.isExpire; } return false; } }
	public string remainTime { get { if (isEventSeason) { return Manage.Utility.ToExpireTimerStringStyle2(ref this.eventTimer); }	return "--";} }
	
	//# State
	public void Start(SeasonSetInfo sInfo)
	{
		setInfo = sInfo;
		// userTeamID is copied from Season.Utility here, so later changes there are not seen until
		// the next Start.
		userTeamID = Season.Utility.userTeamID;
		// The current series stays None until Reset; Next only changes the next-series fields.
		seriesType = SeasonSeries.None;
		roundIndex = 0;
		matchStatus = SeasonMatchStatus.Waiting;

		nextSeriesType = SeasonSeries.None;
		nextRoundIndex = 0;

		// Start leaves seriesRank, pennatRaceRank and isHasPostSeason unchanged; only Clear zeroes
		// them.
		postSeasonCase = 1;
		hrDerbyIndex = 0;
		allStarIndex = 0;
		actionPoint = 0;
	}

	public void Next(SeasonSeries type, int round)
	{
		this.nextSeriesType = type;
		this.nextRoundIndex = round;
		this.matchStatus = SeasonMatchStatus.Waiting;
	}

	public void Reset(SeasonSeries type, int round, SeasonMatchStatus status)
	{
		this.seriesType = type;
		this.roundIndex = round;
		this.matchStatus = status;
		this.nextSeriesType = type;
		this.nextRoundIndex = round;
	}

	public void Result(int sRank, int prRank, bool bPostSeason)
	{
		// Non-positive ranks are skipped so one rank can be updated without erasing the other; the
		// post-season flag is always overwritten.
		if (0 < sRank) { this.seriesRank = sRank; }
		if (0 < prRank) { this.pennatRaceRank = prRank; }
		this.isHasPostSeason = bPostSeason;
	}

	public void Result(int sRank)
	{
		if (0 < sRank) { this.seriesRank = sRank; }
	}

	public void SetPSCase(int psCase)
	{
		this.postSeasonCase = psCase;
	}

	public void SetHRDerby(int hrDerby)
	{
		this.hrDerbyIndex = hrDerby;
	}

	public void SetAllStar(int allStar)
	{
		this.allStarIndex = allStar;
	}


	public void SetActionPoint(int actionPoint)
	{
		this.actionPoint = actionPoint;
	}

	public void Clear()
	{
		setInfo = new SeasonSetInfo(0, 0, 0, 0);
		userTeamID = 0;
		// Clear uses SeasonEnd for both series fields, where Start uses None.
		seriesType = SeasonSeries.SeasonEnd;
		roundIndex = 0;
		matchStatus = SeasonMatchStatus.Waiting;

		nextSeriesType = SeasonSeries.SeasonEnd;
		nextRoundIndex = 0;

		seriesRank = 0;
		pennatRaceRank = 0;
		isHasPostSeason = false;

		hrDerbyIndex = 0;
		allStarIndex = 0;
		actionPoint = 0;
	}

	public void OnMatchStatus(SeasonMatchStatus staus)
	{
		this.matchStatus = staus;
	}

	public bool IsUserTeam(int teamID)
	{
		return (teamID == this.userTeamID) ? true : false;
	}

	public bool IsUserSeasonTeam(int teamID)
	{
		return (teamID == this.seasonTeamID) ? true : false;
	}

	public int ConvertToUserTeamID(int teamID)
	{
		// Example: with seasonTeamID 5 and userTeamID 1001, 5 maps to 1001 and any other id passes
		// through unchanged; ConvertToSeasonTeamID maps the other way.
		if (teamID == this.seasonTeamID)
		{
			return this.userTeamID;
		}

		return teamID;
	}

	public int ConvertToSeasonTeamID(int teamID)
	{
		if (teamID == this.userTeamID)
		{
			return this.seasonTeamID;
		}

		return teamID;
	}

	public void SetEventTime(int remainSeconds)
	{
		// isExpireSeason and remainTime read this timer only when eventIndex is positive.
		this.eventTimer.Active(remainSeconds);
	}



}
