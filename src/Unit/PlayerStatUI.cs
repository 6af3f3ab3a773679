using System;
using UnityEngine;

namespace Unit
{
	using UnitEnum;

	/// <summary>One row of PlayerStatUI: which stat it shows and its labels.</summary>
	[Serializable]
	public class PlayerStatRow
	{
		public PlayerStat statType = 0;
		public UILabel label_StatValue = null;
		public UILabel label_StatName = null;
	}

	/// <summary>Rows of player stats; SetType picks the stat of a row (a row past the last is added
	/// with its labels), Apply shows a card's values.</summary>
	public class PlayerStatUI : UIBase
	{
		public PlayerStatRow[] stats = new PlayerStatRow[0];

		private PlayerStatRow Row(int index)
		{
			if (index < 0) return null;
			if (stats.Length <= index)
			{
				int old = stats.Length;
				Array.Resize(ref stats, index + 1);
				for (int i = old; i < stats.Length; ++i) stats[i] = new PlayerStatRow { label_StatValue = NewLabel("label_StatValue"), label_StatName = NewLabel("label_StatName") };
			}
			return stats[index];
		}

		/// <summary>A label of a row the code asks for past the rows there are.</summary>
		private UILabel NewLabel(string name)
		{
			GameObject go = new GameObject(name);
			go.transform.parent = transform;
			return go.AddComponent<UILabel>();
		}

		public void SetType(int index, PlayerStat type)
		{
			PlayerStatRow row = Row(index);
			if (null == row) return;
			row.statType = type;
			UIUtil.SetLabel(row.label_StatName, Manage.Utility.GetStatName(type));
		}

		public void SetActive(int index, bool active)
		{
			PlayerStatRow row = Row(index);
			if (null == row) return;
			UIUtil.SetActive(row.label_StatValue, active);
			UIUtil.SetActive(row.label_StatName, active);
		}

		public void Apply(PlayerBase player) { Apply(player, new Bit32Flag(uint.MaxValue)); }

		/// <summary>parts selects the stat sources shown (see PlayerBase.GetStat(type, parts)).</summary>
		public void Apply(PlayerBase player, Bit32Flag parts)
		{
			foreach (PlayerStatRow row in stats)
			{
				if (null == row) continue;
				string text = "-";
				if (null != player && PlayerStat.None != row.statType)
				{
					int value = row.statType == PlayerStat.B_Contact ? player.GetContactStat() : player.GetStat(ToAddStat(row.statType), parts);
					text = value.ToString();
				}
				UIUtil.SetLabel(row.label_StatValue, text);
			}
		}

		public static PlayerAddStat ToAddStat(PlayerStat stat)
		{
			PlayerAddStat result;
			return Enum.TryParse(stat.ToString(), out result) ? result : PlayerAddStat.Max;
		}
	}
}
