/*
 * Builds step missions from rows that each describe one step, grouping them by mission ID into a
 * StepMissionDate that keeps its steps in file order. While loading, each step gets a running
 * total of clear counts (nSumClearCount). The mission records its largest total (maxClearValue)
 * and how many steps it has (maxClearCount). CalcRecvIndex turns an achievement count into a step
 * number from those totals, FindClearCountByIndex fetches that step, and MakeReward merges the
 * rewards of every step up to a given one.
 */
using System.Collections.Generic;
using UnityEngine;

public class StepMissionDate
{
    public int stepMissionID;
    public int maxClearCount;
    public int maxClearValue;

	public List<StepReward> rewards;

    public byte CalcRecvIndex(int nAchivementCount)
    {
        // At or past the final total the mission is complete and the step count is returned; with
        // totals 3, 8 and 10, any count of 10 or more gives 3.
        if (maxClearValue <= nAchivementCount)
        {
            return (byte)maxClearCount;
        }

        // Otherwise the first step with a positive nClearCount whose total exceeds the count is
        // the one in progress. With totals 3, 8 and 10 for steps 1 to 3, a count of 5 gives step 2
        // and a count of 0 gives step 1.
        for (int i = 0; i < rewards.Count; i++)
        {
            if (rewards[i].nClearCount > 0)
            {
                if (rewards[i].nSumClearCount > nAchivementCount)
                {
                    return rewards[i].btMissionStep;
                }
            }
        }

        // 0 means no step qualified.
        return 0;
    }

    public StepReward CalcCurrentMission(int nAchivementCount)
    {
        // An index of 0 from CalcRecvIndex becomes null through FindClearCountByIndex's range
        // check.
        byte btIndex = this.CalcRecvIndex(nAchivementCount);
        return this.FindClearCountByIndex(btIndex);
    }

    public StepReward FindClearCountByIndex(byte btIndex)
    {
        // Valid steps run from 1 to maxClearCount; 0 and anything higher yield null.
        if (maxClearCount < btIndex || btIndex <= 0)
            return null;

        for (int i = 0; i < rewards.Count; i++)
        {
            if (rewards[i].btMissionStep == btIndex)
                return rewards[i];            
        }

        return null;
    }
    
    public void MakeReward(byte btLastStep, bool bPitcher, ref byte btEnchant, ref int nLevel, out List<int> listEquipID)
    {
        // Always a new list, which is empty when no step qualifies or no qualifying step has
        // equipment for this role.
        listEquipID = new List<int>();

        for (int i = 0; i < rewards.Count; i++)
        {
            // Every step up to and including btLastStep contributes, in file order.
            if (rewards[i].btMissionStep <= btLastStep)
            {
                // Enchant and level are only ever raised to the highest value among those steps,
                // so the caller's starting values act as a floor.
                if (btEnchant < rewards[i].btEnchant)
                     btEnchant = rewards[i].btEnchant;
                if (nLevel < rewards[i].btLevel)
                    nLevel = rewards[i].btLevel;


                // Only the equipment for the chosen role is collected; zero IDs are skipped and
                // repeated IDs are kept.
                if(bPitcher)
                {
                    if (rewards[i].nEquipItemID_Pitcher > 0)
                        listEquipID.Add(rewards[i].nEquipItemID_Pitcher);
                }
                else
                {
                    if (rewards[i].nEquipItemID_Batter > 0)
                        listEquipID.Add(rewards[i].nEquipItemID_Batter);                    
                }
                
            }

        }
    }
    
    public class StepReward
    {
        public byte btMissionStep;
        public int nMissionType;
        public int nameID;
        public int descID;
        public int nClearCount;
        public int nSumClearCount;
        public int nRewardItemUID;
        public int nRewardItemCount;
        public byte btEnchant;
        public byte btLevel;
        public int nEquipItemID_Batter;
        public int nEquipItemID_Pitcher;
		public int nCoolTime;

