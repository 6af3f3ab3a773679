/*
 * Keeps one ModeRecordInfo per integer mode in a singleton dictionary, alongside a single
 * HomerunRaceInfo. Initialize creates both and must run before Set, which does not check for null;
 * Destroy empties them but keeps the instances.
 */
using System.Collections.Generic;
using UnityEngine;

public class IntegrationRecordManager : Singleton<IntegrationRecordManager>
{
 	public Dictionary<int, Integration.Record.ModeRecordInfo> dicInfos { get; private set; }
	public Integration.Record.HomerunRaceInfo homerunInfo { get; private set; }

	public void Initialize()
	{
		dicInfos = new Dictionary<int, Integration.Record.ModeRecordInfo>();
		homerunInfo = new Integration.Record.HomerunRaceInfo();
	}

	public void Destroy()
	{
		if (dicInfos != null)
			dicInfos.Clear();

		if (homerunInfo != null)
			homerunInfo.Clear();
	}

	public void Set(int modeType, Integration.Record.ModeRecordInfo recordInfo)
 	{
        Integration.Record.ModeRecordInfo Value = null;
        if (dicInfos.TryGetValue(modeType, out Value))
			dicInfos[modeType] = recordInfo;
		else
				dicInfos.Add(modeType, recordInfo);
    }

	public bool IsValidMode(int modeType)
	{
		if (dicInfos != null && dicInfos.Count > 0)
			return dicInfos.ContainsKey(modeType);

		return false;
	}

	/// <summary>
	/// Returns null when the mode is absent or nothing is stored. The log fires only when the
	/// dictionary has entries but lacks this key.
	/// </summary>
	public Integration.Record.ModeRecordInfo Get(int modeType)
  {
        Integration.Record.ModeRecordInfo Value = null;
		if (dicInfos != null && dicInfos.Count > 0)
		{
			if (dicInfos.TryGetValue(modeType, out Value) == false)
				Debug.Log("---");
		}

		return Value;
  }
}
