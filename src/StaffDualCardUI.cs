/*
 * Shows one staff entry as a two-sided card. On its first call, Apply creates a front card and a
 * back card from prefabs under this object. It gives both the same staff data, shows the front,
 * hides the back and turns off each card's BoxCollider. OnCardClick swaps the visible side and
 * then raises onClickEvent, while OnCardFront and OnCardBack set the sides explicitly.
 */
using System;
using UnityEngine;

public class StaffDualCardUI : StaffCardUI
{
	public Action		onClickEvent	=	null;

	// Member Field
	private StaffCardUI	frontCard		=	null;
	private StaffCardUI	backCard		=	null;

	// Property
	public bool			isFront			{ get { return null != frontCard ? frontCard.isActive : false; } }
	/// <summary>
	/// True only once Apply has created both sides.
	/// </summary>
	public bool			isValid			{ get { return null != frontCard && null != backCard ? true : false; } }

	public override void Init()
	{
		base.Init();
	}

	public override void Apply( StaffBase stBase = null )
	{
		staffBase = stBase;

		if(frontCard == null)
		{
			frontCard = UIUtil.GetPrefab<StaffFrontCardUI>( gameObject, new UIResc( "StaffCard/StaffFrontCardUI" ), true );
		}

		if(frontCard != null)
		{
			frontCard.Apply( stBase );
			frontCard.SetActive(true);
			SetEnbale( ref frontCard, false );
		}

		if(backCard == null)
		{
			backCard = UIUtil.GetPrefab<StaffBackCardUI>( gameObject, new UIResc( "StaffCard/StaffBackCardUI" ), true );			
		}

		if(backCard != null)
		{
			backCard.Apply( stBase );
			backCard.SetActive( false );
			SetEnbale( ref backCard, false );
		}
	}

	public override void SetTextureColor( Color inputColor )
	{
		frontCard.SetTextureColor(inputColor);
	}

	public void	OnCardClick()
	{
		bool bFlip = true;
		
		if(frontCard != null)
		{
			// XOR with true inverts isActive, so a shown side becomes hidden and a hidden side
			// becomes shown on each click.
			frontCard.SetActive(frontCard.isActive ^ bFlip);
		}

		if(backCard != null)
		{
			backCard.SetActive(backCard.isActive ^ bFlip);
		}

		if(onClickEvent != null)
		{
			onClickEvent();
		}
	}

	public void	OnCardFront( bool bActive )
	{
		if(frontCard != null)
		{
			frontCard.SetActive(bActive);
		}

		if(backCard != null)
		{
			backCard.SetActive(!bActive);
		}
	}

	public void OnCardBack( bool bActive )
	{
		if(frontCard != null)
		{
			frontCard.SetActive(!bActive);
		}

		if(backCard != null)
		{
			backCard.SetActive(bActive);
		}
	}

	/// <summary>
	/// Switches the card's BoxCollider if it has one; Apply passes false for both sides.
	/// </summary>
	private void SetEnbale( ref StaffCardUI cardUI, bool bEnable )
	{
		if(cardUI != null)
		{
			BoxCollider box = cardUI.GetComponent<BoxCollider>();
			if(box != null)
			{
				box.enabled = bEnable;
			}
		}
	}
}
