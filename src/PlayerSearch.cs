/*
 * Searches the static player table by name, year, kind, team and position. On first use, Action
 * builds one PlayerInfo per table row, giving joker-kind players team 0, and sorts them newest
 * year first, then by team. Each search returns the matching player IDs as a deferred LINQ query
 * over that shared list. PlayerInfo caches name hashes lazily; Refresh clears those caches, and
 * Cleanup empties the list so the next Action rebuilds it.
 */
using System;
using System.Collections.Generic;
using System.Linq;

public class PlayerSearch : Singleton<PlayerSearch>
{
	List<PlayerInfo> lstPlayer = new List<PlayerInfo>(PlayerTBL.GetCount());

	public class PlayerInfo
	{
		private PlayerData _data;
		private int _name;
		private int _fullName;
		private int _firstName;
		private int _lastName;
		private int _team;

		public PlayerInfo(PlayerData data, int team)
		{
			_data = data;
			_name = 0;
			_fullName = 0;
			_firstName = 0;
			_lastName = 0;
			_team = team;
		}

		public PlayerData player		{ get { return _data; } }
		public int playerID				{ get { return _data.playerID; } }

		/// <summary>
		/// The hash is computed on first read and cached, with 0 meaning not yet computed, so a
		/// name whose hash is 0 is rehashed on every read.
		/// </summary>
		public int nameNO
		{
			get
			{
				if (0 == _name)
				{
					_name = _data.nameData.GetHashCode();
				}
				return _name;
			}
		}

		public int fullNameNO
		{
			get
			{
				if (0 == _fullName)
				{
					_fullName = _data.fullNameData.GetHashCode();
				}
				return _fullName;
			}
		}

		public int firstNameNO
		{
			get
			{
				if (0 == _firstName)
				{
					_firstName = _data.firstNameData.GetHashCode();
				}
				return _firstName;
			}
		}

		public int lastNameNO
		{
			get
			{
				if (0 == _lastName)
				{
					_lastName = _data.lastNameData.GetHashCode();
				}
				return _lastName;
			}
		}

		public int year		{ get { return _data.year; } }
		public int kind		{ get { return _data.kind; } }
		public int team		{ get { return _team; } }
		public int position { get { return _data.mainPosition; } }

		public void Reset()
		{
			_name = 0;
			_fullName = 0;
			_firstName = 0;
			_lastName = 0;
		}

		/// <summary>
		/// A nonzero filter hash must equal one of the four name hashes, and each name field whose
		/// hash matches must also equal the filter text after lowercasing, which guards against
		/// hash collisions. A year of 0 or less, a kind of 0, and empty team or position lists each
		/// match anything. A player with team 0 or below skips the team check.
		/// </summary>
		public bool Filtering(Filter filter)
		{
			if (0 != filter.nameNo)
			{
				if (filter.nameNo != nameNO && filter.nameNo != fullNameNO 
				&& filter.nameNo != firstNameNO && filter.nameNo != lastNameNO)
				{
					return false;
				}
				if (filter.nameNo == nameNO && filter.name != _data.name.ToLower())
				{
					return false;
				}
				if (filter.nameNo == fullNameNO && filter.name != _data.fullName.ToLower())
				{
					return false;
				}
				if (filter.nameNo == firstNameNO && filter.name != _data.firstName.ToLower())
				{
					return false;
				}
				if (filter.nameNo == lastNameNO && filter.name != _data.lastName.ToLower())
				{
					return false;
				}
			}

			if (0 < filter.year && year != filter.year)
			{
				return false;
			}

			if (0 != filter.kind && kind != filter.kind)
			{
				return false;
			}

			if (0 < team && false == filter.IsTeam(team))
			{
				return false;
			}

			if (false == filter.IsPosition(position))
			{
				return false;
			}

			return true;
		}

		/// <summary>
		/// Orders by year descending, then by team ascending: a 2020 player precedes a 2019 one,
		/// and within one year team 3 precedes team 5.
		/// </summary>
		public static int Sort(PlayerInfo left, PlayerInfo right)
		{
			int result = CompareByYear(left, right);

			if (0 == result)
			{
				result = CompareByTeam(left, right);
			}

			return result;
		}

