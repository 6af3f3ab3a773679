using System.Collections.Generic;

namespace Net
{
	/// <summary>
	/// A draft agent's offer: the cards offered, the ones the player keeps (protects) for a redraw,
	/// the redraws used and the time left. A card's uniqueID is its slot in the offer.
	/// </summary>
	public class DraftAgentInfo
	{
		public int reOpenCount;
		public RuleFutureData tableData;
		public ExpireTimer timer = new ExpireTimer();
		public List<PlayerBase> agentCards;
		public List<PlayerBase> protectCards;

		public DraftAgentInfo(int capacity)
		{
			agentCards = new List<PlayerBase>(capacity);
			protectCards = new List<PlayerBase>(capacity);
		}

		public int protectCount { get { return protectCards.Count; } }

		public void ApplyTimer(int remainSeconds)
		{
			timer.Active(remainSeconds);
		}

		public void ApplyCards(PlayerBase card, bool isProtected)
		{
			agentCards.Add(card);
			if (isProtected)
			{
				protectCards.Add(card);
			}
		}

		public bool IsProtected(int slotIndex)
		{
			return protectCards.Exists(card => card.uniqueID == slotIndex);
		}

		/// <summary>Protects the card in the slot, or releases it when already protected.</summary>
		public void UpdateProtect(int slotIndex)
		{
			if (protectCards.RemoveAll(card => card.uniqueID == slotIndex) > 0)
			{
				return;
			}
			PlayerBase card = agentCards.Find(c => c.uniqueID == slotIndex);
			if (card != null)
			{
				protectCards.Add(card);
			}
		}

		public int remainProtectCount()
		{
			return (tableData != null ? tableData.btProtectMaxCount : 0) - protectCount;
		}

		public bool IsEnableReOpen()
		{
			return tableData != null && reOpenCount < tableData.btReOpenMaxCount;
		}

		/// <summary>Cost of a redraw: each protected card's price plus the redraw price.</summary>
		public long totalReOpenAmount()
		{
			if (tableData == null)
			{
				return 0;
			}
			return (long)tableData.nProtectMoneyAmount * protectCount + tableData.nReOpenMoneyAmount;
		}

		/// <summary>The market value of the cards offered.</summary>
		public long GetAuctionPrice()
		{
			long total = 0;
			foreach (PlayerBase card in agentCards)
			{
				total += card.price;
			}
			return total;
		}
	}
}
