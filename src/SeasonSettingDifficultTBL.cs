/*
 * Loads difficulty settings from the "SeasonSettingDifficultTBL" table, sorts them highest
 * difficult first, and serves them by difficult through the static GetData. GetData scans the
 * sorted list. Each SeasonSettingDifficult holds the values of one row.
 */
using System.Collections.Generic;
using UnityEngine;


public class SeasonSettingDifficult
{
	public int					difficult;
	public int					nameStringID;
	public int					descStringID;
	public int					aiSensitive;
	public int					playerEnchant;
	public AddStatData[]		playerAddStat;
	public int					gameCount;
	public int					gameCountStringID;
	public double				rewardRate;
	public int					openTerms;
	public int					openTermsStringID;
	public int					openTermsValue;
	public int					homerunStadiumID;
	public string				difficultIconName;
	public bool					isHasPostSeason;
	public int					aiTeamDeck;
	public int					enchantValue;
	public int					limitMaxEnchant;
	public int					rewardIcon;
	public int					overall;	
	public int					descStringID2;	//PS로 설정한 시즌일 경우의 스트링id
	public int					list_BG_no;
	public int					difficult_BG_no;

	public SeasonSettingDifficult()
	{
		// There are two add-stat slots, and LoadData reads one type/value pair per slot, so
		// resizing this array shifts every later column.
		playerAddStat	= new AddStatData[2];
	}

	/// <summary>
	/// True only when both enchantValue and limitMaxEnchant are positive.
	/// </summary>
	public bool	isValidEnchantBuff	{ get { return (0 < enchantValue && 0 < limitMaxEnchant) ? true : false; } }

	static public int Compare (SeasonSettingDifficult left, SeasonSettingDifficult right)
	{
		// Sorts in descending order, so difficults 1, 3, 2 end up as 3, 2, 1.
		if ( left.difficult < right.difficult )
			return 1;
		if ( left.difficult > right.difficult )
			return -1;

		return 0;
	}
}

public class SeasonSettingDifficultTBL : Singleton<SeasonSettingDifficultTBL>, ITable
{
	private List<SeasonSettingDifficult>	lstData;
	
	public SeasonSettingDifficultTBL()
	{
		lstData	= new List<SeasonSettingDifficult>();
	}
	
	public override string ToString()
	{
		return string.Format("SeasonSettingDifficultTBL({0})", lstData.Count);
	}

	public bool	Initialize()
	{
		return LoadData("TBL", "SeasonSettingDifficultTBL");
	}

	public void Destroy()
	{
		lstData.Clear();
	}

	private bool	LoadData(string path, string file)
	{
		TableReader		reader	= new TableReader();
		if ( !reader.Open(path, file, false) )
			return false;

		string[]					split;
		SeasonSettingDifficult		data;

		while ( reader.ReadLine(out split) )
		{
			data = new SeasonSettingDifficult();

			int		i = 0;
			// Columns 0 to 4 come in order, and a non-integer cell throws FormatException and ends
			// the whole load.
			data.difficult			= int.Parse(split[i++]);
			data.nameStringID		= int.Parse(split[i++]);
			data.descStringID		= int.Parse(split[i++]);
			data.aiSensitive		= int.Parse(split[i++]);
			data.playerEnchant		= int.Parse(split[i++]);

			// These are columns 5 to 8, and each int is cast to AddStatType with no range check.
			for ( int j=0 ; j<data.playerAddStat.Length ; j++ ) {
				int			statType		= int.Parse(split[i++]);
				int			addValue		= int.Parse(split[i++]);
				data.playerAddStat[j]		= new AddStatData((AddStatType)statType, addValue);
			}
			
			data.gameCount			= int.Parse(split[i++]);
			data.gameCountStringID	= int.Parse(split[i++]);
			// InvariantCulture makes the decimal point parse the same way whatever the device
			// locale is.
			data.rewardRate			= double.Parse(split[i++], System.Globalization.CultureInfo.InvariantCulture);
			data.openTerms			= int.Parse(split[i++]);
			data.openTermsStringID	= int.Parse(split[i++]);
			data.openTermsValue		= int.Parse(split[i++]);
			i++;	// unuse openTermsTeamName
			data.homerunStadiumID	= int.Parse(split[i++]);
			data.difficultIconName	= split[i++];
			// Any positive number counts as true, and zero or a negative number counts as false.
			data.isHasPostSeason	= (0 < int.Parse(split[i++])) ? true : false;
			data.aiTeamDeck			= int.Parse(split[i++]);

			// Columns 20 to 22 are skipped, so enchantValue is column 23 and the row ends at
			// column 29, thirty columns in all.
			i++;
			i++;
			i++;
			data.enchantValue		= int.Parse(split[i++]);
			data.limitMaxEnchant	= int.Parse(split[i++]);
			data.rewardIcon			= int.Parse(split[i++]);
			data.overall			= int.Parse(split[i++]);
			data.descStringID2		= int.Parse(split[i++]);
			data.list_BG_no			= int.Parse(split[i++]);
			data.difficult_BG_no	= int.Parse(split[i++]);
			
			lstData.Add(data);
		}

		SortData();

		reader.Close();
		return true;
	}

	private void SortData()
	{
		lstData.Sort(SeasonSettingDifficult.Compare);
	}

	private bool	TryGetData(int difficult, out SeasonSettingDifficult data)
	{
		// A linear scan in which the first row whose difficult matches wins.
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

	static public SeasonSettingDifficult GetData(int difficult)
	{
		SeasonSettingDifficult	data	= null;
		if ( !Inst.TryGetData(difficult, out data) )
		{
			// A missing level logs an error and returns null.
			Debug.LogErrorFormat("[TBL] {0} : level({1}) is not exists!", Inst.ToString(), difficult);
		}
		return data;
	}
}
