/*
 * Shows a player's training stats in an auction view. Apply feeds the player into a PlayerTraining
 * object, which is created on first use, and asks it to compute needed points. It then copies each
 * training entry's stat name and total value into the slot with the same index.
 */
using UnityEngine;
using System;

public class AuctionAbilityUI : UIBase
{
	[SerializeField]
	private AbilitySlotUI[] abilityUIs;

	/// <summary>
	/// Created by Init or by SetData, whichever runs first, so Apply also works if Init was never
	/// called.
	/// </summary>
	private PlayerTraining trainingData;

	[Serializable]
	public class AbilitySlotUI
	{
		public UILabel label_Title;
		public UILabel label_Value;


		public void Apply( string title, int value )
		{
			UIUtil.SetLabel( label_Title, title );
			UIUtil.SetLabel( label_Value, value.ToString() );
		}
	}

	public override void Init()
	{
		base.Init();

		if( null == trainingData )
		{
			trainingData				= new PlayerTraining();
		}
	}

	public override void Clear()
	{
		base.Clear();
	}

	public void Apply( PlayerBase pBase )
	{
		SetData( pBase );

		// The loop is bounded by the training list, not by abilityUIs, so abilityUIs needs at
		// least as many elements as there are training entries or the indexer throws.
		for( int i=0; i<trainingData.list.Count; ++i )
		{
			SetSlotUI( i, trainingData.list[ i ] );
		}
	}

	void SetData( PlayerBase pBase )
	{
		if( null == trainingData )
		{
			trainingData				= new PlayerTraining();
		}

		trainingData.Apply( pBase );
		trainingData.SetNeedPoint();
	}

	void SetSlotUI( int index, TrainingPoint point )
	{
		// Skips only null slots or null points; it does not check that the index is within the
		// array.
		if( null == abilityUIs[ index ] || null == point )
		{
			return;
		}

		abilityUIs[ index ].Apply( Manage.Utility.GetAddStatName( point.type), point.stat.statTotalValue );
	}
}
