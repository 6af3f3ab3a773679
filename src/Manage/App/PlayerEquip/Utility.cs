/*
 * Static helpers for equipment stats and slot display. The set-bonus functions look up EquipSetTBL
 * by set ID and piece count and add up the stat values they find. The change-value functions
 * compare those sums before and after a piece is swapped into one equipment type. GetEquipValue
 * builds the stat text shown under an item, and the remaining switches map slot indices and
 * equipment types to stats, types and icon names, falling back to Max, None or an empty string.
 */
using Manage;

namespace Manage.App.PlayerEquip {
public static class Utility
{
	/// <summary>
	/// Only set items are compared; a non-set item, a null player or a null item yields 0. The set
	/// counted on the player is the one from the piece currently worn in the same slot.
	/// </summary>
	public static int SetItemEquipChangeValue(PlayerBase player, EquipBase equip)
	{
		if(player == null || equip == null || !equip.isSetEquip ) return 0;
		
		EquipUnit equiped = player.GetEquip(equip.enum_EquipType);
		
		int curSetID = equiped.setID;
		int curSetCount = player.equipment.GetSetCount(curSetID);
		int newSetID = equip != null ? equip.setID : 0;
		
		// Example: the worn piece is from set 5 with 2 pieces on, and the new item is also set 5;
		// newSetCount is 3 and the result is GetSetOption(5,2) minus GetSetOption(5,3).
		int newSetCount = curSetID == equip.setID ? curSetCount+1 : player.equipment.GetSetCount(newSetID)+1;
		
		int curSetOption = GetSetOption(curSetID, curSetCount);
		
		if(curSetID != newSetID)
		{
			// With a different set, the old set loses a piece, so this term becomes the bonus at
			// count minus the bonus at count-1, plus the new set's bonus before it gains a piece.
			curSetOption = GetSetOption(curSetID, curSetCount) - GetSetOption(curSetID, curSetCount - 1) + GetSetOption(newSetID, newSetCount - 1);
		}
		
		// With different sets, the result works out to (bonus(old,c) − bonus(old,c−1)) −
		// (bonus(new,n) − bonus(new,n−1)), the old set's loss minus the new set's gain; a negative
		// value means the swap raises the total.
		int newSetOption = GetSetOption(newSetID, newSetCount);
		return curSetOption - newSetOption;
	}
	
	public static int SetItemUnEquipChangeValue(PlayerBase player, EquipBase equip)
	{
		if(player == null || equip == null ) return 0;
		
		EquipUnit equiped = player.GetEquip(equip.enum_EquipType);
		
		int curSetID = equiped.setID;
		int curSetCount = player.equipment.GetSetCount(curSetID);
		
		int curSetOption = GetSetOption(equip.setID, curSetCount);
		
		
		int newSetID = equip != null ? equip.setID : 0;
		
		int newSetCount = curSetID == equip.setID ? curSetCount-1 : player.equipment.GetSetCount(newSetID)+1;
		int newSetOption = GetSetOption(equip.setID, newSetCount);
		
		return 0;
	}
	
	/// <summary>
	/// Uses the count of that set the player wears now; returns 0 when the table has no entry for
	/// that set and count.
	/// </summary>
	public static int GetSetOption(PlayerBase player, int setID)
	{
		int cnt = player.equipment.GetSetCount(setID);
		EquipSetUnit setUnit = EquipSetTBL.GetSetUnit(setID, cnt);
		int addStat = 0;
		if(setUnit != null)
		{
			foreach(AddStatData addUnit in setUnit.accAddStats)
			{
				addStat += addUnit.statValue;
			}
		}
		return addStat;
	}
	
	/// <summary>
	/// Every stat in the entry is added into one integer whatever its type, so the result is a
	/// single total for comparison, not a per-stat breakdown.
	/// </summary>
	public static int GetSetOption(int setID, int setCount)
	{
		EquipSetUnit setUnit = EquipSetTBL.GetSetUnit(setID, setCount);
		int addStat = 0;
		if(setUnit != null)
		{
			foreach(AddStatData addUnit in setUnit.accAddStats)
			{
				addStat += addUnit.statValue;
			}
		}
		return addStat;
	}
	
	
	public static PlayerAddStat ConvertPlayerAddStatToIndex(int index, bool bPitcher )
	{
		switch(index)
		{
		case 0:	return bPitcher ? PlayerAddStat.P_Spirits : PlayerAddStat.B_Eye;
		case 1:	return bPitcher ? PlayerAddStat.P_Control : PlayerAddStat.B_LContact;
		case 2:	return bPitcher ? PlayerAddStat.P_Power : PlayerAddStat.B_Power;
		case 3:	return bPitcher ? PlayerAddStat.P_Recovery : PlayerAddStat.B_RContact;
		case 4: return bPitcher ? PlayerAddStat.P_Speed : PlayerAddStat.B_Throw;
		case 5:	return bPitcher ? PlayerAddStat.P_Movement : PlayerAddStat.B_Defense;
		case 6:	return bPitcher ? PlayerAddStat.P_Stamina : PlayerAddStat.B_Speed;
		}
		
		return PlayerAddStat.Max;
	}
	
