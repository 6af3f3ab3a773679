/*
 * Draft-creation step screen: each icon slot is filled from the draft list table with name,
 * description and price, two buttons report the chosen draft's uID through onCreate, and a reset
 * countdown shows while setInfo is in reset mode. Apply stores setInfo and fills the icons;
 * Execute, as this state's per-tick step, calls OnUpdate to redraw the countdown from the stored
 * setInfo. Enter and Exit show and hide the screen, and Enter also fires onEnterEvent.
 */
using System;
using UnityEngine;
using Manage.Draft;

public class PlayerDraftCreateStepUI : UIBase, IState, IPlayerDraftRefresh
{
	[SerializeField] private CreateDraftIconUI[]    uiDraftIcons;
	[SerializeField] private UILabel				label_CreateDesc;
	[SerializeField] private UILabel				label_WarringDesc;
	[SerializeField] private GameObject             rootResetGroup;
	[SerializeField] private UILabel				label_ResetDesc;
	[SerializeField] private UILabel                label_ResetTime;
	
	[Serializable]
	public class CreateDraftIconUI
	{
		[SerializeField] private GameObject     root;
		[SerializeField] private UILabel		label_DraftName;
		[SerializeField] private UILabel        label_DraftDesc;
		[SerializeField] private GameObject     costGroup;
		[SerializeField] private UILabel        label_CurrCost;
		[SerializeField] private UILabel        label_PrevCost;
		
		/// <summary>
		/// Set only by a non-null Apply; the click handlers read its uID, so slots 0 and 1 must
		/// have been applied before a button is pressed.
		/// </summary>
		public  DraftCreateData                     draftData { get; private set; }

		public void Apply( DraftCreateData data )
		{
			// A null row leaves the slot's labels and its previous draftData as they were.
			if( null != data )
			{
				this.draftData = data;
				UIUtil.SetLabel( this.label_DraftName,     data.strNameID );
				UIUtil.SetLabel( this.label_DraftDesc,     data.strDescID );

				SetCostInfo( data );
			}
		}

		private void SetCostInfo( DraftCreateData data )
		{
			UIUtil.SetActive( this.costGroup, data.isCost );

			// With an event price both labels show, current holding the event price and previous
			// the regular one; otherwise the previous label is hidden and current shows costValue.
			if( data.isCost )
			{
				UIUtil.SetActive( this.label_PrevCost, data.isEvent );

				if( data.isEvent )
				{
					UIUtil.SetLabel( this.label_CurrCost, Manage.Utility.GetMoneyText( data.eventCostValue, false ) + " " + GetCostTypeName( data.costType ) );
					UIUtil.SetLabel( this.label_PrevCost, Manage.Utility.GetMoneyText( data.costValue, false ) + " " + GetCostTypeName( data.costType ) );
				}
				else
				{
					UIUtil.SetLabel( this.label_CurrCost, Manage.Utility.GetMoneyText( data.costValue, false ) + " " + GetCostTypeName( data.costType ) );
				}
			}
		}

		/// <summary>
		/// Point, cash and mileage map to their string IDs; any other type yields an empty name,
		/// leaving the price text with a trailing space.
		/// </summary>
		private string GetCostTypeName( E_GAME_MONEY type )
		{
			switch( type )
			{
			case E_GAME_MONEY.eGM_POINT:		return Manage.Utility.GetString( 900953 );
			case E_GAME_MONEY.eGM_CASH:			return Manage.Utility.GetString( 900954 );
			case E_GAME_MONEY.eGM_MILEAGE:		return Manage.Utility.GetString( 900955 );
			}
			return string.Empty;
		}
	}

	/// <summary>
	/// Kept from the last Apply so OnUpdate can redraw the countdown each tick; while it is null
	/// OnUpdate does nothing.
	/// </summary>
	private PlayerDraft.SetInfo	setInfo;

	public Action<int>			onCreate = null;
	public Action				onEnterEvent = null;

	public void OnUpdate()
	{
		if( null != setInfo )
		{
			SetResetGroup( setInfo );
		}
	}

	public void Init ()
	{
		SetStaticUI();
	}

