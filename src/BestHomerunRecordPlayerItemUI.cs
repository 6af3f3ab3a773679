/*
 * Shows one best-homerun ranking box for the record kind set in the inspector. Init tags every
 * ranker row with that kind. Apply sets the title for the kind, then fills the rows in order from
 * a record list. An empty or null list hides the whole box.
 */
using Manage;
using UnityEngine;
using System.Collections.Generic;


public class BestHomerunRecordPlayerItemUI : UIBase
{
	[SerializeField] UILabel	label_BestTitle;
	[SerializeField] UIGrid		uiGrid;
	[SerializeField] IntegrationRecordHomerunPlayerItemUI[]	uiRankers;
	[SerializeField] Integration.Record.HomerunType			recType;


	// -- Implement UIBase -- //
	public override void Init()
	{
		base.Init();

		// The null and length guard lets a box with no rankers assigned initialise without error.
		if( null != uiRankers && 0 < uiRankers.Length )
		{
			foreach( IntegrationRecordHomerunPlayerItemUI item in uiRankers )
				item.SetType( recType );
		}
	}

	public void Apply( List<Integration.Record.HomerunRacePlayerRecord> lstRec )
	{
		SetTitle();
		SetItems( lstRec );
	}

	private void Reset()
	{
		// Pre-increment numbers the rows from 1, so the first row gets 1, not 0.
		int index = 0;
		foreach( IntegrationRecordHomerunPlayerItemUI item in uiRankers )
			item.Reset( ++index );
	}

	private void SetTitle()
	{
		string title = string.Empty;
		switch( recType )
		{
		case Integration.Record.HomerunType.Point:		title = Utility.GetString(940026);	break;
		case Integration.Record.HomerunType.Distance:	title = Utility.GetString(940027);	break;
		case Integration.Record.HomerunType.Homerun:	title = Utility.GetString(940028);	break;
		case Integration.Record.HomerunType.Combo:		title = Utility.GetString(940029);	break;
		}
		UIUtil.SetLabel( label_BestTitle, title );
	}

	private void SetItems( List<Integration.Record.HomerunRacePlayerRecord> lstRec )
	{
		Reset();

		// A null list and an empty list both count as "no records", and the box is hidden for
		// either.
		bool bExist = (null != lstRec && 0 < lstRec.Count);
		SetActive( bExist );

		if( true == bExist )
		{
			// Rows beyond the list get null. With 3 rankers and 2 records, row 3 gets null while
			// rows 1 and 2 get records.
			for( int i = 0; i < uiRankers.Length; ++i )
			{
				// Apply
				Integration.Record.HomerunRacePlayerRecord rec = i < lstRec.Count ? lstRec[i] : null;
				uiRankers[i].Apply( rec );
			}
		}

		if( null != uiGrid )
		{
			// The grid is repositioned even when the box was just hidden.
			uiGrid.Reposition();
		}
	}
}
