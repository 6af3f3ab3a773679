using System.Collections.Generic;

namespace Net
{
	/// <summary>Cards obtained by opening a card pack.</summary>
	public class CardOpenInfo
	{
		public int openItemID;
		public List<PlayerBase> obtainCards;

		public CardOpenInfo(int capacity)
		{
			obtainCards = new List<PlayerBase>(capacity);
		}

		public bool isValid { get { return obtainCards.Count > 0; } }
	}
}