	/// <summary>
	/// A null item, or one whose itemEffValue has no EquipListTBL entry, gives "--NONE--". At most
	/// three valid base stats come first, and invalid ones do not count toward that limit. Tuning
	/// stats follow without a limit, each wrapped in an NGUI color tag, and all entries are joined
	/// by "/".
	/// </summary>
	public static string GetEquipValue(EquipBase equipBase)
	{
		if(equipBase == null) return "--NONE--";
		PlayerEquipData equipData = EquipListTBL.GetData(equipBase.itemEffValue);
		if(equipData == null) return "--NONE--";
		
		System.Text.StringBuilder str = new System.Text.StringBuilder();
		int cnt = 0;
		foreach(AddStatData unit in equipData.addStat)
		{
			// Uses continue, so the loop still walks the whole list after three entries but
			// appends nothing more.
			if(!unit.isValid || cnt >= 3) continue;
			
			if(0 < str.Length)
				str.Append("/");
			
			str.Append(Manage.Utility.GetStringFormat(932127, Manage.Utility.GetAddStatName(unit.statType), unit.statValue.ToString()));
			cnt++;
		}
		
		if(equipBase.isTuning)
		{
			foreach(AddStatData unit in equipBase.tuningAddStat.listStat)
			{
				if( 0 < str.Length )
					str.Append("/");
				
				string statVlaue = Manage.Utility.GetStringFormat(932127, Manage.Utility.GetAddStatName(unit.statType), unit.statValue.ToString());
				str.Append(string.Format("[{0}]{1}[-]", ContentsColorTBL.GetHaxColor(13), statVlaue));
			}
		}
		
		return str.ToString();
	}
	
	public static EquipType ConvertEquipTypeToIndex(int index, bool bPitcher) 
	{
		switch(index)
		{
		case 0: return bPitcher ? EquipType.PitcherGlove : EquipType.BatterGlove;
		case 1: return bPitcher ? EquipType.PitcherNecklace : EquipType.BatterNecklace;
		case 2: return bPitcher ? EquipType.PitcherBubblegum : EquipType.BatterDefGlove;
		case 3: return bPitcher ? EquipType.PitcherGoggles : EquipType.BatterGoggles;
		case 4: return bPitcher ? EquipType.PitcherSpikes : EquipType.BatterSpikes;
		case 5: return bPitcher ? EquipType.PitcherRosinbag : EquipType.Bat;
		}
		
		return EquipType.None;
	}
	
	/// <summary>
	/// These names are written out per index, apart from ConvertEquipTypeToIndex and the EquipType
	/// overload, so editing one table leaves the others unchanged.
	/// </summary>
	public static string GetSlotIconName(int index, bool bPitcher)
	{
		switch(index)
		{
		case 0:	return bPitcher ? "TM_ICON_001" : "TM_ICON_001";
		case 1:	return bPitcher ? "TM_ICON_009" : "TM_ICON_004";
		case 2:	return bPitcher ? "TM_ICON_010" : "TM_ICON_002";
		case 3:	return bPitcher ? "TM_ICON_003" : "TM_ICON_003";
		case 4: return bPitcher ? "TM_ICON_005" : "TM_ICON_006";
		case 5: return bPitcher ? "TM_ICON_007" : "TM_ICON_007";
		}
		
		return string.Empty;
	}
	
	
	
	
	
	public static string GetSlotIconName(PlayerEquipData _eqBase)
	{
		int itemIconIndex = Manage.App.Utility.GetDefaultCPItemID();

		if(_eqBase != null)
		{
			return GetSlotIconName(_eqBase.enum_EquipType);
		}
		else
		{
			return string.Empty;
		}
	}

	/// <summary>
	/// Several types share an icon; any type not listed, such as None, gives an empty string.
	/// </summary>
	public static string GetSlotIconName(EquipType eqType)
	{
		switch(eqType)
		{
		case EquipType.Bat :
			return "TM_ICON_004";
			
		case EquipType.BatterGoggles :
		case EquipType.PitcherGoggles :
			return "TM_ICON_001";
			
		case EquipType.ElbowGuard :
		case EquipType.AnkleGuard :
		case EquipType.BatterGuard :
			return "TM_ICON_006";
			
		case EquipType.PitcherBubblegum :
			return "TM_ICON_009";
			
		case EquipType.BatterGlove :
		case EquipType.BatterDefGlove :
			return "TM_ICON_002";
			
		case EquipType.PitcherGlove :
			return "TM_ICON_003";
			
		case EquipType.BatterSpikes :
		case EquipType.PitcherSpikes :
			return "TM_ICON_007";
			
		case EquipType.BatterNecklace :
		case EquipType.PitcherNecklace :
			return "TM_ICON_010";
			
		case EquipType.PitcherRosinbag :
			return "TM_ICON_005";
		}
		
		return string.Empty;
	}
}

}
