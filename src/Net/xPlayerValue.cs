namespace Net
{
	/// <summary>A player id with one stat value, as sent in match notices.</summary>
	public class xPlayerValue
	{
		public int playerID;
		public int statValue;
	}
}
