using System;
using System.Collections.Generic;

/// <summary>
/// 스탭에 귀속된 스킬 정보 
/// </summary>
public class StaffSkillUnit
{
	/// <summary>
	/// 매개변수로 StaffSkillListData 를 부여.
	/// StaffSkillListData.uniqueID 는 Player TBL 기준으로 DesignerDB.inst에 가면 StaffSkillList 시트에
	/// 있는 유니크 한 키가 되고
	/// </summary>
	public StaffSkillListData tblData;

	/// <summary>
	/// 유저 UI 기준 슬롯 번호
	/// </summary>
	public int slotIndex;
}

public class StaffSkill
{
	/// <summary>
	/// 슬롯번호가 key
	/// StaffSkillUnit value
	/// </summary>
	Dictionary<int, StaffSkillUnit> dic = new Dictionary<int, StaffSkillUnit>();

	public int	maxSlot
	{
		get
		{
			return (int)StaffDefineTBL.GetData(StaffDefine.Staff_Skill_Max_Count);
		}
	}

	/// <summary>
	/// -1 marks the cached order as stale; every change to the slots resets it.
	/// </summary>
	int order_value = -1;
	public int	order
	{
		get
		{
			if(order_value == -1)
			{
				// Order is the level of the skill in slot 1; it is 0 when that slot is empty.
				StaffSkillUnit unit	= FindToSlot(1);
				order_value			= unit != null && unit.tblData != null ? unit.tblData.level : 0;
			}
			return order_value;
		}
	}
	
	public bool Add(int slotNum, int uniqueID)
	{
		StaffSkillListData skill_data = StaffSkillListTBL.GetData(uniqueID);
		if(skill_data == null) return false;
		return Add(slotNum, skill_data);
	}

	public bool Add(int slotNum, StaffSkillListData data)
	{
		if(data == null) return false;
		// Refuses when the dictionary is full, unless slotNum already exists and would only be
		// replaced.
		if(maxSlot <= dic.Count && !dic.ContainsKey(slotNum)) return false;

		Remove(slotNum);

		StaffSkillUnit unit	= new StaffSkillUnit();
		unit.tblData		= data;
		dic.Add(slotNum, unit);

		order_value			= -1;

		return true;
	}

	public bool Change(int slotNum, int uniqueID)
	{
		StaffSkillListData data	= StaffSkillListTBL.GetData(uniqueID);
		if(data == null) return false;

		StaffSkillUnit unit		= FindToSlot(slotNum);
		if(unit == null) return false;
		// Change swaps table data in place and resets the cached order.
		unit.tblData			= data;
		order_value				= -1;

		return true;
	}

	public bool Remove(int slotNum)
	{
		if(dic.ContainsKey(slotNum))
		{
			dic.Remove(slotNum);
			order_value = -1;
			return true;
		}
		return false;
	}

	public void	Clear()
	{
		dic.Clear();
		order_value = -1;
	}

	public StaffSkillUnit FindToSlot(int slotNum)
	{
		return dic.ContainsKey(slotNum) ? dic[slotNum] : null;
	}

	public StaffSkillUnit FindToID(int uniqueID)
	{
		foreach(KeyValuePair<int, StaffSkillUnit> pair in dic)
		{
			// Throws if any unit holds null tblData.
			if(pair.Value.tblData.uniqueID == uniqueID) return pair.Value;
		}
		return null;
	}
}
