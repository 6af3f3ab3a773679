/*
 * Club mission panel. Init creates a row pool from goPrefab only when no pool was assigned in the
 * inspector, and Clear defers to the base class. Timers and the reward and move callbacks are
 * declared for the day and weekly lists.
 */
using UnityEngine;

using Club;
using Net;
using Manage;

public class ClubMainMissionUI : UIBase
{
	#region Inspector Variables
	[SerializeField]
	Unit.StringUIs	stringUIs;

	[SerializeField]
	UILabel				label_Time;
	[SerializeField]
	UIScrollView		sv;
	[SerializeField]
	UIGrid				grid;
	[SerializeField]
	GameObjectPool		goPool;
	[SerializeField]
	GameObject			goPrefab;

	[SerializeField]
	UILabel				label_WeeklyTime;
	[SerializeField]
	UIScrollView		sv_Weekly;
	[SerializeField]
	UIGrid				grid_Weekly;
	#endregion

	#region Variables
	Club.Timer		dayTimer;
	Club.Timer		weeklyTimer;

	public System.Action<int>		onClickReward	{ get; set; }
	public System.Action<int, int>	onClickMove		{ get; set; }
	#endregion

	#region Property
	#endregion

	public override void Init()
	{
		base.Init();
		// Create pool
		if(null == goPool)
		{
			goPool = GameObjectPool.MakeComponent(gameObject, goPrefab, 10, 2);
		}
	}

	public override void Clear()
	{
		base.Clear();
	}
}
