/*
 * Draws the continuous attendance progress bar: a slider filled to attendCount over maxCount,
 * point bars between milestones, and one pooled reward item per valid milestone, each placed along
 * the slider's width. Apply rebuilds everything from a ContinueDailyData. Adjust only updates the
 * count, label, slider and the items already built, so Apply must run before Adjust. Items are
 * matched back to their milestone through their attendCount.
 */
using UnityEngine;
using System.Collections.Generic;
using Net;
using Unit;
using Manage;
using Utility = Manage.Utility;

public class ContinueDailyCheckUI : UIBase
{
	[SerializeField]
	private StringUIs					stringUIs;

	[SerializeField]
	private UILabel						label_AttendCount;

	[SerializeField]
	private UILabel						label_MaxCount;

	[SerializeField]
	private UISlider					uiSlider;

	[SerializeField]
	private GameObject					pointBarGroup;

	[SerializeField]
	private GameObject					itemGroup;

	private GameObjectPool				goItemPool;

	private GameObjectPool				goPointBarPool;

	private List<ContinueDailyCheckItemUI>
										lstItemUI;

	private List<DailyContGiftData>		lstTBLData;

	private int							maxCount;

	private int							attendTerm;

	private int							attendCount;

	#region UIBase override

	public override void Init()
	{
		base.Init();

		goItemPool		= GameObjectPool.MakeComponent( gameObject, UIManager.LoadOBJ( new UIResc("BoxUI/DailyCheckBox/ContinueDailyItemUI") ), 4, 1 );
		goPointBarPool	= GameObjectPool.MakeComponent( gameObject, UIManager.LoadOBJ( new UIResc("BoxUI/DailyCheckBox/ContinueDailyPointBar") ), 11, 1 );

		lstItemUI = new List<ContinueDailyCheckItemUI>();

		uiSlider.value = 0;

		Unit.StringUIs.SetLabel( stringUIs, 0, 936041 );
	}

	public override void Clear()
	{
		base.Clear();

		lstItemUI.Clear();
	}

	#endregion

	public void Apply( ContinueDailyData data )
	{
		if( data == null )
			return;

		// maxCount must be set before SetSlider and SetUIPosition, because both divide by it.
		lstTBLData		= data.lstData;
		maxCount		= data.maxCount;
		attendTerm		= data.attendTerm;
		attendCount		= data.attendCount;

		SetLabel();
		SetSlider();
		SetPointBars();
		SetItem();
	}

	public void Adjust(int attendCount)
	{
		this.attendCount = attendCount;

		SetLabel	();
		SetSlider	();
		AdjustItem	();
	}

	private void SetLabel()
	{
		UIUtil.SetLabel( label_AttendCount, attendCount );
		UIUtil.SetLabel( label_MaxCount, Utility.GetStringFormat( 936042, maxCount ) );
	}

	private void SetSlider()
	{
		// With attendCount 15 and maxCount 30, the slider is set to 0.5.
		uiSlider.value = (float)attendCount/(float)maxCount;
	}

	private void SetPointBars()
	{
		if( lstTBLData == null )
			return;
		// Bars already in the group go back to the pool before the new ones are added.
		goPointBarPool.Remove(pointBarGroup);

		// Starting at 1 gives one bar fewer than there are entries: with four entries, bars sit at
		// steps 1, 2 and 3.
		for( int i = 1; i < lstTBLData.Count; ++i )
		{
			var pointBarUI = goPointBarPool.AddChild(pointBarGroup);
			if( null != pointBarUI )
			{
				SetUIPosition( i, pointBarUI.transform );
			}
		}
	}

	private void SetItem()
	{
		if( lstTBLData == null )
			return;

		goItemPool.Remove(itemGroup);
		lstItemUI.Clear();

		for( int i = 0; i < lstTBLData.Count; ++i )
		{
			if( lstTBLData[i].isValid == false )
				continue;

			var itemUI = goItemPool.AddChild(itemGroup);
			
			if( null != itemUI )
			{
				var lstItemUI = itemUI.GetComponent<ContinueDailyCheckItemUI>();
				lstItemUI.Init();
				// An item is complete once attendCount reaches its milestone. It counts as final
				// when its list position is at least maxCount minus 1.
				lstItemUI.Apply( lstTBLData[i], lstTBLData[i].attendCount <= attendCount, maxCount - 1 <= i );
				// Items are placed at their milestone count along the bar, while point bars are
				// placed at their list position.
				SetUIPosition( lstTBLData[i].attendCount, lstItemUI.transform );
				this.lstItemUI.Add( lstItemUI );
			}
		}
	}

	private void SetUIPosition(int val, Transform uiTrasform)
	{
		// The step is computed in floating point: width 500 with maxCount 30 gives 16.67 per step,
		// so the last positions reach the bar's end.
		float x	= ((float)uiSlider.backgroundWidget.width/(float)maxCount) * (float)val ;
		uiTrasform.localPosition = new Vector3( uiSlider.transform.localPosition.x + x,  uiTrasform.localPosition.y );
	}

	private void AdjustItem()
	{
		for( int i = 0; i < lstTBLData.Count; ++i )
		{
			if( lstTBLData[i].isValid == false )
				continue;
			
			var itemUI = GetItemUI( lstTBLData[i].attendCount );
			if( null != itemUI )
			{
				// The animation plays only for items that were not yet complete and whose
				// milestone has now been reached.
				bool isPlayAni = !itemUI.isComplete && lstTBLData[i].attendCount <= attendCount;
				// isPlayAni is computed before Adjust replaces isComplete, because it compares the
				// old state with the new count.
				itemUI.Adjust( lstTBLData[i].attendCount <= attendCount, maxCount - 1 <= i, isPlayAni );
			}
		}
	}

	private ContinueDailyCheckItemUI GetItemUI(int attendCount)
	{
		// A linear scan that returns the first item with that count, or null when none matches.
		for( int i = 0; i < lstItemUI.Count; ++i)
		{
			if( lstItemUI[i].attendCount == attendCount )
			{
				return lstItemUI[i];
			}
		}

		return null;
	}
}
