using System.Collections.Generic;

namespace Net
{
	/// <summary>
	/// One step of a draft pack: the candidate cards offered for the slot and the cards obtained so
	/// far. The draft is over once no candidate is offered.
	/// </summary>
	public class DraftSelectInfo
	{
		public int selectSlot;
		public int openItemID;
		public int selectCount;
		public int openItemCount;
		public List<PlayerBase> selectCards;
		public List<PlayerBase> obtainCards;
		public List<bool> starCards = new List<bool>();
		public List<byte> slots = new List<byte>();
		public List<byte> pickTypes = new List<byte>();

		public DraftSelectInfo(int capacity)
		{
			selectCards = new List<PlayerBase>(capacity);
			obtainCards = new List<PlayerBase>(capacity);
		}

		public void AddList(bool isStar, byte slot, byte pickType, PlayerBase card)
		{
			starCards.Add(isStar);
			slots.Add(slot);
			pickTypes.Add(pickType);
			selectCards.Add(card);
		}

		public bool isEnd { get { return selectCards.Count == 0; } }
		public bool isValid { get { return openItemID > 0 && (selectCards.Count > 0 || obtainCards.Count > 0); } }
	}
}
