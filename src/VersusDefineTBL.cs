/*
 * Holds one set of versus-mode constants: ticket limits, weekly goal rewards, daily match
 * percentages, ranking and matching settings, and two level values. LoadData writes every row into
 * the same VersusDefineData, so after loading only the last row's values remain. GetData returns
 * that shared object directly, and Destroy leaves it as it is.
 */
using UnityEngine;
using System.Collections.Generic;

public class VersusDefineData
{
	public int						rankingSameUserMatch;
	public int						extentionCountInning1;
	public int						extentionCountInning4;
	public int						extentionCountInning9;

	public int						maxVersusTicketCount;
	public int						maxRefillTicketCount;
	public int						ticketRefillTime;

	public List<ItemUnit>			weeklyGoalClearReward;

	public int						todayMatchWinPrecent;
	public int						todayMatchDrawPrecent;
	public int						todayMatchLosePrecent;
	public int						todayMatchTeamRefreshTime;	
	public int						rankDefaultPoint;
	public int						playCountForDefaultReward;
	public int						rewardGoldWeekly;
	public int						goldPercentSuccessive;
	public int						aiTeamAddRankPoint;
	public int						aiTeamAddGold;

	public int						matchingLoopCount;
	public int						nextGroup;
	public int						topRankGradeNo;
	public int						fullcountPitchingMin;
	public int						fullcountPitchingMax;
	public float					matchingSceneCount;

	public int Level_Action;
	public int Level_Simulation;
	public VersusDefineData()
	{
		// The initial capacity of 3 matches the three reward pairs LoadData reads per row.
		weeklyGoalClearReward = new List<ItemUnit>(3);
	}
}

public class VersusDefineTBL : Singleton<VersusDefineTBL>, ITable
{
	VersusDefineData	vsData;

	public VersusDefineTBL()
	{
		vsData = new VersusDefineData();
	}
	/// <summary>
	/// There is a single record rather than a collection, so rankDefaultPoint is shown instead of a
	/// count.
	/// </summary>
	public string ToString() { return string.Format("VersusDefineTBL({0})", vsData.rankDefaultPoint); }
	public bool Initialize() { return LoadData("TBL", "VersusDefineTBL"); }
	public void Destroy() {}

	bool LoadData( string path, string file )
	{
		TableReader reader = new TableReader();
		if( reader.Open( path, file ) == false )
			return false;

		string[] split;
		while( reader.ReadLine( out split ) == true )
		{
			int idIdx = 0;

			vsData.rankingSameUserMatch					= int.Parse( split[ idIdx++ ] );
			vsData.extentionCountInning1				= int.Parse( split[ idIdx++ ] );
			vsData.extentionCountInning4				= int.Parse( split[ idIdx++ ] );
			vsData.extentionCountInning9				= int.Parse( split[ idIdx++ ] );
			
			vsData.maxVersusTicketCount					= int.Parse( split[ idIdx++ ] );
			vsData.maxRefillTicketCount					= int.Parse( split[ idIdx++ ] );
			vsData.ticketRefillTime						= int.Parse( split[ idIdx++ ] );

			// Clearing once per row keeps rewards from an earlier row from piling up alongside the
			// current row's rewards.
			vsData.weeklyGoalClearReward.Clear();

			// Three item id/value pairs are always read to keep column positions aligned. Only
			// pairs that ItemUnit reports as valid are kept, so the list can hold fewer than three
			// entries.
			for(int i = 0; i < 3; ++i)
			{
				int itemidx			= int.Parse( split[ idIdx++ ] );
				int itemvalue		= int.Parse( split[ idIdx++ ] );

				ItemUnit item = new ItemUnit(itemidx, itemvalue);
				if(item.isValid == true)
					vsData.weeklyGoalClearReward.Add(item);				
			}
			
			vsData.todayMatchWinPrecent					= int.Parse( split[ idIdx++ ] );
			vsData.todayMatchDrawPrecent				= int.Parse( split[ idIdx++ ] );
			vsData.todayMatchLosePrecent				= int.Parse( split[ idIdx++ ] );
			vsData.todayMatchTeamRefreshTime			= int.Parse( split[ idIdx++ ] );
			vsData.rankDefaultPoint						= int.Parse( split[ idIdx++ ] );
			vsData.playCountForDefaultReward			= int.Parse( split[ idIdx++ ] );
			vsData.rewardGoldWeekly						= int.Parse( split[ idIdx++ ] );
			vsData.goldPercentSuccessive				= int.Parse( split[ idIdx++ ] );
			vsData.aiTeamAddRankPoint					= int.Parse( split[ idIdx++ ] );
			vsData.aiTeamAddGold						= int.Parse( split[ idIdx++ ] );

			vsData.matchingLoopCount					= int.Parse(split[idIdx++]);
			vsData.nextGroup							= int.Parse(split[idIdx++]);
			vsData.topRankGradeNo						= int.Parse(split[idIdx++]);
			vsData.fullcountPitchingMin					= int.Parse(split[idIdx++]);
			vsData.fullcountPitchingMax					= int.Parse(split[idIdx++]);
			// The invariant culture makes a value such as "1.5" parse the same in every locale.
			vsData.matchingSceneCount					= float.Parse(split[idIdx++], System.Globalization.CultureInfo.InvariantCulture);

			// Eight columns between matchingSceneCount and Level_Action are stepped over unread.
			// These steps must match the file layout, or the two level values come from the wrong
			// columns; a row needs 39 columns in all.
			idIdx++;
			idIdx++;
			idIdx++;
			idIdx++;
			idIdx++;
			idIdx++;
			idIdx++;
			idIdx++;
			vsData.Level_Action						= int.Parse(split[idIdx++]);
			vsData.Level_Simulation					= int.Parse(split[idIdx++]);
		}

		reader.Close();

		return true;
	}

	public static VersusDefineData GetData()
	{
		return Inst.vsData;
	}
}
