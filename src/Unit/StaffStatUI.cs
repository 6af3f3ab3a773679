/*
 * Shows staff stat bonuses. Each StaffStat pairs one PlayerStat type with a value label and a name
 * label found by child name. StaffStatUI builds its list by searching its own children for objects
 * named after the stat types, then fans Apply, lookup, type changes and visibility out to those
 * entries. With no staff record, every entry shows "-".
 */
using UnityEngine;

namespace Unit
{
	using UnitEnum;

	//=====================================================================
	[System.Serializable]
	public class StaffStat
	{
		public PlayerStat	statType		= 0;
		public UILabel		label_StatValue	= null;
		public UILabel		label_StatName	= null;

		public void FindUIs(Transform root)
		{
			// The labels must be children named exactly "Label_StatValue" and "Label_StatName"
			// under the stat's root.
			label_StatValue = GameObjectUtil.FindChildComponentByName<UILabel>(root, "Label_StatValue");
			label_StatName = GameObjectUtil.FindChildComponentByName<UILabel>(root, "Label_StatName");
		}

		public void Apply(StaffBase stBase)
		{
			// The name comes from statType alone. The value gets a "+" prefix, so a bonus of 12
			// shows "+12".
			int stValue = GetStatValue(stBase);
			SetStatName(stValue);
			SetStatValue(stValue);
		}

		private void SetStatName(int value)
		{
			UIUtil.SetLabel(label_StatName, Manage.Utility.GetStatName(statType));
		}

		private void SetStatValue(int value)
		{
			UIUtil.SetLabel(label_StatValue, string.Format("+{0}", value.ToString()));
		}

		public int GetStatValue(StaffBase stBase)
		{
			int value = 0;
			// Each stat type maps to the same-named PlayerAddStat entry. B_Contact is instead
			// computed by stat.GetContact(). A null record or any type not listed gives 0.
			switch(statType)
			{
			case PlayerStat.P_Stamina:		value = null == stBase ? 0 : stBase.stat[PlayerAddStat.P_Stamina];			break;
			case PlayerStat.P_Recovery:		value = null == stBase ? 0 : stBase.stat[PlayerAddStat.P_Recovery];			break;
			case PlayerStat.P_Spirits:		value = null == stBase ? 0 : stBase.stat[PlayerAddStat.P_Spirits];			break;
			case PlayerStat.P_Control:		value = null == stBase ? 0 : stBase.stat[PlayerAddStat.P_Control];			break;
			case PlayerStat.P_Speed:		value = null == stBase ? 0 : stBase.stat[PlayerAddStat.P_Speed];			break;
			case PlayerStat.P_Movement:		value = null == stBase ? 0 : stBase.stat[PlayerAddStat.P_Movement];			break;
			case PlayerStat.P_Power:		value = null == stBase ? 0 : stBase.stat[PlayerAddStat.P_Power];			break;
			case PlayerStat.B_LContact:		value = null == stBase ? 0 : stBase.stat[PlayerAddStat.B_LContact];			break;
			case PlayerStat.B_RContact:		value = null == stBase ? 0 : stBase.stat[PlayerAddStat.B_RContact];			break;
			case PlayerStat.B_Power:		value = null == stBase ? 0 : stBase.stat[PlayerAddStat.B_Power];			break;
			case PlayerStat.B_Throw:		value = null == stBase ? 0 : stBase.stat[PlayerAddStat.B_Throw];			break;
			case PlayerStat.B_Speed:		value = null == stBase ? 0 : stBase.stat[PlayerAddStat.B_Speed];			break;
			case PlayerStat.B_Defense:		value = null == stBase ? 0 : stBase.stat[PlayerAddStat.B_Defense];			break;
			case PlayerStat.B_Eye:			value = null == stBase ? 0 : stBase.stat[PlayerAddStat.B_Eye];				break;
			case PlayerStat.B_Contact:		value = null == stBase ? 0 : stBase.stat.GetContact();						break;
			}
			return value;
		}

		public void SetType(PlayerStat statType)
		{
			this.statType = statType;
		}

		public void SetActive(bool bActive)
		{
			UIUtil.SetActive(label_StatValue, bActive);
			UIUtil.SetActive(label_StatName, bActive);
		}

		public void Reset()
		{
			UIUtil.SetLabel(label_StatValue, "-");
			UIUtil.SetLabel(label_StatName, "-");
		}
	}

	//####################################################################
	// STAFF STAT UI
	//####################################################################
	public class StaffStatUI : UIBase
	{
		public StaffStat[] stats		= null;

		public void FindUIs()
		{
			stats = null;
			// Walks the enum from P_Power up to underlying value 15. stats is reset first, so
			// calling FindUIs again rebuilds the list instead of appending to it.
			for(PlayerStat statType = PlayerStat.P_Power; (int)statType < 16; ++statType)
			{
				AddUIs(statType);
			}
		}

		public void AddUIs(PlayerStat statType)
		{
			// The child GameObject must carry the enum name; stat types with no such child are
			// skipped, so stats holds only the stats found, in search order.
			GameObject statObject = GameObjectUtil.FindChildByName(gameObject, statType.ToString());
			if(null != statObject)
			{
				if(null == stats || 0 == stats.Length)
				{
					stats = new StaffStat[1];
				}
				else
				{
					// The array grows by one slot for each stat found. Calling AddUIs directly
					// appends even when that type is already present.
					System.Array.Resize(ref stats, stats.Length + 1);
				}

				stats[stats.Length - 1] = new StaffStat();
				stats[stats.Length - 1].SetType(statType);
				stats[stats.Length - 1].FindUIs(statObject.transform);
			}
		}

		public void Apply(StaffBase stBase)
		{
			if(null == stats || 0 >= stats.Length)
			{
				return;
			}

			if(null == stBase)
			{
				// A null record resets every entry to "-" instead of showing zero bonuses.
				for(int i = 0 ; i < stats.Length; ++i)
				{
					stats[i].Reset();
				}
			}
			else
			{
				for(int i = 0 ; i < stats.Length; ++i)
				{
					stats[i].Apply(stBase);
				}
			}
		}

		public StaffStat GetStaffStat(PlayerStat statType)
		{
			if(null == stats || 0 >= stats.Length)
			{
				return null;
			}

			for(int i = 0 ; i < stats.Length; ++i)
			{
				// Returns the first entry with a matching type, or null when none matches.
				if(stats[i].statType == statType)
				{
					return stats[i];
				}
			}
			return null;
		}

		public void SetType(int index, PlayerStat statType)
		{
			if(null == stats || 0 >= stats.Length)
			{
				return;
			}

			// Indexes at or past the end of stats are ignored.
			if(index < stats.Length)
			{
				stats[index].SetType(statType);
			}
		}

		public void SetActive(int index, bool bActive)
		{
			if(null == stats || 0 >= stats.Length)
			{
				return;
			}

			if(index < stats.Length)
			{
				stats[index].SetActive(bActive);
			}
		}
	}
}
