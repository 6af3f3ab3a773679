/*
 * Defines two ICameraData implementations. CameraData holds one camera setup and returns itself
 * for every data request, whatever the key. CameraDataEx holds several setups and picks among them
 * at random.
 */
using UnityEngine;
using System.Collections.Generic;

public class CameraData : ICameraData
{
	#region external
	public int				no;
	public string			name;
	public CameraActionType action;
	public CameraType		type;
	public CameraLevel		level;
	public Vector3			position;
	public Vector3			rotation;
	public float			fov;
	public float			near;
	public float			far;
	public bool			activeName;
	public bool			activeCatcherArm;
	public string			animationClip;
	public Vector3			offset;
	public float			damping;
	#endregion
	
	#region property - internal
	public bool isValid
	{
		get
		{
			return type != CameraType.None;
		}
	}
	#endregion
	
	#region property - external
	public CameraType getType
	{
		get
		{
			return type;
		}
	}

	public CameraData getData
	{
		get
		{
			return this;
		}
	}
	
	public CameraData GetData(int key)
	{
		return getData;
	}
	#endregion
}


public class CameraDataEx : ICameraData
{
	#region property
	public List< CameraData > dataList { get; private set; }
	#endregion
	
	#region contructor
	public CameraDataEx(List< CameraData > datList)
	{
		// Copies the entries into a new list, so later changes to the list passed in do not affect
		// this one; the CameraData objects themselves are shared.
		this.dataList = new List< CameraData >();
		foreach(CameraData data in datList)
		{
			this.dataList.Add( data );
		}
	}
	#endregion
	
	#region property - inteernal
	public bool isValid
	{
		get
		{
			return 0 < dataList.Count;
		}
	}
	#endregion
	
	#region property - external
	public CameraType getType
	{
		get
		{
			return (0 < dataList.Count)? dataList[ 0 ].type : CameraType.None;
		}
	}
	
	public CameraData getData
	{
		get
		{
			// Random.Range with int bounds excludes the upper bound, so any index from 0 to
			// Count-1 can be chosen. The list must not be empty, which isValid reports.
			return dataList[ UnityEngine.Random.Range( 0, dataList.Count ) ];
		}
	}
	
	/// <summary>
	/// Picks at random among the entries whose no equals key, so several entries with the same
	/// number act as alternatives. Returns null when none match or when the list is empty.
	/// </summary>
	public CameraData GetData(int key)
	{
		if( null != dataList && 0 < dataList.Count )
		{
			List< CameraData > list	= new List< CameraData >();
			foreach(CameraData data in dataList)
			{
				if( data.no == key )
				{
					list.Add( data );
				}
			}
			if( 0 < list.Count )
			{
				return list[ UnityEngine.Random.Range( 0, list.Count ) ];
			}
		}
		return null;
	}
	#endregion
}
