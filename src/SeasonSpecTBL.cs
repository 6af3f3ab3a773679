/*
 * Loads season specs and serves them by difficult or as the whole list. Each spec names a year, a
 * difficult, an open flag, a schedule file and up to thirty team ids. Initialize and Destroy also
 * initialize and destroy SeasonScheduleTBL, whose lazy loads read schedule file names from here,
 * so the spec data must be loaded first.
 */
using UnityEngine;



using System.Collections.Generic;

public class SeasonSpecData
{
	public enum Value
	{
		MaxTeam		= 30,
	}

	public int			year;
	public int			difficult;
	public bool			isOpen;
	public string		schedule;
	public List<int>	teams;

	public SeasonSpecData()
	{
		year		= 0;
		difficult	= 0;
		schedule	= null;
		teams		= new List<int>((int)Value.MaxTeam);
	}

	static public int Compare(SeasonSpecData left, SeasonSpecData right)
	{
		if ( left.difficult < right.difficult )
			return 1;
		if ( left.difficult > right.difficult )
			return -1;

		return 0;
	}
}

public class SeasonSpecTBL : Singleton<SeasonSpecTBL>, ITable
{
	private List<SeasonSpecData>			lstData;
	
	public SeasonSpecTBL()
	{
		lstData = new List<SeasonSpecData>();
	}
	
	public override string ToString()
	{
		return string.Format("SeasonSpecTBL({0})", lstData.Count);
	}

	public bool	Initialize()
	{
		if ( !LoadData("TBL", "SeasonSpecTBL") )
			return false;

		return Singleton<SeasonScheduleTBL>.Inst.Initialize();
	}

	public void Destroy()
	{
		lstData.Clear();

		Singleton<SeasonScheduleTBL>.Inst.Destroy();
	}

	private bool	LoadData(string path, string file)
	{
		TableReader		reader	= new TableReader();
		if ( !reader.Open(path, file, false) )
			return false;

		string[]				split;
		SeasonSpecData			data;

		while ( reader.ReadLine(out split) )
		{
			data = new SeasonSpecData();

			int		i;
			i = 0;

			data.year		= int.Parse(split[i++]);
			data.difficult	= int.Parse(split[i++]);
			data.isOpen		= (int.Parse(split[i++]) > 0) ? true : false;
			data.schedule	= split[i++];

			// The loop reuses i as a team index, so team j is column j + 4 and columns 4 to 33 are
			// read.
			for ( i=0 ; i<(int)SeasonSpecData.Value.MaxTeam ; i++ )
			{
				try
				{
					// A cell that fails to parse is skipped. Only FormatException is caught, so a
					// row with fewer than thirty-four columns still throws.
					int		nTeamUID	= int.Parse(split[i+4]);

					// Zero and negative ids are left out, so teams may hold fewer than thirty
					// entries.
					if ( nTeamUID > 0 )
						data.teams.Add(nTeamUID);
				}
				catch ( System.FormatException )
				{
				}
			}
			
			lstData.Add(data);
		}

		SortData();

		reader.Close();
		return true;
	}

	private void	SortData()
	{
		lstData.Sort(SeasonSpecData.Compare);
	}

	private bool	TryGetData(int difficult, out SeasonSpecData data)
	{
		for ( int i=0 ; i<lstData.Count ; i++ )
		{
			if ( lstData[i].difficult == difficult )
			{
				data = lstData[i];
				return true;
			}
		}

		data = null;
		return false;
	}

	static public List<SeasonSpecData> GetDataList()
	{
		// Returns the live internal list, sorted highest difficult first.
		return Inst.lstData;
	}

	static public SeasonSpecData GetData(int difficult)
	{
		SeasonSpecData	data	= null;
		if ( !Inst.TryGetData(difficult, out data) )
		{
			Debug.LogErrorFormat("[TBL] {0} : season({1}) is not exists!", Inst.ToString(), difficult);
		}
		return data;
	}
}
