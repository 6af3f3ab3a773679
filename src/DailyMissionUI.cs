/*
 * Shows the daily mission list. Refresh clears the pooled rows under the grid, then adds an
 * optional event-mission row followed by one row per daily mission, and gives every row the same
 * click callback. It then resets the scroll view, repositions the grid, enables the receive-all
 * button from MissionDailyManager's reward count and writes a completed/total counter. Init fills
 * three fixed labels before the base initialization runs. The receive-all button is wired to
 * OnAllReceive, which forwards to an action the owning sub-scene supplies.
 */
using UnityEngine;
using System.Collections.Generic;

public class DailyMissionUI : UIBase
{
	#region 레이블
	//----------------------------------------------------------------------
	// 레이블
	//----------------------------------------------------------------------
	[SerializeField] UILabel[] label;
	/// <summary>
	/// Shows "completed/total". For example, completecount 3 with five entries in datalist gives
	/// "3/5". The event row is not counted in the total.
	/// </summary>
	[SerializeField] UILabel label_completeCount;
	//----------------------------------------------------------------------
	#endregion

	#region 스크롤
	//----------------------------------------------------------------------
	// 스크롤
	//----------------------------------------------------------------------
	[SerializeField] UIScrollView Scroll;
	[SerializeField] UIGrid Grid;
	//----------------------------------------------------------------------
	#endregion

	#region 풀
	//----------------------------------------------------------------------
	// 풀
	//----------------------------------------------------------------------
	[SerializeField] GameObjectPool pool;
	//----------------------------------------------------------------------
	#endregion

	#region 버튼
	//----------------------------------------------------------------------
	// 버튼
	//----------------------------------------------------------------------
	[SerializeField] UIButton button_Allreceive;
	/// <summary>
	/// OnAllReceive invokes this without a null check, so the owner must assign it before the
	/// button can be pressed.
	/// </summary>
	public System.Action	AllReceiveAction;
	//----------------------------------------------------------------------
	#endregion

	#region 기본함수
	public override void Init()
	{
		//	레이블 
		UIUtil.SetLabel(label[0], 951002);
		UIUtil.SetLabel(label[1], 951003);
		UIUtil.SetLabel(label[2], 951004);

		base.Init();
	}

	public override bool Shuts()
	{
		return base.Shuts();
	}

	public override void Clear()
	{
		base.Clear();
	}
	#endregion

	#region 데이터 갱신
	public void Refresh(List<MissionDailyData> datalist, MissionDailyEventData eventdata,  System.Action<MissionDailyData> action, int completecount)
	{
		// Runs first, so rows from an earlier Refresh are not left beside the new ones.
		pool.Remove(Grid.gameObject); //	풀 초기화

		//	이벤트 일일 미션은 Clear조건을 만족하면 무조건 출력
		if (eventdata != null && eventdata.bIsEvent)
		{
			// Created before the loop, so the event row comes ahead of the regular missions.
			GameObject newObject = pool.AddChild(Grid.gameObject);
			DailyMissionItem missionItem = newObject.GetComponent<DailyMissionItem>();
			missionItem.Apply(eventdata, action);
		}

		for (int i = 0; i < datalist.Count; i++)
		{
			GameObject newObject = pool.AddChild(Grid.gameObject);
			DailyMissionItem missionItem = newObject.GetComponent<DailyMissionItem>();
			missionItem.Apply(datalist[i], action);
		}

		// Both resets run after every row is added, so the scroll bounds and grid layout reflect
		// the final row count.
		Scroll.ResetPosition();//	스크롤 위치 
		Grid.Reposition();
		// The button state comes from the manager's reward count, not from datalist. It is enabled
		// only when that count is nonzero.
		button_Allreceive.isEnabled = Singleton<MissionDailyManager>.Inst.GetRewardCount() == 0 ? false : true;
		UIUtil.SetLabel(label_completeCount, completecount.ToString() + "/" + datalist.Count.ToString());
	}
	#endregion

	#region 버튼 이벤트
	public void OnAllReceive()
	{
		AppSound.PlayUISound(UIEffectSound.Ok);
		AllReceiveAction();
	}

	#endregion

}
