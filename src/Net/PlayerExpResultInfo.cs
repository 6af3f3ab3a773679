using System.Collections.Generic;

namespace Net
{
	/// <summary>Experience items used on a player card, and the card's training experience and points after.</summary>
	public class PlayerExpResultInfo
	{
		public class UseItem
		{
			public ItemData itemData;
			public int useCount;
		}

		public PlayerBase player;
		public List<UseItem> useItems;

		public PlayerExpResultInfo(PlayerBase player, int capacity)
		{
			this.player = player;
			useItems = new List<UseItem>(capacity);
		}

		public void AddUseItem(ItemData item, int useCount)
		{
			UseItem use = new UseItem();
			use.itemData = item;
			use.useCount = useCount;
			useItems.Add(use);
		}

		public void SetExpData(int exp, int statPoint)
		{
			player.trainingEXP = exp;
			player.trainingPoint = statPoint;
		}
	}
}
