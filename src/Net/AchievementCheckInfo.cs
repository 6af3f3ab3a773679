namespace Net
{
	/// <summary>Progress of one achievement pushed by the server.</summary>
	public class AchievementCheckInfo
	{
		public int uID;
		public int count;
		public int level;
	}
}