        public int click_1;
        public int click_2;

        public bool isEnchantReward
        {
            get { return btEnchant > 0 ? true : false; }
        }

        public bool isLevelReward
        {
            get { return btLevel > 0 ? true : false; }
        }

        public bool isEquipReward
        {
            // True if either role has equipment, even when the role being asked about has none.
            get { return (nEquipItemID_Batter > 0 || nEquipItemID_Pitcher > 0) ? true : false; }
        }

        public bool isItemReward
        {
            // Requires both a positive item UID and a positive count.
            get { return (nRewardItemUID > 0 && nRewardItemCount > 0) ? true : false; }
        }

        public int GetEquipItemID(bool isPitcher)
        {
            return isPitcher ? nEquipItemID_Pitcher : nEquipItemID_Batter; 
        }
    }
}

public class StepMissionTBL : Singleton<StepMissionTBL>, ITable
{
	public Dictionary<int, StepMissionDate> noData;

	public StepMissionTBL()
	{
		noData = new Dictionary<int, StepMissionDate>();
	}

    public override string ToString()
    {
        return string.Format("{0}({1})", GetType().Name, noData.Count);
    }

	public bool Initialize()
	{
		return LoadData("TBL", GetType().Name);
	}

	public void Destroy()
	{
		noData.Clear();
	}

	private bool LoadData(string path, string file)
	{
		TableReader reader = new TableReader();
		if (false == reader.Open(path, file)) { return false; }

		string[] token;
		while (reader.ReadLine(out token))
		{
			int idx = 0;

            int stepMissionID = int.Parse(token[idx++]);
            // Reuses the group that an earlier row created for this mission; the first row for an
            // ID creates the group with an empty reward list.
            StepMissionDate data = GetData(stepMissionID);
            if (null == data)
            {
                data = new StepMissionDate();
                data.stepMissionID = stepMissionID;
                data.rewards = new List<StepMissionDate.StepReward>();
                noData.Add(data.stepMissionID, data);
            }

            StepMissionDate.StepReward reward = new StepMissionDate.StepReward();
			{
                reward.btMissionStep = byte.Parse(token[idx++]);
                reward.nMissionType = int.Parse(token[idx++]);

                reward.nameID = int.Parse(token[idx++]);
                reward.descID = int.Parse(token[idx++]);
				
				reward.nClearCount = int.Parse(token[idx++]);
                // Running total: the new step's clear count plus the largest total so far, so
                // counts of 3, 5 and 2 give totals of 3, 8 and 10.
                reward.nSumClearCount = data.maxClearValue + reward.nClearCount;

                reward.nRewardItemUID = int.Parse(token[idx++]);
                reward.nRewardItemCount = int.Parse(token[idx++]);

                reward.btEnchant = byte.Parse(token[idx++]);
                reward.btLevel = byte.Parse(token[idx++]);

                reward.nEquipItemID_Batter = int.Parse(token[idx++]);
                reward.nEquipItemID_Pitcher = int.Parse(token[idx++]);

                reward.click_1 = int.Parse(token[idx++]);
                reward.click_2 = int.Parse(token[idx++]);
                reward.nCoolTime = int.Parse(token[idx++]);
            }

            if (data.maxClearValue < reward.nSumClearCount)
                data.maxClearValue = reward.nSumClearCount;

            // Counts the rows for this mission rather than reading btMissionStep;
            // FindClearCountByIndex uses this count as its upper step limit.
            data.maxClearCount++;
            data.rewards.Add(reward);
        }

		reader.Close();
		return true;
	}

	public static StepMissionDate GetData(int uID)
	{
        StepMissionDate data = null;
		if (false == Inst.noData.TryGetValue(uID, out data))
		{
			Debug.LogErrorFormat("[TBL] {0} : data({1}) is not exists!", Inst.ToString(), uID);
		}
		return data;
	}
}
