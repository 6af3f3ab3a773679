/*
 * Loads stat-up rows for each player kind and enchant level and precomputes integer averages for
 * batters and pitchers. Each row holds seven batter stats, eight pitch entries of several values
 * each and three pitcher stats. Rows go into a dictionary under a key packed from kind and
 * enchant, so LoadData and GetData must both build the key through MakeKey. SetAverage must run
 * after every array is filled, which LoadData does just before inserting the row.
 */
using UnityEngine;
using System.Collections.Generic;

public class ManageEnchantStatUpData
{
    public int playerKind;
    public int enchantBase;
    public int[] statEnchantBatter = new int[7];
    public PlayerPitchStat[] statEnchatPitch = new PlayerPitchStat[8];
    public int[] statEnchantPitcher = new int[3];
    /// <summary>
    /// Computed on each access from the current fields. Changing playerKind or enchantBase after
    /// insertion therefore leaves the dictionary key stale.
    /// </summary>
    public int uniqueKey { get { return MakeKey(playerKind, enchantBase); } }
    public int averageBatter { get; private set; }
    public int averagePitcher { get; private set; }

    public void SetAverage()
    {
        SetBatterAverage();
        SetPitcherAverage();
    }
    /// <summary>
    /// Integer division truncates: stats 1,1,1,1,1,1,2 sum to 8 and give 8 / 7 = 1.
    /// </summary>
    private void SetBatterAverage()
    {
        averageBatter = 0;
        foreach (int val in statEnchantBatter)
        {
            averageBatter += val;
        }
        averageBatter /= statEnchantBatter.Length;
    }
    /// <summary>
    /// Each pitch is averaged first, then those averages are averaged, then the three pitcher stats
    /// are averaged. The result is the mean of the two, truncated at every step. Example: pitch
    /// averages all 20 and pitcher stats 30,30,31 give 91 / 3 = 30, then (20 + 30) / 2 = 25.
    /// </summary>
    private void SetPitcherAverage()
    {
        int pitchTotal = 0;
        foreach(var pitch in statEnchatPitch)
        {
            int total = 0;
            foreach(var stat in pitch.pitchStat)
            {
                total += stat;
            }
            pitchTotal += total / pitch.pitchStat.Length;
        }
        int statTotal = 0;
        foreach (int val in statEnchantPitcher)
        {
            statTotal += val;
        }
        pitchTotal /= statEnchatPitch.Length;
        statTotal /= statEnchantPitcher.Length;
        this.averagePitcher = (pitchTotal + statTotal) / 2;
    }

    // Simple Key 생성을 위한 PlayerKind, EnchantBase 비트시프트 합침.
    public static int MakeKey(int kind, int enchant)
    {
        // Kind goes into the high bits and enchant into the low 16 bits, so kind 2 with enchant 5
        // gives 131072 | 5 = 131077. Keys stay distinct as long as enchant fits in 16 bits.
        return kind << 16 | enchant;
    }
}

public class ManageEnchantStatUpTBL : Singleton<ManageEnchantStatUpTBL>, ITable
{
    Dictionary<int, ManageEnchantStatUpData> dicData;

    public ManageEnchantStatUpTBL()
    {
        dicData = new Dictionary<int, ManageEnchantStatUpData>();
    }

    public override string ToString()
    {
        return string.Format("ManageEnchantStatUpTBL({0})", dicData.Count);
    }

    public bool Initialize()
    {
        return LoadData("TBL", "ManageEnchantStatUpTBL");
    }
    public void Destroy()
    {
        dicData.Clear();
    }

    // 테이블에서 읽기
    bool LoadData(string path, string file)
    {
        TableReader tblReader = new TableReader();
        if (tblReader.Open(path, file) == false) return false;

        string[] cols = null;
        while (true)
        {
            if (tblReader.ReadLine(out cols) == false) break;
            ManageEnchantStatUpData data = new ManageEnchantStatUpData();
            int idx = 0;
            data.playerKind = int.Parse(cols[idx++]);
            // byte.Parse limits the enchant column to 0–255, and larger values throw
            // OverflowException. This also keeps enchant inside the low 16 bits of MakeKey.
            data.enchantBase = byte.Parse(cols[idx++]);

            int k = 0;
            
            //타자 스텟
            for (k = 0; k < 7; k++)
                data.statEnchantBatter[k] = int.Parse(cols[idx++]);

            //투수의 구질
            for (k = 0; k < 8; k++)
            {
                data.statEnchatPitch[k] = new PlayerPitchStat();
                for (int h = 0; h < 4; h++)
                { 
                    data.statEnchatPitch[k].pitchStat[h] = -1;
                    // Columns come in a fixed order: 2 key columns, 7 batter, 8×4 pitch, then 3
                    // pitcher, 44 in all.
                    data.statEnchatPitch[k].pitchStat[h] = int.Parse(cols[idx++]);
                }
            }

            for (k = 0; k < 3; k++)
                data.statEnchantPitcher[k] = int.Parse(cols[idx++]);

            data.SetAverage();
            // Dictionary.Add throws on a repeated kind/enchant pair, so each pair must appear only
            // once per load.
            dicData.Add(data.uniqueKey, data);
        }

        tblReader.Close();

        return true;
    }

    // 해당 강화레벨 데이터 찾기
    public static ManageEnchantStatUpData GetData(int playerKind, int enchant)
    {
        int key = ManageEnchantStatUpData.MakeKey(playerKind, enchant);
        ManageEnchantStatUpData data = null;
        // On a miss the error is logged and data stays null, so callers receive null.
        if(Singleton<ManageEnchantStatUpTBL>.Inst.dicData.TryGetValue(key, out data) == false)
        {
            Debug.LogErrorFormat("[TBL] {0} : data({1},{2}) is not exists!", Singleton<ManageEnchantStatUpTBL>.Inst.ToString(), playerKind, enchant);
        }
        return data;
    }
}
