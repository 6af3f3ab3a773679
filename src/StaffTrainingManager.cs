/*
 * Keeps the list of staff training slots, each a StaffTrainingSlot with its own byte index, and
 * looks slots up by that index. Initialize opens slot 1, and any slot index not in the list counts
 * as locked.
 */
using System.Collections.Generic;

public class StaffTrainingManager : Singleton<StaffTrainingManager>
{
	#region constructor/destructor/reset/initialize/finalize
	public StaffTrainingManager()
	{
		lstSlots = new List<StaffTrainingSlot>(3);
	}
	#endregion // constructor/destructor/reset/initialize/finalize


	#region property
	public List<StaffTrainingSlot> lstSlots { get; private set; }
	public bool isValid { get { return (0 < lstSlots.Count) ? true : false; } }
	#endregion // property


	#region mothod
	public void Initialize()
	{
		Add( 1 );
	}

	public void Destroy()
	{
		lstSlots.Clear();
	}

	/// <summary>
	/// Has the same effect as Destroy: every slot is dropped, so Initialize must run again to
	/// reopen slot 1.
	/// </summary>
	public void Cleanup()
	{
		lstSlots.Clear();
	}

	/// <summary>
	/// Clears each slot's contents but keeps the slots, unlike Cleanup.
	/// </summary>
	public void Reset()
	{
		for( int i=0; i<lstSlots.Count; ++i )
		{
			if( null != lstSlots[i] )
			{
				lstSlots[i].Reset();
			}
		}
	}

	/// <summary>
	/// Does not duplicate: an index already in the list returns its existing slot, so a second
	/// Initialize adds nothing.
	/// </summary>
	public StaffTrainingSlot Add( byte slotIndex )
	{
		StaffTrainingSlot findSlot = Get( slotIndex );
		if( null == findSlot )
		{
			findSlot = new StaffTrainingSlot( slotIndex );
			lstSlots.Add( findSlot );
		}
		return findSlot;
	}

	public StaffTrainingSlot Get( byte slotIndex )
	{
		for( int i=0; i<lstSlots.Count; ++i )
		{
			if( lstSlots[i].slotIndex == slotIndex )
			{
				return lstSlots[i];
			}
		}
		return null;
	}

	public bool IsLock( byte slotIndex )
	{
		StaffTrainingSlot findSlot = Get( slotIndex );
		return ( null != findSlot ) ? false : true;
	}
	#endregion // method
}
