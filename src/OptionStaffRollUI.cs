/*
 * Credits roll. Init fills a table with one pooled label per staff-roll row. After a one-second
 * delay, Update scrolls the view by a negative amount each frame using unscaled time. Once the
 * last label's y plus the scroll view's y reaches 150, the table and scroll position are reset and
 * scrolling restarts a second later, so the roll loops.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


public class OptionStaffRollUI : UIBase
{
	/// <summary>
	/// Created once in Init and reused if Init runs again.
	/// </summary>
	private GameObjectPool					goPool_Label		= null;

	private GameObject						goLastStaffRoll		= null;
	/// <summary>
	/// Gates scrolling in Update; false during each one-second pause.
	/// </summary>
	private	bool							bUpdate				= false;

	[SerializeField]
	private UIScrollView					scrollView_StaffRoll;
	[SerializeField]
	private UITable							table_StaffRoll;
	[SerializeField]
	private UILabel							label_StaffRoll;
	[SerializeField]
	private float							scollSpeed			= 0.57f;


	public override void Init()
	{
		base.Init();

		if(null == goPool_Label)
		{
			goPool_Label = GameObjectPool.MakeComponent( gameObject, label_StaffRoll.gameObject, 30, 2 );
		}

		SetString();

		bUpdate = false;
		// Invoke finds the method by name, so renaming BeginUpdate breaks this call and the one in
		// Update.
		Invoke("BeginUpdate", 1f);
	}


	public override bool Shuts()
	{
		return base.Shuts();
	}


	public override void Clear()
	{
		base.Clear();
	}

	private void SetString()
	{
		// Returns earlier labels to the pool so Refresh does not duplicate rows.
		goPool_Label.Remove( table_StaffRoll.gameObject );
		
		List<StringStaffrollData> lstData	= StringStaffrollTBL.GetDataList();
		for( int i=0; i<lstData.Count; ++i )
		{
			StringStaffrollData data	= lstData[ i ];

			GameObject goTemp			= UpdateStaffRoll( data );

			if( i == (lstData.Count - 1) )
			{
				// The last row's object marks the end of the roll for Update; if it is null,
				// Update never scrolls.
				goLastStaffRoll			= goTemp;
			}
		}

		table_StaffRoll.Reposition ();
		scrollView_StaffRoll.ResetPosition ();
	}

	public void Refresh()
	{
		SetString();
	}

	private void BeginUpdate()
	{
		bUpdate = true;
	}

	private void Update()
	{

		if(null != goLastStaffRoll && bUpdate)
		{
			// Compares the sum of the two local y values against 150 to detect that the end has
			// scrolled far enough.
			if((goLastStaffRoll.transform.localPosition.y + scrollView_StaffRoll.transform.localPosition.y)
			   >= 150f)
			{
				bUpdate = false;
				table_StaffRoll.Reposition();
				scrollView_StaffRoll.ResetPosition();

				Invoke("BeginUpdate", 1f);
			}
			else
			{
				// Unscaled time keeps the roll moving when Time.timeScale is 0.
				scrollView_StaffRoll.Scroll( Time.unscaledDeltaTime * scollSpeed * -1f);
			}
		}

	}
	
	private GameObject UpdateStaffRoll( StringStaffrollData data )
	{
		UILabel uiLabel		= goPool_Label.AddChild( table_StaffRoll.gameObject ).GetComponent<UILabel>();
		if( null == uiLabel )
		{
			return null;
		}

		uiLabel.fontSize	= data.nFontSize;

		// Rows holding "^&" show an empty line at that row's font size.
		if(data.szString.Equals("^&"))
			UIUtil.SetLabel( uiLabel, string.Empty);
		else
			UIUtil.SetLabel( uiLabel, data.szString);


		return uiLabel.gameObject;
		
	}
}
