/*
 * Shows one group number as a 1-based label, lights its selection sprite when its number matches
 * the selected one, and reports its stored number through onClickGroupNo when clicked.
 */
using System;
using UnityEngine;


public class NominationGroupNoItemUI : UIBase
{
	[SerializeField] private UILabel	label_GroupNo;
	[SerializeField] private UISprite	sprite_Selected;
	

	public System.Action<int>	onClickGroupNo = null;

	public int					groupNo { get; private set; }
	/// <summary>
	/// Stored numbers start at 0 and the label counts from 1, so group 0 reads "1".
	/// </summary>
	private int					viewNo { get { return groupNo + 1 ; } }


	public void Apply( int _groupNo )
	{
		groupNo = _groupNo;
		UIUtil.SetLabel( label_GroupNo, viewNo.ToString() );
	}

	public void SetSelected( int selectNo )
	{
		SetSelected( groupNo.Equals( selectNo ) );
	}

	private void SetSelected( bool active )
	{
		UIUtil.SetActive( sprite_Selected, active );
	}


#region ClickEvent

	public void OnClickGroupNo()
	{
		if( null != this.onClickGroupNo )
		{
			onClickGroupNo( groupNo );
		}
	}

#endregion
}
