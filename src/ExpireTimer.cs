using System;

/// <summary>
/// Counts down to a moment set by Active(seconds from now), on the wall clock. A value type, as
/// its holders use it: fields of this type are armed in place without being assigned (Club
/// OccupyTimer, GoodsManager.MileageResetTimer, PlayerDraftManager, ...), passed by ref, and the
/// default value (DateTime.MinValue) counts as expired.
/// </summary>
public struct ExpireTimer
{
	DateTime expireTime;

	public void Active(double remainSeconds)
	{
		expireTime = DateTime.Now.AddSeconds(remainSeconds);
	}

	/// <summary>Negative once expired: how long ago (PlayerDraftManager orders two expired timers by it).</summary>
	public TimeSpan remainTime { get { return expireTime - DateTime.Now; } }

	public bool isExpire { get { return remainTime.Ticks <= 0; } }

	/// <summary>The time left, zero once expired (what the countdowns show).</summary>
	TimeSpan left { get { TimeSpan remain = remainTime; return (remain.Ticks > 0) ? remain : TimeSpan.Zero; } }

	public double totalSeconds { get { return left.TotalSeconds; } }
	public double totalMinutes { get { return left.TotalMinutes; } }
	public double totalHours { get { return left.TotalHours; } }
	public double totalDays { get { return left.TotalDays; } }

	public int days { get { return left.Days; } }
	public int hours { get { return left.Hours; } }
	public int minutes { get { return left.Minutes; } }
	public int seconds { get { return left.Seconds; } }

	public override string ToString()
	{
		TimeSpan remain = left;
		return string.Format("{0:00}:{1:00}:{2:00}", (int)remain.TotalHours, remain.Minutes, remain.Seconds);
	}
}
