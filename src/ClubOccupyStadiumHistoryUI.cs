/*
 * Stadium history page that runs as one state of an outer state machine: Enter shows it and fires
 * onEnterEvent, and Exit hides it. Apply passes the stadium record to the club history panel and
 * the record's stadium ID to the filter. Picks made in the filter are forwarded upward through
 * onClickFilter.
 */
using UnityEngine;

public class ClubOccupyStadiumHistoryUI : UIBase, IState
{
	#region serialize variables
	[SerializeField]
	ClubOccupyClubHistoryUI									uiClubHistory		= null;
	[SerializeField]
	ClubOccupyStadiumFilterUI								uiFilter			= null;
	#endregion

	#region interface delegate variables
	public System.Action<int>								onClickFilter		= null;
	public dgOnUIEvent										onEnterEvent		= null;
	#endregion

	#region interface IState
	public void Enter()
	{
		SetActive (true);
		if (onEnterEvent != null)
			onEnterEvent ();
	}

	public void Execute()
	{}

	public void Exit()
	{
		SetActive (false);
	}
	#endregion

	#region public override method
	public override void Init()
	{
		base.Init();

		if(null != uiClubHistory)
			uiClubHistory.Init();

		if(null != uiFilter)
			uiFilter.Init();
	}

	public override void Clear()
	{
		if(null != uiClubHistory)
			uiClubHistory.Clear();

		if(null != uiFilter)
			uiFilter.Clear();

		base.Clear();
	}
	#endregion

	#region interface method
	public void Apply(ClubOccupyHistory.SetInfo setInfo)
	{
		SetHistory(setInfo.stadiumRecord);
		// The filter is handed the record's stadium ID, so the stadium marked in the drop-down
		// matches the record shown.
		SetFilter(setInfo.stadiumRecord.stadiumID);
	}
	#endregion

	#region private method
	void SetHistory(ClubOccupyHistory.StadiumRecord record)
	{
		if(null != uiClubHistory)
			uiClubHistory.Apply(record);
	}

	void SetFilter(int stadiumID)
	{
		if(null != uiFilter)
		{
			uiFilter.Apply(stadiumID);
			// Subscribed again on every Apply; plain assignment replaces the earlier handler
			// instead of adding a second one.
			uiFilter.onClickFilter				= OnClickFilter;
		}
	}

	void OnClickFilter(int stadiumID)
	{
		if(null != onClickFilter)
			onClickFilter(stadiumID);
	}
	#endregion
}
