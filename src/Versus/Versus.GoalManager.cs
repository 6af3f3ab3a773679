using System.Collections.Generic;

namespace Versus
{
	/// <summary>
	/// The weekly goals of a versus mode, at most maxCount of them.
	/// </summary>
	public class GoalManager
	{
		public GoalManager(int count)
		{
			maxCount = count;
			goals = new List<GoalInfo>(count);
		}

		public int maxCount { get; private set; }
		public List<GoalInfo> goals { get; private set; }

		public void Add(GoalInfo info)
		{
			if (info != null && goals.Count < maxCount) goals.Add(info);
		}

		public void Cleanup() { goals.Clear(); }
	}
}
