/*
 * Loads step mission player rows into one flat list in file order, allowing several rows per
 * mission ID. GetList collects all rows for a mission, and GetOne takes only the first row's
 * player ID. Destroy clears the list. Calling Initialize again without Destroy appends every row a
 * second time.
 */
using System.Collections.Generic;
using UnityEngine;

public class StepMissionPlayerDate
{
    public int nStepMissionID;
    public byte btOrder;
    public int nPlayerID;
    public int nSkillID;

}

public class StepMissionPlayerListTBL : Singleton<StepMissionPlayerListTBL>, ITable
{

    public List<StepMissionPlayerDate> listData;
    
	public StepMissionPlayerListTBL()
	{
        listData = new List<StepMissionPlayerDate>();
	}

    public override string ToString()
    {
        return string.Format("{0}({1})", GetType().Name, listData.Count);
    }

	public bool Initialize()
	{
		return LoadData("TBL", GetType().Name);
	}

	public void Destroy()
	{
        listData.Clear();
	}

	private bool LoadData(string path, string file)
	{
		TableReader reader = new TableReader();
		if (false == reader.Open(path, file)) { return false; }

		string[] token;
		while (reader.ReadLine(out token))
		{
			int idx = 0;

            StepMissionPlayerDate data = new StepMissionPlayerDate();
			{
                data.nStepMissionID	 = int.Parse(token[idx++]);
                data.btOrder = byte.Parse(token[idx++]);
                data.nPlayerID = int.Parse(token[idx++]);
                data.nSkillID = int.Parse(token[idx++]);
            }

            listData.Add(data);
		}

		reader.Close();
		return true;
	}

	public static List<StepMissionPlayerDate> GetList(int uID)
	{
        // Builds a fresh list on each call that holds the shared row objects in file order, not
        // sorted by btOrder. The list is empty when the ID has no rows.
        List<StepMissionPlayerDate> listReturn = new List<StepMissionPlayerDate>();

        for (int i = 0; i < Inst.listData.Count; i++)
        {
            if (Inst.listData[i].nStepMissionID == uID)
                listReturn.Add(Inst.listData[i]);
        }

        return listReturn;
    }

    public static int GetOne(int uID)
    {
        for (int i = 0; i < Inst.listData.Count; i++)
        {
            if (Inst.listData[i].nStepMissionID == uID)
                return Inst.listData[i].nPlayerID;
        }
        
        // 0 means no row exists for this mission ID.
        return 0;
    }
}
