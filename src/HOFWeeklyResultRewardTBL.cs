/*
 * Loads the weekly HOF reward rows into a list. Each row gives a type, an inclusive rank range and
 * a reward. GetReward returns the Reward of the first row whose type and range match.
 */
using UnityEngine;
using System.Collections.Generic;

public class HOFWeeklyResultRewardData
{
    public int	Type;
    public int	MinRank;
    public int	MaxRank;
    public int	RewardItem;
    public int	Reward;
}

public class HOFWeeklyResultRewardTBL : Singleton<HOFWeeklyResultRewardTBL>, ITable 
{
    /// <summary>
    /// This list is public, so outside code can read or change the loaded rows directly.
    /// </summary>
    public List<HOFWeeklyResultRewardData>	lstData = new List<HOFWeeklyResultRewardData>();

    public override string ToString()
    {
        return string.Format("HOFWeeklyResultRewardTBL({0})", this.lstData.Count);
    }

    public virtual bool Initialize()
    {
        string		path	= "TBL";
        string		file	= "HOFWeeklyResultRewardTBL";
        return this.LoadData(path, file);
    }

    public virtual void Destroy() { lstData.Clear(); }

    virtual protected bool LoadData(string path, string file)
    {
        TableReader tb = new TableReader();
        if (!tb.Open(path, file, false))
            return false;

        // Rows are appended without clearing, so Destroy should run before a reload.
        string[] field;
        while (tb.ReadLine(out field))
        {
            HOFWeeklyResultRewardData data = new HOFWeeklyResultRewardData();

            int n			= 0;
            data.Type		= int.Parse(field[n++]);
            data.MinRank	= int.Parse(field[n++]);
            data.MaxRank	= int.Parse(field[n++]);
            data.RewardItem = int.Parse(field[n++]);
            data.Reward		= int.Parse(field[n++]);

            lstData.Add(data);
        }
        tb.Close();
        return true;
    }

    private bool TryGetData(int type, int rank, out HOFWeeklyResultRewardData data)
    {
        for (int i = 0; i < lstData.Count; ++i)
        {
            // Both ends of the range are inclusive, and rows are checked in file order. With rows
            // for type 1 covering ranks 1–3 and 4–10, rank 3 matches the first row and rank 11
            // matches none.
            if (type == lstData[i].Type && rank >= lstData[i].MinRank && rank <= lstData[i].MaxRank)
            {
                data = lstData[i];
                return true;
            }
        }

        data = null;

        return false;
    }

    static public int GetReward(int type, int rank)
    {
        HOFWeeklyResultRewardData data = null;

        if (Singleton<HOFWeeklyResultRewardTBL>.Inst.TryGetData(type, rank, out data) == false)
        {
            // A miss returns 0, which callers cannot tell apart from a row whose Reward is 0.
            // RewardItem is never returned here.
            return 0;
        }

        return data.Reward;
    }
}
