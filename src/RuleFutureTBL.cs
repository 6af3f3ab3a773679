/*
 * Loads one rule row per ID into a dictionary: start and expiry minutes, protect and reopen
 * limits, money types and amounts. The static GetData routes through the singleton to the private
 * TryGetData. A missing ID logs an error and yields null. Initialize must run first, or every
 * lookup misses.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class RuleFutureData
{
    public int uID;
    public int nStartMinute;          
    public int nExpireMinute;        
    public byte btProtectMaxCount;        
    public byte btProtectMoneyType;      
    public int nProtectMoneyAmount;      
    public byte btReOpenMoneyType;       
    public int nReOpenMoneyAmount;        
    public byte btReOpenMaxCount;

    /// <summary>
    /// Only uID is set here. The other fields stay at their default zero until LoadData fills them.
    /// </summary>
    public RuleFutureData()
    {
        uID = 0;
    }
}
public class RuleFutureTBL : Singleton<RuleFutureTBL>, ITable
{
    private Dictionary<int, RuleFutureData> dicData = null;

    #region 생성자 / 소멸자

    public RuleFutureTBL()
    {
        dicData = new Dictionary<int, RuleFutureData>();   
    }

    public override string ToString()
    {
        return string.Format("{0}({1})", this.GetType().ToString(), dicData.Count);
    }

    #endregion

    #region public MemberFunctions (Initialize / Destroy)

    public bool Initialize()
    {
        return LoadData("TBL", "RuleFutureTBL");
    }

    public void Destroy()
    {
        dicData.Clear();
    }
    #endregion //public MemberFunctions (Initialize / Destroy)

    #region private MemberFunctions (LoadData)

    private bool LoadData(string path, string file)
    {
        TableReader tableReader = new TableReader();
        if (tableReader.Open(path, file) == false)
            return false;

        string[] szLines;
        while (tableReader.ReadLine(out szLines) == true)
        {
            RuleFutureData info = new RuleFutureData();

            int nColumn = 0;

            info.uID						= int.Parse(szLines[nColumn++]);
            info.nStartMinute				= int.Parse(szLines[nColumn++]);
            info.nExpireMinute				= int.Parse(szLines[nColumn++]);
            // byte.Parse accepts only 0 to 255, so a count or money type outside that range throws
            // and stops the load. The same applies to the other byte columns.
            info.btProtectMaxCount			= byte.Parse(szLines[nColumn++]);
            info.btProtectMoneyType			= byte.Parse(szLines[nColumn++]);
            info.nProtectMoneyAmount		= int.Parse(szLines[nColumn++]);
            info.btReOpenMoneyType			= byte.Parse(szLines[nColumn++]);
            info.nReOpenMoneyAmount			= int.Parse(szLines[nColumn++]);
            info.btReOpenMaxCount			= byte.Parse(szLines[nColumn++]);

            // Dictionary.Add throws on a repeated uID, so IDs in the file must be unique for the
            // load to finish.
            dicData.Add(info.uID, info);
        }

        tableReader.Close();

        return true;
    }

	#endregion //private MemberFunctions (LoadData)

	#region public MemberFunctions

	/// <summary>
	/// Reads the singleton's dictionary rather than this instance's own field; when called through
	/// GetData, the two are the same object.
	/// </summary>
	private RuleFutureData TryGetData(int uID)
	{
		RuleFutureData data = null;
		if(!Singleton<RuleFutureTBL>.Inst.dicData.TryGetValue(uID, out data))
		{
			Debug.LogErrorFormat("[TBL] {0} : data({1}) is not exists!", Singleton<RuleFutureTBL>.Inst.ToString(), uID);
		}

		return data;
	}

	public static RuleFutureData GetData(int uID)
	{
		return Singleton<RuleFutureTBL>.Inst.TryGetData(uID);
	}

    #endregion //public MemberFunctions
}
