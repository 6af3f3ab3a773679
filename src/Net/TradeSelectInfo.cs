namespace Net
{
	/// <summary>
	/// Player and overall rating used to show a trade option.
	/// </summary>
	public class TradeSelectInfo
	{
		#region var
		public int									playerID;			// 초상화로 쓰이는 선수
		public int									overall;			// 선수 종합력


		#endregion
	}
}
