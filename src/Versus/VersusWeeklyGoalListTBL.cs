/*
 * Loads weekly goal rows from the "VersusWeeklyGoalListTBL" table into a singleton that indexes
 * each row by uID and also groups rows by goal type. LoadData parses each row's columns in a fixed
 * order, builds a GoalTerms from the value, enum and count columns, and passes the row to AddData.
 * AddData carries the previous row's type and list between calls through ref parameters.
 * lstGoalType records each type once, in the order it first appears, and TryGetRandom draws from
 * that pool. GoalTerms decides whether a reported number meets a goal.
 */
using System.Collections.Generic;
using System.Linq;

namespace Versus
{
    public class GoalTerms
    {
        public GoalTerms(bool _less, int _value, int _count)
        {
            less = _less;
            value = _value;
            count = _count;
        }

        public bool less { get; private set; }
        public int value { get; private set; }
        public int count { get; private set; }

        /// <summary>
        /// When less is true, val passes if it is at most value; otherwise val must be at least
        /// value. For example, with value 3 and less true, 2 passes and 4 fails; with less false, 4
        /// passes and 2 fails.
        /// </summary>
        public bool IsSatisfyValue(int val)
        {
            if (less == true)
            {
                return ((value >= val) ? true : false);
            }
            else
            {
                return ((value <= val) ? true : false);
            }
        }

        /// <summary>
        /// Passes once cnt reaches count; for example, count 5 is met by 5 or any higher number.
        /// </summary>
        public bool IsSatisfyCount(int cnt)
        {
            return ((count <= cnt) ? true : false);
        }

        /// <summary>
        /// A positive count switches the check to IsSatisfyCount, so the argument is read as a
        /// count. With count 0 or below, the argument is compared against value instead.
        /// </summary>
        public bool IsSatisfy(int val)
        {
            return ((0 < count) ? IsSatisfyCount(val) : IsSatisfyValue(val));
        }
    }
}

public class VersusWeeklyGoalData
{
	public int uID;
    public int goalTarget;
    public Versus.GoalType goalType;
    public Versus.GoalTerms goalTerms;
	public string goalDesc;
	public int rewardGold;
}

public class VersusWeeklyGoalListTBL : Singleton<VersusWeeklyGoalListTBL>, ITable
{
	/// <summary>
	/// Every row keyed by uID. Dictionary.Add throws on a repeated uID, which stops the load.
	/// </summary>
	Dictionary<int, VersusWeeklyGoalData> dicData;
	/// <summary>
	/// Rows grouped by goalType, in file order within each group.
	/// </summary>
	Dictionary<Versus.GoalType, List<VersusWeeklyGoalData>> dicDataList;
	/// <summary>
	/// Each goal type once, in the order it first appears. TryGetRandom shuffles this pool.
	/// </summary>
	List<Versus.GoalType> lstGoalType;

	public VersusWeeklyGoalListTBL()
	{
        dicData = new Dictionary<int, VersusWeeklyGoalData>();
        dicDataList = new Dictionary<Versus.GoalType, List<VersusWeeklyGoalData>>();
        lstGoalType = new List<Versus.GoalType>();
	}

	public string ToString()
	{
		return System.String.Format("{0}({1},{2})", GetType(), dicData.Count, dicDataList.Count);
	}

	public bool Initialize()
	{
		return LoadData("TBL", "VersusWeeklyGoalListTBL");
	}

	public void Destroy()
	{
		dicData.Clear();
        dicDataList.Clear();
        lstGoalType.Clear();
	}

