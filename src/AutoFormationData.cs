/// <summary>
/// A row of the automatic defense formation table: the situation it fits (score margin as
/// the user's team sees it, inning, count, runners and their speed, the batter's speed, power
/// and side) and the formation group it moves the fielders to.
/// </summary>
public class AutoFormationData
{
	public int		uID;
	public int		formationGroupID;
	public bool		isAutoIcon;
	public int		scoreMin, scoreMax;
	public int		inningMin, inningMax;
	public int		outCountMin, outCountMax;
	public int		strikeCountMin, strikeCountMax;
	public int		ballCountMin, ballCountMax;
	// 1 = the formation fits this runner state
	public int		runnerEmpty, runner1B, runner2B, runner3B, runner1B2B, runner1B3B, runner2B3B, runnerFull;
	public float	runner1BSpeedMin, runner1BSpeedMax;
	public float	runner2BSpeedMin, runner2BSpeedMax;
	public float	runner3BSpeedMin, runner3BSpeedMax;
	public float	hitterSpeedMin, hitterSpeedMax;
	public float	hitterPowerMin, hitterPowerMax;
	/// <summary>0 any batter, 1 left-handed, 2 right-handed.</summary>
	public int		HitType;
}