	public void Apply(PlayerDraft.SetInfo _setInfo)
	{
		this.setInfo = _setInfo;
		SetDraftIcon();

		SetResetGroup( setInfo );
	}

	public void Adjust(PlayerDraft.SetInfo _setInfo)
	{
	}

	private void SetStaticUI()
	{
		UIUtil.SetLabel( this.label_CreateDesc,	934006 );
		UIUtil.SetLabel( this.label_WarringDesc, 934007 );
		UIUtil.SetLabel( this.label_ResetDesc,	934008 );
	}

	private void SetDraftIcon()
	{
		if( null != uiDraftIcons &&
		    0 < uiDraftIcons.Length )
		{
			// Table IDs start at 1 and follow array order, so slot 0 gets row 1 and slot 1 gets
			// row 2, which is what the basic and premium buttons rely on.
			int id = 1;

			foreach( var uiBase in uiDraftIcons )
			{
				var data = Manage.Draft.DraftListTBL.GetData( id++ );
				uiBase.Apply( data );
			}
		}
	}

	private void SetResetGroup( PlayerDraft.SetInfo _setInfo )
	{
		UIUtil.SetActive( this.rootResetGroup, setInfo.isResetMode );
		
		if( setInfo.isResetMode )
		{
			SetResetTime( _setInfo );
		}
	}

	private void SetResetTime( PlayerDraft.SetInfo _setInfo )
	{
		if( _setInfo.isResetMode )
		{
			// Only the two largest nonzero units are shown: 2 days 5 hours 30 minutes gives the
			// 934001 text with 2, the 934002 text with 5, then 934005; with every unit at zero no
			// branch runs and the label keeps its last text.
			if( 0 < setInfo.resetExpireTime.days )
			{
				var text = string.Format( "{0} {1} {2}", Manage.Utility.GetStringFormat( 934001, setInfo.resetExpireTime.days ), Manage.Utility.GetStringFormat( 934002, setInfo.resetExpireTime.hours ), Manage.Utility.GetString( 934005 ) );
				UIUtil.SetLabel( label_ResetTime, text );
			}
			else if( 0 < setInfo.resetExpireTime.hours )
			{
				var text = string.Format( "{0} {1} {2}", Manage.Utility.GetStringFormat( 934002, setInfo.resetExpireTime.hours ), Manage.Utility.GetStringFormat( 934003, setInfo.resetExpireTime.minutes ), Manage.Utility.GetString( 934005 ) );
				UIUtil.SetLabel( label_ResetTime, text );
			}
			else if( 0 < setInfo.resetExpireTime.minutes )
			{
				var text = string.Format( "{0} {1} {2}", Manage.Utility.GetStringFormat( 934003, setInfo.resetExpireTime.minutes ), Manage.Utility.GetStringFormat( 934004, setInfo.resetExpireTime.seconds ), Manage.Utility.GetString( 934005 ) );
				UIUtil.SetLabel( label_ResetTime, text );
			}
			else if( 0 < setInfo.resetExpireTime.seconds )
			{
				var text = string.Format( "{0} {1}", Manage.Utility.GetStringFormat( 934004, setInfo.resetExpireTime.seconds ), Manage.Utility.GetString( 934005 ) );
				UIUtil.SetLabel( label_ResetTime, text );
			}
		}
	}


#region Event

	public void OnClickBasicDraft()
	{
		AppSound.PlayUISound( UIEffectSound.MenuSelect );

		OnDraftCreate( this.uiDraftIcons[0].draftData.uID );
	}

	public void OnClickPremiumDraft()
	{
		AppSound.PlayUISound( UIEffectSound.MenuSelect );

		OnDraftCreate( this.uiDraftIcons[1].draftData.uID );
	}

	private void OnDraftCreate( int draftType )
	{
		if( null != this.onCreate )
			onCreate( draftType );
	}

#endregion


#region IState
	
	public void Enter ()
	{
		SetActive(true);
		if( null != this.onEnterEvent )
		{
			onEnterEvent();
		}
	}
	public void Execute()
	{
		OnUpdate();
	}
	public void Exit ()
	{
		SetActive(false);
	}
	
#endregion
}
