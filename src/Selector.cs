/*
 * Tracks one selected item in a caller-supplied list. It uses the inherited adjust rule to clamp
 * or wrap every requested index, then reports the new selection through onChange. Apply must come
 * before SetChange or AddChange, and Clear forgets the list, the index and the callback.
 */
using UnityEngine;
using System.Collections.Generic;

public class Selector< T > : IndexUtil where T : class
{
	#region property
	List< T >	objList;		// object list
	int			objIndex;		// select index
	System.Action< T > onChange;
	#endregion

	#region constructor
	public Selector(IndexUtil.Type type = IndexUtil.Type.linear) : base( type )
	{
		objList		= null;
		objIndex	= 0;
		onChange	= null;
	}
	#endregion

	#region property - internal
	public int objCount
	{
		get { return ( null == objList )? 0 : objList.Count; }
	}

	public int selIndex
	{
		get { return objIndex; }
	}

	public T selObject
	{
		get { return At( objIndex ); }
	}
	#endregion

	#region public - operation

	/// <summary>
	/// Stores the caller's list itself, not a copy, and leaves objIndex unchanged, so SetChange is
	/// needed to land on a valid entry.
	/// </summary>
	public void Apply(List< T > objList, System.Action< T > onChange)
	{
		this.objList = objList;
		this.onChange = onChange;
	}
	
	public void Clear()
	{
		objList = null;
		objIndex = 0;
		onChange = null;
	}

	public bool SetChange(T chgObject)
	{
		if( null == objList || null == chgObject )
		{
			App.Utility.Assert( false );
			return false;
		}
		int index = 0;
		// Matches with Equals and stops at the first hit, so when there are duplicates the
		// earliest index wins.
		foreach(var obj in objList)
		{
			if( obj.Equals(chgObject) )
			{
				return SetChange( index );
			}
			index++;
		}
		return false;
	}
	
	public bool SetChange(int setIndex)
	{
		if( null == objList || 0 == objList.Count )
		{
			App.Utility.Assert( false );
			return false;
		}
		// Example with five items: linear turns 7 into 4, and circular turns 7 into 2 and -1 into
		// 4. onChange then receives the newly selected item.
		objIndex = adjust( setIndex, objList.Count );
		
		if( null != onChange )
		{
			onChange( selObject );
		}
		return true;
	}
	
	public bool AddChange(int addIndex)
	{
		return SetChange( objIndex + addIndex );
	}
	
	public T At(int index)
	{
		if( null == objList )
		{
			return null;
		}
		if( index < 0 )
		{
			return null;
		}
		if( objList.Count <= index )
		{
			return null;
		}
		return objList[ index ];
	}
	#endregion
}
