/*
 * Holds one named sound table. Load opens a table through TableReader, and LoadData turns each row
 * into a SoundData stored under its soundKey. GetSound rebuilds a key from group type and play
 * type to find a row. Loading adds to what is already stored, so keys must stay distinct across
 * loads unless Clear runs first. A missing sound yields null and is logged only when logView is
 * set.
 */
using System.Collections.Generic;
using UnityEngine;

public class SoundList
{
	public SoundList(string name, bool log = false)
	{
		tblName = name;
		logView = log;
		dicData = new Dictionary<int, SoundData>();
	}

	public string tblName { get; private set; }
	public bool	logView { get; private set; }
	public Dictionary<int, SoundData> dicData { get; private set; }

	public new string ToString()
	{
		return string.Format("{0}({1})", tblName, dicData.Count);
	}

	public bool Load(string path, bool res)
	{
		TableReader tr = new TableReader();
		if (false == tr.Open(path, res))
			return false;

		return LoadData(tr);
	}

	public bool Load(string path, string file, bool res)
	{
		TableReader tr = new TableReader();
		if (false == tr.Open(path, file, res))
			return false;

		return LoadData(tr);
	}
	
	public void Clear()
	{
		dicData.Clear();
	}

	private bool LoadData(TableReader tr)
	{
		string[] szLine;

		while (tr.ReadLine(out szLine))
		{
			var data = new SoundData();

			int cnt = 0;
			data.soundID = int.Parse(szLine[cnt++]);
			data.groupType = (SoundGroupType)int.Parse(szLine[cnt++]);
			data.playType = int.Parse(szLine[cnt++]);
			data.filepath = szLine[cnt++];
            data.adjustVolume = int.Parse(szLine[cnt++]);
            // Only a literal 1 turns looping on; 0, 2 or any other number leaves it off.
            data.loop = int.Parse(szLine[cnt++]) == 1 ? true : false;

			// Dictionary.Add throws on a key already present, which ends the load.
			dicData.Add(data.soundKey, data);
		}

		tr.Close();

		return true;
	}

	public SoundData GetSound(SoundGroupType groupType, int playType)
	{
		SoundData data = null;

		if (false == dicData.TryGetValue(SoundData.SoundKey(groupType, playType), out data))
		{
			if( logView )
				Debug.LogErrorFormat("[TBL] {0} : data({1}.{2}) is not exists!", ToString(), groupType, playType);
		}

		return data;
	}
}
