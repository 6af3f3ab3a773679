/*
 * Data carriers for the ranking watch list: one match pairs two ranked teams, and a list of
 * matches carries a versus type.
 */
using System.Collections.Generic;


public class WatchingRankInfo
{
	public uint uMatchID;
	public byte versusType; //정기/자유
	public WatchRankTeam awayTeam;
	public WatchRankTeam homeTeam;

	public WatchingRankInfo()
	{
		awayTeam	= new WatchRankTeam ();
		homeTeam	= new WatchRankTeam ();
	}
}

public class WatchingRankInfoList
{
	public List<WatchingRankInfo> matchInfo { get; private set; }
	public byte versusType { get; private set; }

	public WatchingRankInfoList()
	{
		matchInfo = new List<WatchingRankInfo>();
	}

	public void Add( WatchingRankInfo info )
	{
		matchInfo.Add(info);
		// Overwritten on each Add, so the list reports the versus type of the last match added; an
		// empty list keeps 0.
		versusType = info.versusType;
	}
}
