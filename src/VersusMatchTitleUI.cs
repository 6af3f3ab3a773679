/*
 * Sets the shared top title for each result page. Apply reads the current versus info and its
 * balance type, then uses the result title for the three result and reward pages and the growth
 * title for ResultGrow. MatchTitle and Max leave the title unchanged.
 */
using UnityEngine;

public class VersusMatchTitleUI : UIBase 
{
	[SerializeField] GameObject		goRoot_title;
	[SerializeField] GameObject		goPrefab_title;

	public MatchTopTitleUI uiTitle { get; set; }
 
	public override void Init() 
	{ 
		base.Init(); 

		uiTitle = UIBase.MakeUI<MatchTopTitleUI>(goRoot_title, new UIResc("Match/MatchTopTitleUI", goPrefab_title != null), true);
	}

	public override void Clear() 
	{ 
		base.Clear(); 
	}

	public void Apply(VersusManager versusMgr, VersusMatchResultSceneUI.UIs page)
	{
		if (null == uiTitle) { return; }

		VersusInfo info		 = versusMgr.vsCurrent;
		Versus.eBalanceType type = info.GetBalance();
		switch(page)
		{
		case VersusMatchResultSceneUI.UIs.ResultView: SetResultTitle(versusMgr, info, type); break;
		case VersusMatchResultSceneUI.UIs.RewardPick: SetResultTitle(versusMgr, info, type); break; 
		case VersusMatchResultSceneUI.UIs.RewardView: SetResultTitle(versusMgr, info, type); break; 
		case VersusMatchResultSceneUI.UIs.ResultGrow: SetGrowTitle(info);					 break;
		}
	}
	
	
	void SetResultTitle(VersusManager versusMgr, VersusInfo info, Versus.eBalanceType type)
	{
		// Survival uses a fixed main title and clears the subtitle.
		if (info.modeType == Versus.eModeType.Survival)
		{
			uiTitle.ApplyMainTitle(Manage.Utility.GetString(917051), CustomColor.Color_20); // 슈퍼매치 메인 타이틀
			
			
			uiTitle.ApplySubTitle(null, null);
			return;
		}
		
		// Only Rank, Demotion and Challenger change the main title; other balance types keep
		// whatever it showed before.
		switch (type)
		{
		case Versus.eBalanceType.Rank:		uiTitle.ApplyMainTitle(Manage.Utility.GetString(912035), CustomColor.Color_20);	break;
		case Versus.eBalanceType.Demotion:	uiTitle.ApplyMainTitle(Manage.Utility.GetString(912034), CustomColor.Color_15); break;
		case Versus.eBalanceType.Challenger:uiTitle.ApplyMainTitle(Manage.Utility.GetString(912033), CustomColor.Color_17); break;
		}

        // Watched matches get a fixed subtitle; otherwise the subtitle is formatted with the
        // season number. The description depends only on whether the mode's integer value is 0.
        string title = versusMgr.matchDataMgr.isWatch ? Manage.Utility.GetString(912245) :
            Manage.Utility.GetStringFormat(912002, versusMgr.vsDescInfo.seasonNo);
        string desc = Manage.Utility.GetString((int)info.modeType == 0 ? 912013 : 912012);
		uiTitle.ApplySubTitle(title, desc);
	}

	void SetGrowTitle(VersusInfo info)
	{
		uiTitle.ApplyMainTitle(Manage.Utility.GetString(910924), null);

		// A playRoster equal to 1 picks one subtitle, and any other value picks the other.
		string title = Manage.Utility.GetString(info.playRoster == 1 ? 910926 : 910927);
        string desc = Manage.Utility.GetString((int)info.modeType == 0 ? 912013 : 912012);
		uiTitle.ApplySubTitle(title, desc);
	}

}
