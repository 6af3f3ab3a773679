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

	public TimeSpan remainTime
	{
		get
		{
			TimeSpan remain = expireTime - DateTime.Now;
			return (remain.Ticks > 0) ? remain : TimeSpan.Zero;
		}
	}

	public bool isExpire { get { return remainTime.Ticks <= 0; } }

	public double totalSeconds { get { return remainTime.TotalSeconds; } }
	public double totalMinutes { get { return remainTime.TotalMinutes; } }
	public double totalHours { get { return remainTime.TotalHours; } }
	public double totalDays { get { return remainTime.TotalDays; } }

	public int days { get { return remainTime.Days; } }
	public int hours { get { return remainTime.Hours; } }
	public int minutes { get { return remainTime.Minutes; } }
	public int seconds { get { return remainTime.Seconds; } }

	public override string ToString()
	{
		TimeSpan remain = remainTime;
		return string.Format("{0:00}:{1:00}:{2:00}", (int)remain.TotalHours, remain.Minutes, remain.Seconds);
	}
}
