namespace TurnVersus
{
	/// <summary>
	/// Turn versus helpers.
	/// </summary>
	public static class Utility
	{
		/// <summary>
		/// The real-player records of a side of a loaded turn match are built as in club matches.
		/// </summary>
		public static bool BuildRealPlayerRecords(Match.DataManager dataMgr, FieldType field)
		{
			return Club.Utility.BuildRealPlayerRecords(dataMgr, field);
		}
	}
}
