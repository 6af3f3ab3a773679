/*
 * Loads reward rows from the "SeasonPostSeasonRewardTBL" table into a dictionary keyed by a code
 * built from result and difficult, and serves them through the static GetData. Initialize must run
 * before GetData; Destroy empties the dictionary.
 */
using UnityEngine;
using System.Collections.Generic;

public class SeasonPostSeasonRewardTBL : Singleton<SeasonPostSeasonRewardTBL>, ITable
{
	// key : code
	private Dictionary<int, SeasonPostSeasonRewardData>		dicData;
	
	public SeasonPostSeasonRewardTBL()
	{
		dicData = new Dictionary<int, SeasonPostSeasonRewardData>();
	}
	
	public override string ToString()
	{
		return string.Format("SeasonPostSeasonRewardTBL({0})", dicData.Count);
	}

	public bool	Initialize()
	{
		return LoadData("TBL", "SeasonPostSeasonRewardTBL");
	}

	public void Destroy()
	{
		dicData.Clear();
	}

	private bool	LoadData(string path, string file)
	{
		TableReader		reader	= new TableReader();
		if ( !reader.Open(path, file, false) )
			return false;

		string[]					split;
		SeasonPostSeasonRewardData	data;
		
		while ( reader.ReadLine(out split) )
		{
			data = new SeasonPostSeasonRewardData();

			int		i = 0;
			// Each row has nine columns: result, difficult and reward money, then the three
			// type/count pairs read by the loop below.
			data.result			= int.Parse(split[i++]);
			data.difficult		= int.Parse(split[i++]);
			data.rewardMoney	= int.Parse(split[i++]);

			int		j, iType, iCount;
			for ( j=0 ; j<3 ; j++, i+=2 )
			{
				iType	= int.Parse(split[i+0]);
				iCount	= int.Parse(split[i+1]);

				data.rewardItems[j]	= new ItemUnit(iType, iCount);
			}

			// Add throws on a second row with the same result and difficult, so each pair must be
			// unique in the table.
			dicData.Add(MakeCode(data.result, data.difficult), data);
		}
		
		reader.Close();
		return true;
	}

	static int	MakeCode(int result, int difficult)
	{
		// For example result 2 and difficult 3 give 20003; codes stay distinct only while
		// difficult lies in 0 to 9999.
		return (result * 10000) + difficult;
	}

	static public SeasonPostSeasonRewardData GetData(int result, int difficult)
	{
		SeasonPostSeasonRewardData	data	= null;
		// A missing code only logs a warning, and the caller gets null.
		if ( !Inst.dicData.TryGetValue(MakeCode(result, difficult), out data) )
		{
			Debug.LogWarningFormat("[TBL] {0} : reward({1},{2}) is not exists!", Inst.ToString(), result, difficult);
		}
		return data;
	}
}
