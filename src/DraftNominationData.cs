/*
 * Holds nomination data per draft type. A DraftNominationDataList collects DraftNominationKindData
 * entries, one per player kind. Each kind maps an item effect value to its pick count.
 * DraftNominationTBL fills these objects and uses their lookups.
 */
using UnityEngine;
using System.Collections.Generic;

public class DraftNominationItemData
{
	public int						effectValue;
	public int						pickCount;

	#region Constructor

	public DraftNominationItemData( int _effectValue, int _pickCount )
	{
		effectValue = _effectValue;
		pickCount = _pickCount;
	}

	#endregion
}

public class DraftNominationKindData
{
	public int						draftType;
	public int						playerKind;
	public int						limitMaxCount;
	public Dictionary<int, DraftNominationItemData>	lstItem;

	#region Constructor

	public DraftNominationKindData()
	{
		lstItem = new Dictionary<int, DraftNominationItemData>();
	}

	#endregion

	#region Public Method

	/// <summary>
	/// Keyed by effectValue, so adding a second item with the same value throws.
	/// </summary>
	public void Add( DraftNominationItemData data )
	{
		lstItem.Add( data.effectValue, data );
	}
	/// <summary>
	/// Casts the category to its underlying int and reuses the int lookup.
	/// </summary>
	public DraftNominationItemData GetData( ITEM_EFFECT_CATEGORY itemEffectCategory )
	{
		return GetData( (int)itemEffectCategory );
	}
	/// <summary>
	/// A missing effect value logs through the table singleton and returns null.
	/// </summary>
	public DraftNominationItemData GetData( int itemEffectValue )
	{
		DraftNominationItemData data = null;
		if( false == lstItem.TryGetValue( itemEffectValue, out data ) )
		{
			Debug.LogErrorFormat( "[TBL] {0} : data({1}) is not exists!", DraftNominationTBL.Inst.ToString(), itemEffectValue );
		}
		return data;
	}

	#endregion
}

public class DraftNominationDataList
{
	#region Constructor

	public DraftNominationDataList(  int _draftType )
	{
		draftType = _draftType;
		lstKindDatas = new List<DraftNominationKindData>();
	}

	#endregion

	#region Public Property

	public int draftType			{ get; private set; }
	public List<DraftNominationKindData> lstKindDatas
									{ get; private set; }

	#endregion

	public void Add( DraftNominationKindData data )
	{
		lstKindDatas.Add( data );
	}
}
