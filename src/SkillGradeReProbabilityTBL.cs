/*
 * Loads skill grade probability rows into a dictionary keyed by player kind, enchant and skill
 * grade packed into one int. The static GetData builds the same key to look rows up. Each row
 * carries a list of probabilities of any length.
 */
using UnityEngine;
using System.Collections.Generic;

public class SkillGradeReProbabilityData 
{
	public int	playerKind;
	public	int	playerEnchant;
	public	int	skillGrade;
	public List<int>	probabilitys;

	public SkillGradeReProbabilityData()
	{
		probabilitys = new List<int>();
	}

	public int	uID		{ get { return MakeKey(playerKind, playerEnchant, skillGrade); } }
	
	static public int	MakeKey(int kind, int enchant, int grade)
	{
		// For example, kind 2, enchant 3 and grade 1 give 65536 + 768 + 2 = 66306; keys stay
		// distinct only while kind and enchant lie in 0 to 255.
		return (grade << 16) | (enchant << 8) | kind;
	}
	
}

public class SkillGradeReProbabilityTBL : Singleton<SkillGradeReProbabilityTBL>, ITable
{
	private Dictionary<int, SkillGradeReProbabilityData>		dicData;		

	public SkillGradeReProbabilityTBL()
	{
		dicData = new Dictionary<int, SkillGradeReProbabilityData>();
	}

	public override string ToString()
	{
		return string.Format("SkillGradeReProbabilityTBL({0})", dicData.Count);
	}

	public bool	Initialize()
	{
		return LoadData("TBL", "SkillGradeReProbabilityTBL");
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

		string[]				split;
		SkillGradeReProbabilityData	data;

		while ( reader.ReadLine(out split) )
		{
			data = new SkillGradeReProbabilityData();

			int		i = 0;
			data.playerKind				= int.Parse(split[i++]);
			data.playerEnchant			= int.Parse(split[i++]);
			// Column 2 is skipped, so skillGrade is column 3.
			i++;
			data.skillGrade				= int.Parse(split[i++]);

			// Every remaining column, from 4 to the end of the row, becomes a probability.
			while (i < split.Length)
			{
				int v = int.Parse(split[i++]);
				data.probabilitys.Add(v);
			}

			// Add throws if two rows share kind, enchant and grade.
			dicData.Add(data.uID, data);
		}
		
		reader.Close();
		return true;
	}

	static public SkillGradeReProbabilityData GetData(int playerKind, int playerEnchant, int skillGrade)
	{
		SkillGradeReProbabilityData	data	= null;

		int	key = SkillGradeReProbabilityData.MakeKey(playerKind, playerEnchant, skillGrade);
		if ( !Inst.dicData.TryGetValue(key, out data) )
		{
			Debug.LogErrorFormat("[TBL] {0} : playerKind({1}), playerEnchant({2}), skillGrade({3}) is not exists!", Inst.ToString(), playerKind, playerEnchant, skillGrade);
		}
		return data;
	}


}
