using System.Collections.Generic;
using Match;

/// <summary>
/// In-game directions (cut scenes): for each direction type, groups of rows; a group plays when
/// all its conditions hold, picked by probability, and shows its camera and motions.
/// </summary>
public class IngameDirectionConditionTBL : Singleton<IngameDirectionConditionTBL>, ITable
{
	private Dictionary<IngameDirectionType, Dictionary<int, List<IngameDirectionConditionData>>> dicData = new Dictionary<IngameDirectionType, Dictionary<int, List<IngameDirectionConditionData>>>();

	public override string ToString()
	{
		return string.Format("IngameDirectionConditionTBL({0})", dicData.Count);
	}

	public bool Initialize()
	{
		return LoadData("TBL", "IngameDirectionConditionTBL");
	}

	public void Destroy()
	{
		dicData.Clear();
	}

	/// <summary>
	/// Columns: direction type, group uID, situation ID, three condition and value pairs,
	/// probability, link (-1 plays linked), time, camera target, camera type name, motion player,
	/// motion, motion index min, max, next direction type.
	/// </summary>
	bool LoadData(string path, string file)
	{
		TableReader reader = new TableReader();
		if (!reader.Open(path, file, false))
			return false;

		string[] cells;
		while (reader.ReadLine(out cells))
		{
			IngameDirectionConditionData data = new IngameDirectionConditionData();
			int i = 0;
			IngameDirectionType type = (IngameDirectionType)int.Parse(cells[i++]);
			int groupID = int.Parse(cells[i++]);
			data.directionType = type;
			data.uID = groupID;
			data.situationID = int.Parse(cells[i++]);
			data.condition = new int[3];
			data.conditionValue = new int[3];
			for (int c = 0; c < 3; ++c)
			{
				data.condition[c] = int.Parse(cells[i++]);
				data.conditionValue[c] = int.Parse(cells[i++]);
			}
			data.probability = int.Parse(cells[i++]);
			data.directionLink = int.Parse(cells[i++]);
			data.directionTime = float.Parse(cells[i++], System.Globalization.CultureInfo.InvariantCulture);
			data.camTarget = int.Parse(cells[i++]);
			data.camType = cells[i++];
			data.motionPlayer = int.Parse(cells[i++]);
			data.motion = cells[i++];
			data.motionMin = int.Parse(cells[i++]);
			data.motionMax = int.Parse(cells[i++]);
			data.nextDirection = (IngameDirectionType)int.Parse(cells[i++]);

			Dictionary<int, List<IngameDirectionConditionData>> groups;
			if (!dicData.TryGetValue(type, out groups))
				dicData.Add(type, groups = new Dictionary<int, List<IngameDirectionConditionData>>());
			List<IngameDirectionConditionData> list;
			if (!groups.TryGetValue(groupID, out list))
				groups.Add(groupID, list = new List<IngameDirectionConditionData>());
			list.Add(data);
		}
		reader.Close();
		return true;
	}

	/// <summary>
	/// Null when the type has no direction (nothing plays).
	/// </summary>
	public static Dictionary<int, List<IngameDirectionConditionData>> GetData(IngameDirectionType type)
	{
		Dictionary<int, List<IngameDirectionConditionData>> groups = null;
		Inst.dicData.TryGetValue(type, out groups);
		return groups;
	}
}
