/*
 * Indexes season creation settings in two dictionaries: normal entries keyed by difficulty and
 * event entries keyed by a hash of difficulty and event index. It also records whether a new
 * season level is open and at which level. Adding an entry replaces any entry with the same key,
 * and GetSeasonCreateInfo picks the dictionary by whether evtIndex is positive.
 */
using System.Collections.Generic;

namespace Season
{
	public class CreateInfo
	{
		public CreateInfo()
		{
			this.lstCreateInfo = new Dictionary<int, CreateBaseInfo>();
			this.lstEventInfo = new Dictionary<int, CreateBaseInfo>();

			this.isNewSeasonOpen = false;
			this.btNewSeasonLevel = 0;
		}

		public Dictionary<int, CreateBaseInfo> lstCreateInfo { get; private set; }
		public Dictionary<int, CreateBaseInfo> lstEventInfo { get; private set; }
		public bool isNewSeasonOpen { get; private set; }
		public byte btNewSeasonLevel { get; private set; }
		


		//##################################################################################
		public void Clear()
		{
			this.lstCreateInfo.Clear();
			this.lstEventInfo.Clear();

			this.isNewSeasonOpen = false;
			this.btNewSeasonLevel = 0;
		}

		/// <summary>
		/// A CreateEventInfo held in a CreateBaseInfo variable binds to this overload at compile
		/// time and is stored by difficulty alone.
		/// </summary>
		public void AddCreateInfo(CreateBaseInfo info)
		{
			// Removing first makes a duplicate difficulty replace the old entry instead of
			// throwing from Add.
			if (this.lstCreateInfo.ContainsKey(info.difficult))
			{
				this.lstCreateInfo.Remove(info.difficult);
			}

			this.lstCreateInfo.Add(info.difficult, info);
		}

		/// <summary>
		/// Chosen only when the argument's static type is CreateEventInfo; replaces any event with
		/// the same level and event index.
		/// </summary>
		public void AddCreateInfo(CreateEventInfo info)
		{
			if (this.lstEventInfo.ContainsKey(MakeHash(info)))
			{
				this.lstEventInfo.Remove(MakeHash(info));
			}
			
			this.lstEventInfo.Add(MakeHash(info), info);
		}

		public void SetNewSeasonOpenState(bool isNewSeasonOpen, byte level)
		{
			this.isNewSeasonOpen = isNewSeasonOpen;
			this.btNewSeasonLevel = level;
		}

		//##################################################################################
		private int MakeHash(CreateEventInfo info)
		{
			return MakeHash(info.difficult, info.evtIndex);
		}

		private int MakeHash(int level, int evtIndex)
		{
			// Example: level 3 and event 12 give 300012; keys stay distinct only while evtIndex is
			// below 100000.
			return (level * 100000) + evtIndex;
		}

		public CreateBaseInfo GetSeasonCreateInfo(int level, int evtIndex = 0)
		{
			CreateBaseInfo findInfo = null;
			// A zero or negative evtIndex looks up by level alone; a miss in either dictionary
			// leaves findInfo null.
			if (0 < evtIndex)
			{
				this.lstEventInfo.TryGetValue(MakeHash(level, evtIndex), out findInfo);
			}
			else
			{
				this.lstCreateInfo.TryGetValue(level, out findInfo);
			}
			
			return findInfo;
		}
	}
}
