namespace TeamDeck
{
	/// <summary>
	/// The team deck chosen for a roster: one TeamDeckTBL row id per group (year, team, player
	/// kind, enchant); 0 means no deck of that group.
	/// </summary>
	public struct IDs
	{
		public int yearID;
		public int teamID;
		public int kindID;
		public int enchantID;

		public IDs(int yearID, int teamID, int kindID, int enchantID)
		{
			this.yearID = yearID;
			this.teamID = teamID;
			this.kindID = kindID;
			this.enchantID = enchantID;
		}

		public bool isYearValid { get { return 0 < yearID; } }
		public bool isTeamValid { get { return 0 < teamID; } }
		public bool isKindValid { get { return 0 < kindID; } }
		public bool isEnchantValid { get { return 0 < enchantID; } }
		public bool isValid { get { return isYearValid || isTeamValid || isKindValid || isEnchantValid; } }

		public void SetDeckID(GroupType type, int id)
		{
			switch (type)
			{
				case GroupType.Year: yearID = id; break;
				case GroupType.Team: teamID = id; break;
				case GroupType.PlayerKind: kindID = id; break;
				case GroupType.Enchant: enchantID = id; break;
			}
		}

		public void SetDeckID(TeamDeckData data)
		{
			if (null != data) SetDeckID(data.groupType, data.uID);
		}

		/// <summary>
		/// Takes the next id of a packet that sends the four in group order (year, team, kind,
		/// enchant): each call shifts the ids one group down, so four calls leave them in order.
		/// </summary>
		public void SetDeckID(int id)
		{
			yearID = teamID; teamID = kindID; kindID = enchantID; enchantID = id;
		}

		/// <summary>Bonus of every deck in force, indexed by the row's statType.</summary>
		public int[] GetTotalStatsArray()
		{
			int[] stats = new int[(int)UnitEnum.PlayerStat.Max + 1];
			foreach (int id in new[] { yearID, teamID, kindID, enchantID })
			{
				TeamDeckData data = 0 < id ? TeamDeckTBL.GetData(id) : null;
				if (null != data && 0 <= data.statType && data.statType < stats.Length) stats[data.statType] += data.statValue;
			}
			return stats;
		}
	}
}
