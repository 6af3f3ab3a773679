/*
 * Shows one milestone reward of the continuous attendance bar: its item icon, the attendance count
 * label, and whether the milestone is complete or is the final one. ContinueDailyCheckUI creates
 * it and calls Init and Apply. It later calls Adjust to update the state and play the completion
 * animation.
 */
using UnityEngine;
using Unit;
using Manage;
using Utility = Manage.Utility;

public class ContinueDailyCheckItemUI : UIBase
{
	[SerializeField]
	private ItemUnitUI				itemUnit;

	[SerializeField]
	private UILabel					label_Date;

	[SerializeField]
	private UISprite				sprite_Date;

	[SerializeField]
	private GameObject				maxGroup;

	[SerializeField]
	private GameObject				completeGroup;

	[SerializeField]
	private Animation				ani_Complete;

	/// <summary>
	/// The parent looks items up by this count when adjusting them.
	/// </summary>
	public int						attendCount { get; private set; }

	public bool						isComplete { get; private set; }

	#region UIBase override

	public override void Init()
	{
		base.Init();

		itemUnit.SetToolTip(Singleton<ItemToolTip>.Inst);
		itemUnit.SetItemIconPrefab(new UIResc(AppResc.uiItemIcon64));
		itemUnit.SetViewer(new ItemUnitUI.Viewer(true, true));
	}

	#endregion

	public void Apply( DailyContGiftData data, bool isComplete, bool isMax )
	{
		// Null or invalid data leaves the item's previous state unchanged.
		if( data == null ||
			data.isValid == false )
			return;

		attendCount = data.attendCount;
		this.isComplete = isComplete;

		SetItme( data );
		SetLabel( data );
		SetBoxUI(isComplete, isMax);
	}

	public void Adjust(bool isComplete, bool isMax, bool isPlayAni )
	{
		this.isComplete = isComplete;

		SetBoxUI(isComplete, isMax);

		if( isPlayAni )
		{
			ani_Complete.Play();
		}
	}

	private void SetItme(DailyContGiftData data)
	{
		var itemUnit = new ItemUnit(data.itemUID, data.itemValue);
		this.itemUnit.Apply( itemUnit, false );
	}

	private void SetLabel( DailyContGiftData data )
	{
		UIUtil.SetLabel( label_Date, Utility.GetStringFormat( 936043, data.attendCount ));
	}

	private void SetBoxUI(bool isComplete, bool isMax)
	{
		// completeGroup follows isComplete. maxGroup shows only for a final milestone that is not
		// yet complete, and the date sprite takes color 27 in that same case and color 8
		// otherwise. For example, isComplete false with isMax true shows maxGroup and color 27,
		// while both true shows completeGroup and color 8.
		bool activeComplete = isComplete && isMax;

		UIUtil.SetActive(completeGroup, isComplete);
		UIUtil.SetActive(maxGroup, !activeComplete && isMax);

		UIUtil.SetColor(sprite_Date, !isComplete && !activeComplete && isMax ? ContentsColorTBL.GetColor(27) : ContentsColorTBL.GetColor(8));
	}
}
