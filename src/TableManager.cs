using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Collects the table singletons (Register) and loads them all in one pass (Initialize).
/// isValid is true only when every registered table loaded.
/// </summary>
public class TableManager
{
	private List<ITable> lstTable = new List<ITable>();

	public bool isValid { get; private set; }

	public int count { get { return lstTable.Count; } }

	/// <summary>
	/// A table registered twice is kept once, so it is never loaded twice.
	/// </summary>
	public void Register(ITable table)
	{
		if (table == null || lstTable.Contains(table))
			return;
		lstTable.Add(table);
	}

	/// <summary>
	/// Loads every registered table; a failing table is logged and the others still load. Each
	/// table is cleared first, so a second Initialize reloads rather than adds rows.
	/// </summary>
	public bool Initialize()
	{
		bool ret = true;
		foreach (ITable table in lstTable)
		{
			table.Destroy();
			if (!table.Initialize())
			{
				Debug.LogErrorFormat("[TBL] {0} : load failed!", table.GetType().Name);
				ret = false;
			}
		}

		isValid = ret;
		Debug.LogFormat("[TBL] Table load complete! : {0} tables, valid({1})", lstTable.Count, isValid);
		return ret;
	}

	public void Destroy()
	{
		foreach (ITable table in lstTable)
			table.Destroy();
		lstTable.Clear();
		isValid = false;
	}
}
