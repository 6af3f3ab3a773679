/*
 * Holds one step mission's state: its id, progress counters, two timers and the two table rows
 * found by that id. ApplyLogin sets only the id, started flag, tables and player, while ApplyData
 * clears everything and then loads server values and starts both timers. The finish and expiry
 * checks read tblMission and the timers. Both reward methods start from the define row's base
 * enchant and level, let the mission row adjust them and list reward items, then map those items
 * to equipment slots.
 */
using System.Collections.Generic;
using UnityEngine;

public class StepMissionInfo
{
	public int uID;
	public bool isStarted;

	public int playerID;
	public int skillID;
	public int currentAchievementCount;
	public int currentRecvIndex;
	public int currentShowIndex;
	public byte isShowNewMission;

	public ExpireTimer nextTime;
	public ExpireTimer endDate;

	public StepMissionDefineDate tblDefine;
	public StepMissionDate tblMission;

	public StepMissionInfo()
	{
		Clear();
	}

	public bool isValid
	{
		get
		{
			// tblMission is not checked here, so isFinish can still throw when this is true.
			return uID > 0 && tblDefine != null;
		}
	}
	public bool isFinish
	{
		get
		{
			bool def = true;
			// Finished once the received count reaches the limit (max 5, recv 5) or, for a started
			// mission, once the end timer has expired.
			return tblMission.maxClearCount <= currentRecvIndex || (endDate.isExpire && isStarted == def);
		}
	}
	public bool isNextExpired
	{
		get
		{
			if (isFinish)
				return true;
			return nextTime.isExpire;
		}
	}

	public int FinishIndex
	{
		get
		{
			// With recv 3 and show 3 this gives 4, and with recv 3 and show 2 it gives 2.
			return currentRecvIndex == currentShowIndex ? currentShowIndex + 1 : currentShowIndex;
		}
	}

	public int nameID { get { return tblDefine != null ? tblDefine.nameID : 0; } }

	public void ApplyLogin(int _uid, bool _start)
	{
		uID = _uid;
		// Counters and timers are not reset here and keep their earlier values.
		isStarted = _start;

		tblDefine = StepMissionDefineTBL.GetData(uID);
		tblMission = StepMissionTBL.GetData(uID);

		playerID = StepMissionPlayerListTBL.GetOne(uID);
	}

	public void ApplyData(int _uid, int _pid, int _skillid, int _achievement, int _recv, int _show, byte isShowNew, int nextSecond, int endSecond)
	{
		Clear();

		uID = _uid;
		isStarted = true;

		playerID = _pid;
		skillID = _skillid;
		currentAchievementCount = _achievement;
		currentRecvIndex = _recv;
		currentShowIndex = _show;
		isShowNewMission = isShowNew;

		nextTime.Active(nextSecond);
		endDate.Active(endSecond);

		tblDefine = StepMissionDefineTBL.GetData(uID);
		tblMission = StepMissionTBL.GetData(uID);
	}

	public void Clear()
	{
		uID = 0;
		isStarted = false;

		playerID = 0;
		skillID = 0;

		currentAchievementCount = 0;
		currentRecvIndex = 0;
		currentShowIndex = 0;
		isShowNewMission = 0;

		tblDefine = null;
		tblMission = null;

		// Each Clear gives the object new timer instances.
		nextTime = new ExpireTimer();
		endDate = new ExpireTimer();
	}

	public void CalcReward(int stepIndex, bool isPitcher, int equipSlot, ref byte enchant, ref int level, ref EquipBase equip)
	{
		enchant = tblDefine.btStartEnchant;
		level = tblDefine.btStartLevel;

		List<int> reward = null;
		tblMission.MakeReward((byte)stepIndex, isPitcher, ref enchant, ref level, out reward);

		// A slot of 99 or more skips the equipment mapping, but enchant and level are still
		// updated.
		if (equipSlot < 99)
		{
			for (int i = 0; i < reward.Count; ++i)
			{
				ItemTBLData tblItem = ItemTBL.GetData(reward[i]);
				PlayerEquipData tblEquip = EquipListTBL.GetData(tblItem.itemEffectValue);
				if (tblEquip != null && tblEquip.GetEquipSlot() == equipSlot)
				{
					// An existing object is reused, and a later matching reward overwrites an
					// earlier one.
					if (equip == null)
						equip = new EquipBase(0, reward[i], 0, 0);
					else
						equip.SetEquipBase(reward[i], 0, 0);
				}
			}
		}
	}

	public void CalcRewardEx(int stepIndex, bool isPitcher, ref byte enchant, ref int level, ref EquipBase[] equips)
	{
		enchant = tblDefine.btStartEnchant;
		level = tblDefine.btStartLevel;

		List<int> reward = null;
		tblMission.MakeReward((byte)stepIndex, isPitcher, ref enchant, ref level, out reward);

		for (int i = 0; i < reward.Count; ++i)
		{
			ItemTBLData tblItem = ItemTBL.GetData(reward[i]);
			PlayerEquipData tblEquip = EquipListTBL.GetData(tblItem.itemEffectValue);
			if (tblEquip != null)
			{
				// The slot number is used directly as the array index, so a slot outside the
				// array's bounds throws.
				if (equips[tblEquip.GetEquipSlot()] == null)
					equips[tblEquip.GetEquipSlot()] = new EquipBase(0, reward[i], 0, 0);
				else
					equips[tblEquip.GetEquipSlot()].SetEquipBase(reward[i], 0, 0);
			}
		}
	}
}
