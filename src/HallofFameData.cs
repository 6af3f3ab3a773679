using System.Collections.Generic;

/// <summary>
/// One hall of fame record kind: its table row, the user's rank and record (total and weekly)
/// and the ranking lines last received.
/// </summary>
public class HallofFameData
{
	public HallofFameData(HOFTypeDefineData data)
	{
		Data = data;
	}

	public HOFTypeDefineData Data { get; private set; }
	public int[] myRank = new int[2];
	public long[] myRecord = new long[2];
	public List<HallofFameRankingData> totalRanking = new List<HallofFameRankingData>();
	public List<HallofFameRankingData> weeklyRanking = new List<HallofFameRankingData>();
	public int weekly;
}