		private static int CompareByYear(PlayerInfo left, PlayerInfo right)
		{
			if (left.year > right.year)
			{
				return -1;
			}
			else if (left.year < right.year)
			{
				return 1;
			}

			return 0;
		}

		private static int CompareByTeam(PlayerInfo left, PlayerInfo right)
		{
			if (left.team > right.team)
			{
				return 1;
			}
			else if (left.team < right.team)
			{
				return -1;
			}

			return 0;
		}
	}

	public class Filter
	{
		public string name;
		public int nameNo;
		public int kind;
		public int year;
		public List<int> lstTeam;
		public List<int> lstPos;

		public Filter(string _name, int _kind, int _year, List<int> _lstTeam, List<int> _lstPos)
		{
			// A null or empty name leaves nameNo at 0, which Filtering treats as no name
			// condition. Otherwise the name is lowercased before hashing, so the text comparisons
			// in Filtering are case-insensitive.
			if (true == String.IsNullOrEmpty(_name))
			{
				name = string.Empty;
				nameNo = 0;
			}
			else
			{
				name = _name.ToLower();
				nameNo = name.GetHashCode();
			}
			kind = _kind;
			year = _year;
			lstTeam = _lstTeam;
			lstPos = _lstPos;
		}

		public bool IsTeam(int teamNO)
		{
			if (null == lstTeam || 0 >= lstTeam.Count)
			{
				return true;
			}

			foreach (int team in lstTeam)
			{
				if (team == teamNO)
				{
					return true;
				}
			}

			return false;
		}

		public bool IsPosition(int pos)
		{
			if (null == lstPos || 0 >= lstPos.Count)
			{
				return true;
			}

			foreach (int position in lstPos)
			{
				if (position == pos)
				{
					return true;
				}
			}

			return false;
		}
	}

	public static bool Action(PlayerSearch.Filter filter, out IEnumerable<int> _res)
	{
		if (false == Singleton<PlayerSearch>.Inst.isValid)
		{
			Singleton<PlayerSearch>.Inst.Setting();
		}

		// The query is deferred: Count() below runs the filter once, and each later enumeration of
		// _res filters the current list again.
		_res = Singleton<PlayerSearch>.Inst.lstPlayer.Where(it => it.Filtering(filter)).Select(it => it.playerID);

		return null != _res && 0 < _res.Count() ? true : false;
	}

	public static void Refresh()
	{
		var enumerator = Singleton<PlayerSearch>.Inst.lstPlayer.GetEnumerator();
		while (enumerator.MoveNext())
		{
			var player = enumerator.Current;
			player.Reset();
		}
	}

	public static void Cleanup()
	{
		Singleton<PlayerSearch>.Inst.lstPlayer.Clear();
	}

	private bool isValid
	{
		get
		{
			return (null != lstPlayer && 0 < lstPlayer.Count) ? true : false;
		}
	}

	private void Setting()
	{
		PlayerDefineKindData kindData = null;
		var playerContainer = PlayerTBL.GetPlayerDataList();

		var playerContainerEnumerator = playerContainer.GetEnumerator();
		while (playerContainerEnumerator.MoveNext())
		{
			var playerKV = playerContainerEnumerator.Current;
			var player = playerKV.Value;
			int team = player.teamNo;

			// Reuses the previous kind row while consecutive players share a kind, and looks it up
			// only when the kind changes.
			if (null == kindData || kindData.kindID != player.kind)
			{
				kindData = PlayerDefineKindTBL.GetKindData(player.kind);
			}
			// Joker-kind players get team 0, so team filters never exclude them.
			if (null != kindData && kindData.isTeamJoker)
			{
				team = 0;
			}

			lstPlayer.Add(new PlayerInfo(player, team));
		}

		if (null != lstPlayer && 0 < lstPlayer.Count)
		{
			lstPlayer.Sort(PlayerInfo.Sort);
		}
	}
}
