/*
 * Holds a list of extra stats attached to an equipment item. SetStat replaces the list with one
 * stat. AddStat appends one. Apply replaces the list with a whole batch. Every path skips entries
 * whose isValid is false. Copy builds new AddStatData values from each entry's type and value,
 * while Clone passes the existing entries through AddStat.
 */
using System.Collections.Generic;

// -------------------------------------------------------------------------------
// 선수 튜닝
// -------------------------------------------------------------------------------
public class EquipTuning
{
    public EquipTuning()
    {
        listStat = new List<AddStatData>();
    }

    public List<AddStatData> listStat { get; private set; }

    public bool isTuning
    {
        get
        {
            // Tuned means at least one valid stat is stored.
            return (0 < listStat.Count) ? true : false;
        }
    }

    public static EquipTuning Copy(EquipTuning copyBase)
    {
        EquipTuning resultValue = new EquipTuning();

        for (int idx = 0; idx < copyBase.listStat.Count; ++idx)
        {
            resultValue.listStat.Add(new AddStatData(copyBase.listStat[idx].statType, copyBase.listStat[idx].statValue));
        }

        return resultValue;
    }

    public EquipTuning Clone()
    {
        EquipTuning resultValue = new EquipTuning();

        if ((listStat != null) && (0 < listStat.Count))
        {
            foreach (var stat in listStat)
            {
                resultValue.AddStat(stat);
            }
        }

        return resultValue;
    }

    public void Clear()
    {
        listStat.Clear();
    }

    public void Apply(params AddStatData[] tuningStat)
    {
        // Clearing first makes this a full replacement; an empty argument list leaves no tuning.
        Clear();

        for (int idx = 0; idx < tuningStat.Length; ++idx)
        {
            if(tuningStat[idx].isValid == true)
            {
                listStat.Add(tuningStat[idx]);
            }
        }
    }


    public void SetStat(PlayerAddStat statType, int statValue)
    {
        // PlayerAddStat values are converted before the shared path; the int overload below casts
        // straight to AddStatType.
        SetStat(AddStatData.ConvertToPlayerAddStat(statType), statValue);
    }

    public void SetStat(int statType, int statValue)
    {
        SetStat((AddStatType)statType, statValue);
    }

    public void SetStat(AddStatType statType, int statValue)
    {
        SetStat(new AddStatData(statType, statValue));
    }

    public void SetStat(AddStatData tuningStat)
    {
        // Cleared even when the new stat is invalid, so an invalid stat removes all tuning.
        Clear();

        if (tuningStat.isValid == true)
        {
            listStat.Add(tuningStat);
        }
    }

    public void AddStat(PlayerAddStat statType, int statValue)
    {
        AddStat(AddStatData.ConvertToPlayerAddStat(statType), statValue);
    }

    public void AddStat(int statType, int statValue)
    {
        AddStat((AddStatType)statType, statValue);
    }

    public void AddStat(AddStatType statType, int statValue)
    {
        AddStat(new AddStatData(statType, statValue));
    }

    public void AddStat(AddStatData tuningStat)
    {
        if (tuningStat.isValid == true)
        {
            listStat.Add(tuningStat);
        }
    }
}
