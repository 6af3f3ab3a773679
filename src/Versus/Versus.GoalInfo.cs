namespace Versus
{
	/// <summary>
	/// A weekly goal with the value the user reached and whether the server counted it as done.
	/// </summary>
	public class GoalInfo
	{
		public GoalInfo(int goalID, int value, bool success)
		{
			goalData = VersusWeeklyGoalListTBL.GetData(goalID);
			userValue = value;
			isSatisfy = success;
		}

		public VersusWeeklyGoalData goalData { get; private set; }
		public int userValue { get; private set; }
		public bool isSatisfy { get; private set; }

		/// <summary>
		/// Checks the goal again against the value reached.
		/// </summary>
		public void Refresh(VersusInfo vInfo)
		{
			if (goalData == null || goalData.goalTerms == null) return;
			isSatisfy = isSatisfy || goalData.goalTerms.IsSatisfyValue(userValue);
		}
	}
}
