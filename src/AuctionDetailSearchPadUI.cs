/*
 * Position pad with group keys (All, All_P, All_B) and single-position keys. Init binds each key
 * type to the array element whose index equals its enum value. Clicks go through OnClickPadKey,
 * which updates toggle visuals and reports to onClickPad. Picking a group key turns every other
 * key off. Picking a single key after a group key turns the three group keys off and first reports
 * All as false, so the listener clears its list before the single key is added.
 */
using UnityEngine;


public class AuctionDetailSearchPadUI : UIBase
{
	//-----------------------------------------------------------------------
	#region Constant & Variables
	//-----------------------------------------------------------------------
	public PlayerPositionPadKeyUI[] padKeyUIs;
	public dgOnClickPadKey onClickPad;

	/// <summary>
	/// True while a group key is the active selection; decides whether a single key must first
	/// switch the group keys off.
	/// </summary>
	bool isGroupKey						= false;
	#endregion

	//-----------------------------------------------------------------------
	#region Event
	//-----------------------------------------------------------------------
	public override void Init()
	{
		base.Init();

		// padKeyUIs must be ordered by KeyType value, e.g. the key for KeyType.All sits at index
		// (int)KeyType.All.
		InitPadKey( PlayerPositionPadKeyUI.KeyType.All );
		InitPadKey( PlayerPositionPadKeyUI.KeyType.All_P );
		InitPadKey( PlayerPositionPadKeyUI.KeyType.All_B );
		InitPadKey( PlayerPositionPadKeyUI.KeyType.FB );
		InitPadKey( PlayerPositionPadKeyUI.KeyType.SB );
		InitPadKey( PlayerPositionPadKeyUI.KeyType.TB );
		InitPadKey( PlayerPositionPadKeyUI.KeyType.SS );
		InitPadKey( PlayerPositionPadKeyUI.KeyType.C );
		InitPadKey( PlayerPositionPadKeyUI.KeyType.DH );
		InitPadKey( PlayerPositionPadKeyUI.KeyType.LF );
		InitPadKey( PlayerPositionPadKeyUI.KeyType.CF );
		InitPadKey( PlayerPositionPadKeyUI.KeyType.RF );
		InitPadKey( PlayerPositionPadKeyUI.KeyType.SP );
		InitPadKey( PlayerPositionPadKeyUI.KeyType.RP );
		InitPadKey( PlayerPositionPadKeyUI.KeyType.CP );
	}

	public override void Clear()
	{
		base.Clear();
	}

	public void Apply( dgOnClickPadKey onAction )
	{
		onClickPad				= onAction;
		// Marks All visually only; the group branch of OnValuePadKey does not call onClickPad.
		OnValuePadKey( PlayerPositionPadKeyUI.KeyType.All );
	}

	void InitPadKey( PlayerPositionPadKeyUI.KeyType keyType )
	{
		App.Utility.Assert (null != padKeyUIs);
		App.Utility.Assert( (int)(keyType) < padKeyUIs.Length );

		padKeyUIs[ (int)(keyType) ].Setting( keyType, OnClickPadKey );
	}

	void OnClickPadKey( PlayerPositionPadKeyUI.KeyType keyType, bool value )
	{
		// When a key is turned off and no key reports being selected, the event becomes a
		// selection of All, so the pad does not end with nothing chosen.
		if( false == value &&
		    true == IsNonSelected() )
		{
			value			= true;
			keyType			= PlayerPositionPadKeyUI.KeyType.All;
		}

		// Turning a key off skips the visual update and is only reported.
		if( true == value )
		{
			OnValuePadKey( keyType );
		}

		if( null != onClickPad )
		{
			onClickPad( keyType, value );
		}
	}

	void OnValuePadKey( PlayerPositionPadKeyUI.KeyType keyType )
	{
		switch( keyType )
		{
			case PlayerPositionPadKeyUI.KeyType.All:
			case PlayerPositionPadKeyUI.KeyType.All_P:
			case PlayerPositionPadKeyUI.KeyType.All_B:
			{
				isGroupKey				= true;
				foreach( PlayerPositionPadKeyUI ui in padKeyUIs )
				{
					// E.g. for All_P only the All_P key stays on; every other key, single ones
					// included, is switched off.
					ui.OnValuePad( ( ui.keyType == keyType ? true : false ) );
				}
				break;
			}
			default:
			{
				if( true == isGroupKey )
				{
					isGroupKey				= false;

					SetToggleValue( PlayerPositionPadKeyUI.KeyType.All, false );
					SetToggleValue( PlayerPositionPadKeyUI.KeyType.All_P, false );
					SetToggleValue( PlayerPositionPadKeyUI.KeyType.All_B, false );

					if( null != onClickPad )
					{
						// Reported before the caller's own report of the single key, so the
						// listener clears positions and then adds that one.
						onClickPad( PlayerPositionPadKeyUI.KeyType.All, false );
					}

				}
				break;
			}
		}
	}

	bool IsNonSelected()
	{
		foreach( PlayerPositionPadKeyUI ui in padKeyUIs )
		{
			// Null elements are skipped rather than counted as unselected.
			if( null != ui )
			{
				if( true == ui.isSelected )
				{
					return false;
				}
			}
		}
		return true;

	}

	void SetToggleValue( PlayerPositionPadKeyUI.KeyType keyType, bool value )
	{
		App.Utility.Assert (null != padKeyUIs);
		App.Utility.Assert( (int)(keyType) < padKeyUIs.Length );

		padKeyUIs[ (int)( keyType ) ].OnValuePad( value );
	}
	#endregion Event
}
