/*
 * Ranks values fed in order, sharing a rank across consecutive equal values and skipping after
 * ties: 10, 8, 8, 5 yield 1, 2, 2, 4; non-positive values get 0.
 */
using UnityEngine;

public class RankingMaker : Singleton<RankingMaker>
{
	float curValue = 0;
	int curRank = 0;
	int passNo = 1;

	public void Start()
	{
		curValue = 0;
		curRank = 0;
		passNo = 1;
	}

	public int GetRanking(float value)
	{
		int myRank = 0;
		if ( 0 >= value)
			return 0;

		if(value == curValue)
		{
			passNo ++;
			myRank = curRank;
		}
		else
		{
			curRank = curRank + passNo;
			passNo =1;
			myRank = curRank;
		}

		curValue = value;
		return myRank;
	}
}
