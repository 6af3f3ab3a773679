/*
 * Shows one season match mission: a fixed title, a description built from the mission's ID, level,
 * goals and current count, and a target panel. A positive playerID shows a freshly built card for
 * that player. Otherwise the user's team panel is shown with the user's team name.
 */
using UnityEngine;

public class SeasonMatchMissionUI : UIBase {
	[SerializeField]
	private UILabel label_Title;
	[SerializeField]
	private UILabel label_MissionDesc;

	[SerializeField]
	private Unit.TeamInfoUI uiTeamInfo;
	[SerializeField]
	private Unit.PlayerBaseUI uiPlayerBase;

#region 데이터 설정
	public void Apply(Season.MatchMission info){
		SetDefaultUI();

		SetMissionDesc(info);
		SetMissionTargetName(info);
	}
#endregion

	private void SetDefaultUI(){
		UIUtil.SetLabel(label_Title, Manage.Utility.GetString(911024));
	}

	private void SetMissionDesc(Season.MatchMission info){
		string missionDesc = Season.Utility.GetGameMissionDesc(
			info.playMission.uID,
			info.playMission.level,
			info.playMission.goals,
			info.playMission.currCount
			);
		UIUtil.SetLabel(label_MissionDesc, missionDesc);
	}

	private void SetMissionTargetName(Season.MatchMission info){
		if(info.playMission.playerID > 0){
			var pb = PlayerFactory.BuildNewCard(info.playMission.playerID, 1, 0);
			// If the card cannot be built, both panels keep their earlier visibility and content.
			if(null == pb)
				return;

			uiTeamInfo.SetActive(false);
			uiPlayerBase.SetActive(true);

			uiPlayerBase.Apply(pb);
		}else{
			uiPlayerBase.SetActive(false);
			uiTeamInfo.SetActive(true);

			uiTeamInfo.Apply(Singleton<SeasonManager>.Inst.userTeam);
			uiTeamInfo.SetUserName(Singleton<UserBase>.Inst.TeamName);
		}
	}
}
