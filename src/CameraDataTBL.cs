using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Match camera presets (CameraData), grouped by camera type and level.
/// </summary>
public class CameraDataTBL : Singleton<CameraDataTBL>, ITable
{
	private List<CameraData> lstData = new List<CameraData>();

	public override string ToString()
	{
		return string.Format("CameraDataTBL({0})", lstData.Count);
	}

	public bool Initialize()
	{
		return LoadData("TBL", "CameraDataTBL");
	}

	public void Destroy()
	{
		lstData.Clear();
	}

	static Vector3 ReadVector(string[] cells, ref int i)
	{
		return new Vector3(float.Parse(cells[i++], System.Globalization.CultureInfo.InvariantCulture), float.Parse(cells[i++], System.Globalization.CultureInfo.InvariantCulture), float.Parse(cells[i++], System.Globalization.CultureInfo.InvariantCulture));
	}

	/// <summary>
	/// Columns: no, name, action, type, level, position xyz, rotation xyz, fov, near, far,
	/// show name (1), catcher arm (1), animation clip, offset xyz, damping.
	/// </summary>
	bool LoadData(string path, string file)
	{
		TableReader reader = new TableReader();
		if (!reader.Open(path, file, false))
			return false;

		string[] cells;
		while (reader.ReadLine(out cells))
		{
			CameraData data = new CameraData();
			int i = 0;
			data.no = int.Parse(cells[i++]);
			data.name = cells[i++];
			data.action = (CameraActionType)int.Parse(cells[i++]);
			data.type = (CameraType)int.Parse(cells[i++]);
			data.level = (CameraLevel)int.Parse(cells[i++]);
			data.position = ReadVector(cells, ref i);
			data.rotation = ReadVector(cells, ref i);
			data.fov = float.Parse(cells[i++], System.Globalization.CultureInfo.InvariantCulture);
			data.near = float.Parse(cells[i++], System.Globalization.CultureInfo.InvariantCulture);
			data.far = float.Parse(cells[i++], System.Globalization.CultureInfo.InvariantCulture);
			data.activeName = int.Parse(cells[i++]) == 1;
			data.activeCatcherArm = int.Parse(cells[i++]) == 1;
			data.animationClip = cells[i++];
			data.offset = ReadVector(cells, ref i);
			data.damping = float.Parse(cells[i++], System.Globalization.CultureInfo.InvariantCulture);
			lstData.Add(data);
		}
		reader.Close();
		return true;
	}

	/// <summary>
	/// Fills list (cleared first) with the presets of a type and level, in file order; false when
	/// there are none.
	/// </summary>
	public static bool GatherFromTBL(CameraType type, CameraLevel level, List<CameraData> list)
	{
		list.Clear();
		foreach (CameraData data in Inst.lstData)
		{
			if (data.type == type && data.level == level)
				list.Add(data);
		}
		return 0 < list.Count;
	}
}
