/*
 * One mode tab button tied to a serialized mode type. Apply marks the button selected when that
 * type matches the current mode, sets its name and colors, and toggles the select background. A
 * click plays a sound and reports the button's move type through onClickMode.
 */
using UnityEngine;
using System;

//--------------------------------------------------
//--------------------------------------------------
// VersusModeSelectButtonUI
//--------------------------------------------------
//--------------------------------------------------
public class VersusModeSelectButtonUI : FrameFilterSortItem
{
	[SerializeField] private UISprite sprite_SelectBG;
	[SerializeField] Versus.eModeType modeType;
	public Action<VersusMode.ModeMoveType> onClickMode;


	/// <summary>
	/// Derived from modeType on every read and never stored.
	/// </summary>
	public VersusMode.ModeMoveType moveModeType{ get{ return GetModeType(); } }


	//--------------------------------------------------
	// initialize
	//--------------------------------------------------
	public override void Init()
	{
		base.Init();
	}

	//--------------------------------------------------
	// UI event
	//--------------------------------------------------
	public override void OnPressItem()
	{
		base.OnPressItem();
	}
	public override void OnReleaseItem()
	{
		base.OnReleaseItem();
	}
	public override void OnClickItem()
	{
		AppSound.PlayUISound( UIEffectSound.MenuSelect );
		base.OnClickItem();

		// Fires after the base click handling, with the move type mapped from this button's mode.
		if( onClickMode != null )
			onClickMode( moveModeType );
	}

	//--------------------------------------------------
	// [inner] get~
	//--------------------------------------------------
	private VersusMode.ModeMoveType GetModeType()
	{
		switch( modeType )
		{
		case	Versus.eModeType.Action: 	return VersusMode.ModeMoveType.Action;
		case	Versus.eModeType.Simulation: 		return VersusMode.ModeMoveType.Simul;
		case	Versus.eModeType.Friendly: 		return VersusMode.ModeMoveType.Friendly;
		// Any other mode (no move type of its own) falls back to Action, so such a button moves to the
		// action tab.
		default: 									return VersusMode.ModeMoveType.Action;
		}
	}


	//--------------------------------------------------
	// set
	//--------------------------------------------------
	protected override void	SetColors()
	{
		// Fills the inherited color fields from fixed ContentsColorTBL entries.
		color_DefaultBG	= ContentsColorTBL.GetColor( 5 );
		color_PressBG	= ContentsColorTBL.GetColor( 7 );

		color_DefaultLabel = ContentsColorTBL.GetColor( 10 );
		color_PressLabel = ContentsColorTBL.GetColor( 19 );

		color_SelectLabel = ContentsColorTBL.GetColor( 8 );
	}
	protected override UIColor GetColorByLabel( FrameFilterSortItem.SelectType selType )
	{
		return base.GetColorByLabel( selType );
	}
	protected override UIColor GetColorBySpriteBG( FrameFilterSortItem.SelectType selType )
	{
		return base.GetColorBySpriteBG( selType );
	}

	public void	Apply( Versus.eModeType selMode )
	{
		// The name text is the same in both branches. Only the select type differs, and it drives
		// the select background and both colors set below.
		if( selMode == modeType )
		{
			currSelType = SelectType.Select;
			UIUtil.SetLabel( label_Name, GetSortName() );
		}
		else
		{
			currSelType = SelectType.Default;
			UIUtil.SetLabel( label_Name, GetSortName() );
		}

		SetSelectBG();

		UIUtil.SetColor( label_Name, GetColorByLabel( currSelType ) );
		UIUtil.SetColor( sprite_BG, GetColorBySpriteBG( currSelType ) );
	}
	private void	SetSelectBG()
	{
		// The highlight sprite is shown only while the button is in the Select state.
		UIUtil.SetActive( sprite_SelectBG, currSelType == SelectType.Select );
	}
	private string GetSortName()
	{
		switch ( modeType )
		{
			case	Versus.eModeType.Action:		return Manage.Utility.GetString( 913053 ); // 액션
			case	Versus.eModeType.Simulation:	return Manage.Utility.GetString( 913052 ); // 시뮬
			case	Versus.eModeType.Friendly:		return Manage.Utility.GetString( 913054 ); // 친선
			default:
				break;
		}

		// Modes other than Action, Simulation and Friendly get an empty name.
		return string.Empty;
	}
}
