using System.Collections.Generic;

namespace Versus
{
	/// <summary>
	/// Latest matches and daily rank points of a versus mode, with the rank points of the user and
	/// the last opponent.
	/// </summary>
	public class History
	{
		public List<MatchPoint> matchResultPoints { get; private set; }
		public List<DayPoint> dayPoints { get; private set; }
		public int myRankPoint { get; private set; }
		public int oppRankPoint { get; private set; }
		public bool isLoaded { get; private set; }

		public History()
		{
			matchResultPoints = new List<MatchPoint>();
			dayPoints = new List<DayPoint>();
		}

		public void Cleanup()
		{
			matchResultPoints.Clear();
			dayPoints.Clear();
			isLoaded = false;
		}

		public void AddMatchPoint(MatchPoint point) { if (point != null) matchResultPoints.Add(point); }
		public void AddDayPoint(DayPoint point) { if (point != null) dayPoints.Add(point); }

		public void OnLoadEnding(int myPoint, int oppPoint)
		{
			myRankPoint = myPoint;
			oppRankPoint = oppPoint;
			dayPoints.Sort((a, b) => a.matchDay.CompareTo(b.matchDay));
			isLoaded = true;
		}
	}
}
