/*
 * Fills the pre-match matching screen: common info with the stadium, then the away team into
 * uiTeamInfo[0] and the home team into uiTeamInfo[1], so the array needs at least two entries.
 * Four seconds after Apply, both team panels switch their info. Overall starts their overall
 * display after 0.2 seconds.
 */
using UnityEngine;

//---------------------------------------------------------------------------------------------------
// 매칭 화면
//---------------------------------------------------------------------------------------------------
public class VersusMatchingUI : UIBase 
{
	public VersusMatchingCommonUI	uiCommonInfo;
	public VersusMatchingTeamUI[]	uiTeamInfo;

	VersusManager versusMgr { get { return Singleton<VersusManager>.Inst; } }
	 
	public override void Init() 
	{
		base.Init();

		if(uiTeamInfo != null && 0 < uiTeamInfo.Length)
		{
			foreach(VersusMatchingTeamUI uiTeam in uiTeamInfo)
			{
				uiTeam.Init();
			}
		}
	}

	public void Apply()
	{
		uiCommonInfo.Apply (versusMgr.vsCurrent, versusMgr.vsDescInfo, versusMgr.matchDataMgr.setInfo.stadiumID);
		ApplyTeamInfo(uiTeamInfo[0], FieldType.Away);
		ApplyTeamInfo(uiTeamInfo[1], FieldType.Home);

		// Invoke finds the method by its name string, so renaming SwitchInfo stops the delayed
		// switch without any error.
		Invoke("SwitchInfo", 4.0f);
	}

	void SwitchInfo()
	{
		SwitchTeamInfo(uiTeamInfo[0]);
		SwitchTeamInfo(uiTeamInfo[1]);
	}

	public void Overall()
	{
		Invoke("StartOverall", 0.2f);
	}

	public void StartOverall()
	{
		StartOverall(uiTeamInfo[0]);
		StartOverall(uiTeamInfo[1]);
	}

	public void UpdateTime(float sec)
	{
		uiCommonInfo.ApplyTime ( sec );
	}

	bool ApplyTeamInfo(VersusMatchingTeamUI uiTeam, FieldType type)
	{
		if(uiTeam == null)
		{
			return false;
		}

        Match.TeamInfo team = versusMgr.matchDataMgr.teamMgr.GetTeam(type);
		// A missing team leaves its panel untouched.
		if(team == null)
		{
			return false;
		}

		uiTeam.Apply (team, versusMgr.GetVersusInfo (versusMgr.curModeType));

		return true;
	}

	void SwitchTeamInfo(VersusMatchingTeamUI uiTeam)
	{
		uiTeam.SwitchInfo ();
	}

	void StartOverall(VersusMatchingTeamUI uiTeam)
	{
		uiTeam.StartOverall ();
	}
}
