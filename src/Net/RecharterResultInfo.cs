/*
 * Collects one entry per recharged card, in the order Add is called. Add stores the given recharge
 * count as the entry's oldValue.
 */
using System.Collections.Generic;

namespace Net
{
	/// <summary>Player cards recharged, each with its recharge count.</summary>
	public class RecharterResultInfo
	{
		public class Entry
		{
			public PlayerBase player;
			public int oldValue;
		}

		public List<Entry> lstResult;

		public RecharterResultInfo(int capacity)
		{
			lstResult = new List<Entry>(capacity);
		}

		public void Add(PlayerBase player, int recharter)
		{
			Entry entry = new Entry();
			entry.player = player;
			entry.oldValue = recharter;
			lstResult.Add(entry);
		}
	}
}
