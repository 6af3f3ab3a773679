/// <summary>
/// Result of one season match as the match end reply gives it: win, lose or draw, how long it
/// was played and the reward.
/// </summary>
public class SeasonMatchResult
{
	public byte result;
	public Match.GameReward rewardInfo;
	public System.TimeSpan playTime { get; private set; }
	public System.TimeSpan loadTime { get; private set; }

	public void SetPlayTime(double playSeconds, double loadSeconds)
	{
		playTime = System.TimeSpan.FromSeconds(playSeconds);
		loadTime = System.TimeSpan.FromSeconds(loadSeconds);
	}
}
