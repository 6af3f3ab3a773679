/*
 * Shows one player card in the enchant card list, with an optional event tag that marks cards that
 * qualify for the enchant step event. Apply builds the inner small card from a prefab under
 * goCardRoot, forwards its click and press callbacks through onClickLineupCard and onDetail, and
 * resets the blind overlay. The nested EventTagUI keeps the player and the event entries that
 * player satisfies. Action either flags the card as a possible enchant target (no target given)
 * or, once a target is chosen, shows the event rate when this card is a matching material.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class PlayerEnchantCardItem : UIBase
{
	#region Callback


	public delegate void dgOnClickIndexEvent( int index );

	public dgOnClickIndexEvent onClickLineupCard;
	public dgOnUIEventArg1 onDetail;

	#endregion

	#region public : Properties
	
	public int uniqueID { get { return uiSmallCard.uniqueID; } }
	public int playerUID { get { return uiSmallCard.playerID; } }

	#endregion

	#region public : Functions

	/// <summary>
	/// Does nothing when player is null. uniqueID, playerUID and SetSelected all read through
	/// uiSmallCard, so they need one earlier Apply with a non-null player.
	/// </summary>
	public void Apply( PlayerBase player )
	{
		if ( player != null )
		{
			uiSmallCard = UIUtil.GetPrefab<SmallCardItem>( goCardRoot, prefab_SmallCard, false );
			
			uiSmallCard.Apply( player );
			uiSmallCard.SetCheckActive( true );
			uiSmallCard.onClickUID = OnClickLineupCard;
			uiSmallCard.onPressEvent = OnDetail;

			// Runs EventTagUI.Apply, which rebuilds the event data for this player and ends in
			// Action(null), so the tag starts in target mode.
			unit_EventTag.Apply( player );

			uiSmallCard.SetActiveRosterIcon( uiSmallCard.isRosterResisted );

			SetBlindCard( false );
		}
	}

	//블라인드 카드 처리
	public void SetBlindCard( bool bBlind )
	{
		// The blind sprite and the box collider move together: the collider is enabled only while
		// the blind sprite is shown.
		if ( bBlind )
		{
			UIUtil.SetActive( sprite_Blind, true );
			boxCollider.enabled = true;
		}
		else
		{
			UIUtil.SetActive( sprite_Blind, false );
			boxCollider.enabled = false;
		}
	}

	public void SetSelected( bool bActive, Card.SelectType colorType = Card.SelectType.Dest )
	{
		uiSmallCard.SetSelected( bActive, colorType );
	}

	/// <summary>
	/// Passing null switches the tag back to target mode. Passing the chosen target shows this
	/// card's event rate when it is a valid material for that target.
	/// </summary>
	public void SetEventTag( PlayerBase target )
	{
		unit_EventTag.Action( target );
	}
	
	#endregion

	#region private : variable

	[SerializeField] private GameObject goCardRoot; // small card parent 
	[SerializeField] private GameObject prefab_SmallCard;
	[SerializeField] private EventTagUI unit_EventTag;

	// select option
	[SerializeField] private UIWidget uiWidget;		// beSelect control
	[SerializeField] private BoxCollider boxCollider;
	[SerializeField] private UISprite sprite_Blind;

	private SmallCardItem uiSmallCard;

	#endregion


	#region Event

	private void OnClickLineupCard( int nUniqueID )
	{
		if ( onClickLineupCard != null )
			onClickLineupCard( nUniqueID );
	}

	private void OnDetail( int id )
	{
		if ( onDetail != null )
			onDetail( id );
	}

	#endregion


	/// <summary>
	/// Event tag widget for one card. eventInfo is cleared and refilled on every Apply, and Action
	/// reads it to choose between hiding the tag, the target-style tag and the material-style tag
	/// that shows the rate.
	/// </summary>
	[System.Serializable]
	class EventTagUI 
	{
		[SerializeField] private GameObject go_Root;
		[SerializeField] private UISprite sprite_event;
		[SerializeField] private UILabel labal_event;

		class EventInfo
		{
			public PlayerBase player;
			public List<EnchantStepEvent.Info> infoList;

			/// <summary>
			/// Both the player and the satisfied entry list must be set. Apply and Clear are the
			/// only writers of these fields.
			/// </summary>
			public bool isValid { get { return (player != null && infoList != null) ? true : false; } }
			public bool isTarget { get { return IsTargetBase(); } }
			public bool isSource { get { return IsSourceBase(); } }
			public EnchantStepEvent.Info currInfo { get; private set; }
			/// <summary>
			/// Stays empty until IsSource has found a match, because IsSource is the only method
			/// that sets currInfo.
			/// </summary>
			public string percent { get { return currInfo == null ? string.Empty : Manage.Utility.GetStringFormat( 925559, currInfo.percent ); } }

			public void Apply( PlayerBase player, List<EnchantStepEvent.Info> infoList )
			{
				this.player = player;
				this.infoList = infoList;
			}

			public void Clear()
			{
				this.player = null;
				this.infoList = null;
				this.currInfo = null;
			}

			/// <summary>
			/// True when this player's enchant level equals the destEnchant of any stored entry,
			/// which means the card could be enchanted under the event.
			/// </summary>
			private bool IsTargetBase()
			{
				if ( infoList != null && 0 < infoList.Count )
				{
					foreach ( var data in infoList )
					{
						if ( isValid && player.playerEnchant == data.destEnchant )
							return true;
					}
				}

				return false;
			}

			private bool IsSourceBase()
			{
				if ( infoList != null && 0 < infoList.Count )
				{
					foreach ( var data in infoList )
					{
						if ( isValid && player.playerEnchant == data.srcEnchant )
							return true;
					}	
				}

				return false;
			}

			/// <summary>
			/// Two passes. First it keeps the entries whose destEnchant equals the target's level,
			/// then it takes the first of those whose srcEnchant equals this player's level.
			/// Example: entries {dest 5, src 3}, {dest 5, src 4}, {dest 6, src 3}, target at 5 and
			/// this player at 4 keep the first two, the second matches, and currInfo becomes {dest
			/// 5, src 4}.
			/// </summary>
			public bool IsSource( PlayerBase target )
			{
				// Reset first, so a failed match leaves percent empty instead of showing an
				// earlier rate.
				currInfo = null;

				if ( infoList != null && 0 < infoList.Count )
				{
					List<EnchantStepEvent.Info> matchedList = new List<EnchantStepEvent.Info>();

					foreach ( var data in infoList )
					{
						if ( target.playerEnchant == data.destEnchant )
							matchedList.Add( data );
					}

					if ( 0 < matchedList.Count )
					{
						foreach ( var data in matchedList )
						{
							if ( player.playerEnchant == data.srcEnchant )
							{
								currInfo = data;
								return true;
							}
						}
					}
				}

				return false;
			}
		}

		private EventInfo eventInfo = new EventInfo();

		/// <summary>
		/// Clears before fetching, so a player with no satisfied entries leaves eventInfo invalid
		/// and the tag stays hidden.
		/// </summary>
		public void Apply( PlayerBase player )
		{
			eventInfo.Clear();

			var eventData = Singleton<DynamicEventManager>.Inst.GetEventData<EnchantStepEvent>( DynamicEvent.Type.EnchantStep );
			if ( eventData != null && eventData.IsActiveLimitCheck() )
			{
				var lstInfo = eventData.Satisfy( player );
				if ( lstInfo != null )
				{
					eventInfo.Apply( player, lstInfo );
				}
			}

			Action( null );
		}

		public void Action( PlayerBase target )
		{
			// The tag is hidden whenever the step event is not active, whatever eventInfo holds.
			if ( !Singleton<DynamicEventManager>.Inst.IsActive( DynamicEvent.Type.EnchantStep ) )
			{
				UIUtil.SetActive( go_Root, false );
				return;
			}

			if ( target == null )
			{
				UIUtil.SetActive( go_Root, eventInfo.isTarget );

				// Colour and label are set only when the tag ended up visible.
				if ( go_Root.activeSelf )
				{
					UIUtil.SetColor( sprite_event, CustomColor.Color_12 );
					UIUtil.SetLabel( labal_event, 925558, CustomColor.Color_08 );
				}
			}
			else
			{
				// IsSource also records currInfo, which the percent label below reads.
				UIUtil.SetActive( go_Root, eventInfo.IsSource( target ) );

				if ( go_Root.activeSelf )
				{
					UIUtil.SetColor( sprite_event, CustomColor.Color_18 );
					UIUtil.SetLabel( labal_event, eventInfo.percent , CustomColor.Color_08 );
				}
			}
		}
	}
}