	//===============================================
    bool LoadData(string path, string file)
    {
        TableReader tr = new TableReader();
        if (tr.Open(path, file) == false) return false;

        // The first row always does a lookup because lstData starts null, whatever lstKey holds.
        Versus.GoalType lstKey = (Versus.GoalType)(-1);
        List<VersusWeeklyGoalData> lstData = null;
        string[] str;
        while (tr.ReadLine(out str))
        {
            VersusWeeklyGoalData data = new VersusWeeklyGoalData();

            int i = 0;
            data.uID = System.Int32.Parse(str[i++]);
            data.goalTarget = System.Int32.Parse(str[i++]);
            data.goalType = (Versus.GoalType)System.Int32.Parse(str[i++]);
            int goalValue = System.Int32.Parse(str[i++]);
            int goalEnum = System.Int32.Parse(str[i++]);
            int goalCount = System.Int32.Parse(str[i++]);
            // A goalEnum of 2 or more makes less true, giving an at-most check. For example, enum
            // 1 gives an at-least check and enum 2 gives an at-most check.
            data.goalTerms = new Versus.GoalTerms((goalEnum >= 2) ? true : false, goalValue, goalCount);
            data.goalDesc = str[i++];
            data.rewardGold = System.Int32.Parse(str[i++]);

            AddData(data, ref lstKey, ref lstData);
        }

        tr.Close();
        return true;
    }

    void AddData(VersusWeeklyGoalData data, ref Versus.GoalType lstType, ref List<VersusWeeklyGoalData> lstData)
    {
        dicData.Add(data.uID, data);

        // Only a change of type from the previous row triggers a lookup. A type that comes back
        // after other types still joins its existing list through TryGetValue.
        if (lstData == null || lstType != data.goalType)
        {
            lstType = data.goalType;

            if (dicDataList.TryGetValue(lstType, out lstData) == false)
            {
                lstData = new List<VersusWeeklyGoalData>();

                lstGoalType.Add(lstType);					
                dicDataList.Add(lstType, lstData);
            }
        }

        lstData.Add(data);
    }

    bool TryGetRandom(int count, out List<VersusWeeklyGoalData> goalList)
    {
        goalList = new List<VersusWeeklyGoalData>();

        // Ordering by a fresh Guid shuffles the types, and Take(count) keeps at most count of
        // them. Because only one goal is drawn per type, no two returned goals share a type.
        List<Versus.GoalType> shuffleList = lstGoalType.OrderBy(arg => System.Guid.NewGuid()).Take(count).ToList();
        foreach (Versus.GoalType type in shuffleList)
        {
            List<VersusWeeklyGoalData> lstData;
            if (dicDataList.TryGetValue(type, out lstData) &&
                0 < lstData.Count)
            {
                // The integer overload of UnityEngine.Random.Range excludes its upper bound, so
                // the index runs from 0 to Count - 1.
                int randomIndex = UnityEngine.Random.Range(0, lstData.Count);
                goalList.Add(lstData[randomIndex]);
            }
        }

        // Returns true only when every requested slot was filled. For example, with 3 types and
        // count 5, three goals come back and the result is false.
        return (goalList.Count == count) ? true : false;
    }

	/// <summary>
	/// After logging, returns null when uID is not loaded.
	/// </summary>
	public static VersusWeeklyGoalData GetData(int uID)
	{
        VersusWeeklyGoalData data = null;
        if (Singleton<VersusWeeklyGoalListTBL>.Inst.dicData.TryGetValue(uID, out data) == false)
		{
            UnityEngine.Debug.LogErrorFormat("[TBL] {0} : goal({1}) is not exists!", Singleton<VersusWeeklyGoalListTBL>.Inst.ToString(), uID);
		}
		return data;
	}

    /// <summary>
    /// When fewer goals than requested were found, the shorter list is still returned after the
    /// error is logged.
    /// </summary>
    public static List<VersusWeeklyGoalData> GetRandomGoals(int count)
    {
        List<VersusWeeklyGoalData> goalList = null;
        if (Singleton<VersusWeeklyGoalListTBL>.Inst.TryGetRandom(count, out goalList) == false)
        {
            UnityEngine.Debug.LogErrorFormat("[TBL] {0} : goal random count({1}/{2}) is error!", Singleton<VersusWeeklyGoalListTBL>.Inst.ToString(), goalList.Count, count);
        }

        return goalList;
    }
}
