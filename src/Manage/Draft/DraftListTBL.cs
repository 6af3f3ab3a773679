namespace Manage.Draft
{
	/// <summary>
	/// The draft screens' name for the draft list: lookups go to the global DraftListTBL, which
	/// loads and holds the rows.
	/// </summary>
	public static class DraftListTBL
	{
		public static DraftCreateData GetData(int uID)
		{
			return global::DraftListTBL.GetData(uID);
		}
	}
}
