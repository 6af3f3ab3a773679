/*
 * Club main info page. It forwards Init, Clear, Apply and Refresh to each assigned sub-panel,
 * skipping any left null in the inspector, and relays setup, buff and situation clicks through its
 * own callbacks. Apply and Refresh both finish with ApplyButton, which sets the occupy state from
 * ClubManager and rebinds the situation button. RefreshList, RefreshOnline, RefreshCommunity and
 * RefreshBuffInfo each update a single panel.
 */
using UnityEngine;
using Club;
using Match;

public class ClubMainMyInfoUI : UIBase {

	#region Inspector Variables
	[SerializeField]
	ClubMyInfoListUI		uiInfoList;

	[SerializeField]
	ClubMainWarInfoUI		uiWarInfo;
	
	[SerializeField]
	ClubMainBuffInfoUI		uiBuffInfo;

	[SerializeField]
	ClubMainShopInfoUI		uiShopInfo;

	[SerializeField]
	ClubMainCommunityUI		uiCommunity;

	[SerializeField]
	ClubMainActiveButtonUI	uiActivity;

	[SerializeField]
	UIButton				button_Situation;
	#endregion

	#region Variable
	public System.Action 	onClickBuff { get; set; }
	public System.Action 	onClickSetup { get; set; }
	public System.Action 	onClickSituation { get; set; }

	#endregion

	#region Property
	#endregion

	public override void Init ()
	{
		base.Init ();

		if(null != uiInfoList) 
		{
			uiInfoList.Init();
			uiInfoList.onClickSetup = OnClickSetup;
		}

		if(null != uiWarInfo)
		{
			uiWarInfo.Init();
		}

		if(null != uiBuffInfo)
		{
			uiBuffInfo.Init();		
			uiBuffInfo.onOpenBuff = OnClickBuff;
		}

		if(null != uiCommunity)
		{
			uiCommunity.Init();
		}

		if(null != uiShopInfo)
		{
			uiShopInfo.Init();	
		}

		if(null != uiActivity)
		{
			uiActivity.Init();
		}
	}

	/// <summary>
	/// Sub-panels are cleared before base.Clear runs.
	/// </summary>
	public override void Clear()
	{
		if(null != uiInfoList)
		{
			uiInfoList.Clear();
		}
		
		if(null != uiWarInfo)
		{
			uiWarInfo.Clear();
		}
		
		if(null != uiBuffInfo)
		{
			uiBuffInfo.Clear();		
		}

		if(null != uiCommunity)
		{
			uiCommunity.Clear();
		}
		
		if(null != uiActivity)
		{
			uiActivity.Clear();
		}

		base.Clear();
	}

	public void Apply(ClubManager clubMgr)
	{
		if(null != uiInfoList)
		{
			uiInfoList.Apply();
		}
		
		if(null != uiWarInfo)
		{
			uiWarInfo.Apply();
		}
		
		if(null != uiBuffInfo)
		{
			uiBuffInfo.Apply();
		}

		if(null != uiCommunity)
		{
			uiCommunity.Apply();
		}

		if(null != uiActivity)
		{
			uiActivity.Apply();
		}

		if(null != uiShopInfo)
		{
			uiShopInfo.Apply();
		}

		this.ApplyButton();
	}

	/// <summary>
	/// Differs from Apply only by calling Refresh instead of Apply on the info list and activity
	/// panels.
	/// </summary>
	public void Refresh()
	{
		if(null != uiInfoList)
		{
			uiInfoList.Refresh();
		}
		
		if(null != uiWarInfo)
		{
			uiWarInfo.Apply();
		}
		
		if(null != uiBuffInfo)
		{
			uiBuffInfo.Apply();
		}

		if(null != uiCommunity)
		{
			uiCommunity.Apply();
		}

		if(null != uiActivity)
		{
			uiActivity.Refresh();
		}

		if(null != uiShopInfo)
		{
			uiShopInfo.Apply();
		}

		this.ApplyButton();
	}

	public void RefreshList()
	{
		if(null != uiInfoList)
		{
			uiInfoList.Refresh();
		}
	}
	
	public void RefreshOnline()
	{
		if(null == uiInfoList)
		{
			return;
		}
		uiInfoList.RefreshOnline();
	}

	public void RefreshCommunity()
	{
		// Skipped when the community panel is unassigned, like the other refreshers.
		if(null != uiCommunity)
		{
			uiCommunity.Apply();
		}
	}

	public void RefreshBuffInfo()
	{
		if(null != uiBuffInfo)
		{
			uiBuffInfo.Apply();
		}
	}

	/// <summary>
	/// The occupy state is set in steps, and later steps win: Receive, then ReceiveOk if
	/// currOccupy.isEnter, then Ing if a match is playing. The last step also swaps the button's
	/// string id. For example, entered and playing ends in Ing with the second id.
	/// </summary>
	void ApplyButton()
	{
		int answer = 970854;
		Singleton<ClubManager>.Inst.occupyMgr.SetState(OccupyState.Receive);
		if(Singleton<ClubManager>.Inst.mainInfo.currOccupy.isEnter)
		{
			Singleton<ClubManager>.Inst.occupyMgr.SetState(OccupyState.ReceiveOk);
		}
		if (Singleton<ClubManager>.Inst.mainInfo.isPlaying)
		{
			Singleton<ClubManager>.Inst.occupyMgr.SetState(OccupyState.Ing);
			answer = 970614;			
		}
		if(null != button_Situation)
		{
			// Clearing onClick first keeps repeated Apply or Refresh calls from stacking handlers.
			button_Situation.onClick.Clear();
			EventDelegate.Add(button_Situation.onClick, OnClickSituation);
			UIUtil.SetButton(button_Situation, true, answer);
		}
	}
	
	public void OnClickSituation()
	{
		if(null != onClickSituation)
		{
			onClickSituation();
		}
	}

	void OnClickBuff()
	{
		if(null != onClickBuff)
		{
			onClickBuff();
		}
	}

	void OnClickSetup()
	{
		if(null != onClickSetup) 
		{
			onClickSetup();
		}
	}
}
